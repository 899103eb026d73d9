/*
 * Static networking helpers: opening a TCP connection to a device with a bounded wait, checking
 * whether a local endpoint can be bound, finding the machine's first IPv4 address and reading a
 * remote host's MAC address through ARP. GetRemoteMac relies on GetMyIPAddress to replace the
 * loopback address and on the two native imports to build and send the ARP request. The methods
 * keep no state between calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;
using TcpTest.Model;
using System.Timers;
namespace TcpTest.ZALDEREN
{
    public class DBHerpal
    {
        #region  变量
        /// <summary>
        ///客户端主机
        /// </summary>
        public static Dictionary<string,Socket> sockets = new Dictionary<string,Socket>();
        #endregion

        #region "系统API"
        /// <summary>
        /// Fills mac with up to length bytes of the hardware address for dest; both are passed by
        /// reference so the call can write them back.
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        private static extern Int32 SendARP(Int32 dest, Int32 host, ref Int64 mac, ref Int32 length);
        /// <summary>
        /// Converts a dotted IPv4 string into the 32-bit address form that SendARP takes as dest.
        /// </summary>
        [DllImport("Ws2_32.dll")]
        private static extern Int32 inet_addr(string ip);
        #endregion

        #region "用于绑定Socket的任意一个可用端口以检测端口是否可用"

        /// <summary>
        /// 获取一个未用的Socket连接
        /// </summary>
        public static Socket GetSocket(string ip, int port)
        {
            IPEndPoint hostEP = new IPEndPoint(IPAddress.Parse(ip), port); //声明一个指定的主机和端口
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // The same 5 second receive timeout as the IpDAL methods set, so a device that leaves a
            // request on a reconnect unanswered does not block the poll for ever.
            s.ReceiveTimeout = 5000;

            // The connect is started asynchronously so the wait below can cap it at three seconds;
            // the result of WaitOne is not read, so the socket comes back whether or not it
            // connected and callers must check Connected.
            IAsyncResult result = s.BeginConnect(hostEP, null, s);
            result.AsyncWaitHandle.WaitOne(3000, true); //等待3秒
            return s;
        }
        /// <summary>
        /// 判断IP端口是否可用
        /// </summary>
        /// <param name="sk">调用IP信息的Socket</param>
        /// <param name="port">希望判断的端口</param>
        /// <param name="ip">希望判断的IP</param>
        /// <returns>端口和IP可用返回True,否则返回False</returns>
        public static bool IsAvaliable(Socket sk, int port, IPAddress ip)
        {
            bool res = false;
            try
            {
                // Success leaves sk bound to that endpoint, so a second check with the same socket
                // fails; any exception, such as an address already in use, gives false.
                sk.Bind(new IPEndPoint(ip, port));
                res = true;
            }
            catch
            {
                res = false;
            }
            return res;
        }


        #endregion


        #region "获取主机名和"

        /// <summary>
        /// 获取本机IP
        /// </summary>
        public static string GetMyIPAddress()
        {
            //返回使用主机名解析到的 IP 地址
            IPAddress[] addressList = Dns.GetHostAddresses(Dns.GetHostName());

            StringCollection col = new StringCollection();
            foreach (IPAddress item in addressList)
            {
                //只取IpV4
                if (item.AddressFamily == AddressFamily.InterNetwork)
                {
                    col.Add(item.ToString());
                }
            }
            string[] arrIP = new string[col.Count];
            col.CopyTo(arrIP, 0);
            // Takes the first IPv4 address the host name resolves to; if there is none the array
            // is empty and this index throws.
            return arrIP[0];
        }


        /// <summary>
        /// 获取远程主机的MAC地址
        /// </summary>
        public static string GetRemoteMac(string clientIP)
        {
            string ips = clientIP;
            // ARP cannot resolve the loopback address, so it is swapped for this machine's own
            // IPv4 address before the lookup.
            if (ips == "127.0.0.1")
            {
                ips = GetMyIPAddress();
            }
            int dest = 0;
            dest = inet_addr(ips);
            Int64 MacInfo = 0;
            // Buffer size in bytes passed to SendARP, the length of a MAC address.
            int Len = 6;


            try
            {
                SendARP(dest, 0, ref MacInfo, ref Len);
            }
            catch
            {
                return "";
            }
            //获取取地址，并且制作字符串格式调整到XXXXXXXXXXXX的格式
            string macAddress = System.Convert.ToString(MacInfo, 16);


            // Convert.ToString drops leading zeros, so padding restores twelve hex digits, one
            // pair per byte; a string longer than twelve is rejected below.
            if (macAddress.Length < 12)
            {
                macAddress = macAddress.PadLeft(12, '0');
            }
            string macstr = "";
            // A lookup that leaves MacInfo at zero pads to twelve zeros and yields an empty string.
            if (!(macAddress == "000000000000") && macAddress.Length == 12)
            {
                // SendARP stores the first MAC byte in the lowest byte of MacInfo, so the hex
                // pairs are read back from the right: hex ccbbaa998877 becomes 77-88-99-AA-BB-CC
                // after ToUpper.
                string p5 = macAddress.Substring(10, 2); //char(5)
                string p4 = macAddress.Substring(8, 2);
                string p3 = macAddress.Substring(6, 2);
                string p2 = macAddress.Substring(4, 2);
                string p1 = macAddress.Substring(2, 2);
                string p0 = macAddress.Substring(0, 2);
                macstr = p5 + "-" + p4 + "-" + p3 + "-" + p2 + "-" + p1 + "-" + p0;
            }
            else
            {
                macstr = "";
            }
            return macstr.ToUpper();
        }
        #endregion
    }

    /// <summary>
    /// Holds no fields or logic; its constructor does nothing.
    /// </summary>
    internal class BegingConnection
    {
        public BegingConnection()
        {

        }
    }
}
