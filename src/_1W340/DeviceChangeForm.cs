using System;
using System.Drawing;
using System.Windows.Forms;
using _1W340.Properties;

namespace _1W340
{
    /// <summary>
    /// Base of the forms that change a device, following CommunicationSet: polling is paused
    /// while the form is open and the Start/Stop buttons are kept and restored on close.
    /// </summary>
    public class DeviceChangeForm : Form
    {
        public MainForm mainForm;
        public bool blstart;
        public bool blend;
        public bool isrun;

        public DeviceChangeForm()
        {
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        /// <summary>Chooses the English or the Chinese text by the language setting.</summary>
        public static string Lang(string en, string cn)
        {
            return Settings.Default.Language ? en : cn;
        }

        /// <summary>A dotted quad that parses as an IPv4 address.</summary>
        public static bool IsIPv4(string text)
        {
            return IPClass.VaildIpv4(text, text);
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                this.Icon = new Icon(Application.StartupPath + "/rding.ico");
            }
            catch (Exception)
            { }
            if (mainForm.btnStop.Enabled == true)
            {
                isrun = true;
                mainForm.RealTempTimer.Enabled = false;
                mainForm.tbxmessage.AppendText("Stop operation equipment\n");
            }
            blstart = mainForm.btnStart.Enabled;
            blend = mainForm.btnStop.Enabled;
            mainForm.btnStop.Enabled = false;
            mainForm.btnStart.Enabled = false;
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (isrun == true)
            {
                mainForm.RealTempTimer.Enabled = true;
                mainForm.tbxmessage.AppendText("run device...\n");
            }
            mainForm.btnStop.Enabled = blend;
            mainForm.btnStart.Enabled = blstart;
            mainForm.isfouce = false;
            base.OnFormClosed(e);
        }
    }
}
