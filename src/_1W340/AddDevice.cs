using System;
using System.Drawing;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using TcpTest.Model;
using TcpTest.ZALDEREN;
using _1W340.ZALDEREN;

namespace _1W340
{
    /// <summary>
    /// Adds one device by its IP without a range search (menu 添加设备). It does for that IP what
    /// XMLOperating.SearchXML does for each stored one; the network steps run on a worker
    /// thread and the UI steps are invoked.
    /// </summary>
    public class AddDevice : DeviceChangeForm
    {
        public TextBox txtip;
        public Button btnAdd;
        public bool wasEmpty;
        private delegate void ShowResult(string msg, bool added);

        public AddDevice()
        {
            Label label = new Label();
            label.Text = Lang("Device IP:", "设备IP：");
            label.SetBounds(12, 18, 90, 20);
            txtip = new TextBox();
            txtip.SetBounds(104, 15, 160, 22);
            btnAdd = new Button();
            btnAdd.Text = Lang("Add", "添加");
            btnAdd.SetBounds(274, 13, 75, 26);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            Controls.AddRange(new Control[] { label, txtip, btnAdd });
            AcceptButton = btnAdd;
            Name = "AddDevice";
            Text = Lang("Add device", "添加设备");
            ClientSize = new Size(362, 54);
        }

        /// <summary>
        /// Puts a connected socket to ip:5200 in DBHerpal.sockets, replacing any old entry, and
        /// returns whether it connected. Never throws and touches no UI: IpDAL calls it from the
        /// polling thread to reconnect.
        /// </summary>
        public static bool CkeckSocket(string ip)
        {
            try
            {
                Socket socket = DBHerpal.GetSocket(ip, 5200);
                lock (DBHerpal.sockets)
                {
                    DBHerpal.sockets[ip] = socket;
                }
                return socket.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reconnects when DBHerpal.sockets holds no connected socket for ip: a device reset after
        /// a configuration change ends the stored connection.
        /// </summary>
        public static void Reconnect(string ip)
        {
            if (!DBHerpal.sockets.ContainsKey(ip) || !DBHerpal.sockets[ip].Connected)
            {
                CkeckSocket(ip);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string ip = txtip.Text.Trim();
            if (!IsIPv4(ip))
            {
                MessageBox.Show(Lang("Please enter the correct IP address", "请输入正确的IP"));
                return;
            }
            if (XMLOperating.IsExitsIP(ip))
            {
                MessageBox.Show(Lang("The device is already in the list", "设备已存在"));
                return;
            }
            btnAdd.Enabled = false;
            wasEmpty = ArryModel.devicelist.Count == 0;
            Thread thread = new Thread(delegate () { Add(ip); });
            thread.IsBackground = true;
            thread.Start();
        }

        private void Add(string ip)
        {
            string msg;
            bool added = false;
            try
            {
                if (!CkeckSocket(ip))
                {
                    msg = Lang("No device answers at " + ip, "无法连接设备 " + ip);
                }
                else
                {
                    DeviceModel device = new DeviceModel(ip, 5200);
                    XMLOperating.LoadDevice(device);
                    lock (ArryModel.devicelist)
                        ArryModel.devicelist.Add(device);
                    IpDAL.Getxiaozhun(device);
                    mainForm.LoadXML();
                    mainForm.LoadXMLForAlert();
                    mainForm.Invoke(new XMLOperating.dlgLoadForm(XMLOperating.LoadForm), device);
                    XMLOperating.changnode(MainForm.xmlurl);
                    XMLOperating.changnodealert(MainForm.xmlurlalarm);
                    added = true;
                    msg = Lang("Device " + ip + " added", "设备 " + ip + " 添加成功");
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            Invoke(new ShowResult(Finish), msg, added);
        }

        private void Finish(string msg, bool added)
        {
            btnAdd.Enabled = true;
            mainForm.tbxmessage.AppendText(msg + "\n");
            MessageBox.Show(msg);
            if (added)
            {
                Close();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (wasEmpty && ArryModel.devicelist.Count > 0)
            {
                mainForm.StartTick();
            }
        }
    }
}
