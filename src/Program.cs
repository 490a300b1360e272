/*
 * Starts the Windows Forms application with visual styles enabled and runs Form1 as the main
 * window until it closes.
 */
using System;
using System.Windows.Forms;

namespace config_tool
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
