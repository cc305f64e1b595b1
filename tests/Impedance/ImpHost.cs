using System;
using System.IO;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace Tests.Impedance
{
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
    internal sealed class ImpSuite : HostSuite
    {
        public readonly ImpEarSettings EarSettings = new ImpEarSettings();
        public readonly ImpPasswordProtection PasswordProtection = new ImpPasswordProtection();

        public ImpSuite(IDatabase database)
            : base(database, () => ImpHost.SettingsPath, Path.Combine(Path.GetTempPath(), "imp-print-" + Guid.NewGuid()))
        {
        }

        public override T GetInterface<T>()
        {
            if (typeof(T) == typeof(IEarSettings))
                return (T)(object)EarSettings;
            if (typeof(T) == typeof(IPasswordProtection))
                return (T)(object)PasswordProtection;
            return base.GetInterface<T>();
        }
    }

    /// <summary>
    /// The impedance module's data folder as the suite gives it (the shipped factory protocols),
    /// and screenshots of the display.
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
                    File.Copy(Repo.Path("data", "ZALNERO.Titan.Suite.Impedance", "ImpFactorySettings.xml"),
                              Path.Combine(root, "Impedance", "ImpFactorySettings.xml"));
                    settingsPath = root;
                }
        }
    }
}
