using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace TcpTest.ZALDEREN
{
    /// <summary>
    /// Sends nothing; it connects to port 5200, reads one reply and keeps it in retdata. The bytes
    /// argument is stored in by but never written.
    /// </summary>
    public class TcpCommand
    {
        public ManualResetEvent allDone = new ManualResetEvent(false);
        public TcpClient tcpClient;
        public NetworkStream ns;
        public byte[] by;
        public byte[] retdata;
        public byte[] refdata;
        public byte[] TcpGetData(byte[] bytes, string ip, int port)
        {
            tcpClient = new TcpClient(AddressFamily.InterNetwork);
            IPAddress serverIp = IPAddress.Parse(ip);
            by = bytes;
            AsyncCallback tcpcallback = new AsyncCallback(RequestCallBack);//客户端请求时的回调方法
            allDone.Reset();
            // The port parameter is ignored; 5200 is always used.
            tcpClient.BeginConnect(serverIp, 5200, tcpcallback, tcpClient);
            // Returns after at most 200 ms whether or not data arrived, usually before ReadData
            // runs, so retdata can be null or from the previous call.
            allDone.WaitOne(200, false);
            return retdata;
        }
        public void RequestCallBack(IAsyncResult iar)
        {
            try
            {
                // Set first so TcpGetData stops waiting as soon as the connect finishes, before
                // any read has started.
                allDone.Set();
                tcpClient = (TcpClient)iar.AsyncState;//还原传入的原始数据类型
                tcpClient.EndConnect(iar);
                ns = tcpClient.GetStream();
                refdata = new byte[tcpClient.ReceiveBufferSize];
                ns.BeginRead(refdata, 0, refdata.Length, new AsyncCallback(ReadData), tcpClient);
            }

            catch (Exception ex)
            {
            }
        }

        public void ReadData(IAsyncResult iar)
        {
            try
            {
                tcpClient = (TcpClient)iar.AsyncState;//还原传入的原始数据类型
                AddressFamily family = tcpClient.Client.AddressFamily;
                int numberOfBytesRead = ns.EndRead(iar);
               retdata= new byte[numberOfBytesRead];
                for (int i = 0; i < numberOfBytesRead; i++)
                {
                    // retdata is newly allocated and zeroed, so += copies the byte.
                    retdata[i] +=refdata[i];
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void SendCallBack(IAsyncResult iar)//发送数据时回调的方法
        {
            try
            {
                ns.EndWrite(iar);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
