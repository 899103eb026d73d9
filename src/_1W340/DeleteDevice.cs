/*
 * Removes a chosen device from the running application: the shared device list, its windows, menu
 * items, tree node, grid row, saved XML entry and socket entry. On load it pauses the main form's
 * real-time timer and disables start and stop, and on close it restores them. The combo box lists
 * device IPs; picking one shows the device name, and the button deletes it through DltDevice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using TcpTest.Model;
using TcpTest.ZALDEREN;
using _1W340.Properties;

namespace _1W340
{
    public partial class DeleteDevice : Form
    {
        /// <summary>
        /// Must be set before the form is shown, since loading, closing and deletion all go through
        /// it.
        /// </summary>
        public MainForm mainform = null;
        public bool blend;
        public bool blstart;
        public bool timerPaused = false;
        public DeleteDevice()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Closes and disposes every MDI child of the main form whose Name equals the device IP.
        /// </summary>
        public void CloseForm(string ip)
        {
            foreach (Form f in mainform.MdiChildren)
            {
                if (f.Name == ip)
                {
                    f.Close();
                    f.Dispose();

                }
                if (f.Name == ip)
                {
                    f.Close();
                    f.Dispose();
                }
                if (f.Name == ip)
                {
                    f.Close();
                    f.Dispose();
                }
            }


        }

        /// <summary>
        /// Looks up the device by the IP in the combo box and deletes it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string ip = cboips.Text;

            DeviceModel device = IpDAL.GetDeviceModelByIp(ip);

            DltDevice(device);
        }

        /// <summary>
        /// Cleanup runs only if the device was in ArryModel.devicelist; otherwise only a failure
        /// message appears. Removal from the list comes first, so if a later step throws, the
        /// failure message is shown while the list and the earlier steps already no longer hold the
        /// device.
        /// </summary>
        public void DltDevice(DeviceModel device)
        {

            if (ArryModel.devicelist.Remove(device))
            {
                try
                {
                    LogForm.DeleteFormByIp(device.Ip, LogForm.shilist);
                    LogForm.DeleteFormByIp(device.Ip, LogForm.curlist);
                    LogForm.DeleteFormByIp(device.Ip, LogForm.loglist);
                    CloseForm(device.Ip);
                    // Menu items are keyed by IP, so RemoveByKey finds the device's entries. The
                    // tsmshi entry exists only when IsOneForm is off; when it is on, the device
                    // has a grid row on the main form instead.
                    mainform.tsmcurr.DropDownItems.RemoveByKey(device.Ip);
                    mainform.tsmlogin.DropDownItems.RemoveByKey(device.Ip);
                    if (!Settings.Default.IsOneForm)
                    {
                        mainform.tsmshi.DropDownItems.RemoveByKey(device.Ip);
                    }
                  
                    // Find searches the whole tree by key; the first match is the device node,
                    // which is emptied and removed.
                    TreeNode[] t = mainform.treeView1.Nodes[0].Nodes.Find(device.Ip, true);
                    t[0].Nodes.Clear();
                    t[0].Remove();
                    if(Settings.Default.IsOneForm)
                    mainform.RemoveGvRow(device);
                    RemoveXML(MainForm.xmlurl, device);

                    DBHerpal.sockets.Remove(device.Ip);
                    // The combo box is rebuilt from the devices that remain.
                    cboips.Items.Clear();
                    foreach (DeviceModel d in ArryModel.devicelist)
                    {
                        cboips.Items.Add(d.Ip);
                    }
                    if (Settings.Default.Language)
                        MessageBox.Show("Deleted successfully!");
                    else
                        MessageBox.Show("删除成功!");
                }
                catch (Exception error)
                {
                    if (Settings.Default.Language)
                        MessageBox.Show("Deleted failed!");
                    else
                        MessageBox.Show("删除失败!");
                }
            }
            else
            {
                if (Settings.Default.Language)
                    MessageBox.Show("Deleted failed!");
                else
                    MessageBox.Show("删除失败!");
            }
        }

        /// <summary>
        /// Loads the XML file, removes the first address element whose value attribute matches the
        /// device's IP or MAC, and saves the file; break stops after that single removal.
        /// </summary>
        public void RemoveXML(string xml, DeviceModel device)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            XmlNodeList xmlNodeArry = doc.GetElementsByTagName("address");
            foreach (XmlNode xmlNodeChild in xmlNodeArry)
            {
                if (xmlNodeChild.Attributes["value"].Value == device.Ip || xmlNodeChild.Attributes["value"].Value == device.MAC)
                {
                    xmlNodeChild.ParentNode.RemoveChild(xmlNodeChild);
                    break;
                }
            }
            doc.Save(xml);
        }

        /// <summary>
        /// Start and stop stay disabled while this window is open, and their states are saved for
        /// FormClosing to restore. The polling timer is paused only if either button was enabled,
        /// and timerPaused records that.
        /// </summary>
        private void DeleteDevice_Load(object sender, EventArgs e)
        {
            if (mainform.btnStop.Enabled || mainform.btnStart.Enabled)
            {
                timerPaused = true;
                mainform.RealTempTimer.Enabled = false;
                
                mainform.tbxmessage.AppendText("Stop operation equipment\n");
            }
            blend = mainform.btnStop.Enabled;
            blstart = mainform.btnStart.Enabled;
            mainform.btnStop.Enabled = false;
            mainform.btnStart.Enabled = false;
            foreach (DeviceModel d in ArryModel.devicelist)
            {
                cboips.Items.Add(d.Ip);
            }
            // With no devices the delete button is disabled, since nothing can be selected.
            if (ArryModel.devicelist.Count == 0)
            {
                button1.Enabled = false;
            }
        }


        /// <summary>
        /// Shows the name of the device whose IP was picked.
        /// </summary>
        private void cboips_SelectedIndexChanged(object sender, EventArgs e)
        {
            string ip = cboips.Text;

            DeviceModel device = IpDAL.GetDeviceModelByIp(ip);

            lblDeviceName.Text = device.DeviceName;
        }

        /// <summary>
        /// Restores the start and stop states saved in Load, restarts the timer only if Load paused
        /// it, and clears the main form's isfouce flag.
        /// </summary>
        private void DeleteDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (timerPaused)
            {
                mainform.RealTempTimer.Enabled = true;
                mainform.tbxmessage.AppendText("Run Device...\n");
            }

            mainform.btnStop.Enabled = blend;
            mainform.btnStart.Enabled = blstart;

            mainform.isfouce = false;
        }
    }
}
