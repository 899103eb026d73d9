using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using _1W340;
using _1W340.Properties;
using _1W340.ZALDEREN;
using TcpTest.Model;
using WMPLib;
using Xunit;

namespace Tests
{
    public class AlarmTests
    {
        /// <summary>
        /// B0 rises to 31, which should sound the player and switch B's relay on. Stop must silence
        /// the alarm until Start is pressed. At 29, still at or above 30 - 2, the relay stays on;
        /// at 27 it goes off and the sound does not come back.
        /// </summary>
        [Fact]
        public void AProbePastItsLimitSoundsAndSwitchesTheRelayUntilItReturnsBelowOrStopIsPressed()
        {
            Devices.Found();
            // Saved so that finally can put back the sound, mail and limit settings changed below.
            Dictionary<string, object> settings = Mail.SaveSettings();
            TantouModel b0 = Probe(Devices.B, "B0");
            try
            {
                App.Ui(delegate
                {
                    Settings.Default.SoundFunction = true;
                    Settings.Default.EmailAll = true;
                    Settings.Default.TemAlerting = "30";
                    // The relay point as TestSensor's Set keeps it: on at 30, off at 30 - 2.
                    b0.paojintem = 30;
                    b0.chizhetem = 2;
                    // The relay point is written to the alert XML and then cleared in memory, so
                    // the check that paojintem is 30 proves LoadXMLForAlert read it back from the
                    // file.
                    XMLOperating.changnodealert(MainForm.xmlurlalarm);
                    b0.paojintem = b0.chizhetem = null;
                    App.Main.LoadXMLForAlert();
                    App.Main.RealTempTimer.Enabled = true;
                });
                Assert.Equal(30, App.Ui(() => b0.paojintem));
                // Only message text added after this point is checked, so alarms from earlier
                // tests do not count.
                int start = App.Ui(() => App.Main.tbxmessage.TextLength);
                // Probe index 0 of B is B0; 31 is past its relay point of 30.
                Devices.Server.SetValue(Devices.B, 0, 31);
                Assert.True(App.WaitFor(() => Playing() && Devices.Server.GetRelay(Devices.B) == 1, 30000), "no sound or relay at 31");
                // The alarm must play the configured sound file.
                Assert.Equal(App.Ui(() => Settings.Default.SoundPath), App.Ui(() => App.Main.axWindowsMediaPlayer1.URL));
                string said = App.Ui(() => App.Main.tbxmessage.Text.Substring(start));
                Assert.Contains(Devices.B + ": Device sounds an alarm", said);
                Assert.DoesNotContain(Devices.D + ": Device sounds", said);
                // The poll of the other device, with no probe past a limit, leaves the sound on.
                Assert.False(App.WaitFor(() => !Playing(), 6000), "sound stopped by " + Devices.D + "'s poll");

                // Stop between two polls, as a poll already running still raises its alarm.
                Assert.True(App.WaitFor(() => !App.Main.thread.IsAlive && Playing() && App.Main.btnStop.Enabled && Stop(), 20000));
                // Checked right after the click, before any later poll could restart the sound.
                Assert.False(Playing());
                Assert.False(App.WaitFor(Playing, 5000), "sound after Stop");
                App.Ui(() => App.Main.btnStart.PerformClick());
                Assert.True(App.WaitFor(Playing, 20000), "no sound after Start");

                Devices.Server.SetValue(Devices.B, 0, 29);
                // Waiting until the grid shows 29.00 ensures a poll has seen the new value before
                // the relay is checked. 29 is not below 28, so the relay stays on.
                Devices.Shows(Devices.B, "B0", 3, "29.00C");
                Assert.Equal(1, Devices.Server.GetRelay(Devices.B));
                Devices.Server.SetValue(Devices.B, 0, 27);
                // 27 is below 30 - 2 = 28, so the next poll switches the relay off.
                Assert.True(App.WaitFor(() => Devices.Server.GetRelay(Devices.B) == 0, 20000), "relay still on at 27");
                Assert.False(App.WaitFor(Playing, 6000), "sound below the limit");
            }
            finally
            {
                Devices.Server.SetValue(Devices.B, 0, 25.5);
                App.Ui(delegate
                {
                    // Clears the relay point in memory and rewrites the alert XML, so later tests
                    // start without it.
                    b0.paojintem = b0.chizhetem = null;
                    XMLOperating.changnodealert(MainForm.xmlurlalarm);
                    // Stops the player directly, in case an assertion failed while it played.
                    App.Main.axWindowsMediaPlayer1.Ctlcontrols.stop();
                });
                Mail.RestoreSettings(settings);
            }
        }

        /// <summary>
        /// Global limit: above 20 °C. B0 has its own upper limit of 30 and H0 its own lower limit
        /// of 23, and these take precedence. The mail for B must list only H0 and leave out
        /// humidity; the mail for D must list only F0-1.
        /// </summary>
        [Fact]
        public void TheAlarmMailHoldsExactlyTheProbesPastTheirLimitsWithPerProbeLimitsBeforeTheGlobalOnes()
        {
            Devices.Found();
            using (Smtp smtp = new Smtp())
            {
                Dictionary<string, object> settings = Mail.SaveSettings();
                Dictionary<string, string> fields = Mail.Fields(App.Main.emailForm);
                TantouModel b0 = Probe(Devices.B, "B0"), h0 = Probe(Devices.B, "H0");
                try
                {
                    // H0 as before its first humidity reading: the stand-in serves 100 %, taken for
                    // no reading until the fourth.
                    App.Ui(() => App.Main.RealTempTimer.Enabled = false);
                    // Waits for any poll already started, so none reads H0 before its humidity
                    // reading is reset.
                    Assert.True(App.WaitFor(() => App.Main.thread == null || !App.Main.thread.IsAlive, 10000));
                    // Index 1 of B is its SH10 probe H0, set to 22.5 °C and 100 %.
                    Devices.Server.SetValue(Devices.B, 1, 22.5, 100);
                    App.Ui(delegate
                    {
                        h0.Hum = null;
                        Mail.Fill(App.Main.emailForm, "alarm", "lab.example", "ops@lab.example", "");
                        // Global: above 20 C. B0 (25.5) has its own upper limit 30, H0 (22.5) its
                        // own lower limit 23; both kept in Address.xml and read back by LoadXML.
                        b0.AlarmValue = 30;
                        h0.DelayValue = 23;
                        // As with the relay point, the limits go to Address.xml and are cleared in
                        // memory. The check that AlarmValue is 30 then proves LoadXML read them
                        // back.
                        XMLOperating.changnode(MainForm.xmlurl);
                        b0.AlarmValue = h0.DelayValue = null;
                        App.Main.LoadXML();
                        Settings.Default.TemAlerting = "20";
                        Settings.Default.EmailAll = true;
                        Settings.Default.EmailDelimit = true;
                        Settings.Default.EmailFunction = true;
                        App.Main.RealTempTimer.Enabled = true;
                    });
                    Assert.Equal(30, App.Ui(() => b0.AlarmValue));
                    // One alarm mail per device is awaited, up to 30 s each. The SMTP log is shown
                    // on failure.
                    Assert.True(smtp.WaitFor(m => m.Contains("Device:" + Devices.B + "\n"), 1, 30000), "no alarm mail of " + Devices.B + ":\n" + smtp.Log);
                    Assert.True(smtp.WaitFor(m => m.Contains("Device:" + Devices.D + "\n"), 1, 30000), "no alarm mail of " + Devices.D + ":\n" + smtp.Log);
                    // B0 at 25.5 stays under its own limit of 30 and so is not listed, although it
                    // is above the global 20. H0 at 22.5 is under its own lower limit of 23.
                    Assert.True(Listed(smtp, Devices.B).SequenceEqual(new[] { "H0" }), smtp.Log);
                    // H0's 100 % counts as no reading, so the mail has no humidity field.
                    Assert.DoesNotContain("Hum:", smtp.Received().First(m => m.Value.Contains("Device:" + Devices.B + "\n")).Value);
                    Assert.Equal(new[] { "F0-1" }, Listed(smtp, Devices.D));
                    Assert.Contains("To: ops@lab.example", smtp.Received()[0].Value);
                }
                finally
                {
                    App.Ui(delegate
                    {
                        Settings.Default.EmailFunction = false;
                        // Humidity goes back to 45 and the limits are cleared in memory and in
                        // Address.xml.
                        Devices.Server.SetValue(Devices.B, 1, 22.5, 45);
                        b0.AlarmValue = h0.DelayValue = null;
                        XMLOperating.changnode(MainForm.xmlurl);
                    });
                    Mail.Restore(App.Main.emailForm, fields);
                    Mail.RestoreSettings(settings);
                }
            }
        }

        [Fact]
        public void ThePerDeviceWindowsRelayButtonsSwitchTheRelayByHand()
        {
            Devices.Found();
            DeviceModel b = App.Ui(() => ArryModel.GetDevice(Devices.B));
            Form window = null;
            try
            {
                // Polling ends first: the buttons abort a running poll.
                App.Ui(() => App.Main.btnStop.PerformClick());
                Assert.True(App.WaitFor(() => App.Main.thread == null || !App.Main.thread.IsAlive, 10000));
                // The window one device gets when the real-time view is one window per device
                // (XMLOperating.LoadForm), shown from its Real-time data menu entry.
                window = App.Ui(delegate ()
                {
                    // Creates B's per-device window. The menu click then shows it, and the window
                    // is looked up in shilist by its name.
                    App.Main.NewLoadShi(b);
                    ((ToolStripMenuItem)App.Main.tsmshi.DropDownItems[Devices.B]).PerformClick();
                    return LogForm.shilist.First(f => f.Name == Devices.B);
                });
                Assert.True(App.Ui(() => window.Visible));
                // "open" should switch the relay on (1) and "colse" back off (0).
                Assert.Contains("open succeed", Press(window, "open"));
                Assert.Equal(1, Devices.Server.GetRelay(Devices.B));
                Assert.Contains("colse succeed", Press(window, "colse"));
                Assert.Equal(0, Devices.Server.GetRelay(Devices.B));
            }
            finally
            {
                App.Ui(delegate
                {
                    if (window != null)
                    {
                        // Removes the window from shilist and from the menu, so a later test can
                        // create it again.
                        LogForm.shilist.Remove(window);
                        window.Dispose();
                        App.Main.tsmshi.DropDownItems.RemoveByKey(Devices.B);
                    }
                    // Polling was stopped at the start of this test and is resumed here.
                    App.Main.btnStart.PerformClick();
                });
            }
        }

        /// <summary>
        /// Looks the probe up by name on the UI thread; First throws when the device has no such
        /// probe.
        /// </summary>
        private static TantouModel Probe(string ip, string name)
        {
            return App.Ui(() => ArryModel.GetDevice(ip).Tantoulist.First(t => t.Tantouname == name));
        }

        /// <summary>
        /// Always returns true, so the click can end an &amp;&amp; chain inside WaitFor and run
        /// only when the conditions before it hold.
        /// </summary>
        private static bool Stop()
        {
            App.Main.btnStop.PerformClick();
            return true;
        }

        private static bool Playing()
        {
            return App.Ui(() => App.Main.axWindowsMediaPlayer1.playState == WMPPlayState.wmppsPlaying);
        }

        /// <summary>The probe names of the latest alarm mail of a device.</summary>
        private static string[] Listed(Smtp smtp, string ip)
        {
            // Last picks the newest mail that names the device. The pattern captures the ProbeName
            // field between the tabs of each "\nID:" line.
            string mail = smtp.Received().Last(m => m.Value.Contains("Device:" + ip + "\n")).Value;
            Assert.Contains("Send alarm\n", mail);
            return Regex.Matches(mail, @"\nID:[^\t]*\tProbeName:([^\t]*)\t").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>Clicks a relay button of the window, answers OK and returns what it then says.</summary>
        private static string Press(Form window, string button)
        {
            // The click goes through BeginInvoke because the confirmation box is modal and would
            // block a synchronous Invoke.
            RadioButton radio = App.Ui(() => (RadioButton)window.Controls.Find(button, true)[0]);
            App.Main.BeginInvoke(new Action(() => radio.PerformClick()));
            // Clicks OK on the first message box found; the test fails if none appears within 10
            // s.
            Assert.True(App.WaitFor(delegate ()
            {
                foreach (Form f in Application.OpenForms)
                    foreach (Control c in f.Controls)
                        if (f.GetType().Name == "MessageBoxForm" && c is Button && c.Text == "OK")
                        {
                            ((Button)c).PerformClick();
                            return true;
                        }
                return false;
            }, 10000), "no question");
            List<string> said = new List<string>();
            // CloseMessageBoxes closes each box it reads, so texts are collected across polls
            // until one reports success or failure. On timeout, the message lists the open forms.
            Assert.True(App.WaitFor(delegate ()
            {
                said.AddRange(App.CloseMessageBoxes());
                return said.Any(t => t.Contains("succeed") || t.Contains("fail"));
            }, 10000), "no answer: " + string.Join(" ", said) + " " + App.Ui(() => string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Text))));
            return string.Join(" ", said);
        }
    }
}
