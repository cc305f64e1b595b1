using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// What the suite offers its modules.
    /// </summary>
    public interface ISuite : IGeneral
    {
        IDatabase Database { get; }
        string SuiteDataPath { get; }
        string SuiteClientDataPath { get; }
        string Language { get; set; }
        string Password { get; }
        bool IsBetaVersion { get; }
        bool AllowHardwareControl { get; }
        string PrintFilePath { get; set; }
        bool PrintToFileEnable { get; set; }
        bool PrintToFileOpenAfterCreation { get; set; }
        System.Collections.Generic.IList<IModule> Modules { get; }
        void SaveAndExit();
        void AboutSuite();
        void PasswordDialog();
        void ShowInstructions(RegionCode region);
        void ShowAdditionalInformation();
        /// <summary>
        /// Whether the database's client count is within what this (demo) suite allows.
        /// </summary>
        bool ClientCountOk();
        event SuiteLoadedDelegate SuiteLoaded;
        event SuiteRequestClosingDelegate SuiteRequestClosing;
    }
}
