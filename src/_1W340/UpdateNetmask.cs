/*
 * The netmask variant of DeviceSettingForm. It reads DeviceModel.Netmask, sends through
 * IpDAL.UpdateDeviceNetmask and replaces the IPv4 check with a contiguity check.
 */
using TcpTest.Model;
using TcpTest.ZALDEREN;

namespace _1W340
{
    /// <summary>
    /// Changes a device's netmask (menu 修改子网页码).
    /// </summary>
    public class UpdateNetmask : DeviceSettingForm
    {
        public UpdateNetmask()
            : base("UpdateNetmask", "Modify netmask", "修改子网掩码", "netmask", "子网掩码")
        {
        }

        protected override string CurrentValue(DeviceModel device)
        {
            return device.Netmask;
        }

        /// <summary>An IPv4 address whose ones are contiguous from the top bit.</summary>
        protected override bool IsValid(string value)
        {
            if (!IsIPv4(value)) return false;
            uint mask = 0;
            foreach (string part in value.Split('.'))
            {
                mask = (mask << 8) | uint.Parse(part);
            }
            uint inverted = ~mask;
            return (inverted & (inverted + 1)) == 0;
        }

        protected override bool SendValue(DeviceModel device, string value)
        {
            return IpDAL.UpdateDeviceNetmask(device, value);
        }
    }
}
