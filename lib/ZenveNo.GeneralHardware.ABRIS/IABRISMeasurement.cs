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

        /// <summary>
        /// The progress of the test (its response and residual noise) and each ear's pass as it is
        /// reached.
        /// </summary>
        event OnDataReadyDelegate onDataReady;

        event OnRawDataDelegate onRawData;

        event OnEndTestDelegate onEndTest;

        event OnElectrodeCheckDelegate onElectrodeCheck;

        event OnTransducerChangeEventDelegate onTransducerChangeEvent;

        event OnTransducerChangeSetDelegate onTransducerChangeSet;

        SignalType Stimulitype { get; set; }

        int Intensity2 { get; set; }

        double RejectionLevel { get; set; }

        bool AutoStart { get; set; }

        int Earside { get; set; }

        TransducerType TransducerRight { get; set; }

        TransducerType TransducerLeft { get; set; }

        Image Image { get; set; }

        ImageType ImageType { get; set; }

        void StartMeasurement();

        bool Pause { set; }

        void ConnectionLost();

        event OnSyncStart onSyncStart;

        bool IsRunning { get; }

        CultureInfo CultureInfo { set; get; }
    }
}
