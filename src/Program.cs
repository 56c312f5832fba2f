using System;
using System.Windows.Forms;

namespace QuickSync
{
    static class Program
    {
        /// <summary>
        /// Entry point: runs the main window, which also owns the tray icon.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new QuickSyncMain(args));
        }
    }
}
