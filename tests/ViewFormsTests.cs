/*
 * Covers the remaining MainForm menus and the btMove button, driving them through SettingsUi. The
 * module test unticks four boxes in Model_Settings and checks that their menus and the log and
 * curve windows are hidden while polling still appends rows to the device's CSV. It ticks them all
 * again in finally. Other tests check that declining the offered restart leaves the real-time view
 * unchanged, that ShowData picks up new rows on refresh, and that Help and About follow
 * Settings.Default.Language. The last test checks that btMove folds the left panel and that the
 * exit question can be declined.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _1W340;
using _1W340.Properties;
using TcpTest.Model;
using Xunit;

namespace Tests
{
    /// <summary>Menus moduleSettings, 实时界面设置, toolStripMenuItem1, 帮助, the last menu item, 操作 and btMove.</summary>
    public class ViewFormsTests
    {
        private static void Check(Form form, string name, bool on)
        {
            // Setting Checked raises CheckedChanged but not Click.
            App.Ui(() => SettingsUi.Get<CheckBox>(form, name).Checked = on);
        }

        [Fact]
        public void ModuleSettingsHideAndShowTheMenusAndWindowsAndRecordingGoesOn()
        {
            Devices.Found();
            string csv = App.Ui(() => Settings.Default.FilePath) + "/" + Devices.B + ".csv";
            Model_Settings modules = SettingsUi.Open<Model_Settings>("设置ToolStripMenuItem", "moduleSettingsToolStripMenuItem");
            string[] boxes = { "ckblog", "ckbrealtimecurve", "ckbmsn", "ckbemail" };
            try
            {
                // A log window is shown first so the save has a visible window to hide.
                App.Ui(() => LogForm.loglist.First(f => f.Name == Devices.B).Show());
                foreach (string box in boxes) Check(modules, box, false);
                // button1 applies the choices at once, and the menus and windows are checked
                // straight after.
                App.Ui(() => SettingsUi.Get<Button>(modules, "button1").PerformClick());
                App.Ui(delegate
                {
                    Assert.False(App.Main.tsmlogin.Visible || App.Main.tsmcurr.Visible || App.Main.tsmMSN.Visible || App.Main.tsmEmail.Visible);
                    Assert.True(App.Main.tsmshi.Visible);
                    Assert.DoesNotContain(LogForm.loglist.Concat(LogForm.curlist), f => f.Visible);
                    Assert.False(Settings.Default.LogModel);
                });
                // Without the log windows the readings are still written to the device's file, row by row.
                Assert.True(SpinWait.SpinUntil(() => File.Exists(csv), 30000), "no CSV of " + Devices.B);
                // The size is taken once the file exists, so a later growth proves polling still
                // writes.
                long size = new FileInfo(csv).Length;
                Assert.True(SpinWait.SpinUntil(() => new FileInfo(csv).Length > size, 30000), "CSV not written without the log module");
                // The last line starts with a number and a four-digit year, a data row and not the
                // header.
                Assert.Matches(@"^\d+,\d{4}-", App.Lines(csv).Last());
                Assert.DoesNotContain("unexpected error", App.Ui(() => App.Main.tbxmessage.Text));
            }
            finally
            {
                // The boxes are ticked and applied again even on failure, so later tests see every
                // menu.
                foreach (string box in boxes) Check(modules, box, true);
                App.Ui(() => SettingsUi.Get<Button>(modules, "button1").PerformClick());
                App.Ui(() => modules.Close());
            }
            Assert.True(App.Ui(() => App.Main.tsmlogin.Visible && App.Main.tsmcurr.Visible && App.Main.tsmMSN.Visible && App.Main.tsmEmail.Visible));
        }

        [Fact]
        public void RealTimeViewSettingIsSavedOnlyWithTheRestartItOffers()
        {
            Form_Real_time_Setting view = SettingsUi.Open<Form_Real_time_Setting>("设置ToolStripMenuItem", "实时界面设置ToolStripMenuItem");
            // One form is the starting view. Choosing each device and declining the restart must
            // leave IsOneForm true.
            Assert.True(App.Ui(() => view.rbOneForm.Checked));
            App.Ui(() => view.rbEachDevice.Checked = true);
            IAsyncResult click = SettingsUi.ClickLater(() => view.btnSave.PerformClick());
            // "Yes" restarts the program (by hand); declined, nothing changes.
            Assert.Contains("The new view takes effect after a restart. Save and restart now?", SettingsUi.Box("No"));
            // EndInvoke waits for the queued click to finish after "No", so the setting is read
            // after btnSave's handler has returned.
            App.Main.EndInvoke(click);
            Assert.True(App.Ui(() => Settings.Default.IsOneForm));
            // Choosing the current view again saves without a question and closes the form.
            App.Ui(delegate { view.rbOneForm.Checked = true; view.btnSave.PerformClick(); });
            Assert.True(App.WaitFor(() => view.IsDisposed, 5000));
            Assert.True(App.Ui(() => Settings.Default.IsOneForm));
        }

        [Fact]
        public void ViewDataShowsADevicesCsvWhilePollingWritesIt()
        {
            Devices.Found();
            string csv = App.Ui(() => Settings.Default.FilePath) + "/" + Devices.B + ".csv";
            // The file must exist before ShowData opens, so it can be selected by its name.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(csv), 30000));
            ShowData data = SettingsUi.Open<ShowData>("设置ToolStripMenuItem", "toolStripMenuItem1");
            try
            {
                App.Ui(() => data.cbofiles.SelectedItem = Devices.B + ".csv");
                Assert.Contains("NO,time,H0-Temp,H0-Hum,B0-Temp,B0-Hum,", App.Ui(() => data.txtData.Text));
                int shown = App.Ui(() => data.txtData.Lines.Length);
                // The text box keeps what it read until btnRefresh is clicked, so rows written
                // after opening only show after the refresh.
                Assert.True(App.WaitFor(() => App.Lines(csv).Length > shown, 30000), "polling wrote no row");
                App.Ui(() => data.btnRefresh.PerformClick());
                Assert.True(App.Ui(() => data.txtData.Lines.Length) > shown);
                Assert.Contains(App.Lines(csv).Last(), App.Ui(() => data.txtData.Text));
            }
            finally
            {
                App.Ui(() => data.Close());
            }
        }

        [Fact]
        public void HelpAndAboutShowTheirTextsInTheUsersLanguage()
        {
            // Both languages are run, and finally sets English back after each pass.
            foreach (bool english in new[] { true, false })
            {
                try
                {
                    App.Ui(() => Settings.Default.Language = english);
                    _1W340.Help help = SettingsUi.Open<_1W340.Help>("帮助ToolStripMenuItem", null);
                    HelpForm about = SettingsUi.Open<HelpForm>("帮助ToolStripMenuItem1", null);
                    App.Ui(delegate
                    {
                        Assert.Contains(english ? "Module settings: choose the menus" : "模块设置：选择提供的菜单", help.txtContent.Text);
                        Assert.Equal(english ? "Help" : "帮助", help.Text);
                        Assert.StartsWith("1W340 V3.3.3", about.txtContent.Text);
                        Assert.Contains(english ? "temperature/humidity collectors" : "温湿度采集器", about.txtContent.Text);
                        help.Close();
                        about.Close();
                    });
                }
                finally
                {
                    App.Ui(() => Settings.Default.Language = true);
                }
            }
        }

        [Fact]
        public void BtMoveFoldsAndUnfoldsTheLeftPanelAndExitCanBeDeclined()
        {
            Button move = (Button)typeof(MainForm).GetField("btMove", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App.Main);
            Panel panel = (Panel)typeof(MainForm).GetField("panel1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(App.Main);
            App.Ui(() => move.PerformClick());
            Assert.False(App.Ui(() => panel.Visible));
            // The button's text shows the direction: ">" while the panel is folded and "<" while
            // it is shown.
            Assert.Equal(">", App.Ui(() => move.Text));
            App.Ui(() => move.PerformClick());
            Assert.True(App.Ui(() => panel.Visible));
            Assert.Equal("<", App.Ui(() => move.Text));

            // 退出 asks first; "Yes" ends the process (checked by hand), "No" keeps it running.
            SettingsUi.ClickLater(() => ((ToolStripMenuItem)((ToolStripMenuItem)App.Main.menuStrip1.Items["操作ToolStripMenuItem"]).DropDownItems["退出ToolStripMenuItem"]).PerformClick());
            Assert.Contains("To exit the system", SettingsUi.Box("No"));
            // After "No" the main window must still be visible.
            Assert.True(App.Ui(() => App.Main.Visible));
        }
    }
}
