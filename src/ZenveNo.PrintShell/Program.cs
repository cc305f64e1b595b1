using System;
using System.Windows.Forms;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;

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

            // The print wizard as the modules create it, on the standalone database of the suite's
            // data folder, with the sessions of its current client; its template selection opens,
            // and the program ends when the wizard closes.
            IDatabase database = new SAInterface(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Titan Suite\\");
            IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
            wizard.CurrentSessionsList = SessionConverter.ToStringArray(database.CurrentClient.GetSessions(ModuleId.Invalid));
            wizard.Print(PrintMode.PrintLayout);
        }
    }
}
