using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using _1W340;
using _1W340.Properties;
using DeviceStub;
using TcpTest.Model;
using TcpTest.ZALDEREN;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    /// <summary>
    /// Jobs 9-13: changing a device's IP, gateway, host address and netmask, deleting and renaming
    /// devices and probes, testing and calibrating probes, each from its menu against the
    /// stand-in devices.
    /// </summary>
    public class ConfigTests
    {
        /// <summary>
        /// Lets a test report why it skipped its check without failing.
        /// </summary>
        private readonly ITestOutputHelper output;

        public ConfigTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        [Fact]
        public void ChangedIpReachesTheDeviceAndTheTreeWindowsMenusRowsAndXmlFollow()
        {
            // CommunicationSet takes only an address in the /24 of one of this host's addresses
            // (Judsegment). Under Mono these are the addresses of the network cards, so only a
            // host whose own address is a loopback one (an isolated network namespace) lets a
            // stand-in device move there.
            string segment = LoopbackSegment();
            if (segment == null)
            {
                output.WriteLine("No loopback address of this host: the change itself is not tried (run the tests inside `unshare -n`).");
                return;
            }
            Devices.Found();
            // For example, a segment of "127.0.0." gives the address 127.0.0.121.
            string ip = segment + "121";
            DeviceModel device = App.Ui(() => ArryModel.GetDevice(Devices.D));
            string mac = device.MAC;
            string csv = Path.Combine(App.Ui(() => Settings.Default.FilePath), ip + ".csv");
            // Any CSV from an earlier run is deleted, so the row check below sees only what is
            // written after the move.
            File.Delete(csv);
            // The row of a listed address that begins with the moved one.
            DataGridViewRow other = new DataGridViewRow();
            App.Ui(delegate { other.CreateCells(App.Main.realTimeDataForm.rowUnitView1, "", Devices.D + "1", "B0"); ArryModel.gvrows.Add(Devices.D + "1:B0", other); });
            try
            {
                // The failure text names D's CSV: the move is tried only once polling has begun
                // writing it.
                Assert.True(App.WaitFor(() => device.Isloadwrite, 30000), "no CSV of " + Devices.D);
                // A device with a name, shown in its menu entries with the address.
                App.Ui(delegate { device.DeviceName = "Lab"; App.Main.UpdateToolStrip(device); });
                // The IP form takes the selected tree node as its preset address, which the next
                // assertion checks.
                App.Ui(() => App.Main.treeView1.SelectedNode = App.Main.treeView1.Nodes[0].Nodes[Devices.D]);
                CommunicationSet form = Ui.Open<CommunicationSet>("修改设备IPToolStripMenuItem", "CommunicationSet");
                Assert.Equal(Devices.D, App.Ui(() => form.cboips.Text));
                Ui.Idle();
                // A host address change just before has reset the device and ended its connection.
                Assert.True(IpDAL.UpdateHostAddress(device, device.HostAddress));
                App.Ui(() => Ui.Find<TextBox>(form, "txtip").Text = ip);
                // The save must report success; the form then closes itself.
                Assert.Equal("Successfully modified", Ui.Press(() => Ui.Find<Button>(form, "btnSave").PerformClick()));
                Assert.True(App.WaitFor(() => form.IsDisposed, 5000));
                Assert.Equal(ip, Devices.Server.GetDevice(Devices.D).Ip);
                App.Ui(delegate
                {
                    // The old key is gone, and the same DeviceModel object is now found under the
                    // new one.
                    Assert.Null(ArryModel.GetDevice(Devices.D));
                    Assert.Same(device, ArryModel.GetDevice(ip));
                    TreeNodeCollection nodes = App.Main.treeView1.Nodes[0].Nodes;
                    Assert.Equal(2, nodes.Count);
                    Assert.Equal("Lab", nodes[ip].Text);
                    Assert.Equal(3, nodes[ip].Nodes.Count);
                    // Each window and menu entry shows the name with the new address in brackets.
                    Assert.Equal("Lab(" + ip + ") Log", LogForm.loglist.Single(f => f.Name == ip).Text);
                    Assert.Equal("Lab(" + ip + ") Curve", LogForm.curlist.Single(f => f.Name == ip).Text);
                    Assert.Equal("Lab(" + ip + ")", App.Main.tsmlogin.DropDownItems[ip].Text);
                    Assert.Equal("Lab(" + ip + ")", App.Main.tsmcurr.DropDownItems[ip].Text);
                    Assert.Equal(ip, ArryModel.gvrows[ip + ":F0-2"].Cells[1].Value);
                    // No grid row is still keyed by D's old address plus ':'.
                    Assert.False(ArryModel.gvrows.Keys.Any(k => k.StartsWith(Devices.D + ":")));
                    Assert.Same(other, ArryModel.gvrows[Devices.D + "1:B0"]);
                    Assert.Equal(Devices.D + "1", other.Cells[1].Value);
                });
                // Address.xml finds the device by MAC, and that element's IP attribute must follow
                // the move.
                Assert.Equal(ip, Address(mac).Attributes["IP"].Value);
                Devices.Server.SetValue(Devices.D, 0, 27);
                Devices.Shows(ip, "F0-1", 3, "27.00C");
                // The new address's CSV begins with its section header and row 1.
                Assert.True(App.WaitFor(() => File.Exists(csv) && App.Lines(csv).Length > 4, 30000), "no row in " + csv);
                string[] lines = App.Lines(csv);
                Assert.Equal(new[] { "NO,time,F0-1,F0-2,B0,", "1" }, new[] { lines[3], lines[4].Split(',')[0] });
            }
            finally
            {
                // Removes the extra row added before the try.
                App.Ui(() => ArryModel.gvrows.Remove(Devices.D + "1:B0"));
                Devices.Server.SetValue(Devices.D, 0, 26.25);
                // Polling is stopped before the device is addressed directly.
                Ui.Pause();
                // The device is moved back only if the move took place; both the device and
                // Address.xml return to D's address.
                if (device.Ip == ip)
                {
                    Assert.True(IpDAL.UpdateIp(device, Devices.D));
                    App.Ui(() => new CommunicationSet().UpdateXML(MainForm.xmlurl, mac, Devices.D));
                }
                // A new search of B to D, expecting two devices, rebuilds the program's state for
                // the next test.
                Ui.Search(Devices.B, Devices.D, 2);
            }
        }

        [Fact]
        public void GatewayHostAddressAndNetmaskAreSentAndReadBackFromTheDeviceAfterItsReset()
        {
            Devices.Found();
            DeviceStub.Device b = Devices.Server.GetDevice(Devices.B), d = Devices.Server.GetDevice(Devices.D);
            string gateway = b.Gateway, host = d.Host, netmask = b.Netmask;
            try
            {
                // Two gateway values are sent in turn; the device must end with the second, 254.
                Change("修改设备网关ToolStripMenuItem", "ModifyGateway", Devices.B, gateway, m => m.Wangguan, Devices.Net + "253", Devices.Net + "254");
                Assert.Equal(Devices.Net + "254", b.Gateway);
                Change("修改主机ToolStripMenuItem", "ModifyHostAddress", Devices.D, host, m => m.HostAddress, Devices.Net + "1");
                Assert.Equal(Devices.Net + "1", d.Host);
                Change("修改子网页码ToolStripMenuItem", "UpdateNetmask", Devices.B, netmask, m => m.Netmask, "255.255.0.0");
                Assert.Equal("255.255.0.0", b.Netmask);
            }
            finally
            {
                // Polling is stopped before the old values are written back directly, and the
                // timer is turned on again afterwards.
                Ui.Pause();
                Restore(Devices.B, m => IpDAL.UpdateDeviceGateway(m, gateway));
                Restore(Devices.B, m => IpDAL.UpdateDeviceNetmask(m, netmask));
                Restore(Devices.D, m => IpDAL.UpdateHostAddress(m, host));
                App.Ui(() => App.Main.RealTempTimer.Enabled = true);
            }
            // Checked after finally, so the restore itself is verified.
            Assert.Equal(gateway, b.Gateway);
            Assert.Equal(netmask, b.Netmask);
            Assert.Equal(host, d.Host);
        }

        /// <summary>
        /// Three refusals of the IP form are checked: an address already used by B, an octet of
        /// 300, and a different /24, which also opens Tips. Then an invalid gateway and netmask are
        /// refused by their forms. Nothing may reach a device, and B's connection must stay open.
        /// </summary>
        [Fact]
        public void ATakenIpAnInvalidAddressOrNetmaskAreRefusedAndAnotherSegmentOpensTips()
        {
            Devices.Found();
            DeviceStub.Device b = Devices.Server.GetDevice(Devices.B);
            string gateway = b.Gateway, netmask = b.Netmask;
            App.Ui(() => App.Main.treeView1.SelectedNode = App.Main.treeView1.Nodes[0].Nodes[Devices.D]);
            CommunicationSet ipForm = Ui.Open<CommunicationSet>("修改设备IPToolStripMenuItem", "CommunicationSet");
            try
            {
                Assert.Equal("IP address has been taken", TypeIp(ipForm, Devices.B));
                Assert.Equal("Please enter the correct IP address", TypeIp(ipForm, Devices.Net + "300"));
                Assert.Equal("IP and the original IP is not on the same segment to segment, bridging, see Tips", TypeIp(ipForm, "127.0.200.9"));
                Assert.True(App.WaitFor(() => Application.OpenForms["Tips"] != null, 5000));
                App.Ui(() => Application.OpenForms["Tips"].Close());
                Assert.Equal(Devices.D, Devices.Server.GetDevice(Devices.D).Ip);
                Assert.NotNull(App.Ui(() => ArryModel.GetDevice(Devices.D)));
            }
            finally
            {
                App.Ui(() => ipForm.Close());
            }
            foreach (string[] refused in new[] {
                new[] { "修改设备网关ToolStripMenuItem", "ModifyGateway", Devices.Net + "300" },
                new[] { "修改子网页码ToolStripMenuItem", "UpdateNetmask", "255.0.255.0" } })
            {
                DeviceSettingForm form = Ui.Open<DeviceSettingForm>(refused[0], refused[1]);
                try
                {
                    App.Ui(delegate { form.cboips.SelectedItem = Devices.B; form.txtValue.Text = refused[2]; });
                    Assert.Equal("Please enter a correct address", Ui.Press(() => form.btnSave.PerformClick()));
                }
                finally
                {
                    App.Ui(() => form.Close());
                }
            }
            Assert.Equal(gateway, b.Gateway);
            Assert.Equal(netmask, b.Netmask);
            // The refused values never reached B, so its connection is still open.
            Assert.True(App.Ui(() => DBHerpal.sockets[Devices.B].Connected));
        }

        /// <summary>
        /// Deleting D must remove it from every list, window, menu, grid row, socket and
        /// Address.xml. Polling of B then still shows new readings.
        /// </summary>
        [Fact]
        public void DeletingADeviceRemovesItsTreeNodeWindowsMenusRowsAndXmlAndPollingGoesOn()
        {
            Devices.Found();
            string mac = App.Ui(() => ArryModel.GetDevice(Devices.D).MAC);
            // D's element exists in Address.xml before the delete, so its absence afterwards is
            // meaningful.
            Assert.NotNull(Address(mac));
            try
            {
                Form form = Ui.Open<Form>("deleteDeviceToolStripMenuItem", "DeleteDevice");
                App.Ui(() => Ui.Find<ComboBox>(form, "cboips").SelectedItem = Devices.D);
                // button1 of the DeleteDevice form deletes the device chosen in cboips.
                Assert.Equal("Deleted successfully!", Ui.Press(() => Ui.Find<Button>(form, "button1").PerformClick()));
                App.Ui(delegate
                {
                    Assert.Null(ArryModel.GetDevice(Devices.D));
                    Assert.Equal(1, ArryModel.devicelist.Count);
                    Assert.Equal(new[] { Devices.B }, App.Main.treeView1.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray());
                    Assert.DoesNotContain(LogForm.loglist, f => f.Name == Devices.D);
                    Assert.DoesNotContain(LogForm.curlist, f => f.Name == Devices.D);
                    // D's windows may still be listed by MdiChildren, but only once disposed.
                    Assert.DoesNotContain(App.Main.MdiChildren, f => f.Name == Devices.D && !f.IsDisposed);
                    Assert.False(App.Main.tsmlogin.DropDownItems.ContainsKey(Devices.D));
                    Assert.False(App.Main.tsmcurr.DropDownItems.ContainsKey(Devices.D));
                    Assert.False(ArryModel.gvrows.Keys.Any(k => k.StartsWith(Devices.D)));
                    Assert.False(DBHerpal.sockets.ContainsKey(Devices.D));
                    Assert.Equal(new[] { Devices.B }, Ui.Find<ComboBox>(form, "cboips").Items.Cast<string>().ToArray());
                    form.Close();
                });
                Assert.Null(Address(mac));
                Devices.Server.SetValue(Devices.B, 0, 26);
                // A new B reading still appears, so polling goes on after the delete.
                Devices.Shows(Devices.B, "B0", 3, "26.00C");
            }
            finally
            {
                Devices.Server.SetValue(Devices.B, 0, 25.5);
                // The new search finds D again and restores the two-device state.
                Ui.Search(Devices.B, Devices.D, 2);
            }
        }

        /// <summary>
        /// A rename whose save fails changes nothing. Successful renames of device D, its probe 8
        /// and B's DS18B20 probe must show in the windows, menus, grid rows and log columns and in
        /// Address.xml, and must survive a new search.
        /// </summary>
        [Fact]
        public void RenamedDevicesAndProbesAreSavedAndShownEverywhereAndSurviveANewSearch()
        {
            Devices.Found();
            // Both XML files are kept as bytes and written back in finally.
            byte[] address = File.ReadAllBytes(MainForm.xmlurl), alert = File.ReadAllBytes(MainForm.xmlurlalarm);
            string mac = App.Ui(() => ArryModel.GetDevice(Devices.D).MAC);
            // The id of B's DS18B20 probe, used as its tree-node key and in its log column key.
            string ds = App.Ui(() => ArryModel.GetDevice(Devices.B).Tantoulist.Single(t => t.TantouType == "DS18B20").TantouId);
            try
            {
                // A rename whose saving fails (Address.xml gone) leaves the names as they were.
                string named = App.Ui(() => ArryModel.GetDevice(Devices.D).DeviceName);
                // With Address.xml deleted, saving the rename fails and "System Error" is shown.
                // The file is then written back.
                File.Delete(MainForm.xmlurl);
                Assert.Contains("System Error", Rename(Devices.D, "8", "Freezer"));
                File.WriteAllBytes(MainForm.xmlurl, address);
                TantouModel f8 = App.Ui(() => ArryModel.GetProbe(Devices.D, "8"));
                // Up to 5 s is allowed for the names to return to how they were. On failure, the
                // current names are shown.
                Assert.True(App.WaitFor(() => ArryModel.GetDevice(Devices.D).DeviceName == named && f8.Tantouname == "F0-2" && f8.ProbeUserName == null, 5000),
                    App.Ui(() => ArryModel.GetDevice(Devices.D).DeviceName + "/" + f8.Tantouname + "/" + f8.ProbeUserName));
                // A null result means no message box appeared within Rename's 1 s, which here
                // counts as success.
                Assert.Null(Rename(Devices.D, null, "Lab"));
                // The channel-2 FM75 probe F0-2, and a probe of a device with an SH10 probe (two
                // log columns per probe).
                Assert.Null(Rename(Devices.D, "8", "Freezer"));
                Assert.Null(Rename(Devices.B, ds, "Room"));
                App.Ui(delegate
                {
                    Assert.Equal("Lab", ArryModel.GetDevice(Devices.D).DeviceName);
                    Assert.Equal("Lab(" + Devices.D + ") Log", LogForm.loglist.Single(f => f.Name == Devices.D).Text);
                    Assert.Equal("Lab(" + Devices.D + ") Curve", LogForm.curlist.Single(f => f.Name == Devices.D).Text);
                    Assert.Equal("Lab(" + Devices.D + ")", App.Main.tsmlogin.DropDownItems[Devices.D].Text);
                    Assert.Equal("Lab(" + Devices.D + ")", App.Main.tsmcurr.DropDownItems[Devices.D].Text);
                    // In a grid row, cell 0 holds the device name and cell 2 the probe name.
                    // Unrenamed F0-1 keeps its default name.
                    Assert.Equal("Lab", ArryModel.gvrows[Devices.D + ":F0-1"].Cells[0].Value);
                    Assert.Equal("Freezer", ArryModel.gvrows[Devices.D + ":F0-2"].Cells[2].Value);
                    Assert.Equal("F0-1", ArryModel.gvrows[Devices.D + ":F0-1"].Cells[2].Value);
                    Assert.Equal("Room", ArryModel.gvrows[Devices.B + ":B0"].Cells[2].Value);
                    DataGridView gv = (DataGridView)LogForm.loglist.Single(f => f.Name == Devices.D).Controls.Find("gv", false)[0];
                    Assert.Equal(new[] { "F0-1", "Freezer", "B0" }, new[] { gv.Columns["0"].HeaderText, gv.Columns["8"].HeaderText, gv.Columns[4].HeaderText });
                    gv = (DataGridView)LogForm.loglist.Single(f => f.Name == Devices.B).Controls.Find("gv", false)[0];
                    // B's log columns are keyed by probe id plus "-Temp". The renamed header
                    // follows the same pattern, here Room-Temp.
                    Assert.Equal("Room-Temp", gv.Columns[ds + "-Temp"].HeaderText);
                });
                XmlNode d = Address(mac);
                Assert.Equal("Lab", d.Attributes["DeviceName"].Value);
                // The probe with id 8 is stored as value F8. Probe F0, never renamed, has an empty
                // ProbeName.
                Assert.Equal("Freezer", d.SelectSingleNode("Probe[@value='F8']").Attributes["ProbeName"].Value);
                Assert.Equal("", d.SelectSingleNode("Probe[@value='F0']").Attributes["ProbeName"].Value);

                // The search builds the tree again from the devices and Address.xml, and the names
                // must still be there.
                Ui.Search(Devices.B, Devices.D, 2);
                App.Ui(delegate
                {
                    TreeNode node = App.Main.treeView1.Nodes[0].Nodes[Devices.D];
                    Assert.Equal("Lab", node.Text);
                    Assert.Equal(new[] { "F0-1", "Freezer" }, new[] { node.Nodes["0"].Text, node.Nodes["8"].Text });
                    Assert.Equal("Room", App.Main.treeView1.Nodes[0].Nodes[Devices.B].Nodes[ds].Text);
                    Assert.Equal("Freezer", ArryModel.gvrows[Devices.D + ":F0-2"].Cells[2].Value);
                    Assert.Equal("Lab(" + Devices.D + ")", App.Main.tsmlogin.DropDownItems[Devices.D].Text);
                });
            }
            finally
            {
                File.WriteAllBytes(MainForm.xmlurl, address);
                File.WriteAllBytes(MainForm.xmlurlalarm, alert);
                // The search reloads the restored files, so the original names are back.
                Ui.Search(Devices.B, Devices.D, 2);
            }
        }

        [Fact]
        public void ProbesOfEachDeviceAreListedAndCalibrationsLcdAndRelayReachTheDeviceAndTheReadings()
        {
            Devices.Found();
            // Three more devices: one without probes, a thermocouple one, and one whose SH10 and
            // FM75 probes share bit 0.
            string n = Devices.Net + "4", e = Devices.Net + "5", c = Devices.Net + "6";
            // A second server for the extra devices; finally disposes of it.
            DeviceServer more = new DeviceServer();
            more.Start(n + ":C", e + ":E:max6675=100", c + ":C:fm75=30,sh10=20/50");
            try
            {
                // Searching from B to c finds all five devices.
                Ui.Search(Devices.B, c, 5);
                Form form = Ui.Open<Form>("测试ToolStripMenuItem", "TestSensor");
                try
                {
                    Pick(form, Devices.B);
                    App.Ui(delegate
                    {
                        Assert.Equal(ArryModel.GetDevice(Devices.B).Tantoulist.Where(t => t.TantouType == "DS18B20").Select(t => t.TantouId).ToArray(), Items(form, "TestTempID"));
                        Assert.Equal(new[] { "0" }, Items(form, "cboSHProbeList"));
                        Assert.Empty(Items(form, "cboFMidlist"));
                    });
                    // A DS18B20 calibration of 2 reaches B as 32 (checked below) and turns 25.5
                    // into the 27.50 read later.
                    Assert.Equal("Succeed", Set(form, "tabPage2", "TestTbtnSave", "TestTtbJZ", "2"));
                    Assert.Equal("Succeed", Set(form, "tabPage1", "rbtinput1", null, null));
                    Assert.Equal(1, Devices.Server.GetRelay(Devices.B));
                    // The relay went on; the input's radios (rbtrelay) still show input 0.
                    Assert.True(App.Ui(() => Ui.Find<RadioButton>(form, "rbtinput1").Checked && Ui.Find<RadioButton>(form, "rbtrelay1").Checked));
                    Assert.Equal("Succeed", Set(form, "tabPage1", "rbtinput0", null, null));
                    Assert.Equal(0, Devices.Server.GetRelay(Devices.B));

                    Pick(form, Devices.D);
                    App.Ui(delegate
                    {
                        Assert.Equal(new[] { "0", "8" }, Items(form, "cboFMidlist"));
                        Assert.Empty(Items(form, "cboSHProbeList"));
                        // Index 1 is FM75 id 8, whose label is F0-2.
                        Ui.Find<ComboBox>(form, "cboFMidlist").SelectedIndex = 1;
                        Assert.Equal("F0-2", Ui.Find<Label>(form, "lblFMname").Text);
                        Ui.Find<RadioButton>(form, "rdoshow1").Checked = true;
                        Ui.Find<RadioButton>(form, "rdoallon").Checked = true;
                        Ui.Find<RadioButton>(form, "rdof").Checked = true;
                    });
                    Assert.Equal("Success", Set(form, "tabPage3", "btnFMset", "txtFMxiaozhun", "1.5"));
                    // Sends the LCD radios chosen above; the device then holds 0x04, and a search
                    // reads back 0, 2 and 0.
                    Assert.Equal("Successfully set!", Set(form, "tabPage5", "button3", null, null));

                    Pick(form, c);
                    Assert.Equal("H0", App.Ui(() => Ui.Find<Label>(form, "lblSHProbeName").Text));
                    // SH10 calibration for c: +1 °C and +2 %. So 20 reads as 21.00 and 50 as about
                    // 52 later.
                    Assert.Equal("Succeed!", Set(form, "tabPage4", "button2", "txttempcalib", "1", "txthumcalib", "2"));
                    // Off line, the first try breaks the connection; the second finds it closed.
                    more.Drop(c);
                    Assert.Equal("Fail！", Set(form, "tabPage4", "button2", "txttempcalib", "3", "txthumcalib", "2"));
                    Assert.Equal("Fail！", Set(form, "tabPage4", "button2", "txttempcalib", "3", "txthumcalib", "2"));
                    more.Back(c);

                    // A device without probes lists nothing to control.
                    Pick(form, n);
                    Assert.Empty(App.Ui(() => Items(form, "cbokongzhi")));
                    Pick(form, e);
                    Assert.Equal(new[] { "0" }, App.Ui(() => Items(form, "cboMax6675ID")));
                    Assert.False(App.Ui(() => Ui.Find<Button>(form, "btnFMset").Enabled));
                    // A Max6675 calibration of -4 turns 100 into the 96.00 read later.
                    Assert.Equal("Success", Set(form, "tabPage6", "button4", "txtMax6675Calibration", "-4"));
                }
                finally
                {
                    App.Ui(() => form.Close());
                }
                IReadOnlyList<Probe> b = Devices.Server.GetDevice(Devices.B).Probes, d = Devices.Server.GetDevice(Devices.D).Probes;
                IReadOnlyList<Probe> ch = more.GetDevice(c).Probes;
                Assert.Equal(new byte[] { 32, 0, 0 }, new[] { b[0].Cal, b[1].Cal, b[1].HumCal });
                Assert.Equal(new byte[] { 0, 151 }, new[] { d[0].Cal, d[1].Cal });
                Assert.Equal(new byte[] { 0, 16, 32 }, new[] { ch[0].Cal, ch[1].Cal, ch[1].HumCal });
                Assert.Equal(0x04, (int)Devices.Server.GetDevice(Devices.D).Lcd);
                Assert.Equal(45, (int)more.GetDevice(e).Probes[0].Cal);

                // The next readings, and again after a new search has read the calibrations back.
                for (int i = 0; i < 2; i++)
                {
                    Devices.Shows(Devices.B, "B0", 3, "27.50C");
                    Devices.Shows(Devices.D, "F0-2", 3, "-8.75C");
                    Devices.Shows(Devices.D, "F0-1", 3, "26.25C");
                    Devices.Shows(c, "H0", 3, "21.00C");
                    // Column 7 of c's H0 row holds the humidity: 50 + 2, allowing for rounding.
                    Assert.InRange(double.Parse(Devices.Cell(c, "H0", 7)), 51.97, 52.03);
                    Devices.Shows(c, "F0-1", 3, "30.00C");
                    Devices.Shows(e, "TH0", 3, "96.00C");
                    if (i == 0) Ui.Search(Devices.B, c, 5);
                }
                App.Ui(delegate
                {
                    DeviceModel lcd = ArryModel.GetDevice(Devices.D);
                    Assert.Equal(new int?[] { 0, 2, 0 }, new[] { lcd.Show, lcd.BackLight, lcd.Units });
                });
                // A thermocouple device whose connection broke is read again on a new one.
                Ui.Pause();
                DeviceModel em = App.Ui(() => ArryModel.GetDevice(e));
                more.SetValue(e, 0, 110);
                more.Drop(e);
                more.Back(e);
                string msg = "";
                // The first read after the drop must reconnect: 110 - 4 gives 106, with no
                // message.
                IpDAL.GetTem(em, ref msg);
                Assert.Equal("", msg);
                Assert.Equal(106, em.Tantoulist[0].Tem);
            }
            finally
            {
                Ui.Pause();
                DeviceModel bm = App.Ui(() => ArryModel.GetDevice(Devices.B)), dm = App.Ui(() => ArryModel.GetDevice(Devices.D));
                // Calibrations and LCD settings go back directly to what the other tests expect,
                // while polling is stopped.
                IpDAL.Setxiaozhun(bm, new byte[] { 0xBB, 0x81, 0x00, 0x01, 0, 0 });
                IpDAL.SetFMxiaozhun(dm, 1, 8, 0);
                IpDAL.SetLCDConfigs(dm, 1, 1, 3);
                more.Dispose();
                Ui.Search(Devices.B, Devices.D, 2);
            }
        }

        [Fact]
        public void OutOfRangeCalibrationsAreRefusedWithAMessageAndNotSent()
        {
            Devices.Found();
            // A second menu item that opens the same TestSensor form.
            Form form = Ui.Open<Form>("设备设置ToolStripMenuItem", "TestSensor");
            try
            {
                Pick(form, Devices.B);
                // 8 is outside -7..7, for both the temperature and the humidity boxes.
                Assert.Equal("Please enter an integer between -7 to 7!", Set(form, "tabPage2", "TestTbtnSave", "TestTtbJZ", "8"));
                Assert.Equal("Please enter an integer between -7 to 7!", Set(form, "tabPage4", "button2", "txttempcalib", "0", "txthumcalib", "-8"));
                Pick(form, Devices.D);
                // 13 is outside the FM75 range of -12..12.
                Assert.Equal("Data is too large or too small data, please re-set!", Set(form, "tabPage3", "btnFMset", "txtFMxiaozhun", "13"));
                // 2.6 is inside -12..12 but its code 261 does not fit the byte.
                Assert.Equal("Data is too large or too small data, please re-set!", Set(form, "tabPage3", "btnFMset", "txtFMxiaozhun", "2.6"));
            }
            finally
            {
                App.Ui(() => form.Close());
            }
            // The stored values are bytes and cannot be negative, so a sum of 0 means both are 0:
            // nothing was sent.
            Assert.All(Devices.Server.GetDevice(Devices.B).Probes.Concat(Devices.Server.GetDevice(Devices.D).Probes), p => Assert.Equal(0, p.Cal + p.HumCal));
        }

        // ---- steps a user takes ----

        /// <summary>Changes one setting with its form and reads it back from the device on a new connection.</summary>
        private static void Change(string menu, string name, string ip, string current, Func<DeviceModel, string> read, params string[] values)
        {
            DeviceSettingForm form = Ui.Open<DeviceSettingForm>(menu, name);
            try
            {
                App.Ui(() => form.cboips.SelectedItem = ip);
                // Before anything is typed, the label shows the device's current value.
                Assert.Equal(current, App.Ui(() => form.lblCurrent.Text));
                Ui.Idle();
                // A value after the first is sent from the same form, after the device's reset.
                foreach (string value in values)
                {
                    App.Ui(() => form.txtValue.Text = value);
                    Assert.Equal("Successfully modified", Ui.Press(() => form.btnSave.PerformClick()));
                    // Once a save succeeds, the label shows the value just sent.
                    Assert.Equal(value, App.Ui(() => form.lblCurrent.Text));
                }
                // The device has reset and closed the connection; a search reads it this way.
                Assert.True(AddDevice.CkeckSocket(ip));
                // A fresh model on port 5200 reads the settings straight from the device, as a
                // search does. The value is compared trimmed.
                DeviceModel device = new DeviceModel(ip, 5200);
                IpDAL.getAllVersion(device);
                Assert.Equal(values.Last(), read(device).Trim());
            }
            finally
            {
                App.Ui(() => form.Close());
            }
        }

        /// <summary>
        /// CkeckSocket is called around the update: the earlier change has reset the device, and so
        /// does this one.
        /// </summary>
        private static void Restore(string ip, Func<DeviceModel, bool> update)
        {
            AddDevice.CkeckSocket(ip);
            update(App.Ui(() => ArryModel.GetDevice(ip)));
            AddDevice.CkeckSocket(ip);
        }

        /// <summary>
        /// Types the address into the IP form, clicks Save and returns the message shown.
        /// </summary>
        private static string TypeIp(CommunicationSet form, string ip)
        {
            App.Ui(() => Ui.Find<TextBox>(form, "txtip").Text = ip);
            return Ui.Press(() => Ui.Find<Button>(form, "btnSave").PerformClick());
        }

        /// <summary>Edits a device's (probe null) or probe's label in the tree with its 编辑 menu; returns any message shown.</summary>
        private static string Rename(string ip, string probe, string name)
        {
            App.Ui(delegate
            {
                TreeNode node = App.Main.treeView1.Nodes[0].Nodes[ip];
                // A null probe selects the device node; otherwise the probe node keyed by its id.
                App.Main.treeView1.SelectedNode = probe == null ? node : node.Nodes[probe];
            });
            // Devices use the tree menu's 编辑 item; probes use 编辑ToolStripMenuItem1 from the probe
            // menu.
            ToolStripItem edit = Ui.Item(probe == null ? "编辑ToolStripMenuItem" : "编辑ToolStripMenuItem1");
            // BeginInvoke is used because a save failure shows a modal box. Inside, the click
            // starts the label edit, the visible edit box gets the name, and EndEdit(false)
            // commits it.
            App.Main.BeginInvoke(new Action(delegate
            {
                TreeNode node = App.Main.treeView1.SelectedNode;
                edit.PerformClick();
                App.Main.treeView1.Controls.OfType<TextBox>().Single(t => t.Visible).Text = name;
                node.EndEdit(false);
            }));
            // Returns the text of any box within 1 s, or null when none appears.
            return Ui.Box(1000);
        }

        private static void Pick(Form form, string ip)
        {
            App.Ui(() => Ui.Find<ComboBox>(form, "TestIP").SelectedItem = ip);
        }

        private static string[] Items(Form form, string combo)
        {
            // ToString lets any item type be compared as text.
            return Ui.Find<ComboBox>(form, combo).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>On a tab of TestSensor, types the values into the boxes, clicks and returns the message.</summary>
        private static string Set(Form form, string tab, string click, params string[] boxValues)
        {
            App.Ui(delegate
            {
                TabControl tabs = Ui.Find<TabControl>(form, "tabControl1");
                tabs.SelectedTab = (TabPage)tabs.Controls.Find(tab, false)[0];
                // boxValues are name/value pairs, such as "txttempcalib", "1", "txthumcalib", "2".
                // A null name skips its pair, and an odd last entry is ignored.
                for (int i = 0; i + 1 < boxValues.Length; i += 2)
                    if (boxValues[i] != null) Ui.Find<TextBox>(form, boxValues[i]).Text = boxValues[i + 1];
            });
            Control c = App.Ui(() => Ui.Find<Control>(form, click));
            return Ui.Press(delegate
            {
                // The control can be a radio button, as for the relay, or a button.
                if (c is RadioButton) ((RadioButton)c).PerformClick();
                else ((Button)c).PerformClick();
            });
        }

        /// <summary>The address element of a MAC in Address.xml, or null.</summary>
        private static XmlNode Address(string mac)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(MainForm.xmlurl);
            // The MAC goes straight into the XPath; SelectSingleNode gives null when there is no
            // such element.
            return doc.SelectSingleNode("/AddressInfo/address[@value='" + mac + "']");
        }

        /// <summary>The first three octets of a loopback address of this host, as Judsegment sees them, or null.</summary>
        private static string LoopbackSegment()
        {
            foreach (IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (a.AddressFamily == AddressFamily.InterNetwork && IPAddress.IsLoopback(a))
                {
                    byte[] b = a.GetAddressBytes();
                    return b[0] + "." + b[1] + "." + b[2] + ".";
                }
            }
            return null;
        }
    }

    /// <summary>What a user does with the program's menus and forms.</summary>
    internal static class Ui
    {
        /// <summary>A main-menu or tree-menu item by its control name.</summary>
        public static ToolStripItem Item(string name)
        {
            // The main menu is searched first, then the tree's context menu, then the probe menu.
            return App.Ui(() => Item(name, ((ToolStrip)App.Main.Controls.Find("menuStrip1", true)[0]).Items)
                ?? Item(name, App.Main.cmsTreeView.Items) ?? Item(name, App.Main.cmsProbeedit.Items));
        }

        private static ToolStripItem Item(string name, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                // A depth-first search through the dropdowns; the first match by name wins.
                ToolStripItem found = item.Name == name ? item : item is ToolStripDropDownItem ? Item(name, ((ToolStripDropDownItem)item).DropDownItems) : null;
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Clicks a menu item and returns the MDI child it opens.</summary>
        public static T Open<T>(string menu, string name) where T : Form
        {
            ToolStripItem item = Item(menu);
            App.Ui(() => item.PerformClick());
            Form form = null;
            // Waits for an MDI child with this name that is not disposed. The cast to T throws if
            // the form is of another type.
            Assert.True(App.WaitFor(() => (form = App.Main.MdiChildren.FirstOrDefault(f => f.Name == name && !f.IsDisposed)) != null, 10000), name + " did not open");
            return (T)form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search includes nested controls. Index 0 throws when none is found, and the cast
            // throws on another type.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Runs a click on the UI thread without waiting for it (a message box blocks it) and returns the message shown.</summary>
        public static string Press(Action click)
        {
            // Gives the box up to 30 s; a null result means none appeared.
            App.Main.BeginInvoke(click);
            return Box(30000);
        }

        /// <summary>Waits for a message box, closes it and returns its text; null if none shows.</summary>
        public static string Box(int milliseconds)
        {
            return App.MessageBoxText(milliseconds);
        }

        /// <summary>Waits until no poll runs (a form that pauses the timer leaves a started poll running).</summary>
        public static void Idle()
        {
            // A thread that is null or no longer alive means no poll is running.
            Assert.True(App.WaitFor(() => App.Main.thread == null || !App.Main.thread.IsAlive, 30000));
        }

        /// <summary>Stops polling and waits for the running poll to end.</summary>
        public static void Pause()
        {
            // The timer is stopped first, so no new poll can begin while the running one is
            // awaited.
            App.Ui(() => App.Main.RealTempTimer.Enabled = false);
            Idle();
        }

        /// <summary>Searches a range with the search form and waits for the devices found.</summary>
        public static void Search(string begin, string end, int count)
        {
            Devices.Search(begin, end);
            // The search is done when its form is hidden and its button enabled again, with
            // exactly count devices listed.
            Assert.True(App.WaitFor(() => !App.Main.selectDevice.Visible && App.Main.selectDevice.button1.Enabled && ArryModel.devicelist.Count == count, 60000), "search did not end");
        }
    }
}
