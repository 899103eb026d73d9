using System;
using System.Windows.Forms;

namespace _1W340
{
    static class Program
    {
        /// <summary>
        /// Runs the main window; MainForm_FormClosing ends the process itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
