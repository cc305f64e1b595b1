/*
 * Answers the suite configuration that a hosted module reads with fixed values: one module id, the
 * test process's base directory as install path, and a settings path taken from a delegate on each
 * read, so it follows whatever folder the test uses at that moment. All three hardware images
 * share one bitmap, and the enum-typed settings return their default values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace Tests
{
    /// <summary>
    /// The suite's configuration as a hosted module reads it: the one module, and as settings path
    /// the test's own copy of the module data folder.
    /// </summary>
    internal sealed class HostConfiguration : Configuration.IConfiguration
    {
        /// <summary>
        /// Static, so a single 16x16 bitmap serves every instance and all three hardware image
        /// properties.
        /// </summary>
        private static readonly Image image = new Bitmap(16, 16);
        private readonly ModuleId moduleId;
        /// <summary>
        /// Called on each SettingsPath read rather than stored as a string, so the path can change
        /// after construction.
        /// </summary>
        private readonly Func<string> settingsPath;

        public HostConfiguration(ModuleId moduleId, Func<string> settingsPath)
        {
            this.moduleId = moduleId;
            this.settingsPath = settingsPath;
        }

        public IEnumerable<ModuleId> AvailableModuleIds { get { yield return moduleId; } }
        public string InstallPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string SettingsPath { get { return settingsPath(); } }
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
        /// <summary>
        /// Fixed-width 24-hour form with milliseconds, so the strings of session times sort in time
        /// order.
        /// </summary>
        public string SessionDate(DateTime sessionTime) { return sessionTime.ToString("yyyy-MM-dd HH:mm:ss.fff"); }
    }
}
