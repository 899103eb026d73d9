/*
 * An About box: a TextForm showing the program name, version and a short summary in the chosen
 * language, in a fixed 400×200 client area.
 */
using System.Drawing;

namespace _1W340
{
    /// <summary>
    /// The program and its version (last menu item).
    /// </summary>
    public class HelpForm : TextForm
    {
        public HelpForm()
            : base("HelpForm", "About", "关于",
                "1W340 V3.3.3\r\n\r\nFinds the 1W340 temperature/humidity collectors on the network, polls their probes, shows, charts and logs the readings, and raises sound, relay and e-mail alarms.",
                "1W340 V3.3.3\r\n\r\n在网络上查找1W340温湿度采集器，读取探头，\r\n显示、绘制并记录读数，发出声音、继电器和邮件报警。",
                new Size(400, 200))
        {
        }
    }
}
