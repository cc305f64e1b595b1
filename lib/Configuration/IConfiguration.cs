using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.DatabaseInterface;

namespace Configuration
{
    /// <summary>
    /// What a suite product is made of: its modules, paths, names, images and options.
    /// </summary>
    public interface IConfiguration
    {
        IEnumerable<ModuleId> AvailableModuleIds { get; }
        string InstallPath { get; }
        string SettingsPath { get; }
        string SuiteName { get; }
        Version SuiteVersion { get; }
        Version BuildVersion { get; }
        DevelopmentState DevelopmentState { get; }
        bool UseLocalPrintWizard { get; }
        HardwareId HardwareID { get; }
        SuiteType SuiteType { get; }
        bool HasOnlineMode { get; }
        bool HasProtocolAccess { get; }
        /// <summary>
        /// The suite is a demonstration version, whose database may hold only a limited number of
        /// clients (ISuite.ClientCountOk).
        /// </summary>
        bool IsDemo { get; }
        Image HardwareImageConnected { get; }
        Image HardwareImageDisconnected { get; }
        Image HardwareImageSimulation { get; }
        string SessionDate(DateTime sessionTime);
    }
}
