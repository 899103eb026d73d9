using System;
using System.Drawing;
using System.Windows.Forms;
using _1W340.Properties;

namespace _1W340
{
    /// <summary>
    /// Chooses one shared real-time table (Real_time_data) or one window per device (IsOneForm).
    /// The views are built when the devices load, so the choice takes effect after a restart.
    /// </summary>
    public class Form_Real_time_Setting : Form
    {
        public MainForm mainform;
        public RadioButton rbOneForm;
        public RadioButton rbEachDevice;
        public Button btnSave;

        public Form_Real_time_Setting()
        {
            bool en = Settings.Default.Language;
            GroupBox gb = new GroupBox();
            gb.Text = en ? "Real-time view" : "实时界面";
            gb.SetBounds(12, 12, 300, 84);
            rbOneForm = new RadioButton();
            rbOneForm.Text = en ? "One table for all devices" : "所有设备一个表格";
            rbOneForm.SetBounds(14, 22, 270, 22);
            rbEachDevice = new RadioButton();
            rbEachDevice.Text = en ? "One window per device" : "每台设备一个窗口";
            rbEachDevice.SetBounds(14, 50, 270, 22);
            gb.Controls.Add(rbOneForm);
            gb.Controls.Add(rbEachDevice);
            btnSave = new Button();
            btnSave.Text = en ? "Save" : "保存";
            btnSave.SetBounds(237, 106, 75, 26);
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.Add(gb);
            Controls.Add(btnSave);
            Name = "Form_Real_time_Setting";
            Text = en ? "Real-time view setting" : "实时界面设置";
            ClientSize = new Size(324, 144);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            rbOneForm.Checked = Settings.Default.IsOneForm;
            rbEachDevice.Checked = !Settings.Default.IsOneForm;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Settings.Default.IsOneForm == rbOneForm.Checked)
            {
                Close();
                return;
            }
            // Polling reads IsOneForm on every tick but the views it fills were built at load, so
            // the choice is saved only together with a restart (the 重启 menu).
            DialogResult dr = Settings.Default.Language
                ? MessageBox.Show("The new view takes effect after a restart. Save and restart now?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                : MessageBox.Show("新的实时界面重启后生效。现在保存并重启吗？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr != DialogResult.Yes)
            {
                return;
            }
            Settings.Default.IsOneForm = rbOneForm.Checked;
            Settings.Default.Save();
            ((ToolStripMenuItem)mainform.menuStrip1.Items["操作ToolStripMenuItem"]).DropDownItems["重启ToolStripMenuItem"].PerformClick();
        }
    }
}
