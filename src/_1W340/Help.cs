/*
 * A TextForm holding the user guide in English and Chinese; the base constructor shows one of them
 * by the language setting. The two texts describe the same menus line for line, so a menu change
 * must be made in both.
 */
using System.Drawing;

namespace _1W340
{
    /// <summary>
    /// Short user guide of the menus (menu 帮助).
    /// </summary>
    public class Help : TextForm
    {
        public MainForm mainForm;

        /// <summary>
        /// Lines are joined with \r\n because a multiline TextBox breaks lines only on that pair.
        /// The 560×380 size gives the text box 536×322 at (12,12) and puts Close at (473,342).
        /// </summary>
        public Help()
            : base("Help", "Help", "帮助",
                "Device\r\n"
                + "  Search devices: scan an IP range on port 5200; every collector found is listed with its probes and polled.\r\n"
                + "  Add device: add one collector by its IP.\r\n"
                + "  Communication settings / gateway / host / netmask: change the device's network settings; the device resets.\r\n"
                + "  Test: probe lists, calibrations, LCD and relay of each device.\r\n"
                + "  Delete device: remove a device and its windows.\r\n"
                + "Settings\r\n"
                + "  General settings: language, units, interval, data folder, log and curve limits, sound, alarm limits, autostart.\r\n"
                + "  View data: show a device's recorded CSV file.\r\n"
                + "  Module settings: choose the menus and windows that are offered.\r\n"
                + "  Real-time view settings: one table or one window per device (after a restart).\r\n"
                + "Real-time data, Log, Curve: open a device's windows.\r\n"
                + "MSN, Email: remote reading by MSN and alarm / periodic mail.\r\n"
                + "Operation: restart or exit the program.\r\n"
                + "Start / Stop: start or stop polling. Right-click a device or probe in the tree to rename or delete it.",
                "设备\r\n"
                + "  搜索设备：在5200端口上扫描IP范围，找到的采集器连同探头一起列出并开始读取。\r\n"
                + "  添加设备：按IP添加一台采集器。\r\n"
                + "  通讯设置／修改设备网关／修改主机地址／修改子网掩码：修改设备的网络设置，设备随后复位。\r\n"
                + "  测试：每台设备的探头列表、校准、LCD和继电器。\r\n"
                + "  删除设备：删除设备及其窗口。\r\n"
                + "设置\r\n"
                + "  通用设置：语言、单位、间隔、数据目录、日志和曲线上限、声音、报警值、自动启动。\r\n"
                + "  查看数据：显示设备记录的CSV文件。\r\n"
                + "  模块设置：选择提供的菜单和窗口。\r\n"
                + "  实时界面设置：一个表格或每台设备一个窗口（重启后生效）。\r\n"
                + "实时数据、日志、曲线：打开设备的窗口。\r\n"
                + "MSN、邮件：通过MSN远程读取，报警邮件和定时邮件。\r\n"
                + "操作：重启或退出程序。\r\n"
                + "开始／停止：开始或停止读取。在设备树中右击设备或探头可改名或删除。",
                new Size(560, 380))
        {
        }
    }
}
