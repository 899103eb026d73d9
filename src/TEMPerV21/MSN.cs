/*
 * Lets a messenger account log in from this window and answer chat messages with the current
 * temperature readings of every device in TcpTest.Model.ArryModel.devicelist. A login click or the
 * saved auto-login setting checks the network, switches the form to its loading view and runs
 * StartMSN on a worker thread. That method connects while a second background thread counts
 * seconds onto the status label. Every UI change from those threads is posted back to the form's
 * thread with BeginInvoke. Once the contact list synchronizes, contacts fill the tree, and each
 * new conversation gets handlers that reply to "1" with a readings report.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DotMSN;
using System.Threading;
using _1W340;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using _1W340.Properties;

namespace TEMPerV21
{
    public partial class MSN : Form
    {       
        /// <summary>
        /// Set by whoever creates this form; FormClosing dereferences it, so it must be assigned
        /// before the form can be closed.
        /// </summary>
        public MainForm mainForm;
        /// <summary>
        /// Replaced with a new instance on each login attempt; the logout button acts on it only
        /// while it is non-null and connected.
        /// </summary>
        Messenger messenger;
        /// <summary>
        /// Delegate types used to post calls onto the UI thread with BeginInvoke from the worker
        /// and timer threads.
        /// </summary>
        private delegate void ShowLoadString(string Svalue);
        private delegate void addtree(string Sroot, string SdelChild, string SaddChild);
        private delegate void ShowOnlinepic();
        private delegate void ShowOffline();
        private delegate void MSNLoad();
        #region 检查网络
        /// <summary>
        /// Win32 call that reports whether the machine has an internet connection; the flags it
        /// writes into dwFlag are not inspected by this class.
        /// </summary>
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);
        #endregion //检查网络
        public MSN()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs on a thread-pool thread started through the MSNLoad delegate, so it changes
        /// controls only through BeginInvoke, though it reads the name and password text directly.
        /// Connect blocks until login succeeds or throws, and the timer thread runs only for that
        /// span. On any exception the form returns to its logged-out view and a message box reports
        /// the failure in the chosen language.
        /// </summary>
        private void StartMSN()
        {
            Thread thShowLoadingTimer = null;
            messenger = new Messenger();
            try
            {
                if (!messenger.Connected)
                {
                    messenger.SynchronizationCompleted += new Messenger.SynchronizationCompletedHandler(messenger_SynchronizationCompleted);
                    messenger.ConversationCreated += new Messenger.ConversationCreatedHandler(messenger_ConversationCreated);
                    // A background thread, so it cannot keep the process alive; it loops forever
                    // and is stopped with Abort once Connect returns or throws.
                    thShowLoadingTimer = new Thread(new ThreadStart(LoadTimeTipsFun));
                    thShowLoadingTimer.IsBackground = true;
                    thShowLoadingTimer.Start();  
                    messenger.Connect(MSNname.Text, MSNpassword.Text);
                    thShowLoadingTimer.Abort();
                    ShowLoadString ssLoadStringShow = new ShowLoadString(ShowLoadingStringTips);
                    this.BeginInvoke(ssLoadStringShow, new object[1] { MSNname.Text + " is OnLine." });
                    // The contact list arrives through messenger_SynchronizationCompleted, which
                    // sets the online status and fills the tree.
                    messenger.SynchronizeList();
                }
            }
            catch (Exception)
            {
                // The timer thread is null if the failure happened before it was created, hence
                // the check.
                if (thShowLoadingTimer != null)
                    thShowLoadingTimer.Abort();
                ShowLoadString ssLoadStringShow1 = new ShowLoadString(ShowLoadingStringTips);
                // The label is cleared before ShowOfflinepic brings the login panel back.
                this.BeginInvoke(ssLoadStringShow1, new object[1] {""});
                this.BeginInvoke(new ShowOffline(ShowOfflinepic));
                if (Settings.Default.Language)
                    MessageBox.Show("Login failed. Please login again.");
                else
                    MessageBox.Show("登录失败，请重新登录。");
            }
        }

        /// <summary>
        /// Every conversation opened on this connection gets the join greeting and the temperature
        /// command handler.
        /// </summary>
        private void messenger_ConversationCreated(Messenger sender, ConversationEventArgs e)
        {
            e.Conversation.ContactJoin += new Conversation.ContactJoinHandler(Conversation_ContactJoin);
            e.Conversation.MessageReceived += new Conversation.MessageReceivedHandler(Conversation_MessageReceived);
        }

        /// <summary>
        /// Only the exact text "1" is a command; anything else gets a usage hint. With no devices
        /// the reply is an error text instead of a report. Otherwise one message is sent per
        /// device: a "Device:" line with its IP, then one tab-separated line per probe with
        /// current, max, average and min temperature to two decimals, so 23.456 prints as "23.46".
        /// </summary>
        private void Conversation_MessageReceived(Conversation sender, MessageEventArgs e)
        {
            if (e.Message.Text == "1")
            {
                if (TcpTest.Model.ArryModel.devicelist.Count == 0)
                {
                    if (Settings.Default.Language)
                    {
                        sender.SendMessage("Can't find divice or not begin to read temperature,please check device.");
                        return;
                    }
                    else
                    {
                        sender.SendMessage("获取不到数据，请检查设备。");
                        return;
                    }
                }
                string tem = "";
                try
                {
                    for (int i = 0; i < TcpTest.Model.ArryModel.devicelist.Count; i++)
                    {
                        TcpTest.Model.DeviceModel devicemodel = TcpTest.Model.ArryModel.devicelist[i];
                        tem += "Device:" + devicemodel.Ip + "\n";
                        for (int j = 0; j < devicemodel.Tantoulist.Count; j++)
                        {
                            TcpTest.Model.TantouModel tantoumodel = devicemodel.Tantoulist[j];
                            tem += "ID:" + tantoumodel.TantouId + "\tTem:" + tantoumodel.Tem.ToString("F2") + "\tMaxTem:" +
                                      tantoumodel.Maxtem.ToString("F2") + "\tAvgTem:" + tantoumodel.Avgtem.ToString("F2") + "\tMinTem:" + tantoumodel.Mintem.ToString("F2") + "\n";
                        }
                        // The text is sent and then reset, so each message holds the lines of one
                        // device only.
                        sender.SendMessage(tem);
                        tem = "";
                    }

                }
                catch (Exception ex)
                {
                    // Any failure while building or sending is reported back to the chat as the
                    // exception text.
                    sender.SendMessage(ex.Message);

                }

            }
            else
                sender.SendMessage("view realtime temperature please send  1 ");


        }

        /// <summary>
        /// Tells a joining contact to send "1" for the readings, in the chosen language.
        /// </summary>
        private void Conversation_ContactJoin(Conversation sender, ContactEventArgs e)
        {
            if(Settings.Default.Language)
                sender.SendMessage("Real-time temperature, send \"1\" .");
            else
                sender.SendMessage("实时温度发送： 1");
        }

        /// <summary>
        /// Marks the account online, then queues one tree insertion per contact in AllList onto the
        /// UI thread.
        /// </summary>
        void messenger_SynchronizationCompleted(Messenger sender, EventArgs e)
        {
            messenger.Owner.Status = MSNStatus.Online;
            this.BeginInvoke(new ShowOnlinepic(OnlinePicShow));
            foreach (Contact contactor in messenger.AllList)
            {               
                addtree BeginAdd = new addtree(addAllContactor);
                // Only the third argument, the contact name, is read by addAllContactor.
                this.BeginInvoke(BeginAdd, new object[3] { "allcontactor", "null", contactor.Name });

            }
        }
        /// <summary>
        /// Saves the typed name before any check, so it is kept even when login is refused. Login
        /// goes ahead only with a network connection, a name containing "@" and a password of at
        /// least six characters; StartMSN then runs asynchronously so the window stays responsive
        /// while Connect blocks.
        /// </summary>
        private void btnMSNLoad_Click_1(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.MSNname = MSNname.Text;
                Settings.Default.Save();
                int Flag = 0;
                if (InternetGetConnectedState(ref Flag, 0))
                {
                    if (MSNname.Text.Contains("@") && MSNpassword.Text.Length > 5)
                    {
                        messenger = new Messenger();


                        MSNname.Hide(); MSNpassword.Hide();
                        picMSNOffline.Hide(); picMSNOnline.Hide(); picMSNLoading.Show();

                        MSNLoad tbh = new MSNLoad(StartMSN);
                        // Asynchronous delegate invocation queues StartMSN on the thread pool; no
                        // callback is passed, so its outcome shows only through the UI updates it
                        // posts itself.
                        tbh.BeginInvoke(null, null);
                    }
                    else
                    {
                        if(!Settings.Default.Language)
                            MessageBox.Show("用户名或者密码无效，请重新输入");
                        else MessageBox.Show("User name or password is invalid, please enter again.");
                    }
                }  else
                {
                    if(!Settings.Default.Language)
                        MessageBox.Show("网络连接异常，请检查。");
                    else
                    MessageBox.Show("Network connection abnormalities, please check.");
                }
            }
            catch (Exception E1)
            {
                MessageBox.Show(E1.Message);
            }
        }
        //退出登录按钮
        private void btn_MSNlogout_Click(object sender, EventArgs e)
        {
            // Only a live connection is closed and its contact nodes cleared; the UI reset below
            // runs in every case, so the button also leaves the loading view.
            if (messenger != null && messenger.Connected)
            {
                messenger.Owner.Status = MSNStatus.Offline;
                messenger.CloseConnection();                
                picMSNOnline.Hide(); picMSNOffline.Show();
                MSNname.Show(); MSNpassword.Show();
                // Nodes[0] is the root node loaded from resources; contacts are added as its
                // children.
                if (tVContactor.Nodes[0].Nodes.Count != 0)
                {
                    tVContactor.Nodes[0].Nodes.Clear();
                }
            }

            picMSNLoading.Hide(); picMSNOnline.Hide(); picMSNOffline.Show();
            MSNname.Show(); MSNpassword.Show();

            lloadTimeTips.Hide();
            panel_login.Visible = true; lb_hellomsnloading.Visible = false; btn_MSNlogout.Visible = false;


        }

        /// <summary>
        /// Posted from messenger_SynchronizationCompleted once the account is online.
        /// </summary>
        private void OnlinePicShow()
        {
            picMSNLoading.Hide(); picMSNOnline.Show(); 
        }
        /// <summary>
        /// Called on the UI thread once per contact. A first child whose text is one of the two
        /// placeholder strings is removed before the first real contact is added; later calls find
        /// a real name there and only append.
        /// </summary>
        private void addAllContactor(string Sroot, string SdelChild, string SaddChild)
        {

            if (tVContactor.Nodes[0].Nodes.Count != 0)
            {
                if (tVContactor.Nodes[0].Nodes[0].Text == "null"|| tVContactor.Nodes[0].Nodes[0].Text == "空")
                {
                    tVContactor.Nodes[0].Nodes.RemoveAt(0);
                }
            }
            tVContactor.Nodes[0].Nodes.Add(SaddChild);

        }

        /// <summary>
        /// Logged-out view shown after a failed login; it matches the reset done by the logout
        /// button.
        /// </summary>
        private void ShowOfflinepic()
        {
            picMSNLoading.Hide(); picMSNOnline.Hide(); picMSNOffline.Show();
            MSNname.Show(); MSNpassword.Show();

            lloadTimeTips.Hide();
            panel_login.Visible = true; lb_hellomsnloading.Visible = false; btn_MSNlogout.Visible = false;
        }

        /// <summary>
        /// Counts seconds on the status label, for example "3     Loading......" after about three
        /// seconds, until StartMSN aborts this thread.
        /// </summary>
        private void LoadTimeTipsFun()
        {
            int i = 1;
            while (true)
            {
                string sDate = i + "     Loading......";
                ShowLoadString ssLoadStringShow = new ShowLoadString(ShowLoadingStringTips);
                this.BeginInvoke(ssLoadStringShow, new object[1] { sDate });
                i = i + 1;
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Hides the login panel and shows the status label and logout button, so the first timer
        /// tick already switches to the loading view.
        /// </summary>
        private void ShowLoadingStringTips(string Svalue)
        {
            panel_login.Visible = false;
            lb_hellomsnloading.Visible = true;
            btn_MSNlogout.Visible = true;
            lb_hellomsnloading.Text = Svalue;

        }
        private void ShowLoadingStringTips2(string Svalue)
        {
            btnMSNLoad.Enabled = false;
            lloadTimeTips.Text = Svalue;
        }

        /// <summary>
        /// Wired to Click. Checking stores the name and the protected password for auto-login;
        /// unchecking clears the stored password.
        /// </summary>
        private void checkBox_msnAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_msnAutoLogin.Checked == true)
            {
                Settings.Default.MSNAutoLogin = true;
                Settings.Default.MSNname = MSNname.Text;
                Settings.Default.MSNpassword = ProtectPassword(MSNpassword.Text);
                Settings.Default.Save();
                
            }
            else
            {
                Settings.Default.MSNAutoLogin = false;
                Settings.Default.MSNpassword = "";
                Settings.Default.Save();
            }

        }

        /// <summary>
        /// Called from MSN_Load. Setting Checked here does not raise Click, so the handler above
        /// does not rewrite the settings. Login starts only when auto-login is saved and a
        /// connection exists; any exception while starting is ignored.
        /// </summary>
        private void msnautologin()
        {
            MSNname.Text = Settings.Default.MSNname;
            MSNpassword.Text = UnprotectPassword(Settings.Default.MSNpassword);
            checkBox_msnAutoLogin.Checked = Settings.Default.MSNAutoLogin;
            if (Settings.Default.MSNAutoLogin == true)
            {
                try
                {
                    int Flag = 0;
                    if (InternetGetConnectedState(ref Flag, 0))
                    {
                        messenger = new Messenger();


                        MSNname.Hide(); MSNpassword.Hide();
                        picMSNOffline.Hide(); picMSNOnline.Hide(); picMSNLoading.Show();

                        MSNLoad tbh = new MSNLoad(StartMSN);
                        tbh.BeginInvoke(null, null);
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Encrypts with Windows DPAPI in user scope, so only the same Windows user can decrypt it,
        /// and Base64-encodes the bytes for storage in settings. Null or empty input comes back
        /// unchanged.
        /// </summary>
        internal static string ProtectPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
                return password;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses ProtectPassword. If the stored text is not Base64 or cannot be decrypted for
        /// this user, it is returned as it stands, so a value saved as plain text still loads.
        /// </summary>
        internal static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
                return stored;
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        /// <summary>
        /// Loads the window icon from rding.ico in the startup folder, hides the logged-in controls
        /// and then tries auto-login.
        /// </summary>
        private void MSN_Load(object sender, EventArgs e)
        {
            this.Icon = new Icon(Application.StartupPath + "/rding.ico");    
            btn_MSNlogout.Visible = false;
            lb_hellomsnloading.Visible = false;
            msnautologin();
        }


        /// <summary>
        /// Closing is cancelled and the form only hidden, so this instance and its connection stay
        /// alive and can be shown again; the main form's isfouce flag is cleared.
        /// </summary>
        private void MSN_FormClosing(object sender, FormClosingEventArgs e)
        {  
            mainForm.isfouce = false;
            this.Hide(); 
            e.Cancel = true; 
        }
    }
}
