/*
 * Fills in DeviceSettingForm for a device's host address: the current value comes from the
 * DeviceModel's HostAddress, and a new value goes to IpDAL.UpdateHostAddress.
 */
using TcpTest.Model;
using TcpTest.ZALDEREN;

namespace _1W340
{
    /// <summary>
    /// Changes the host address a device reports to (menu 修改主机).
    /// </summary>
    public class ModifyHostAddress : DeviceSettingForm
    {
        public ModifyHostAddress()
            : base("ModifyHostAddress", "Modify host address", "修改主机地址", "host address", "主机地址")
        {
        }

        protected override string CurrentValue(DeviceModel device)
        {
            return device.HostAddress;
        }

        protected override bool SendValue(DeviceModel device, string value)
        {
            // Returns IpDAL's result to the base form unchanged.
            return IpDAL.UpdateHostAddress(device, value);
        }
    }
}
