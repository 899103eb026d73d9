/*
 * Drives the main window's mail features end to end against a local SMTP server. One test saves
 * settings through the Email form, opens a fresh form to check they load again, then turns on
 * periodic and alarm mail and inspects what arrives. A theory feeds address combinations to the
 * alarm address check and reads the text it writes to the message box. Mail copies form fields and
 * settings before a test and writes them back afterwards, so the shared application is left as
 * found. Smtp runs a mail server process, turns its printed output into time-stamped mails and
 * lets tests poll for them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _1W340;
using _1W340.Properties;
using DeviceStub;
using TcpTest.Model;
using TEMPerV21;
using Xunit;

namespace Tests
{
    public class EmailTests
    {
        [Fact]
        public void SavedMailSettingsLoadAgainAndThePeriodicMailOfAllReadingsArrivesAtItsInterval()
        {
            // Both devices must be listed before polling can fill the real-time table checked
            // below.
            Devices.Found();
            using (Smtp smtp = new Smtp())
            using (DeviceServer third = new DeviceServer())
            {
                // Fields and settings are captured before anything is typed or clicked, so the
                // finally block can put them back even if an assertion fails halfway.
                Dictionary<string, object> settings = Mail.SaveSettings();
                Dictionary<string, string> fields = Mail.Fields(App.Main.emailForm);
                // The probe model is taken now so its humidity can be cleared directly on the UI
                // thread later.
                TantouModel h0 = App.Ui(() => ArryModel.GetDevice(Devices.B).Tantoulist.First(t => t.Tantouname == "H0"));
                // The timer state is restored at the end, whatever it was.
                bool polling = App.Ui(() => App.Main.RealTempTimer.Enabled);
                string ip = Devices.Net + "4";
                Email loaded = null;
                try
                {
                    // Polling ends once both devices are read, with the SH10 probe H0 as before its first
                    // humidity reading; the stand-in serves 100 %, taken for no reading until the fourth.
                    App.Ui(() => App.Main.RealTempTimer.Enabled = true);
                    Devices.Shows(Devices.B, "H0", 3, "22.50C");
                    Devices.Shows(Devices.D, "F0-1", 3, "26.25C");
                    App.Ui(() => App.Main.RealTempTimer.Enabled = false);
                    // Waiting for the reading thread to finish means no read still in flight can
                    // overwrite the humidity set on the next two lines.
                    Assert.True(App.WaitFor(() => App.Main.thread == null || !App.Main.thread.IsAlive, 10000));
                    Devices.Server.SetValue(Devices.B, 1, 22.5, 100);
                    App.Ui(() => h0.Hum = null);
                    // BeginInvoke, not App.Ui, because the apply click shows a modal message box
                    // that would block a synchronous call; CloseMessageBoxes below closes it.
                    App.Main.BeginInvoke(new Action(delegate
                    {
                        App.Main.tsmEmail.PerformClick();
                        Mail.Fill(App.Main.emailForm, "alarm", "lab.example", "ops@lab.example", "");
                        ((Button)Mail.Find(App.Main.emailForm, "btn_applyemail")).PerformClick();
                    }));
                    List<string> shown = null;
                    // The lambda keeps the texts of the boxes it closed, so the check after the
                    // wait sees what the form said.
                    Assert.True(App.WaitFor(() => (shown = App.CloseMessageBoxes()).Count > 0, 10000));
                    Assert.Contains("Saved successfully!", shown);
                    // A new Email form, as the menu builds one, loads what was saved.
                    loaded = App.Ui(delegate ()
                    {
                        Email f = new Email();
                        f.mainform = App.Main;
                        f.MdiParent = App.Main;
                        f.Show();
                        return f;
                    });
                    // The new form must show the saved values, including the typed password.
                    Dictionary<string, string> again = Mail.Fields(loaded);
                    Assert.Equal("127.0.0.1", again["textBox4"]);
                    Assert.Equal("alarm", again["tbx_sendEMailName"]);
                    Assert.Equal("lab.example", again["textBox5"]);
                    Assert.Equal("ops@lab.example", again["tbx_receviceEmailName"]);
                    Assert.Equal("secret", again["tbx_sendEMailPassword"]);
                    // The saved setting does not hold the password as typed.
                    Assert.NotEqual("secret", App.Ui(() => Settings.Default.fromemailpassword));
                    App.Ui(delegate
                    {
                        HScrollBar interval = (HScrollBar)Mail.Find(loaded, "hScrollBar_EmailInterval");
                        // Setting Value alone raises no scroll event, so OnScroll is called as
                        // well, with the same value 2, to run the form's handler.
                        interval.Value = 2;
                        Mail.Raise(interval, "OnScroll", new ScrollEventArgs(ScrollEventType.EndScroll, 2));
                        // OnClick toggles a checkbox and runs its handler, as a user's click does;
                        // the first call enables mail, the second the one-by-one option.
                        Mail.Raise(Mail.Find(loaded, "checkBox_Emailenable"), "OnClick", EventArgs.Empty);
                        Mail.Raise(Mail.Find(loaded, "checkBox_1by1"), "OnClick", EventArgs.Empty);
                    });
                    // Periodic mails are told apart by a line starting with "Time:"; two are
                    // needed to measure the interval.
                    Assert.True(smtp.WaitFor(m => m.Contains("\nTime:"), 2, 20000), "no periodic mails:\n" + smtp.Log);
                    List<KeyValuePair<DateTime, string>> periodic = smtp.Received().Where(m => m.Value.Contains("\nTime:")).ToList();
                    // The gap is measured from the arrival stamps Smtp takes at each message's end
                    // marker; with interval value 2 it is expected around 2 s, so 1.0 to 3.5 s
                    // allows for polling and delivery delays.
                    double gap = (periodic[1].Key - periodic[0].Key).TotalSeconds;
                    Assert.InRange(gap, 1.0, 3.5);
                    string body = periodic[1].Value;
                    Assert.Contains("<alarm@lab.example>", body);
                    Assert.Contains("To: ops@lab.example", body);
                    // Periodic mails write "Device:" followed by the address and ": ", while the
                    // alarm mail below has the address followed by a line break, which keeps the
                    // two kinds of mail apart.
                    Assert.Contains("Device:" + Devices.B + ": ", body);
                    Assert.Contains("Device:" + Devices.D + ": ", body);
                    foreach (string probe in new[] { "H0", "B0", "F0-1", "F0-2" })
                        Assert.Contains("Name:" + probe + ",", body);

                    // Send on alarm: the probes past 20 C, H0 with its temperature alone; then a
                    // device added between two ticks.
                    App.Ui(delegate
                    {
                        // These settings are changed straight away; SaveSettings captured them
                        // before and RestoreSettings writes them back.
                        Settings.Default.EmailAll = true;
                        Settings.Default.TemAlerting = "20";
                        Mail.Raise(Mail.Find(loaded, "checkBox_AlarmSend"), "OnClick", EventArgs.Empty);
                    });
                    Assert.True(smtp.WaitFor(m => m.Contains("Device:" + Devices.B + "\n"), 1, 20000), "no alarm mail:\n" + smtp.Log);
                    string alarm = smtp.Received().First(m => m.Value.Contains("Device:" + Devices.B + "\n")).Value;
                    Assert.Contains("Name:H0,\tTemp:22.50C", alarm);
                    Assert.DoesNotContain("Hum:", alarm);
                    // The added device reads 21.5, past the 20 C threshold, so it must appear in
                    // an alarm mail once it is listed.
                    third.Start(ip + ":B:ds18b20=21.5");
                    AddDevice add = App.Ui(() => new AddDevice { mainForm = App.Main, MdiParent = App.Main });
                    App.Ui(delegate { add.Show(); add.txtip.Text = ip; });
                    // The add click shows a modal box, so it goes through BeginInvoke and
                    // MessageBoxText waits up to 30 s for it; a missing box becomes "" so the
                    // assertion fails with a message rather than a null error.
                    App.Main.BeginInvoke(new Action(() => add.btnAdd.PerformClick()));
                    Assert.Contains("added", App.MessageBoxText(30000) ?? "");
                    Assert.True(smtp.WaitFor(m => m.Contains("Device:" + ip + "\n"), 1, 20000), "no alarm mail of " + ip + ":\n" + smtp.Log);
                }
                finally
                {
                    // Puts back the humidity of 45 that Devices.Server was started with, for later
                    // tests.
                    Devices.Server.SetValue(Devices.B, 1, 22.5, 45);
                    App.Ui(delegate
                    {
                        // Mail is switched off on the loaded form before it is disposed; loaded
                        // stays null if the test failed before the form was built.
                        if (loaded != null)
                        {
                            ((CheckBox)Mail.Find(loaded, "checkBox_Emailenable")).Checked = false;
                            loaded.Dispose();
                        }
                        App.Main.emailForm.Close();
                    });
                    Mail.Restore(App.Main.emailForm, fields);
                    Mail.RestoreSettings(settings);
                    App.Ui(() => App.Main.RealTempTimer.Enabled = polling);
                    // If the extra device was added, a new search over the first two addresses
                    // must leave the list with exactly those two again.
                    if (App.Ui(() => ArryModel.GetDevice(ip) != null))
                    {
                        Devices.Search(Devices.B, Devices.D);
                        Assert.True(App.WaitFor(() => !App.Main.selectDevice.Visible && ArryModel.devicelist.Count == 2, 60000));
                    }
                }
            }
        }

        /// <summary>
        /// Each row gives the sender name, the first and second recipient, and the refusal text
        /// expected in the message box, or null when the addresses are accepted.
        /// </summary>
        [Theory]
        [InlineData("alarm", "ops@@lab.example", "", "E-mail 1 format is not correct")]
        [InlineData("alarm", "ops.lab.example", "", "E-mail 1 format is not correct")]
        [InlineData("alarm", "ops@lab", "", "E-mail 1 format is not correct")]
        [InlineData("alarm", "ops@lab.example", "@lab.example", "E-mail 2 format is not correct")]
        [InlineData("al arm", "ops@lab.example", "", "E-mail is not legitimate")]
        [InlineData("alarm", "", "", "Please enter the recipient's mailbox")]
        [InlineData("alarm", "ops@lab.example", "desk@lab.example", null)]
        public void TheAlarmMailRefusesMalformedAddresses(string sender, string to1, string to2, string refusal)
        {
            Dictionary<string, string> fields = Mail.Fields(App.Main.emailForm);
            try
            {
                // Only text written after this length belongs to this check, since the message box
                // keeps what earlier code wrote.
                int start = App.Ui(() => App.Main.tbxmessage.TextLength);
                bool accepted = App.Ui(delegate ()
                {
                    Mail.Fill(App.Main.emailForm, sender, "lab.example", to1, to2);
                    return App.Main.emailForm.AlertCheckeEmail();
                });
                string said = App.Ui(() => App.Main.tbxmessage.Text.Substring(start));
                // The check's result must be false exactly when a refusal is expected.
                Assert.Equal(refusal == null, accepted);
                if (refusal != null) Assert.Contains(refusal, said);
            }
            finally
            {
                Mail.Restore(App.Main.emailForm, fields);
            }
        }
    }

    /// <summary>The Email form's fields as a user types them, and the settings the mail tests change.</summary>
    internal static class Mail
    {
        /// <summary>
        /// The Email form's text boxes that Fields reads and Restore writes back, by control name.
        /// </summary>
        private static readonly string[] Boxes = { "textBox4", "tbx_sendEMailName", "textBox5", "tbx_sendEMailPassword", "tbx_receviceEmailName", "tbx_receviceEmailName2" };
        /// <summary>
        /// The settings that SaveSettings copies and RestoreSettings writes back, by name.
        /// </summary>
        private static readonly string[] Keys = { "fromemail", "fromemailpassword", "toemail", "toemail2", "mailpop3smtp", "popsmtp", "receiverName", "receiverName2", "sendName", "Email_1by1Flag", "Email_AlarmFlag", "Email_enableFlag", "Email_hScrollBar", "txthaomiao", "txttime", "txttimeunit", "SoundFunction", "EmailFunction", "EmailAll", "EmailDelimit", "TemAlerting", "Emaildelaying", "HumiUpper", "HumiLower" };

        public static Control Find(Form form, string name)
        {
            // Searches child controls at any depth; an unknown name gives an empty array and
            // indexing it throws IndexOutOfRangeException.
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>Types the local mail server, the sender and the recipients into the form (UI thread).</summary>
        public static void Fill(Email form, string name, string domain, string to1, string to2)
        {
            // The mail server address typed into every test, matching where Smtp listens; the
            // password is fixed to "secret", which the first test looks for.
            Find(form, "textBox4").Text = "127.0.0.1";
            Find(form, "tbx_sendEMailName").Text = name;
            Find(form, "textBox5").Text = domain;
            Find(form, "tbx_sendEMailPassword").Text = "secret";
            Find(form, "tbx_receviceEmailName").Text = to1;
            Find(form, "tbx_receviceEmailName2").Text = to2;
        }

        public static Dictionary<string, string> Fields(Email form)
        {
            return App.Ui(() => Boxes.ToDictionary(b => b, b => Find(form, b).Text));
        }

        public static void Restore(Email form, Dictionary<string, string> fields)
        {
            App.Ui(delegate { foreach (var f in fields) Find(form, f.Key).Text = f.Value; });
        }

        public static Dictionary<string, object> SaveSettings()
        {
            // Values are kept as objects, as the settings indexer returns them, so RestoreSettings
            // can assign them back unchanged.
            return App.Ui(() => Keys.ToDictionary(k => k, k => Settings.Default[k]));
        }

        public static void RestoreSettings(Dictionary<string, object> saved)
        {
            App.Ui(delegate
            {
                foreach (var s in saved) Settings.Default[s.Key] = s.Value;
                // Saving persists the restored values, since the tests may have saved changed
                // ones.
                Settings.Default.Save();
            });
        }

        /// <summary>Raises a control's event as a user's click or scroll does (UI thread).</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // Protected On methods are looked up by name and exact argument type on the control's
            // runtime type and invoked with the given arguments; a name with no match gives null
            // and the Invoke call then throws.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }

    /// <summary>
    /// Debian's python3-aiosmtpd on 127.0.0.1:25 for one test; it prints each mail it receives.
    /// </summary>
    internal sealed class Smtp : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Also serves as the lock for log and mail, since output and error lines arrive on other
        /// threads.
        /// </summary>
        private readonly List<KeyValuePair<DateTime, string>> mails = new List<KeyValuePair<DateTime, string>>();
        private readonly StringBuilder log = new StringBuilder();
        /// <summary>
        /// The message being collected, or null between an end marker and the next start marker.
        /// </summary>
        private StringBuilder mail;

        public Smtp()
        {
            // Uses the fixed path when present, otherwise whichever python3 the path search finds.
            string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            process = new Process();
            // -u turns off Python's output buffering, so each printed line reaches
            // OutputDataReceived as it is written.
            process.StartInfo = new ProcessStartInfo(python, "-u -m aiosmtpd -n -l 127.0.0.1:25")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            process.OutputDataReceived += (s, e) => Line(e.Data);
            process.ErrorDataReceived += (s, e) => { lock (mails) log.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Up to 100 tries 100 ms apart, about 10 s in all; the first connection that succeeds
            // means the server is listening and the constructor returns.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient probe = new TcpClient("127.0.0.1", 25)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // The process is stopped before throwing, and the exception carries everything it
            // printed.
            Dispose();
            throw new InvalidOperationException("the mail server did not start: " + Log);
        }

        public string Log { get { lock (mails) return log.ToString(); } }

        private void Line(string line)
        {
            // A null line marks the end of the output stream.
            if (line == null) return;
            lock (mails)
            {
                log.AppendLine(line);
                // A message starts with "\n", so its first line can be matched like any later one:
                // a line "Time: ..." makes the text contain "\nTime:".
                if (line.StartsWith("---------- MESSAGE FOLLOWS")) mail = new StringBuilder("\n");
                else if (line.StartsWith("------------ END MESSAGE") && mail != null)
                {
                    // The arrival time is taken when the end marker is read.
                    mails.Add(new KeyValuePair<DateTime, string>(DateTime.Now, mail.ToString()));
                    mail = null;
                }
                else if (mail != null) mail.Append(line).Append('\n');
            }
        }

        /// <summary>The mails received so far, with the time each arrived.</summary>
        public List<KeyValuePair<DateTime, string>> Received()
        {
            // A copy is returned so callers can enumerate it without holding the lock.
            lock (mails) return mails.ToList();
        }

        /// <summary>Waits until at least count mails match.</summary>
        public bool WaitFor(Func<string, bool> match, int count, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // Matches are counted again on each pass over a fresh copy; the method returns false
            // once the deadline passes with fewer than count matches.
            while (Received().Count(m => match(m.Value)) < count)
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public void Dispose()
        {
            try
            {
                // HasExited or Kill can throw InvalidOperationException when the process has
                // already gone, which is ignored so Dispose always reaches process.Dispose.
                if (!process.HasExited) process.Kill();
                process.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
