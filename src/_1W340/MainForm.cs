/*
 * Runs the main MDI window of a multi-device temperature and humidity monitor. It builds
 * per-device log, curve and real-time child forms (or rows in one shared grid), then polls one
 * device per RealTempTimer tick on a background thread. Each reading feeds those views, the log
 * file, the relays and the alarms. Startup runs from MainForm_Load (file paths, language, helper
 * windows) to a one-shot timerload tick that builds the views, reads names and limits from two XML
 * files and enables polling. Views are shared through static lists and dictionaries keyed by
 * device IP, so renames, IP changes and deletions must update each of them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

using TcpTest.Model;
using _1W340.ZALDEREN;
using TcpTest.ZALDEREN;
using System.Xml;
using System.Diagnostics;
using System.Reflection;
using System.Net.NetworkInformation;


namespace _1W340
{    
    public class MainForm : Form
    {
        #region Variable declaration
        /// <summary>
        /// Window message number that KillMessageBox posts to a window to ask it to close.
        /// </summary>
        public const Int32 WM_CLOSE = 0x0010;
        
        /// <summary>
        /// Device tree node last highlighted by SelectNode. It is static so it survives across
        /// polls, and it is reset to white before the next device's node is coloured sky blue.
        /// </summary>
        public static TreeNode node = null;  
        /// <summary>
        /// Becomes true after a chart control fails to initialise in Loadcur. From then on, later
        /// curve forms get only a text label, and bintem no longer calls Bindcur for any device.
        /// </summary>
        public bool loadbl = false;
        /// <summary>
        /// Copy of the last row number that chang gave to a log grid; each device keeps its own
        /// running count in its Logid.
        /// </summary>
        public int logId = 0;  
        /// <summary>
        /// Icon that LoadShi puts on its forms.
        /// </summary>
        public Icon icon;
                
        /// <summary>
        /// Path of the device XML file (names and per-probe limits). createFile sets it before
        /// timerload_Tick reads it in LoadXML, and the rename and delete paths write through it. It
        /// is null until createFile runs.
        /// </summary>
        public static string xmlurl = null;//xml文件地址        
        /// <summary>
        /// Path of the relay-limit XML file read by LoadXMLForAlert; createFile sets it as well.
        /// </summary>
        public static string xmlurlalarm = null;//报警点xml文件地址;
        /// <summary>
        /// Whether Alarm has started the alarm sound; it goes back to false when the sound is
        /// stopped.
        /// </summary>
        public bool isplay = false;//是否播放声音
        /// <summary>
        /// Email window created in MainForm_Load and kept hidden. Alarm uses it to check the mail
        /// settings and to send alarm mail.
        /// </summary>
        public TEMPerV21.Email emailForm;//邮件
        /// <summary>
        /// Set after checkset has warned that no all-probe limit is configured, so the message box
        /// appears once rather than on every poll. A later valid configuration clears it, which
        /// lets the warning appear again if the limits are emptied later.
        /// </summary>
        public bool istishi = false;//是否提示
        public int count = 0;
        public bool isfouce;//隐藏，显示窗体
        /// <summary>
        /// Index into ArryModel.devicelist of the next device bintem reads. It advances after every
        /// poll, whether the poll succeeds or fails. bintem resets it to 0 once it reaches the list
        /// count, for example after a deletion shortens the list.
        /// </summary>
        public int deviceindex = 0;
        public delegate void Showform(double db);//窗体显示延时
        public delegate void colseform();//启动提示窗口
        public delegate void tickevent();//timer事件
        /// <summary>
        /// Background poll thread running bintem. RealTempTimer_Tick replaces it only when it is
        /// null or has stopped, so at most one poll runs at a time and a tick that arrives during a
        /// slow read does nothing.
        /// </summary>
        public Thread thread = null;//读取温度的线程
        /// <summary>
        /// Delegate used by bintem to run SelectNode on the UI thread.
        /// </summary>
        SelNode selnode;
        /// <summary>
        /// Delegate used by bintem to run SetConntionCount on the UI thread.
        /// </summary>
        labelText lbltext;

        public Thread formthread = null;
        /// <summary>
        /// Device search window, created hidden in MainForm_Load and shown at the end of startup or
        /// by StartTick.
        /// </summary>
        public SelectDevice selectDevice;
        /// <summary>
        /// Wait dialog built by tishi and closed by formclose.
        /// </summary>
        Form form;//启动提示窗口
        /// <summary>
        /// Counter for generated names of devices without a DeviceName in LoadRealTempForm. It
        /// moves only when a default name is used, so the first unnamed device gets suffix 0 and
        /// the next gets suffix 1.
        /// </summary>
        public int unnamedCount = 0;
        /// <summary>
        /// Shared grid form used when IsOneForm is set. LoadRealTempForm adds its rows,
        /// BindRealTemp fills them and tsmshi_Click shows the form.
        /// </summary>
        public Real_time_data realTimeDataForm = null;
        #endregion

        #region DLL
        /// <summary>
        /// Windows Internet API call behind IsConnectedInternet; it reports whether the machine
        /// considers itself connected.
        /// </summary>
        [DllImport("wininet", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// Window lookup by caption, used by KillMessageBox with _caption.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Caption that KillMessageBox searches for among top-level windows.
        /// </summary>
        private string _caption;

        /// <summary>
        /// Queues a message to a window without waiting for it to be handled; KillMessageBox sends
        /// WM_CLOSE with it.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Releases the designer container (timers, context menus) when disposing, then the base
        /// form's resources.
        /// </summary>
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.设备ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.尝试搜索ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.添加设备ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.通讯设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.测试ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改设备网关ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改主机ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改子网页码ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.通用设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设备状态描述设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设备配对ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.设备设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moduleSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.实时界面设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmshi = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmlogin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmcurr = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMSN = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.操作ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重启ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.btMove = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.label3 = new System.Windows.Forms.Label();
            this.lblintervalue = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.tbxmessage = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.RealTempTimer = new System.Windows.Forms.Timer(this.components);
            this.timerload = new System.Windows.Forms.Timer(this.components);
            this.cmsTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改设备IPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsProbeedit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.编辑ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.cmsTreeView.SuspendLayout();
            this.cmsProbeedit.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设备ToolStripMenuItem,
            this.设置ToolStripMenuItem,
            this.tsmshi,
            this.tsmlogin,
            this.tsmcurr,
            this.tsmMSN,
            this.tsmEmail,
            this.帮助ToolStripMenuItem,
            this.操作ToolStripMenuItem,
            this.帮助ToolStripMenuItem1});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // 设备ToolStripMenuItem
            // 
            this.设备ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.尝试搜索ToolStripMenuItem,
            this.添加设备ToolStripMenuItem,
            this.通讯设置ToolStripMenuItem,
            this.测试ToolStripMenuItem,
            this.修改设备网关ToolStripMenuItem,
            this.修改主机ToolStripMenuItem,
            this.修改子网页码ToolStripMenuItem,
            this.deleteDeviceToolStripMenuItem});
            this.设备ToolStripMenuItem.Name = "设备ToolStripMenuItem";
            resources.ApplyResources(this.设备ToolStripMenuItem, "设备ToolStripMenuItem");
            // 
            // 尝试搜索ToolStripMenuItem
            // 
            this.尝试搜索ToolStripMenuItem.Name = "尝试搜索ToolStripMenuItem";
            resources.ApplyResources(this.尝试搜索ToolStripMenuItem, "尝试搜索ToolStripMenuItem");
            this.尝试搜索ToolStripMenuItem.Click += new System.EventHandler(this.尝试搜索ToolStripMenuItem_Click);
            // 
            // 添加设备ToolStripMenuItem
            // 
            this.添加设备ToolStripMenuItem.Name = "添加设备ToolStripMenuItem";
            resources.ApplyResources(this.添加设备ToolStripMenuItem, "添加设备ToolStripMenuItem");
            this.添加设备ToolStripMenuItem.Click += new System.EventHandler(this.添加设备ToolStripMenuItem_Click);
            // 
            // 通讯设置ToolStripMenuItem
            // 
            this.通讯设置ToolStripMenuItem.Name = "通讯设置ToolStripMenuItem";
            resources.ApplyResources(this.通讯设置ToolStripMenuItem, "通讯设置ToolStripMenuItem");
            this.通讯设置ToolStripMenuItem.Click += new System.EventHandler(this.通讯设置ToolStripMenuItem_Click);
            // 
            // 测试ToolStripMenuItem
            // 
            this.测试ToolStripMenuItem.Name = "测试ToolStripMenuItem";
            resources.ApplyResources(this.测试ToolStripMenuItem, "测试ToolStripMenuItem");
            this.测试ToolStripMenuItem.Click += new System.EventHandler(this.测试ToolStripMenuItem_Click);
            // 
            // 修改设备网关ToolStripMenuItem
            // 
            this.修改设备网关ToolStripMenuItem.Name = "修改设备网关ToolStripMenuItem";
            resources.ApplyResources(this.修改设备网关ToolStripMenuItem, "修改设备网关ToolStripMenuItem");
            this.修改设备网关ToolStripMenuItem.Click += new System.EventHandler(this.修改设备网关ToolStripMenuItem_Click);
            // 
            // 修改主机ToolStripMenuItem
            // 
            this.修改主机ToolStripMenuItem.Name = "修改主机ToolStripMenuItem";
            resources.ApplyResources(this.修改主机ToolStripMenuItem, "修改主机ToolStripMenuItem");
            this.修改主机ToolStripMenuItem.Click += new System.EventHandler(this.修改主机ToolStripMenuItem_Click);
            // 
            // 修改子网页码ToolStripMenuItem
            // 
            this.修改子网页码ToolStripMenuItem.Name = "修改子网页码ToolStripMenuItem";
            resources.ApplyResources(this.修改子网页码ToolStripMenuItem, "修改子网页码ToolStripMenuItem");
            this.修改子网页码ToolStripMenuItem.Click += new System.EventHandler(this.修改子网掩码ToolStripMenuItem_Click);
            // 
            // deleteDeviceToolStripMenuItem
            // 
            this.deleteDeviceToolStripMenuItem.Name = "deleteDeviceToolStripMenuItem";
            resources.ApplyResources(this.deleteDeviceToolStripMenuItem, "deleteDeviceToolStripMenuItem");
            this.deleteDeviceToolStripMenuItem.Click += new System.EventHandler(this.deleteDeviceToolStripMenuItem_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.通用设置ToolStripMenuItem,
            this.设备状态描述设置ToolStripMenuItem,
            this.设备配对ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.设备设置ToolStripMenuItem,
            this.moduleSettingsToolStripMenuItem,
            this.实时界面设置ToolStripMenuItem});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            resources.ApplyResources(this.设置ToolStripMenuItem, "设置ToolStripMenuItem");
            // 
            // 通用设置ToolStripMenuItem
            // 
            this.通用设置ToolStripMenuItem.Name = "通用设置ToolStripMenuItem";
            resources.ApplyResources(this.通用设置ToolStripMenuItem, "通用设置ToolStripMenuItem");
            this.通用设置ToolStripMenuItem.Click += new System.EventHandler(this.通用设置ToolStripMenuItem_Click);
            // 
            // 设备状态描述设置ToolStripMenuItem
            // 
            this.设备状态描述设置ToolStripMenuItem.Name = "设备状态描述设置ToolStripMenuItem";
            resources.ApplyResources(this.设备状态描述设置ToolStripMenuItem, "设备状态描述设置ToolStripMenuItem");
            // 
            // 设备配对ToolStripMenuItem
            // 
            this.设备配对ToolStripMenuItem.Name = "设备配对ToolStripMenuItem";
            resources.ApplyResources(this.设备配对ToolStripMenuItem, "设备配对ToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 设备设置ToolStripMenuItem
            // 
            this.设备设置ToolStripMenuItem.Name = "设备设置ToolStripMenuItem";
            resources.ApplyResources(this.设备设置ToolStripMenuItem, "设备设置ToolStripMenuItem");
            this.设备设置ToolStripMenuItem.Click += new System.EventHandler(this.设备设置ToolStripMenuItem_Click);
            // 
            // moduleSettingsToolStripMenuItem
            // 
            this.moduleSettingsToolStripMenuItem.Name = "moduleSettingsToolStripMenuItem";
            resources.ApplyResources(this.moduleSettingsToolStripMenuItem, "moduleSettingsToolStripMenuItem");
            this.moduleSettingsToolStripMenuItem.Click += new System.EventHandler(this.moduleSettingsToolStripMenuItem_Click);
            // 
            // 实时界面设置ToolStripMenuItem
            // 
            this.实时界面设置ToolStripMenuItem.Name = "实时界面设置ToolStripMenuItem";
            resources.ApplyResources(this.实时界面设置ToolStripMenuItem, "实时界面设置ToolStripMenuItem");
            this.实时界面设置ToolStripMenuItem.Click += new System.EventHandler(this.实时界面设置ToolStripMenuItem_Click);
            // 
            // tsmshi
            // 
            this.tsmshi.Name = "tsmshi";
            resources.ApplyResources(this.tsmshi, "tsmshi");
            this.tsmshi.Click += new System.EventHandler(this.tsmshi_Click);
            // 
            // tsmlogin
            // 
            this.tsmlogin.Name = "tsmlogin";
            resources.ApplyResources(this.tsmlogin, "tsmlogin");
            // 
            // tsmcurr
            // 
            this.tsmcurr.Name = "tsmcurr";
            resources.ApplyResources(this.tsmcurr, "tsmcurr");
            // 
            // tsmMSN
            // 
            this.tsmMSN.Name = "tsmMSN";
            resources.ApplyResources(this.tsmMSN, "tsmMSN");
            this.tsmMSN.Click += new System.EventHandler(this.mSNToolStripMenuItem_Click);
            // 
            // tsmEmail
            // 
            this.tsmEmail.Name = "tsmEmail";
            resources.ApplyResources(this.tsmEmail, "tsmEmail");
            this.tsmEmail.Click += new System.EventHandler(this.emailToolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            resources.ApplyResources(this.帮助ToolStripMenuItem, "帮助ToolStripMenuItem");
            this.帮助ToolStripMenuItem.Click += new System.EventHandler(this.帮助ToolStripMenuItem_Click);
            // 
            // 操作ToolStripMenuItem
            // 
            this.操作ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.重启ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.操作ToolStripMenuItem.Name = "操作ToolStripMenuItem";
            resources.ApplyResources(this.操作ToolStripMenuItem, "操作ToolStripMenuItem");
            // 
            // 重启ToolStripMenuItem
            // 
            this.重启ToolStripMenuItem.Name = "重启ToolStripMenuItem";
            resources.ApplyResources(this.重启ToolStripMenuItem, "重启ToolStripMenuItem");
            this.重启ToolStripMenuItem.Click += new System.EventHandler(this.重启ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            resources.ApplyResources(this.退出ToolStripMenuItem, "退出ToolStripMenuItem");
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem1
            // 
            this.帮助ToolStripMenuItem1.Name = "帮助ToolStripMenuItem1";
            resources.ApplyResources(this.帮助ToolStripMenuItem1, "帮助ToolStripMenuItem1");
            this.帮助ToolStripMenuItem1.Click += new System.EventHandler(this.帮助ToolStripMenuItem1_Click);
            // 
            // splitter1
            // 
            this.splitter1.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // btMove
            // 
            resources.ApplyResources(this.btMove, "btMove");
            this.btMove.Name = "btMove";
            this.btMove.UseVisualStyleBackColor = true;
            this.btMove.Click += new System.EventHandler(this.btMove_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.axWindowsMediaPlayer1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lblintervalue);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Controls.Add(this.tbxmessage);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Name = "panel1";
            // 
            // axWindowsMediaPlayer1
            // 
            resources.ApplyResources(this.axWindowsMediaPlayer1, "axWindowsMediaPlayer1");
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblintervalue
            // 
            resources.ApplyResources(this.lblintervalue, "lblintervalue");
            this.lblintervalue.Name = "lblintervalue";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.button1_Click);
            // 
            // tbxmessage
            // 
            resources.ApplyResources(this.tbxmessage, "tbxmessage");
            this.tbxmessage.Name = "tbxmessage";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // treeView1
            // 
            this.treeView1.LabelEdit = true;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes")))});
            this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseClick);
            // 
            // RealTempTimer
            // 
            this.RealTempTimer.Interval = 2000;
            this.RealTempTimer.Tick += new System.EventHandler(this.RealTempTimer_Tick);
            // 
            // timerload
            // 
            this.timerload.Tick += new System.EventHandler(this.timerload_Tick);
            // 
            // cmsTreeView
            // 
            this.cmsTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除ToolStripMenuItem,
            this.编辑ToolStripMenuItem,
            this.修改设备IPToolStripMenuItem});
            this.cmsTreeView.Name = "cmsTreeView";
            resources.ApplyResources(this.cmsTreeView, "cmsTreeView");
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            resources.ApplyResources(this.删除ToolStripMenuItem, "删除ToolStripMenuItem");
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // 编辑ToolStripMenuItem
            // 
            this.编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
            resources.ApplyResources(this.编辑ToolStripMenuItem, "编辑ToolStripMenuItem");
            this.编辑ToolStripMenuItem.Click += new System.EventHandler(this.编辑ToolStripMenuItem_Click);
            // 
            // 修改设备IPToolStripMenuItem
            // 
            this.修改设备IPToolStripMenuItem.Name = "修改设备IPToolStripMenuItem";
            resources.ApplyResources(this.修改设备IPToolStripMenuItem, "修改设备IPToolStripMenuItem");
            this.修改设备IPToolStripMenuItem.Click += new System.EventHandler(this.修改设备IPToolStripMenuItem_Click);
            // 
            // cmsProbeedit
            // 
            this.cmsProbeedit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.编辑ToolStripMenuItem1});
            this.cmsProbeedit.Name = "cmsProbeedit";
            resources.ApplyResources(this.cmsProbeedit, "cmsProbeedit");
            // 
            // 编辑ToolStripMenuItem1
            // 
            this.编辑ToolStripMenuItem1.Name = "编辑ToolStripMenuItem1";
            resources.ApplyResources(this.编辑ToolStripMenuItem1, "编辑ToolStripMenuItem1");
            this.编辑ToolStripMenuItem1.Click += new System.EventHandler(this.编辑ToolStripMenuItem1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 10000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btMove);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.cmsTreeView.ResumeLayout(false);
            this.cmsProbeedit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Designer container that owns the three timers and both context menus; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem 设备ToolStripMenuItem;
        private ToolStripMenuItem 尝试搜索ToolStripMenuItem;
        private ToolStripMenuItem 添加设备ToolStripMenuItem;
        private ToolStripMenuItem 通讯设置ToolStripMenuItem;
        private ToolStripMenuItem 测试ToolStripMenuItem;
        private ToolStripMenuItem 设置ToolStripMenuItem;
        private ToolStripMenuItem 通用设置ToolStripMenuItem;
        private ToolStripMenuItem 设备状态描述设置ToolStripMenuItem;
        private ToolStripMenuItem 设备配对ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem 帮助ToolStripMenuItem;
        private Splitter splitter1;
        private Button btMove;
        private Panel panel1;
        /// <summary>
        /// Message log shown in the left panel. setmsg, Alarm, chang and the startup code append to
        /// it, while setvalue replaces its whole text with a single line.
        /// </summary>
        public TextBox tbxmessage;
        private Label label1;
        private ToolStripMenuItem 设备设置ToolStripMenuItem;
        private ToolStripMenuItem 修改设备网关ToolStripMenuItem;
        private Label lblintervalue;
        private Label label2;
        private Label label3;
        /// <summary>
        /// Media player control that plays the SoundPath file when Alarm finds a broken limit;
        /// Alarm and btnStop_Click stop it.
        /// </summary>
        public AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private ToolStripMenuItem 修改主机ToolStripMenuItem;
        private ToolStripMenuItem deleteDeviceToolStripMenuItem;
        private ToolStripMenuItem moduleSettingsToolStripMenuItem;
        public ToolStripMenuItem tsmMSN;
        public ToolStripMenuItem tsmEmail;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        /// <summary>
        /// Context menu for device nodes with delete, rename and change-IP items, each acting on
        /// treeView1.SelectedNode.
        /// </summary>
        public ContextMenuStrip cmsTreeView;
        private ToolStripMenuItem 操作ToolStripMenuItem;
        private ToolStripMenuItem 重启ToolStripMenuItem;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private ToolStripMenuItem 实时界面设置ToolStripMenuItem;
        private ToolStripMenuItem 编辑ToolStripMenuItem;
        private ToolStripMenuItem 编辑ToolStripMenuItem1;
        public ContextMenuStrip cmsProbeedit;
        /// <summary>
        /// Ten-second timer whose tick makes one KillMessageBox attempt and then disables itself.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem 修改设备IPToolStripMenuItem;
        private ToolStripMenuItem 修改子网页码ToolStripMenuItem;
        private ToolStripMenuItem 帮助ToolStripMenuItem1;
        public MenuStrip menuStrip1;
        public ToolStripMenuItem tsmshi;
        public ToolStripMenuItem tsmlogin;
        public ToolStripMenuItem tsmcurr;
        /// <summary>
        /// Poll timer: each tick starts bintem on a background thread. MainForm_Load replaces the
        /// designer interval of 2000 ms with TimeLag seconds.
        /// </summary>
        public System.Windows.Forms.Timer RealTempTimer;
        public Button btnStop;
        public Button btnStart;
        /// <summary>
        /// One-shot timer whose tick builds every device view and then starts polling; the tick
        /// disables the timer first.
        /// </summary>
        public System.Windows.Forms.Timer timerload;
        /// <summary>
        /// Device tree. Children of the root are device nodes whose Name is the IP, and their
        /// children are probe nodes. SelectNode, DeleteDevice and the context-menu handlers find
        /// devices through those Names.
        /// </summary>
        public TreeView treeView1;
        #endregion
        /// <summary>
        /// Celsius-to-Fahrenheit factor, used everywhere as F = C * canshu + 32. For example, 25 C
        /// gives 25 * 1.8 + 32 = 77.00F.
        /// </summary>
        public double canshu = 1.8;
        /// <summary>
        /// Whether the left panel is shown; btMove_Click flips it between collapsed and expanded.
        /// </summary>
        public bool isPanelExpanded = true;
        #region 常用函数


        /// <summary>
        /// Builds only the designer controls. Data paths, helper windows and device views are set
        /// up later, by MainForm_Load and timerload_Tick.
        /// </summary>
        public  MainForm()
        {
            InitializeComponent();
            
        }

        //判断邮件是否设置        
        public bool checkset()
        {
            // Decides whether Alarm may go on. With EmailAll on, the answer is true when
            // TemAlerting or Emaildelaying is set. With EmailAll on and both empty, it is false
            // and a one-time warning is shown. With only EmailDelimit on, it is true. With neither
            // on, it is false.
            bool bl = false;

            if (_1W340.Properties.Settings.Default.EmailAll || _1W340.Properties.Settings.Default.EmailDelimit)
            {
                if (_1W340.Properties.Settings.Default.EmailAll)
                {
                    // The check is refused only when both all-probe limits are empty; one of the
                    // two is enough to pass.
                    if (_1W340.Properties.Settings.Default.TemAlerting == null || _1W340.Properties.Settings.Default.TemAlerting == "")
                    {
                        if (_1W340.Properties.Settings.Default.Emaildelaying == "" || _1W340.Properties.Settings.Default.Emaildelaying == null)
                        {
                            bl = false;
                            if (!istishi)
                            {
                                istishi = true;
                                if (_1W340.Properties.Settings.Default.Language)
                                {
                                    MessageBox.Show("All probe alarm value is not set!");
                                }
                                else
                                {
                                    MessageBox.Show("没有设置所有探头预警值!");
                                }
                            }
                            return bl;
                        }
                    }
                    {

                        // Reached when EmailAll has at least one all-probe limit. Clearing istishi
                        // lets the warning show again if both limits are later emptied.
                        bl = true;
                        istishi = false;
                    }

                }
                else
                {
                    bl = true;
                }
            }
            else
            {
                bl = false;
            }
            return bl;
        }
        //发送报警信息
        public string sendmsg(DeviceModel device)
        {
            // Builds the alarm text for one device: a fixed two-line header, then one line for
            // each limit a probe breaks, so a probe that breaks two limits appears twice. Alarm
            // treats a result equal to the bare header as "no alarm", and so does its all-devices
            // check before stopping the sound.
            string maxtem = "";
            string temp = "";
            string mintem = "";
            string avgtem = "";
            bool iserror;
            // Alarm compares the result with this exact header string to tell whether any probe
            // line was added, so a change here must be matched there.
            string msg = "Send alarm" + "\n" + "Device:" + device.Ip + "\n";
            bool isabove;
            foreach (TantouModel tantou in device.Tantoulist)
            {
                // Set when any per-probe limit exists for this probe. When it is set, the
                // all-probe limits from Settings are skipped for this probe.
                isabove = false;
                iserror = false;
                // Readings outside -50..120 C are written as "error", and iserror then keeps them
                // out of the per-probe limit checks below.
                if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                {
                    // Units false means Fahrenheit, so a stored 30 C shows as 30 * 1.8 + 32 =
                    // 86.00F. Every limit comparison below still uses the Celsius Tem.
                    if (_1W340.Properties.Settings.Default.Units == false)
                    {
                        temp = (tantou.Tem * canshu + 32).ToString("F2") + "F";
                        mintem = (tantou.Mintem * canshu + 32).ToString("F2") + "F";
                        avgtem = (tantou.Avgtem * canshu + 32).ToString("F2") + "F";
                        maxtem = (tantou.Maxtem * canshu + 32).ToString("F2") + "F";
                    }
                    else
                    {
                        temp = tantou.Tem.ToString("F2") + "C";
                        mintem = tantou.Mintem.ToString("F2") + "C";
                        maxtem = tantou.Maxtem.ToString("F2") + "C";
                        avgtem = tantou.Avgtem.ToString("F2") + "C";

                    }
                }
                else
                {
                    temp = "error";
                    maxtem = "error";
                    mintem = "error";
                    avgtem = "error";
                    iserror = true;
                }
                // Per-probe limits from the device XML (AlarmValue above, DelayValue below) and
                // the probe's humidity limits are used only when EmailDelimit is on.
                if (_1W340.Properties.Settings.Default.EmailDelimit)
                {
                    if (tantou.AlarmValue != null && !iserror)
                    {
                        // Above the upper limit. With AlarmValue 35, a Tem of 36.2 adds a line and
                        // 35.0 does not, because the test is strict.
                        if (tantou.Tem > tantou.AlarmValue && tantou.AlarmValue != null)
                        {
                            msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                            if (tantou.TantouType == "SH10" && tantou.Hum != null)
                            {
                                msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t";
                            }
                            msg += "\n";
                        }
                        // Marked even when the reading is inside the limit, so a configured
                        // per-probe limit always replaces the all-probe limits for this probe.
                        isabove = true;

                    }
                    if (tantou.DelayValue != null && !iserror)
                    {
                        // Below the lower limit DelayValue. The line format is the same as in the
                        // upper case.
                        if (tantou.Tem < tantou.DelayValue && tantou.DelayValue != null)
                        {
                            msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                            if (tantou.TantouType == "SH10" && tantou.Hum != null)
                            {
                                msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t";
                            }
                            msg += "\n";
                        }
                        isabove = true;
                    }
                    // Humidity limits apply only when the probe reported a humidity value; a line
                    // is added for a strict breach of either bound.
                    if (tantou.Hum != null)
                    {
                        if (tantou.HumiUpperlimit != null)
                        {
                            if (tantou.Hum > tantou.HumiUpperlimit && tantou.Hum != null)
                            {
                                msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                                msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t\n";
                            }
                            isabove = true;
                        }
                        if (tantou.HumiLowerlimit != null)
                        {
                            if (tantou.Hum < tantou.HumiLowerlimit && tantou.Hum != null)
                            {
                                msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                                msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t\n";

                            }
                            isabove = true;
                        }
                    }
                }
                if (!isabove)
                {
                    if (_1W340.Properties.Settings.Default.TemAlerting != "" && _1W340.Properties.Settings.Default.TemAlerting != null)
                    {
                        double value = Convert.ToDouble(_1W340.Properties.Settings.Default.TemAlerting);
                        if (tantou.Tem > value)
                        {
                            msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                            if (tantou.TantouType == "SH10" && tantou.Hum != null)
                            {
                                msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t";
                            }
                            msg += "\n";
                        }
                    }
                    if (_1W340.Properties.Settings.Default.Emaildelaying != "" && _1W340.Properties.Settings.Default.Emaildelaying != null)
                    {
                        double value1 = Convert.ToDouble(_1W340.Properties.Settings.Default.Emaildelaying);
                        if (tantou.Tem < value1)
                        {

                            msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                            if (tantou.TantouType == "SH10" && tantou.Hum != null)
                            {
                                msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t";
                            }
                            msg += "\n";
                        }
                    }
                    // All-probe humidity bounds HumiLower and HumiUpper; a reading exactly on a
                    // bound adds nothing.
                    if (tantou.Hum != null)
                    {
                        if (_1W340.Properties.Settings.Default.HumiLower != "" && _1W340.Properties.Settings.Default.HumiLower != null)
                        {
                            double value2 = Convert.ToDouble(_1W340.Properties.Settings.Default.HumiLower);
                            if (tantou.Hum < value2)
                            {

                                msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                                if (tantou.TantouType == "SH10" && tantou.Hum != null)
                                {
                                    msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t";
                                }
                                msg += "\n";
                            }
                        }
                        if (_1W340.Properties.Settings.Default.HumiUpper != "" && _1W340.Properties.Settings.Default.HumiUpper != null)
                        {
                            double value3 = Convert.ToDouble(_1W340.Properties.Settings.Default.HumiUpper);
                            if (tantou.Hum > value3)
                            {
                                msg = msg + "ID:" + tantou.TantouId + "\tProbeName:" + tantou.Tantouname + "\tTemp:" + temp + "\tMaxTemp:" + maxtem + "\tMinTemp:" + mintem + "\t" + avgtem + "\t";
                                if (tantou.TantouType == "SH10" && tantou.Hum != null)
                                {
                                    msg += "Hum:" + tantou.Hum.Value.ToString("F2") + "\tMaxHum:" + tantou.Maxhum.ToString("F2") + "\tMinHum:" + tantou.Minhum.ToString("F2") + "\tAvgHum:" + tantou.Avghum.ToString("F2") + "\t";
                                }
                                msg += "\n";
                            }
                        }
                    }
                }
            }

            return msg;
        }
        /// <summary>        
        /// 警报函数
        /// </summary>
        public void Alarm(DeviceModel device)
        {

            // checkset gates everything below, including stopping the sound. When it refuses, the
            // sound state stays as it was.
            if (!checkset())
            {
                return;
            }
            // A msg equal to the bare header means that no probe of this device broke a limit.
            string msg = sendmsg(device);

            if (_1W340.Properties.Settings.Default.EmailFunction)//邮件报警
            {
                if (msg != "Send alarm" + "\n" + "Device:" + device.Ip + "\n")
                {
                    // AlertCheckeEmail must accept the mail settings before the message is sent.
                    // If it refuses, nothing is sent or logged.
                    if (emailForm.AlertCheckeEmail())
                    {
                        emailForm.SendbaojinMail(msg);
                        tbxmessage.AppendText(device.Ip + ": Equipment alarm has been sent e-mail!\n");

                    }

                }
            }
            if (_1W340.Properties.Settings.Default.SoundFunction)//声音报警
            {
                // The sound plays while any limit is exceeded and is stopped on the first poll
                // where no device has a probe past its limits, so the alarm lasts as long as the
                // condition.
                if (msg != "Send alarm" + "\n" + "Device:" + device.Ip + "\n")
                {
                    // The URL is set again on every alarming poll before play is called.
                    axWindowsMediaPlayer1.URL = _1W340.Properties.Settings.Default.SoundPath;//音乐路径
                    axWindowsMediaPlayer1.Ctlcontrols.play();
                    isplay = true;
                    tbxmessage.AppendText(device.Ip + ": Device sounds an alarm" + "\n");
                }
                else if (ArryModel.devicelist.TrueForAll(d => sendmsg(d) == "Send alarm" + "\n" + "Device:" + d.Ip + "\n"))
                {
                    isplay = false;
                    axWindowsMediaPlayer1.Ctlcontrols.stop();
                }
            }
            else
            {
                // With the sound alarm turned off in Settings, the next poll of any device stops
                // whatever is playing.
                isplay = false;
                axWindowsMediaPlayer1.Ctlcontrols.stop();//停止播放     
            }
        }

        /// <summary>
        /// Writes a device's real-time table into the rich text box. A header in the chosen
        /// language comes first, then one line per probe, built from strs, which NewBindShi fills
        /// with ten fields per probe.
        /// </summary>
        public void newRtext(RichTextBox richtextbox, string[] strs, int shcount)
        {
            string timeq = "";
            if (_1W340.Properties.Settings.Default.Language)
            {
                timeq = "NO  Probe  Temp  MaxTemp  AvgTemp  MinTemp  Hum  MaxHum  AvgHum  MinHum\n";
            }
            else
            {
                timeq = "编号  探头  温度 最大温度 平均温度 最小温度 湿度 最大湿度 平均湿度 最小湿度\n";
            }

            int o = 0;
            int k = 0;
            string newstr = null;

            // The outer loop runs once per probe (strs.Length / 10). The inner loop keeps o
            // between passes, so each pass continues where the previous one stopped.
            for (int ii = 0; ii < strs.Length / 10; ii++)
            {
                for (; o < strs.Length; o++)
                {
                    // After ten fields k is 10. The row then ends with a line break and the loop
                    // exits without using strs[o], which becomes the first field of the next row.
                    if (k > 9)
                    {
                        k = 0;
                        newstr += "\r\n";
                        break;
                    }

                    // The tenth field has nothing after it; every other field is followed by five
                    // spaces.
                    if (k == 9)
                    {
                        newstr += strs[o];
                    }
                    else
                    {
                        newstr = newstr + strs[o] + "     ";
                    }

                    k++;
                }
            }
            // The text colour flips between blue and red on every refresh, so a changing colour
            // shows that new readings keep arriving.
            if (richtextbox.ForeColor == Color.Blue)
            {
                richtextbox.ForeColor = Color.Red;
            }
            else
            {
                richtextbox.ForeColor = Color.Blue;
            }
            timeq += newstr;
            richtextbox.Text = timeq;
            strs = null;
        }

        /// <summary>
        /// Appends msg as given; callers supply their own line break.
        /// </summary>
        public void setmsg(string msg)
        {
            this.tbxmessage.AppendText(msg);
        }


        /// <summary>
        /// Replaces the whole message box text with a single timestamped line "time:ip:msg", unlike
        /// setmsg, which appends. bintem uses it for connection failures and exceptions, so only
        /// the latest one stays visible.
        /// </summary>
        public void setvalue(string ip, string msg)
        {
            string time = DateTime.Now.ToString();
            string str = time + ":" + ip + ":" + msg + "\n";
            this.tbxmessage.Text = str;

        }
        /// <summary>
        /// 改变实时温度
        /// </summary>
        /// <param name="tichtextbox"></param>
        /// <param name="o"></param>
        public void changrichtext(RichTextBox tichtextbox, Object[] o)
        {
            // Used by BindShi. Each probe gives three fields (number, name, temperature), laid out
            // in tab-separated columns. Rows are split and the colour flipped as in newRtext.
            string timeq = "NO\t\tprobe\tTem\t\t\n";
            int o1 = 0;
            int k1 = 0;
            string newstr = null;
            for (int ii = 0; ii < o.Length / 3; ii++)
            {
                int roww = 0;
                for (; o1 < o.Length; o1++)
                {
                    if (k1 > 2)
                    {

                        newstr += "\n";
                        k1 = 0;
                        break;
                    }
                    if (k1 == 2)
                    {
                        newstr = newstr + o[o1].ToString() + "\t";
                    }
                    else
                    {
                        newstr = newstr + o[o1].ToString() + "\t\t";
                    }

                    roww++;
                    k1++;
                }

            }
            if (tichtextbox.ForeColor == Color.Blue)
            {
                tichtextbox.ForeColor = Color.Red;
            }
            else
            {
                tichtextbox.ForeColor = Color.Blue;
            }
            timeq += newstr;
            tichtextbox.Text = timeq;

        }
        /// <summary>
        /// Fills the relay panel of a device's real-time form; chanltxt runs it on the UI thread.
        /// The string arguments are not read; the values come from device and tantou.
        /// </summary>
        public void changlbltext(RadioButton radio0, RadioButton radio1, Label lbl1, Label lblkongzhi, Label lblbaoji, Label lblchizhi, string lbltext1, string lbltext2, DeviceModel device, TantouModel tantou)
        {
            // Each of the four value labels flips between red and gray on every refresh, as a
            // visible sign of new data, before its text is set.
            if (lblbaoji.ForeColor == Color.Red)
            {
                lblbaoji.ForeColor = Color.Gray;
            }
            else
            {
                lblbaoji.ForeColor = Color.Red;
            }
            if (lblchizhi.ForeColor == Color.Red)
            {
                lblchizhi.ForeColor = Color.Gray;
            }
            else
            {
                lblchizhi.ForeColor = Color.Red;
            }
            if (lblkongzhi.ForeColor == Color.Red)
            {
                lblkongzhi.ForeColor = Color.Gray;
            }
            else
            {
                lblkongzhi.ForeColor = Color.Red;

            }
            if (lbl1.ForeColor == Color.Red)
            {
                lbl1.ForeColor = Color.Gray;
            }
            else
            {
                lbl1.ForeColor = Color.Red;

            }
            if (lblbaoji != null)
            {
                // paojintem and chizhetem come from the relay-limit XML; "Empty" is shown when a
                // probe has none.
                if (tantou.paojintem != null)
                {
                    lblbaoji.Text = tantou.paojintem.Value.ToString();
                }
                else
                {
                    lblbaoji.Text = "Empty";
                }
            }
            if (lblchizhi != null)
            {
                if (tantou.chizhetem != null)
                {
                    lblchizhi.Text = tantou.chizhetem.Value.ToString();
                }
                else
                {
                    lblchizhi.Text = "Empty";
                }
            }
            if (lblkongzhi != null)
            {
                // The relay label shows the probe name that getRelayInfo was handling when it
                // asked for this refresh.
                lblkongzhi.Text = tantou.Tantouname;
            }
            if (label1 != null)
            {
                // Shows the input status as a number.
                lbl1.Text = device.InPutStatus.ToString();
            }
            device.Ismsg = true;
            // The radios mirror the relay state the device reported: 1 checks Open, 0 checks
            // Close, and any other value leaves both radios as they are.
            if (device.InRelayStatus == 1)
            {
                radio1.Checked = true;
                radio0.Checked = false;
            }
            if (device.InRelayStatus == 0)
            {
                radio0.Checked = true;
                radio1.Checked = false;
            }
            lbl1.Focus();



        }

        /// <summary>
        /// 改变日志值
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="o"></param>
        public void chang(DeviceModel device, DataGridView gv, Object[] o, Object[] oo)
        {

            // Runs on the UI thread, since BindLog marshals to it. A grid with only the NO and
            // time columns belongs to a device without probes, so no row is written.
            if (gv.Columns[0].HeaderText == "NO" && gv.Columns[1].HeaderText == "time" && gv.Columns.Count == 2)
            {
                return;
            }
            try
            {
                // FileCount numbers the rows written to the text file and goes up on every call,
                // even when the grid stops taking rows; oo carries it in column 0.
                device.FileCount += 1;
                oo[0] = device.FileCount;
                // A MaxLogNum of 0 means the grid has no row limit.
                if (_1W340.Properties.Settings.Default.MaxLogNum == 0)
                {
                    device.Logid += 1;
                    this.logId = device.Logid;
                    o[0] = logId;
                    int n = gv.Rows.Add(o);

                    gv.Rows[n].Selected = true;
                    gv.FirstDisplayedScrollingRowIndex = gv.Rows.Count - 1;
                }
                else
                {
                    // The limit is reached when the next row number would pass MaxLogNum. With
                    // MaxLogNum 100 and Logid 100, the test 100 < 101 holds.
                    if (_1W340.Properties.Settings.Default.MaxLogNum < device.Logid + 1)
                    {
                        // With LogIsClear false, the grid keeps its rows and every poll only posts
                        // a notice. With LogIsClear true, the grid is emptied and numbering
                        // restarts at 1.
                        if (!_1W340.Properties.Settings.Default.LogIsClear)
                        {
                            string msg = "";
                            if (device.DeviceName == null)
                            {
                                msg = device.Ip + "Reached the maximum number of log records log data will no longer" + "\n";
                            }
                            else
                            {
                                msg = device.DeviceName + "(" + device.Ip + ")Reached the maximum number of log records log data will no longer" + "\n";
                            }
                            tbxmessage.AppendText(msg);

                        }
                        else
                        {
                            device.Logid = 0;
                            gv.Rows.Clear();
                            device.Logid += 1;
                            this.logId = device.Logid;
                            o[0] = logId;
                            int n = gv.Rows.Add(o);
                            gv.Rows[n].Selected = true;
                            gv.FirstDisplayedScrollingRowIndex = gv.Rows.Count - 1;
                        }
                    }
                    else
                    {
                        device.Logid += 1;
                        this.logId = device.Logid;
                        o[0] = logId;
                        int n = gv.Rows.Add(o);
                        gv.Rows[n].Selected = true;
                        gv.FirstDisplayedScrollingRowIndex = gv.Rows.Count - 1;
                    }
                }
                // File output runs after the grid step, whichever branch was taken, so the file
                // keeps growing when the grid is full.
                if (Properties.Settings.Default.WriteDataText)
                {
                    CSVDemo.WriteTxt(device, oo, gv, this);
                }

            }
            catch (Exception ex)
            {
                // An error from the grid or the file write is shown in the message box and does
                // not stop polling.
                setvalue(device.Ip, ex.Message);
            }
        }
        /// <summary>
        /// Lays a flat array into a statistics grid, four values per row, and alternates the font
        /// on each call.
        /// </summary>
        public void Changtongji(DataGridView gv, Object[] o)
        {
            // Font.Equals compares family, size and style, so the grid font alternates between 14
            // and 18 point on successive calls.
            Font defaultFont = new Font("Tahoma", 14);
            if (gv.DefaultCellStyle.Font.Equals(defaultFont))
            {
                gv.DefaultCellStyle.Font = new Font("Tahoma", 18);
            }
            else
            {
                gv.DefaultCellStyle.Font = defaultFont;
            }
            int o1 = 0;
            int k1 = 0;
            Object[] newst = null;
            // Groups the flat array into rows of four (name, max, avg, min, as BindShi fills it).
            // Each row is added, then selected and scrolled into view.
            for (int ii = 0; ii < (o.Length / 4); ii++)
            {
                int roww = 0;
                newst = new object[4];
                for (; o1 < o.Length; o1++)
                {
                    if (k1 >= 4)
                    {
                        k1 = 0;
                        break;
                    }
                    newst[roww] = o[o1];
                    roww++;
                    k1++;
                }
                // A row that the grid rejects is skipped without notice.
                try
                {
                    int n = gv.Rows.Add(newst);
                    gv.Rows[n].Selected = true;
                    gv.FirstDisplayedScrollingRowIndex = gv.Rows.Count - 1;
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 改变实时温度
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="o"></param>
        public void changshi(DataGridView gv, Object[] o)
        {
            Font defaultFont = new Font("Tahoma", 14);
            if (gv.DefaultCellStyle.Font.Equals(defaultFont))
            {
                gv.DefaultCellStyle.Font = new Font("Tahoma", 18);
            }
            else
            {
                gv.DefaultCellStyle.Font = defaultFont;
            }
            try
            {

                // A grid with only the NO and time columns gets no rows; any error while adding
                // rows is swallowed.
                if (gv.Columns[0].HeaderText == "NO" && gv.Columns[1].HeaderText == "time" && gv.Columns.Count == 2)
                {
                    return;
                }
                int o1 = 0;
                int k1 = 0;

                Object[] newst = null;
                // Same grouping by four as Changtongji, but without selecting or scrolling.
                for (int ii = 0; ii < (o.Length / 4); ii++)
                {
                    int roww = 0;
                    newst = new object[4];
                    for (; o1 < o.Length; o1++)
                    {
                        if (k1 >= 4)
                        {
                            k1 = 0;
                            break;
                        }
                        newst[roww] = o[o1];
                        roww++;
                        k1++;
                    }
                    gv.Rows.Add(newst);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only gv2 is cleared; BindShi passes null for gv1.
        /// </summary>
        public void clearchang(DataGridView gv1, DataGridView gv2)
        {
            gv2.Rows.Clear();
        }
        #endregion

        #region 按钮定义
        #region 菜单设置       
        /// <summary>
        /// 尝试搜索
        /// </summary>
        private void 尝试搜索ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            bool isshow = false;
            // An open search window is reused: it moves to the top-left corner and is shown if
            // hidden, instead of a second one being opened.
            foreach (Form f in MdiChildren)
            {
               
                if (f.Name == "SelectDevice")
                {
                    if (!f.Visible)
                    {
                        f.Location = new Point(0, 0);
                        f.Visible = true;
                    }
                    f.Select();
                    isshow = true;
                    break;
                }
            }
            if (!isshow)
            {
                SelectDevice select = new SelectDevice();
                select.MdiParent = this;
                select.mainForm = this;
                select.Show();
            }
        }
        /// <summary>
        /// 加载列表
        /// </summary>
        private void timerload_Tick(object sender, EventArgs e)
        {
            // Disabled first, so the view setup runs only once.
            timerload.Enabled = false;
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                try
                {


                    // The MAC is looked up only when missing; LoadXML and LoadXMLForAlert also
                    // match XML entries by MAC.
                    if (device.MAC == null || device.MAC == "")
                    {
                        string mac = DBHerpal.GetRemoteMac(device.Ip);
                        device.MAC = mac;
                    }
                    // Each device gets a log form, a real-time view and a curve form. Their menu
                    // items and form Names are the IP, which the bind methods match on.
                    LoadLog(device);
                    // In IsOneForm mode all devices share one grid (realTimeDataForm). Otherwise each device
                    // gets its own real-time form.
                    if (_1W340.Properties.Settings.Default.IsOneForm)
                    {
                        LoadRealTempForm(device);
                    }
                    else
                    {
                        NewLoadShi(device);
                    }
                    Loadcur(device);
                }
                catch (Exception)
                {
                    if (!_1W340.Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("非常抱歉！系统加载窗体时出现意外的错误!");
                    }
                    else
                    {
                        MessageBox.Show("Sorry! System when loading the form unexpected error!");
                    }


                }
            }
            // The XML files are read after the views exist, so form titles built above use the
            // names known before this point. changnode and changnodealert are then called with
            // each file path.
            try
            {
                LoadXML();
                XMLOperating.changnode(xmlurl);
                LoadXMLForAlert();
                XMLOperating.changnodealert(xmlurlalarm);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            // Polling starts only here, after every view exists, because the bind methods look the
            // views up by IP.
            this.RealTempTimer.Enabled = true;
            this.btnStop.Enabled = true;
            this.tbxmessage.AppendText("run device...\n");
        }

        /// <summary>
        /// Formats one reading of every probe into the device's real-time text and updates the
        /// probes' running max, min and average on the way. It runs on the poll thread and posts
        /// only the final text to the UI thread.
        /// </summary>
        public void NewBindShi(DeviceModel device)
        {
            if (device.Tantoulist == null)
            {
                return;
            }
            GroupBox g = null;
            RichTextBox tchitex = null;
            Form f1 = null;
            // Finds the real-time form built by NewLoadShi. Its group box gbshi holds the rich
            // text box as its first control.
            foreach (Form f in LogForm.shilist)
            {

                if (f.Name == device.Ip)
                {
                    f1 = f;
                    g = (GroupBox)f.Controls.Find("gbshi", false)[0];
                    tchitex = (RichTextBox)g.Controls[0];
                    break;
                }
            }
            int o = 0, i = 1;
            string[] strs = null;
            double min = 0;
            double max = 0;
            // Ten fields per probe: row number, name, temperature, max, avg, min, humidity, max,
            // avg, min. newRtext splits rows by that count, so every branch below must write
            // exactly ten.
            strs = new string[device.Tantoulist.Count * 10];
            foreach (TantouModel x in device.Tantoulist)
            {
                strs[o] = i.ToString(); o++;
                // Valid temperature range per probe type. For example, a DS18B20 reading of 119.5
                // is outside -49.4..119.4 and shows as error.
                if (x.TantouType == "Max6675")
                {
                    min = 0.4;
                    max = 1023.4;
                }
                else if (x.TantouType == "DS18B20")
                {
                    min = -49.4;
                    max = 119.4;
                }
                else if (x.TantouType == "FM75")
                {
                    min = -39.4;
                    max = 119.4;
                }
                else if (x.TantouType == "SH10")
                {
                    min = -39.4;
                    max = 122.4;
                }

                // The first valid reading seeds max, min and average with the reading itself and
                // sets Avgcount to 1. An invalid first reading leaves Isload false, so seeding
                // waits for a valid one.
                if (!x.Isload)
                {
                    if ((x.Tem >= min && x.Tem <= max))
                    {
                        if (x.ProbeUserName == null)
                        {
                            strs[o] = x.Tantouname; o++;
                        }
                        else
                        {
                            strs[o] = x.ProbeUserName; o++;
                        }
                        if (_1W340.Properties.Settings.Default.Units == false)
                        {
                            // All four temperature fields show the same value on the first valid
                            // reading, since max, min and average equal it.
                            x.Maxtem = x.Mintem = x.Avgtem = x.Tem;
                            strs[o] = (32 + x.Tem * canshu).ToString("F2") + "F"; o++;
                            strs[o] = (32 + x.Tem * canshu).ToString("F2") + "F"; o++;
                            strs[o] = (32 + x.Tem * canshu).ToString("F2") + "F"; o++;
                            strs[o] = (32 + x.Tem * canshu).ToString("F2") + "F"; o++;
                        }
                        else
                        {
                            x.Maxtem = x.Mintem = x.Avgtem = x.Tem;
                            strs[o] = x.Tem.ToString("F2") + "C"; o++;
                            strs[o] = x.Tem.ToString("F2") + "C"; o++;
                            strs[o] = x.Tem.ToString("F2") + "C"; o++;
                            strs[o] = x.Tem.ToString("F2") + "C"; o++;
                        }
                        x.Isload = true;
                        x.Avgcount = 1;
                    }
                    else
                    {
                        if (x.ProbeUserName == null)
                        {
                            strs[o] = x.Tantouname; o++;
                        }
                        else
                        {
                            strs[o] = x.ProbeUserName; o++;
                        }
                        strs[o] = "error "; o++;
                        strs[o] = "error "; o++;
                        strs[o] = "error "; o++;
                        strs[o] = "error "; o++;

                    }
                    if (x.TantouType == "SH10")
                    {
                        // Humidity is accepted from 1 up to but not including 100; the first
                        // accepted value seeds its max, min and average.
                        if (x.Hum >= 1 && x.Hum < 100 && x.Hum != null)
                        {
                            x.Maxhum = x.Minhum = x.Avghum = x.Hum.Value;
                            strs[o] = x.Hum.Value.ToString("F2"); o++;
                            strs[o] = x.Maxhum.ToString("F2"); o++;
                            strs[o] = x.Avghum.ToString("F2"); o++;
                            strs[o] = x.Minhum.ToString("F2"); o++;

                        }
                        else
                        {
                            strs[o] = "error "; o++;
                            strs[o] = "error "; o++;
                            strs[o] = "error "; o++;
                            strs[o] = "error "; o++;

                        }
                    }
                    else
                    {
                        // Probes of other types fill the four humidity fields with blanks, keeping
                        // ten fields per probe.
                        strs[o] = "    "; o++;
                        strs[o] = "    "; o++;
                        strs[o] = "    "; o++;
                        strs[o] = "    "; o++;
                    }
                    i++;
                }
                else
                {
                    // Later valid readings update a running mean: the count is raised first, then
                    // avg += (tem - avg) / count. With avg 20.0, the count raised to 2 and tem
                    // 24.0, the new avg is 22.0.
                    if ((x.Tem >= min && x.Tem <= max))
                    {


                        try
                        {
                            x.Avgcount += 1;
                        }
                        catch (Exception ex)
                        {
                            x.Avgcount = 2;
                            MessageBox.Show(ex.Message);

                        }
                        if (_1W340.Properties.Settings.Default.Units == false)
                        {
                            // Max and min are kept in Celsius; only the displayed text is
                            // converted.
                            x.Maxtem = x.Maxtem < x.Tem ? x.Tem : x.Maxtem;
                            x.Mintem = x.Mintem > x.Tem ? x.Tem : x.Mintem;
                            x.Avgtem = ((x.Tem - x.Avgtem) / x.Avgcount) + x.Avgtem;
                            strs[o] = x.ProbeUserName == null ? x.Tantouname : x.ProbeUserName;
                            o++;
                            strs[o] = (32 + x.Tem * canshu).ToString("F2") + "F";
                            o++;
                            strs[o] = (32 + x.Maxtem * canshu).ToString("F2") + "F";
                            o++;
                            strs[o] = (32 + x.Avgtem * canshu).ToString("F2") + "F";
                            o++;
                            strs[o] = (32 + x.Mintem * canshu).ToString("F2") + "F";
                            o++;
                        }
                        else
                        {
                            x.Maxtem = x.Maxtem < x.Tem ? x.Tem : x.Maxtem;
                            x.Mintem = x.Mintem > x.Tem ? x.Tem : x.Mintem;
                            x.Avgtem = ((x.Tem - x.Avgtem) / x.Avgcount) + x.Avgtem;
                            if (x.ProbeUserName == null)
                            {
                                strs[o] = x.Tantouname; o++;
                            }
                            else
                            {
                                strs[o] = x.ProbeUserName; o++;
                            }
                            strs[o] = x.Tem.ToString("F2") + "C";
                            o++;
                            strs[o] = x.Maxtem.ToString("F2") + "C";
                            o++;
                            strs[o] = x.Avgtem.ToString("F2") + "C";
                            o++;
                            strs[o] = x.Mintem.ToString("F2") + "C";
                            o++;
                        }
                    }
                    else
                    {
                        if (x.ProbeUserName == null)
                        {
                            strs[o] = x.Tantouname; o++;
                        }
                        else
                        {
                            strs[o] = x.ProbeUserName; o++;
                        }
                        strs[o] = "error "; o++;
                        strs[o] = "error "; o++;
                        strs[o] = "error "; o++;
                        strs[o] = "error "; o++;
                    }


                    if (x.TantouType == "SH10")
                    {
                        if (x.Hum >= 1 && x.Hum < 100 && x.Hum != null)
                        {
                            x.Maxhum = x.Maxhum < x.Hum.Value ? x.Hum.Value : x.Maxhum;
                            x.Minhum = x.Minhum > x.Hum.Value ? x.Hum.Value : x.Minhum;
                            // The humidity average divides by the same Avgcount that the
                            // temperature branch raised on this pass.
                            x.Avghum = ((x.Hum.Value - x.Avghum) / x.Avgcount) + x.Avghum;
                            strs[o] = x.Hum.Value.ToString("F2"); o++;
                            strs[o] = x.Maxhum.ToString("F2"); o++;
                            strs[o] = x.Avghum.ToString("F2"); o++;
                            strs[o] = x.Minhum.ToString("F2"); o++;

                        }
                        else
                        {
                            strs[o] = "error "; o++;
                            strs[o] = "error "; o++;
                            strs[o] = "error "; o++;
                            strs[o] = "error "; o++;

                        }
                    }
                    else
                    {
                        strs[o] = "    "; o++;
                        strs[o] = "    "; o++;
                        strs[o] = "    "; o++;
                        strs[o] = "    "; o++;

                    }
                    i++;
                }
            }
            // Device-wide max and min across all probes, which Bindcur uses for the chart axis. A
            // stored value of exactly 0 counts as unset and is replaced by the probe's value.
            foreach (TantouModel x in device.Tantoulist)
            {
                if (device.Maxtem == 0)
                {
                    device.Maxtem = x.Maxtem;
                }
                if (device.Mintem == 0)
                {
                    device.Mintem = x.Mintem;
                }
                if (device.Maxtem < x.Maxtem)
                {
                    device.Maxtem = x.Maxtem;
                }
                if (device.Mintem > x.Mintem)
                {
                    device.Mintem = x.Mintem;
                }
            }
            // Forms are created with Tag 0, and only such forms are updated. The text is posted
            // with BeginInvoke because this code runs on the poll thread.
            if (Convert.ToInt32(f1.Tag) == 0)
            {
                if (tchitex != null)
                {
                    if (device.Tantoulist.Count != 0)
                    {
                        newchangRtext NEW = new newchangRtext(newRtext);
                        this.BeginInvoke(NEW, new Object[] { tchitex, strs, device.Sht10Count });

                    }
                }
            }
        }
        /// <summary>
        /// 绑定实时温度--新版本
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public void NewLoadShi(DeviceModel device)
        {
            // Builds the device's real-time child form but does not show it; shi_onclick shows it
            // from the menu item added below.
            Form form = new Form();
            form.Name = device.Ip;
            if (device.DeviceName == null)
            {
                form.Text = device.Ip + " Real-time";
            }
            else
            {
                form.Text = device.DeviceName + "(" + device.Ip + ") Real-time";
            }
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.Fixed3D;
            form.Width = 753;
            // Devices with SH10 probes get a slightly wider form, group box and text box to hold
            // the humidity columns.
            if (device.Sht10Count > 0)
            {
                form.Width = 763;
            }
            try
            {
                form.Icon = new Icon(Application.StartupPath + "/rding.ico");
            }
            catch (Exception)
            {


            }
            GroupBox gb = new GroupBox();
            gb.Name = "gbshi";
            gb.Location = new Point(2, 2);
            gb.Size = new Size(740, 350);
            if (device.Sht10Count > 0)
            {
                gb.Size = new Size(750, 350);
            }
            gb.Text = "Real-time Data";

            Panel pl = new Panel();
            pl.Name = "pl";
            pl.Size = new Size(740, 120);
            pl.Location = new Point(2, gb.Height + 2);
            pl.BorderStyle = BorderStyle.FixedSingle;
            // The relay section exists only for device types B and D. chanltxt finds these
            // controls by Name (pl, gbstate, gbkongzhi, colse, open, RelayValues, cbokongzhi,
            // lblbaojinvalue, lblchizhivalue), so those names must stay in step with it.
            if (device.Type == "B" || device.Type == "D")
            {
                Label label1 = new Label();
                label1.Name = "Relay";
                label1.Text = "INPUT_Status:";
                label1.Font = new Font("Arial Black", 10.0f);
                label1.Location = new Point(140, 20);
                label1.AutoSize = true;
                Label label1Value = new Label();
                label1Value.Name = "RelayValues";
                label1Value.Text = "Data Load...";
                label1Value.Font = new Font("Arial Black", 10.0f);
                label1Value.Location = new Point(170 + label1.Width, 20);
                label1Value.AutoSize = true;
                label1Value.ForeColor = Color.Red;
                #region 开关
               
                RadioButton rtbn_colse = new RadioButton();
                rtbn_colse.Text = "Colse";
                rtbn_colse.Name = "colse";
                // Both radios carry the device IP in Tag; their click handlers look the device up
                // with it.
                rtbn_colse.Tag = device.Ip;
                rtbn_colse.Font = new Font("Arial Black", 10.0f);
                rtbn_colse.Location = new Point(20, 20);
                rtbn_colse.Checked = true;
                // The Close and Open radios send relay commands through btncolse_onclick and
                // btnopen_onclick.
                rtbn_colse.Click += new EventHandler(btncolse_onclick);

                RadioButton rtbn_open = new RadioButton();
                rtbn_open.Text = "Open";
                rtbn_open.Name = "open";               
                rtbn_open.Tag = device.Ip;
                rtbn_open.Font = new Font("Arial Black", 10.0f);
                rtbn_open.Location = new Point(20 + rtbn_colse.Width, 20);
                rtbn_open.Click += new EventHandler(btnopen_onclick);
                #endregion


                Label lbltem = new Label();
                lbltem.Name = "konzhi";
                lbltem.Text = "Control Relay Is:";
                lbltem.Font = new Font("Arial Black", 10.0f);
                lbltem.AutoSize = true;
                lbltem.Location = new Point(140, 70 + 30);
                #region Lbl
                Label label = new Label();
                label.Name = "cbokongzhi";
                label.AutoSize = true;
                label.Location = new Point(140 + lbltem.Width + 33, 70 + 30);
                label.Tag = device;
                #endregion
                Label lblbj = new Label();
                lblbj.Name = "lblbaojin";
                lblbj.Text = "Temperature Alarm:";
                lblbj.AutoSize = true;
                lblbj.Font = new Font("Arial Black", 10.0f);
                lblbj.Location = new Point(140, 100 + 30 + 2);
                Label lblbjvalue = new Label();
                lblbjvalue.Name = "lblbaojinvalue";
                lblbjvalue.Text = "Data Load...";
                lblbjvalue.ForeColor = Color.Red;
                lblbjvalue.AutoSize = true;
                lblbjvalue.Font = new Font("Arial Black", 10.0f);
                lblbjvalue.Location = new Point(140 + lblbj.Width + 100, 100 + 30 + 2);

                Label lblchizhi = new Label();
                lblchizhi.Name = "lblchizhi";
                lblchizhi.AutoSize = true;
                lblchizhi.Text = "Hysteresis Temperature:";
                lblchizhi.Font = new Font("Arial Black", 10.0f);
                lblchizhi.Location = new Point(140, 100 + 30 + lblbj.Height + 2);
                Label lblchizhivalue = new Label();
                lblchizhivalue.Name = "lblchizhivalue";
                lblchizhivalue.Text = "Data Load...";
                lblchizhivalue.AutoSize = true;
                lblchizhivalue.ForeColor = Color.Red;
                lblchizhivalue.Font = new Font("Arial Black", 10.0f);
                lblchizhivalue.Location = new Point(140 + lblchizhi.Width + 100, 100 + 30 + lblbj.Height + 2);
                GroupBox gbstate = new GroupBox();
                gbstate.Name = "gbstate";
                gbstate.Text = "Relay/Input State";
                gbstate.Size = new Size(370, 100);
                gbstate.Location = new Point(2, 8);
               
                GroupBox gbkongzhi = new GroupBox();
                gbkongzhi.Name = "gbkongzhi";
                gbkongzhi.Text = "Relay Control";
                gbkongzhi.Size = new Size(350, 100);
                gbkongzhi.Location = new Point(gbstate.Width + 15, 8);
                // The positions set above are overwritten here with positions inside the two group
                // boxes.
                if (device.Type == "B" || device.Type == "D")
                {
                    label1.Location = new Point(15, rtbn_colse.Height + 35);
                    label1Value.Location = new Point(40 + label1.Width, rtbn_colse.Height + 35);
                    // The radios start out matching the relay state the device reported last.
                    if (device.InRelayStatus == 0)
                    {
                        rtbn_colse.Checked = true;
                    }
                    if (device.InRelayStatus == 1)
                    {
                        rtbn_open.Checked = true;
                    }
                   
                    lblchizhi.Focus();
                    gbstate.Controls.Add(rtbn_colse);
                    gbstate.Controls.Add(rtbn_open);
                   
                    gbstate.Controls.Add(label1);
                    gbstate.Controls.Add(label1Value);
                    lbltem.Location = new Point(5, 20);
                    label.Location = new Point(40 + lbltem.Width, 20);
                    lblbj.Location = new Point(5, 20 + lbltem.Height);
                    lblbjvalue.Location = new Point(60 + lblbj.Width, 20 + lbltem.Height);
                    lblchizhi.Location = new Point(5, 20 + lbltem.Height + lblbj.Height);
                    lblchizhivalue.Location = new Point(100 + lblchizhi.Width, 20 + lbltem.Height + lblbj.Height);

                    gbkongzhi.Controls.Add(lbltem);
                    gbkongzhi.Controls.Add(label);
                    gbkongzhi.Controls.Add(lblbj);
                    gbkongzhi.Controls.Add(lblbjvalue);
                    gbkongzhi.Controls.Add(lblchizhi);
                    gbkongzhi.Controls.Add(lblchizhivalue);
                    pl.Controls.Add(gbstate);
                    pl.Controls.Add(gbkongzhi);
                    form.Controls.Add(pl);
                    // Form height is 350 for the text group, 120 for the relay panel and 35 for
                    // the frame.
                    form.Height = 350 + 120 + 35;
                }
             
            }
            else
            {
                form.Height = gb.Height + 50;
            }
            RichTextBox tchi = new RichTextBox();
            tchi.Font = new Font("Tahoma", 14);
            tchi.Name = "tich";
            tchi.ForeColor = Color.Blue;
            tchi.Size = new Size(730, 333);
            if (device.Sht10Count > 0)
            {
                tchi.Size = new Size(740, 333);
            }
            tchi.Location = new Point(5, 15);
            tchi.Enabled = true;
            tchi.ReadOnly = true;
            tchi.Text = "Data Load....";

            // The menu item Name is the IP. shi_onclick matches it against form Names, and
            // UpdateToolStrip and DeleteDevice find the item by that key.
            ToolStripItem tsmitem = tsmshi.DropDownItems.Add(device.Ip, null, new EventHandler(shi_onclick));
            tsmitem.Name = device.Ip;
            if (device.DeviceName == null)
            {
                tsmitem.Text = device.Ip;
            }
            else
            {
                tsmitem.Text = device.DeviceName + "(" + device.Ip + ")";
            }
            if (device.Sht10Count == 0)
            {
                gb.Controls.Add(tchi);
            }
            else
            {
                gb.Controls.Add(tchi);
            }
            form.Controls.Add(gb);
            // Closing only hides the form (see realTemp_FormClosing), so its entry in shilist
            // stays usable and the menu can show it again.
            form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(realTemp_FormClosing);
            form.MdiParent = this;
            // Tag 0 is the value that NewBindShi and the other bind methods check before updating
            // a form.
            form.Tag = 0;
            LogForm.shilist.Add(form);
        }
        /// <summary>
        /// 绑定日志
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public void LoadLog(DeviceModel device)
        {
            // Builds the device's hidden log form around a grid named gv; BindLog finds it by the
            // IP Name, and chang adds its rows.
            Form form = new Form();
            form.Name = device.Ip;
            if (device.DeviceName == null)
            {
                form.Text = device.Ip + " Log";
            }
            else
            {
                form.Text = device.DeviceName + "(" + device.Ip + ") Log";
            }
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.Fixed3D;
            try
            {
                form.Icon = new Icon(Application.StartupPath + "/rding.ico");
            }
            catch (Exception)
            {


            }
            DataGridView gv = new DataGridView();
            gv.Name = "gv";
            gv.Dock = DockStyle.Fill;
            // Columns 0 and 1 are NO and time, and probe columns follow in Tantoulist order.
            // BindLog relies on that order when it fills values by position.
            gv.Columns.Add("NO", "NO");
            gv.Columns.Add("time", "time");
            gv.Columns[0].Width = 49;
            gv.Columns[1].Width = 140;
            #region MyRegion

            gv.BackgroundColor = Color.White;
            gv.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            gv.MultiSelect = false;

            #endregion
            if (device.Tantoulist != null)
            {
                int index;
                foreach (TantouModel t in device.Tantoulist)
                {
                    index = 0;
                    // Without SH10 probes, each probe has one column named by its ID. With any
                    // SH10 probe, every probe gets two columns, ID-Temp and ID-Hum, matching
                    // BindLog, which then adds a humidity value for every probe. UpdateFormText
                    // finds columns by these names.
                    if (device.Sht10Count == 0)
                    {
                        if (t.ProbeUserName == null)
                        {
                            index = gv.Columns.Add(t.TantouId, t.Tantouname);
                        }
                        else
                        {
                            index = gv.Columns.Add(t.TantouId, t.ProbeUserName);

                        }
                    }
                    else
                    {
                        if (t.ProbeUserName == null)
                        {
                            index = gv.Columns.Add(t.TantouId + "-" + "Temp", t.Tantouname + "-" + "Temp");
                            index = gv.Columns.Add(t.TantouId + "-" + "Hum", t.Tantouname + "-" + "Hum");
                        }
                        else
                        {
                            index = gv.Columns.Add(t.TantouId + "-" + "Temp", t.ProbeUserName + "-" + "Temp");
                            index = gv.Columns.Add(t.TantouId + "-" + "Hum", t.ProbeUserName + "-" + "Hum");
                        }
                    }
                    gv.Columns[index].Width = 74;
                }
            }
            form.Controls.Add(gv);

            // Menu item keyed by IP, as for the real-time and curve menus.
            ToolStripItem tsmitem = tsmlogin.DropDownItems.Add(device.Ip, null, new EventHandler(log_onclick));
            tsmitem.Name = device.Ip;
            if (device.DeviceName == null)
            {
                tsmitem.Text = device.Ip;
            }
            else
            {
                tsmitem.Text = device.DeviceName + "(" + device.Ip + ")";
            }
            form.MdiParent = this;
            form.Width = 800;
            form.Height = 400;
            form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(realTemp_FormClosing);
            form.Tag = 0;
            LogForm.loglist.Add(form);
        }
        /// <summary>
        /// 绑定曲线
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public void Loadcur(DeviceModel device)
        {
            // Builds the device's hidden curve form with a temperature chart named Curve, plus a
            // humidity chart named CurveHum when the device has SH10 probes. Bindcur finds both by
            // those names.
            Form form = new Form();
            if (device.DeviceName == null)
            {
                form.Text = device.Ip + " Curve";
            }
            else
            {
                form.Text = device.DeviceName + "(" + device.Ip + ") Curve";
            }
            form.Name = device.Ip;
            form.FormBorderStyle = FormBorderStyle.Fixed3D;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.Size = new Size(800, 460);
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(10, 10);
            try
            {
                form.Icon = new Icon(Application.StartupPath + "/rding.ico");
            }
            catch (Exception)
            {


            }
            ToolStripItem tsmitem = tsmcurr.DropDownItems.Add(device.Ip, null, new EventHandler(cur_onclick));
            tsmitem.Name = device.Ip;
            if (device.DeviceName == null)
            {
                tsmitem.Text = device.Ip;
            }
            else
            {
                tsmitem.Text = device.DeviceName + "(" + device.Ip + ")";
            }
            AxTeeChart.AxTChart tchart = new AxTeeChart.AxTChart();
            tchart.Name = "Curve";
            tchart.Size = new Size(750, 400);
            tchart.Location = new Point(20, 10);
            AxTeeChart.AxTChart tchart1 = null;
            if (device.Sht10Count > 0)
            {
                // With a humidity chart, the two charts share the height at 295 pixels each, and
                // the form grows to 620 pixels.
                tchart.Size = new Size(750, (400 - 105));
                tchart1 = new AxTeeChart.AxTChart();
                tchart1.Name = "CurveHum";
                tchart1.Size = new Size(750, (400 - 105));
                tchart1.Location = new Point(20, tchart.Height + 5);
                form.Size = new Size(800, 620);
            }
            // The chart controls are initialised inside a try. A failure removes them, warns only
            // once (through loadbl) and leaves the form to get a text label instead.
            try
            {
                tchart.BeginInit();
                form.Controls.Add(tchart);
                tchart.EndInit();
                if (device.Sht10Count > 0)
                {
                    tchart1.BeginInit();
                    form.Controls.Add(tchart1);
                    tchart1.EndInit();
                }
            }
            catch (Exception)
            {
                form.Controls.Clear();
                if (!loadbl)
                {
                    if (_1W340.Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Load curve error, please re-install the software, or can not display the curve.");
                    }
                    else
                    {
                        MessageBox.Show("加载曲线出错,请重新装该软件,否则不能显示曲线。");
                    }
                    loadbl = true;
                }
            }
            if (!loadbl)
            {
                if (device.Tantoulist != null)
                {

                    foreach (TantouModel x in device.Tantoulist)
                    {
                        // One series per probe. LabelsSource holds the probe ID, which Bindcur and
                        // UpdateFormText use to pair series with probes.
                        int seriesIndex = tchart.AddSeries(TeeChart.ESeriesClass.scFastLine);
                        tchart.Series(seriesIndex).Title = x.Tantouname;

                        tchart.Series(seriesIndex).LabelsSource = x.TantouId;
                        if (device.Sht10Count > 0)
                        {
                            int humSeriesIndex = tchart1.AddSeries(TeeChart.ESeriesClass.scFastLine);
                            tchart1.Series(humSeriesIndex).Title = x.Tantouname;
                            tchart1.Series(humSeriesIndex).LabelsSource = x.TantouId;
                        }
                    }
                }
                else
                {
                    // With no probe list, the method returns before the form is parented or added
                    // to curlist.
                    return;
                }
                tchart.Panel.Color = 0xcccccc;
                tchart.Header.Visible = true;
                tchart.Legend.CheckBoxes = true;//传感器
                tchart.Legend.Visible = true;
                tchart.Aspect.View3D = true;//表示图形是以二维显示还是以三维显示
                tchart.Header.Text[0] = "Real-time Temp";
                if (device.Sht10Count > 0)
                {
                    tchart1.Panel.Color = 0xcccccc;
                    tchart1.Header.Visible = true;
                    tchart1.Legend.CheckBoxes = true;//传感器
                    tchart1.Legend.Visible = true;
                    tchart1.Aspect.View3D = true;//表示图形是以二维显示还是以三维显示

                    tchart1.Header.Text[0] = "Real-time Hum";
                }
            }
            else
            {
                // Reached whenever loadbl is set, including for devices loaded after an earlier
                // chart failure.
                Label label = new Label();
                string text = "";
                if (_1W340.Properties.Settings.Default.Language)
                {
                    text = "Load curve error, please re-install the software, or can not display the curve.";
                    label.Location = new Point(50, 200);
                }
                else
                {
                    text = "加载曲线出错，请重新装该软件，否则不能显示曲线。";
                    label.Location = new Point(230, 200);
                }
                label.Font = new Font("宋体", 10.7f);
                label.Text = text;
                label.AutoSize = true;
                form.Controls.Add(label);
            }
            // Like the other device forms, the curve form hides on close and starts with Tag 0.
            form.MdiParent = this;
            form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(realTemp_FormClosing);
            form.Tag = 0;
            LogForm.curlist.Add(form);
        }
        /// <summary>
        /// 绑定实时温度-旧版本
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public void LoadShi(DeviceModel device)
        {
            // Builds a real-time form with a text box and a statistics grid named gvcount; for
            // type B it adds a panel of relay labels and buttons. BindShi reads this layout back
            // by control position and name.
            Form form = new Form();
            form.Name = device.Ip;
            form.Text = device.Ip + "RealTime";
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.Fixed3D;
            try
            {
                form.Icon = icon;
            }
            catch (Exception)
            {

            }
            bool isB = false;
            Panel pl = null;
            GroupBox gbshi = new GroupBox();
            gbshi.Name = "gbshi";
            gbshi.Size = new Size(750, 340);
            GroupBox gbtongji = new GroupBox();
            gbtongji.Name = "gbtongji";
            gbtongji.Size = new Size(750, 270);
            DataGridView gvcount = new DataGridView();
            gvcount.BackgroundColor = Color.White;
            gvcount.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            gvcount.SelectionMode = DataGridViewSelectionMode.FullRowSelect;//整行选中
            gvcount.MultiSelect = false;
            RichTextBox tchi = new RichTextBox();
            tchi.Font = new Font("Tahoma", 14);
            tchi.Name = "tich";
            tchi.ForeColor = Color.Blue;
            tchi.Size = new Size(300, 320);
            tchi.Location = new Point(30, 15);
            tchi.Enabled = true;
            tchi.ReadOnly = true;
            tchi.Text = "Data Load....";

            gvcount.Name = "gvcount";
            gvcount.Columns.Add("probe", "probe");
            gvcount.Columns.Add("maxtem", "maxtem");
            gvcount.Columns.Add("avgtem", "avgtem");
            gvcount.Columns.Add("mintem", "mintem");
            gvcount.Columns[0].Width = 160;
            gvcount.Columns[1].Width = 160;
            gvcount.Columns[2].Width = 160;
            gvcount.Columns[3].Width = 160;
            gvcount.DefaultCellStyle.Font = new Font("Tahoma", 14);


            // Menu item keyed by IP; shi_onclick shows the matching form.
            ToolStripItem tsmitem = tsmshi.DropDownItems.Add(device.Ip, null, new EventHandler(shi_onclick));
            if (device.Type == "B")
            {
                isB = true;
                pl = new Panel();
                pl.Size = new Size(410, 320);
                pl.Location = new Point(35 + tchi.Width, 10);
                pl.Name = "panel";
                Label label1 = new Label();
                label1.Name = "Relay";
                label1.Text = "INPUT_Status:";
                label1.Font = new Font("Arial Black", 10.0f);
                label1.Location = new Point(20, 20);
                label1.AutoSize = true;
                Label label1Value = new Label();
                label1Value.Name = "RelayValues";
                label1Value.Text = "Data Load...";
                label1Value.Font = new Font("Arial Black", 10.0f);
                label1Value.Location = new Point(42 + label1.Width, 20);
                label1Value.AutoSize = true;
                label1Value.ForeColor = Color.Red;
                Label label2 = new Label();
                label2.Name = "InputIO";
                label2.Text = "InRelay_Status:";
                label2.Font = new Font("Arial Black", 10.0f);
                label2.Location = new Point(20, 60);
                label2.AutoSize = true;

                Label label2Value = new Label();
                label2Value.Name = "InputIOValues";
                label2Value.Text = "Data Load...";
                label2Value.Font = new Font("Arial Black", 10.0f);
                label2Value.Location = new Point(43 + label2.Width, 60);
                label2Value.ForeColor = Color.Red;
                label2Value.AutoSize = true;

                // These buttons also carry the IP in Tag and use the same relay handlers as the
                // radios in NewLoadShi.
                Button btncolse = new Button();
                btncolse.Text = "关闭内部继电器";
                btncolse.AutoSize = true;
                btncolse.Height = 30;
                btncolse.Tag = device.Ip;
                btncolse.Location = new Point(250, 20);
                btncolse.Click += new EventHandler(btncolse_onclick);


                Button btnopen = new Button();
                btnopen.Text = "打开内容继电器";
                btnopen.Location = new Point(250, 55);
                btnopen.AutoSize = true;
                btnopen.Height = 30;
                btnopen.Tag = device.Ip;
                btnopen.Click += new EventHandler(btnopen_onclick);


                pl.Controls.Add(btncolse);
                pl.Controls.Add(btnopen);
                pl.Controls.Add(label2);
                pl.Controls.Add(label2Value);
                pl.Controls.Add(label1);
                pl.Controls.Add(label1Value);
            }

            if (isB)
            {
                gbshi.Location = new Point(5, 5);
                gbtongji.Location = new Point(5, gbshi.Height + 5);
                gbshi.Controls.Add(pl);
            }
            else
            {
                gbshi.Location = new Point(5, 5);
                gbtongji.Location = new Point(5, gbshi.Height + 5);
            }
            gvcount.Size = new Size(700, 250);
            gvcount.Location = new Point(25, 16);
            gbshi.Text = "实时温度";
            gbtongji.Text = "温度统计";
            gbshi.Controls.Add(tchi);
            gbtongji.Controls.Add(gvcount);
            form.Controls.Add(gbshi);
            form.Controls.Add(gbtongji);
            form.Width = 780;
            gvcount.Rows[0].Cells[0].Value = "Data Load...";
            gvcount.Rows[0].Cells[1].Value = "Data Load...";
            gvcount.Rows[0].Cells[2].Value = "Data Load...";
            gvcount.Rows[0].Cells[3].Value = "Data Load...";
            if (isB)
            {
                form.Height = 660;
            }
            else
            {
                form.Height = 660;
            }
            // Same hide-on-close and Tag 0 rule as the other device forms.
            form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(realTemp_FormClosing);
            form.MdiParent = this;
            form.Tag = 0;
            LogForm.shilist.Add(form);
        }
        /// <summary>
        /// 曲线菜单
        /// </summary>
        public void cur_onclick(object sender, EventArgs e)
        {
            // Shows and raises the curve form whose Name equals the clicked item's Name (the IP),
            // moving it to the corner; every other curve form loses TopMost.
            ToolStripMenuItem tsmitem = (ToolStripMenuItem)sender;
            foreach (Form f in LogForm.curlist)
            {
                if (tsmitem.Name == f.Name)
                {
                    f.Select();
                    f.Location = new Point(0, 0);
                    f.Show();
                }
                else
                {
                    f.TopMost = false;
                }
            }

        }
        /// <summary>
        /// 记录菜单
        /// </summary>
        public void shi_onclick(object sender, EventArgs e)
        {
            // Same matching by IP as cur_onclick, for the real-time forms.
            ToolStripMenuItem tsmitem = (ToolStripMenuItem)sender;
            foreach (Form f in LogForm.shilist)
            {
                if (tsmitem.Name == f.Name)
                {
                    f.Location = new Point(0, 0);
                    f.Select();
                    f.Show();
                }
                else
                {
                    f.TopMost = false;
                }
            }

        }
        /// <summary>
        /// 日志菜单
        /// </summary>
        public void log_onclick(object sender, EventArgs e)
        {
            // Same matching by IP as cur_onclick, for the log forms.
            ToolStripMenuItem tsmitem = (ToolStripMenuItem)sender;
            foreach (Form f in LogForm.loglist)
            {
                if (tsmitem.Name == f.Name)
                {
                    f.Select();
                    f.Location = new Point(0, 0);
                    f.Show();
                }
                else
                {
                    f.TopMost = false;
                }
            }

        }

        /// <summary>
        /// Click handler for the Open radio built in NewLoadShi; Tag holds the IP used to find the
        /// device.
        /// </summary>
        public void btnopen_onclick(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            DeviceModel device = IpDAL.GetDeviceModelByIp(radio.Tag.ToString());
            // Polling is paused and the poll thread aborted, so the relay command does not overlap
            // a reading. The timer is re-enabled at the end only if it was running before.
            bool wasPolling = false;
            if (RealTempTimer.Enabled == true)
            {
                wasPolling = true;
                RealTempTimer.Enabled = false;
            }
            if (thread != null)
            {
                thread.Abort();
            }
            System.Threading.Thread.Sleep(200);
            DialogResult res;
            if (_1W340.Properties.Settings.Default.Language)
            {
                res = MessageBox.Show("open the relay?", "Open tips", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            }
            else
            {
                res = MessageBox.Show("要打开继电器吗？", "打开提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            }

            if (res == DialogResult.OK)
            {
                // Command value 1 asks the device to open the relay. On success the radio stays
                // checked and InPutStatus is set to 1.
                bool bl = IpDAL.Channljidianstate(device, 1);
                if (bl)
                {
                    radio.Checked = true;
                    device.InPutStatus = 1;
                    if (_1W340.Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("open succeed");
                    }
                    else
                    {
                        MessageBox.Show("打开成功");
                    }
                }
                else
                {
                    // On failure or cancel, the radios go back to the relay's state (the clicked
                    // radio is already checked when Click is raised).
                    ((RadioButton)radio.Parent.Controls[device.InRelayStatus == 1 ? "open" : "colse"]).Checked = true;
                    if (_1W340.Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("open fail");
                    }
                    else
                    {
                        MessageBox.Show("打开失败");
                    }
                }
            }
            else
            {

                ((RadioButton)radio.Parent.Controls[device.InRelayStatus == 1 ? "open" : "colse"]).Checked = true;
            }
            if (wasPolling == true)
            {
                RealTempTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Mirror of btnopen_onclick for the Close radio: command value 0, and InPutStatus 0 on
        /// success.
        /// </summary>
        private void btncolse_onclick(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            DeviceModel device = IpDAL.GetDeviceModelByIp(radio.Tag.ToString());
            bool wasPolling = false;
            if (RealTempTimer.Enabled == true)
            {
                wasPolling = true;
                RealTempTimer.Enabled = false;
            }

            if (thread != null)
            {
                thread.Abort();
            }
            System.Threading.Thread.Sleep(200);
            DialogResult res;
            if (_1W340.Properties.Settings.Default.Language)
            {
                res = System.Windows.Forms.MessageBox.Show("Close the relay?", "close tips", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

            }
            else
            {
                res = System.Windows.Forms.MessageBox.Show("要关闭继电器吗？", "关闭提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

            }
            if (res == DialogResult.OK)
            {
                bool bl = IpDAL.Channljidianstate(device, 0);
                if (bl)
                {
                    radio.Checked = true;
                    device.InPutStatus = 0;
                    if (_1W340.Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("colse succeed");
                    }
                    else
                    {
                        MessageBox.Show("关闭成功");
                    }
                }
                else
                {
                    ((RadioButton)radio.Parent.Controls[device.InRelayStatus == 1 ? "open" : "colse"]).Checked = true;
                    if (_1W340.Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("colse fail");
                    }
                    else
                    {
                        MessageBox.Show("关闭失败");
                    }
                }
            }
            else
            {

                ((RadioButton)radio.Parent.Controls[device.InRelayStatus == 1 ? "open" : "colse"]).Checked = true;
            }
            if (wasPolling == true)
            {
                RealTempTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke from bintem, before the device is read. It
        /// highlights the device about to be polled.
        /// </summary>
        public void SelectNode(int index)
        {
            try
            {
                if (node != null)
                {
                    node.BackColor = Color.White;
                }

                DeviceModel device = null;

                // Highlights the device's tree node, found by IP. If the tree has no such node,
                // the index error is caught below and shown with setvalue.
                device = ArryModel.devicelist[index];
                TreeNode[] n = treeView1.Nodes[0].Nodes.Find(device.Ip, false);
                n[0].BackColor = Color.SkyBlue;
                node = n[0];
                // In one-grid mode, the rows of the device polled just before go back to white,
                // which undoes the pink set by ReadTempChangColor. That device is the previous
                // list entry, or the last one when index is 0.
                if (_1W340.Properties.Settings.Default.IsOneForm)
                {
                    int p;
                    if (index != 0)
                    {
                        p = index - 1;
                        DeviceModel lastdevice = ArryModel.devicelist[p];
                        // A device without probes has a single row keyed by its IP; otherwise its
                        // rows are keyed IP:probe name.
                        if (lastdevice.Tantoulist.Count == 0)
                        {
                            ArryModel.gvrows[lastdevice.Ip].DefaultCellStyle.BackColor = Color.White;
                        }
                        else
                        {
                            foreach (TantouModel tantou in lastdevice.Tantoulist)
                            {
                                string ipstr = lastdevice.Ip + ":" + tantou.Tantouname;
                                ArryModel.gvrows[ipstr].DefaultCellStyle.BackColor = Color.White;
                            }
                        }
                    }
                    else
                    {
                        p = ArryModel.devicelist.Count-1;
                        DeviceModel lastdevice = ArryModel.devicelist[p];
                        if (lastdevice.Tantoulist.Count == 0)
                        {
                            ArryModel.gvrows[lastdevice.Ip].DefaultCellStyle.BackColor = Color.White;
                        }
                        else
                        {
                            foreach (TantouModel tantou in lastdevice.Tantoulist)
                            {
                                string ipstr = lastdevice.Ip + ":" + tantou.Tantouname;
                                ArryModel.gvrows[ipstr].DefaultCellStyle.BackColor = Color.White;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                setvalue(" ", e.Message);
            }
        }

        /// <summary>
        /// Shared by the per-device log, curve and real-time forms. The close is cancelled and the
        /// form hidden, so it and its controls stay in the static lists for later updates.
        /// </summary>
        private void realTemp_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form f = (Form)sender;
            f.Hide();
            e.Cancel = true;
        }
        /// <summary>
        /// Shows the share of successful connections as a percentage. With truecount 45 and
        /// conncount 50, the label reads "90.00". With conncount 0 the double division gives NaN or
        /// infinity instead of throwing.
        /// </summary>
        public void SetConntionCount(int conncount, int truecount)
        {
            double count1 = truecount;
            double count2 = conncount;
            double bfb = count1 / count2;
            bfb = bfb * 100;
            this.lblintervalue.Text = bfb.ToString("F2");
        }
        private void RealTempTimer_Tick(object sender, EventArgs e)
        {
            // With no devices, polling and both buttons are turned off and a message is shown.
            if (ArryModel.devicelist.Count == 0)
            {
                RealTempTimer.Enabled = false;
                btnStart.Enabled = false;
                btnStop.Enabled = false;
                if (_1W340.Properties.Settings.Default.Language)
                {
                    MessageBox.Show("No device found!\nPlease check device IP,Search IP range,network connection,or search again");

                }
                else
                {
                    MessageBox.Show("无设备请检查设备和网络，或者重新搜索.");

                }
                return;
            }
            // A new thread starts only when none exists or the last one has finished, so a tick
            // during a running poll does nothing. With TimeLag 5 and four devices, each device is
            // read about every 20 seconds.
            if (thread == null)
            {
                thread = new Thread(bintem);
                thread.Priority = ThreadPriority.Highest;
                // Background thread, so it does not keep the process alive at exit.
                thread.IsBackground = true;
                thread.Start();
            }
            else if (thread.ThreadState == System.Threading.ThreadState.Stopped)
            {
                thread = new Thread(bintem);
                thread.Priority = ThreadPriority.Highest;
                thread.IsBackground = true;
                thread.Start();
            }
        }
        #region Xxls
        /// <summary>
        /// Refreshes the relay panel of the device's real-time form. It runs on the poll thread
        /// (from getRelayInfo), asks the device for its state and hands the controls to
        /// changlbltext through Invoke. When no real-time form has the IP, as in one-grid mode,
        /// nothing happens.
        /// </summary>
        public void chanltxt(DeviceModel device, TantouModel tantou)
        {
            Panel pl = null;
            Label label1 = null,
                lblkongzhi = null,
                lblbaoji = null,
                lblchizhi = null;
            GroupBox gb1 = null;
            GroupBox gb2 = null;
            RadioButton closeradio = null;
            RadioButton openradio = null;
            foreach (Form f in LogForm.shilist)
            {
                if (f.Name == device.Ip)
                {
                    // Find(...)[0] throws when a control is missing; NewLoadShi builds these
                    // controls only for types B and D.
                    pl = (Panel)f.Controls.Find("pl", false)[0];
                    gb1 = (GroupBox)pl.Controls.Find("gbstate", false)[0];
                    gb2 = (GroupBox)pl.Controls.Find("gbkongzhi", false)[0];
                    closeradio = (RadioButton)gb1.Controls.Find("colse", false)[0];
                    openradio = (RadioButton)gb1.Controls.Find("open", false)[0];
                    label1 = (Label)gb1.Controls.Find("RelayValues", false)[0];
                    lblkongzhi = (Label)gb2.Controls.Find("cbokongzhi", false)[0];
                    lblbaoji = (Label)gb2.Controls.Find("lblbaojinvalue", false)[0];
                    lblchizhi = (Label)gb2.Controls.Find("lblchizhivalue", false)[0];
                    IpDAL.GetDeviceState(device);
                    changlbl NEW = new changlbl(changlbltext);
                    this.Invoke(NEW, new Object[] { closeradio, openradio, label1, lblkongzhi, lblbaoji, lblchizhi, device.InPutStatus.ToString(), device.InRelayStatus.ToString(), device, tantou });
                    break;
                }
            }
        }
        /// <summary>
        /// Drives the relay from each probe's thresholds, with hysteresis. With paojintem 30 and
        /// chizhetem 2, a reading of 30 or more switches the relay on if it is off, and 28 or less
        /// switches it off if it is on. Between 28 and 30 nothing changes.
        /// </summary>
        public void getRelayInfo(DeviceModel device)
        {

            int mintem = 0, maxtem = 0;
      

            foreach (TantouModel tantou in device.Tantoulist)
            {
                // Valid range per probe type. Out-of-range readings, and probes lacking either
                // threshold, are ignored.
                if (tantou.TantouType == "Max6675")
                {
                    mintem = 0;
                    maxtem = 1024;
                }
                else if (tantou.TantouType == "DS18B20")
                {
                    mintem = -50;
                    maxtem = 120;
                }
                else if (tantou.TantouType == "FM75")
                {
                    mintem = -40;
                    maxtem = 120;
                }
                else if (tantou.TantouType == "SH10")
                {
                    mintem = -40;
                    maxtem = 123;
                }
                if (!(tantou.Tem > maxtem) && !(tantou.Tem < mintem) && tantou.paojintem != null && tantou.chizhetem != null)
                {
                    if (tantou.Tem >= tantou.paojintem && tantou.paojintem != null)
                    {
                        // A command is sent only when the reported state differs; the panel is
                        // refreshed through chanltxt either way.
                        if (device.InRelayStatus == 0)
                        {
                            IpDAL.Channljidianstate(device, 1);
                            device.InPutStatus = 1;
                        }

                        chanltxt(device, tantou);                       
                       
                    }
                    else if (tantou.Tem <= tantou.paojintem - tantou.chizhetem && tantou.paojintem != null && tantou.chizhetem != null)
                    {
                        if (device.InRelayStatus == 1)
                        {
                            IpDAL.Channljidianstate(device, 0);
                            device.InPutStatus = 0;
                        }
                        chanltxt(device, tantou);
                    }
                }
            }
        }
        /// <summary>
        /// One poll of one device, on the background thread. Order: highlight (UI), read, relay
        /// logic for types B and D, success rate, then either the off-line marking or the views,
        /// log, curves and alarms. deviceindex advances on every path, so a failing device does not
        /// block the others.
        /// </summary>
        public void bintem()
        {
            if (deviceindex >= ArryModel.devicelist.Count)
            {
                deviceindex = 0;
            }

            selnode = new SelNode(SelectNode);
            // Invoke waits for the UI thread, so the highlight is in place before the read starts.
            this.Invoke(selnode, new object[] { deviceindex });
            string result = "";
            DeviceModel device = null;
            try
            {
                device = ArryModel.devicelist[deviceindex];
                // GetTem puts text into result on failure; an empty result means the reading
                // succeeded.
                IpDAL.GetTem(device, ref result);
                Thread.Sleep(100);
                if (device.Type == "B"|| device.Type == "D")
                {

                    getRelayInfo(device);
                }
                lbltext = new labelText(SetConntionCount);
                // The connection counters come from IpDAL and are shown as a percentage by
                // SetConntionCount.
                this.Invoke(lbltext, new object[] { IpDAL.conncount, IpDAL.truecount });
                if (result != "")
                {
                    // In one-grid mode with real-time display on, the device's rows show "off
                    // line".
                    if (_1W340.Properties.Settings.Default.RealtimedataModel)
                    {
                        if (_1W340.Properties.Settings.Default.IsOneForm)
                        {
                            this.Invoke((MethodInvoker)delegate { SetDeviceoffText(device); });
                        }
                    }
                    settext text = new settext(setvalue);
                    if (device.DeviceName == null || device.DeviceName == "")
                    {
                        this.Invoke(text, new Object[] { device.Ip, "Network connection fails the system will try to connect again..." });
                    }
                    else
                    {
                        this.Invoke(text, new Object[] { device.DeviceName, "Network connection fails the system will try to connect again..." });
                    }
                    deviceindex += 1;
                }
                else
                {
                    try
                    {
                        // RealtimedataModel turns real-time display on. In one-grid mode the rows
                        // turn pink and are filled on the UI thread; otherwise NewBindShi builds
                        // the text here and posts it to the device's own form.
                        if (_1W340.Properties.Settings.Default.RealtimedataModel)
                        {
                            if (_1W340.Properties.Settings.Default.IsOneForm)
                            {
                                this.Invoke((MethodInvoker)delegate { ReadTempChangColor(device); });
                            }
                            if (_1W340.Properties.Settings.Default.IsOneForm)
                            {
                                this.Invoke((MethodInvoker)delegate { BindRealTemp(device); });
                            }
                            else
                            {
                                NewBindShi(device);
                            }
                        }
                        // LogModel feeds the grid and, through chang, the text file. WriteLogFile
                        // is only for file output without the grid.
                        if (_1W340.Properties.Settings.Default.LogModel)
                        {
                            BindLog(device);
                        }
                        else if (_1W340.Properties.Settings.Default.WriteDataText)
                        {
                            WriteLogFile(device);
                        }
                        // Curves stay off for good once a chart has failed to load.
                        if (loadbl == false)
                        {
                            if (_1W340.Properties.Settings.Default.RealCurveModel)
                            {
                                Bindcur(device);
                            }
                        }
                        // Alarm runs on the UI thread because it uses the media player and the
                        // message box and may show dialogs.
                        if (_1W340.Properties.Settings.Default.SoundFunction || _1W340.Properties.Settings.Default.EmailFunction)
                        {
                            AlarmFunction show = new AlarmFunction(Alarm);
                            this.Invoke(show, new object[] { device });
                        }

                        deviceindex += 1;
                    }
                    catch (Exception e1)
                    {
                        // An exception in any view update is reported, and the device is still
                        // counted as polled.
                        settext text = new settext(setvalue);
                        this.Invoke(text, new Object[] { device.Ip, e1.Message });
                        deviceindex += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                settext text = new settext(setvalue);
                this.Invoke(text, new Object[] { device == null ? "" : device.Ip, ex.Message });

                deviceindex += 1;
            }
        }


        /// <summary>
        /// Builds one log row for the device and hands it to chang on the UI thread. o holds the
        /// grid values with unit suffixes, and oo holds the same values without them, for the text
        /// file. Index 0 of both is left for chang to fill with the row and file numbers.
        /// </summary>
        public void BindLog(DeviceModel device)
        {
            DataGridView gv = null;
            foreach (Form log in LogForm.loglist)
            {
                if (log.Name == device.Ip && Convert.ToInt32(log.Tag) == 0)
                {
                    // Found by IP among forms whose Tag is 0; Find(...)[0] throws if the grid is
                    // missing.
                    gv = (DataGridView)log.Controls.Find("gv", false)[0];
                    Object[] o = new Object[gv.Columns.Count];
                    Object[] oo = new Object[gv.Columns.Count];
                    // Length 2 means only the NO and time columns exist, that is, a device without
                    // probes.
                    if (o.Length == 2)
                    {
                        return;
                    }
                    // The timestamp uses dashes throughout (yyyy-MM-dd-HH-mm-ss), with no spaces
                    // or colons.
                    oo[1] = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                    o[1] = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                    int n = 2;
                    if (device.Tantoulist == null)
                    {
                        return;
                    }
                    // Inclusive range per probe type. A DS18B20 at 120.0 is logged, while at 120.1
                    // its cell reads "error".
                    int mintem = 0, maxtem = 0;
                    foreach (TantouModel tantou in device.Tantoulist)
                    {

                        if (tantou.TantouType == "Max6675")
                        {
                            mintem = 0;
                            maxtem = 1024;
                        }
                        else if (tantou.TantouType == "DS18B20")
                        {
                            mintem = -50;
                            maxtem = 120;
                        }
                        else if (tantou.TantouType == "FM75")
                        {
                            mintem = -40;
                            maxtem = 120;
                        }
                        else if (tantou.TantouType == "SH10")
                        {
                            mintem = -40;
                            maxtem = 123;
                        }
                        if ((tantou.Tem >= mintem && tantou.Tem <= maxtem))
                        {
                            if (_1W340.Properties.Settings.Default.Units == false)
                            {
                                o[n] = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                                oo[n] = (32 + tantou.Tem * canshu).ToString("F2");
                            }
                            else
                            {
                                o[n] = (tantou.Tem).ToString("F2") + "C";
                                oo[n] = (tantou.Tem).ToString("F2");
                            }
                            n++;

                        }
                        else
                        {
                            o[n] = "error";
                            oo[n] = "error";
                            n++;
                        }
                        // When the device has any SH10 probe, every probe gets a humidity cell,
                        // matching LoadLog's two columns per probe. Humidity must lie strictly
                        // between 0 and 100.
                        if (device.Sht10Count > 0)
                        {
                            if (tantou.Hum > 0 && tantou.Hum < 100 && tantou.Hum != null)
                            {
                                o[n] = tantou.Hum.Value.ToString("F2");
                                oo[n] = tantou.Hum.Value.ToString("F2");
                            }
                            else
                            {
                                o[n] = "error";
                                oo[n] = "error";
                            }
                            n++;
                        }
                    }
                    changgv NEW = new changgv(chang);
                    // chang runs on the UI thread through Invoke, and the poll thread waits for
                    // it.
                    this.Invoke(NEW, new Object[] { device, gv, o, oo });
                    break;
                }
            }
        }
        /// <summary>
        /// File-only logging. It builds the same row as BindLog but writes only the text file. It
        /// still needs the log form's grid, which sets the column count and is passed to WriteTxt.
        /// </summary>
        public void WriteLogFile(DeviceModel device)
        {
            DataGridView gv = null;
            foreach (Form log1 in LogForm.loglist)
            {
                if (log1.Name == device.Ip && Convert.ToInt32(log1.Tag) == 0)
                {
                    gv = (DataGridView)log1.Controls.Find("gv", false)[0];
                    Object[] o = new Object[gv.Columns.Count];
                    Object[] oo = new Object[gv.Columns.Count];
                    if (o.Length == 2)
                    {
                        return;
                    }
                    oo[1] = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                    o[1] = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                    int n = 2;
                    if (device.Tantoulist == null)
                    {
                        return;
                    }

                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        // One fixed range, -50..120 C, applies here to every probe type.
                        if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                        {
                            if (_1W340.Properties.Settings.Default.Units == false)
                            {
                                o[n] = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                                oo[n] = (32 + tantou.Tem * canshu).ToString("F2");
                            }
                            else
                            {
                                o[n] = (tantou.Tem).ToString("F2") + "C";
                                oo[n] = (tantou.Tem).ToString("F2");
                            }
                            n++;

                        }
                        else
                        {
                            o[n] = "error";
                            oo[n] = "error";
                            n++;
                        }
                        if (device.Sht10Count > 0)
                        {
                            if (tantou.Hum > 0 && tantou.Hum < 100 && tantou.Hum != null)
                            {
                                o[n] = tantou.Hum.Value.ToString("F2");
                                oo[n] = tantou.Hum.Value.ToString("F2");
                            }
                            else
                            {
                                o[n] = "error";
                                oo[n] = "error";
                            }
                            n++;
                        }
                    }
                    if (_1W340.Properties.Settings.Default.WriteDataText)
                    {
                        // The file row number, as chang gives it when the log grid is on.
                        device.FileCount += 1;
                        oo[0] = device.FileCount;
                        // WriteTxt may append to tbxmessage, so it runs on the UI thread, as chang does.
                        this.Invoke((MethodInvoker)delegate { CSVDemo.WriteTxt(device, oo, gv, this); });
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Adds one point per probe to the device's curve form; it is called directly on the poll
        /// thread. The X value is the probe's Hang counter, and the point label is the time as
        /// HH-mm-ss.
        /// </summary>
        public void Bindcur(DeviceModel device)
        {
            foreach (Form curv in LogForm.curlist)
            {
                if (curv.Name == device.Ip && Convert.ToInt32(curv.Tag) == 0)
                {
                    AxTeeChart.AxTChart tchart = null;
                    AxTeeChart.AxTChart tchart1 = null;
                    try
                    {
                        // If either chart is missing, as on a form that got the error label, the
                        // method returns without drawing.
                        tchart = (AxTeeChart.AxTChart)curv.Controls.Find("Curve", false)[0];
                        if (device.Sht10Count > 0)
                        {
                            tchart1 = (AxTeeChart.AxTChart)curv.Controls.Find("CurveHum", false)[0];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    if (device.Tantoulist == null)
                    {
                        return;
                    }
                    bool isclearcure = false;
                    // A MaxCurveNum of 0 means no limit. Curid counts calls, and once it exceeds
                    // the limit one of two things happens. With CurveIsClear false, a notice is
                    // posted and no point is added. With it true, every series is emptied, Curid
                    // restarts at 0 and each probe's Hang goes back to 1.
                    if (_1W340.Properties.Settings.Default.MaxCurveNum != 0)
                    {
                        if (_1W340.Properties.Settings.Default.MaxCurveNum < device.Curid)
                        {
                            if (!_1W340.Properties.Settings.Default.CurveIsClear)
                            {
                                string msg = "";
                                if (device.DeviceName == null)
                                {
                                    msg = device.Ip + "Curve reached the maximum number of records" + "\n";
                                }
                                else
                                {
                                    msg = device.DeviceName + "(" + device.Ip + ")" + "Curve reached the maximum number of records" + "\n";
                                }
                                settextmsg msgNEW = new settextmsg(setmsg);
                                this.Invoke(msgNEW, new Object[] { msg });
                                return;
                            }
                            else
                            {
                                device.Curid = 0;
                                for (int i = 0; i < tchart.SeriesCount; i++)
                                {
                                    tchart.Series(i).Clear();
                                }
                                for (int i = 0; tchart1 != null && i < tchart1.SeriesCount; i++)
                                {
                                    tchart1.Series(i).Clear();
                                }
                                isclearcure = true;
                            }
                        }
                    }
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (isclearcure)
                        {
                            // After a clear, X positions restart at 1.
                            tantou.Hang = 1;
                        }
                        if (device.Sht10Count == 0)
                        {
                            for (int c = 0; c < tchart.SeriesCount; c++)
                            {

                                string s = tchart.Series(c).LabelsSource;
                                // Series are paired with probes through LabelsSource, the probe ID
                                // set in Loadcur.
                                if (s == tantou.TantouId)
                                {
                                    if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                                    {

                                        if (_1W340.Properties.Settings.Default.Units == false)
                                        {
                                            // The left axis spans the device's min and max,
                                            // widened by 3 on each side and converted when showing
                                            // Fahrenheit. Min 20 C and max 30 C give 68 - 3 = 65F
                                            // to 86 + 3 = 89F.
                                            double mintem = 32 + device.Mintem * canshu;
                                            double maxtem = 32 + device.Maxtem * canshu;
                                            double tem1 = 32 + tantou.Tem * canshu;
                                            tchart.Axis.Left.SetMinMax((mintem - 3), maxtem + 3);
                                            tchart.Series(c).AddXY(tantou.Hang, tem1, DateTime.Now.ToString("HH-mm-ss"), 5);
                                        }
                                        else
                                        {
                                            tchart.Axis.Left.SetMinMax(device.Mintem - 3, device.Maxtem + 3);
                                            tchart.Series(c).AddXY(tantou.Hang, tantou.Tem, DateTime.Now.ToString("HH-mm-ss"), 5);
                                        }
                                        // Hang advances only when a point was added, so an invalid
                                        // reading leaves no gap on the X axis.
                                        tantou.Hang++;
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int c = 0; c < tchart.SeriesCount; c++)
                            {

                                string s = tchart.Series(c).LabelsSource;
                                if (s == tantou.TantouId)
                                {
                                    if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                                    {

                                        if (_1W340.Properties.Settings.Default.Units == false)
                                        {
                                            double mintem = 32 + device.Mintem * canshu;
                                            double maxtem = 32 + device.Maxtem * canshu;
                                            double tem1 = 32 + tantou.Tem * canshu;
                                            tchart.Axis.Left.SetMinMax((mintem - 3), maxtem + 3);
                                            tchart.Series(c).AddXY(tantou.Hang, tem1, DateTime.Now.ToString("HH-mm-ss"), 5);
                                        }
                                        else
                                        {
                                            tchart.Axis.Left.SetMinMax(device.Mintem - 3, device.Maxtem + 3);
                                            tchart.Series(c).AddXY(tantou.Hang, tantou.Tem, DateTime.Now.ToString("HH-mm-ss"), 5);
                                        }

                                    }
                                    break;
                                }
                            }
                            // The temperature and humidity charts share each probe's Hang. It is
                            // advanced once per reading, after both points, so both series stay on
                            // the same X values.
                            for (int c = 0; c < tchart1.SeriesCount; c++)
                            {

                                string s = tchart1.Series(c).LabelsSource;
                                if (s == tantou.TantouId)
                                {

                                    // Humidity is plotted on a fixed 0..100 axis, and only when
                                    // strictly between 0 and 100.
                                    if (tantou.Hum > 0 && tantou.Hum < 100 && tantou.Hum != null)
                                    {
                                        tchart1.Axis.Left.SetMinMax(0, 100);
                                        tchart1.Series(c).AddXY(tantou.Hang, tantou.Hum.Value, DateTime.Now.ToString("HH-mm-ss"), 5);
                                        break;
                                    }
                                }
                            }
                            tantou.Hang++;
                        }
                    }

                    // Curid counts this call towards MaxCurveNum.
                    device.Curid += 1;
                }
            }
        }
        /// <summary>
        /// 绑定实时温度-旧版本
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public void BindShi(DeviceModel device)
        {
            // Update for the layout built by LoadShi. o holds three fields per probe for the text
            // box, and oo four per probe for the statistics grid.
            if (device.Tantoulist == null)
            {
                return;
            }
            GroupBox gbshi = null;
            GroupBox gbtongji = null;
            DataGridView gvcount = null;
            RichTextBox tchitexbox = null;
            Panel pl = null;
            Label label1 = null, label2 = null;
            foreach (Form shi in LogForm.shilist)
            {

                if (shi.Name == device.Ip && Convert.ToInt32(shi.Tag) == 0)
                {
                    gbshi = (GroupBox)shi.Controls.Find("gbshi", false)[0];

                    gbtongji = (GroupBox)shi.Controls.Find("gbtongji", false)[0];
                    gvcount = (DataGridView)gbtongji.Controls[0];
                    tchitexbox = null;
                    // For type B the relay panel was added to gbshi before the text box, so the
                    // text box is the second control.
                    if (device.Type == "B")
                    {
                        tchitexbox = (RichTextBox)gbshi.Controls[1];
                    }
                    else
                    {
                        tchitexbox = (RichTextBox)gbshi.Controls[0];
                    }

                    pl = null;
                    label1 = null;
                    label2 = null;
                    if (device.Type == "B")
                    {
                        pl = (Panel)gbshi.Controls[0];
                        label2 = (Label)pl.Controls.Find("InputIOValues", false)[0];
                        label1 = (Label)pl.Controls.Find("RelayValues", false)[0];
                    }
                    Object[] o = new Object[device.Tantoulist.Count * 3];
                    Object[] oo = new Object[device.Tantoulist.Count * 4];
                    int n = 0, nn = 0;
                    if (device.Type == "B")
                    {
                        IpDAL.GetDeviceState(device);
                        changlbl changevalueline = new changlbl(changlbltext);
                        this.Invoke(changevalueline, new Object[] { label1, label2, device.InPutStatus.ToString(), device.InRelayStatus.ToString() });
                    }
                    #region
                    int nnn = 1;
                    foreach (TantouModel tantou in device.Tantoulist)
                    {

                        // The first valid reading seeds max, min and average and sets Avgcount to
                        // 1.
                        if (tantou.Isload == false)
                        {

                            if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                            {
                                oo[nn] = (tantou.Tantouname);
                                nn++;
                                if (_1W340.Properties.Settings.Default.Units == false)
                                {
                                    tantou.Maxtem = tantou.Mintem = tantou.Avgtem = (32 + tantou.Tem * canshu);
                                    oo[nn] = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                                    nn++;
                                    oo[nn] = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                                    nn++;
                                    oo[nn] = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                                    nn++;
                                }
                                else
                                {
                                    tantou.Maxtem = tantou.Mintem = tantou.Avgtem = tantou.Tem;
                                    oo[nn] = (tantou.Tem).ToString("F2") + "C";
                                    nn++;
                                    oo[nn] = (tantou.Tem).ToString("F2") + "C";
                                    nn++;
                                    oo[nn] = (tantou.Tem).ToString("F2") + "C";
                                    nn++;



                                }
                                tantou.Isload = true;
                                tantou.Avgcount = 1;
                            }
                            else
                            {
                                oo[nn] = (tantou.Tantouname);
                                nn++;
                                oo[nn] = "error";
                                nn++;
                                oo[nn] = "error";
                                nn++;
                                oo[nn] = "error";
                                nn++;

                            }
                        }
                        else
                        {
                            if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                            {

                                if (_1W340.Properties.Settings.Default.Units == false)
                                {
                                    tantou.Maxtem = tantou.Maxtem < tantou.Tem ? tantou.Tem : tantou.Maxtem;
                                    tantou.Mintem = tantou.Mintem > tantou.Tem ? tantou.Tem : tantou.Mintem;
                                    // Running average of readings, as in the other bind methods;
                                    // Avgcount is raised after this update.
                                    tantou.Avgtem = ((tantou.Tem - tantou.Avgtem) / tantou.Avgcount) + tantou.Avgtem;
                                    oo[nn] = (tantou.Tantouname);
                                    nn++;
                                    oo[nn] = (32 + tantou.Maxtem * canshu).ToString("F2") + "F";
                                    nn++;
                                    oo[nn] = (32 + tantou.Avgtem * canshu).ToString("F2") + "F";
                                    nn++;
                                    oo[nn] = (32 + tantou.Mintem * canshu).ToString("F2") + "F";
                                    nn++;
                                }
                                else
                                {

                                    tantou.Maxtem = tantou.Maxtem < tantou.Tem ? tantou.Tem : tantou.Maxtem;
                                    tantou.Mintem = tantou.Mintem > tantou.Tem ? tantou.Tem : tantou.Mintem;
                                    tantou.Avgtem = ((tantou.Tem - tantou.Avgtem) / tantou.Avgcount) + tantou.Avgtem;
                                    oo[nn] = (tantou.Tantouname);
                                    nn++;
                                    oo[nn] = (tantou.Maxtem).ToString("F2") + "C";
                                    nn++;
                                    oo[nn] = (tantou.Avgtem).ToString("F2") + "C";
                                    nn++;
                                    oo[nn] = (tantou.Mintem).ToString("F2") + "C";
                                    nn++;


                                }
                                tantou.Avgcount++;
                            }
                            else
                            {
                                oo[nn] = (tantou.Tantouname);
                                nn++;
                                oo[nn] = "error";
                                nn++;
                                oo[nn] = "error";
                                nn++;
                                oo[nn] = "error";
                                nn++;
                            }

                        }
                        if ((tantou.Tem >= -50 && tantou.Tem <= 120))
                        {
                            if (_1W340.Properties.Settings.Default.Units == false)
                            {
                                o[n] = nnn;
                                n++;
                                o[n] = (tantou.Tantouname);
                                n++;
                                o[n] = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                                n++;
                            }
                            else
                            {
                                o[n] = nnn;
                                n++;
                                o[n] = (tantou.Tantouname);
                                n++;
                                o[n] = (tantou.Tem).ToString("F2") + "C";
                                n++;
                            }
                            nnn++;
                        }
                        else
                        {
                            o[n] = nnn;
                            n++;
                            o[n] = (tantou.Tantouname);
                            n++;
                            o[n] = "error";
                            n++;
                            nnn++;
                        }
                    }
                    // Device-wide max and min over all probes; 0 counts as unset.
                    foreach (TantouModel tan in device.Tantoulist)
                    {
                        if (device.Maxtem == 0)
                        {
                            device.Maxtem = tan.Maxtem;
                        }
                        if (device.Mintem == 0)
                        {
                            device.Mintem = tan.Mintem;
                        }
                        if (device.Maxtem < tan.Maxtem)
                        {
                            device.Maxtem = tan.Maxtem;
                        }
                        if (device.Mintem > tan.Mintem)
                        {
                            device.Mintem = tan.Mintem;
                        }
                    }
                    #endregion
                    // The grid is cleared synchronously; then the text box and the grid are filled
                    // with BeginInvoke.
                    if (device.Tantoulist != null && device.Tantoulist.Count != 0)
                    {
                        cleargv NEW1 = new cleargv(clearchang);
                        this.Invoke(NEW1, new Object[] { null, gvcount });

                        changRtext NEW = new changRtext(changrichtext);
                        this.BeginInvoke(NEW, new Object[] { tchitexbox, o });
                        changgv1 NEW2 = new changgv1(Changtongji);
                        this.BeginInvoke(NEW2, new Object[] { gvcount, oo });

                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Copies device names and per-probe limits from the device XML into the models. Each
        /// address element matches a device by IP or by MAC, through its value attribute, and each
        /// of its children matches a probe, also by value.
        /// </summary>
        public void LoadXML()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(MainForm.xmlurl);
            XmlNodeList xnl = xmlDoc.GetElementsByTagName("address");
            if (xnl == null)
            {
                return;
            }
            foreach (XmlNode xn in xnl)
            {
                foreach (DeviceModel device in ArryModel.devicelist)
                {
                   

                    if (device != null)
                    {
                        if (device.Ip == xn.Attributes["value"].Value||device.MAC==xn.Attributes["value"].Value)
                        
                        {
                            // A missing DeviceName attribute throws inside this try and is
                            // ignored; an empty one keeps the current name.
                            try
                            {
                                if (xn.Attributes["DeviceName"].Value != "")
                                {
                                    device.DeviceName = xn.Attributes["DeviceName"].Value;
                                }
                            }
                            catch (Exception)
                            { }
                            foreach (XmlNode xnnode in xn.ChildNodes)
                            {
                                foreach (TantouModel tan in device.Tantoulist)
                                {
                                    if (tan != null)
                                    {
                                        // Probe keys carry a type letter: F for FM75, S for SH10,
                                        // M for Max6675 and none for DS18B20. An FM75 probe with
                                        // ID 3 therefore matches a value of "F3".
                                        string str = tan.TantouId;
                                        if (tan.TantouType == "FM75")
                                        {
                                            str = "F" + tan.TantouId;
                                        }
                                        if (tan.TantouType == "SH10")
                                        {
                                            str = "S" + tan.TantouId;
                                        }
                                        if (tan.TantouType == "Max6675")
                                        {
                                            str = "M" + tan.TantouId;
                                        }
                                        if (str == xnnode.Attributes["value"].Value)
                                        {
                                            try
                                            {
                                                // Inner text is "upper,lower", so "35,10" sets
                                                // AlarmValue 35 and DelayValue 10, and a single
                                                // space leaves that limit unset. An error at any
                                                // step, such as a missing humidity attribute, skips
                                                // the rest of this probe's fields.
                                                string[] s = xnnode.InnerText.Split(',');
                                                if (s[0] != " ")
                                                {
                                                    tan.AlarmValue = Convert.ToDouble(s[0]);
                                                }
                                                if (s[1] != " ")
                                                {
                                                    tan.DelayValue = Convert.ToDouble(s[1]);
                                                }
                                                if (xnnode.Attributes["HumiLowerlimit"].Value != "")
                                                {
                                                    tan.HumiLowerlimit = Convert.ToDouble(xnnode.Attributes["HumiLowerlimit"].Value);
                                                }
                                                if (xnnode.Attributes["HumiUpperlimit"].Value != "")
                                                {
                                                    tan.HumiUpperlimit = Convert.ToDouble(xnnode.Attributes["HumiUpperlimit"].Value);
                                                }
                                                try
                                                {
                                                    // ProbeName, when present and non-empty, becomes the
                                                    // user name shown in place of Tantouname.
                                                    if (xnnode.Attributes["ProbeName"].Value != "")
                                                    {
                                                        tan.ProbeUserName = xnnode.Attributes["ProbeName"].Value;
                                                    }
                                                }
                                                catch (Exception)
                                                { }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }

                                }
                            }
                        }

                    }
                }
            }
        }
        public static bool IsConnectedInternet()
        {
            // Desc receives connection flags that are not used; only the return value matters.
            int Desc = 0;
            return InternetGetConnectedState(out Desc, 0);
        }
        #region 窗体加载

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Gives XMLOperating a reference to this form and to the message colour. A failure to
            // load the icon is ignored, and so are those two assignments if they come after the
            // failure.
            try
            {
                XMLOperating.mainform = this;
                XMLOperating.tbxfont = tbxmessage.ForeColor;
                this.Icon = new Icon(Application.StartupPath + "/rding.ico");
            }
            catch (Exception)
            {


            }
            // createFile sets xmlurl and xmlurlalarm, which timerload_Tick needs later.
            createFile();
            // TimeLag is in seconds, so a value of 5 gives a 5000 ms poll interval.
            int interval = _1W340.Properties.Settings.Default.TimeLag * 1000;
            RealTempTimer.Interval = interval;
            // Both buttons stay off until timerload_Tick or StartTick starts polling.
            this.btnStop.Enabled = false;
            this.btnStart.Enabled = false;
            #region 语言
            if (_1W340.Properties.Settings.Default.Language)
            {
                Garvoria.LanguageLibrary.SetLanguage.SetLang("en-US", this, typeof(MainForm));
            }
            else
            {
                Garvoria.LanguageLibrary.SetLanguage.SetLang("zh-CHS", this, typeof(MainForm));
            }
            #endregion
            Model_Settings.ChangMainForm(this);
            // The search window is created hidden and shown at the end of startup; with Autostart,
            // its button1 is clicked at once.
            selectDevice = new SelectDevice();//搜索设备
            selectDevice.MdiParent = this;
            selectDevice.mainForm = this;
            selectDevice.Hide();
            // The email window is created, shown and then hidden, and it stays available to Alarm.
            emailForm = new TEMPerV21.Email();//邮件
            emailForm.mainform = this;
            emailForm.MdiParent = this;
            emailForm.Show();
            realTimeDataForm = new Real_time_data();
            realTimeDataForm.MdiParent = this;
            // Outside one-grid mode the real-time menu item only opens its per-device submenu, so
            // its own click handler is removed.
            if (!_1W340.Properties.Settings.Default.IsOneForm)
            {
                tsmshi.Click -= new EventHandler(tsmshi_Click);
            }
            emailForm.Hide();
            selectDevice.Show();

            if (Properties.Settings.Default.Autostart)
            {
                selectDevice.button1.PerformClick();
            }
        }
        /// <summary>
        /// Raises the activated child above the others. Mono leaves a child that is shown again
        /// (Show, Visible, Select) behind the children shown meanwhile; Windows raises it.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            Form child = ActiveMdiChild;
            if (child != null)
            {
                child.SendToBack();
                child.BringToFront();
            }
        }
        /// <summary>
        /// 显示提示窗口
        /// </summary>
        public void tishi()
        {
            // Builds a fixed-size wait dialog without a control box and shows it modally. The call
            // returns only after formclose closes the dialog.
            form = new Form();
            Label labelto = new Label();
            if (!_1W340.Properties.Settings.Default.Language)
            {
                labelto.Text = "正在加载数据中，请稍后......";
            }
            else
            {
                labelto.Text = "Loading data, Please wait ......";
            }

            labelto.TextAlign = ContentAlignment.MiddleCenter;
            labelto.Width = 200;
            labelto.FlatStyle = FlatStyle.Standard;
            labelto.BackColor = Color.FromArgb(204, 232, 207);
            labelto.Location = new Point(50, 66);
            form.ControlBox = false;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.BackColor = System.Drawing.Color.Coral;
            form.Height = 150;
            form.Controls.Add(labelto);
            form.ShowDialog();
            System.Threading.Thread.Sleep(200);
        }
        /// <summary>
        /// Closes the dialog built by tishi; form is null before tishi has run.
        /// </summary>
        public void formclose()
        {
            form.Close();
        }
        /// <summary>
        /// 提示窗体自动消失
        /// </summary>
        public void whileshowform()
        {
            // Fades the main form in from 10% opacity, in 0.1 steps every 300 ms, through Invoke,
            // then calls StartTick on the UI thread.
            double db = 0.1;
            do
            {
                Showform NEW = new Showform(setOpacity);
                this.Invoke(NEW, new Object[] { db });
                System.Threading.Thread.Sleep(300);
                db = db + 0.1;
            } while (this.Opacity != 1);
            tickevent TICKNEW = new tickevent(StartTick);
            this.Invoke(TICKNEW);
        }
        /// <summary>
        /// Starts polling when devices exist; otherwise shows the search window.
        /// </summary>
        public void StartTick()
        {
            if (ArryModel.devicelist.Count > 0)
            {
                this.RealTempTimer.Enabled = true;
                this.btnStop.Enabled = true;

            }
            else
            {
                selectDevice.Show();
            }

        }
        /// <summary>
        /// 改变透明度
        /// </summary>
        /// <param name="db"></param>
        public void setOpacity(double db)
        {
            this.Opacity = db;
        }
        /// <summary>
        /// 创建文件夹
        /// </summary>
        public void createFile()
        {
            try
            {
                // An unset alarm sound defaults to Sound\maxalart.wma beside the executable, and
                // the setting is saved.
                if (_1W340.Properties.Settings.Default.SoundPath == "" || _1W340.Properties.Settings.Default.SoundPath == null)
                {
                    Properties.Settings.Default.SoundPath = Application.StartupPath + "\\Sound\\maxalart.wma";
                    Properties.Settings.Default.Save();
                }


                // Data and XML files live in a fixed subfolder of the user's documents folder. An
                // unset FilePath is created there and saved; a set one is created if its folder is
                // missing.
                string myDocPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string fileSavePath = _1W340.Properties.Settings.Default.FilePath;
                if (fileSavePath == "" || fileSavePath == null)
                {
                    string url = myDocPath + @"\"+ "ObtaFen" + @"\"+ "1W340 V3.3.3" + @"\" + "Data";
                    Directory.CreateDirectory(url);
                    _1W340.Properties.Settings.Default.FilePath = url;
                    _1W340.Properties.Settings.Default.Save();
                }
                else
                {
                    if (!Directory.Exists(fileSavePath))
                    {
                        Directory.CreateDirectory(fileSavePath);
                    }
                }
                MainForm.xmlurl = myDocPath + @"\" + "ObtaFen" + @"\" + "1W340 V3.3.3" + @"\" + "Address.xml";
                // Each XML file is created empty and then given its starting content by
                // XMLOperating.CreateXML.
                if (!File.Exists(MainForm.xmlurl))
                {
                    Directory.CreateDirectory(myDocPath + @"\"+ "ObtaFen" + @"\"+ "1W340 V3.3.3");
                    FileStream myFs;
                    // 创建 FileStream 对象
                    myFs = File.Create(MainForm.xmlurl);
                    myFs.Close();
                    XMLOperating.CreateXML(MainForm.xmlurl);
                }
                MainForm.xmlurlalarm = myDocPath + @"\"+ "ObtaFen" + @"\"+ "1W340 V3.3.3"+ @"\"+"AddressAlert.xml";
                if (!File.Exists(MainForm.xmlurlalarm))
                {
                    Directory.CreateDirectory(myDocPath + @"\"+ "ObtaFen" + @"\"+ "1W340 V3.3.3");
                    FileStream myFs;
                    myFs = File.Create(MainForm.xmlurlalarm);
                    myFs.Close();
                    XMLOperating.CreateXML(MainForm.xmlurlalarm);
                }
            }
            catch (Exception ex)
            {
                // A file error is shown, and startup goes on.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Collapses the left panel to a 12-pixel strip with "&gt;", or restores it to 240 pixels
        /// with "&lt;".
        /// </summary>
        private void btMove_Click(object sender, EventArgs e)
        {
            if (isPanelExpanded)
            {
                btMove.Text = ">";
                splitter1.Size = new Size(12, 484);
                btMove.Location = new Point(1, 241);
                panel1.Visible = false;
                isPanelExpanded = false;
            }
            else
            {
                btMove.Text = "<";
                splitter1.Size = new Size(240, 484);
                btMove.Location = new Point(230, 241);
                panel1.Visible = true;
                isPanelExpanded = true;
            }
        }
        #region 菜单事件
        //通讯设置
        private void 通讯设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            // showform returns true only when no child of that name is open; otherwise it raises
            // the open one.
            if (showform("CommunicationSet"))
            {
                CommunicationSet CommunicationSet = new CommunicationSet();
                CommunicationSet.MdiParent = this;
                CommunicationSet.mainForm = this;
                CommunicationSet.Show();
            }
        }
        //通信测试
        private void 测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (showform("TestSensor"))
            {
                TestSensor TestSensor = new TestSensor();
                TestSensor.MdiParent = this;
                TestSensor.mainForm = this;
                TestSensor.Show();
            }

        }
        //目录关闭
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops polling, then kills the process, which ends it at once without the normal
            // close.
            if (thread != null)
            {
                thread.Abort();
                RealTempTimer.Enabled = false;
            }
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
        //添加动态IP
        private void 添加设备ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            if (showform("AddDevice"))
            {
                AddDevice AddDevice = new AddDevice();
                AddDevice.mainForm = this;               
                AddDevice.MdiParent = this;
                AddDevice.Show();
            }
           
        }
        //开启
        private void button1_Click(object sender, EventArgs e)
        {
            // Start: polling resumes, and the first read comes one interval later.
            RealTempTimer.Enabled = true;
            btnStop.Enabled = true;
            btnStart.Enabled = false;
            tbxmessage.AppendText("run device...\n");
        }
        //停止
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Stop: the timer stops, but a poll already running completes; the alarm sound is
            // stopped too.
            btnStart.Enabled = true;
            btnStop.Enabled = false;
            RealTempTimer.Enabled = false;
            tbxmessage.AppendText("Stop operation equipment\n");
            
            axWindowsMediaPlayer1.Ctlcontrols.stop();
        }
        //通用设置
        private void 通用设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (showform("Setting"))
            {
                Setting setting = new Setting();
                setting.MdiParent = this;
                setting.mainForm = this;
                setting.Show();
            }

        }
        //帮助说明
        private void 帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            if( showform("Help"))
            {
            Help Help = new Help();
            Help.MdiParent = this;
            Help.mainForm = this;
            Help.Show();
            }
        }
        //查看日志设置
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            isfouce = true;
            if(showform("ShowData"))
            {
                ShowData ShowData = new ShowData();
                ShowData.MdiParent = this;
                ShowData.mainForm = this;
                ShowData.Show();
            }

        }

        /// <summary>
        /// Returns true when no MDI child has the given name, telling the caller to create one.
        /// Otherwise it moves that child to the corner, selects it and returns false.
        /// </summary>
        public bool showform(string name)
        {
            bool isshow = true;
            foreach (Form f in MdiChildren)
            {
                if (f.Name == name)
                {
                    f.Location = new Point(0, 0);
                    f.Select();
                    isshow = false;
                    break;
                }
            }
            return isshow;
        }
        /// <summary>
        /// Returns the named child after moving and selecting it, or null when none is open.
        /// </summary>
        public Form ShowForm(string name)
        {
            foreach (Form f in MdiChildren)
            {
                if (f.Name == name)
                {
                    f.Location = new Point(0, 0);
                    f.Select();
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// An existing Email child is shown even if hidden; MainForm_Load keeps one hidden for
        /// alarms.
        /// </summary>
        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            bool isshow = false;
            foreach (Form f in MdiChildren)
            {
                if (f.Name == "Email")
                {
                    f.Select();
                    f.Show();
                    isshow = true;
                    break;
                }
            }
            if (!isshow)
            {
                TEMPerV21.Email email = new TEMPerV21.Email();
                email.MdiParent = this;
                email.mainform = this;
                email.Show();
            }

        }

        /// <summary>
        /// Same reuse-or-create pattern for the MSN window.
        /// </summary>
        private void mSNToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            bool isshow = false;
            foreach (Form f in MdiChildren)
            {
                if (f.Name == "MSN")
                {
                    f.Select();
                    f.Show();
                    isshow = true;
                    break;
                }
            }
            if (!isshow)
            {
                TEMPerV21.MSN msn = new TEMPerV21.MSN();
                msn.MdiParent = this;
                msn.mainForm = this;
                msn.Show();
            }
        }

        private void 设备设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (showform("TestSensor"))
            {
                TestSensor TestSensor = new TestSensor();
                TestSensor.MdiParent = this;
                TestSensor.mainForm = this;
                TestSensor.Show();
            }
        }

        private void 修改设备网关ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            if( showform("ModifyGateway"))
            {
                ModifyGateway ModifyGateway = new ModifyGateway();
                ModifyGateway.MdiParent = this;
                ModifyGateway.mainForm = this;
                ModifyGateway.Show();
            }
        }

        private void 修改主机ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            if (showform("ModifyHostAddress"))
            {
                ModifyHostAddress ModifyHostAddress = new ModifyHostAddress();
                ModifyHostAddress.mainForm = this;
                ModifyHostAddress.MdiParent = this;
                ModifyHostAddress.Show();
            }
        }
    
        /// <summary>
        /// Opens a new deletion window each time, with no check for an open one.
        /// </summary>
        private void deleteDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteDevice DeleteDevice = new DeleteDevice();
            DeleteDevice.mainform = this;
            DeleteDevice.MdiParent = this;
            DeleteDevice.Show();
        }

        private void moduleSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (showform("Model_Settings"))
            {
                Model_Settings Model_Settings = new Model_Settings();
                Model_Settings.mainForm = this;
                Model_Settings.MdiParent = this;
                Model_Settings.Show();
            }
        }
        #endregion

        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only device nodes (level 1) can be deleted; on the root or on a probe node the menu
            // just closes. The node's Name is the device IP.
            string ip = treeView1.SelectedNode.Name;
            if (treeView1.SelectedNode.Level != 1)
            {
                cmsTreeView.Hide();
                return;
            }
            DeviceModel device = IpDAL.GetDeviceModelByIp(ip);
            if (device == null)
            {
                return;
            }
            string msg = "";
            string title = "";
            if (!Properties.Settings.Default.Language)
            {
                title = "删除提示";
                msg = msg + "您确定要删除 \n IP: " + device.Ip + "\n";
            }
            else
            {
                title = "Delete prompt";
                msg = msg + "Are you sure you want to delete \n IP: " + device.Ip + "\n";
            }
            if (device.DeviceName != null)
            {
                if (!Properties.Settings.Default.Language)
                {
                    msg = msg + "设备名称：" + device.DeviceName + "\n";
                }
                else
                {
                    msg = msg + "DeviceName:" + device.DeviceName + "\n";
                }
               
            }
            if (!Properties.Settings.Default.Language)
            {
                msg += "该设备吗？";
            }
            else
            {
                msg += "the device ?";
            }
            DialogResult res = MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (res == DialogResult.Yes)
            {
                this.DeleteDevice(device);
            }

        }
        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public void DeleteDevice(DeviceModel device)
        {

            // The device leaves the polling list first; if it was not in the list, nothing else is
            // removed. Cleanup then removes its forms from the three lists, closes its MDI
            // children and removes its menu items, tree node, grid rows, XML entry and socket. An
            // exception partway reports failure after the earlier steps are already done.
            if (ArryModel.devicelist.Remove(device))
            {
                
                try
                {
                    // This instance serves only for its RemoveXML call below.
                    DeleteDevice deleteDevice = new DeleteDevice();
                    LogForm.DeleteFormByIp(device.Ip, LogForm.shilist);
                    LogForm.DeleteFormByIp(device.Ip, LogForm.curlist);
                    LogForm.DeleteFormByIp(device.Ip, LogForm.loglist);
                    CloseForm(device.Ip);
                    tsmcurr.DropDownItems.RemoveByKey(device.Ip);
                    tsmlogin.DropDownItems.RemoveByKey(device.Ip);
                    if (!_1W340.Properties.Settings.Default.IsOneForm)
                    {
                        tsmshi.DropDownItems.RemoveByKey(device.Ip);
                    }
                    // The search covers every level and takes the first node named by the IP.
                    TreeNode[] f = treeView1.Nodes[0].Nodes.Find(device.Ip, true);
                    f[0].Nodes.Clear();
                    f[0].Remove();
                    if (_1W340.Properties.Settings.Default.IsOneForm)
                    {
                        RemoveGvRow(device);
                    }                  
                    deleteDevice.RemoveXML(xmlurl, device);
                    DBHerpal.sockets.Remove(device.Ip);
                    if (Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Deleted successfully!");
                    }
                    else
                    {
                        MessageBox.Show("删除成功!");
                    }
                }
                catch (Exception)
                {
                    if (Properties.Settings.Default.Language)
                    {
                        MessageBox.Show("Deleted failed!");
                    }
                    else
                    {
                        MessageBox.Show("删除失败!");
                    }
                }


            }
            else
            {
                if (Properties.Settings.Default.Language)
                {
                    MessageBox.Show("Deleted failed!");
                }
                else
                {
                    MessageBox.Show("删除失败!");
                }
            }

        }
        /// <summary>
        /// Closes and disposes every MDI child whose Name is the IP; the log, curve and real-time
        /// forms all carry it.
        /// </summary>
        public void CloseForm(string ip)
        {
            foreach (Form f in MdiChildren)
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
        /// 编辑改变节点的值
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            #region D 1、检查合法性。每一节点名不允许为空。 2、对于编辑结束得结果，接受。3、对于编辑结束得结果，取消。 4、保留当前编辑状态等待修改
            //D 1、检查合法性。每一节点名不允许为空。
            if (e.Label == "")
            {
                e.CancelEdit = true;
                return;
            }
            else if (e.Label == null)
            {
                // A null label means the edit ended with no new text, so nothing changes.
                return;
            }
            // The root node cannot be renamed.
            if (e.Node.Level == 0)
            {
                e.CancelEdit = true;
                return;
            }
            DeviceModel device = null;
            TantouModel tantou = null;
            string oldname = null;
            // Level 1 renames the device. Deeper nodes rename a probe of the parent device, found
            // through the parent's and the node's Names. The model is changed before the XML
            // calls.
            if (e.Node.Level == 1)
            {
                device = ArryModel.GetDevice(e.Node.Name);
                oldname = device.DeviceName;
                device.DeviceName = e.Label;
            }
            else
            {
                TreeNode n = e.Node.Parent;
                device = ArryModel.GetDevice(n.Name);
                tantou = ArryModel.GetProbe(n.Name, e.Node.Name);
                oldname = tantou.ProbeUserName;
                tantou.ProbeUserName = e.Label;
            }
            try
            {
                //1、xml修改保存成功
                //2、Form修改，toolstrip修改，表格显示修改
                //3、treeview节点编辑结束，  
                bool issucess = XMLOperating.changnode(xmlurl);
                bool issucess1 = XMLOperating.changnodealert(xmlurlalarm);
                // Forms, menus and grid are updated only when both XML calls report success. A
                // false result leaves the model renamed and the views unchanged.
                if (issucess)
                {
                    if (issucess1)
                    {
                        UpdateFormText(device);
                        UpdateToolStrip(device);
                        if (_1W340.Properties.Settings.Default.IsOneForm)
                        {
                            UpdateRealTemp(device);
                        }
                        treeView1.SelectedNode = null;
                    }
                }
            }
            catch (Exception)
            {
                if (!_1W340.Properties.Settings.Default.Language)
                {
                    MessageBox.Show("系统错误！修改失败");
                }
                else
                {
                    MessageBox.Show("System Error! Modification failed");
                }
                // On failure the edit is cancelled and the edited name (the device's, or the
                // probe's user name) is restored to what it was before the edit.
                e.CancelEdit = true;
                if (device != null && tantou == null)
                {
                    device.DeviceName = oldname;
                }
                if (tantou != null)
                {
                    tantou.ProbeUserName = oldname;
                }
            }
            #endregion
        }
        #region  修改字段相关数据
        /// <summary>
        /// 更新主界面显示
        /// </summary>
        public void UpdateFormText(DeviceModel device)
        {

            // Brings the titles and labels of the device's log, curve and real-time forms in line
            // with its current names.
            foreach (Form f in LogForm.loglist)//日志
            {
                if (f.Name == device.Ip)
                {
                    if (device.DeviceName == null)
                    {
                        f.Text = device.Ip + " Log";
                    }
                    else
                    {
                        f.Text = device.DeviceName + "(" + device.Ip + ") Log";
                    }
                    DataGridView gv = (DataGridView)f.Controls.Find("gv", false)[0];
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        string name = tantou.ProbeUserName == null ? tantou.Tantouname : tantou.ProbeUserName;
                        // LoadLog names the columns of a device with SH10 probes "<id>-Temp" and "<id>-Hum".
                        if (device.Sht10Count == 0)
                        {
                            gv.Columns[tantou.TantouId].HeaderText = name;
                        }
                        else
                        {
                            gv.Columns[tantou.TantouId + "-Temp"].HeaderText = name + "-Temp";
                            gv.Columns[tantou.TantouId + "-Hum"].HeaderText = name + "-Hum";
                        }
                    }
                    break;
                }
            }
            foreach (Form f in LogForm.curlist)//曲线
            {
                if (f.Name == device.Ip)
                {
                    if (device.DeviceName == null)
                    {
                        f.Text = device.Ip + " Curve";
                    }
                    else
                    {
                        f.Text = device.DeviceName + "(" + device.Ip + ") Curve";
                    }
                    // Series titles are matched to probes through LabelsSource, the probe ID set
                    // in Loadcur.
                    AxTeeChart.AxTChart tchart1 = (AxTeeChart.AxTChart)f.Controls.Find("Curve", false)[0];
                    for (int c = 0; c < tchart1.SeriesCount; c++)
                    {

                        string s = tchart1.Series(c).LabelsSource;
                        foreach (TantouModel tantou in device.Tantoulist)
                        {
                            if (tantou.TantouId == s)
                            {
                                if (tantou.ProbeUserName == null)
                                {
                                    tchart1.Series(c).Title = tantou.Tantouname;
                                }
                                else
                                {
                                    tchart1.Series(c).Title = tantou.ProbeUserName;
                                }
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            foreach (Form f in LogForm.shilist)//实时显示
            {
                if (device.Ip == f.Name)
                {
                    if (device.DeviceName == null)
                    {
                        f.Text = device.Ip + " Real-time";
                    }
                    else
                    {
                        f.Text = device.DeviceName + "(" + device.Ip + ") Real-time";
                    }
                    break;
                }
            }

        }
        /// <summary>
        /// 更新左侧菜单显示
        /// </summary>
        public void UpdateToolStrip(DeviceModel device)
        {

            // Menu items were added with the IP as Name, and [0] throws if one is missing.
            // Per-device real-time items exist only outside one-grid mode, hence the guard.
            ToolStripItem[] shi = tsmshi.DropDownItems.Find(device.Ip, false);
            ToolStripItem[] log1 = tsmlogin.DropDownItems.Find(device.Ip, false);
            ToolStripItem[] curv = tsmcurr.DropDownItems.Find(device.Ip, false);
            if (device.DeviceName == null)
            {
                if (!_1W340.Properties.Settings.Default.IsOneForm)
                {
                    shi[0].Text = device.Ip;
                }
                log1[0].Text = device.Ip;
                curv[0].Text = device.Ip;
            }
            else
            {
                if (!_1W340.Properties.Settings.Default.IsOneForm)
                {
                    shi[0].Text = device.DeviceName + "(" + device.Ip + ")";
                }
                log1[0].Text = device.DeviceName + "(" + device.Ip + ")";
                curv[0].Text = device.DeviceName + "(" + device.Ip + ")";
            }
        }
        #endregion


        /// <summary>
        /// Selects device and probe nodes on any mouse button, so context-menu actions work on the
        /// node that was clicked.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Level == 1 || e.Node.Level == 2)
            {
                treeView1.SelectedNode = e.Node;
            }
        }
        /// <summary>
        /// 重启
        /// </summary>
        private void 重启ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts a new instance of the executable before stopping the poll thread and exiting.
            System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

            if (thread != null)
            {
                thread.Abort();
            }
            Application.Exit();

            
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msgStr = "要退出系统吗？";
            string captionStr = "提示";
            if (Properties.Settings.Default.Language)
            {
                msgStr = "To exit the system";
                captionStr = "Prompt";
            }
            // Yes kills the process outright, so MainForm_FormClosing does not run.
            DialogResult res = MessageBox.Show(msgStr, captionStr, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();             
            }
        }
        #region 绑定实时温度-新版本
        /// <summary>
        /// 绑定实时温度-新版本
        ///  <param name="device"></param>
        /// </summary>
        public void LoadRealTempForm(DeviceModel device)
        {
            // Adds the device's rows to the shared grid: one per probe keyed IP:probe name, or one
            // keyed IP when the device has no probes. Keys use Tantouname, not the user name, so
            // renames leave them valid. Cells 0 to 2 hold device name, IP and probe name, and
            // BindRealTemp fills 3 to 10.
            string defaultName = "";
            if (!Properties.Settings.Default.Language)
            {
                defaultName = "未命名" + unnamedCount.ToString();
            }
            else
            {
                defaultName = "Unnamed" + unnamedCount.ToString();
            }
            
            // Unnamed devices get a numbered default name, and the counter moves only when that
            // name is used: Unnamed0, then Unnamed1.
            if (device.DeviceName != null && device.DeviceName != "")
            {
                defaultName = device.DeviceName;
            }
            else
            {
                unnamedCount++;
            }
            if (device.Tantoulist.Count == 0)
            {
                DataGridViewRow row = new DataGridViewRow();
                string TantouId = "";
                Object[] o = { defaultName, device.Ip, TantouId };
                row.CreateCells(realTimeDataForm.rowUnitView1, o);
                row.Tag = device.Ip;
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                realTimeDataForm.rowUnitView1.Rows.Add(row);
                row.Selected = false;
                ArryModel.gvrows.Add(row.Tag.ToString(), row);
                return;
            }
            foreach (TantouModel tantou in device.Tantoulist)
            {
                DataGridViewRow row = new DataGridViewRow();
                string TantouName = "";
                if (tantou.ProbeUserName != "" && tantou.ProbeUserName != null)
                {
                    TantouName = tantou.ProbeUserName;
                }
                else
                {
                    TantouName = tantou.Tantouname;
                }
                Object[] o = { defaultName, device.Ip, TantouName };
                row.CreateCells(realTimeDataForm.rowUnitView1, o);
                row.Tag = device.Ip + ":" + tantou.Tantouname;
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                realTimeDataForm.rowUnitView1.Rows.Add(row);
                row.Selected = false;
                ArryModel.gvrows.Add(row.Tag.ToString(), row);
            }
        }
        /// <summary>
        /// 读取温度的时候把对应的颜色改掉
        /// </summary>
        /// <param name="device"></param>
        public void ReadTempChangColor(DeviceModel device)
        {
            // Marks the device's rows pink with blue text while its reading is applied; SelectNode
            // turns them white when the next device is polled.
            if (device.Tantoulist.Count > 0)
            {
                string key;
                foreach (TantouModel tantou in device.Tantoulist)
                {
                    key = device.Ip + ":" + tantou.Tantouname;
                    ArryModel.gvrows[key].DefaultCellStyle.BackColor = Color.LightPink;
                    ArryModel.gvrows[key].DefaultCellStyle.ForeColor = Color.Blue;
                }
            }
            else
            {
                ArryModel.gvrows[device.Ip].DefaultCellStyle.BackColor = Color.LightPink;
                ArryModel.gvrows[device.Ip].DefaultCellStyle.ForeColor = Color.Blue;
            }
        }
        /// <summary>
        /// 设备不在线内容改变
        /// </summary>
        /// <param name="device"></param>
        public void SetDeviceoffText(DeviceModel device)
        {
            // Shows "off line" in the temperature cell, in green; the other cells keep their last
            // values.
            if (device.Tantoulist.Count == 0)
            {
                ArryModel.gvrows[device.Ip].Cells[3].Value = "off line";
                ArryModel.gvrows[device.Ip].DefaultCellStyle.ForeColor = Color.Green;
                return;
            }
            string key;
            foreach (TantouModel tan in device.Tantoulist)
            {
                key = device.Ip + ":" + tan.Tantouname;
                ArryModel.gvrows[key].Cells[3].Value = "off line";
                ArryModel.gvrows[key].DefaultCellStyle.ForeColor = Color.Green;
            }
        }
        /// <summary>
        /// Fills the shared grid rows of each probe (temperature, max, min, avg, then the humidity
        /// values) on the UI thread. A row turns red when any limit is broken and green otherwise.
        /// </summary>
        public void BindRealTemp(DeviceModel device)
        {

            string temp = "";
            string maxtem = "";
            string mintem = "";
            string avgtem = "";
            double min = 0;
            double max = 0;
            foreach (TantouModel tantou in device.Tantoulist)
            {
                string huminit = "";
                string maxhum = "";
                string minhum = "";
                string avghum = "";
                // Valid inclusive range per type; FM75 and SH10 use whole-number bounds here.
                if (tantou.TantouType == "Max6675")
                {
                    min = 0.4;
                    max = 1023.4;
                }
                else if (tantou.TantouType == "DS18B20")
                {
                    min = -49.4;
                    max = 119.4;
                }
                else if (tantou.TantouType == "FM75")
                {
                    min = -40;
                    max = 120;
                }
                else if (tantou.TantouType == "SH10")
                {
                    min = -40;
                    max = 123;
                }
                if (tantou.Isload == false)
                {
                    if ((tantou.Tem >= min && tantou.Tem <= max))
                    {
                        if (_1W340.Properties.Settings.Default.Units == false)
                        {
                            tantou.Avgtem = tantou.Maxtem = tantou.Mintem = tantou.Tem;                            
                            temp = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                            mintem = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                            avgtem = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                            maxtem = (32 + tantou.Tem * canshu).ToString("F2") + "F";

                        }
                        else
                        {
                            tantou.Maxtem = tantou.Mintem = tantou.Avgtem = tantou.Tem;
                            temp = (tantou.Tem).ToString("F2") + "C";
                            mintem = (tantou.Mintem).ToString("F2") + "C";
                            maxtem = (tantou.Maxtem).ToString("F2") + "C";
                            avgtem = (tantou.Avgtem).ToString("F2") + "C";
                        }
                        // SH10 probes are marked loaded only when the humidity is valid as well,
                        // so their statistics are seeded again on each poll until a valid humidity
                        // arrives.
                        if (tantou.TantouType != "SH10")
                        {
                            tantou.Isload = true;
                            tantou.Avgcount = 1;
                        }
                    }
                    else
                    {
                        temp = "error";
                        maxtem = "error";
                        avgtem = "error";
                        mintem = "error";
                    }
                    if (tantou.TantouType == "SH10")
                    {

                        if (tantou.Hum >= 1 && tantou.Hum < 100 && tantou.Hum != null)
                        {
                            tantou.Maxhum = tantou.Minhum = tantou.Avghum = tantou.Hum.Value;
                            huminit = tantou.Hum.Value.ToString("F2");

                            maxhum = tantou.Maxhum.ToString("F2");
                            minhum = tantou.Minhum.ToString("F2");
                            avghum = tantou.Avghum.ToString("F2");
                            tantou.Isload = true;
                            tantou.Avgcount = 1;
                        }
                        else
                        {
                            huminit = "error";

                            maxhum = "error";
                            minhum = "error";
                            avghum = "error";
                        }
                    }
                }
                else
                {
                    if ((tantou.Tem >= min && tantou.Tem <= max))
                    {
                        // Running mean as in NewBindShi: the count is raised first, then avg +=
                        // (tem - avg) / count.
                        try
                        {
                            tantou.Avgcount += 1;
                        }
                        catch (Exception ex)
                        {
                            tantou.Avgcount = 2;
                            MessageBox.Show(ex.Message);

                        }
                        if (_1W340.Properties.Settings.Default.Units == false)
                        {
                            tantou.Maxtem = tantou.Maxtem < tantou.Tem ? tantou.Tem : tantou.Maxtem;
                            tantou.Mintem = tantou.Mintem > tantou.Tem ? tantou.Tem : tantou.Mintem;
                            tantou.Avgtem = ((tantou.Tem - tantou.Avgtem) / tantou.Avgcount) + tantou.Avgtem;                           
                            temp = (32 + tantou.Tem * canshu).ToString("F2") + "F";
                            maxtem = (32 + tantou.Maxtem * canshu).ToString("F2") + "F";
                            avgtem = (32 + tantou.Avgtem * canshu).ToString("F2") + "F";
                            mintem = (32 + tantou.Mintem * canshu).ToString("F2") + "F";
                        }
                        else
                        {
                            tantou.Maxtem = tantou.Maxtem < tantou.Tem ? tantou.Tem : tantou.Maxtem;
                            tantou.Mintem = tantou.Mintem > tantou.Tem ? tantou.Tem : tantou.Mintem;
                            tantou.Avgtem = ((tantou.Tem - tantou.Avgtem) / tantou.Avgcount) + tantou.Avgtem;
                            temp = (tantou.Tem).ToString("F2") + "C";
                            maxtem = (tantou.Maxtem).ToString("F2") + "C";
                            avgtem = (tantou.Avgtem).ToString("F2") + "C";
                            mintem = (tantou.Mintem).ToString("F2") + "C";
                        }
                    }
                    else
                    {
                        temp = "error";
                        maxtem = "error";
                        avgtem = "error";
                        mintem = "error";
                    }
                    if (tantou.TantouType == "SH10")
                    {

                        if (tantou.Hum >= 1 && tantou.Hum < 100 && tantou.Hum != null)
                        {
                            tantou.Maxhum = tantou.Maxhum < tantou.Hum.Value ? tantou.Hum.Value : tantou.Maxhum;
                            tantou.Minhum = tantou.Minhum > tantou.Hum.Value ? tantou.Hum.Value : tantou.Minhum;
                            tantou.Avghum = ((tantou.Hum.Value - tantou.Avghum) / tantou.Avgcount) + tantou.Avghum;
                            huminit = tantou.Hum.Value.ToString("F2");
                            maxhum = tantou.Maxhum.ToString("F2");
                            minhum = tantou.Minhum.ToString("F2");
                            avghum = tantou.Avghum.ToString("F2");
                        }
                        else
                        {
                            huminit = "error";

                            maxhum = "error";
                            minhum = "error";
                            avghum = "error";
                        }
                    }
                }
                // Device max and min are recomputed over all probes, for every probe; 0 counts as
                // unset.
                foreach (TantouModel tan in device.Tantoulist)
                {
                    if (device.Maxtem == 0)
                    {
                        device.Maxtem = tan.Maxtem;
                    }
                    if (device.Mintem == 0)
                    {
                        device.Mintem = tan.Mintem;
                    }
                    if (device.Maxtem < tan.Maxtem)
                    {
                        device.Maxtem = tan.Maxtem;
                    }
                    if (device.Mintem > tan.Mintem)
                    {
                        device.Mintem = tan.Mintem;
                    }
                }
                // Rows are found by the IP:Tantouname key set in LoadRealTempForm.
                string ipstring = device.Ip + ":" + tantou.Tantouname;
                ArryModel.gvrows[ipstring].Cells[3].Value = temp;
                ArryModel.gvrows[ipstring].Cells[4].Value = maxtem;
                ArryModel.gvrows[ipstring].Cells[5].Value = mintem;
                ArryModel.gvrows[ipstring].Cells[6].Value = avgtem;
                ArryModel.gvrows[ipstring].Cells[7].Value = huminit;
                ArryModel.gvrows[ipstring].Cells[8].Value = maxhum;
                ArryModel.gvrows[ipstring].Cells[9].Value = minhum;
                ArryModel.gvrows[ipstring].Cells[10].Value = avghum;
                // Red colouring checks per-probe and all-probe limits together, whatever the email
                // settings that sendmsg follows.
                bool hashigh = false;
                if (tantou.AlarmValue != null)
                {
                    if (tantou.Tem > tantou.AlarmValue && tantou.AlarmValue != null)
                    {
                        hashigh = true;
                    }
                }
                if (tantou.DelayValue != null)
                {
                    if (tantou.Tem < tantou.DelayValue && tantou.DelayValue != null)
                    {
                        hashigh = true;
                    }
                }
                if (_1W340.Properties.Settings.Default.TemAlerting != "" && _1W340.Properties.Settings.Default.TemAlerting != null)
                {
                    double value = Convert.ToDouble(_1W340.Properties.Settings.Default.TemAlerting);
                    if (tantou.Tem > value)
                    {
                        hashigh = true;
                    }
                }
                if (_1W340.Properties.Settings.Default.Emaildelaying != "" && _1W340.Properties.Settings.Default.Emaildelaying != null)
                {
                    double value1 = Convert.ToDouble(_1W340.Properties.Settings.Default.Emaildelaying);
                    if (tantou.Tem < value1)
                    {
                        hashigh = true;
                    }
                }
                // Pauses the UI thread 100 ms per probe, so a device with 8 probes holds it for
                // 0.8 s.
                System.Threading.Thread.Sleep(100);
               
                if (hashigh)
                {
                    ArryModel.gvrows[ipstring].DefaultCellStyle.ForeColor = Color.Red;
                }
                else
                {
                    ArryModel.gvrows[ipstring].DefaultCellStyle.ForeColor = Color.Green;
                }
            }
            // A device without probes gets only "off line" in its single row.
            if (device.Tantoulist.Count == 0)
            {
                ArryModel.gvrows[device.Ip].Cells[3].Value = "off line";
                ArryModel.gvrows[device.Ip].DefaultCellStyle.ForeColor = Color.Green;
                return;
            }
        }
        /// <summary>
        /// 通信错误，删除该设备所有记录
        /// </summary>
        /// <param name="device"></param>
        public void RemoveGvRow(DeviceModel device)
        {

            // Keys are collected first, because the dictionary cannot change while it is being
            // enumerated. The part before ':' matches both the plain IP key and the IP:probe keys.
            List<string> keylist = new List<string>();
            foreach (string key in ArryModel.gvrows.Keys)
            {
                string[] strs = key.Split(':');
                if (strs[0] == device.Ip)
                    keylist.Add(key);

            }
            foreach (string key in keylist)
            {
                DataGridViewRow row = ArryModel.gvrows[key];

                realTimeDataForm.rowUnitView1.Rows.Remove(row);
                ArryModel.gvrows.Remove(key);
            }
        }
        /// <summary>
        /// Re-keys a device's rows after an IP change and writes the new IP into cell 1, so keys A
        /// and A:T1 become B and B:T1. Keys are gathered, removed and then re-added, since the
        /// dictionary cannot change during enumeration.
        /// </summary>
        public void UpdateRealTemp(string ip, string newip)
        {
            Dictionary<string, DataGridViewRow> values = new Dictionary<string, DataGridViewRow>();
            List<string> keylist = new List<string>();
            foreach (string key in ArryModel.gvrows.Keys)
            {
                // The ':' test keeps an IP from matching another IP that merely starts with it.
                if (key == ip || key.StartsWith(ip + ":"))
                {
                    keylist.Add(key);
                    string newkey = newip + key.Substring(ip.Length);
                    ArryModel.gvrows[key].Cells[1].Value = newip;
                    DataGridViewRow row = ArryModel.gvrows[key];
                    values.Add(newkey, row);
                }
            }

            foreach (string key in keylist)
            {
                ArryModel.gvrows.Remove(key);
            }

            foreach (string key in values.Keys)
            {
                DataGridViewRow row = values[key];
                ArryModel.gvrows.Add(key, row);
            }
        }
        /// <summary>
        /// 更新实时温度显示
        /// </summary>
        public void UpdateRealTemp(DeviceModel device)
        {
            // Writes the device name into cell 0 (the index cout - cout is 0) and the probe
            // display name into cell 2. An empty device name leaves cell 0 as it is.
            if (device.Tantoulist.Count == 0)
            {
                int cout = ArryModel.gvrows[device.Ip].Cells.Count;
                if (device.DeviceName != "" && device.DeviceName != null)
                {
                    ArryModel.gvrows[device.Ip].Cells[cout - cout].Value = device.DeviceName;
                }
                return;
            }
            foreach (TantouModel tantou in device.Tantoulist)
            {
                foreach (string key in ArryModel.gvrows.Keys)
                {
                    if (key == device.Ip + ":" + tantou.Tantouname)
                    {
                        int cout = ArryModel.gvrows[key].Cells.Count;
                        if (device.DeviceName != "" && device.DeviceName != null)
                        {
                            ArryModel.gvrows[key].Cells[cout - cout].Value = device.DeviceName;
                        }
                        string tantouname = "";
                        if (tantou.ProbeUserName != "" && tantou.ProbeUserName != null)
                        {
                            tantouname = tantou.ProbeUserName;
                        }
                        else
                        {
                            tantouname = tantou.Tantouname;
                        }
                        ArryModel.gvrows[key].Cells[2].Value = tantouname;

                    }
                    // Pauses 50 ms for each key checked and another 50 ms per probe, on the
                    // calling thread.
                    System.Threading.Thread.Sleep(50);
                }
                System.Threading.Thread.Sleep(50);
            }
        }
        private void 实时界面设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (showform("Form_Real_time_Setting"))
            {
                Form_Real_time_Setting Form_Real_time_Setting = new Form_Real_time_Setting();
                Form_Real_time_Setting.mainform = this;
                Form_Real_time_Setting.MdiParent = this;
                Form_Real_time_Setting.Show();
            }

        }
        #endregion

        /// <summary>
        /// Shows the shared grid; MainForm_Load removes this handler outside one-grid mode.
        /// </summary>
        private void tsmshi_Click(object sender, EventArgs e)
        {
            realTimeDataForm.Show();
        }
        /// <summary>
        /// 节点修改
        /// </summary>
        private void 编辑ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts an in-place rename of the selected node; treeView1_AfterLabelEdit applies the
            // result.
            treeView1.SelectedNode.BeginEdit();
        }

        private void 编辑ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            treeView1.SelectedNode.BeginEdit();
        }
        private void KillMessageBox()
        {
            // 根据标题栏找到指定消息框窗口
            IntPtr ptr = FindWindow(null, _caption);
            if (ptr != IntPtr.Zero)
            {
                // 如果找到指定窗口，则向该窗口发送关闭消息
                PostMessage(ptr, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // One attempt, then the timer stops; it runs again only if enabled elsewhere.
            KillMessageBox();
            timer1.Enabled = false;
        }
        #region 修改设备IP
        private void 修改设备IPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selected node's Name, the device IP, goes into the communication window's IP
            // box; the window is opened first if needed.
            string ip = treeView1.SelectedNode.Name;

            isfouce = true;
            CommunicationSet clset = (CommunicationSet)ShowForm("CommunicationSet");
            if (clset == null)
            {
                clset = new CommunicationSet();
                clset.MdiParent = this;
                clset.mainForm = this;
                clset.Show();
            }
            clset.cboips.Text = ip;
        }
        private void 修改子网掩码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isfouce = true;
            // Raises an open netmask window, or creates one.
            UpdateNetmask UpdateNetmask = (UpdateNetmask)ShowForm("UpdateNetmask");
            if (UpdateNetmask == null)
            {
                UpdateNetmask = new UpdateNetmask();
                UpdateNetmask.MdiParent = this;
                UpdateNetmask.mainForm = this;
                UpdateNetmask.Show();
            }
           
        }
       
        #endregion
        private void 帮助ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
           HelpForm HelpForm= (HelpForm)ShowForm("HelpForm");
            if(HelpForm==null)
            {
                HelpForm = new HelpForm();
                HelpForm.MdiParent = this;
                HelpForm.Show();
            }            
        }
        #region 绑定报警点
        /// <summary>
        /// Reads the relay-limit XML with the same matching as LoadXML. Here the inner text
        /// "on,hysteresis" fills paojintem and chizhetem, which getRelayInfo and the relay panel
        /// use. For example, "30,2" switches the relay on at 30 and off at 28.
        /// </summary>
        public void LoadXMLForAlert()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(MainForm.xmlurlalarm);
            XmlNodeList xnl = xmlDoc.GetElementsByTagName("address");
            if (xnl == null)
            {
                return;
            }
            foreach (XmlNode xn in xnl)
            {
                foreach (DeviceModel device in ArryModel.devicelist)
                {
                    if (device != null)
                    {
                        if (device.Ip == xn.Attributes["value"].Value || device.MAC == xn.Attributes["value"].Value)
                        {
                            try
                            {
                                if (xn.Attributes["DeviceName"].Value != "")
                                {
                                    device.DeviceName = xn.Attributes["DeviceName"].Value;
                                }
                            }
                            catch (Exception)
                            { }
                            foreach (XmlNode xnnode in xn.ChildNodes)
                            {
                                foreach (TantouModel tan in device.Tantoulist)
                                {
                                    if (tan != null)
                                    {
                                        string str = tan.TantouId;
                                        if (tan.TantouType == "FM75")
                                        {
                                            str = "F" + tan.TantouId;
                                        }
                                        if (tan.TantouType == "SH10")
                                        {
                                            str = "S" + tan.TantouId;
                                        }
                                        if (tan.TantouType == "Max6675")
                                        {
                                            str = "M" + tan.TantouId;
                                        }
                                        if (str == xnnode.Attributes["value"].Value)
                                        {
                                            try
                                            {
                                                string[] s = xnnode.InnerText.Split(',');
                                                // A single space leaves that value unset. A parse
                                                // error skips the rest of this probe's fields,
                                                // including ProbeName.
                                                if (s[0] != " ")
                                                {
                                                    tan.paojintem = Convert.ToDouble(s[0]);
                                                }
                                                if (s[1] != " ")
                                                {
                                                    tan.chizhetem = Convert.ToDouble(s[1]);
                                                }
                                                try
                                                {
                                                    if (xnnode.Attributes["ProbeName"].Value != "")
                                                    {
                                                        tan.ProbeUserName = xnnode.Attributes["ProbeName"].Value;
                                                    }
                                                }
                                                catch (Exception)
                                                { }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }

                                }

                            }
                        }

                    }
                }
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
