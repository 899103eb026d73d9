using System;
using _1W340;
using DeviceStub;
using TcpTest.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The device stand-in of the whole test run: a type B device with DS18B20 and SH10 probes and a
    /// type D device with FM75 (both channels) and DS18B20 probes, found by a search as a user does.
    /// </summary>
    public static class Devices
    {
        /// <summary>The first three octets of the devices' addresses: DEVICE_NET, else 127.0.0.</summary>
        public static readonly string Net = Environment.GetEnvironmentVariable("DEVICE_NET") ?? "127.0.0.";
        public static readonly string B = Net + "2";
        public static readonly string D = Net + "3";
        private static DeviceServer server;

        public static DeviceServer Server
        {
            get
            {
                lock (typeof(Devices))
                {
                    if (server == null)
                    {
                        server = new DeviceServer();
                        server.Start(B + ":B:ds18b20=25.5,sh10=22.5/45", D + ":D:fm75=26.25,fm75@2=-10.25,ds18b20=19");
                    }
                }
                return server;
            }
        }

        /// <summary>Searches 127.0.0.2-127.0.0.3 with the search form, unless both are listed.</summary>
        public static void Found()
        {
            DeviceServer s = Server;
            if (App.Ui(() => ArryModel.devicelist.Count == 2 && ArryModel.GetDevice(B) != null && ArryModel.GetDevice(D) != null))
                return;
            Search(B, D);
            Assert.True(App.WaitFor(() => !App.Main.selectDevice.Visible && App.Main.selectDevice.button1.Enabled, 60000), "search did not end");
        }

        public static void Search(string begin, string end)
        {
            App.Ui(delegate
            {
                SelectDevice select = App.Main.selectDevice;
                select.Show();
                select.Controls.Find("txtbeginSearchIP", true)[0].Text = begin;
                select.Controls.Find("txtendSearchIP", true)[0].Text = end;
                select.button1.PerformClick();
            });
        }

        /// <summary>Waits until the real-time table shows the text in a probe's cell.</summary>
        public static void Shows(string ip, string probe, int column, string text)
        {
            Assert.True(App.WaitFor(() => Cell(ip, probe, column) == text, 30000), ip + ":" + probe + " shows " + Cell(ip, probe, column) + ", not " + text);
        }

        /// <summary>The real-time table's cell of a probe (IsOneForm), as text.</summary>
        public static string Cell(string ip, string probe, int column)
        {
            return App.Ui(() => ArryModel.gvrows.ContainsKey(ip + ":" + probe) ? "" + ArryModel.gvrows[ip + ":" + probe].Cells[column].Value : null);
        }
    }
}
