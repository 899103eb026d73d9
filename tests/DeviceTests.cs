using System.Linq;
using _1W340.Properties;
using TcpTest.Model;
using Xunit;

namespace Tests
{
    public class DeviceTests
    {
        [Fact]
        public void SearchFindsBothDevicesWithTheirProbesTreeWindowsAndMenus()
        {
            Devices.Found();
            App.Ui(delegate
            {
                DeviceModel b = ArryModel.GetDevice(Devices.B), d = ArryModel.GetDevice(Devices.D);
                Assert.Equal("B", b.Type);
                Assert.Equal("D", d.Type);
                Assert.Equal(new[] { "SH10", "DS18B20" }, b.Tantoulist.Select(t => t.TantouType).ToArray());
                Assert.Equal(new[] { "F0-1", "F0-2", "B0" }, d.Tantoulist.Select(t => t.Tantouname).ToArray());
                Assert.Equal(2, App.Main.treeView1.Nodes[0].Nodes.Count);
                Assert.Equal(3, App.Main.treeView1.Nodes[0].Nodes[Devices.D].Nodes.Count);
                Assert.Equal(2, LogForm.loglist.Count);
                Assert.Equal(2, LogForm.curlist.Count);
                Assert.Equal(2, App.Main.tsmlogin.DropDownItems.Count);
                Assert.Equal(2, App.Main.tsmcurr.DropDownItems.Count);
                Assert.Equal(5, App.Main.gvtest.rowUnitView1.Rows.Count);
                Assert.True(App.Main.RealTempTimer.Enabled);
            });
        }

        [Fact]
        public void PollingShowsTheServedValuesOfEachProbeTypeInCelsiusAndFahrenheit()
        {
            Devices.Found();
            App.Ui(() => App.Main.RealTempTimer.Enabled = true);
            Devices.Shows(Devices.D, "F0-1", 3, "26.25C");
            Devices.Shows(Devices.D, "F0-2", 3, "-10.25C");
            Devices.Shows(Devices.D, "B0", 3, "19.00C");
            Devices.Shows(Devices.B, "B0", 3, "25.50C");
            Devices.Shows(Devices.B, "H0", 3, "22.50C");
            Assert.InRange(double.Parse(Devices.Cell(Devices.B, "H0", 7)), 44.97, 45.03);
            Devices.Server.SetValue(Devices.B, 1, 30, 60);
            try
            {
                App.Ui(() => Settings.Default.Units = false);
                Devices.Shows(Devices.B, "H0", 3, "86.00F");
                Assert.InRange(double.Parse(Devices.Cell(Devices.B, "H0", 7)), 59.97, 60.03);
            }
            finally
            {
                App.Ui(() => Settings.Default.Units = true);
                Devices.Server.SetValue(Devices.B, 1, 22.5, 45);
            }
        }
    }
}
