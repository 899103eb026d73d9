/*
 * Backs a settings window for a program that monitors devices with temperature probes. It loads
 * values from Settings.Default into the controls, lets the user edit them, validates them and
 * writes them back. Several checkboxes and buttons save at once on each change. Setting_Load
 * pauses the owning MainForm's RealTempTimer while a device is running and Setting_FormClosed
 * restarts it, so mainForm must be assigned before the form is shown. Temperatures are stored in
 * Celsius; when Units is false the form shows F = C * 1.8 + 32 and saves C = (F - 32) / 1.8.
 * Choosing an IP fills the probe list, choosing a probe fills its alarm, hysteresis and humidity
 * fields, and button2_Click writes them back to the probe model before calling
 * XMLOperating.changnode.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using TcpTest.Model;
using TcpTest.ZALDEREN;

using _1W340.Properties;

using _1W340.ZALDEREN;


namespace _1W340
{
    public partial class Setting : Form
    {

        /// <summary>
        /// Only builds the controls. mainForm is not set here, yet Setting_Load and
        /// Setting_FormClosed read it, so the creator must assign it before the form is shown.
        /// </summary>
        public Setting()
        {
            InitializeComponent();
            
           
        }
        /// <summary>
        /// Static flag shared by all instances. Setting_Load sets it to false when the window opens
        /// and btnSave_Click sets it to true after a save, so it stays false if the window is
        /// closed without saving.
        /// </summary>
        public static Boolean SetSave = true;
        /// <summary>
        /// Owner window whose RealTempTimer, btnStop and tbxmessage this form reads and changes; it
        /// must be non-null by the time Load runs.
        /// </summary>
        public MainForm mainForm;
        /// <summary>
        /// c and f keep the images of rbUnits2 and rbUnits1 as captured in Setting_Load. rbUnits2
        /// is the Celsius choice, because Units true shows the "C" labels.
        /// </summary>
        public Image c;  //设置无效的单位图片
        public Image f;
        #region 辅助方法
        /// <summary>
        /// 修改一下显示的曲线
        /// </summary>
        public void ClearCurves()
        {
            // Walks every form in LogForm.curlist and empties every series of its control named
            // Curve. Find searches only direct children (false) and takes the first match, so each
            // listed form needs a top-level Curve chart or the [0] index throws.
            foreach (Form form in TcpTest.Model.LogForm.curlist)
            {
                AxTeeChart.AxTChart chart = (AxTeeChart.AxTChart)form.Controls.Find("Curve", false)[0];
                for (int i = 0; i < chart.SeriesCount; i++)
                {
                    chart.Series(i).Clear();
                }
            }
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>     
        private void btnSave_Click(object sender, EventArgs e)
        {
            
            #region 检测文件夹中文件和目录个数
            // Empty text stores 0 and an integer stores its value, negatives included, since IsNum
            // uses int.TryParse. Anything else, such as "12.5" or "99999999999" (beyond Int32),
            // focuses the box and aborts the whole save.
            if (IsNum(txtFileMax.Text.Trim()))
            {
                Settings.Default.MaxFileNum = Convert.ToInt32(txtFileMax.Text.Trim());
            }
            else if (txtFileMax.Text == "" || txtFileMax.Text == null)
            {
                Settings.Default.MaxFileNum = 0;
            }
            else
            {
                txtFileMax.Focus();
                txtFileMax.SelectAll();
                // Returning here leaves any earlier assignments in the in-memory settings, but
                // nothing is written to disk, because Save is only reached further down.
                return;
            }
            #endregion

            #region 检测日志记录的条数
            if (IsNum(tbxMaxLog.Text.Trim()))
            {
                // Unlike the file count, an explicit 0 is refused with a message in the current
                // language, while an empty box still stores 0.
                if (Convert.ToInt32(tbxMaxLog.Text.Trim()) == 0)
                {
                    tbxMaxLog.Focus();
                    if (Settings.Default.Language)
                    {
                        MessageBox.Show("Maximum number of log records can not be 0");
                        return;
                    }
                    MessageBox.Show("日志最大记录数不能为0");
                    return;
                }
                Settings.Default.MaxLogNum = Convert.ToInt32(tbxMaxLog.Text.Trim());
            }
            else if (tbxMaxLog.Text == "" || tbxMaxLog.Text == null)
            {
                Settings.Default.MaxLogNum = 0;
            }
            else
            {
                tbxMaxLog.Focus();
                tbxMaxLog.SelectAll();
                return;
            }
            #endregion

            #region 检测曲线记录的条数(曲线只能表示1000条)
            // Same rules as the log count: an explicit 0 is refused, an empty box stores 0 and
            // non-integers abort the save.
            if (IsNum(txtMaxCurve.Text.Trim()))
            {
                if (Convert.ToInt32(txtMaxCurve.Text.Trim()) == 0)
                {
                    txtMaxCurve.Focus();
                    if (Settings.Default.Language)
                    {
                        MessageBox.Show("Curve maximum number of records can not be 0");
                        return;
                    }
                    MessageBox.Show("曲线最大记录数不能为0");
                    return;
                }
                Settings.Default.MaxCurveNum = Convert.ToInt32(txtMaxCurve.Text.Trim());
            }
            else if (txtMaxCurve.Text == "" || txtMaxCurve.Text == null)
            {
                Settings.Default.MaxCurveNum = 0;
            }
            else
            {
                txtMaxCurve.Focus();
                txtMaxCurve.SelectAll();
                return;
            }
            #endregion
            // These four flags are copied from the checkboxes without checks. The two email flags
            // are also saved on every toggle by their CheckedChanged handlers.
            Settings.Default.EmailAll = chball.Checked;        //是否是选择全部邮箱
            Settings.Default.EmailDelimit = chbdingyi.Checked;          //用户自己填的邮箱
            Settings.Default.LogIsClear = chbclear.Checked;        //是否自动清楚日志
            Settings.Default.CurveIsClear = chbCurve.Checked;          //是否清除曲线
            // rbLanguage2 maps to Language = true, which every message branch in this form treats
            // as English.
            if (rbLanguage2.Checked)
            {
                Settings.Default.Language = true; //界面语言设置
            }
            else
            {
                Settings.Default.Language =false; //界面语言设置
            }

            #region 数据文件是否写入
            if (cbxDataWireText.Checked)
            {
                Settings.Default.WriteDataText = true;
            }
            else
            {
                Settings.Default.WriteDataText = false;
            }
            #endregion

            #region 文件存储的路径
            // When a folder was picked in the dialog, its path is applied again here;
            // btnFilePath_Click has already saved the same path.
            if (folderBrowserDialog1.SelectedPath != "")
            {
                txtFilePath.Text = folderBrowserDialog1.SelectedPath;
                Settings.Default.FilePath = folderBrowserDialog1.SelectedPath;
            }
            #endregion
            //刷新时间
            Settings.Default.TimeLag = Convert.ToInt32(numericUpDown1.Value);

            Settings.Default.Save();// 一定要保存!
            // Refresh period in milliseconds. The designer limits numericUpDown1 to 2..10 seconds,
            // so a value of 3 gives 3000 ms.
            mainForm.RealTempTimer.Interval = Properties.Settings.Default.TimeLag * 1000;

            // Marks the settings as saved; Setting_Load cleared this flag.
            SetSave=true;
            // Passes the chosen culture name to SetLang for this form only. The message that
            // follows tells the user the main window needs a restart for the language to change.
            if (Settings.Default.Language)
            {
               Garvoria.LanguageLibrary.SetLanguage.SetLang("en-US", this, typeof(Setting));
            }
            else
            {
                Garvoria.LanguageLibrary.SetLanguage.SetLang("zh-CHS", this, typeof(Setting));
            }
            if (Settings.Default.Language)
            {
               MessageBox.Show("Success! Please re-open the software,\n the main form language to take effect."); 
            }
            else
            {
                MessageBox.Show("成功！请重新打开软件，\n主窗体语言即可生效。");
            }
            
            // Closing raises Setting_FormClosed, which restarts the main timer if the device is
            // running.
            Close();        //一定要关闭窗体。
        }
        #region 显示探头
        /// <summary>
        /// Rebuilds the probe combo from the given device, keeping only probes whose TantouType is
        /// one of the four listed types. Selecting index 0 raises
        /// cboportnames_SelectedIndexChanged, which fills the per-probe fields. With no matching
        /// probe the list stays empty and no selection is made.
        /// </summary>
        public void BindTantou(DeviceModel model)
        {
            //绑定探头之前先清除之前的列表信息
            cboportnames.Items.Clear();
            foreach (TantouModel tantou in model.Tantoulist)
            {
                if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10" || tantou.TantouType == "Max6675")
                {
                    cboportnames.Items.Add(tantou.Tantouname);
                }
            }
            if (cboportnames.Items.Count > 0)
            {
                cboportnames.SelectedIndex = 0;
            }
        }
        #endregion
        //绑定IP地址显示
        public void BindDevices()
        {
            // Appends every device's Ip to cboips without clearing it first, so a second call
            // would list each IP twice; Setting_Load calls it once.
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                cboips.Items.Add(device.Ip);
            }
        }
        #endregion
     
            /// <summary>
            /// 窗体加载，窗体将要显示的事件处理程序
            /// </summary>
        private void Setting_Load(object sender, EventArgs e)
        {
            // The outer try swallows any failure while copying settings into the controls. The
            // remaining fields of this block then keep their designer values, but the rest of Load
            // still runs.
            try
            {
                c = rbUnits2.Image;
                f = rbUnits1.Image;
                // A missing icon file keeps the designer's icon; the rest still loads.
                try
                {
                    Icon = new System.Drawing.Icon(Application.StartupPath + "/rding.ico");
                }
                catch (Exception)
                { }
                // Filling cboips selects nothing, so the probe fields stay empty until the user
                // picks an IP.
                BindDevices();
               
                // When a value differs from the designer default, these assignments fire the
                // CheckedChanged handlers of chball, chbdingyi, chbemial and chbSound, which write
                // the same value back and call Save. cboAutoStart reacts only to Click, so setting
                // it here does not touch the registry.
                chball.Checked=Settings.Default.EmailAll;
                chbdingyi.Checked=Settings.Default.EmailDelimit;
                chbclear.Checked=Settings.Default.LogIsClear;
                chbCurve.Checked=Settings.Default.CurveIsClear;
                txtSound.Text = Settings.Default.SoundPath;
                chbemial.Checked = Settings.Default.EmailFunction;
                chbSound.Checked = Settings.Default.SoundFunction;
                txthumimax.Text = Settings.Default.HumiUpper;
                txthumimin.Text = Settings.Default.HumiLower;
                cboAutoStart.Checked =Settings.Default.Autostart;
              
            }
            catch (Exception)
            { }
            //判断是否在操作设备
            if (mainForm.btnStop.Enabled == true)
            {
                // While a device is running (btnStop enabled), the main refresh timer is paused
                // for as long as this window is open. Setting_FormClosed turns it back on under
                // the same test.
                mainForm.RealTempTimer.Enabled =false;
                mainForm.tbxmessage.AppendText("Stop operation equipment\n");
            }
            SetSave = false;          //加载的时候，要设置常量框为未保存的状态
            // A Manual start position makes the fixed Location of (10, 10) take effect.
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Location = new System.Drawing.Point(10, 10);

            // A stored delay of 0 leaves maskedTextBox2 as designed, so 0 reads as not set.
            if (Settings.Default.TemDelaying != 0)
            {
                maskedTextBox2.Text = Settings.Default.TemDelaying.ToString();
            }

            if (Settings.Default.Language)
            {
                rbLanguage2.Checked = true;
            }
            else
            {
                rbLanguage1.Checked = true;
            }


            #region 单位转换
            // Units true means Celsius, so the stored alarm and hysteresis strings are shown as
            // they are. Checking rbUnits2 raises no event when the designer has already checked
            // it.
            if (Settings.Default.Units)
            {
                rbUnits2.Checked = true;
                lblemailunit.Text = "C";
                lblprobeunit.Text = "C";
                lbldelayunit.Text = "C";
                lbldunit.Text = "C";
                maskedTextBox1.Text = Settings.Default.TemAlerting;
                txtdelayAll.Text = Settings.Default.Emaildelaying;
            }
               
            else
            {
                // Checking rbUnits1 fires rbUnits1_CheckedChanged during Load. Because Units is
                // already false, the handler skips the conversion, but it still sets the F labels,
                // saves the settings, refreshes the probe fields and clears every chart series.
                rbUnits1.Checked = true;
                lblemailunit.Text = "F";
                lblprobeunit.Text = "F";
                lbldelayunit.Text = "F";
                lbldunit.Text = "F";
                // Converts the stored Celsius strings for display, e.g. 25 becomes 25 * 1.8 + 32 =
                // 77. Both boxes are written only after both parses, so if either string fails to
                // parse, both keep their previous text.
                try
                {
                    double a = Convert.ToDouble(Properties.Settings.Default.TemAlerting);
                    a = a * 1.8 + 32;
                    double b = Convert.ToDouble(Properties.Settings.Default.Emaildelaying);
                    b = b * 1.8 + 32;
                    maskedTextBox1.Text = a.ToString();
                    txtdelayAll.Text = b.ToString();
                }

                catch (Exception)
                { }
              
            }
            #endregion
            txtFilePath.Text =Settings.Default.FilePath;
            cbxDataWireText.Checked = Settings.Default.WriteDataText;
            // TimeLag must lie within numericUpDown1's 2..10 range, or setting Value throws
            // ArgumentOutOfRangeException; this line is outside the try above.
            numericUpDown1.Value = decimal.Parse(Settings.Default.TimeLag.ToString());
            txtFileMax.Text =Settings.Default.MaxFileNum.ToString();
            // Zero counts are left blank rather than shown as 0, matching btnSave_Click, which
            // stores an empty box as 0.
            if (Settings.Default.MaxCurveNum != 0)
            {
                txtMaxCurve.Text = Settings.Default.MaxCurveNum.ToString();
            }
            if (Settings.Default.MaxLogNum != 0)
            {
                tbxMaxLog.Text = Settings.Default.MaxLogNum.ToString();
            }
        }


        /// <summary>
        /// 刷新显示
        /// </summary>
        private void OnFrameChanged(object sender, EventArgs e)
        {
            // When raised on another thread, the method re-posts itself to the UI thread with
            // BeginInvoke and returns, so Invalidate runs on the thread that owns the form.
            if (InvokeRequired)
            {
                EventHandler method = OnFrameChanged;
                BeginInvoke(method, sender, e);
                return;
            }
            Invalidate();
        }

        /// <summary>
        /// 选择文件存储路径
        /// </summary>
        private void btnFilePath_Click(object sender, EventArgs e)
        {
            // The path is used whenever SelectedPath is non-empty, whichever button closed the
            // dialog, and it is saved at once.
            folderBrowserDialog1.ShowDialog();
            if (folderBrowserDialog1.SelectedPath != "")
            {
                txtFilePath.Text = folderBrowserDialog1.SelectedPath;
                Settings.Default.FilePath = folderBrowserDialog1.SelectedPath;
                Settings.Default.Save();
            }
        }


        /// <summary>
        /// 判断文本框输入内容是否为数字(不能是小数)。
        /// </summary>
        /// <param name="str"></param>
        private Boolean IsNum(string str)
        {
            int xx;
            // int.TryParse accepts a sign and surrounding whitespace but rejects decimals, empty
            // text and values beyond Int32. For example, "-3" gives true, while "3.0" and "" give
            // false.
            if (int.TryParse(str,out xx))
            {
                return true;
            }
            return false;
        }

        private void tbxLog_TextChanged(object sender, EventArgs e)
        {

        }

        #region 开机自动启动软件的方法
        /// <summary>
        /// 设置开机自动启动
        /// </summary>
        public void runAtStart(Boolean bl)
        {
            // Writes or removes a value named after Application.ProductName under the HKLM Run
            // key. The value holds the quoted executable path, so a path with spaces stays one
            // argument.
            string FilePath = Application.ExecutablePath;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rk2 = rk.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            // CreateSubKey returns the key opened for writing, so the same rk2 serves both
            // branches below.
            if (rk2 == null)
            {
                rk2 = rk.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            }
            if (bl == true)
            {
                try
                {
                    rk2.SetValue(Application.ProductName, "\"" + FilePath + "\"");
                }
                catch { }
            }
            else
            {
                // DeleteValue throws when the value does not exist, so turning off an entry that
                // was never added ends in this empty catch.
                try
                {
                    rk2.DeleteValue(Application.ProductName);
                }
                catch (Exception)
                { }
            }
            rk2.Close();
        }
        #endregion

        #region 设置自动启动
        /// <summary>
        /// 设置是否开机自动启动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbAutoStart_Click(object sender, EventArgs e)
        {
            // For a CheckBox, Click is raised after Checked has toggled, so this reads the new
            // state. The registry entry and the Autostart setting are changed together and then
            // saved.
            if (cboAutoStart.Checked)
            {
                Settings.Default.Autostart = true;
                runAtStart(true);
            }
            else
            {
                Settings.Default.Autostart = false;
                runAtStart(false);
            }
            Settings.Default.Save();
        }
        #endregion
        /// <summary>
        /// 设置窗体将要关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Setting_FormClosed(object sender, FormClosedEventArgs e)
        {          
            // Mirrors Setting_Load: if the device is still running, it restarts the refresh timer
            // that Load paused.
            if(mainForm.btnStop.Enabled==true)
            { 
            mainForm.RealTempTimer.Enabled = true;
            mainForm.tbxmessage.AppendText("Run Device...\n");
            }
        }

        /// <summary>
        /// 检测邮件报警数值是否正确
        /// </summary>
        public Boolean checkemailvalu(TextBox txtbox)
        {
            Boolean flag = true;
            try
            {
                if (txtbox.Text.Trim() == "")
                {
                    flag = true;
                    return flag;
                }
                Double dou = Convert.ToDouble(txtbox.Text.Trim());
                flag = true;
            }
            catch (Exception)
            {
                flag = false;
                txtbox.Focus();
                txtbox.SelectAll();
                if (!Settings.Default.Language)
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
        /// 改变图表单位
        /// </summary>
        /// <param name="unit"></param>
        public void changunit(string unit)
        {
            lbldelayunit.Text = unit;
            lbldunit.Text = unit;
            lblemailunit.Text = unit;
            lblprobeunit.Text = unit;
        }


        /// <summary>
        /// 设置邮箱探头的值
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Refuses only when all four boxes are empty. Any single empty box below keeps its
            // previously stored setting.
            if (maskedTextBox1.Text == "" && txtdelayAll.Text == "" && txthumimax.Text == "" && txthumimin.Text == "")
            {
                if (Settings.Default.Language)
                {
                    MessageBox.Show("Temperature and the hysteresis temperature alarm can not all be empty!");
                    return;
                }
                MessageBox.Show("报警温度和迟滞温度不能都为空!");
                return;
            }
            // && stops at the first invalid box, so at most one error message appears and nothing
            // is stored.
            if (checkemailvalu(maskedTextBox1) && checkemailvalu(txtdelayAll) && checkemailvalu(txthumimax) && checkemailvalu(txthumimin))
            {
                if (maskedTextBox1.Text.Trim() != "")
                {
                    double val = Convert.ToDouble(maskedTextBox1.Text.Trim());
                    // Stored values are Celsius, so in Fahrenheit mode 77 is saved as (77 - 32) /
                    // 1.8 = 25. The humidity values below are stored as entered, with no
                    // conversion.
                    if (!Settings.Default.Units)
                    {
                        val = ((val - 32) / 1.8);
                    }
                    Settings.Default.TemAlerting = val.ToString();
                }
                if (txtdelayAll.Text.Trim() != "")
                {
                    double val = Convert.ToDouble(txtdelayAll.Text.Trim());
                    if (!Settings.Default.Units)
                    {
                        val = ((val - 32) / 1.8);
                    }
                    Settings.Default.Emaildelaying = val.ToString();
                }
                if (txthumimax.Text.Trim() != "")
                {
                    double val1 = Convert.ToDouble(txthumimax.Text.Trim());
                    Settings.Default.HumiUpper = val1.ToString();
                }
                if (txthumimin.Text.Trim() != "")
                {
                    double val2 = Convert.ToDouble(txthumimin.Text.Trim());
                    Settings.Default.HumiLower = val2.ToString();
                }

                Settings.Default.Save();
                if (!Settings.Default.Language)
                {
                    MessageBox.Show("成功!");
                }
                else
                {
                    MessageBox.Show("Success");
                }
            }
        }

        /// <summary>
        /// 为每一个探头设置独立的参数
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (checkemailvalu(txtprotvalue)
            && checkemailvalu(txtdelay) && checkemailvalu(txtHumiLowerlimit) && checkemailvalu(txtHumiUpperlimit))
            {
                // The model is looked up by the selected probe name and IP, and its alarm,
                // hysteresis and humidity fields are set below.
                TantouModel tamodel = IpDAL.GetProtByName(cboportnames.Text, cboips.Text);
                try
                {
                    double val = Convert.ToDouble(txtprotvalue.Text.Trim());
                    if (!Settings.Default.Units)
                    {
                        val = ((val - 32) / 1.8);
                    }
                    tamodel.AlarmValue = val;
                }
                catch (Exception)
                {
                    tamodel.AlarmValue = null;
                }
                try
                {
                    double val = Convert.ToDouble(txtdelay.Text.Trim());
                    if (!Settings.Default.Units)
                    {
                        val = ((val - 32) / 1.8);
                    }
                    tamodel.DelayValue = val;
                }
                catch (Exception)
                {
                    tamodel.DelayValue = null;
                }
                try
                {
                    double val = Convert.ToDouble(txtHumiLowerlimit.Text.Trim());
                    tamodel.HumiLowerlimit = val;
                }
                catch (Exception)
                {
                }
                try
                {
                    double val = Convert.ToDouble(txtHumiUpperlimit.Text.Trim());
                    tamodel.HumiUpperlimit = val;
                }

                catch (Exception)
                {
                }
                // Only the boolean returned by changnode decides between the success and failure
                // message.
                bool saved=ZALDEREN.XMLOperating.changnode(MainForm.xmlurl);
                if (saved)
                {
                    if (!Settings.Default.Language)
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
                    if (!Settings.Default.Language)
                    {
                        MessageBox.Show("设置失败！");
                    }
                    else
                    {
                        MessageBox.Show("Setting failure!");
                    }
                }
            }
        }

        /// <summary>
        /// IP地址对应的设备名称
        /// </summary>
        private void cboips_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting an IP shows its device name, or blank when DeviceName is null, and
            // rebuilds the probe list, which in turn fills the probe fields.
            if (cboips.Text != "")
            {
                DeviceModel model = IpDAL.GetDeviceModelByIp(cboips.Text);
                if (model.DeviceName != null)
                {
                    lblDeviceName.Text = model.DeviceName;
                }
                else
                {
                    lblDeviceName.Text = "";
                }
                BindTantou(model);
            }
        }
        /// <summary>
        /// 修改探头单位，同时修改探头显示内容
        /// </summary>
        public void changportvalue()
        {
            // Refreshes the alarm and hysteresis boxes of the selected probe after a unit change.
            // Unlike cboportnames_SelectedIndexChanged, it leaves the probe's user name and
            // humidity limits alone. A failed lookup disables button2.
            if (cboips.Text != "" && cboportnames.Text != "")
            {
                TantouModel tamodel = IpDAL.GetProtByName(cboportnames.Text, cboips.Text);
                if (tamodel != null)
                {
                    button2.Enabled = true;
                }
                else
                {
                    button2.Enabled = false;
                    return;
                }
                //第一个参数
                if (tamodel.AlarmValue == null && tamodel.DelayValue == null)
                {
                    // Both boxes are cleared only when both values are null. If just one is null,
                    // the Celsius branch prints it as an empty string (a null Nullable<double>
                    // gives ""), while the Fahrenheit cast throws and that box keeps its old text.
                    txtprotvalue.Text = "";
                    txtdelay.Text = "";
                    return;
                }
                if (Settings.Default.Units)
                {

                    txtprotvalue.Text = tamodel.AlarmValue.ToString();
                    txtdelay.Text = tamodel.DelayValue.ToString();

                }
                else
                {
                    try
                    {
                        // For example, a stored 25 shows as 25 * 1.8 + 32 = 77.
                        double value = (double)tamodel.AlarmValue * 1.8 + 32;
                        txtprotvalue.Text = value.ToString();
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        double value1 = (double)tamodel.DelayValue * 1.8 + 32;
                        txtdelay.Text = value1.ToString();
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// 每次修改下拉列表的时候，都要为设置值赋值
        /// </summary>
        private void cboportnames_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Fills every per-probe field for the chosen probe: user name, humidity limits as
            // stored, then alarm and hysteresis, converted to Fahrenheit when Units is false. A
            // failed lookup disables button2 and leaves the fields as they were.
            if (cboips.Text != "" && cboportnames.Text != "")
            {
                TantouModel tamodel = IpDAL.GetProtByName(cboportnames.Text, cboips.Text);

                #region 设置探头
                if (tamodel != null)
                {
                    button2.Enabled = true;
                    if (tamodel.ProbeUserName != null)
                    {
                        lblUserProbeName.Text = tamodel.ProbeUserName;
                    }
                    else
                    {
                        lblUserProbeName.Text = "";
                    }
                }
                else
                {
                    button2.Enabled = false;
                    return;
                }
                #endregion

                #region 设置湿度上线湿度下限
                // Humidity limits are shown without unit conversion; null shows as an empty box.
                if (tamodel.HumiUpperlimit == null)
                {
                    txtHumiUpperlimit.Text = "";
                }
                else
                {
                    txtHumiUpperlimit.Text = tamodel.HumiUpperlimit.Value.ToString();
                }
                if (tamodel.HumiLowerlimit == null)
                {
                    txtHumiLowerlimit.Text = "";
                }
                else
                {
                    txtHumiLowerlimit.Text = tamodel.HumiLowerlimit.Value.ToString();
                }
                #endregion

                #region 设置报警和迟滞
                // Same null handling as changportvalue: both null clears both boxes, and a single
                // null shows blank in Celsius or keeps the old text in Fahrenheit.
                if (tamodel.AlarmValue == null && tamodel.DelayValue == null)
                {
                    txtprotvalue.Text = "";
                    txtdelay.Text = "";
                    return;
                }
                if (Settings.Default.Units)
                {

                    txtprotvalue.Text = tamodel.AlarmValue.ToString();
                    txtdelay.Text = tamodel.DelayValue.ToString();

                }
                else
                {
                    try
                    {
                        double value = (double)tamodel.AlarmValue * 1.8 + 32;
                        txtprotvalue.Text = value.ToString();
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        double value1 = (double)tamodel.DelayValue * 1.8 + 32;
                        txtdelay.Text = value1.ToString();
                    }
                    catch (Exception)
                    { }
                }
                #endregion
            }

        }

        /// <summary>
        /// 改变探头显示内容。
        /// </summary>
        public void ChangValueUnit(Int32 type)
        {
            // Converts Maxtem, Mintem and Avgtem of every probe of every device. Type 1 goes from
            // Fahrenheit to Celsius (212 becomes 100), type 2 from Celsius to Fahrenheit (100
            // becomes 212), and any other type changes nothing.
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                foreach (TantouModel ta in device.Tantoulist)
                {
                    if (type == 1)
                    {
                        ta.Maxtem = ((ta.Maxtem - 32) / 1.8);
                        ta.Mintem = ((ta.Mintem - 32) / 1.8);
                        ta.Avgtem = ((ta.Avgtem - 32) / 1.8);
                    }
                    else if (type == 2)
                    {
                        ta.Maxtem = (ta.Maxtem * 1.8 + 32);
                        ta.Mintem = (ta.Mintem * 1.8 + 32);
                        ta.Avgtem = (ta.Avgtem * 1.8 + 32);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on both checking and unchecking, but only checking acts. When switching from
        /// Fahrenheit, the stored strings are already Celsius, so they are copied back directly
        /// instead of converted.
        /// </summary>
        private void rbUnits2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUnits2.Checked)
            {

                if (!Settings.Default.Units)
                {
                    if (maskedTextBox1.Text != "" && maskedTextBox1.Text != null)
                    {
                        try
                        {
                            maskedTextBox1.Text = Settings.Default.TemAlerting;
                        }
                        catch (Exception)
                        {
                            maskedTextBox1.Text = "";
                        }
                    }
                    if (txtdelayAll.Text != "")
                    {
                        try
                        {
                            txtdelayAll.Text = Settings.Default.Emaildelaying;
                        }
                        catch (Exception)
                        {
                            txtdelayAll.Text = "";
                        }
                    }
                    changunit("C");
                }
                // Units is saved before changportvalue so the probe boxes are redrawn in Celsius,
                // and then every chart series is emptied.
                Settings.Default.Units = true;
                Settings.Default.Save();
                changportvalue();
                ClearCurves();
            }
        }

        private void rbUnits1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUnits1.Checked)
            {

                // Only a real switch from Celsius converts the boxes, and only boxes that
                // currently hold text. The source is the stored Celsius string, not the box, e.g.
                // a stored 25 becomes 77.
                if (Settings.Default.Units)
                {
                    if (maskedTextBox1.Text != "" && maskedTextBox1.Text != null)
                    {
                        try
                        {
                            double a = Convert.ToDouble(Settings.Default.TemAlerting);
                            a = a * 1.8 + 32;
                            maskedTextBox1.Text = a.ToString();
                        }
                        catch (Exception)
                        {
                            maskedTextBox1.Text = "";
                        }
                    }
                    if (txtdelayAll.Text != "")
                    {
                        try
                        {
                            double b = Convert.ToDouble(Settings.Default.Emaildelaying);
                            b = b * 1.8 + 32;
                            txtdelayAll.Text = b.ToString();
                        }
                        catch (Exception)
                        {
                            txtdelayAll.Text = "";
                        }
                    }
                }
                changunit("F");
                // Setting Units to false before changportvalue makes the probe boxes show
                // Fahrenheit values.
                Settings.Default.Units = false;
                Settings.Default.Save();
                changportvalue();
                ClearCurves();
            }

        }

        /// <summary>
        /// Saved as soon as it changes, apart from btnSave_Click, which copies the same value
        /// again.
        /// </summary>
        private void chball_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.EmailAll = chball.Checked;        //是否是选择全部邮箱
            Settings.Default.Save();
        }

        private void chbdingyi_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.EmailDelimit = chbdingyi.Checked;          //用户自己填的邮箱
            Settings.Default.Save();
        }

        private void rbUnits2_Click(object sender, EventArgs e)
        {
            
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // The filter lists WMA and MP3 files; only the description text changes with the
            // language.
            openFileDialog1.Filter = Settings.Default.Language ? "WMA files(*.wma)|*.wma|*.mp3|*.mp3" : "WMA文件(*.wma)|*.wma|*.mp3|*.mp3";
            DialogResult dr = openFileDialog1.ShowDialog();
            // A cancelled dialog leaves txtSound and SoundPath untouched; a chosen file is saved
            // at once.
            if (dr == DialogResult.OK)
            {
                string path = openFileDialog1.FileName;
                if (path != "")
                {
                    txtSound.Text = path;
                    Settings.Default.SoundPath = path;
                    Settings.Default.Save();
                } 
            }
        }

        private void chbemial_CheckedChanged(object sender, EventArgs e)
        {
            // The email and sound alarm switches are saved on each toggle; btnSave_Click does not
            // read them.
            Settings.Default.EmailFunction = chbemial.Checked;
            Settings.Default.Save();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.SoundFunction = chbSound.Checked;
            Settings.Default.Save();
        }
    }
}
