using System;
using System.Security.Policy;
using Microsoft.Win32;

using ZenveNo.DatabaseInterface;
using ZenveNo.Logic.Tools;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// PrintWizardFactory
    /// 
    /// Porpuse: Give acccess to a interface between a process and the 
    /// user interface PrintWizard.
    /// 
    /// Usage: GetPrintWizard creates the print wizard the first time it is
    /// called. Otherwise it returns the current instance.
    /// 
    /// Lifetime:
    /// - The Print Wizard interface is closing down when PrintWizardFactory
    /// is disposed.
    /// 
    /// 
    /// Mode of operation:
    /// - The PrintManager is created in a separate AppDomain based on the 
    /// PrintWizard installation folder. This way the PrintWizard can be 
    /// upgraded separately from the calling application.
    /// 
    /// - If the PrintWizard is installed in the same folder as this assembly
    /// the printmanager is created within the current application domain.
    /// </summary>
    public class PrintWizardFactory : IDisposable
    {
        AppDomain printWizardAppDomain;
        IPrintWizard printWizard;
        IPrintWizard localPrintWizard;

        /// <summary>
        /// An eager singleton that registers itself with AutoDispose when constructed.
        /// </summary>
        public static readonly PrintWizardFactory Instance = new PrintWizardFactory();

        private PrintWizardFactory()
        {
            AutoDispose.Add(this);
        }

        /// <summary>
        /// The beta path loads PrintWizard into the current domain and caches it apart from the
        /// normal path.
        /// </summary>
        public IPrintWizard GetPrintWizard(IDatabase database, bool betaVersion)
        {
            if (betaVersion)
            {
                if (localPrintWizard == null)
                {
                    System.Reflection.Assembly assemly = System.Reflection.Assembly.Load("PrintWizard");
                    localPrintWizard = (IPrintWizard)assemly.CreateInstance("ZenveNo.PrintWizard.PrintManager");
                    localPrintWizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                }

                return localPrintWizard;
            }
            else
            {
                // Only a non-null wizard is cached. After a failed creation, each call tries
                // again.
                if (printWizard != null)
                {
                    return printWizard;
                }

                switch (database.DatabaseType)
                {
                    case DatabaseType.DiskDatabase:
                        CreatePrintWizard();
                        break;

                    case DatabaseType.RemoteDatabase:
                        // A remote database may supply its own wizard; local creation is the
                        // fallback when it returns null.
                        printWizard = database.GetInterface<IPrintWizard>();
                        if (printWizard == null)
                        {
                            CreatePrintWizard();
                        }
                        break;

                    case DatabaseType.ServerDatabase:
                        CreatePrintWizard();
                        break;

                    default:
                        // Any other database type throws.
                        throw new ArgumentException();
                }

                if (printWizard != null)
                {
                    // SetDatabase also runs on a wizard from GetInterface, each time this branch
                    // creates or fetches one.
                    printWizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                }

                return printWizard;
            }
        }

        private void CreatePrintWizard()
        {
            string folderPath;
            string assemblyPath = this.GetType().Assembly.Location;
            
            // Assembly.Location is empty, not null, for assemblies loaded from bytes. LastIndexOf
            // then gives -1 and Substring(0, 0) yields an empty path.
            if (assemblyPath != null)
            {
                // Fix correct path
                int pos = assemblyPath.LastIndexOf('\\');
                // Keeps the trailing backslash so the value can be compared with InstallPath.
                assemblyPath = assemblyPath.Substring(0, pos + 1);
            }

            // Find the path to the PrintWizard installation.
            try
            {
                RegistryKey subRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ZALNERO\\Print Wizard\\");
                // A missing key or value throws here and falls back to this assembly's folder,
                // which selects in-domain loading.
                folderPath = subRegKey.GetValue("InstallPath").ToString();
            }
            catch
            {
                folderPath = assemblyPath;
            }
            // Check if the print wizard exists in this folder
            if (String.Compare(folderPath, assemblyPath, true) == 0)
            {
                // Print wizard is the same folder, no need to create an app domain.
                System.Reflection.Assembly assemly = System.Reflection.Assembly.Load("PrintWizard");
                printWizard = (IPrintWizard)assemly.CreateInstance("ZenveNo.PrintWizard.PrintManager");

                printWizardAppDomain = null; // indicates that there is no new domain.
                return;
            }

            try
            {
                AppDomainSetup appDomain = new AppDomainSetup();
                appDomain.ApplicationBase = folderPath; // base path of the application
                appDomain.ApplicationName = "Print Wizard"; // name of the application

                // Full path too the configuration file
                appDomain.ConfigurationFile = folderPath + "App.config";

                printWizardAppDomain = AppDomain.CreateDomain("Print Wizard",
                                    AppDomain.CurrentDomain.Evidence, appDomain);
                // PrintManager must be remotable across the domain boundary for the unwrap to give
                // a usable proxy.
                printWizard = (IPrintWizard)printWizardAppDomain.CreateInstanceAndUnwrap("PrintWizard", "ZenveNo.PrintWizard.PrintManager");
            }
            catch
            {
                // Any failure leaves no wizard, and GetPrintWizard then returns null.
                printWizard = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Only a separate domain is unloaded. An in-domain wizard is left untouched, and
                // unload errors are ignored.
                if (printWizardAppDomain != null)
                {
                    AppDomain.Unload(printWizardAppDomain);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
