/*
 * Exercises the Setting form opened from menu 设置 > 通用设置 and checks that its saved values take
 * effect elsewhere: the timer interval, the temperature unit of readings and curves, the CSV
 * folder, log and curve limits, alarm limits in the address XML and in Settings, refused input,
 * and the autostart Run entry. SettingsUi opens MDI children by menu name and finds controls by
 * name. It also queues clicks with BeginInvoke so modal message boxes can be answered from the
 * test thread, and reads a box's texts, including its private msgbox_text field. Each test works
 * inside Saved, which records the settings it may change and writes them back on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using _1W340;
using _1W340.Properties;
using TcpTest.Model;
using Xunit;

namespace Tests
{
    /// <summary>Menus, forms and message boxes of the shared MainForm, as a user reaches them.</summary>
    public static class SettingsUi
    {
        /// <summary>Clicks a menu item of MainForm (by control name) and returns the MDI child it opened.</summary>
        public static T Open<T>(string top, string item) where T : Form
        {
            // When item is null the top menu itself is clicked, as for Help and About.
            App.Ui(delegate
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)App.Main.menuStrip1.Items[top];
                (item == null ? menu : (ToolStripMenuItem)menu.DropDownItems[item]).PerformClick();
            });
            // The child must be visible within 10 seconds. The first visible one of type T is
            // returned, so a hidden form of the same type is passed over.
            Assert.True(App.WaitFor(() => App.Main.MdiChildren.OfType<T>().Any(f => f.Visible), 10000), typeof(T).Name + " did not open");
            return App.Ui(() => App.Main.MdiChildren.OfType<T>().First(f => f.Visible));
        }

        public static T Get<T>(Control parent, string name) where T : Control
        {
            // Find searches all nested controls, and [0] throws if no control has that name.
            return (T)App.Ui(() => parent.Controls.Find(name, true)[0]);
        }

        /// <summary>Clicks a control later on the UI thread: the click may show a modal message box.</summary>
        public static IAsyncResult ClickLater(Action click)
        {
            // BeginInvoke returns at once, leaving the test thread free to answer the box. A
            // caller that needs the click finished passes the IAsyncResult to EndInvoke.
            return App.Main.BeginInvoke(click);
        }

        /// <summary>Waits for a message box, clicks its button with this text (else closes it) and returns its texts.</summary>
        public static List<string> Box(string button = "OK")
        {
            // Boxes are recognised by the type name MessageBoxForm rather than by title, and the
            // wait is at most 10 seconds.
            Assert.True(App.WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"), 10000), "no message box");
            return App.Ui(delegate ()
            {
                Form box = Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "MessageBoxForm");
                // The list holds every child control's text, the buttons' included, followed by
                // the message. Assert.Contains(text, Box()) therefore needs a whole text, and a
                // prefix needs a predicate.
                List<string> texts = box.Controls.Cast<Control>().Select(c => c.Text).ToList();
                // The message is drawn by the box, not held by a control (Mono's MessageBoxForm).
                texts.Add("" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                // First throws if no button has this text, so a Yes/No box needs "No" or "Yes"
                // passed in.
                box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                return texts;
            });
        }

        public static bool NoBox()
        {
            // This checks once without waiting, so callers give the click time to run first.
            return !App.Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary>The curve window's temperature series of a probe (by TantouId).</summary>
        public static AxTeeChart.ChartSeries Series(string ip, string tantouId)
        {
            return App.Ui(delegate ()
            {
                // The curve window is the form in LogForm.curlist whose Name equals ip. A series
                // matches when its LabelsSource equals tantouId, and null comes back when none
                // does.
                Form curve = LogForm.curlist.First(f => f.Name == ip);
                AxTeeChart.AxTChart chart = (AxTeeChart.AxTChart)curve.Controls.Find("Curve", false)[0];
                for (int i = 0; i < chart.SeriesCount; i++)
                    if (chart.Series(i).LabelsSource == tantouId) return chart.Series(i);
                return null;
            });
        }
    }

    /// <summary>Menu 通用设置 → Setting.</summary>
    public class SettingsTests
    {
        private static Setting OpenSetting()
        {
            return SettingsUi.Open<Setting>("设置ToolStripMenuItem", "通用设置ToolStripMenuItem");
        }

        private static void Close(Form f)
        {
            // IsDisposed is checked first because a save may already have closed the form.
            App.Ui(delegate { if (!f.IsDisposed) f.Close(); });
        }

        /// <summary>Saves the settings a test changes and puts them back afterwards.</summary>
        private class Saved : IDisposable
        {
            /// <summary>
            /// values maps each name in Names to its Settings.Default value taken at construction.
            /// </summary>
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();
            /// <summary>
            /// Only these settings are restored, so a test that changes any other must put it back
            /// itself.
            /// </summary>
            private static readonly string[] Names = { "Units", "TimeLag", "FilePath", "MaxFileNum", "MaxLogNum", "MaxCurveNum", "LogIsClear", "CurveIsClear",
                "TemAlerting", "Emaildelaying", "HumiUpper", "HumiLower", "Autostart", "Language" };

            public Saved()
            {
                App.Ui(delegate { foreach (string n in Names) values[n] = Settings.Default[n]; });
            }

            public void Dispose()
            {
                App.Ui(delegate
                {
                    // ToList copies the children first, since closing a form changes MdiChildren.
                    foreach (Form f in App.Main.MdiChildren.OfType<Setting>().ToList()) f.Close();
                    foreach (KeyValuePair<string, object> v in values) Settings.Default[v.Key] = v.Value;
                    Settings.Default.Save();
                    // TimeLag is in seconds; a TimeLag of 3 gives an Interval of 3000. Opening
                    // Setting stops the timer, as the first test asserts, so it is turned back on
                    // here.
                    App.Main.RealTempTimer.Interval = Settings.Default.TimeLag * 1000;
                    App.Main.RealTempTimer.Enabled = true;
                });
            }
        }

        [Fact]
        public void SavedUnitsIntervalAndDataFolderChangeTheReadingsCurvesTimerAndCsv()
        {
            Devices.Found();
            // A GUID keeps each run's folder apart, and the folder is deleted once Saved has put
            // FilePath back.
            string folder = Path.Combine(Path.GetTempPath(), "1W340-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (new Saved())
            {
                Setting setting = OpenSetting();
                // Opening Setting has stopped the polling timer, and the save is expected to start
                // it again.
                Assert.False(App.Ui(() => App.Main.RealTempTimer.Enabled));
                App.Ui(delegate
                {
                    SettingsUi.Get<RadioButton>(setting, "rbUnits1").PerformClick();
                    SettingsUi.Get<NumericUpDown>(setting, "numericUpDown1").Value = 3;
                    // What the folder dialog leaves behind when the user picks a folder.
                    ((FolderBrowserDialog)typeof(Setting).GetField("folderBrowserDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(setting)).SelectedPath = folder;
                });
                // btnSave shows a modal success box, so the click is queued and the box is
                // answered through SettingsUi.Box.
                SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "btnSave").PerformClick());
                Assert.Contains(SettingsUi.Box(), t => t.StartsWith("Success!"));
                // Setting closes itself after the save, and the timer must be running again.
                Assert.True(App.WaitFor(() => setting.IsDisposed && App.Main.RealTempTimer.Enabled, 5000));

                Assert.Equal(3000, App.Ui(() => App.Main.RealTempTimer.Interval));
                // rbUnits1 gives Fahrenheit: 22.5 °C, the value shown after switching back below,
                // becomes 22.5 × 9/5 + 32 = 72.5, so the reading is 72.50F and the curve point
                // 72.5.
                Devices.Shows(Devices.B, "H0", 3, "72.50F");
                // Polls may take a while, so up to 30 seconds are allowed for the file named after
                // Devices.B and for a curve point.
                Assert.True(App.WaitFor(() => File.Exists(Path.Combine(folder, Devices.B + ".csv")), 30000), "no CSV in the chosen folder");
                Assert.True(App.WaitFor(() => SettingsUi.Series(Devices.B, "0").Points.Count > 0, 30000), "no curve point");
                Assert.Equal(72.5, App.Ui(() => SettingsUi.Series(Devices.B, "0").Points.Last().Y), 2);

                // Reopening must show the saved folder and interval, proving both were stored.
                setting = OpenSetting();
                Assert.Equal(folder, App.Ui(() => SettingsUi.Get<TextBox>(setting, "txtFilePath").Text));
                Assert.Equal(3, App.Ui(() => SettingsUi.Get<NumericUpDown>(setting, "numericUpDown1").Value));
                // rbUnits2 sets Units true as soon as it is clicked, without btnSave, and the next
                // reading is back in Celsius.
                App.Ui(() => SettingsUi.Get<RadioButton>(setting, "rbUnits2").PerformClick());
                Assert.True(App.Ui(() => Settings.Default.Units));
                Close(setting);
                Devices.Shows(Devices.B, "H0", 3, "22.50C");
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LogAndCurveLimitsStopTheirWindowsOrClearThem()
        {
            Devices.Found();
            using (new Saved())
            {
                Setting setting = OpenSetting();
                App.Ui(delegate
                {
                    // Limits of 1 make the first polls fill both the log and the curve. With the
                    // clear boxes unticked, tbxmessage reports each limit as reached.
                    SettingsUi.Get<TextBox>(setting, "tbxMaxLog").Text = "1";
                    SettingsUi.Get<TextBox>(setting, "txtMaxCurve").Text = "1";
                });
                SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "btnSave").PerformClick());
                SettingsUi.Box();
                Assert.True(App.WaitFor(() => App.Main.tbxmessage.Text.Contains(Devices.B + "Reached the maximum number of log records"), 30000));
                Assert.True(App.WaitFor(() => App.Main.tbxmessage.Text.Contains(Devices.B + "Curve reached the maximum number of records\n"), 30000));

                setting = OpenSetting();
                App.Ui(delegate
                {
                    // With chbclear and chbCurve ticked, a full log or curve is emptied and
                    // started again instead.
                    SettingsUi.Get<CheckBox>(setting, "chbclear").Checked = true;
                    SettingsUi.Get<CheckBox>(setting, "chbCurve").Checked = true;
                });
                SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "btnSave").PerformClick());
                SettingsUi.Box();
                // gv is the grid of the log window in LogForm.loglist named after Devices.B.
                DataGridView log = App.Ui(() => (DataGridView)LogForm.loglist.First(f => f.Name == Devices.B).Controls.Find("gv", false)[0]);
                // Full at one row, each poll empties the grid and starts again at NO 1.
                Assert.True(App.WaitFor(() => log.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow) == 1 && "1".Equals("" + log.Rows[0].Cells[0].Value), 30000));
            }
        }

        [Fact]
        public void AlarmLimitsPerProbeGoToAddressXmlAndForAllToTheSettingsInCelsius()
        {
            Devices.Found();
            // h0 is fetched beforehand so its alarm fields can be cleared, reloaded and reset
            // later.
            TantouModel h0 = App.Ui(() => ArryModel.GetDevice(Devices.B).Tantoulist.First(t => t.Tantouname == "H0"));
            // The address file's text is kept and written back in finally, since Saved only
            // restores Settings.
            string address = File.ReadAllText(MainForm.xmlurl);
            using (new Saved())
            {
                try
                {
                    // Units false puts the form in Fahrenheit, so every temperature entered below
                    // is Fahrenheit.
                    App.Ui(() => Settings.Default.Units = false);
                    Setting setting = OpenSetting();
                    App.Ui(delegate
                    {
                        SettingsUi.Get<ComboBox>(setting, "cboips").SelectedItem = Devices.B;
                        SettingsUi.Get<ComboBox>(setting, "cboportnames").SelectedItem = "H0";
                        // These values convert as (F − 32) × 5/9: 88.7 becomes 31.5 and 64.4
                        // becomes 18 for H0, while the all-probe 95 and 50 become 35 and 10.
                        SettingsUi.Get<TextBox>(setting, "txtprotvalue").Text = "88.7";
                        SettingsUi.Get<TextBox>(setting, "txtdelay").Text = "64.4";
                        SettingsUi.Get<TextBox>(setting, "txtHumiUpperlimit").Text = "70";
                        SettingsUi.Get<TextBox>(setting, "txtHumiLowerlimit").Text = "30";
                        SettingsUi.Get<TextBox>(setting, "maskedTextBox1").Text = "95";
                        SettingsUi.Get<TextBox>(setting, "txtdelayAll").Text = "50";
                        SettingsUi.Get<TextBox>(setting, "txthumimax").Text = "80";
                        SettingsUi.Get<TextBox>(setting, "txthumimin").Text = "20";
                    });
                    // button2 saves the chosen probe's limits and button1 the limits for all
                    // probes, and each answers with its own box.
                    SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "button2").PerformClick());
                    Assert.Contains("Setting success!", SettingsUi.Box());
                    SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "button1").PerformClick());
                    Assert.Contains("Success", SettingsUi.Box());
                    Close(setting);

                    XmlDocument xml = new XmlDocument();
                    xml.Load(MainForm.xmlurl);
                    // The probe chosen as H0 is stored as Probe value S0 under the address of
                    // Devices.B. Its text holds the two converted temperatures separated by a
                    // comma, and the humidity limits are attributes kept as entered.
                    XmlElement probe = (XmlElement)xml.SelectSingleNode("//address[@IP='" + Devices.B + "']/Probe[@value='S0']");
                    string[] limits = probe.InnerText.Split(',');
                    Assert.Equal(31.5, double.Parse(limits[0]), 6);
                    Assert.Equal(18, double.Parse(limits[1]), 6);
                    Assert.Equal("70", probe.GetAttribute("HumiUpperlimit"));
                    Assert.Equal("30", probe.GetAttribute("HumiLowerlimit"));
                    // The all-probe temperatures are stored as strings in Celsius, while HumiUpper
                    // keeps the entered 80.
                    Assert.Equal(35, double.Parse(App.Ui(() => Settings.Default.TemAlerting)), 6);
                    Assert.Equal(10, double.Parse(App.Ui(() => Settings.Default.Emaildelaying)), 6);
                    Assert.Equal("80", App.Ui(() => Settings.Default.HumiUpper));

                    // Loaded back from Address.xml, shown again in the chosen unit.
                    App.Ui(delegate { h0.AlarmValue = null; h0.DelayValue = null; App.Main.LoadXML(); });
                    // h0 was cleared first, so 31.5 can only come from LoadXML reading the file.
                    Assert.Equal(31.5, App.Ui(() => h0.AlarmValue.Value), 6);
                    setting = OpenSetting();
                    App.Ui(delegate
                    {
                        SettingsUi.Get<ComboBox>(setting, "cboips").SelectedItem = Devices.B;
                        SettingsUi.Get<ComboBox>(setting, "cboportnames").SelectedItem = "H0";
                    });
                    // The form converts the stored Celsius back: 31.5 shows as 88.7 and 35 as 95.
                    Assert.Equal(88.7, double.Parse(App.Ui(() => SettingsUi.Get<TextBox>(setting, "txtprotvalue").Text)), 6);
                    Assert.Equal(95, double.Parse(App.Ui(() => SettingsUi.Get<TextBox>(setting, "maskedTextBox1").Text)), 6);
                    Close(setting);
                }
                finally
                {
                    // The probe's fields and the file are put back even when an assertion failed.
                    App.Ui(delegate { h0.AlarmValue = null; h0.DelayValue = null; h0.HumiUpperlimit = null; h0.HumiLowerlimit = null; });
                    File.WriteAllText(MainForm.xmlurl, address);
                }
            }
        }

        [Fact]
        public void InvalidInputIsRefusedWithTheFormsMessagesAndNotPutInForce()
        {
            Devices.Found();
            using (new Saved())
            {
                // The current limits are read so that each refusal can be checked to leave them
                // unchanged.
                int log = App.Ui(() => Settings.Default.MaxLogNum), curve = App.Ui(() => Settings.Default.MaxCurveNum), files = App.Ui(() => Settings.Default.MaxFileNum);
                string xml = File.ReadAllText(MainForm.xmlurl);
                Setting setting = OpenSetting();
                TextBox maxLog = SettingsUi.Get<TextBox>(setting, "tbxMaxLog"), maxCurve = SettingsUi.Get<TextBox>(setting, "txtMaxCurve"), maxFile = SettingsUi.Get<TextBox>(setting, "txtFileMax");
                Button save = SettingsUi.Get<Button>(setting, "btnSave");

                // A refused value is not put in force either.
                App.Ui(() => maxLog.Text = "0");
                SettingsUi.ClickLater(() => save.PerformClick());
                Assert.Contains("Maximum number of log records can not be 0", SettingsUi.Box());
                Assert.Equal(log, App.Ui(() => Settings.Default.MaxLogNum));
                App.Ui(delegate { maxLog.Text = "5"; maxCurve.Text = "0"; });
                SettingsUi.ClickLater(() => save.PerformClick());
                Assert.Contains("Curve maximum number of records can not be 0", SettingsUi.Box());
                Assert.Equal(curve, App.Ui(() => Settings.Default.MaxCurveNum));
                // Not a whole number: the box is selected and nothing is saved, without a message.
                App.Ui(delegate { maxCurve.Text = "5"; maxFile.Text = "1.5"; });
                SettingsUi.ClickLater(() => save.PerformClick());
                // No box is expected, so there is nothing to wait for. The half-second sleep gives
                // the queued click time to run before the checks.
                Thread.Sleep(500);
                Assert.True(SettingsUi.NoBox());
                Assert.False(App.Ui(() => setting.IsDisposed));
                Assert.Equal(files, App.Ui(() => Settings.Default.MaxFileNum));

                App.Ui(delegate
                {
                    SettingsUi.Get<ComboBox>(setting, "cboips").SelectedItem = Devices.B;
                    // Probe B0 with "abc" makes the per-probe save refuse, and the address file's
                    // text must stay the same.
                    SettingsUi.Get<ComboBox>(setting, "cboportnames").SelectedItem = "B0";
                    SettingsUi.Get<TextBox>(setting, "txtprotvalue").Text = "abc";
                });
                SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "button2").PerformClick());
                Assert.Contains("Please enter a valid value", SettingsUi.Box());
                Assert.Equal(xml, File.ReadAllText(MainForm.xmlurl));

                string alerting = App.Ui(() => Settings.Default.TemAlerting);
                App.Ui(delegate
                {
                    // Emptying all four all-probe boxes gives one message, and a non-number in one
                    // box gives another. TemAlerting must be unchanged after both.
                    foreach (string box in new[] { "maskedTextBox1", "txtdelayAll", "txthumimax", "txthumimin" })
                        SettingsUi.Get<TextBox>(setting, box).Text = "";
                });
                SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "button1").PerformClick());
                Assert.Contains("Temperature and the hysteresis temperature alarm can not all be empty!", SettingsUi.Box());
                App.Ui(() => SettingsUi.Get<TextBox>(setting, "maskedTextBox1").Text = "30x");
                SettingsUi.ClickLater(() => SettingsUi.Get<Button>(setting, "button1").PerformClick());
                Assert.Contains("Please enter a valid value", SettingsUi.Box());
                Assert.Equal(alerting, App.Ui(() => Settings.Default.TemAlerting));
            }
        }

        [Fact]
        public void AutostartPutsTheProgramInTheRunKeyAndTakesItOut()
        {
            // Mono keeps HKLM in files; keep this run's own copy away from the machine's.
            string registry = Path.Combine(Path.GetTempPath(), "1W340-registry-" + Guid.NewGuid().ToString("N"));
            // The values.xml path below follows the Run key,
            // LocalMachine\Software\Microsoft\Windows\CurrentVersion\Run, inside that folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            string run = Path.Combine(registry, "LocalMachine", "software", "microsoft", "windows", "currentversion", "run", "values.xml");
            // Mono may be writing the file at the moment it is read.
            Func<string> entries = delegate { try { return File.ReadAllText(run); } catch (IOException) { return ""; } };
            Devices.Found();
            using (new Saved())
            {
                Setting setting = OpenSetting();
                CheckBox autostart = SettingsUi.Get<CheckBox>(setting, "cboAutoStart");
                // A user's click: the box toggles, then Click is raised.
                Action click = () => typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(autostart, new object[] { EventArgs.Empty });
                // The first click ticks the box and adds the executable's path to Run. The second
                // unticks it and removes the path, while values.xml itself stays.
                App.Ui(click);
                Assert.True(App.Ui(() => Settings.Default.Autostart));
                // SpinUntil polls for up to 15 seconds, since the entry may reach the file after
                // the click has returned.
                Assert.True(SpinWait.SpinUntil(() => entries().Contains(Application.ExecutablePath), 15000), "no Run entry");
                App.Ui(click);
                Assert.False(App.Ui(() => Settings.Default.Autostart));
                Assert.True(SpinWait.SpinUntil(() => entries().Contains("<values") && !entries().Contains(Application.ExecutablePath), 15000), "Run entry left");
            }
            // The run's registry folder is removed once Saved has restored Autostart.
            Directory.Delete(registry, true);
        }
    }
}
