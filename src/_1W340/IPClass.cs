/*
 * Scans IPv4 ranges for hosts that accept a TCP connection on a port, and talks to found devices
 * over TCP, mostly on port 5200. Range helpers check both ends and their order and count the
 * addresses between them, while the Find_Device_IP overloads walk the same range octet by octet
 * with a bounded connect wait per address. Device calls send text or three-byte commands and parse
 * replies into version text, input and relay status, or TantouModel lists. getallversion runs an
 * asynchronous connect whose callbacks share the static client, stream and wait handle.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TcpTest.Model;
using TcpTest.ZALDEREN;

namespace _1W340
{
    public class IPClass
    {
        /// <summary>
        /// Static and shared by every instance: getallversion resets it and waits on it, and
        /// RequestCallBack sets it.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// Only written as false, in RequestCallBack when connecting or starting the write or read
        /// throws.
        /// </summary>
        public static bool Connectbl = false;//判断地址是否可以连接
        /// <summary>
        /// One TcpCommand serves every GetTantous call; its fields hold the request and reply of
        /// the latest call, so overlapping calls share them.
        /// </summary>
        public static TcpCommand tcpcommand = new TcpCommand();

        /// <summary>
        /// Static like ns, so every IPClass instance works with the client and stream of the latest
        /// getallversion.
        /// </summary>
        public static TcpClient tcpclient;
        /// <summary>
        /// Updated by the progress overload of Find_Device_IP for each address it tries, and read
        /// by RequestCallBack to name the address in its failure message.
        /// </summary>
        public static string lastScannedIp;
        /// <summary>
        /// Must be assigned before getallversion meets a failure, since RequestCallBack writes to
        /// its tbxmessage then.
        /// </summary>
        public static MainForm mainForm;
        public static NetworkStream ns;
        /// <summary>
        /// Reply text set by ReadData and returned by getallversion.
        /// </summary>
        public string banben;
        public byte[] refdata;
        /// <summary>
        /// Each of the four groups allows 0 to 255: 250 to 255, 200 to 249, 100 to 199, or one or
        /// two digits.
        /// </summary>
        public static string ipv4Pattern = @"^(2[5][0-5]|2[0-4]\d|1\d{2}|\d{1,2})\.(25[0-5]|2[0-4]\d|1\d{2}|\d{1,2})\.(25[0-5]|2[0-4]\d|1\d{2}|\d{1,2})\.(25[0-5]|2[0-4]\d|1\d{2}|\d{1,2})$";
        //判断ip是否合法
        /// <summary>
        /// 判断输入的IP地址是否合法
        /// </summary>
        /// <param name="startIP">起始</param>
        /// <param name="endIP">终止</param>
        /// <returns></returns>
        public static bool validateIP(string startIP, string endIP)
        {
            // Each string must split into at least four parts that parse as numbers; otherwise
            // long.Parse or the index throws instead of returning false. Octet ranges are not
            // checked here.
            string[] ipArray = startIP.Split('.');
            string[] ip2Array = endIP.Split('.');
            long[] startOctets = new long[4];
            long[] endOctets = new long[4];
            for (int i = 0; i < 4; i++)
            {
                startOctets[i] = long.Parse(ipArray[i].Trim());
                endOctets[i] = long.Parse(ip2Array[i].Trim());
            }
            long startValue = (startOctets[0] * 256 * 256 * 256) + (startOctets[1] * 256 * 256) + (startOctets[2] * 256) + startOctets[3];
            long endValue = (endOctets[0] * 256 * 256 * 256) + (endOctets[1] * 256 * 256) + (endOctets[2] * 256) + endOctets[3];
            // Equal ends pass, as a one-address range.
            if (startValue > endValue)
            {

                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true only when both strings are a dotted quad (the pattern is anchored, so
        /// "127.0.0.300" is refused instead of passing on its prefix).
        /// </summary>
        public static bool VaildIpv4(string startIP, string endIP)
        {
            bool sip = System.Text.RegularExpressions.Regex.IsMatch(startIP, ipv4Pattern);
            bool eip = System.Text.RegularExpressions.Regex.IsMatch(endIP, ipv4Pattern);
            if (sip)
            {
                if (eip)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns 1 when either string fails IPAddress.TryParse, -1 when both parse but the start
        /// comes after the end, and 0 for a usable range.
        /// </summary>
        public static int IsIPAddressAvailabel(string strIPStart, string strIPEnd)
        {
            IPAddress addressStart = null;
            IPAddress addressEnd = null;
            if (IPAddress.TryParse(strIPStart, out addressStart) && IPAddress.TryParse(strIPEnd, out addressEnd))
            {
                string[] ipStart = strIPStart.Split('.');
                string[] ipEnd = strIPEnd.Split('.');
                // The L suffix makes each sum a long; 255 * 16777216 alone is past int.MaxValue.
                if (int.Parse(ipStart[0]) * 16777216L + int.Parse(ipStart[1]) * 65536 + int.Parse(ipStart[2]) * 256 + int.Parse(ipStart[3])
                    > int.Parse(ipEnd[0]) * 16777216L + int.Parse(ipEnd[1]) * 65536 + int.Parse(ipEnd[2]) * 256 + int.Parse(ipEnd[3]))
                {
                    return -1;
                }
                return 0;

            }
            else
            {
                return 1;

            }
        }


        /// <summary>
        /// 获取网段的设备IP列表
        /// </summary>
        /// <param name="beginSearchIP">起始IP</param>
        /// <param name="endSearchIP">终止IP</param>
        /// <returns>设备IP数组</returns>
        public static ArrayList Find_Device_IP(string beginSearchIP, string endSearchIP, int port)
        {
            // Holds each address from begin to end, both inclusive, that accepted a TCP connection
            // on port, in ascending order.
            ArrayList deviceIP = new ArrayList();
            string[] ia_start = beginSearchIP.Split('.');
            string[] ia_end = endSearchIP.Split('.');
            //获得当前搜索区域的起始IP和终止的IP字节值
            int ipFieldStart_1 = System.Convert.ToInt32(ia_start[0]);
            int ipFieldStart_2 = System.Convert.ToInt32(ia_start[1]);
            int ipFieldStart_3 = System.Convert.ToInt32(ia_start[2]);
            int ipFieldStart_4 = System.Convert.ToInt32(ia_start[3]);

            int ipFieldStop_1 = System.Convert.ToInt32(ia_end[0]);
            int ipFieldStop_2 = System.Convert.ToInt32(ia_end[1]);
            int ipFieldStop_3 = System.Convert.ToInt32(ia_end[2]);
            int ipFieldStop_4 = System.Convert.ToInt32(ia_end[3]);
            //循环计算搜索IP区域内的每一个IP地址  
            for (int i = ipFieldStart_1; i <= ipFieldStop_1; i++)
            {
                for (int j = i > ipFieldStart_1 ? 0 : ipFieldStart_2; j <= (i < ipFieldStop_1 ? 255 : ipFieldStop_2); j++)
                {
                    for (int k = i > ipFieldStart_1 || j > ipFieldStart_2 ? 0 : ipFieldStart_3; k <= (i < ipFieldStop_1 || j < ipFieldStop_2 ? 255 : ipFieldStop_3); k++)
                    {
                        for (int m = i > ipFieldStart_1 || j > ipFieldStart_2 || k > ipFieldStart_3 ? 0 : ipFieldStart_4; m <= (i < ipFieldStop_1 || j < ipFieldStop_2 || k < ipFieldStop_3 ? 255 : ipFieldStop_4); m++)
                        {
                            try
                            {
                                string alreadySendIP = i + "." + j + "." + k + "." + m;

                                IPEndPoint iep = new IPEndPoint(IPAddress.Parse(alreadySendIP), port);
                                Socket tcpSend = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                                IAsyncResult asyncResult = tcpSend.BeginConnect(iep, null, tcpSend);
                                // Waits at most 500 ms per address, so a /24 of silent hosts takes
                                // about two minutes.
                                asyncResult.AsyncWaitHandle.WaitOne(500, true);
                                // Connected is read once after the wait, so a connect still
                                // pending then counts as no device.
                                if (tcpSend.Connected)
                                {
                                    //加入到某个集合里  
                                    deviceIP.Add(alreadySendIP);
                                }
                                tcpSend.Close();
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
            }
            return deviceIP;
        }

        /// <summary>
        /// Same scan as the overload above, but also advances a progress bar once per
        /// address up to num steps and retries a slow connect.
        /// </summary>
        public static ArrayList Find_Device_IP(string beginSearchIP, string endSearchIP, int port, int num, ProgressBar pbar)
        {
            ArrayList deviceIP = new ArrayList();

            string[] ia_start = beginSearchIP.Split('.');
            string[] ia_end = endSearchIP.Split('.');
            //获得当前搜索区域的起始IP和终止的IP字节值
            int ipFieldStart_1 = System.Convert.ToInt32(ia_start[0]);
            int ipFieldStart_2 = System.Convert.ToInt32(ia_start[1]);
            int ipFieldStart_3 = System.Convert.ToInt32(ia_start[2]);
            int ipFieldStart_4 = System.Convert.ToInt32(ia_start[3]);

            int ipFieldStop_1 = System.Convert.ToInt32(ia_end[0]);
            int ipFieldStop_2 = System.Convert.ToInt32(ia_end[1]);
            int ipFieldStop_3 = System.Convert.ToInt32(ia_end[2]);
            int ipFieldStop_4 = System.Convert.ToInt32(ia_end[3]);

            // num sets the bar's length, so the bar stops at num even when the range holds more
            // addresses.
            pbar.Value = 0;
            pbar.Maximum = num;
            //循环计算搜索IP区域内的每一个IP地址  
            for (int i = ipFieldStart_1; i <= ipFieldStop_1; i++)
            {
                for (int j = i > ipFieldStart_1 ? 0 : ipFieldStart_2; j <= (i < ipFieldStop_1 ? 255 : ipFieldStop_2); j++)
                {
                    for (int k = i > ipFieldStart_1 || j > ipFieldStart_2 ? 0 : ipFieldStart_3; k <= (i < ipFieldStop_1 || j < ipFieldStop_2 ? 255 : ipFieldStop_3); k++)
                    {
                        for (int m = i > ipFieldStart_1 || j > ipFieldStart_2 || k > ipFieldStart_3 ? 0 : ipFieldStart_4; m <= (i < ipFieldStop_1 || j < ipFieldStop_2 || k < ipFieldStop_3 ? 255 : ipFieldStop_4); m++)
                        {
                            if (pbar.Value < pbar.Maximum)
                            {
                                // Each step also sleeps 50 ms, or 100 ms when num is 20 or less,
                                // on the calling thread.
                                if (num > 20)
                                {
                                    pbar.Value += 1;
                                    Thread.Sleep(50);
                                }
                                else
                                {
                                    pbar.Value += 1;
                                    Thread.Sleep(100);

                                }
                            }
                            try
                            {

                                //已经发送的IP。
                                 lastScannedIp = i + "." + j + "." + k + "." + m;

                                IPEndPoint iep = new IPEndPoint(IPAddress.Parse(lastScannedIp), port);
                                Socket tcpSend = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                                IAsyncResult asyncResult = tcpSend.BeginConnect(iep, null, tcpSend);
                                asyncResult.AsyncWaitHandle.WaitOne(500, true);
                                if (tcpSend.Connected)
                                {
                                    //加入到某个集合里  
                                    deviceIP.Add(lastScannedIp);

                                    tcpSend.Close();
                                }
                                else
                                {
                                    // A connect not done after 500 ms gets five more checks 200 ms
                                    // apart, so a silent address costs about 1.5 s plus the
                                    // progress sleep.
                                    for (int n = 0; n < 5; n++)
                                    {
                                        Thread.Sleep(200);
                                        if (tcpSend.Connected)
                                        {
                                            //加入到某个集合里  
                                            deviceIP.Add(lastScannedIp);

                                            tcpSend.Close();
                                            break;
                                        }
                                    }
                                }
                                // Reached on both paths, so the socket is closed whether or not a
                                // device answered.
                                tcpSend.Close();
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
            }
            return deviceIP;
        }

        /// <summary>
        /// Runs when getallversion's connect completes. allDone is set before EndConnect, so
        /// getallversion stops waiting as soon as the connect resolves, success or failure, while
        /// the write and read carry on afterwards.
        /// </summary>
        public void RequestCallBack(IAsyncResult iar)
        {

            allDone.Set();
            try
            {

                tcpclient = (TcpClient)iar.AsyncState;//还原传入的原始数据类型
                tcpclient.EndConnect(iar);
                ns = tcpclient.GetStream();
                //发送信息获取服务器返回的信息
                byte[] bs = System.Text.Encoding.Default.GetBytes("display configs!".ToCharArray());
                // The stream is passed as state, but SendCallBack uses the static ns.
                ns.BeginWrite(bs, 0, bs.Length, new AsyncCallback(SendCallBack), ns);

                ns.Flush();
                //定义局部变量用于接收服务器传输的数据
                refdata = new byte[tcpclient.ReceiveBufferSize];
                // The client goes in as the read's state so ReadData can close it after decoding.
                ns.BeginRead(refdata, 0, refdata.Length, new AsyncCallback(ReadData), tcpclient);
            }

            catch (Exception ex)
            {
                // Any throw from EndConnect, GetStream or starting the write or read lands here;
                // the message names lastScannedIp.
                Connectbl = false;
                mainForm.tbxmessage.AppendText(IPClass.lastScannedIp + "连接失败\n");
            }
        }
        /// <summary>
        /// Stores the reply text in banben, null if the read fails, and closes the client.
        /// </summary>
        public void ReadData(IAsyncResult iar)
        {
            try
            {
                // Decodes only the bytes this single read returned.
                int numberOfBytesRead = ns.EndRead(iar);
                banben = System.Text.Encoding.ASCII.GetString(refdata, 0, numberOfBytesRead);
            }
            catch (Exception ex)
            {
                banben = null;
            }
            ((TcpClient)iar.AsyncState).Close();
        }
        public void SendCallBack(IAsyncResult iar)//发送数据时回调的方法
        {
            try
            {
                // Errors from the write are swallowed; the read was already started by
                // RequestCallBack.
                ns.EndWrite(iar);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Connects to port 5200, waits up to 3 s for RequestCallBack to signal, then a further
        /// fixed 2 s for the read. It returns banben as it then stands: the reply, null after a
        /// failed read, or the value from an earlier call on this instance if ReadData has not run.
        /// </summary>
        public string getallversion(string ip)
        {

            tcpclient = new TcpClient(AddressFamily.InterNetwork);

            AsyncCallback tcpcallback = new AsyncCallback(RequestCallBack);//客户端请求时的回调方法

            allDone.Reset();

            tcpclient.BeginConnect(IPAddress.Parse(ip), 5200, tcpcallback, tcpclient);

            allDone.WaitOne(3000, false);
            Thread.Sleep(2000);       
            return banben;
        }
        /// <summary>
        /// Synchronous exchange on port 5200: the reply to "call pcsensor!" must contain "enter
        /// config state.", the reply to "display configs!" is returned, and "bye pcsensor!" ends
        /// the session, its reply read and dropped. Returns "error" when the connect does not
        /// finish within 3 s or the first reply differs.
        /// </summary>
        public static string getAllVersion(string ip)
        {
            string redata = "error";
            string str = "";
            Socket serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint ipe = new IPEndPoint(IPAddress.Parse(ip), 5200);
            IAsyncResult CSresult = serverSocket.BeginConnect(ipe, null, serverSocket);
            // Connected is checked after at most 3 s; an unreachable device returns "error"
            // without throwing.
            CSresult.AsyncWaitHandle.WaitOne(3000, true);
            if (serverSocket.Connected == true)
            {
                byte[] retData = new byte[4000];
                byte[] sedBytes = Encoding.Default.GetBytes("call pcsensor!".ToCharArray());
                serverSocket.Send(sedBytes, sedBytes.Length, SocketFlags.None);
                // Each command is followed by a 100 ms pause and one Receive of at most 4000
                // bytes, so each reply is taken from a single read.
                Thread.Sleep(100);
                int rec = serverSocket.Receive(retData);
                str = Encoding.ASCII.GetString(retData, 0, rec);
                if (str.Contains("enter config state.") == false)
                {
                    serverSocket.Close();
                    return redata;
                }

                //读 进入配置状态后 响应结果:enter config state.
                byte[] sedBytes1 = Encoding.Default.GetBytes("display configs!".ToCharArray());
                serverSocket.Send(sedBytes1, sedBytes1.Length, SocketFlags.None);
                Thread.Sleep(100);
                rec = serverSocket.Receive(retData);
                redata = Encoding.ASCII.GetString(retData, 0, rec);

                //发送退出命令
                byte[] sedBytes2 = Encoding.Default.GetBytes("bye pcsensor!".ToCharArray());
                serverSocket.Send(sedBytes2, sedBytes2.Length, SocketFlags.None);
                Thread.Sleep(100);
                rec = serverSocket.Receive(retData);
                str = Encoding.ASCII.GetString(retData, 0, rec);

                serverSocket.Close();
            }
            else//该Socket未建立连接
            {
                redata = "error";
                serverSocket.Close();

            }
            return redata;
        }
        /// <summary>
        /// Sends the bytes bb 84 00 through the shared TcpCommand to ip:port, then makes one
        /// TantouModel per eight-byte record after a four-byte header. An empty list comes back
        /// when no reply arrived.
        /// </summary>
        public static List<TantouModel> GetTantous(string ip, int port)
        {
            //"bb84000B"
            byte[] hexs = new byte[3] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("00", 16) };
            // TcpGetData waits at most 200 ms for the reply and returns null when none came.
            byte[] revData = tcpcommand.TcpGetData(hexs, ip, port);
            List<TantouModel> models = new List<TantouModel>();
            if (revData != null)
            {
                int length = revData.Length;
                int t = 0;
                int z = 0;
                // Stops while fewer than eight bytes remain past i, so a short trailer is not read
                // as a record. For a 20-byte reply, records start at 4 and 12.
                for (int i = 4; i < length - 7; i += 8)
                {
                    // t stays on the record's first byte, and flag limits the type test to the
                    // first pass.
                    int j=i;
                    t = j;
                    int n = j + 8;
                    int flag=0;
                    TantouModel model = new TantouModel();
                    for (; j < n; j++)
                    {
                        if (flag == 0)
                        {
                            // The first byte picks the type: 40 is DS18B20, 32 AD, 58 PIO; any
                            // other value leaves type and name unset. z counts every record, so
                            // names follow record position across types: an AD record then a
                            // DS18B20 record give A0 and B1.
                            if (revData[t] == 40)
                            {
                                model.TantouType = "DS18B20";//20数字温度
                                model.Tantouname = "B" + z;
                            }
                            if (revData[t] == 32)
                            {
                                model.TantouType = "AD";
                                model.Tantouname = "A" + z;
                            }
                            if (revData[t] == 58)
                            {
                                model.TantouType = "PIO";
                                model.Tantouname = "P" + z;
                            }

                            flag = 1;
                        }
                        // Builds the id from all eight bytes, the type byte included, each in
                        // decimal followed by a dash. If TantouId starts null, += treats it as
                        // empty.
                        model.TantouId += revData[j].ToString() + "-";
                    }
                    z++;
                    models.Add(model);
                }
            }
            return models;
        }

        /// <summary>
        /// Sends bb 80 03 to port 5200 with a 3 s connect wait and copies reply bytes 4 and 5 into
        /// InPutStatus and InRelayStatus. With no connection or an empty reply the model keeps its
        /// values.
        /// </summary>
        public static void GetDeviceState(DeviceModel devicemodel)
        {

            Socket tcpSend = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            byte[] hexs = new byte[3] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("03", 16) };
            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(devicemodel.Ip), 5200);

            IAsyncResult asyncResult = tcpSend.BeginConnect(iep, null, tcpSend);
            asyncResult.AsyncWaitHandle.WaitOne(3000, true);
            if (tcpSend.Connected == true)
            {
                byte[] revdata = new byte[tcpSend.ReceiveBufferSize];
                tcpSend.Send(hexs, hexs.Length, SocketFlags.None);
                int s = tcpSend.Receive(revdata);

                if (s > 0)
                {
                    devicemodel.InPutStatus = revdata[4];
                    devicemodel.InRelayStatus = revdata[5];
                }
            }
            tcpSend.Close();

        }
        /// <summary>
        /// Same request and record parsing as GetTantous, but on its own socket to port 5200, with
        /// a 3 s connect wait and a blocking Receive in place of the 200 ms TcpCommand exchange.
        /// </summary>
        public static List<TantouModel> GetTantou(string ip)
        {
            List<TantouModel> models = new List<TantouModel>();

            //"bb84000B"
            Socket tcpSend = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);


            byte[] hexs = new byte[3] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("00", 16) };
            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(ip), 5200);

            IAsyncResult asyncResult = tcpSend.BeginConnect(iep, null, tcpSend);
            asyncResult.AsyncWaitHandle.WaitOne(3000, true);
            if (tcpSend.Connected == true)
            {
                byte[] revdata = new byte[tcpSend.ReceiveBufferSize];
                tcpSend.Send(hexs, hexs.Length, SocketFlags.None);
                int length = tcpSend.Receive(revdata);
                int t = 0;
                int z = 0;
                // length is the count from this one Receive. For a 12-byte reply, i = 4 is read (4
                // < 5) and the loop ends at 12.
                for (int i = 4; i < length - 7; i += 8)
                {
                    int j = i;
                    t = j;
                    int n = j + 8;
                    int flag = 0;
                    TantouModel model = new TantouModel();
                    for (; j < n; j++)
                    {
                        if (flag == 0)
                        {
                            if (revdata[t] == 40)
                            {
                                model.TantouType = "DS18B20";//20数字温度
                                model.Tantouname = "B" + z;
                            }
                            if (revdata[t] == 32)
                            {
                                model.TantouType = "AD";
                                model.Tantouname = "A" + z;
                            }
                            if (revdata[t] == 58)
                            {
                                model.TantouType = "PIO";
                                model.Tantouname = "P" + z;
                            }

                            flag = 1;
                        }
                        model.TantouId += revdata[j].ToString() + "-";
                    }
                    z++;
                    models.Add(model);

                }
            }
            tcpSend.Close();
            return models;
        }

        //获取IP地址个数
        public static int FindIPnum(string tBIPStart, string tBIPEnd)
        {
            string[] ia_start = tBIPStart.Trim().Split('.');
            string[] ia_end = tBIPEnd.Trim().Split('.');
            int span_1 = int.Parse(ia_end[0]) - int.Parse(ia_start[0]);
            int span_2 = int.Parse(ia_end[1]) - int.Parse(ia_start[1]);
            int span_3 = int.Parse(ia_end[2]) - int.Parse(ia_start[2]);
            int span_4 = int.Parse(ia_end[3]) - int.Parse(ia_start[3]);



            // Computed in int, so a first-octet span of 128 or more exceeds the int range.
            return span_1 * 16777216 + span_2 * 65536 + span_3 * 256 + span_4 + 1;
        }
    }
}
