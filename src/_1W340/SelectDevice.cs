/*
 * Scans an IPv4 range the user enters for devices that accept TCP connections on port 5200, and
 * registers each device it finds in shared lists and in the MainForm tree view. button1_Click
 * checks and saves the range, clears the shared device, socket, window and menu lists, sets up the
 * progress bar, and starts SearchIP on a worker thread. SearchIP tries every address in the range
 * with a 3-second connect wait. For each connection it loads device data through IpDAL, adds the
 * device to ArryModel.devicelist, and runs DeviceBindTreeViewForm on the UI thread through Invoke.
 * At the end it updates the XML files and calls ResetForm. button2 stops the scan, button3 pauses
 * it and button4 resumes it, using pauseFlag and the done event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using TcpTest.Model;
using TcpTest.ZALDEREN;
using _1W340.ZALDEREN;
using System.IO;
using System.Net.Sockets;
using System.Net;

namespace _1W340
{
    public class SelectDevice : Form
    {
        #region Varibles

        ///<summary>
        /// <param name="allDone"/>线程锁
        /// </summary>
        private ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// 网络连接对象
        /// </summary>
        public TcpClient tcpclient;
        /// <summary>
        /// 线程锁
        /// </summary>
        private ManualResetEvent done;
        /// <summary>
        /// 网络流
        /// </summary>
        public NetworkStream ns;
        /// <summary>
        /// 主窗体
        /// </summary>
        public MainForm mainForm;
        /// <summary>
        /// 线程对象
        /// </summary>
        private Thread thread;
        /// <summary>
        /// 监听的字节数组
        /// </summary>
        public byte[] refdata;
        /// <summary>
        /// Filled by ReadData from the reply to GetBanBen. SearchIP and RequestCallBack pass its
        /// current value into each new DeviceModel.
        /// </summary>
        public string banben;
        public byte[] tantou;
        /// <summary>
        /// IP对象
        /// </summary>
        private IPClass ipclass = new IPClass();
        /// <summary>
        /// 读取设备的版本号
        /// </summary>
        public byte[] bytes = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("00", 16) };
        /// <summary>
        /// IP地址
        /// </summary>
        private string scanIp;
        /// <summary>
        ///总IP计数
        /// </summary>
        private int num;
        /// <summary>
        ///探头对象列表
        /// </summary>
        public List<TcpTest.Model.TantouModel> list = new List<TcpTest.Model.TantouModel>();
        /// <summary>
        ///开始IP网段1
        /// </summary>
        private int startOctet1; 
        /// <summary>
        ///开始IP网段2
        /// </summary>
        private int startOctet2;
        /// <summary>
        ///开始IP网段3
        /// </summary>
        private int startOctet3;
        /// <summary>
        ///开始IP网段4
        /// </summary>
        private int startOctet4;
        /// <summary>
        ///结束IP网段1
        /// </summary>
        private int endOctet1;
         /// <summary>
        ///结束IP网段2
        /// </summary>
        private int endOctet2;
        /// <summary>
        ///结束IP网段3
        /// </summary>
        private int endOctet3;
        /// <summary>
        ///结束IP网段4
        /// </summary>
        private int endOctet4;
        /// <summary>
        /// 1 while the search is paused (button3), else 0
        /// </summary>
        private int pauseFlag;
        #endregion

        #region 释放
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDevice));
            this.button1 = new System.Windows.Forms.Button();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.txtendSearchIP = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtbeginSearchIP = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pbar
            // 
            resources.ApplyResources(this.pbar, "pbar");
            this.pbar.Name = "pbar";
            // 
            // txtendSearchIP
            // 
            resources.ApplyResources(this.txtendSearchIP, "txtendSearchIP");
            this.txtendSearchIP.Name = "txtendSearchIP";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtbeginSearchIP
            // 
            resources.ApplyResources(this.txtbeginSearchIP, "txtbeginSearchIP");
            this.txtbeginSearchIP.Name = "txtbeginSearchIP";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // SelectDevice
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pbar);
            this.Controls.Add(this.txtendSearchIP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtbeginSearchIP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDevice";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectDevice_FormClosing);
            this.Load += new System.EventHandler(this.SelectDevice_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.TextBox txtendSearchIP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtbeginSearchIP;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        public System.Windows.Forms.Button button1;

        #endregion


        /// <summary>
        /// 无参构造方法，初始化构造方法
        /// </summary>
        /// 
        public SelectDevice()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Appends the text as given, with no line break added.
        /// </summary>
        public void changtextbox(TextBox txttext, string ms)
        {
            txttext.AppendText(ms);
        }
        /// <summary>
        /// 计算IP数量
        /// </summary>
        ///<param name="tBIPStart"/>开始IP
        ///<param name="tBIPEnd"/>结束IP
        /// <returns></returns>
        public int FindIPnum(string tBIPStart, string tBIPEnd)
        {
            // Returns the end address less the start address, both read as one number (0 for a
            // single address). Both strings need four dot-separated numbers, otherwise int.Parse
            // or the array index throws.
            //分割开始IP
            string[] startParts = tBIPStart.Trim().Split('.');
            //分割结束IP
            string[] endParts = tBIPEnd.Trim().Split('.');
            //横向IP计数

            int rankNum = int.Parse(endParts[0]) - int.Parse(startParts[0]);
            int rankNum2 = int.Parse(endParts[1]) - int.Parse(startParts[1]);
            int rankNum3 = int.Parse(endParts[2]) - int.Parse(startParts[2]);
            int rankNum4 = int.Parse(endParts[3]) - int.Parse(startParts[3]);
            //总IP计数
            return rankNum * 16777216 + rankNum2 * 65536 + rankNum3 * 256 + rankNum4;
        }
        /// <summary>
        /// 读取设备版本
        /// </summary>
        /// <param name="command">版本读取的命令</param>
        public void GetBanBen(byte[] command)
        {
            //异步方法写入数据
            ns.BeginWrite(command, 0, command.Length, new AsyncCallback(SendCallBack), ns);
            // ns and tcpclient must already be set, as RequestCallBack does. The read starts
            // without waiting for the write to finish, and banben is set later in ReadData, not by
            // the time this method returns.
            ns.Flush();
            // refdata is replaced on every call and is the buffer that both ReadData and
            // ReadDatatantou decode, so only one read may be pending at a time.
            refdata = new byte[tcpclient.ReceiveBufferSize];
            ns.BeginRead(refdata, 0, refdata.Length, new AsyncCallback(ReadData), tcpclient);
        }
        /// <summary>
        /// 读取版本的回调方法
        /// </summary>
        /// <param name="iar"></param>
        public void ReadData(IAsyncResult iar)
        {
            try
            {
                int n = ns.EndRead(iar);
                // Only the n bytes actually received are decoded. When the peer has closed the
                // connection, n is 0 and banben becomes an empty string.
                banben = Encoding.ASCII.GetString(refdata, 0, n);
            }
            catch (Exception)
            {
                MessageBox.Show("版本读取出错!");
            }
        }
        /// <summary>
        /// 读取探头
        /// </summary>
        /// <param name="iar"></param>
        public void ReadDatatantou(IAsyncResult iar)
        {
            try
            {
                // The reply is read as a 4-byte header followed by 8-byte probe records. The loop
                // condition i < n - 7 skips any partial record at the end. Example: with n = 20,
                // records start at 4 and 12, giving two probes.
                int n = ns.EndRead(iar);
                int a = 0;
                int t1num = 0;
                int ADnum = 0;
                int PIOnum = 0;
                //遍历返回数据，获得探头数量
                for (int i = 4; i < n - 7; i += 8)
                {
                    //设备前面有4个数据
                    int index = i;
                    a = index;
                    //探头一共有64位，所以8位表示1个探头
                    int tn = index + 8;
                    int f = 0;
                    TantouModel t = new TantouModel();
                    while (index < tn)
                    {

                        // f makes sure only the first byte of each record, at a, sets the type. A
                        // value of 40 gives DS18B20 and names B0, B1 and so on; 32 gives AD with A
                        // names; 58 gives PIO with P names. Any other value leaves the type and
                        // name unset.
                        if (f == 0)
                        {
                            if (refdata[a] == 40)
                            {
                                t.TantouType = "DS18B20";
                                t.Tantouname = "B" + t1num;
                                t1num++;
                            }
                            if (refdata[a] == 32)
                            {
                                t.TantouType = "AD";
                                t.Tantouname = "A" + ADnum;
                                ADnum++;
                            }
                            if (refdata[a] == 58)
                            {
                                t.TantouType = "PIO";
                                t.Tantouname = "P" + PIOnum;
                                PIOnum++;
                            }
                            f = 1;
                        }
                        // All 8 bytes of the record, including the type byte, are appended in
                        // decimal with a dash after each, for example "40-1-2-…-".
                        t.TantouId = t.TantouId + refdata[index] + "-";
                        index++;
                    }
                    // list is a field that this method never clears, so probes build up across
                    // calls and across devices.
                    list.Add(t);
                }
            }
            catch (Exception)
            {
                // The Language setting picks the message language; true means English.
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Probe read error!");
                }
                else
                {
                    MessageBox.Show("探头读取出错!");
                }
            }
        }



        /// <summary>
        /// 写数据回调
        /// </summary>
        /// <param name="iar"></param>
        public void SendCallBack(IAsyncResult iar)
        {
            try
            {
                // Any exception from the write is swallowed, so a failed write shows up only
                // through the read that follows.
                ns.EndWrite(iar);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 请求连接
        /// </summary>
        /// <param name="iar"></param>
        public void RequestCallBack(IAsyncResult iar)
        {
            // scanIp is copied first because the scan loop overwrites it for every address.
            string ips = this.scanIp;
            // allDone is signalled before the connection result is checked, so the signal comes
            // whether or not the connect succeeds.
            allDone.Set();
            try
            {
                if (iar == null)
                {
                    return;
                }

                // AsyncState must be the TcpClient given to BeginConnect. EndConnect throws if the
                // connect failed, and the empty catch then drops that address without a message.
                this.tcpclient = (TcpClient)iar.AsyncState;
                //链接方法的响应
                this.tcpclient.EndConnect(iar);
                //创建网络流
                this.ns = tcpclient.GetStream();

                DBHerpal.sockets.Add(ips, tcpclient.Client);

                DeviceModel device = new DeviceModel(ips, 5200, this.banben);
                LoadDeviceData(device);
                HandleForm hd = DeviceBindTreeViewForm;
                // Invoke runs the tree update on the form's UI thread and waits for it to finish.
                this.Invoke(hd, device);
                ArryModel.devicelist.Add(device);
                //获取数据类的 Getxiaozhun方法
                IpDAL.Getxiaozhun(device);

            }
            catch (Exception e)
            {
            }
        }
        
        /// <summary>
        /// 获得探头
        /// </summary>
        /// <param name="command">探头通讯指令</param>
        /// <returns></returns>
        public List<TantouModel> Gettantou(byte[] command)
        {
            ns.BeginWrite(command, 0, command.Length, new AsyncCallback(SendCallBack), ns);
            ns.Flush();
            refdata = new byte[tcpclient.ReceiveBufferSize];
            ns.BeginRead(refdata, 0, refdata.Length, new AsyncCallback(ReadDatatantou), tcpclient);
            // The list is returned straight away. This call's probes are added only later, when
            // ReadDatatantou runs, so the caller may see them appear afterwards.
            return list;
        }
        
        /// <summary>
        /// 将探头，小数位数，LCD，状态绑定在数据集合中
        /// </summary>
        public void LoadDevice()
        {
               
            // 将探头，小数位数，LCD，状态绑定在数据集合中
            foreach (DeviceModel d in ArryModel.devicelist)
            {
                // Runs the IpDAL queries for every listed device in this order. LCD settings are
                // read only when the device Type is "D".
                IpDAL.getAllVersion(d);
                IpDAL.GetDeviceState(d);
                IpDAL.GetTantou(d);
                IpDAL.Getxiaozhun(d);
                if (d.Type == "D")
                {
                    IpDAL.GetLCDConfigs(d);
                }
            }
        }
        /// <summary>
        /// 将探头，小数位数，LCD，状态绑定在数据集合中
        /// </summary>
        public void LoadDeviceData(DeviceModel device)
        {
            // 将探头，小数位数，LCD，状态绑定在数据集合中

            IpDAL.getAllVersion(device);
            // These are the same queries as LoadDevice for a single device, except Getxiaozhun.
            // Callers run Getxiaozhun themselves after adding the device to ArryModel.devicelist.
            IpDAL.GetDeviceState(device);
            IpDAL.GetTantou(device);
            if (device.Type == "D")
            {
                IpDAL.GetLCDConfigs(device);
            }

        }
        /// <summary>
        /// 绑定树视图显示探头设备
        /// </summary>
        /// <param name="device"></param>
        public void DeviceBindTreeViewForm(DeviceModel device)
        {

            // Runs on the UI thread through Invoke. A missing or empty MAC is looked up from the
            // device IP.
            if (device.MAC == null || device.MAC == "")
            {
                device.MAC = DBHerpal.GetRemoteMac(device.Ip);
            }   
            TreeNode treenode = null;
            //新建设备ID
            if (device.DeviceName == null)
            {
                // The node is keyed by IP, and its text is the DeviceName if one is set, otherwise
                // the IP. Nodes[0] must already exist as the root.
                treenode = mainForm.treeView1.Nodes[0].Nodes.Add(device.Ip, device.Ip);
            }
            else
            {
                treenode = mainForm.treeView1.Nodes[0].Nodes.Add(device.Ip, device.DeviceName);
            }
            //设备ID增加节点
            treenode.ContextMenuStrip = mainForm.cmsTreeView;
            if (treenode != null)
            {
                // device.Tantoulist must be non-null here, whereas BindTreeView checks it first.
                foreach (TantouModel t in device.Tantoulist)
                {
                    if (t.ProbeUserName != null)
                    {
                        // Probe nodes are keyed by TantouId. Their label is the user's name for
                        // the probe if set, otherwise the generated name such as B0.
                        treenode.Nodes.Add(t.TantouId, t.ProbeUserName).ContextMenuStrip
                        = mainForm.cmsProbeedit;
                    }
                    else
                    {
                        treenode.Nodes.Add(t.TantouId, t.Tantouname).ContextMenuStrip
                        = mainForm.cmsProbeedit;
                    }
                }
            }
            mainForm.treeView1.ExpandAll();

            // After the tree is built, the device's log, real-time and curve views are created.
            // The IsOneForm setting chooses LoadRealTempForm or NewLoadShi for the real-time view.
            mainForm.LoadLog(device);
            if (Properties.Settings.Default.IsOneForm)
            {
                mainForm.LoadRealTempForm(device);
            }
            else
            {
                mainForm.NewLoadShi(device);
            }
            mainForm.Loadcur(device);


        }

        /// <summary>
        /// 窗体控件重置
        /// </summary>
        public void ResetForm()
        {
            // 窗体控件重置
            mainForm.treeView1.ExpandAll();
            // Called through Invoke when SearchIP finishes. It hides the form, resets the progress
            // bar, turns the real-time timer and stop button back on, and hides the stop, pause
            // and resume buttons.
            this.Visible = false;
            pbar.Value = 0;
            mainForm.RealTempTimer.Enabled = true;
            mainForm.btnStop.Enabled = true;
            button1.Enabled = true;
            button2.Visible = false;
            button3.Visible = false;
            button4.Visible = false;

            mainForm.isfouce = false;
            
            mainForm.tbxmessage.AppendText("run device...\n");
        }

        public void BindTreeView()
        {
            // Rebuilds the whole device branch from ArryModel.devicelist rather than adding one
            // node. It turns on timerload, not RealTempTimer.
            mainForm.treeView1.Nodes[0].Nodes.Clear();
            foreach (DeviceModel d in ArryModel.devicelist)
            {
                TreeNode treenode = null;
                if (d.DeviceName == null)
                {
                    treenode = mainForm.treeView1.Nodes[0].Nodes.Add(d.Ip, d.Ip);

                }
                else
                {
                    treenode = mainForm.treeView1.Nodes[0].Nodes.Add(d.Ip, d.DeviceName);
                }
                treenode.ContextMenuStrip = mainForm.cmsTreeView;
                if (d.Tantoulist != null)
                {
                    foreach (TantouModel t in d.Tantoulist)
                    {
                        if (t.ProbeUserName != null)
                        {
                            treenode.Nodes.Add(t.TantouId, t.ProbeUserName).ContextMenuStrip
                            = mainForm.cmsProbeedit;
                        }
                        else
                        {
                            treenode.Nodes.Add(t.TantouId, t.Tantouname).ContextMenuStrip = mainForm.cmsProbeedit;
                        }
                    }
                }
            }
            mainForm.treeView1.ExpandAll();
            this.Visible = false;
            pbar.Value = 0;
            mainForm.timerload.Enabled = true;
            button1.Enabled = true;
            mainForm.isfouce = false;
            
        }

        #region 事件
        /// <summary>
        /// 搜索设备IP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Two separate checks: VaildIpv4 checks that the addresses are well formed, then
            // validateIP checks that the start is not above the end. Each failure shows its
            // message in the language chosen by the Language setting.
            if (!IPClass.VaildIpv4(txtbeginSearchIP.Text, txtendSearchIP.Text))
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("The IP entered is invalid");
                }
                else
                {
                    MessageBox.Show("输入的IP无效");
                }
                return;
            }
            if (!IPClass.validateIP(txtbeginSearchIP.Text, txtendSearchIP.Text))
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("The starting IP is greater than the ending IP");
                }
                else
                {
                    MessageBox.Show("开始IP大于结束IP");
                }
                return;
            }
            // These MainForm controls stay off until ResetForm, button2 or button3 turns some of
            // them back on.
            button1.Enabled = false;
            mainForm.RealTempTimer.Enabled = false;
            mainForm.btnStart.Enabled = false;
            mainForm.btnStop.Enabled = false;
            mainForm.deviceindex = 0;
            // The saved range is shown again by SelectDevice_Load the next time the form is first
            // loaded.
            Properties.Settings.Default.beginIp = txtbeginSearchIP.Text;
            Properties.Settings.Default.endIp = txtendSearchIP.Text;
            Properties.Settings.Default.Save();
            string[] sArray = Regex.Split(txtbeginSearchIP.Text, @"\.", RegexOptions.IgnoreCase);
            string[] sArray2 = Regex.Split(txtendSearchIP.Text, @"\.", RegexOptions.IgnoreCase);
            // num sets the progress bar maximum and the delay between addresses in SearchIP.
            num = FindIPnum(txtbeginSearchIP.Text, txtendSearchIP.Text);

            // The octets are stored in fields before the thread starts, because SearchIP reads
            // them on the worker thread.
            startOctet1 = Convert.ToInt32(sArray[0]);
            startOctet2 = Convert.ToInt32(sArray[1]);
            startOctet3 = Convert.ToInt32(sArray[2]);
            startOctet4 = Convert.ToInt32(sArray[3]);
            endOctet1 = Convert.ToInt32(sArray2[0]);
            endOctet2 = Convert.ToInt32(sArray2[1]);
            endOctet3 = Convert.ToInt32(sArray2[2]);
            endOctet4 = Convert.ToInt32(sArray2[3]);
            // Every shared list is cleared, so devices, sockets and windows from an earlier scan
            // do not carry over.
            ArryModel.devicelist.Clear();
            LogForm.curlist.Clear();
            LogForm.loglist.Clear();
            LogForm.shilist.Clear();
            DBHerpal.sockets.Clear();
            foreach (var f in mainForm.MdiChildren)
            {
                // MDI children with the listed names are kept; all others are disposed, and any
                // exception from Dispose is ignored.
                if (f.Name != "Setting" && f.Name != "SelectDevice" && f.Name != "AddDevice" && f.Name != "Email" && f.Name != "Help" && f.Name != "CommunicationSet" && f.Name != "Showdata" && f.Name != "MSN"&& f.Name!="TestSensor" && f.Name!="Real_time_data")
                {
                    try
                    {
                        f.Dispose();
                    }
                    catch (Exception)
                    { }
                    
                }
            }
            // realTimeDataForm must exist here, because it is used without a null check.
            mainForm.realTimeDataForm.rowUnitView1.Rows.Clear();
            ArryModel.gvrows.Clear();
            mainForm.tsmcurr.DropDownItems.Clear();
            mainForm.tsmlogin.DropDownItems.Clear();
            mainForm.tsmshi.DropDownItems.Clear();
            mainForm.treeView1.Nodes[0].Nodes.Clear();
            pbar.Value = 0;
            // A single address has Maximum 1, as num + 1 also gives. For .10 to .20,
            // num is 10 and Maximum is 11, one step per address.
            if (txtbeginSearchIP.Text.Trim().Equals(txtendSearchIP.Text.Trim()))
            {
                pbar.Maximum = 1;
            }
            else
            {
                pbar.Maximum = num + 1;
            }
            
            mainForm.tbxmessage.AppendText("The program is initializing...\n");
            // The thread is kept in a field so that button2 and deviceLoad can abort it.
            thread = new Thread(SearchIP);
            thread.Start();
            // While a scan runs, stop and pause are shown and resume is hidden.
            button2.Visible = true;
            button3.Visible = true;
            button4.Visible = false;

        }
        /// <summary>
        /// 探头读取并IP描述
        /// </summary>
        public void deviceLoad()
        {
            // LoadDevice runs on the calling thread, then the tree is rebuilt on the UI thread.
            // thread.Abort ends the scan thread held in the field; if deviceLoad is itself running
            // on that thread, nothing after this line runs.
            LoadDevice();
            //异步委托回调
            bindtreeview hd = BindTreeView;
            this.Invoke(hd);
            thread.Abort();

        }
        /// <summary>
        /// 更新进度条
        /// </summary>
        public void ChangPbarValue()
        {
            // Runs on the UI thread through Invoke. SearchIP checks Value < Maximum before calling
            // it, because setting Value above Maximum throws ArgumentOutOfRangeException.
            pbar.Value += 1;
        }
        /// <summary>
        /// 搜索IP方法
        /// </summary>
        public void SearchIP()
        {

            // 定义了4个循环，每个分别代表IP中的一个变量

            for (int i1 = startOctet1; i1 <= endOctet1; i1++)
            {
                for (int i2 = i1 > startOctet1 ? 0 : startOctet2; i2 <= (i1 < endOctet1 ? 255 : endOctet2); i2++)
                {
                    for (int i3 = i1 > startOctet1 || i2 > startOctet2 ? 0 : startOctet3; i3 <= (i1 < endOctet1 || i2 < endOctet2 ? 255 : endOctet3); i3++)
                    {
                        for (int i4 = i1 > startOctet1 || i2 > startOctet2 || i3 > startOctet3 ? 0 : startOctet4; i4 <= (i1 < endOctet1 || i2 < endOctet2 || i3 < endOctet3 ? 255 : endOctet4); i4++)
                        {
                            // The pause is checked only between addresses. A fresh done event is
                            // created, and the thread blocks until button4 sets it.
                            if (this.pauseFlag == 1)
                            {
                                done = new ManualResetEvent(false);
                                // 阻塞当前线程
                                done.WaitOne();
                            }                   
                            // Progress moves forward before each connect attempt, one step per
                            // address.
                            if (pbar.Value < pbar.Maximum)
                            {
                                HandlePbar hp = new HandlePbar(ChangPbarValue);
                                this.Invoke(hp);
                                // The delay is 50 ms per address for ranges over 20 addresses and
                                // 100 ms otherwise; any connect wait is added on top.
                                if (num > 20)
                                {
                                   
                                    Thread.Sleep(50);
                                }
                                else
                                {
                                    Thread.Sleep(100);
                                }
                            }
                            try
                            {
                                //实例化一个Socket对象
                                this.scanIp = i1 + "." + i2 + "." + i3 + "." + i4;
                           
                                Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                                //生成一个EndPoint
                                IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(scanIp), 5200);

                                //开始异步链接
                                IAsyncResult asr = sock.BeginConnect(endpoint, null, sock);
                                // Waits at most 3000 ms for the connect, then decides on
                                // sock.Connected. An address that does not answer can cost up to
                                // about 3 seconds.
                                asr.AsyncWaitHandle.WaitOne(3000, true);
                                if (sock.Connected)
                                {
                                    // The connected socket stays open and is stored under its
                                    // address string.
                                    DBHerpal.sockets.Add(scanIp, sock);
                                    DeviceModel device = new DeviceModel(scanIp, 5200, this.banben);
                                    LoadDeviceData(device);

                                    // Locks the same object that button3 and button4 lock when
                                    // they change pauseFlag.
                                    lock (this)
                                        ArryModel.devicelist.Add(device);
                                    IpDAL.Getxiaozhun(device);
                                        // The MainForm XML data is reloaded for each device found,
                                        // before its tree node is added.
                                        mainForm.LoadXML();
                                        mainForm.LoadXMLForAlert();
                                    //异步委托回调
                                    HandleForm hd = DeviceBindTreeViewForm;
                                    this.Invoke(hd, device);

                                }
                                else
                                {
                                    // An address that did not connect in time has its socket
                                    // closed before the scan moves on.
                                    sock.Close();
                                }

                            }
                            catch (Exception)
                            {
                                // Any exception, whether from the connect, the IpDAL calls or
                                // Invoke, skips that address after a 500 ms pause.
                                Thread.Sleep(500);
                            }
                        }
                    }
                }
            }
            try
            {
                // Runs once, after every address has been tried. Any error is shown in a message
                // box from the worker thread.
                XMLOperating.changnode(MainForm.xmlurl);
                XMLOperating.changnodealert(MainForm.xmlurlalarm);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }   
            HandlePbar hd2 = ResetForm;
            // ResetForm changes controls, so it runs through Invoke on the UI thread.
            this.Invoke(hd2);
        }
        private void SelectDevice_Load(object sender, EventArgs e)
        {
            // Load fires only the first time the form is shown. Because closing only hides the
            // form, later openings keep the text as the user last left it.
            txtbeginSearchIP.Text = Properties.Settings.Default.beginIp;
            txtendSearchIP.Text = Properties.Settings.Default.endIp;
        }

        private void SelectDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainForm.isfouce = false;
            // Closing is cancelled and the form is only hidden, so its fields and any running scan
            // thread remain.
            e.Cancel = true;
            this.Visible = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (thread != null)
            {
                // Abort ends the scan at once. pauseFlag is reset so the next scan does not block
                // straight away.
                thread.Abort();
                pauseFlag = 0;
                button2.Visible = false;
                button1.Visible = true;
                mainForm.treeView1.ExpandAll();
                pbar.Value = 0;
                mainForm.RealTempTimer.Enabled = true;
                mainForm.btnStop.Enabled = true;
                mainForm.btnStart.Enabled = false;
                button1.Enabled = true;
                mainForm.isfouce = false;
                button3.Visible = false;
                button4.Visible = false;
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                pauseFlag = 1;
            }
            // Start is turned on only if at least one device has been found so far.
            if (ArryModel.devicelist.Count > 0)
            {
                mainForm.btnStart.Enabled = true;
            }
            // While paused, the search button is enabled but hidden, and stop and resume are
            // shown.
            button1.Enabled = true;
            button1.Visible = false;
            button2.Visible = true;
            button3.Visible = false;
            button4.Visible = true;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Resumes only a paused scan; pauseFlag is cleared before done is set, so the loop does not
            // block again at once.
            if (thread != null && this.pauseFlag == 1)
            {
                lock (this)
                {
                    pauseFlag = 0;
                }
                if (done != null)
                {
                    done.Set();
                }
                button1.Visible = false;
                button2.Visible = true;
                button3.Visible = true;
                button4.Visible = false;
            }
        }
        #endregion
        #region 委托
        /// <summary>
        /// HandleForm lets Invoke call DeviceBindTreeViewForm with a device. HandlePbar is used for
        /// ChangPbarValue and ResetForm.
        /// </summary>
        public delegate void HandleForm(DeviceModel device);
        public delegate void HandlePbar();
        #endregion
    }
}
