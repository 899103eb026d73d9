/*
 * A fixed 444×238 TextForm in the chosen language, advising how to reach a device moved to another
 * network segment.
 */
using System.Drawing;
using System.Windows.Forms;

namespace _1W340
{
    /// <summary>
    /// Read-only help shown by CommunicationSet when the new IP is in another network segment.
    /// </summary>
    public class Tips : TextForm
    {
        public Tips()
            : base("Tips", "Tips", "提示",
                "The new IP address is not in the same network segment as this computer, so the device cannot be reached after the change.\r\n\r\n"
                + "1. Add an IP address of the new segment to this computer's network adapter (for example 192.168.2.x when the device gets 192.168.2.100), or\r\n"
                + "2. move this computer into the new segment.\r\n\r\n"
                + "Then search the devices again.",
                "新IP与本机不在同一网段，修改后将无法连接设备。\r\n\r\n"
                + "1. 在本机网卡上添加一个新网段的IP地址\r\n   （例如设备改为192.168.2.100时，添加192.168.2.x），或\r\n"
                + "2. 把本机移到新网段。\r\n\r\n"
                + "然后重新搜索设备。",
                new Size(444, 238))
        {
            // This is set after the base constructor has built the controls, so the form opens
            // centred on the screen.
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
