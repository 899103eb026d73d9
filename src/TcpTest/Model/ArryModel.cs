using System.Collections.Generic;
using System.Windows.Forms;
namespace TcpTest.Model
{
    /// <summary>
    /// Static registry of the devices found and of the real-time table's rows, keyed by the
    /// device's Ip, or by Ip + ":" + probe name for a device with probes.
    /// </summary>
    public class ArryModel
    {
        public static List<DeviceModel> devicelist = new List<DeviceModel>();

        public static Dictionary<string, DataGridViewRow> gvrows = new Dictionary<string, DataGridViewRow>();

        /// <summary>
        /// The device whose Ip matches (device tree nodes are named by Ip), else null.
        /// </summary>
        public static DeviceModel GetDevice(string ip)
        {
            return devicelist.Find(d => d.Ip == ip);
        }

        /// <summary>
        /// That device's probe whose TantouId matches (probe tree nodes are named by TantouId), else null.
        /// </summary>
        public static TantouModel GetProbe(string ip, string name)
        {
            DeviceModel device = GetDevice(ip);
            if (device == null || device.Tantoulist == null) return null;
            return device.Tantoulist.Find(t => t.TantouId == name);
        }
    }
}
