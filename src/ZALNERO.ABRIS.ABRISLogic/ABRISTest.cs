/*
 * Wraps a device measurement and presents it as a test of the module. The constructor subscribes
 * eight handlers to the measurement's events. Each handler converts the device's types to the
 * module's with the static conversion methods, then raises the matching public event if anyone has
 * subscribed. Callers configure the test through Setup, which ends with DoneUpdatingSettings, then
 * start and stop monitoring around the Start and Stop calls that run the measurement. The only
 * state kept here is the monitoring flag; running state and pause go straight to and from the
 * measurement. The test's EarSide is passed as an int both in Setup and again in Start.
 */
using System.Collections.Generic;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using Hw = ZenveNo.GeneralHardware.ABRIS;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// The ABRIS screening test run by the device's ABRIS measurement. The measurement monitors the
    /// electrodes (and the probe) from StartMonitor until StopMonitor, before, during and after the
    /// test; Start runs the test between. The measurement's events, raised on its own thread, are
    /// handed on in the module's own types.
    /// </summary>
    public class ABRISTest : Test
    {
        public delegate void ElectrodeCheckDelegate(int[] impedances, ElectrodeStatus[] status);
        public delegate void ProbeCheckDelegate(ABRISProbeStatus status, string message);
        public delegate void DataReadyDelegate(ReadyData data);
        public delegate void EndTestDelegate(ABRISTestResult result, EarSide side);
        public delegate void MessageDelegate(string message);
        public delegate void TransducerChangeDelegate(List<TransducerChoiceEnum> choices, string message);
        public delegate void EegDelegate(EarSide side, double[] samples, Hw.NoiseState noise);

        public event ElectrodeCheckDelegate ElectrodeCheck;
        public event ProbeCheckDelegate ProbeCheck;
        public event DataReadyDelegate DataReady;
        public event EndTestDelegate EndTest;
        public event MessageDelegate Message;
        public event TransducerChangeDelegate TransducerChange;
        /// <summary>
        /// A block of the EEG during the test and what noise, if any, rejected it.
        /// </summary>
        public event EegDelegate Eeg;

        private readonly Hw.IABRISMeasurement measurement;
        private bool monitoring;

        public ABRISTest(Hw.IABRISMeasurement measurement)
        {
            testType = TestType.ABRIS;
            this.measurement = measurement;

            // Handlers are attached once and never detached, so the measurement holds a reference
            // to this test for as long as the measurement lives. A second ABRISTest built on the
            // same measurement receives the same events as well.
            measurement.onElectrodeCheck += OnElectrodeCheck;
            measurement.onProbeCheck += OnProbeCheck;
            measurement.onDataReady += OnDataReady;
            measurement.onEndTest += OnEndTest;
            measurement.onMessage += OnMessage;
            measurement.onError += OnError;
            measurement.onTransducerChangeEvent += OnTransducerChangeEvent;
            measurement.onRawData += OnRawData;
        }

        /// <summary>
        /// Reflects only StartMonitor and StopMonitor calls made through this object and is never
        /// read back from the measurement.
        /// </summary>
        public bool IsMonitoring
        {
            get { return monitoring; }
        }

        /// <summary>
        /// Read from the measurement on every access, so it tracks the measurement's own state
        /// rather than the Start and Stop calls made here.
        /// </summary>
        public bool IsRunning
        {
            get { return measurement.IsRunning; }
        }

        /// <summary>
        /// Write-only: the value goes directly to the measurement and is not kept here, so it
        /// cannot be read back through this class.
        /// </summary>
        public bool Pause
        {
            set { measurement.Pause = value; }
        }

        /// <summary>
        /// Hands the protocol, the transducers and the electrode picture to the measurement.
        /// </summary>
        public void Setup(ProtocolSettings protocol, GeneralSettings settings, MainPictureData picture)
        {
            measurement.Stimulitype = ToSignalType(protocol.Stimulitype);
            measurement.NBFrequency1 = protocol.NBFrequency1;
            measurement.NBFrequency2 = protocol.NBFrequency2;
            measurement.Intensity1 = protocol.intensity1;
            measurement.Intensity2 = protocol.intensity2;
            measurement.RejectionLevel = protocol.rejectionLevel;
            measurement.UseAGC = protocol.useAGC;
            measurement.UseWeighting = protocol.useWeighting;
            measurement.AllowRejectionLevelChange = protocol.allowRejectionLevelChange;
            measurement.TestSimultaniously = protocol.testSimultaniously;
            measurement.AutoStart = protocol.autoStart;
            measurement.TimeOutSec = protocol.timeOutSec;
            measurement.ResidualNoiseLimit = protocol.residualNoiseLimit;
            measurement.ShowOutputAsCurve = protocol.showDetectionAsCurve;
            measurement.ShowNoiseAsCurve = protocol.showEEGAsCurve;
            // Earside is also reassigned in Start, so if the side changes after Setup, the
            // measurement still receives the current value before it starts.
            measurement.Earside = (int)EarSide;

            measurement.TransducerLeft = ToHardware(settings.LeftTransducer.transducer);
            measurement.TransducerRight = ToHardware(settings.RightTransducer.transducer);

            // With no picture, Image is not assigned and keeps whatever value the measurement
            // already holds.
            if (picture != null)
            {
                measurement.Image = picture.Image;
            }
            // Driven by the same protocol flag that sets ShowOutputAsCurve above, so the two
            // always agree after Setup.
            measurement.ImageType = protocol.showDetectionAsCurve ? Hw.ImageType.Curve : Hw.ImageType.Bar;

            // Called only after every assignment above, so the measurement is told about the
            // complete set at once.
            measurement.DoneUpdatingSettings();
        }

        public void StartMonitor()
        {
            // Guard against repeated calls: StartRawData is issued once per start. The flag is set
            // before the call, so if StartRawData throws, IsMonitoring still reads true.
            if (monitoring)
            {
                return;
            }
            monitoring = true;
            measurement.StartRawData();
        }

        public void StopMonitor()
        {
            // Mirrors StartMonitor: StopRawData runs only when the flag is set, and the flag is
            // cleared before the call.
            if (!monitoring)
            {
                return;
            }
            monitoring = false;
            measurement.StopRawData();
        }

        public void Start()
        {
            measurement.Earside = (int)EarSide;
            measurement.StartMeasurement();
        }

        public void Stop(bool manual)
        {
            measurement.StopMeasurement(manual);
        }

        /// <summary>
        /// A new rejection level during the test.
        /// </summary>
        public void SetRejectionLevel(double level)
        {
            // Follows the same pattern as Setup: assign the value, then make a separate call so
            // the measurement acts on it.
            measurement.RejectionLevel = level;
            measurement.UpdateRejectionLevel();
        }

        #region Conversions

        /// <summary>
        /// The device's stimulus for the protocol's: the click and the wide-band chirp are
        /// single-band stimuli, the hi/lo chirp and the narrow-band chirp give a high and a low band.
        /// </summary>
        public static Hw.SignalType ToSignalType(StimuliType stimuli)
        {
            switch (stimuli)
            {
                case StimuliType.CHIRP:
                    return Hw.SignalType.STG6_Barn;
                case StimuliType.HILOCHIRP:
                    return Hw.SignalType.STG6_Kvinna;
                case StimuliType.NBCHIRP:
                    return Hw.SignalType.NB;
                // Any StimuliType value not listed above, including an out-of-range cast, maps to
                // SpeechGreen.
                default:
                    return Hw.SignalType.SpeechGreen;
            }
        }

        /// <summary>
        /// The device's transducer for the module's: inserts are the EarTone 3A, ear cups the
        /// device's ear cup, the in-ear probe the device's probe.
        /// </summary>
        public static Hw.TransducerType ToHardware(TransducerType transducer)
        {
            switch (transducer)
            {
                case TransducerType.TDH39:
                    return Hw.TransducerType.TDH39;
                case TransducerType.EARABR:
                    return Hw.TransducerType.EarTone3A;
                case TransducerType.EarMuffin:
                    return Hw.TransducerType.EarCupSanibel;
                case TransducerType.IOW:
                    return Hw.TransducerType.Probe;
                case TransducerType.CIR55:
                    return Hw.TransducerType.CIR55;
                case TransducerType.DD45:
                    return Hw.TransducerType.DD45;
                // Unknown maps to None, while every unlisted module transducer maps to Other, so
                // the two results stay distinct.
                case TransducerType.Unknown:
                    return Hw.TransducerType.None;
                default:
                    return Hw.TransducerType.Other;
            }
        }

        /// <summary>
        /// A choice the device offers (a device transducer number) as a choice of the module's
        /// transducer choice dialog; other choices give UNKNOWN.
        /// </summary>
        public static TransducerChoiceEnum ToChoice(Hw.TransducerChoiceEnum choice)
        {
            // The cast reads the choice's number as a device transducer type. A choice whose
            // number is CIR55 or DD45, both of which ToHardware can produce, falls to UNKNOWN
            // here.
            switch ((Hw.TransducerType)choice)
            {
                case Hw.TransducerType.TDH39:
                    return TransducerChoiceEnum.TDH39;
                case Hw.TransducerType.EarTone3A:
                    return TransducerChoiceEnum.EARTONE3A;
                case Hw.TransducerType.Probe:
                    return TransducerChoiceEnum.IOW;
                case Hw.TransducerType.EarCupSanibel:
                    return TransducerChoiceEnum.EARMUFFIN;
                default:
                    return TransducerChoiceEnum.UNKNOWN;
            }
        }

        /// <summary>
        /// OK passed, Warning referred, Interupted (a manual stop) incomplete, Unknown (still
        /// running) unfinished, None not used.
        /// </summary>
        public static TestResult ToResult(Hw.TestResult result)
        {
            switch (result)
            {
                case Hw.TestResult.OK:
                    return TestResult.PASS;
                case Hw.TestResult.Warning:
                    return TestResult.REFER;
                case Hw.TestResult.Interupted:
                    return TestResult.INCOMPLETE;
                case Hw.TestResult.Unknown:
                    return TestResult.UNFINISHED;
                // None and any value not listed give NOT_USED.
                default:
                    return TestResult.NOT_USED;
            }
        }

        /// <summary>
        /// The high (or both) band and the low band are converted separately with the same mapping.
        /// This overload is picked by its device result parameter type.
        /// </summary>
        private static ABRISTestResult ToResult(Hw.ABRISTestResult result)
        {
            ABRISTestResult r = new ABRISTestResult();
            r.Hi_or_both = ToResult(result.Hi_or_both);
            r.Lo = ToResult(result.Lo);
            return r;
        }

        /// <summary>
        /// A problem on one side gives that side, a probe that is fine OK, a switched-off check
        /// or an unknown state UNKNOWN, every other problem FAIL.
        /// </summary>
        public static ABRISProbeStatus ToProbeStatus(Hw.ABRISProbeStatus status)
        {
            // Each check tests different values, so their order does not change the result, and
            // any status not named in them falls through to FAIL.
            if (status == Hw.ABRISProbeStatus.OK)
                return ABRISProbeStatus.OK;
            if (status == Hw.ABRISProbeStatus.Deactivated || status == Hw.ABRISProbeStatus.Unknown)
                return ABRISProbeStatus.UNKNOWN;
            if (status == Hw.ABRISProbeStatus.LeftProblem || status == Hw.ABRISProbeStatus.UnexpectedProbeLeft)
                return ABRISProbeStatus.LEFT;
            if (status == Hw.ABRISProbeStatus.RightProblem || status == Hw.ABRISProbeStatus.UnexpectedProbeRight)
                return ABRISProbeStatus.RIGHT;
            return ABRISProbeStatus.FAIL;
        }

        #endregion

        #region Measurement events

        /// <summary>
        /// The impedances (Ohm) of the four electrodes and, per electrode, whether the device finds
        /// it good (1), bad (0) or not in use (-1).
        /// </summary>
        private void OnElectrodeCheck(int impedance1, int impedance2, int impedance3, int impedance4, int eeg1, int eeg2, int eeg3, int eeg4)
        {
            // With no subscribers the arrays are not built at all.
            if (ElectrodeCheck == null)
            {
                return;
            }
            int[] impedances = { impedance1, impedance2, impedance3, impedance4 };
            int[] flags = { eeg1, eeg2, eeg3, eeg4 };
            ElectrodeStatus[] status = new ElectrodeStatus[4];
            for (int i = 0; i < 4; i++)
            {
                // A negative flag or impedance dims the electrode before the flag is checked. For
                // example, impedance -1 with flag 1 gives Dimmed, flag 1 with impedance 5000 gives
                // Good, and flag 0 with impedance 5000 gives Bad.
                if (flags[i] < 0 || impedances[i] < 0)
                    status[i] = ElectrodeStatus.Dimmed;
                else if (flags[i] > 0)
                    status[i] = ElectrodeStatus.Good;
                else
                    status[i] = ElectrodeStatus.Bad;
            }
            ElectrodeCheck(impedances, status);
        }

        private void OnProbeCheck(Hw.ABRISProbeStatus status, string message)
        {
            if (ProbeCheck != null)
            {
                ProbeCheck(ToProbeStatus(status), message);
            }
        }

        private void OnDataReady(Hw.ReadyData data)
        {
            if (DataReady == null)
            {
                return;
            }
            // Copied field by field into a new module object, so subscribers never receive the
            // device's type.
            ReadyData d = new ReadyData();
            d.isLow = data.isLow;
            d.time = data.time;
            d.value = data.value;
            d.residual = data.residual;
            d.globalTestTime = data.globalTestTime;
            // The results inside the data go through the same band conversion that OnEndTest uses.
            d.results = ToResult(data.results);
            d.side = data.side;
            DataReady(d);
        }

        private void OnEndTest(Hw.ABRISTestResult result, int earSide)
        {
            if (EndTest != null)
            {
                // The side arrives as an int and is cast without a range check, so a number
                // outside EarSide's members is passed on as an undefined EarSide value.
                EndTest(ToResult(result), (EarSide)earSide);
            }
        }

        private void OnMessage(Hw.ABRISMessageType type, string message)
        {
            // Null or empty device messages are dropped here, while OnError forwards any message
            // to the same event. The message type is not passed on.
            if (Message != null && !string.IsNullOrEmpty(message))
            {
                Message(message);
            }
        }

        private void OnError(string message)
        {
            if (Message != null)
            {
                Message(message);
            }
        }

        private void OnRawData(int earSide, double[] samples, int averaging, Hw.NoiseState noise)
        {
            if (Eeg != null)
            {
                // The side is cast from int as in OnEndTest, and the samples array is handed on as
                // the same reference, so subscribers see whatever the measurement later does with
                // it.
                Eeg((EarSide)earSide, samples, noise);
            }
        }

        private void OnTransducerChangeEvent(Hw.TransducerType left, Hw.TransducerType right, string message, List<Hw.TransducerChoiceEnum> choices, int earSide)
        {
            // A null list raises nothing. A non-null list raises the event even when every choice
            // maps to UNKNOWN and the resulting list is empty.
            if (TransducerChange == null || choices == null)
            {
                return;
            }
            List<TransducerChoiceEnum> list = new List<TransducerChoiceEnum>();
            foreach (Hw.TransducerChoiceEnum choice in choices)
            {
                TransducerChoiceEnum c = ToChoice(choice);
                // Keeps the first occurrence of each choice in order and drops UNKNOWN. For
                // example, device choices TDH39, Probe, TDH39, CIR55 give TDH39, IOW.
                if (c != TransducerChoiceEnum.UNKNOWN && !list.Contains(c))
                {
                    list.Add(c);
                }
            }
            TransducerChange(list, message);
        }

        #endregion
    }
}
