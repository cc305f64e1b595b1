using System;
using System.Windows.Forms;

namespace ZenveNo.PrintShell
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any Windows Forms window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
