using ZenveNo.UI;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralHardware.TEOAE;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// This is the UI Module of the TEOAE for TEOAE program.
    /// This module presents the user interface for the TEOAE module.
    /// </summary>
    public partial class TEMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        #region Delegates
        /// <summary>
        /// These delegate types are private, so only this control can build instances of them; each
        /// mirrors the parameter list of one handler so that handler can be passed as a typed
        /// delegate.
        /// </summary>
        private delegate void ReportChanged(string report);
        private delegate void onBulkDelegate(int testIndex);
        private delegate void onEndTestDelegate(EndTestData passresult);
        private delegate void onMessageDelegate(string message);
        private delegate void onProbeDelegate(ProbesStatus status);
        private delegate void onRunningDataDelegate(RunningData rData);
        private delegate void onShoulderboxButtonDelegate();
        private delegate void onStartTestDelegate(bool extend);
        /// <summary>
        /// sendCommand distinguishes stopping with or without sending a command; keep the flag when
        /// adding callers.
        /// </summary>
        private delegate void onStopTestDelegate(bool sendCommand);
        private delegate void onTestIndexChangeDelegate(int index, bool keepUISettings);
        private delegate void onUpdateSessionListCheckboxesDelegate();
        #endregion
    }
}
