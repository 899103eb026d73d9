/*
 * Drives a test form for one networked device, picked by IP from ArryModel.devicelist. Choosing an
 * IP in TestIP clears every panel, then fills the labels, radio buttons and per-type probe lists
 * (DS18B20, FM75, SH10, Max6675, plus every probe for alarm thresholds) from that device's
 * DeviceModel. Each save handler looks the device up again with
 * IpDAL.GetDeviceModelByIp(TestIP.Text), checks the text box and encodes the value. It sends the
 * value through an IpDAL setter and copies it back into the in-memory probe model only when the
 * setter returns true. Alarm thresholds go into the probe models and then through XMLOperating,
 * not to the device. Load pauses mainForm's RealTempTimer while the main form is running and
 * FormClosing restarts it, so mainForm must be set before the form is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using _1W340.ZALDEREN;
using _1W340;
using TcpTest.ZALDEREN;
using TcpTest.Model;

namespace _1W340
{
    public partial class TestSensor : Form
    {
        /// <summary>
        /// IP of the selected device; the timer tick and the relay radio handlers refresh it from
        /// TestIP.SelectedItem.
        /// </summary>
        public string CurIP = null;//设备IP
        public int RelayNum;//继电器开关状态
        /// <summary>
        /// Holds the list given to the ArrayList constructor. TestIP is filled from
        /// ArryModel.devicelist, not from this list.
        /// </summary>
        private ArrayList IPlist;
        /// <summary>
        /// Load and FormClosing read its btnStop, RealTempTimer and tbxmessage, so it must be
        /// assigned before the form loads; neither constructor sets it.
        /// </summary>
        public MainForm mainForm;

        public TestSensor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Same as the default constructor, but also keeps the given list in IPlist.
        /// </summary>
        public TestSensor(ArrayList ip)
        {
            InitializeComponent();
            IPlist = ip;
        }
        private byte[] GetTemp = { 0xbb, 0x80, 0x00 };
        private byte[] GetCorrection = { 0xbb, 0x82, 0x00 };
        private byte[] UpdCorrection = { 0xbb, 0x81, 0x00, 0x01, 0x01, 0x01, 0xff };
        private byte[] GetRelayStatus = { 0xbb, 0x80, 0x02 };
        private byte[] SetRelaySetting = { 0xbb, 0x81, 0x02 };
        private byte[] GetRelaySetting = { 0xbb, 0x82, 0x02 };
        private byte[] SetRelayCurrent = { 0xbb, 0x83, 0x00 };
        private byte[] SetRealy1 = { 0xbb, 0x83, 0x02, 0x01, 0x01 };
        private byte[] SetRealy2 = { 0xbb, 0x83, 0x02, 0x01, 0x00 };
        private byte[] GetInputIO = { 0xbb, 0x80, 0x03 };
        /// <summary>
        /// Runs once before the form first shows. It tries to load rding.ico from the startup
        /// folder, pauses the main form's timer, fills TestIP and disables tabPage1 to tabPage5
        /// until a device is chosen.
        /// </summary>
        private void TestSensor_Load(object sender, EventArgs e)
        {
            // A missing or unreadable icon file is ignored, so the form still opens with the
            // default icon.
            try
            {
                Icon = new System.Drawing.Icon(Application.StartupPath + "/rding.ico");
            }
            catch (Exception ex)
            { }
            // An enabled btnStop marks the main form as running. Its real-time timer stays off
            // while this form is open, and FormClosing turns it back on under the same test.
            if (mainForm.btnStop.Enabled)
            {
                mainForm.RealTempTimer.Enabled = false;
                mainForm.tbxmessage.AppendText("Stop operation equipment\n");
            }
            // Adding items selects nothing, so TestIP_SelectedIndexChanged_1 first fires when the
            // user picks an IP.
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                TestIP.Items.Add(device.Ip);
            }
            (tabControl1.Controls.Find("tabPage1", true))[0].Enabled = false;
            (tabControl1.Controls.Find("tabPage2", true))[0].Enabled = false;
            (tabControl1.Controls.Find("tabPage3", true))[0].Enabled = false;
            (tabControl1.Controls.Find("tabPage4", true))[0].Enabled = false;
            (tabControl1.Controls.Find("tabPage5", true))[0].Enabled = false;
        }

        #region DS2413
        /// <summary>
        /// DS2413逻辑判断
        /// </summary>
        /// <param name="b"></param>
        private void DS2413Hide(bool b)
        {

        }
        #endregion

        #region DS2450

        private void DS2450Hide(bool b)
        {
        }
        #endregion

        private void testrbRIn1_Click(object sender, EventArgs e)
        {
            bool flag = true;
            if (flag)
            {
                MessageBox.Show("Succeed");
            }
            else
            {
                MessageBox.Show("Fail");
            }
        }



        private void testrbRIn2_Click(object sender, EventArgs e)
        {

        }


        private void testrbROut1_Click(object sender, EventArgs e)
        {
            Convert.ToByte(RelayNum);
            bool flag = true;

            if (flag)
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Succeed");
                }
                else
                {
                    MessageBox.Show("成功");
                }
            }
            else
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Fail");
                }
                else
                {
                    MessageBox.Show("失败");
                }
            }
        }

        private void testrbROut2_Click(object sender, EventArgs e)
        {
        }

        private void TestAbtnJZ_Click(object sender, EventArgs e)
        {
        }

        private void TestAbtnSave_Click(object sender, EventArgs e)
        {
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }
        public bool Control_Relay_State(string addressIP, Int32 port, byte[] command)
        {
            return false;
        }


        /// <summary>
        /// Unchecks every LCD option before SetLCD runs, so any setting that is null on the next
        /// device shows no choice instead of the last device's choice.
        /// </summary>
        public void ClearCheckbox()
        {
            rdoshow0.Checked = false;
            rdoshow1.Checked = false;
            rdooneon.Checked = false;
            rdoalloff.Checked = false;
            rdoallon.Checked = false;
            rdoc.Checked = false;
            rdof.Checked = false;
        }
        /// <summary>
        /// Restarts the main form's timer only when btnStop is enabled, matching the test in Load.
        /// e.Cancel stays false, so this handler never blocks closing.
        /// </summary>
        private void TestSensor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mainForm.btnStop.Enabled)
            {
                mainForm.RealTempTimer.Enabled = true;
                mainForm.tbxmessage.AppendText("run device...\n");
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Resets every panel before loading the newly chosen device, so values from the previous
        /// device do not stay when the new one lacks a probe type or a setting.
        /// </summary>
        private void TestIP_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            ClearCheckbox();
            string curip = TestIP.Text;
            rbtrelay1.Checked = false;
            rbtrelay2.Checked = false;
            rbtinput0.Checked = false;
            rbtinput1.Checked = false;

            // Placeholder texts that stay until a DS18B20 selection fills them.
            lblbieming.Text = "null";
            TestTlbTemp.Text = "0.00";
            TestTtbJZ.Text = "";

            TestTempID.Items.Clear();
            cboFMidlist.Items.Clear();
            cboMax6675ID.Items.Clear();
            cboSHProbeList.Items.Clear();
            // The save buttons stay disabled until a probe of their type is selected and found.
            btnFMset.Enabled = false;
            button2.Enabled = false;
            TestTbtnSave.Enabled = false;
            //控制温度
            cbokongzhi.Items.Clear();
            cbotantou.Items.Clear();
            lblname.Text = "";
            // Only text that IPClass.VaildIpv4 accepts is looked up; otherwise every panel stays
            // cleared.
            if (IPClass.VaildIpv4(curip, curip))
            {
                foreach (var item in ArryModel.devicelist)
                {
                    // Loads the first device whose Ip matches; the break at the end stops the
                    // search.
                    if (item.Ip == curip)
                    {

                        SetLCD(item);
                        lblmac.Text = item.MAC;

                        lblDeviceName.Text = item.DeviceName;

                        //加载报警探头
                        foreach (var b in item.Tantoulist)
                        {
                            // cbotantou lists only probes that have an alarm value.
                            // btnkongzhi_Click adds to it and button1_Click empties it.
                            if (b.paojintem.HasValue)
                            {
                                cbotantou.Items.Add(b.Tantouname);
                            }
                        }

                        // Only type B or D devices enable tabPage1. That tab also holds the alarm
                        // threshold group, so other types cannot set thresholds either.
                        if (item.Type == "B" || item.Type == "D")
                        {
                            (tabControl1.Controls.Find("tabPage1", true))[0].Enabled = true;
                            // Setting Checked in code raises no Click, and the device commands run
                            // only in the rbtinput Click handlers, so restoring state here sends
                            // nothing. InPutStatus 1 checks rbtrelay2 and 0 checks rbtrelay1; any
                            // other value leaves both clear.
                            if (item.InPutStatus == 1)
                            {
                                rbtrelay2.Checked = true;
                            }
                            else if (item.InPutStatus == 0)
                            {
                                rbtrelay1.Checked = true;
                            }
                            // InRelayStatus 0 checks rbtinput0 and 1 checks rbtinput1. The Click
                            // handlers reapply the same mapping after a successful change.
                            if (item.InRelayStatus == 0)
                            {
                                rbtinput0.Checked = true;
                            }
                            else if (item.InRelayStatus == 1)
                            {
                                rbtinput1.Checked = true;
                            }
                        }
                        else
                        {
                            (tabControl1.Controls.Find("tabPage1", true))[0].Enabled = false;
                        }
                        (tabControl1.Controls.Find("tabPage2", true))[0].Enabled = true;
                        (tabControl1.Controls.Find("tabPage3", true))[0].Enabled = true;
                        (tabControl1.Controls.Find("tabPage4", true))[0].Enabled = true;
                        (tabControl1.Controls.Find("tabPage5", true))[0].Enabled = true;

                        // Sorts probes into the per-type combos by exact TantouType text; a probe
                        // of any other type still reaches cbokongzhi.
                        foreach (var t in item.Tantoulist)
                        {
                            if (t.TantouType == "DS18B20")
                            {
                                TestTempID.Items.Add(t.TantouId);
                                // The first add moves the index from -1 to 0, which raises
                                // SelectedIndexChanged once and loads that probe's panel. Later
                                // adds set the same index again and raise nothing.
                                TestTempID.SelectedIndex = 0;
                            }
                            if (t.TantouType == "FM75")
                            {
                                cboFMidlist.Items.Add(t.TantouId);
                                cboFMidlist.SelectedIndex = 0;
                            }
                            if (t.TantouType == "SH10")
                            {
                                cboSHProbeList.Items.Add(t.TantouId);
                                cboSHProbeList.SelectedIndex = 0;
                            }
                            if (t.TantouType == "Max6675")
                            {
                                cboMax6675ID.Items.Add(t.TantouId);
                                cboMax6675ID.SelectedIndex = 0;
                            }


                            // Every probe, whatever its type, can take alarm thresholds through
                            // cbokongzhi.
                            cbokongzhi.Items.Add(t.TantouId);
                        }
                        // Selecting the first entry runs comboBox1_SelectedIndexChanged, which
                        // loads its thresholds and enables btnkongzhi.
                        if (cbokongzhi.Items.Count > 0)
                        {
                            cbokongzhi.SelectedIndex = 0;
                        }
                        // Stops after the first matching device, so a duplicate IP later in the
                        // list is never shown.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 初始设置设备ui
        /// </summary>
        /// <param name="device"></param>
        public void SetLCD(DeviceModel device)
        {
            //是否显示温度标识
            if (device.Show != null)
            {
                // Show 0 checks rdoshow1 and Show 1 checks rdoshow0. button3_Click maps them back
                // the other way, so saving an unchanged form sends the same values.
                if (device.Show == 0)
                {
                    rdoshow1.Checked = true;
                }
                else if (device.Show == 1)
                {
                    rdoshow0.Checked = true;
                }
            }
            // 摄氏/华氏
            if (device.Units != null)
            {
                // Units 0 checks rdof and 1 checks rdoc, matching the tem values button3_Click
                // sends.
                if (device.Units == 0)
                {
                    rdof.Checked = true;
                }
                else if (device.Units == 1)
                {
                    rdoc.Checked = true;
                }
            }
            //设备状态
            if (device.BackLight != null)
            {
                // BackLight 0, 1 and 2 check rdoalloff, rdooneon and rdoallon. Any other non-null
                // value checks none of them but still enables button3.
                if (device.BackLight == 0)
                {
                    rdoalloff.Checked = true;
                }
                else if (device.BackLight == 1)
                {
                    rdooneon.Checked = true;
                }
                else if (device.BackLight == 2)
                {
                    rdoallon.Checked = true;
                }

                button3.Enabled = true;
            }
            // button3 is disabled only when all three settings are null. If BackLight is null but
            // another setting is not, button3 keeps whatever state it had before.
            if (device.BackLight == null && device.Units == null && device.Show == null)
            {
                button3.Enabled = false;
            }
        }
        /// <summary>
        /// 测温--探头ID选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TestTempID_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Looks the device up again on each selection and compares TantouId with the combo
            // text. There is no break, so the last matching probe sets the labels.
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            foreach (var item in device.Tantoulist)
            {
                if (TestTempID.Text == item.TantouId)
                {
                    lblbieming.Text = item.Tantouname;
                    lblProbeNameB.Text = item.ProbeUserName;
                    // Readings below -50 or above 120 show Error, though the calibration still
                    // fills in. Otherwise Units false shows Fahrenheit: 25 becomes 32 + 25 × 1.8 =
                    // 77.00F.
                    if (item.Tem < -50 || item.Tem > 120)
                    {
                        TestTlbTemp.Text = "Error";
                        TestTtbJZ.Text = item.Temxiaoyan.ToString();
                    }
                    else if (!Properties.Settings.Default.Units)
                    {
                        TestTlbTemp.Text = (32 + item.Tem * 1.8).ToString("F2") + "F";
                        TestTtbJZ.Text = item.Temxiaoyan.ToString();
                    }
                    else
                    {
                        TestTlbTemp.Text = item.Tem.ToString("F2") + "C";
                        TestTtbJZ.Text = item.Temxiaoyan.ToString();
                    }
                    // Enabled only after a match, so TestTbtnSave_Click runs with a found DS18B20
                    // probe selected.
                    TestTbtnSave.Enabled = true;
                }
            }
        }
        /// <summary>
        /// 状态-继电器-Id选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TestRelayID_SelectedIndexChanged(object sender, EventArgs e)
        {
            IpDAL.GetDeviceModelByIp(TestIP.Text);
        }

        //矫正温度改变
        private void TestTbtnJZ_Click_1(object sender, EventArgs e)
        {
            TestTtbJZ.ReadOnly = false;
            TestTbtnSave.Enabled = true;
        }
        /// <summary>
        /// Turns a whole calibration step into a byte value: the step times 16, with negatives
        /// wrapped into 0–255 by adding 256. So 3 gives 48, -2 gives 256 − 32 = 224 and -8 gives
        /// 128. Values outside -8..-1 use the plain multiply, so callers keep input within -7..7,
        /// where the largest result is 7 × 16 = 112.
        /// </summary>
        public int GetCalibraition(int value)
        {
            int result = 0;  
            switch (value) {
                case -1:
                    result = 240;
                    break;
                case -2:
                    result = 224;
                    break;
                case -3:
                    result = 208;
                    break;
                case -4:
                    result = 192;
                    break;
                case -5:
                    result = 176;
                    break;
                case -6:
                    result = 160;
                    break;
                case -7:
                    result = 144;
                    break;
                case -8:
                    result = 128;
                    break;
                default:
                    result = value * 16;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Checks the DS18B20 calibration, builds a six-byte frame and sends it with
        /// IpDAL.Setxiaozhun. The probe's Temxiaoyan changes only when the send returns true.
        /// </summary>
        private void TestTbtnSave_Click(object sender, EventArgs e)
        {
            //保存矫正数据
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            // Bytes 0 to 3 are fixed; bytes 4 and 5 are filled in below.
            byte[] sendbyte = { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("00", 16), Convert.ToByte("01"), 0, 0 };
            // Position within TestTempID, which holds DS18B20 probes only, so this counts among
            // those probes rather than within Tantoulist.
            int num = TestTempID.SelectedIndex;

            int jzValue;
            // Text such as 2.5 fails the int parse and stops here with an error message.
            if (!int.TryParse(TestTtbJZ.Text.Trim(), out jzValue))
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Error");
                }
                else
                {
                    MessageBox.Show("错误");
                }
                return;
            }
            // Matches the -7..7 range that GetCalibraition maps into a byte.
            if (jzValue > 7 || jzValue < -7)
            {
                TestTtbJZ.Focus();
                TestTtbJZ.SelectAll();
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Please enter an integer between -7 to 7!");
                }
                else
                {
                    MessageBox.Show("请输入-7到7之间的整数!");
                }
                return;
            }
            // Worked case: -2 on the second listed probe gives byte 4 = 1 and byte 5 = 224.
            int NumType = GetCalibraition(jzValue);
            sendbyte[4] = Convert.ToByte(num.ToString());
            sendbyte[5] = Convert.ToByte(NumType.ToString());
            // Only a true result copies jzValue into every probe whose TantouId equals the
            // selected text; on false the model keeps its old value.
            bool flag = IpDAL.Setxiaozhun(device, sendbyte);
            if (flag)
            {
                foreach (var item in device.Tantoulist)
                {
                    if (item.TantouId == TestTempID.Text)
                        item.Temxiaoyan = jzValue;
                }

                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Succeed");
                }
                else
                {
                    MessageBox.Show("成功!");
                }
            }
            else
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Fail");
                }
                else
                {
                    MessageBox.Show("失败!");
                }
            }
        }





        /// <summary>
        /// 设置输出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TestbtnRChange1_Click(object sender, EventArgs e)
        {
            Convert.ToByte(RelayNum);
            bool flag = true;

            if (flag)
            {
                MessageBox.Show("Succeed");
            }
            else
            {
                MessageBox.Show("Fail");
            }
        }

        private void TestbtnRChange2_Click(object sender, EventArgs e)
        {
            Convert.ToByte(RelayNum);
            bool flag = true;

            if (flag)
            {
                MessageBox.Show("Succeed");
            }
            else
            {
                MessageBox.Show("Fail");
            }
        }
        private void rbtrelay1_CheckedChanged_1(object sender, EventArgs e)
        {
            CurIP = TestIP.SelectedItem.ToString();
            Control_Relay_State(CurIP, 5200, SetRealy1);
        }

        private void rbtrelay2_CheckedChanged_1(object sender, EventArgs e)
        {
            CurIP = TestIP.SelectedItem.ToString();
            Control_Relay_State(CurIP, 5200, SetRealy2);
        }

        /// <summary>
        /// While timer1 is enabled, refreshes CurIP from the selected IP every 2000 ms.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            CurIP = TestIP.SelectedItem.ToString();

        }
        /// <summary>
        /// AD探头选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TestADID_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            foreach (var item in device.Tantoulist)
            {
            }
        }

        /// <summary>
        /// Builds a nine-byte frame: byte 4 is the position in TestTempID, and bytes 5 to 8 come
        /// from low, hight, JZK and holdTime. It sends the frame with IpDAL.Setxiaozhun.
        /// </summary>
        private void TestAbtnSave_Click_1(object sender, EventArgs e)
        {
            //保存矫正数据
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            byte[] sendbyte = { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("03", 16), Convert.ToByte("01"), 0, 0, 0, 0, 0 };
            int num = TestTempID.SelectedIndex;//探头编号

            double low = 0;//报警低温
            double hight = 0;//报警高温
            double JZK = 0;//矫正数矫正数
            double holdTime = 0;//保持时间


            try
            {
                // Each value is written as decimal text and read back in base 16, so index 3 stays
                // 3 while index 10 becomes 16. Text that is not valid hex, or is above FF, throws
                // into the Data Error branch.
                sendbyte[4] = Convert.ToByte(num.ToString(), 16);
                sendbyte[5] = Convert.ToByte(low.ToString(), 16);
                sendbyte[6] = Convert.ToByte(hight.ToString(), 16);
                sendbyte[7] = Convert.ToByte(JZK.ToString(), 16);
                sendbyte[8] = Convert.ToByte(holdTime.ToString(), 16);
                bool flag = IpDAL.Setxiaozhun(device, sendbyte);
                if (flag)
                {
                    if (Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Succeed");
                    }
                    else
                    {
                        MessageBox.Show("成功");
                    }
                }
                else
                {
                    if (Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Fail");
                    }
                    else
                    {
                        MessageBox.Show("失败");
                    }
                }
            }
            catch (Exception ex)
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Data Error");
                }
                else
                {
                    MessageBox.Show("数据输有误!");
                }
            }
        }

        private void TestSensor_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void rbtrelay1_Click(object sender, EventArgs e)
        {

        }

        private void rbtinput1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts only when the click leaves rbtinput0 checked. It asks IpDAL.Channljidianstate for
        /// state 0 and, on success, records InRelayStatus = 0 and re-syncs both radio groups from
        /// the model.
        /// </summary>
        private void rbtinput0_Click(object sender, EventArgs e)
        {
            if (!rbtinput0.Checked)
                return;
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            if (IpDAL.Channljidianstate(device, 0))
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Succeed");
                }
                else
                {
                    MessageBox.Show("成功");
                }
                // The model is updated before the re-sync below, so the radio buttons show the new
                // state.
                device.InRelayStatus = 0;
                if (device.InPutStatus == 1)
                {
                    rbtrelay2.Checked = true;
                }
                else if (device.InPutStatus == 0)
                {
                    rbtrelay1.Checked = true;
                }
                if (device.InRelayStatus == 0)
                {
                    rbtinput0.Checked = true;
                }
                else if (device.InRelayStatus == 1)
                {
                    rbtinput1.Checked = true;
                }
            }
            else
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Fail");
                }
                else
                {
                    MessageBox.Show("失败");
                }
            }
        }

        /// <summary>
        /// Same as rbtinput0_Click, but for state 1. The device is looked up before the Checked
        /// test, yet nothing is sent unless rbtinput1 ends up checked.
        /// </summary>
        private void rbtinput1_Click(object sender, EventArgs e)
        {
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            if (!rbtinput1.Checked)
                return;

            if (IpDAL.Channljidianstate(device, 1))
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Succeed");
                }
                else
                {
                    MessageBox.Show("成功");
                }
                device.InRelayStatus = 1;
                if (device.InPutStatus == 1)
                {
                    rbtrelay2.Checked = true;
                }
                else if (device.InPutStatus == 0)
                {
                    rbtrelay1.Checked = true;
                }
                if (device.InRelayStatus == 0)
                {
                    rbtinput0.Checked = true;
                }
                else if (device.InRelayStatus == 1)
                {
                    rbtinput1.Checked = true;
                }
            }
            else
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Fail");
                }
                else
                {
                    MessageBox.Show("失败");
                }
            }
        }

        #region 温度控制

        /// <summary>
        /// 根据探头id获取探头
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TantouModel GetProtById(string id, string type = null)
        {
            // Searches the device currently selected in TestIP. Returns null when no probe has
            // that ID, and the first match when IDs repeat. SH10 IDs repeat FM75 IDs (bit
            // numbers), so the SH10 panel gives the type too.
            TantouModel tantou = null;
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            for (int i = 0; i < device.Tantoulist.Count; i++)
            {
                // A null type matches any TantouType; the first match wins.
                if (device.Tantoulist[i].TantouId == id && (type == null || device.Tantoulist[i].TantouType == type))
                {
                    tantou = device.Tantoulist[i];
                    break;
                }
            }
            return tantou;
        }

        /// <summary>
        /// Loads the alarm thresholds of the probe picked in cbokongzhi and enables btnkongzhi
        /// again. The boxes fill only when both values exist; if either is null, both are emptied.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnkongzhi.Enabled = true;
            TantouModel tantou = null;
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            for (int i = 0; i < device.Tantoulist.Count; i++)
            {
                // Matches by TantouId only, with no type filter, and stops at the first hit.
                if (device.Tantoulist[i].TantouId == cbokongzhi.Text)
                {
                    tantou = device.Tantoulist[i];
                    lblname.Text = device.Tantoulist[i].Tantouname;
                    lblProbeName.Text = device.Tantoulist[i].ProbeUserName;
                    if (tantou.paojintem != null && tantou.chizhetem != null)
                    {
                        mtbbaoj.Text = (tantou.paojintem).Value.ToString();
                        mtbchizhi.Text = (tantou.chizhetem).Value.ToString();
                    }
                    else
                    {
                        mtbbaoj.Text = "";
                        mtbchizhi.Text = "";
                    }
                    break;
                }
            }
        }


        //验证数据
        public bool checkdata()
        {

            // Both boxes must parse as doubles, and the alarm value must be strictly greater than
            // the clear value: 40 and 35 pass, 35 and 35 fail. Neither case shows a message.
            try
            {
                double a = Convert.ToDouble(mtbbaoj.Text);
                double b = Convert.ToDouble(mtbchizhi.Text);
                if (a > b)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                // On a parse failure, selects the text of both boxes so the user can retype it.
                mtbbaoj.SelectAll();
                mtbchizhi.SelectAll();
                return false;
            }

        }
        /// <summary>
        /// Blank text counts as valid. Otherwise the trimmed text must parse as a double; on
        /// failure the box is focused, its text selected and a message shown in the current
        /// language.
        /// </summary>
        public bool checkemailvalu(TextBox txtbox)
        {
            bool flag = true;
            try
            {
                if (txtbox.Text.Trim() == "")
                {
                    flag = true;
                    return flag;
                }
                double a = Convert.ToDouble(txtbox.Text.Trim());
                flag = true;
            }
            catch (Exception)
            {
                flag = false;
                txtbox.Focus();
                txtbox.SelectAll();
                if (!Properties.Settings.Default.Language)
                {
                    MessageBox.Show("请输入合法的数值");
                }
                else
                {
                    MessageBox.Show("Please enter a valid value");
                }
            }
            return flag;
        }

        /// <summary>
        /// Disables itself while the save runs. When checkdata fails nothing else happens, and the
        /// button stays disabled until comboBox1_SelectedIndexChanged enables it again.
        /// </summary>
        private void btnkongzhi_Click(object sender, EventArgs e)
        {
            btnkongzhi.Enabled = false;
            if (checkdata())
            {
                // IpDAL.GetProtById takes the probe ID and the device IP, unlike this form's
                // GetProtById, which takes an ID and an optional type.
                TantouModel tantou = IpDAL.GetProtById(cbokongzhi.Text, TestIP.Text);
                double baoj;
                try
                {
                    baoj = Convert.ToDouble(mtbbaoj.Text.Trim());
                    // Values are typed in Fahrenheit when Units is false and stored as Celsius: 86
                    // becomes (86 − 32) / 1.8 = 30.
                    if (!Properties.Settings.Default.Units)
                    {
                        baoj = (baoj - 32) / 1.8;
                    }
                    tantou.paojintem = baoj;
                }
                catch (Exception ex)
                {
                    // A value that fails to parse clears that threshold to null instead of
                    // stopping the save.
                    tantou.paojintem = null;
                }

                double chizhi;
                try
                {
                    chizhi = Convert.ToDouble(mtbchizhi.Text.Trim());
                    if (!Properties.Settings.Default.Units)
                    {
                        chizhi = (chizhi - 32) / 1.8;
                    }
                    tantou.chizhetem = chizhi;
                }
                catch (Exception)
                {
                    tantou.chizhetem = null;
                }

                // The thresholds are already in the probe model when XMLOperating.changnodealert
                // runs with MainForm.xmlurlalarm. Its result only picks the message and whether
                // cbotantou gains the name; the model keeps the new values either way.
                bool flag = XMLOperating.changnodealert(MainForm.xmlurlalarm);
                if (flag)
                {
                    // The IndexOf test keeps a name from appearing twice in cbotantou.
                    if (cbotantou.Items.IndexOf(tantou.Tantouname) == -1)
                    {
                        cbotantou.Items.Add(tantou.Tantouname);
                    }
                    button1.Enabled = true;
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("设置成功！");
                    }
                    else
                    {
                        MessageBox.Show("Setting success!");
                    }
                }
                else
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("设置失败！");
                    }
                    else
                    {
                        MessageBox.Show("Setting failure!");
                    }
                }
                btnkongzhi.Enabled = true;
            }
        }

        #endregion

        #region 湿度探头
        /// <summary>
        /// SelectedIndex -1, which follows Items.Clear, is ignored.
        /// </summary>
        private void cboFMidlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFMidlist.SelectedIndex > -1)
            {
                // Looks up by ID alone, so the first probe in Tantoulist with this ID is shown,
                // whatever its type.
                TantouModel tantou = this.GetProtById(this.cboFMidlist.Text);
                if (tantou != null)
                {
                    btnFMset.Enabled = true;
                    lblFMname.Text = tantou.Tantouname;
                    lblProbeNameF.Text = tantou.ProbeUserName;
                    // Units false shows Fahrenheit: 20 gives 32 + 36 = 68.00F.
                    if (!Properties.Settings.Default.Units)
                    {
                        double db = 32 + tantou.Tem * 1.8;
                        lblFMtemp.Text = db.ToString("F2") + "F";
                    }
                    else
                    {
                        lblFMtemp.Text = tantou.Tem.ToString("F2") + "C";
                    }
                    this.txtFMxiaozhun.Text = tantou.Temxiaoyan.ToString();
                }
                else
                {
                    // When no probe is found, btnFMset keeps its previous state and a not-found
                    // message appears.
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("探头不存在!");
                    }
                    else
                    {
                        MessageBox.Show("Probe does not exist");
                    }
                }
            }
        }
        /// <summary>
        /// Succeeds when the text parses as a double, with no range check; btnFMset_Click applies
        /// the ±12 limit. On failure it focuses and selects the box, with no message.
        /// </summary>
        public bool checkFMvalue()
        {
            bool flag = false;
            try
            {
                double a = Convert.ToDouble(txtFMxiaozhun.Text);
                a = Math.Abs(a);
                flag = true;
            }
            catch (Exception ex)
            {
                flag = false;
                txtFMxiaozhun.Focus();
                txtFMxiaozhun.SelectAll();
            }
            return flag;
        }
        /// <summary>
        /// Same test as checkFMvalue, applied to the Max6675 box; button4_Click applies the range.
        /// </summary>
        public bool checkMax6675value()
        {
            bool flag = false;
            try
            {
                double a = Convert.ToDouble(txtMax6675Calibration.Text);
                a = Math.Abs(a);
                flag = true;
            }
            catch (Exception ex)
            {
                flag = false;
                txtMax6675Calibration.Focus();
                txtMax6675Calibration.SelectAll();
            }
            return flag;
        }

        /// <summary>
        /// Returns the length of db's default text minus the zeros removed from its fractional
        /// part. For 10.05 the text has length 5 and the tail .05 loses one 0, giving 4. Text with
        /// no '.', such as that of 3, makes IndexOf return -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int checkleng(double db)
        {
            string str = db.ToString();
            int a = str.Length;
            int b = str.IndexOf('.');
            string n = str.Substring(b);
            // Each pass removes at most one '0' while n shrinks, so the number of passes is
            // bounded by the shrinking length.
            for (int i = 0; i < n.Length; i++)
            {
                int c = n.LastIndexOf('0');
                if (c > -1)
                {
                    a--;
                    n = n.Remove(c, 1);
                }
            }
            return a;
        }

        /// <summary>
        /// 获取传感器标识
        /// </summary>
        /// <param name="tantou"></param>
        /// <returns></returns>
        public int GetIndex(TantouModel tantou, DeviceModel device)
        {
            // Groups the device's probes by name: names containing -1 form the first group and
            // names containing -2 the second. A name containing both lands in both lists.
            List<TantouModel> templist1 = new List<TantouModel>();
            List<TantouModel> templist2 = new List<TantouModel>();
            foreach (var item in device.Tantoulist)
            {
                if (item.Tantouname.Contains("-1"))
                {
                    templist1.Add(item);
                }
                if (item.Tantouname.Contains("-2"))
                {
                    templist2.Add(item);
                }
            }
            // Returns the probe's position in its group, with the second group offset by 8: in
            // [A-2, B-2, C-2], C-2 gives 2 + 8 = 10. The -1 test comes first, and a name matching
            // neither group gives 0.
            int index = 0;
            if (tantou.Tantouname.Contains("-1"))
            {
                foreach (var item in templist1)
                {
                    if (item.Tantouname == tantou.Tantouname)
                    {
                        break;
                    }
                    index++;
                }
            }
            else if (tantou.Tantouname.Contains("-2"))
            {
                foreach (var item in templist2)
                {
                    if (item.Tantouname == tantou.Tantouname)
                    {
                        break;
                    }
                    index++;
                }

                index = index + 8;
            }
            return index;
        }


        /// <summary>
        /// Checks the FM75 calibration and packs it into a one-byte code. It finds the probe's
        /// group position with GetIndex and sends both through IpDAL.SetFMxiaozhun; Temxiaoyan
        /// changes only on success.
        /// </summary>
        private void btnFMset_Click(object sender, EventArgs e)
        {
            if (checkFMvalue())
            {
                double fxp = Convert.ToDouble(txtFMxiaozhun.Text.Trim());
                // Values outside ±12 are refused; the code built below must also fit within 0–255.
                if (fxp > 12 || fxp < -12)
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("数据太大或数据太小,请重新设置！");
                    }
                    else
                    {
                        MessageBox.Show("Data is too large or too small data, please re-set!");
                    }
                    return;
                }
                // fmid first holds the combo position, which GetIndex replaces before sending.
                int num = 0;
                int fmid = cboFMidlist.SelectedIndex;//湿度探头ID

                double value = Convert.ToDouble(txtFMxiaozhun.Text);
                int x = 0;
                // The code is the absolute value with its decimal point removed, followed by one
                // marker digit: 1 for a fraction above 1, 0 below -1, 2 between 0 and 1, 3 between
                // -1 and 0, 4 for a positive whole number and 5 for a negative one. Zero is plain
                // 0.
                string fxpstr = Math.Abs(value).ToString();
                int index = fxpstr.IndexOf('.');
                string endstr;
                string endvalue = "";
                if (index > -1)
                {
                    endstr = fxpstr.Substring(index + 1);
                    if (endstr.Length > 0)
                    {
                        // The digits after the point scale the value to an integer: 2.5 gives 25,
                        // and 0.25 gives 0.25 × 100 = 25.
                        x = Convert.ToInt32(Math.Abs(value) * Math.Pow(10, endstr.Length));
                    }
                    if (value > 0 && value < 1)
                    {
                        // Worked codes: 0.5 → 52, 2.5 → 251, -1.5 → 150, -0.5 → 53.
                        endvalue = endvalue + x + "2";
                    }
                    if (value > 1)
                    {
                        endvalue = endvalue + x + "1";
                    }
                    if (value < -1)
                    {
                        endvalue = endvalue + x + "0";
                    }
                    if (value > -1 && value < 0)
                    {
                        endvalue = endvalue + x + "3";
                    }
                }
                else
                {
                    // Whole numbers: 3 → 34, -3 → 35, 12 → 124.
                    x = Convert.ToInt32(Math.Abs(value));

                    if (value == 0)
                    {
                        endvalue = "0";
                    }
                    else if (value > 0)
                    {
                        endvalue = endvalue + x + "4";
                    }
                    else
                    {
                        endvalue = endvalue + x + "5";
                    }
                }
                num = Convert.ToInt32(endvalue);
                // Codes that do not fit a byte are refused: 3.5 encodes to 351 and stops here, as
                // does 1.25, which gives 1251.
                if (num > 255)
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("数据太大或数据太小,请重新设置！");
                    }
                    else
                    {
                        MessageBox.Show("Data is too large or too small data, please re-set!");
                    }
                    return;
                }
                // Device and probe are looked up again; the probe is found by ID only.
                DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
                TantouModel tantou = GetProtById(this.cboFMidlist.Text);
                //得到真正的ID
                fmid = GetIndex(tantou, device);
                if (device != null)
                {
                    // Passes 1, the group position and the code. On true the probe stores the
                    // decimal value that was entered, not the code.
                    bool flag = IpDAL.SetFMxiaozhun(device, 1, fmid, num);
                    if (flag)
                    {
                        tantou.Temxiaoyan = value;
                        if (!Properties.Settings.Default.Language)
                        {
                            MessageBox.Show("成功!");
                        }
                        else
                        {
                            MessageBox.Show("Success");
                        }
                    }
                    else
                    {
                        if (!Properties.Settings.Default.Language)
                        {
                            MessageBox.Show("失败!");
                        }
                        else
                        {
                            MessageBox.Show("Failure!");
                        }
                    }
                }
                else
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("系统存在错误，设备不存在！");
                    }
                    else
                    {
                        MessageBox.Show("System error, the device does not exist!");
                    }
                }
            }
        }
        #endregion

        #region Max6675
        /// <summary>
        /// Max6675 version of btnFMset_Click, with the same ±12 limit and byte code. It takes the
        /// target number from the probe's TantouId, which must therefore parse as an int.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (checkMax6675value())
            {
                double fxp = Convert.ToDouble(txtMax6675Calibration.Text.Trim());
                if (fxp > 12 || fxp < -12)
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("数据太大或数据太小,请重新设置！");
                    }
                    else
                    {
                        MessageBox.Show("Data is too large or too small data, please re-set!");
                    }
                    return;
                }
                int num = 0;
                int fmid;

                // Encoded as in btnFMset_Click: 2.5 → 251, -3 → 35, 0 → 0.
                double value = Convert.ToDouble(txtMax6675Calibration.Text);
                int x = 0;
                string fxpstr = Math.Abs(value).ToString();
                int index = fxpstr.IndexOf('.');
                string endstr;
                string endvalue = "";
                if (index > -1)
                {
                    endstr = fxpstr.Substring(index + 1);
                    if (endstr.Length > 0)
                    {
                        x = Convert.ToInt32(Math.Abs(value) * Math.Pow(10, endstr.Length));
                    }
                    if (value > 0 && value < 1)
                    {
                        endvalue = endvalue + x + "2";
                    }
                    if (value > 1)
                    {
                        endvalue = endvalue + x + "1";
                    }
                    if (value < -1)
                    {
                        endvalue = endvalue + x + "0";
                    }
                    if (value > -1 && value < 0)
                    {
                        endvalue = endvalue + x + "3";
                    }
                }
                else
                {
                    x = Convert.ToInt32(Math.Abs(value));

                    if (value == 0)
                    {
                        endvalue = "0";
                    }
                    else if (value > 0)
                    {
                        endvalue = endvalue + x + "4";
                    }
                    else
                    {
                        endvalue = endvalue + x + "5";
                    }
                }
                num = Convert.ToInt32(endvalue);
                if (num > 255)
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("数据太大或数据太小,请重新设置！");
                    }
                    else
                    {
                        MessageBox.Show("Data is too large or too small data, please re-set!");
                    }
                    return;
                }
                DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
                // Looks the probe up by ID with no type filter.
                TantouModel tantou = GetProtById(cboMax6675ID.Text);
                //得到真正的ID
                fmid = Convert.ToInt32(tantou.TantouId);
                if (device != null)
                {
                    // Same IpDAL.SetFMxiaozhun call as the FM75 panel; only the number passed
                    // differs.
                    bool flag = IpDAL.SetFMxiaozhun(device, 1, fmid, num);
                    if (flag)
                    {
                        tantou.Temxiaoyan = value;
                        if (!Properties.Settings.Default.Language)
                        {
                            MessageBox.Show("成功!");
                        }
                        else
                        {
                            MessageBox.Show("Success");
                        }
                    }
                    else
                    {
                        if (!Properties.Settings.Default.Language)
                        {
                            MessageBox.Show("失败!");
                        }
                        else
                        {
                            MessageBox.Show("Failure!");
                        }
                    }
                }
                else
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("系统存在错误，设备不存在！");
                    }
                    else
                    {
                        MessageBox.Show("System error, the device does not exist!");
                    }
                }
            }
        }
        #endregion

        #region 报警清零
        /// <summary>
        /// Clears every alarm threshold of the selected device: the device-level fields, each
        /// probe's paojintem and chizhetem, and cbotantou. It then calls
        /// XMLOperating.changnodealert.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            try
            {
                cbotantou.Items.Clear();
                mtbbaoj.Text = "";
                mtbchizhi.Text = "";
                device.Chizhitem = null;
                device.Paojintem = null;
                device.Kongzhitantou = null;
                // button1 stays disabled until btnkongzhi_Click saves a threshold successfully.
                button1.Enabled = false;
                foreach (var item in device.Tantoulist)
                {
                    item.paojintem = null;
                    item.chizhetem = null;
                }
                // The result of changnodealert is not checked. Only an exception in these steps,
                // such as from a null device, leads to the failure message.
                XMLOperating.changnodealert(MainForm.xmlurlalarm);

                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Succeed!");
                }
                else
                    MessageBox.Show("成功!");
            }
            catch
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Fail！");
                }
                else
                {
                    MessageBox.Show("失败！");
                }
            }
        }

        #endregion

        private void TestIP_RightToLeftChanged(object sender, EventArgs e)
        {

        }

        private void cboSHProbeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passing SH10 limits the match to that type; a null result disables button2.
            TantouModel tantou = GetProtById(cboSHProbeList.Text, "SH10");
            if (tantou != null)
            {
                lblSHProbeName.Text = tantou.Tantouname;
                lblProbeNameS.Text = tantou.ProbeUserName;
                if (!Properties.Settings.Default.Units)
                {
                    double Sh = tantou.Tem * 1.8 + 32;
                    lblSHTemp.Text = Sh.ToString("F2") + "F";
                }
                else
                {
                    lblSHTemp.Text = tantou.Tem.ToString("F2") + "C";
                }
                // Humidity shows only when present; otherwise lblSHHum keeps its previous text.
                if (tantou.Hum != null)
                {
                    lblSHHum.Text = tantou.Hum.Value.ToString("F2");
                }
                txttempcalib.Text = tantou.Temxiaoyan.ToString();
                txthumcalib.Text = tantou.HumCalib.ToString();
                button2.Enabled = true;
            }
            else
            {
                button2.Enabled = false;
            }
        }

        /// <summary>
        /// Both boxes must hold whole numbers from -7 to 7. The b1 and b2 flags are needed because
        /// a failed TryParse leaves 0, which would pass the range test: x with 3 fails, while 2
        /// with -7 passes.
        /// </summary>
        public bool checkSHCalib()
        {
            bool flag = false;
            try
            {
                int wenca = 0;
                bool b1 = int.TryParse(txttempcalib.Text, out wenca);
                int shica = 0;
                bool b2 = int.TryParse(txthumcalib.Text, out shica);
                if (wenca > -8 && wenca < 8 && shica > -8 && shica < 8 && b1 != false && b2 != false)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("请输入-7到7之间的整数!");
                    }
                    else
                    {
                        MessageBox.Show("Please enter an integer between -7 to 7!");
                    }
                }
            }
            catch (Exception ex)
            {
                flag = false;
                if (!Properties.Settings.Default.Language)
                {
                    MessageBox.Show("请输入数字!");
                }
                else
                {
                    MessageBox.Show("Please enter the number");
                }
            }
            return flag;
        }
        /// <summary>
        /// Turns both SH10 calibrations into byte values (value × 16, plus 256 for negatives). It
        /// sends them with the probe's position in cboSHProbeList, which counts SH10 probes only.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (checkSHCalib())
            {

                double wenca = Convert.ToDouble(txttempcalib.Text);
                double shica = Convert.ToDouble(txthumcalib.Text);
                double wc = 0;
                double sc = 0;
                if (wenca >= 0)
                {
                    // 3 gives 3 / 0.0625 = 48.
                    wc = wenca / 0.0625;
                }
                else
                {
                    // -2 gives 256 + (-2 / 0.0625) = 224. The humidity branch converts after
                    // dividing, which gives the same 224, because -32 and down to -112 still fit
                    // an sbyte.
                    wc = 256 + Convert.ToSByte(wenca) / 0.0625;
                }

                if (shica >= 0)
                {
                    sc = shica / 0.0625;
                }
                else
                {
                    sc = 256 + Convert.ToSByte(shica / 0.0625);
                }
                DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
                if (device != null)
                {
                    // On true the SH10 probe model takes the entered values. If that lookup
                    // returns null, no message is shown.
                    bool flag = IpDAL.SetSH10Calib(device, 1, this.cboSHProbeList.SelectedIndex, wc, sc);
                    if (flag)
                    {
                        TantouModel tantou = GetProtById(this.cboSHProbeList.Text, "SH10");
                        if (tantou != null)
                        {
                            tantou.HumCalib = shica;
                            tantou.Temxiaoyan = wenca;
                            if (!Properties.Settings.Default.Language)
                            {
                                MessageBox.Show("成功!");
                            }
                            else
                            {
                                MessageBox.Show("Succeed!");
                            }
                        }
                    }
                    else
                    {
                        if (!Properties.Settings.Default.Language)
                        {
                            MessageBox.Show("失败！");
                        }
                        else
                        {
                            MessageBox.Show("Fail！");
                        }
                    }

                }
                else
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("探头不存在!");
                    }
                    else
                    {
                        MessageBox.Show("Probe does not exist");
                    }
                }
            }
        }

        /// <summary>
        /// Reads the three LCD option groups into numbers, using the reverse of SetLCD's mapping. A
        /// group with nothing checked sends 0.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            int tem = 0;
            int fa = 0;
            int xs = 0;
            if (rdoshow0.Checked)
            {
                xs = 1;
            }
            if (rdoshow1.Checked)
            {
                xs = 0;
            }
            if (rdoalloff.Checked)
            {
                fa = 0;
            }
            if (rdooneon.Checked)
            {
                fa = 1;
            }
            if (rdoallon.Checked)
            {
                fa = 2;
            }
            if (rdoc.Checked)
            {
                tem = 1;
            }
            if (rdof.Checked)
            {
                tem = 0;
            }

            DeviceModel device = IpDAL.GetDeviceModelByIp(TestIP.Text);
            if (device != null)
            {
                // Passes the show, units and backlight values, in that order, to
                // IpDAL.SetLCDConfigs. This handler does not write them into the device model.
                bool flag = IpDAL.SetLCDConfigs(device, xs, tem, fa);
                if (flag)
                {
                    if (Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Successfully set!");
                    }
                    else
                    {
                        MessageBox.Show("设置成功！");
                    }
                }
                else
                {
                    if (Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Set to fail");
                    }
                    else
                    {
                        MessageBox.Show("设置失败！");
                    }
                }
            }
            else
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Set to fail");
                }
                else
                {
                    MessageBox.Show("设置失败！");
                }
            }
        }

        private void cboMax6675ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex -1, which follows Items.Clear, is ignored.
            if (cboMax6675ID.SelectedIndex > -1)
            {
                TantouModel tantou = this.GetProtById(this.cboMax6675ID.Text);
                if (tantou != null)
                {
                    button4.Enabled = true;
                    // A device with Max6675 probes lists no FM75 probe for the FM75 button.
                    btnFMset.Enabled = false;
                    lblAlias.Text = tantou.Tantouname;
                    lblMax6675Name.Text = tantou.ProbeUserName;
                    // Readings from 0 to 1024 inclusive are shown, converted to Fahrenheit when
                    // Units is false (100 → 212.00F). Anything else shows error.
                    if (tantou.Tem >= 0 && tantou.Tem <= 1024)
                    {
                        if (!Properties.Settings.Default.Units)
                        {
                            double db = 32 + tantou.Tem * 1.8;
                            lblMax6675Temp.Text = db.ToString("F2") + "F";
                        }
                        else
                        {
                            lblMax6675Temp.Text = tantou.Tem.ToString("F2") + "C";
                        }
                    }
                    else
                    {
                        lblMax6675Temp.Text = "error";
                    }
                    // The calibration box shows the stored Temxiaoyan even when the reading is out
                    // of range.
                    this.txtMax6675Calibration.Text = tantou.Temxiaoyan.ToString();
                }
                else
                {
                    if (!Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("探头不存在!");
                    }
                    else
                    {
                        MessageBox.Show("Probe does not exist");
                    }
                }
            }
        }
    }
}
