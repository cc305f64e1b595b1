using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;

namespace Tests
{
    /// <summary>
    /// The suite as a hosted module sees it: a standalone database, the module list, the test's
    /// data folder, print to file and the print wizard.
    /// </summary>
    public class HostSuite : ISuite
    {
        private readonly Func<string> dataPath;
        private IPrintWizard printWizard;

        public HostSuite(IDatabase database, Func<string> dataPath, string printFilePath)
        {
            Database = database;
            Modules = new List<IModule>();
            this.dataPath = dataPath;
            PrintFilePath = printFilePath;
        }

        public IDatabase Database { get; private set; }
        public string SuiteDataPath { get { return dataPath(); } }
        public string SuiteClientDataPath { get { return dataPath(); } }
        public string Language { get; set; }
        public string Password { get; set; } = "";
        public bool IsBetaVersion { get { return false; } }
        public bool AllowHardwareControl { get { return true; } }
        public string PrintFilePath { get; set; }
        public bool PrintToFileEnable { get; set; }
        public bool PrintToFileOpenAfterCreation { get; set; }
        public IList<IModule> Modules { get; private set; }
        public void SaveAndExit() { }
        public void AboutSuite() { }
        public void PasswordDialog() { }
        public void ShowInstructions(RegionCode region) { }
        public void ShowAdditionalInformation() { }
        public bool ClientCountOk() { return true; }
        public event SuiteLoadedDelegate SuiteLoaded;
        public event SuiteRequestClosingDelegate SuiteRequestClosing { add { } remove { } }

        /// <summary>
        /// The suite has loaded its modules and the client.
        /// </summary>
        public void Loaded()
        {
            if (SuiteLoaded != null)
            {
                SuiteLoaded(this, EventArgs.Empty);
            }
        }

        public virtual T GetInterface<T>() where T : class
        {
            if (typeof(T) == typeof(IPrintWizard))
            {
                if (printWizard == null)
                {
                    // A database host runs the suite in a process of its own, where the factory's
                    // wizard is a new one; here it would keep an earlier test's database.
                    printWizard = Database.DatabaseType == DatabaseType.RemoteDatabase
                        ? new PrintManager() : PrintWizardFactory.Instance.GetPrintWizard(Database, false);
                    printWizard.SetDatabase((int)Database.DatabaseType, Database.DatabaseIdentifier);
                }
                return (T)printWizard;
            }
            return null;
        }
    }
}
