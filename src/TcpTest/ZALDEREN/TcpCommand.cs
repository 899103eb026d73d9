using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace TcpTest.ZALDEREN
{
    /// <summary>
    /// Connects to ip:port, writes the bytes and returns the one reply read, or null when none
    /// came within 200 ms.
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
            retdata = null;
            AsyncCallback tcpcallback = new AsyncCallback(RequestCallBack);//客户端请求时的回调方法
            allDone.Reset();
            tcpClient.BeginConnect(serverIp, port, tcpcallback, tcpClient);
            // Returns once ReadData has kept the reply, or after at most 200 ms with null; a
            // failed connect or read leaves retdata null.
            allDone.WaitOne(200, false);
            tcpClient.Close();
            return retdata;
        }
        public void RequestCallBack(IAsyncResult iar)
        {
            try
            {
                tcpClient = (TcpClient)iar.AsyncState;//还原传入的原始数据类型
                tcpClient.EndConnect(iar);
                ns = tcpClient.GetStream();
                ns.BeginWrite(by, 0, by.Length, new AsyncCallback(SendCallBack), tcpClient);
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
                int numberOfBytesRead = ns.EndRead(iar);
               retdata= new byte[numberOfBytesRead];
                for (int i = 0; i < numberOfBytesRead; i++)
                {
                    // retdata is newly allocated and zeroed, so += copies the byte.
                    retdata[i] +=refdata[i];
                }
                // Set only now, so TcpGetData returns this reply.
                allDone.Set();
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
