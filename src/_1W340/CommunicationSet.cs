/*
 * A dialog that moves one known device to a new IPv4 address and updates the main window to match.
 * On load it pauses the main form's real-time timer if a run is active, disables Start and Stop,
 * and fills the drop-down with the addresses in the device list; closing the dialog restores all
 * of these. Save checks the typed address in three steps: it must be well-formed, nothing may
 * answer on port 5200 at that address, and it must share a /24 segment with an IPv4 address of
 * this host. It then updates the device record, swaps the socket in the shared connection
 * dictionary, renames menus, open windows and the tree node, and writes the new address into the
 * XML file under the device's MAC. mainForm must be assigned before the dialog is shown, since
 * Load and FormClosed use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using _1W340.Properties;
namespace _1W340
{
    public class CommunicationSet : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtip;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Public so callers can read or preselect the address being changed; its items are the old
        /// addresses.
        /// </summary>
        public System.Windows.Forms.ComboBox cboips;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationSet));
            this.txtip = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboips = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtip
            // 
            resources.ApplyResources(this.txtip, "txtip");
            this.txtip.Name = "txtip";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblDeviceName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboips);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtip);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblDeviceName
            // 
            resources.ApplyResources(this.lblDeviceName, "lblDeviceName");
            this.lblDeviceName.Name = "lblDeviceName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboips
            // 
            this.cboips.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboips.FormattingEnabled = true;
            resources.ApplyResources(this.cboips, "cboips");
            this.cboips.Name = "cboips";
            this.cboips.SelectedIndexChanged += new System.EventHandler(this.cboips_SelectedIndexChanged);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // CommunicationSet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommunicationSet";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CommunicationSet_FormClosed);
            this.Load += new System.EventHandler(this.CommunicationSet_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The main form reference is set by the caller after this constructor, so the constructor
        /// leaves mainForm alone.
        /// </summary>
        public CommunicationSet()
        {
            InitializeComponent();
            // This is a static property, so it turns off the cross-thread check for every control
            // in the process, not just this dialog.
            Control.CheckForIllegalCrossThreadCalls = false;
        }
        /// <summary>
        /// Owner window whose buttons, timer, menus and tree this dialog reads and changes.
        /// </summary>
        public MainForm mainForm;
        /// <summary>
        /// Start and Stop enabled states saved on load and put back on close.
        /// </summary>
        public bool blstart;
        public bool blend;
        /// <summary>
        /// Set on load when a run was active, so that closing restarts the timer; only ever set to
        /// true in this class.
        /// </summary>
        public bool isrun;
        private void CommunicationSet_Load(object sender, EventArgs e)
        {
            this.Icon = new Icon(Application.StartupPath + "/rding.ico");
            // An enabled Stop button is how a running acquisition is detected.
            if(mainForm.btnStop.Enabled==true)
            {
                isrun = true;
                mainForm.RealTempTimer.Enabled = false;
                mainForm.tbxmessage.AppendText("Stop operation equipment\n"); 
            }
            // The states are saved before both buttons are disabled, so FormClosed restores what
            // the user had.
            blstart = mainForm.btnStart.Enabled;
            blend = mainForm.btnStop.Enabled;
            mainForm.btnStop.Enabled = false;
            mainForm.btnStart.Enabled = false;
            foreach (TcpTest.Model.DeviceModel d in TcpTest.Model.ArryModel.devicelist)
            {
                cboips.Items.Add(d.Ip);

            }

        }

        /// <summary>
        /// Returns true, after telling the user, when a connection to the typed address on port
        /// 5200 succeeds, meaning some device already answers there. The socket is closed in both
        /// cases.
        /// </summary>
        public bool isTakeip()
        {
            bool flag = false;
            Socket clientSocket = TcpTest.ZALDEREN.DBHerpal.GetSocket(txtip.Text,5200);
            if (clientSocket.Connected == true)
            {
                flag = true;
                if (Settings.Default.Language == true)
                    MessageBox.Show("IP address has been taken");
                else
                    MessageBox.Show("IP已经占用");
            }
            clientSocket.Close();
            return flag;
        }
        private long IPToLong(string ip)
        {
            string[] items = ip.Split('.');
            return 16777216L * long.Parse(items[0]) + 65536L * long.Parse(items[1]) + 256L * long.Parse(items[2]) +
                   long.Parse(items[3]);
        }

        /// <summary>
        /// IP与SubnetMask按位与运算后比较是否相等
        /// </summary>
        public bool CompareIP(string ip, string subnetmask, string ip2)
        {
            return (IPToLong(ip) & IPToLong(subnetmask)) == (IPToLong(ip2) & IPToLong(subnetmask));
        }

        /// <summary>
        /// Returns true on the first IPv4 address of this host that is in the same /24 as the typed
        /// address. It returns false if the host has no IPv4 address at all.
        /// </summary>
        public bool Judsegment()
        {
            bool flag = false;
            IPAddress[] ips = Dns.GetHostAddresses(Dns.GetHostName());
            for (int i = 0; i < ips.Length; i++)
            {
                if (ips[i].AddressFamily == AddressFamily.InterNetwork && CompareIP(System.Convert.ToString(ips[i]), "255.255.255.0", txtip.Text.Trim()) == true)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
 
        /// <summary>
        /// The result is true when the input is rejected, after a message has been shown. An empty
        /// box is checked before the format.
        /// </summary>
        public bool checkip()
        {
            bool flag = false;
            if (this.txtip.Text == "")
            {
                flag = true;
                if (Settings.Default.Language==true)
                    MessageBox.Show("Please enter the IP address");
                else
                    MessageBox.Show("请输入IP");
            }
            else if (!IPClass.VaildIpv4(this.txtip.Text, this.txtip.Text))
            {
                flag = true;
                if (Settings.Default.Language == true)
                    MessageBox.Show("Please enter the correct IP address");
                else
                    MessageBox.Show("请输入正确的IP");
            }
            return flag;
        }

        /// <summary>
        /// Sets the IP attribute of the first address element whose value attribute equals the MAC,
        /// then saves the whole file back to the same path. If nothing matches, the file is saved
        /// unchanged.
        /// </summary>
        public void UpdateXML(string xmlurl, string mac, string newip)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs.
            xmldoc.XmlResolver = null;
            xmldoc.Load(xmlurl);
            XmlNodeList address = xmldoc.GetElementsByTagName("address");
            foreach (XmlNode node in address)
            {
                if (node.Attributes["value"].Value == mac)
                {
                    node.Attributes["IP"].Value = newip;
                    break;
                }
            }
            xmldoc.Save(xmlurl);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Short-circuit order matters: the network probe runs only for a well-formed address,
            // and the segment check runs only when the address is free.
            if (!checkip() && !isTakeip())
            {
                if (!Judsegment())
                {
                    if (Settings.Default.Language == true)
                        MessageBox.Show("IP and the original IP is not on the same segment to segment, bridging, see Tips");
                    else
                        MessageBox.Show("ip与原来的ip不在同个网段，必须网段桥接，请看提示!");
                    Tips tip = new Tips();
                    tip.Show();
                    // Returning here skips the disable at 246, so the button stays usable.
                    return;
                }
                this.btnSave.Enabled = false;
                // Picking the same address as the current one is reported as success without
                // touching the device. The two texts are compared untrimmed.
                if (cboips.Text == txtip.Text)
                {
                    if (Settings.Default.Language == true)
                        MessageBox.Show("Successfully modified");
                    else
                        MessageBox.Show("修改成功!");
                    this.Close();
                }
                else
                {
                    // The record is looked up by the old address and reconnected before UpdateIp
                    // is given the new one.
                    TcpTest.Model.DeviceModel deviceModel = TcpTest.ZALDEREN.IpDAL.GetDeviceModelByIp(cboips.Text);
                    AddDevice.Reconnect(deviceModel.Ip);
                    bool updated = TcpTest.ZALDEREN.IpDAL.UpdateIp(deviceModel, txtip.Text);
                    if (updated == true)
                    {
                        // The new address's CSV begins with its own header and row numbers.
                        deviceModel.Isloadwrite = false;
                        deviceModel.FileCount = 0;
                        //删除原来的
                        try
                        {
                            // The connection dictionary is keyed by trimmed address. The old entry
                            // is closed and removed before the new one is added. Add throws if the
                            // new key already exists, which lands in the catch below.
                            TcpTest.ZALDEREN.DBHerpal.sockets[cboips.Text.Trim()].Close();
                            TcpTest.ZALDEREN.DBHerpal.sockets.Remove(cboips.Text.Trim());
                            Socket clientsocket = TcpTest.ZALDEREN.DBHerpal.GetSocket(txtip.Text, 5200);
                            TcpTest.ZALDEREN.DBHerpal.sockets.Add(txtip.Text.Trim(), clientsocket);
                            Thread.Sleep(100);
                            TcpTest.ZALDEREN.IpDAL.getAllVersion(deviceModel);
                            ToolStripItemCollection _ts = mainForm.tsmlogin.DropDownItems;                   
                            Updatetools(cboips.Text.Trim(), txtip.Text.Trim(), _ts, deviceModel);
                            // The real-time menu is renamed only in multi-window mode; in one-form
                            // mode UpdateRealTemp at 293 handles the rename instead.
                            _ts = mainForm.tsmcurr.DropDownItems;
                            Updatetools(cboips.Text.Trim(), txtip.Text.Trim(), _ts, deviceModel);
                            _ts = mainForm.tsmshi.DropDownItems;
                            if (Settings.Default.IsOneForm == false)
                            {
                                Updatetools(cboips.Text.Trim(), txtip.Text.Trim(), _ts, deviceModel);
                            }
                            // Nodes are keyed by address. If no node has the old key, Find returns
                            // an empty array, and indexing it throws into the catch.
                            TreeNode[] treeNode = mainForm.treeView1.Nodes[0].Nodes.Find(cboips.Text.Trim(), false);
                            mainForm.treeView1.Nodes[0].Nodes.Remove(treeNode[0]);
   
                            UpdateForm(cboips.Text.Trim(), txtip.Text.Trim(), deviceModel);

                            if (Settings.Default.IsOneForm == true)
                            {
                                mainForm.UpdateRealTemp(cboips.Text,txtip.Text);
                            }


                            // The node is rebuilt under the key deviceModel.Ip as it stands after
                            // UpdateIp. It is labelled with the device name when one is set.
                            TreeNode deviceNode;
                            if (deviceModel.DeviceName == null)
                            {
                                deviceNode = mainForm.treeView1.Nodes[0].Nodes.Add(deviceModel.Ip, deviceModel.Ip);
                            }
                            else
                            {
                                deviceNode = mainForm.treeView1.Nodes[0].Nodes.Add(deviceModel.Ip, deviceModel.DeviceName);
                            }
                            deviceNode.ContextMenuStrip = mainForm.cmsTreeView;
                            // Each probe child is labelled with its user-given name, or with its
                            // default name when none is set, and gets the probe context menu
                            // again.
                            foreach (TcpTest.Model.TantouModel t in deviceModel.Tantoulist)
                            {
                                if (t.ProbeUserName == null)
                                {
                                    deviceNode.Nodes.Add(t.TantouId, t.Tantouname).ContextMenuStrip = mainForm.cmsProbeedit;
                                }
                                else
                                {
                                    deviceNode.Nodes.Add(t.TantouId, t.ProbeUserName).ContextMenuStrip = mainForm.cmsProbeedit;
                                }
                            }
                            // The node is re-added at the end of the list, so sorting puts it back
                            // in order.
                            mainForm.treeView1.Sort();
                            mainForm.treeView1.ExpandAll();
                            // The XML entry is found by MAC, because its address attribute still
                            // holds the old value.
                            UpdateXML(MainForm.xmlurl, deviceModel.MAC, txtip.Text.Trim());
                            if(Settings.Default.Language==true)
                                MessageBox.Show("Successfully modified");
                            else
                                MessageBox.Show("修改成功!");
                            this.Close();
                        }
                        catch (Exception)
                        {
                            if (Settings.Default.Language == true)
                                System.Windows.Forms.MessageBox.Show("Modification failed");
                            else
                                System.Windows.Forms.MessageBox.Show("修改失败!");
                        }
                    }
                    else
                    {
                        if(Settings.Default.Language==true)
                            System.Windows.Forms.MessageBox.Show("Modification failed");
                        else
                            System.Windows.Forms.MessageBox.Show("修改失败!");
                    }

                    
                }
            }
           
            this.btnSave.Enabled = true;
        }

        public void UpdateForm(string oldip, string newip, TcpTest.Model.DeviceModel device)
        {
            foreach (Form _f in TcpTest.Model.LogForm.loglist)
            {
                if (_f.Name == oldip)
                {
                    _f.Name = newip;
                    if (device.DeviceName == null)
                    {
                        _f.Text = newip + " Log";
                        break;
                    }
                    else
                    {
                        _f.Text = device.DeviceName + "(" + newip + ") Log";
                        break;
                    }
                }
            }
            foreach (Form _f in TcpTest.Model.LogForm.curlist)
            {
                if (_f.Name == oldip)
                {
                    _f.Name = newip;
                    if (device.DeviceName == null)
                    {
                        _f.Text = newip + " Curve";
                        break;
                    }
                    else
                    {
                        _f.Text = device.DeviceName + "(" + newip + ") Curve";
                        break;
                    }
                }
            }
            foreach (Form _f in TcpTest.Model.LogForm.shilist)
            {
                if (_f.Name == oldip)
                {
                    _f.Name = newip;
                    if (device.DeviceName == null)
                    {
                        _f.Text = newip + " RealTime";
                        break;
                    }
                    else
                    {
                        _f.Text = device.DeviceName + "(" + newip + ") RealTime";
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Renames the first menu item keyed by the old address. Its text becomes the new address
        /// alone or "DeviceName(newip)", and its Name becomes the new address so later renames
        /// still find it.
        /// </summary>
        public void Updatetools(string oldip, string newip, ToolStripItemCollection tools, TcpTest.Model.DeviceModel device)
        {
            for (int i = 0; i < tools.Count; i++)
            {
                // Items are matched on their Name, the address, as their text may hold the device
                // name as well.
                if (tools[i].Name == oldip)
                {
                    if (device.DeviceName == null)
                    {
                        tools[i].Text = newip;
                    }
                    else
                    {
                        tools[i].Text = device.DeviceName + "(" + newip + ")";
                    }
                    tools[i].Name = newip;
                    break;
                }
            }
        }

        /// <summary>
        /// Choosing another device re-enables Save and shows that device's name, or an empty label
        /// when it has none. If the lookup returns null, the label keeps its previous text.
        /// </summary>
        private void cboips_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnSave.Enabled = true;
            TcpTest.Model.DeviceModel deviceModel = TcpTest.ZALDEREN.IpDAL.GetDeviceModelByIp(cboips.Text);
            if (deviceModel != null)
            {
                if (deviceModel.DeviceName != null)
                {
                    this.lblDeviceName.Text = deviceModel.DeviceName;
                }
                else
                {
                    this.lblDeviceName.Text = "";
                }
            }

        }

        /// <summary>
        /// Undoes what Load did: the timer restarts only if Load stopped it, and the Start and Stop
        /// buttons return to their saved states.
        /// </summary>
        private void CommunicationSet_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (isrun == true)
            {
                mainForm.RealTempTimer.Enabled = true;
                mainForm.tbxmessage.AppendText("run device...\n");
            }
            mainForm.btnStop.Enabled = blend;
            mainForm.btnStart.Enabled = blstart;
            mainForm.isfouce = false;
        }
    }
}
