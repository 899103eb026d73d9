/*
 * Lets the user turn five optional modules (email, log, MSN, real-time curve and real-time data)
 * on or off, and applies the choice to the main window. When the form loads, SetCkbChecked copies
 * the stored application settings into the checkboxes. The apply button writes the checkboxes back
 * to the settings and saves them. ChangMainForm then shows or hides MainForm menu items and hides
 * open windows of modules that are now off. ChangMainForm is static and reads only the settings,
 * so it also works without an instance of this form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TcpTest.Model;
using System.Threading;

namespace _1W340
{
    public class Model_Settings : Form
    {

        /// <summary>
        /// Must be set by whoever creates this form; button1_Click passes it to ChangMainForm,
        /// which uses it without a null check.
        /// </summary>
        public MainForm mainForm;
        public Model_Settings()
        {
            InitializeComponent();
           
        }
        #region 加载
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void Model_Settings_Load(object sender, EventArgs e)
        {
            SetCkbChecked();
        }
        #endregion

        #region CheckBox选中
        /// <summary>
        /// 根据配置文件勾选
        /// </summary>
        public void SetCkbChecked()
        {
            
            // Each checkbox mirrors one boolean setting. SetModelsValues writes the same five
            // settings back, so adding a module means editing both methods and ChangMainForm.
            ckbemail.Checked = Properties.Settings.Default.EmailModel;
            ckblog.Checked = Properties.Settings.Default.LogModel;
            ckbmsn.Checked = Properties.Settings.Default.MSNModel;
            ckbrealtimecurve.Checked = Properties.Settings.Default.RealCurveModel;
            ckbRealtimedata.Checked = Properties.Settings.Default.RealtimedataModel;

        }
        #endregion

        #region 功能模块
        /// <summary>
        /// 换界面模式
        /// </summary>
        public void SetModelsValues()
        {
           
            Properties.Settings.Default.RealCurveModel = ckbrealtimecurve.Checked;
            Properties.Settings.Default.RealtimedataModel = ckbRealtimedata.Checked;
            Properties.Settings.Default.EmailModel = ckbemail.Checked;
            Properties.Settings.Default.MSNModel = ckbmsn.Checked;
            Properties.Settings.Default.LogModel = ckblog.Checked;
            // Saved at once so the choice survives a restart; ChangMainForm reads the settings,
            // not the checkboxes.
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// 改变菜单栏
        /// </summary>
        /// <param name="mainForm"></param>
        public static void ChangMainForm(MainForm mainForm)
        {
            #region 菜单栏
            // Each setting drives the Visible flag of one menu: RealCurveModel sets tsmcurr,
            // RealtimedataModel sets tsmshi, MSNModel sets tsmMSN, LogModel sets tsmlogin and
            // EmailModel sets tsmEmail.
            if (Properties.Settings.Default.RealCurveModel)
            {
                mainForm.tsmcurr.Visible = true;
            }
            else
            {
                mainForm.tsmcurr.Visible = false;
            }
            if (Properties.Settings.Default.RealtimedataModel)
            {
                mainForm.tsmshi.Visible = true; 
            }
            else
            {
                mainForm.tsmshi.Visible = false; 
            }

            if (Properties.Settings.Default.MSNModel)
            {
                mainForm.tsmMSN.Visible = true;
            }
            else
            {
                mainForm.tsmMSN.Visible = false;
            }
            if (Properties.Settings.Default.LogModel)
            {
                mainForm.tsmlogin.Visible = true;
            }
            else
            {
                mainForm.tsmlogin.Visible = false;
            }
            if (Properties.Settings.Default.EmailModel)
            {
                mainForm.tsmEmail.Visible = true;
            }
            else
            {
                mainForm.tsmEmail.Visible = false;
            }
           

            #endregion
            #region 可见的模块赋值

            #region 日志单模块
            // Windows are only hidden here, never shown again. A hidden form stays in
            // LogForm.loglist, so turning the module back on restores its menu but not these
            // windows.
            if (Properties.Settings.Default.LogModel == false)
            {
                foreach (Form f in LogForm.loglist)
                {
                    f.Hide();
                    // The sleep runs on the calling thread. From button1_Click that is the UI
                    // thread, so hiding five log windows freezes the form for about half a second.
                    Thread.Sleep(100);
                }
            }
            #endregion
            #region 曲线单模块
            if (Properties.Settings.Default.RealCurveModel == false)
            {
                foreach (Form f in LogForm.curlist)
                {
                    f.Hide();
                    Thread.Sleep(100);
                }
            }
            #endregion
            #region 实时数据单模块与实时数据批量模块
            if (Properties.Settings.Default.RealtimedataModel == false)
            {
                // The windows in shilist and the single realTimeDataForm both belong to the
                // real-time data module, so both are hidden together.
                foreach (Form f in LogForm.shilist)
                {
                    f.Hide();
                    Thread.Sleep(100);
                }
                // realTimeDataForm may not have been created, so it is checked for null before hiding.
                if (mainForm.realTimeDataForm != null)
                {
                    mainForm.realTimeDataForm.Hide();
                }
                
            }
            #endregion
            #endregion
        }
        #endregion

        #region 事件
        /// <summary>
        /// 应用功能模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Order matters: ChangMainForm reads the saved settings, so they must be written
            // first.
            SetModelsValues();
            ChangMainForm(mainForm);
        }
        #endregion

        #region 释放
        /// <summary>
        /// Frees the designer's component container, then lets the base Form dispose its controls.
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Model_Settings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ckbemail = new System.Windows.Forms.CheckBox();
            this.ckbmsn = new System.Windows.Forms.CheckBox();
            this.ckbrealtimecurve = new System.Windows.Forms.CheckBox();
            this.ckblog = new System.Windows.Forms.CheckBox();
            this.ckbRealtimedata = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.ckbemail);
            this.groupBox1.Controls.Add(this.ckbmsn);
            this.groupBox1.Controls.Add(this.ckbrealtimecurve);
            this.groupBox1.Controls.Add(this.ckblog);
            this.groupBox1.Controls.Add(this.ckbRealtimedata);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ckbemail
            // 
            resources.ApplyResources(this.ckbemail, "ckbemail");
            this.ckbemail.Name = "ckbemail";
            this.ckbemail.Tag = "4";
            this.ckbemail.UseVisualStyleBackColor = true;
            // 
            // ckbmsn
            // 
            resources.ApplyResources(this.ckbmsn, "ckbmsn");
            this.ckbmsn.Name = "ckbmsn";
            this.ckbmsn.Tag = "3";
            this.ckbmsn.UseVisualStyleBackColor = true;
            // 
            // ckbrealtimecurve
            // 
            resources.ApplyResources(this.ckbrealtimecurve, "ckbrealtimecurve");
            this.ckbrealtimecurve.Name = "ckbrealtimecurve";
            this.ckbrealtimecurve.Tag = "2";
            this.ckbrealtimecurve.UseVisualStyleBackColor = true;
            // 
            // ckblog
            // 
            resources.ApplyResources(this.ckblog, "ckblog");
            this.ckblog.Name = "ckblog";
            this.ckblog.Tag = "1";
            this.ckblog.UseVisualStyleBackColor = true;
            // 
            // ckbRealtimedata
            // 
            resources.ApplyResources(this.ckbRealtimedata, "ckbRealtimedata");
            this.ckbRealtimedata.Name = "ckbRealtimedata";
            this.ckbRealtimedata.Tag = "0";
            this.ckbRealtimedata.UseVisualStyleBackColor = true;
            // 
            // Model_Settings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Model_Settings";
            this.Load += new System.EventHandler(this.Model_Settings_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckbemail;
        private System.Windows.Forms.CheckBox ckbmsn;
        private System.Windows.Forms.CheckBox ckbrealtimecurve;
        private System.Windows.Forms.CheckBox ckblog;
        private System.Windows.Forms.CheckBox ckbRealtimedata;
        private System.Windows.Forms.Button button1;

        #endregion
    }
}
