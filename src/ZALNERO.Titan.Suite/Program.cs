/*
 * Starts the Windows Forms application: builds the main form from configuration, module and
 * hardware factories, attaches a standalone database at the form's client data path, initializes
 * and runs the form, then calls the shared cleanup once the message loop returns.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.UI;
using ZenveNo.Logic.Tools;
using System.Threading;
using Configuration;
using TitanConfiguration;

namespace ZALNERO.Titan.Suite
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
            // This call throws if any window already exists, so it must come before the form is
            // constructed.
            Application.SetCompatibleTextRenderingDefault(false);

            // The name identifies the UI thread in debuggers.
            Thread.CurrentThread.Name = "Titan Main UI Thread";

            TitanMainForm frm = new TitanMainForm(new TitanConfiguration.TitanConfiguration(), new TitanConfiguration.ModuleCreator(), 
                new TitanConfiguration.HardwareCreator());
            //..add the standalone database ..
            frm.Database = new ZALNERO.Database.StandaloneDatabaseInterface.SAInterface(frm.ClientDataPath);
            // Called after the database is assigned, so initialization sees it.
            frm.Initialize();
            //..run the main form..
            Application.Run(frm);

            //..cleanup..
            ZenveNo.Logic.Tools.AutoDispose.Cleanup();
        }
    }
}
