namespace TEMPerV21
{
    partial class MSN
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSN));
            this.checkBox_msnAutoLogin = new System.Windows.Forms.CheckBox();
            this.btn_MSNlogout = new System.Windows.Forms.Button();
            this.lb_hellomsnloading = new System.Windows.Forms.Label();
            this.panel_login = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.lloadTimeTips = new System.Windows.Forms.Label();
            this.MSNname = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.MSNpassword = new System.Windows.Forms.TextBox();
            this.btnMSNLoad = new System.Windows.Forms.Button();
            this.tVContactor = new System.Windows.Forms.TreeView();
            this.picMSNLoading = new System.Windows.Forms.PictureBox();
            this.picMSNOnline = new System.Windows.Forms.PictureBox();
            this.picMSNOffline = new System.Windows.Forms.PictureBox();
            this.panel_login.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMSNLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMSNOnline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMSNOffline)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_msnAutoLogin
            // 
            resources.ApplyResources(this.checkBox_msnAutoLogin, "checkBox_msnAutoLogin");
            this.checkBox_msnAutoLogin.Name = "checkBox_msnAutoLogin";
            this.checkBox_msnAutoLogin.UseVisualStyleBackColor = true;
            this.checkBox_msnAutoLogin.Click += new System.EventHandler(this.checkBox_msnAutoLogin_CheckedChanged);
            // 
            // btn_MSNlogout
            // 
            resources.ApplyResources(this.btn_MSNlogout, "btn_MSNlogout");
            this.btn_MSNlogout.Name = "btn_MSNlogout";
            this.btn_MSNlogout.UseVisualStyleBackColor = true;
            this.btn_MSNlogout.Click += new System.EventHandler(this.btn_MSNlogout_Click);
            // 
            // lb_hellomsnloading
            // 
            resources.ApplyResources(this.lb_hellomsnloading, "lb_hellomsnloading");
            this.lb_hellomsnloading.Name = "lb_hellomsnloading";
            // 
            // panel_login
            // 
            this.panel_login.Controls.Add(this.label21);
            this.panel_login.Controls.Add(this.lloadTimeTips);
            this.panel_login.Controls.Add(this.MSNname);
            this.panel_login.Controls.Add(this.label20);
            this.panel_login.Controls.Add(this.MSNpassword);
            this.panel_login.Controls.Add(this.btnMSNLoad);
            resources.ApplyResources(this.panel_login, "panel_login");
            this.panel_login.Name = "panel_login";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // lloadTimeTips
            // 
            resources.ApplyResources(this.lloadTimeTips, "lloadTimeTips");
            this.lloadTimeTips.ForeColor = System.Drawing.Color.Maroon;
            this.lloadTimeTips.Name = "lloadTimeTips";
            // 
            // MSNname
            // 
            resources.ApplyResources(this.MSNname, "MSNname");
            this.MSNname.Name = "MSNname";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // MSNpassword
            // 
            resources.ApplyResources(this.MSNpassword, "MSNpassword");
            this.MSNpassword.Name = "MSNpassword";
            // 
            // btnMSNLoad
            // 
            resources.ApplyResources(this.btnMSNLoad, "btnMSNLoad");
            this.btnMSNLoad.Name = "btnMSNLoad";
            this.btnMSNLoad.UseVisualStyleBackColor = true;
            this.btnMSNLoad.Click += new System.EventHandler(this.btnMSNLoad_Click_1);
            // 
            // tVContactor
            // 
            resources.ApplyResources(this.tVContactor, "tVContactor");
            this.tVContactor.Name = "tVContactor";
            this.tVContactor.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tVContactor.Nodes")))});
            // 
            // picMSNLoading
            // 
            resources.ApplyResources(this.picMSNLoading, "picMSNLoading");
            this.picMSNLoading.Name = "picMSNLoading";
            this.picMSNLoading.TabStop = false;
            // 
            // picMSNOnline
            // 
            resources.ApplyResources(this.picMSNOnline, "picMSNOnline");
            this.picMSNOnline.Name = "picMSNOnline";
            this.picMSNOnline.TabStop = false;
            // 
            // picMSNOffline
            // 
            resources.ApplyResources(this.picMSNOffline, "picMSNOffline");
            this.picMSNOffline.Name = "picMSNOffline";
            this.picMSNOffline.TabStop = false;
            // 
            // MSN
            // 
            this.AcceptButton = this.btnMSNLoad;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox_msnAutoLogin);
            this.Controls.Add(this.btn_MSNlogout);
            this.Controls.Add(this.lb_hellomsnloading);
            this.Controls.Add(this.panel_login);
            this.Controls.Add(this.tVContactor);
            this.Controls.Add(this.picMSNLoading);
            this.Controls.Add(this.picMSNOnline);
            this.Controls.Add(this.picMSNOffline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSN";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MSN_FormClosing);
            this.Load += new System.EventHandler(this.MSN_Load);
            this.panel_login.ResumeLayout(false);
            this.panel_login.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMSNLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMSNOnline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMSNOffline)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox checkBox_msnAutoLogin;
        private System.Windows.Forms.Button btn_MSNlogout;
        private System.Windows.Forms.Label lb_hellomsnloading;
        private System.Windows.Forms.Panel panel_login;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lloadTimeTips;
        private System.Windows.Forms.TextBox MSNname;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox MSNpassword;
        private System.Windows.Forms.Button btnMSNLoad;
        private System.Windows.Forms.TreeView tVContactor;
        private System.Windows.Forms.PictureBox picMSNLoading;
        private System.Windows.Forms.PictureBox picMSNOnline;
        private System.Windows.Forms.PictureBox picMSNOffline;
    }
}
