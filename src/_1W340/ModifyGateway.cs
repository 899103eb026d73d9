/*
 * The gateway variant of DeviceSettingForm. It shows DeviceModel.Wangguan, keeps the default IPv4
 * check and sends the new value through IpDAL.UpdateDeviceGateway.
 */
using TcpTest.Model;
using TcpTest.ZALDEREN;

namespace _1W340
{
    /// <summary>
    /// Changes a device's gateway (menu 修改设备网关).
    /// </summary>
    public class ModifyGateway : DeviceSettingForm
    {
        public ModifyGateway()
            : base("ModifyGateway", "Modify device gateway", "修改设备网关", "gateway", "网关")
        {
        }

        protected override string CurrentValue(DeviceModel device)
        {
            return device.Wangguan;
        }

        protected override bool SendValue(DeviceModel device, string value)
        {
            return IpDAL.UpdateDeviceGateway(device, value);
        }
    }
}
