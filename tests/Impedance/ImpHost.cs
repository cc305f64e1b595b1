using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;

namespace Tests.Impedance
{
    /// <summary>
    /// The suite's configuration as the impedance module reads it; the settings path is the test's
    /// own copy of the suite data folder with the module's factory protocols.
    /// </summary>
    internal sealed class ImpConfiguration : Configuration.IConfiguration
    {
        private static readonly Image image = new Bitmap(16, 16);

        public IEnumerable<ModuleId> AvailableModuleIds { get { yield return ModuleId.IMP; } }
        public string InstallPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string SettingsPath { get { return ImpHost.SettingsPath; } }
        public string SuiteName { get { return "Suite"; } }
        public Version SuiteVersion { get { return new Version(1, 0); } }
        public Version BuildVersion { get { return new Version(1, 0); } }
        public Configuration.DevelopmentState DevelopmentState { get { return default(Configuration.DevelopmentState); } }
        public bool UseLocalPrintWizard { get { return false; } }
        public Configuration.HardwareId HardwareID { get { return default(Configuration.HardwareId); } }
        public Configuration.SuiteType SuiteType { get { return default(Configuration.SuiteType); } }
        public bool HasOnlineMode { get { return true; } }
        public bool HasProtocolAccess { get { return true; } }
        public bool IsDemo { get { return false; } }
        public Image HardwareImageConnected { get { return image; } }
        public Image HardwareImageDisconnected { get { return image; } }
        public Image HardwareImageSimulation { get { return image; } }
        public string SessionDate(DateTime sessionTime) { return sessionTime.ToString("yyyy-MM-dd HH:mm:ss.fff"); }
    }

    /// <summary>
    /// The suite's ear settings: the default ear and the ear now tested.
    /// </summary>
    internal sealed class ImpEarSettings : IEarSettings
    {
        private EarSide current = EarSide.Right;

        public EarSide DefaultEarSide { get; set; } = EarSide.Right;

        public EarSide CurrentEarSide
        {
            get { return current; }
            set
            {
                current = value;
                if (CurrentEarSideChanged != null)
                    CurrentEarSideChanged(value);
            }
        }

        public void ToggleEarSide()
        {
            CurrentEarSide = current == EarSide.Left ? EarSide.Right : EarSide.Left;
        }

        public event EarSideChangeDelegate CurrentEarSideChanged;
    }

    /// <summary>
    /// The suite's password lock: unlocked.
    /// </summary>
    internal sealed class ImpPasswordProtection : IPasswordProtection
    {
        public void ShowPasswordDialog() { }
        public void ShowUnlockDialog() { }
        public bool Locked { get { return false; } }
        public event LockedChangedDelegate LockedChanged { add { } remove { } }
        public event PasswordChangedDelegate PasswordChanged { add { } remove { } }
    }

    /// <summary>
    /// The suite as the module sees it: a standalone database, ear settings, the password lock
    /// and the print wizard.
    /// </summary>
    internal sealed class ImpSuite : ISuite
    {
        private IPrintWizard printWizard;
        public readonly ImpEarSettings EarSettings = new ImpEarSettings();
        public readonly ImpPasswordProtection PasswordProtection = new ImpPasswordProtection();

        public ImpSuite(IDatabase database)
        {
            Database = database;
            Modules = new List<IModule>();
            PrintFilePath = Path.Combine(Path.GetTempPath(), "imp-print-" + Guid.NewGuid());
        }

        public IDatabase Database { get; private set; }
        public string SuiteDataPath { get { return ImpHost.SettingsPath; } }
        public string SuiteClientDataPath { get { return ImpHost.SettingsPath; } }
        public string Language { get; set; }
        public string Password { get { return ""; } }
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

        /// <summary>
        /// The suite has loaded its modules and the client.
        /// </summary>
        public void RaiseSuiteLoaded()
        {
            if (SuiteLoaded != null)
                SuiteLoaded(this, EventArgs.Empty);
        }
        public event SuiteRequestClosingDelegate SuiteRequestClosing { add { } remove { } }

        public T GetInterface<T>() where T : class
        {
            if (typeof(T) == typeof(IEarSettings))
                return (T)(object)EarSettings;
            if (typeof(T) == typeof(IPasswordProtection))
                return (T)(object)PasswordProtection;
            if (typeof(T) == typeof(IPrintWizard))
            {
                if (printWizard == null)
                {
                    printWizard = PrintWizardFactory.Instance.GetPrintWizard(Database, false);
                    printWizard.SetDatabase((int)Database.DatabaseType, Database.DatabaseIdentifier);
                }
                return (T)printWizard;
            }
            return null;
        }
    }

    /// <summary>
    /// The impedance logic (LogicManager, TestManager) on simulated hardware, with the suite and
    /// the shipped factory protocols, as the main control sets it up.
    /// </summary>
    internal static class ImpHost
    {
        private static string settingsPath;

        /// <summary>
        /// The test's copy of the suite data folder: Impedance/ImpFactorySettings.xml as shipped.
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                if (settingsPath == null)
                    NewSettingsFolder();
                return settingsPath;
            }
        }

        /// <summary>
        /// A fresh copy of the suite data folder, so that a test starts from the shipped protocols.
        /// </summary>
        public static void NewSettingsFolder()
        {
                {
                    string root = Path.Combine(Path.GetTempPath(), "imp-settings-" + Guid.NewGuid()) + "/";
                    Directory.CreateDirectory(Path.Combine(root, "Impedance"));
                    File.Copy(Repo("057_ZALNEROTitanSuiteImpedance", "data", "ImpFactorySettings.xml"),
                              Path.Combine(root, "Impedance", "ImpFactorySettings.xml"));
                    settingsPath = root;
                }
        }

        public static string Repo(params string[] parts)
        {
            return Path.GetFullPath(Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".." }.Concat(parts).ToArray()));
        }

        /// <summary>
        /// The logic with the suite, the factory protocols and connected simulated hardware.
        /// </summary>
        public static LogicManager StartLogic(ImpSuite suite)
        {
            ImpDefaultValues.SuiteDataPath = SettingsPath;
            ProtocolSettingsHolder.Instance().LoadFromXML();
            LogicManager logic = LogicManager.Instance();
            logic.SetSuiteControl(suite);
            TestManager.Instance().SetSuiteControl(suite);
            IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
            hardware.Connect(0);
            logic.SetHardware(hardware);
            return logic;
        }

        /// <summary>
        /// A screenshot of the X display, taken while the window keeps painting.
        /// </summary>
        public static void Screenshot(string path)
        {
            var import = System.Diagnostics.Process.Start("import", "-window root " + path);
            WaitFor(() => import.HasExited, 20000);
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(20);
            }
            return condition();
        }
    }
}
