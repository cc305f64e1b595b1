using System.Drawing;
using System.Globalization;

namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The ABRIS (automated ABR screening) measurement.
    /// </summary>
    public interface IABRISMeasurement : IMeasurement
    {
        int NBFrequency1 { get; set; }

        int NBFrequency2 { get; set; }

        event OnMessageDelegate onMessage;

        event OnDataReadyDelegate onDataReady;

        event OnRawDataDelegate onRawData;

        event OnEndTestDelegate onEndTest;

        event OnElectrodeCheckDelegate onElectrodeCheck;

        event OnProbeCheckDelegate onProbeCheck;

        event OnErrorDelegate onError;

        event OnTransducerChangeEventDelegate onTransducerChangeEvent;

        event OnTransducerChangeSetDelegate onTransducerChangeSet;

        SignalType Stimulitype { get; set; }

        int Intensity1 { get; set; }

        int Intensity2 { get; set; }

        double RejectionLevel { get; set; }

        bool AutoStart { get; set; }

        bool TestSimultaniously { get; set; }

        int TimeOutSec { get; set; }

        int ResidualNoiseLimit { get; set; }

        bool UseAGC { get; set; }

        bool UseWeighting { get; set; }

        bool AllowRejectionLevelChange { get; set; }

        bool ShowOutputAsCurve { get; set; }

        bool ShowNoiseAsCurve { get; set; }

        int Earside { get; set; }

        TransducerType TransducerRight { get; set; }

        TransducerType TransducerLeft { get; set; }

        Image Image { get; set; }

        ImageType ImageType { get; set; }

        /// <summary>
        /// Applies the settings set above; the measurement sends them with the next start.
        /// </summary>
        void DoneUpdatingSettings();

        /// <summary>
        /// Starts the electrode (and probe) monitoring that runs before, during and after a test.
        /// </summary>
        void StartRawData();

        void StopRawData();

        void StartMeasurement();

        /// <summary>
        /// Ends the test; a manual stop gives the results Interupted.
        /// </summary>
        void StopMeasurement(bool isManualStop);

        /// <summary>
        /// Sends a RejectionLevel changed while the test runs.
        /// </summary>
        void UpdateRejectionLevel();

        bool Pause { set; }

        void ConnectionLost();

        event OnSyncStart onSyncStart;

        bool IsRunning { get; }

        CultureInfo CultureInfo { set; get; }
    }
}
