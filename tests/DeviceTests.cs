/*
 * Tests that drive the application's main form against stub device servers. They cover the address
 * search, probe polling with Celsius and Fahrenheit display, adding a device by IP, CSV logging
 * with file rollover, and a device that drops off line and reconnects. Every test calls
 * Devices.Found() first. The tests share Settings.Default, the main form's timer, the device list
 * and the stub values, so each test changes them inside try blocks and restores them in finally
 * blocks, leaving the state that later tests expect.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using _1W340;
using _1W340.Properties;
using DeviceStub;
using TcpTest.Model;
using TcpTest.ZALDEREN;
using Xunit;

namespace Tests
{
    public class DeviceTests
    {
        [Fact]
        public void SearchFindsBothDevicesWithTheirProbesTreeWindowsAndMenus()
        {
            Devices.Found();
            // A scan paused and stopped, then one of a range crossing octets: the last address of
            // the /24 before the devices' (126.255.255.255) up to D, five addresses.
            byte[] a = IPAddress.Parse(Devices.Net + "0").GetAddressBytes();
            // This keeps the first three octets of the devices' network as one 24-bit number and
            // steps back one /24. For 127.0.0.x that is 0x7F0000 − 1 = 0x7EFFFF.
            uint before = ((uint)a[0] << 16 | (uint)a[1] << 8 | a[2]) - 1;
            App.Ui(delegate
            {
                Devices.Search(Devices.B, Devices.D);
                ((Button)App.Main.selectDevice.Controls.Find("button3", true)[0]).PerformClick();
                ((Button)App.Main.selectDevice.Controls.Find("button2", true)[0]).PerformClick();
            });
            // This rebuilds the dotted form from the 24-bit value: bits 16–23, bits 8–15 and bits
            // 0–7 become the first three octets, then ".255" is appended. For 0x7EFFFF that gives
            // 126.255.255.255.
            Ui.Search((before >> 16) + "." + (before >> 8 & 255) + "." + (before & 255) + ".255", Devices.D, 2);
            // The progress bar's maximum equals the number of addresses in the searched range, so
            // 5 shows that the range crossing the octet boundary was counted correctly.
            Assert.Equal(5, App.Ui(() => ((ProgressBar)App.Main.selectDevice.Controls.Find("pbar", true)[0]).Maximum));
            App.Ui(delegate
            {
                DeviceModel b = ArryModel.GetDevice(Devices.B), d = ArryModel.GetDevice(Devices.D);
                Assert.Equal("B", b.Type);
                Assert.Equal("D", d.Type);
                // Probe order matters here: the SH10 comes before the DS18B20, which the humidity
                // check in the polling test relies on.
                Assert.Equal(new[] { "SH10", "DS18B20" }, b.Tantoulist.Select(t => t.TantouType).ToArray());
                Assert.Equal(new[] { "F0-1", "F0-2", "B0" }, d.Tantoulist.Select(t => t.Tantouname).ToArray());
                Assert.Equal(2, App.Main.treeView1.Nodes[0].Nodes.Count);
                Assert.Equal(3, App.Main.treeView1.Nodes[0].Nodes[Devices.D].Nodes.Count);
                Assert.Equal(2, LogForm.loglist.Count);
                Assert.Equal(2, LogForm.curlist.Count);
                Assert.Equal(2, App.Main.tsmlogin.DropDownItems.Count);
                Assert.Equal(2, App.Main.tsmcurr.DropDownItems.Count);
                // There are five table rows, two for B's probes plus three for D's, one row per
                // probe across both devices.
                Assert.Equal(5, App.Main.realTimeDataForm.rowUnitView1.Rows.Count);
                Assert.True(App.Main.RealTempTimer.Enabled);
            });
        }

        [Fact]
        public void PollingShowsTheServedValuesOfEachProbeTypeInCelsiusAndFahrenheit()
        {
            Devices.Found();
            // The cell checks below depend on the real-time timer running, and other tests may
            // leave it disabled.
            App.Ui(() => App.Main.RealTempTimer.Enabled = true);
            Devices.Shows(Devices.D, "F0-1", 3, "26.25C");
            Devices.Shows(Devices.D, "F0-2", 3, "-10.25C");
            Devices.Shows(Devices.D, "B0", 3, "19.00C");
            Devices.Shows(Devices.B, "B0", 3, "25.50C");
            Devices.Shows(Devices.B, "H0", 3, "22.50C");
            // Column 7 holds humidity. It is parsed and checked within ±0.03 of 45, so formatting
            // differences do not fail the test.
            Assert.InRange(double.Parse(Devices.Cell(Devices.B, "H0", 7)), 44.97, 45.03);
            // The DS18B20 after the SH10 has no humidity of its own, and its curve moves on as the SH10's does.
            Assert.Equal("", Devices.Cell(Devices.B, "B0", 7));
            // The probe's TantouId is the key used to look up its chart series below.
            string b0 = App.Ui(() => ArryModel.GetDevice(Devices.B).Tantoulist.Single(t => t.Tantouname == "B0").TantouId);
            // The check passes once the series has points at more than one distinct X, polling for
            // up to 30000 ms.
            Assert.True(App.WaitFor(() => SettingsUi.Series(Devices.B, b0).Points.Select(p => p.X).Distinct().Count() > 1, 30000), "B0's curve stays at one X");
            Devices.Server.SetValue(Devices.B, 1, 30, 60);
            bool offUi = false;
            // The |= keeps the flag true once any cell change is raised while InvokeRequired is
            // true, that is, from a thread other than the form's.
            DataGridViewCellEventHandler written = (s, e) => offUi |= App.Main.InvokeRequired;
            App.Ui(() => App.Main.realTimeDataForm.rowUnitView1.CellValueChanged += written);
            try
            {
                App.Ui(() => Settings.Default.Units = false);
                // The stub now serves 30 °C, and with Units false the cell shows 30 × 9/5 + 32 =
                // 86.00F.
                Devices.Shows(Devices.B, "H0", 3, "86.00F");
                // Humidity is not converted: it reads 60 whichever unit is chosen.
                Assert.InRange(double.Parse(Devices.Cell(Devices.B, "H0", 7)), 59.97, 60.03);
                Assert.False(offUi, "the polling thread wrote the table's cells");
            }
            finally
            {
                App.Ui(() => App.Main.realTimeDataForm.rowUnitView1.CellValueChanged -= written);
                App.Ui(() => Settings.Default.Units = true);
                // These are the values the earlier checks expected (22.50C, 45), restored for
                // later tests.
                Devices.Server.SetValue(Devices.B, 1, 22.5, 45);
            }
        }
        [Fact]
        public void AddDeviceAddsOneDeviceAndRefusesAListedOrSilentAddress()
        {
            Devices.Found();
            string ip = Devices.Net + "4";
            using (DeviceServer third = new DeviceServer())
            {
                // The third stub listens on the next address, Net + "4", answering as type B with
                // one DS18B20 at 21.5.
                third.Start(ip + ":B:ds18b20=21.5");
                try
                {
                    AddDevice add = App.Ui(delegate ()
                    {
                        AddDevice f = new AddDevice();
                        f.mainForm = App.Main;
                        f.MdiParent = App.Main;
                        f.Show();
                        return f;
                    });
                    // The three calls cover a listed address, an address with no server behind it,
                    // and the new one, in that order, because the last add closes the form.
                    Assert.Contains("already", Type(add, Devices.B));
                    Assert.Contains("No device answers", Type(add, Devices.Net + "9"));
                    Assert.Contains("added", Type(add, ip));
                    Assert.True(App.WaitFor(() => add.IsDisposed && App.Main.RealTempTimer.Enabled, 10000));
                    App.Ui(delegate
                    {
                        Assert.NotNull(ArryModel.GetDevice(ip));
                        Assert.Equal(3, App.Main.treeView1.Nodes[0].Nodes.Count);
                        Assert.Equal(3, App.Main.tsmlogin.DropDownItems.Count);
                    });
                    Devices.Shows(ip, "B0", 3, "21.50C");
                }
                finally
                {
                    // Searching B and D again drops the third device. The wait confirms the search
                    // window has closed and exactly two devices remain before the stub is
                    // disposed.
                    Devices.Search(Devices.B, Devices.D);
                    Assert.True(App.WaitFor(() => !App.Main.selectDevice.Visible && ArryModel.devicelist.Count == 2, 60000));
                }
            }
        }

        /// <summary>Types an IP in the AddDevice form, clicks Add and returns the message shown.</summary>
        private static string Type(AddDevice add, string ip)
        {
            App.Ui(() => add.txtip.Text = ip);
            // BeginInvoke queues the click and returns at once, so this thread stays free to read
            // the message box the click raises.
            App.Main.BeginInvoke(new Action(() => add.btnAdd.PerformClick()));
            // The ?? "" turns a missing message into an empty string, so the callers'
            // Assert.Contains fails with a clear message instead of on a null.
            return App.MessageBoxText(30000) ?? "";
        }

        [Fact]
        public void PollingWritesCsvRowsAndRollsToTheNextFilePastTheLimit()
        {
            Devices.Found();
            // The "N" format gives 32 hex digits without hyphens, so each run writes to a fresh,
            // empty folder.
            string folder = Path.Combine(Path.GetTempPath(), "csv" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = App.Ui(() => Settings.Default.FilePath);
            int max = App.Ui(() => Settings.Default.MaxFileNum);
            try
            {
                // A limit of 3 forces rollover quickly. The wait below passes only once D-1.csv
                // exists and holds a data row.
                App.Ui(delegate { Settings.Default.FilePath = folder; Settings.Default.MaxFileNum = 3; App.Main.RealTempTimer.Enabled = true; });
                string next = Path.Combine(folder, Devices.D + "-1.csv");
                Assert.True(App.WaitFor(() => File.Exists(next) && string.Join("\n", App.Lines(next)).Contains(",26.25,-10.25,19.00,"), 60000));
                Assert.Contains("NO,time,F0-1,F0-2,B0,", string.Join("\n", App.Lines(next)));
                // The first file, D.csv, must also hold the same row, so rows written before the
                // rollover are kept.
                Assert.Contains(",26.25,-10.25,19.00,", string.Join("\n", App.Lines(Path.Combine(folder, Devices.D + ".csv"))));
            }
            finally
            {
                App.Ui(delegate { Settings.Default.FilePath = path; Settings.Default.MaxFileNum = max; });
            }
        }

        [Fact]
        public void ADeviceThatStopsAnsweringShowsOffLineAndComesBack()
        {
            Devices.Found();
            App.Ui(() => App.Main.RealTempTimer.Enabled = true);
            Devices.Shows(Devices.D, "B0", 3, "19.00C");
            Devices.Server.Drop(Devices.D);
            try
            {
                Devices.Shows(Devices.D, "B0", 3, "off line");
            }
            finally
            {
                // The stub is reconnected in finally, so a failed off-line check does not leave D
                // unreachable for later tests.
                Devices.Server.Back(Devices.D);
            }
            Devices.Shows(Devices.D, "B0", 3, "19.00C");
            // A missed reply: the device's other probes are still read, and a reconnect that meets
            // one goes on after the receive timeout.
            Ui.Pause();
            DeviceModel b = App.Ui(() => ArryModel.GetDevice(Devices.B));
            Devices.Server.SetValue(Devices.B, 1, 30, 60);
            try
            {
                Devices.Server.Mute(Devices.B, 1);
                IpDAL.CheckAlarmTemp(b);
                // Precision 2 compares the values rounded to two decimals.
                Assert.Equal(30, b.Tantoulist.Single(t => t.TantouType == "SH10").Tem, 2);
                Devices.Server.Drop(Devices.B);
                Devices.Server.Back(Devices.B);
                Devices.Server.Mute(Devices.B, 1);
                string msg = "";
                // GetTem runs on a background thread so that a reconnect that never returns cannot
                // block the test or keep the process alive.
                Thread poll = new Thread(() => IpDAL.GetTem(b, ref msg)) { IsBackground = true };
                poll.Start();
                // Join(30000) bounds the wait. An empty msg afterwards means the call finished
                // without reporting an error.
                Assert.True(poll.Join(30000), "the reconnect waits for ever");
                Assert.Equal("", msg);
            }
            finally
            {
                Devices.Server.SetValue(Devices.B, 1, 22.5, 45);
                // The timer is re-enabled here because later tests expect polling to be running.
                App.Ui(() => App.Main.RealTempTimer.Enabled = true);
            }
        }
    }
}
