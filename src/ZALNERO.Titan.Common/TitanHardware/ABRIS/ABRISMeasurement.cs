/*
 * Runs one ABRIS measurement on the connected hardware. It registers handlers for device events,
 * sends configuration, start, stop, pause and monitor commands, and turns incoming probe,
 * electrode, raw EEG and time-and-level reports into events for subscribers. In live use,
 * StartRawData registers the handlers and calls DoStartRawData, which starts a background event
 * thread and queries the detected transducers. UpdateTransducerSelection or SetTransducers then
 * fixes the transducer for each ear, and StartMeasurement sends the test settings. Time-and-level
 * reports feed ShowReadyData, which latches pass flags per ear and frequency, and test-done turns
 * those flags into end results. Transducer-change and boot work reaches the event thread through
 * one shared slot (eventType plus param1 to param5), guarded by lockObject and signalled with
 * eventReady, while ProcessHardwareMeasurement replays a stored record through the same
 * ShowReadyData path.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Threading;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Sync;
using System.IO;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware;
using ZenveNo.StandardCommunication;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.ABRIS;
using System.Globalization;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
    /// <summary>
    /// Keeps all per-test state in its own fields and uses the inherited hardware reference and
    /// MeasurementEnded. The Start, Stop and ProcessHardwareMeasurement overrides are the entry
    /// points the base type drives.
    /// </summary>
    internal class ABRISMeasurement : MeasurementBase, IABRISMeasurement, IMetaFile
    {
        /// <summary>
        /// Only TransducerChangeEvent and Boot make EventThread do any work; any other value is
        /// taken from the slot and ignored. StopRawData relies on this by posting Message to wake
        /// the loop without side effects.
        /// </summary>
        private enum EventType
        {
            Unknown,
            Message,
            DataReady,
            EndTest,
            RawData,
            ElectrodeCheck,
            ProbeCheck,
            TransducerChangeEvent,
            TransducerChangeSet,
            Error,
            SyncStart,
            Boot,
        }

        /// <summary>
        /// Sentinel meaning no value in device reports. GetPass maps it to -1, ShowReadyData treats
        /// a stim2 equal to it as a single-frequency result, and ElectrodeFactor passes it through
        /// unscaled. It is also sent in every impedance slot of onElectrodeCheck when electrodes
        /// fall off or come back.
        /// </summary>
        private const int ABRISNULL = 32700;

        public event OnMessageDelegate onMessage;
        public event OnDataReadyDelegate onDataReady;
        public event OnEndTestDelegate onEndTest;
        public event OnRawDataDelegate onRawData;
        public event OnElectrodeCheckDelegate onElectrodeCheck;
        public event OnProbeCheckDelegate onProbeCheck;
        /// <summary>
        /// onTransducerChangeEvent is raised from the background event thread while lockObject is
        /// held; the other events are raised directly inside the device event handlers or the
        /// command methods that detect the condition.
        /// </summary>
        public event OnTransducerChangeEventDelegate onTransducerChangeEvent;
        public event OnTransducerChangeSetDelegate onTransducerChangeSet;
        public event OnErrorDelegate onError;
        public event OnSyncStart onSyncStart;

        private IGeneralHardware eHardware;
        private TitanHardware tHardware;
        private readonly CalibrationSetup calibrationSetup;
        /// <summary>
        /// Current test ear. prevEarside keeps the last single ear the Earside setter moved away
        /// from, so paths that must not test both ears with a probe can fall back to it; it starts
        /// as Right.
        /// </summary>
        private EarSide earside;
        private EarSide prevEarside = EarSide.Right;
        private SignalType stimulitype;
        private bool testSimultaniously, autoStart;
        /// <summary>
        /// Stimulus levels, 35 by default, capped at 70 by the property setters and written to the
        /// device as single bytes.
        /// </summary>
        private int intensity1 = 35;
        private int intensity2 = 35;
        /// <summary>
        /// Sent to the device in tenths through RejectionLevelTitan (40 becomes 400), which also
        /// derives rawFactor from it.
        /// </summary>
        private double rejectionLevel = 40;
        private bool useAGC = true; //Default is true
        private bool allowRejectionLevelChange = true;
        private int timeOutSec = 120; //seconds
        /// <summary>
        /// Residual-noise limit. ResidualFail stops the test once a positive residual report is at
        /// or below it; 0 turns that check off.
        /// </summary>
        private int residualNoise = 10;
        private bool showOutputAsCurve = true;
        private bool showNoiseAsCurve = true;
        private bool useWeighting = true;

        /// <summary>
        /// Taken by EventThread, UpdateTransducerSelection, SetTransducers and each Send method.
        /// Because a C# lock is re-entrant on the same thread, UpdateTransducerSelection can call
        /// SendABRISMonitorCommand, and the error path of SendStart can call StopMeasurement,
        /// without deadlocking.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Captured from the constructing thread's UI culture. EventThread and
        /// UpdateTransducerSelection copy it onto their own thread so resource strings come out in
        /// that language.
        /// </summary>
        CultureInfo selectedLanguage = Thread.CurrentThread.CurrentUICulture;

        private ShoulderBoxStatus shoulderboxStatus;
        private ShortExtensionCableStatus cableStatus;

        /// <summary>
        /// Transducer types reported for the probe, contra and headset positions.
        /// SendGetABRISHWConfig and the shoulder-box status handler refresh them, and
        /// SetTransducers clears any that neither ear ended up using.
        /// </summary>
        private TransducerType transducerProbeType = TransducerType.None;
        private TransducerType transducerContraType = TransducerType.None;
        private TransducerType transducerHeadsetType = TransducerType.None;

        /// <summary>
        /// Transducer chosen for each ear; None means that ear is not tested. TransducerConfigTitan
        /// turns this pair plus earside into the configuration index sent to the device.
        /// </summary>
        private TransducerType transducerLeft = TransducerType.None;
        private TransducerType transducerRight = TransducerType.None;
        /// <summary>
        /// Elapsed test time in whole seconds, derived from the device's tenths. ShowReadyData
        /// stamps it on each ReadyData.
        /// </summary>
        private int currentTime = 0;

        /// <summary>
        /// Pass state per ear and frequency: -1 no result yet, 0 not passed, 1 passed. GetPass
        /// latches 1, so a passed frequency stays passed until ABRISStart, test-done or a replay
        /// resets all four to -1.
        /// </summary>
        private int passLeftHi = -1;
        private int passLeftLo = -1;
        private int passRightHi = -1;
        private int passRightLo = -1;
        /// <summary>
        /// Gate for SendStart outside command-log mode. DoneUpdatingSettings sets it and the
        /// AutoStart setter clears it, so a live start needs DoneUpdatingSettings after AutoStart
        /// changes.
        /// </summary>
        private bool settingsUpdated;
        /// <summary>
        /// Manual-reset signal for the one-slot hand-off to EventThread. The thread resets it under
        /// lockObject after taking eventType, so when two posts happen before the thread wakes,
        /// only the later one is handled.
        /// </summary>
        private ManualResetEvent eventReady = new ManualResetEvent(false);
        /// <summary>
        /// Set once a configuration read finds the pre-amp in Abr state; UpdateTransducerSelection
        /// returns false until then.
        /// </summary>
        private bool hasTranducerInfo = false;
        /// <summary>
        /// Last shortWindowNoiseFlag seen. Raw EEG handling compares against it so fall-off and
        /// return are raised only when the flag changes.
        /// </summary>
        private int lastFallOffDetected = 0;
        /// <summary>
        /// Scale for raw EEG samples, recomputed as 800 / rejectionLevel each time
        /// RejectionLevelTitan is read; with the default 40 it is 20.
        /// </summary>
        private double rawFactor = 1;

        /// <summary>
        /// True only while Start runs in command-log mode. It makes TransducerConfigTitan return 0
        /// instead of checking the transducers.
        /// </summary>
        private bool commandMode = false;

        /// <summary>
        /// Set when SetABRISTest succeeds or a pause/resume is sent, and cleared by a stop command
        /// or when results are reported. Transducer change events are suppressed while it is true.
        /// </summary>
        private bool runningTest = false;
        /// <summary>
        /// Whether the last monitor command switched EEG or probe monitoring on. It lets
        /// SendABRISMonitorCommand skip an off command when nothing is on.
        /// </summary>
        private bool runningMonitor = false;
        private DateTime dt;
        /// <summary>
        /// True while the user is offered a choice between transducers. It blocks
        /// UpdateTransducerSelection until SetTransducers or UpdateTransducerEvent clears it.
        /// </summary>
        private bool waitForTransducerChoise = false;
        /// <summary>
        /// Tells user stops from automatic ones when results are built: a frequency that did not
        /// pass becomes Interupted instead of Warning.
        /// </summary>
        private bool manualStop = false;

        private Thread eventThread;
        /// <summary>
        /// One-slot mailbox for EventThread. Writers fill param1 to param5, then eventType, then
        /// set eventReady. For TransducerChangeEvent the params are the left transducer, right
        /// transducer, message, choice list and ear side, cast back in that order.
        /// </summary>
        private EventType eventType = EventType.Unknown;
        private object param1, param2, param3, param4, param5;

        private int Curve;
        private int elecPos1X;
        private int elecPos1Y;
        private int elecPos2X;
        private int elecPos2Y;
        private int elecPos3X;
        private int elecPos3Y;
        private int showPassRefer;

        /// <summary>
        /// doLog is false at construction, so the log file is never opened and every log write in
        /// the handlers is skipped.
        /// </summary>
        private StreamWriter sWriter;
        bool doLog = false;

        /// <summary>
        /// Keeps the hardware both as the general interface and as the concrete type, resets the
        /// pass flags and takes the calibration setup whose status event StartRawData subscribes
        /// to. No device traffic happens here.
        /// </summary>
        public ABRISMeasurement(TitanHardware hardware)
            : base(hardware)
        {
            // If the log file can't be opened, logging is switched off so later writes never reach
            // a null writer.
            try
            {
                if (doLog)
                {
                    sWriter = new StreamWriter("Measurement.txt", false);
                }
            }
            catch (Exception)
            {
                doLog = false;
            }

            eHardware = hardware;
            tHardware = hardware;
            passLeftHi = -1;
            passLeftLo = -1;
            passRightHi = -1;
            passRightLo = -1;
            dt = System.DateTime.Now;
            calibrationSetup = hardware.CalibrationSetup;
        }

        /// <summary>
        /// Loops until eventThreadRunning is cleared. On each wake it takes the pending event and
        /// resets the slot under lockObject before acting. Because of that, the
        /// TransducerChangeEvent that ReadTransducers posts during Boot handling is picked up on
        /// the next pass. Boot waits one second, then re-reads the transducers with a forced
        /// choice.
        /// </summary>
        private void EventThread()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo;
            while (eventThreadRunning)
            {
                eventReady.WaitOne();
                lock (lockObject)
                {
                    EventType currentEvent = eventType;
                    eventType = EventType.Unknown;
                    eventReady.Reset();
                    if (currentEvent == EventType.TransducerChangeEvent)
                    {
                        onTransducerChangeEvent((TransducerType)param1, (TransducerType)param2, (string)param3,
                            (List<TransducerChoiceEnum>)param4, (int)param5);
                    }
                    if (currentEvent == EventType.Boot)
                    {
                        Thread.Sleep(1000);
                        ReadTransducers(true);
                    }
                }
            }
        }

        #region Events

        /// <summary>
        /// Loop flag for EventThread. DoStartRawData sets it, and StopRawData clears it before
        /// signalling eventReady so the thread can leave its wait.
        /// </summary>
        private bool eventThreadRunning = true;

        /// <summary>
        /// Handles the calibration setup's status change. On a change into Abr it restarts raw data
        /// handling and announces StartMeasurement. It then records the new status and, unless a
        /// test is running, takes the three detected transducer types and forces a fresh transducer
        /// selection.
        /// </summary>
        private void Event_ProbeShoulderBoxStatus(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            ShoulderBoxStatus newBoxStatus = calibrationSetup.ShoulderBoxStatus;
            // Compared before shoulderboxStatus is overwritten below, so the restart happens only
            // on the transition into Abr, not on every repeated Abr report.
            if (shoulderboxStatus != newBoxStatus)
            {
                if (newBoxStatus == ShoulderBoxStatus.Abr)
                {
                    DoStartRawData();
                    onMessage(ABRISMessageType.StartMeasurement, "");
                }
            }
            shoulderboxStatus = newBoxStatus;
            cableStatus = calibrationSetup.ShortExtensionCableStatus;

            HwTransducerType probe = calibrationSetup.ProbeTransducerType;
            HwTransducerType contra = calibrationSetup.ContraTransducerType;
            HwTransducerType headset = calibrationSetup.HeadsetTranducerType;

            //Sound is playing
            if (runningTest)
                return;

            //Sound is not playing
            if (shoulderboxStatus != ShoulderBoxStatus.Abr && onError != null)
            {
                // Without Abr status the transducer info is left unchanged and only the
                // connect-pre-amp prompt goes out.
                onMessage(ABRISMessageType.ErrorInfo,
                    ZALNERO.Titan.Common.TitanHardware.Properties.Resources.String_ConnectPreAmp);
                return;
            }
            // Reached only when no test runs and the pre-amp is in Abr state. The detected types
            // replace the earlier ones, and hasTranducerInfo lets UpdateTransducerSelection
            // proceed.
            transducerProbeType = GetTransducerFromHardwareEnum(probe);
            transducerContraType = GetTransducerFromHardwareEnum(contra);
            transducerHeadsetType = GetTransducerFromHardwareEnum(headset);
            hasTranducerInfo = true;

            //Change: Dont show transducer choise when probe status changes
            waitForTransducerChoise = false;
            // Passing true clears both ears, and the pending-choice flag was cleared just above,
            // so the selection is rebuilt even if a choice was pending.
            UpdateTransducerSelection(true);
        }

        /// <summary>
        /// Turns the device's probe status code into an ABRISProbeStatus for onProbeCheck. Codes
        /// are matched as whole values, so a combination of codes or any unlisted value gives
        /// Unknown. Code 8 is assigned to the current single ear; with Both it can't be placed and
        /// is reported as Unknown.
        /// </summary>
        private void Event_ProbeStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (this.onMessage != null)
                this.onMessage(ABRISMessageType.ProcessMessage, "Probe check...");

            int probeStatus = parameters.ReadInt16();
            if (doLog) sWriter.WriteLine("ProbeStatus:" + probeStatus);

            if (onProbeCheck != null)
            {
                ABRISProbeStatus pStatus = ABRISProbeStatus.Unknown;
                switch (probeStatus)
                {
                    //Active & Unknown transducer: Probe error
                    case 0:
                        pStatus = ABRISProbeStatus.ProbeError;
                        break;
                    //Active & speaker not connected: TDH speaker fallout
                    case 1:
                        pStatus = ABRISProbeStatus.SpeakerFallout;
                        break;
                    //Active: OK
                    case 2:
                        pStatus = ABRISProbeStatus.OK;
                        break;
                    case 4:
                        pStatus = ABRISProbeStatus.OK;
                        break;
                    //Active: Left problem
                    case 8:
                        if (earside == EarSide.Left)
                            pStatus = ABRISProbeStatus.LeftProblem;
                        else if (earside == EarSide.Right)
                            pStatus = ABRISProbeStatus.RightProblem;
                        else
                            pStatus = ABRISProbeStatus.Unknown; //Both - can not detect which
                        break;
                    case 16:
                        pStatus = ABRISProbeStatus.BinauralProblem;
                        break;
                    //Non active & known transducer
                    case 32:
                        pStatus = ABRISProbeStatus.Deactivated;
                        break;
                    //Non active & speaker not connected: Lone connected
                    case 64:
                        pStatus = ABRISProbeStatus.Unknown;
                        break;
                    //Non active & unknown transducer
                    case 128:
                        pStatus = ABRISProbeStatus.Unknown;
                        break;
                }
                onProbeCheck(pStatus, "");
            }
        }

        /// <summary>
        /// The device announces a new test. Pass flags and the fall-off edge state are cleared so
        /// results from an earlier run can't latch into this one. The two reserved words are read
        /// only to move through the parameters and for the log.
        /// </summary>
        private void Event_ABRISStart(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            passLeftHi = -1;
            passLeftLo = -1;
            passRightHi = -1;
            passRightLo = -1;
            lastFallOffDetected = 0;

            int reservedInt = parameters.ReadInt16();
            int reserved1 = parameters.ReadInt16();
            if (doLog) sWriter.WriteLine("ABRISStart:" + reservedInt + "," + reserved1);

            onMessage(ABRISMessageType.Update, "");
        }

        /// <summary>
        /// Also called directly by StopMeasurement and by the residual-noise check, with empty
        /// parameters. Results are reported only if at least one ear has a Hi result. Afterwards
        /// all flags return to -1, so a second call before new data only re-sends the monitor
        /// command.
        /// </summary>
        private void Event_ABRISTestDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (doLog)
            {
                sWriter.WriteLine("ABRISTestDone:");
                sWriter.Flush();
            }

            if (passRightHi != -1 || passLeftHi != -1)
            {
                // One result object is filled for the right ear and raised, then overwritten for
                // the left ear; with Both the right ear's event comes first.
                ABRISTestResult testResult = new ABRISTestResult();

                runningTest = false;
                //Right
                if (earside != EarSide.Left)
                {
                    // Hi is OK when latched to 1. Otherwise a manual stop gives Interupted and any
                    // other end gives Warning; for example, passRightHi 0 with manualStop false
                    // yields Warning.
                    if (passRightHi == 1)
                        testResult.Hi_or_both = TestResult.OK;
                    else if (manualStop)
                        testResult.Hi_or_both = TestResult.Interupted;
                    else
                        testResult.Hi_or_both = TestResult.Warning;

                    // Lo stays None when this ear never had a second frequency reported, so its
                    // flag is still -1.
                    if (passRightLo == -1)
                        testResult.Lo = TestResult.None;
                    else if (passRightLo == 1)
                        testResult.Lo = TestResult.OK;
                    else if (manualStop)
                        testResult.Lo = TestResult.Interupted;
                    else
                        testResult.Lo = TestResult.Warning;

                    if (onEndTest != null)
                        onEndTest(testResult, (int)(EarSide.Right));
                }
                //Left
                if (earside != EarSide.Right)
                {
                    if (passLeftHi == 1)
                        testResult.Hi_or_both = TestResult.OK;
                    else if (manualStop)
                        testResult.Hi_or_both = TestResult.Interupted;
                    else
                        testResult.Hi_or_both = TestResult.Warning;

                    if (passLeftLo == -1)
                        testResult.Lo = TestResult.None;
                    else if (passLeftLo == 1)
                        testResult.Lo = TestResult.OK;
                    else if (manualStop)
                        testResult.Lo = TestResult.Interupted;
                    else
                        testResult.Lo = TestResult.Warning;

                    if (onEndTest != null)
                        onEndTest(testResult, (int)(EarSide.Left));
                }
                passLeftHi = -1;
                passLeftLo = -1;
                passRightHi = -1;
                passRightLo = -1;
            }

            // After every test-done, EEG monitoring is switched back on. Probe monitoring is
            // included only while a probe is among the detected transducers.
            bool changedTransducer = false;
            if (transducerProbeType != TransducerType.None)
                changedTransducer = true;
            SendABRISMonitorCommand(true, changedTransducer);
        }

        /// <summary>
        /// Periodic progress report: ten Int16 values read in fixed order (total time, four
        /// positive levels, four negative levels, residual noise). For stimuli other than NB, the
        /// first two of each group feed stim1 and stim2; for NB the pair is chosen by NBFrequency1
        /// and NBFrequency2.
        /// </summary>
        private void Event_ABRISTimeAndLevel(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            int totalTime = parameters.ReadInt16();
            int pos450 = parameters.ReadInt16();
            int pos1k = parameters.ReadInt16();
            int pos2k = parameters.ReadInt16();
            int pos3k = parameters.ReadInt16();
            int neg450 = parameters.ReadInt16();
            int neg1k = parameters.ReadInt16();
            int neg2k = parameters.ReadInt16();
            int neg3k = parameters.ReadInt16();
            int resNoise = parameters.ReadInt16();

            int stim1Imp = pos450;
            int stim2Imp = pos1k;
            int stim1Neg = neg450;
            int stim2Neg = neg1k;

            // Example: NBFrequency1 2000 and NBFrequency2 4000 take stim1 from pos2k/neg2k and
            // stim2 from pos3k/neg3k. A frequency other than 1000, 2000 or 4000 leaves that stim
            // at 0.
            if (stimulitype == SignalType.NB)
            {
                stim1Imp = 0;
                stim2Imp = 0;
                stim1Neg = 0;
                stim2Neg = 0;

                if (NBFrequency1 == 1000)
                {
                    stim1Imp = pos1k;
                    stim1Neg = neg1k;
                }
                if (NBFrequency1 == 2000)
                {
                    stim1Imp = pos2k;
                    stim1Neg = neg2k;
                }
                if (NBFrequency1 == 4000)
                {
                    stim1Imp = pos3k;
                    stim1Neg = neg3k;
                }

                if (NBFrequency2 == 1000)
                {
                    stim2Imp = pos1k;
                    stim2Neg = neg1k;
                }
                if (NBFrequency2 == 2000)
                {
                    stim2Imp = pos2k;
                    stim2Neg = neg2k;
                }
                if (NBFrequency2 == 4000)
                {
                    stim2Imp = pos3k;
                    stim2Neg = neg3k;
                }
            }
            if (doLog) sWriter.WriteLine("ABRISTimeAndLevel:" + totalTime + "," + stim1Imp + "," + stim2Imp + "," +
                                          stim1Neg + "," + stim2Neg + "," + resNoise);

            //Global test time [10th of a second accuracy]
            currentTime = (int)(Math.Round((1.0 * totalTime) / 10));

            // totalTime is in tenths and rounded to seconds, so 1234 gives 123. A value one second
            // short of the timeout is set equal to it; with the default 120, a time of 119 becomes
            // 120.
            if (currentTime == TimeOutSecTitan - 1)
                currentTime = TimeOutSecTitan;

            //Ready data
            if (earside == EarSide.Left)
            {
                // The value set used depends on ear and transducer. A probe on the left uses the
                // negative values and any other left transducer the positive ones, while the right
                // ear always uses the negative ones.
                if (transducerLeft == TransducerType.Probe)
                    ShowReadyData(stim1Neg, stim2Neg, resNoise, EarSide.Left);
                else
                    ShowReadyData(stim1Imp, stim2Imp, resNoise, EarSide.Left);
            }
            else if (earside == EarSide.Right)
            {
                ShowReadyData(stim1Neg, stim2Neg, resNoise, EarSide.Right);
            }
            else //Both earside
            {
                // With probes on both ears, the ear is forced back to the last single ear so only
                // one ear gets data. Otherwise right takes the negative values and left the
                // positive ones.
                if (transducerLeft == TransducerType.Probe && transducerRight == TransducerType.Probe)
                {
                    //To be shure we have not done the test on both sides
                    earside = prevEarside;
                    ShowReadyData(stim1Neg, stim2Neg, resNoise, earside);
                }
                else
                {
                    ShowReadyData(stim1Neg, stim2Neg, resNoise, EarSide.Right);
                    ShowReadyData(stim1Imp, stim2Imp, resNoise, EarSide.Left);
                }
            }
            // The residual check runs only once time has started. When ResidualFail is true, the
            // test is stopped as automatic rather than manual and results are reported at once
            // through Event_ABRISTestDone.
            if (currentTime > 0 && (this.ResidualFail(resNoise)))
            {
                StopMeasurement(false);
                Event_ABRISTestDone(0, new ZenveNo.StandardCommunication.Parameters(), null, 0);
            }
        }

        /// <summary>
        /// Reads three reserved words and three impedances. The impedances are scaled by
        /// ElectrodeFactor and passed on with -1 in the fourth impedance and fourth flag slots.
        /// </summary>
        private void Event_ABRISElectrodeImpOK(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (this.onMessage != null)
                this.onMessage(ABRISMessageType.Update, "");
            int impedance1 = 0, impedance2 = 0, impedance3 = 0;

            //ReservedBoolCombined1-3
            int reserv1 = parameters.ReadInt16();
            int reserv2 = parameters.ReadInt16();
            int reserv3 = parameters.ReadInt16();

            impedance1 = ElectrodeFactor(parameters.ReadInt16());
            impedance2 = ElectrodeFactor(parameters.ReadInt16());
            impedance3 = ElectrodeFactor(parameters.ReadInt16());
            if (doLog) sWriter.WriteLine("ImpOK:" + reserv1 + "," + reserv2 + "," + reserv3 + "," + impedance1 + "," + impedance2 + "," + impedance3);

            if (this.onElectrodeCheck != null)
                this.onElectrodeCheck(impedance1, impedance2, impedance3, -1, reserv1, reserv2, reserv3, -1);
        }

        private void Event_ABRISElectrodesFallOFF(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Parsed only when onRawData has a subscriber; otherwise the parameters and the data
        /// stream are left unread.
        /// </summary>
        private void Event_ABRISRawEEG(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (this.onRawData != null)
            {
                //rawDataSize, res, fallLeft, fallRight, fallCz, fallOcc, averageVolt, shortWindowNoiseFlag
                int rawDataSize = parameters.ReadInt16();
                int res = parameters.ReadInt16();
                int fallLeft = parameters.ReadInt16();
                int fallRight = parameters.ReadInt16();
                int fallCz = parameters.ReadInt16();
                int fallOcc = parameters.ReadInt16();
                int averaging = parameters.ReadInt16();
                int shortWindowNoiseFlag = parameters.ReadInt16();

                bool detectFallOff = false;
                bool falloffReturned = false;
                // Edge detection: a change to 1 means fall-off and a change to 0 means return, and
                // repeats raise nothing. For the flags 0,1,1,0, fall-off is raised once at the
                // second report and return at the fourth.
                if (shortWindowNoiseFlag != lastFallOffDetected)
                {
                    if (shortWindowNoiseFlag == 1)
                        detectFallOff = true;
                    if (shortWindowNoiseFlag == 0)
                        falloffReturned = true;

                    lastFallOffDetected = shortWindowNoiseFlag;
                }

                //fallOff problem
                if (this.onElectrodeCheck != null)
                {
                    // On return all impedance slots carry ABRISNULL with the three electrode flags
                    // at 1. On fall-off the flags are 0 and the message carries the fall-off text.
                    if (falloffReturned)
                    {
                        this.onElectrodeCheck(ABRISNULL, ABRISNULL, ABRISNULL, ABRISNULL, 1, 1, 1, -1);
                        this.onMessage(ABRISMessageType.Interuption, "");
                    }
                }
                if (this.onElectrodeCheck != null)
                    if (detectFallOff)
                    {
                        this.onElectrodeCheck(ABRISNULL, ABRISNULL, ABRISNULL, ABRISNULL, 0, 0, 0, 0);
                        this.onMessage(ABRISMessageType.Interuption, ZALNERO.Titan.Common.TitanHardware.Properties.Resources.ErrorInfo_ElectrodeFallOff);
                    }

                // Only one noise source is reported. When several flags are set, the choice
                // follows the order Cz, left (M1), occipital (Oz), right (M2).
                NoiseState noise = NoiseState.None;
                if (fallCz == 1)
                    noise = NoiseState.Cz;
                else if (fallLeft == 1)
                    noise = NoiseState.M1;
                else if (fallOcc == 1)
                    noise = NoiseState.Oz;
                else if (fallRight == 1)
                    noise = NoiseState.M2;

                if (doLog)
                    sWriter.WriteLine("ABRISRawEEG:" + rawDataSize + "," + res + "," + fallLeft + "," + fallRight + "," + fallCz +
                                      "," + fallOcc + "," + averaging + "," + shortWindowNoiseFlag);

                // rawDataSize counts bytes. Each sample is a little-endian Int16 read from the
                // data stream and scaled by rawFactor, so 512 bytes give 256 samples, and an odd
                // size leaves the last byte unread.
                double[] samples = new double[rawDataSize / 2];
                int pos = 0;
                BinaryReader sReader = new BinaryReader(data);
                while (pos < rawDataSize / 2)
                {
                    samples[pos] = rawFactor * Convert.ToDouble(sReader.ReadInt16(), CultureInfo.InvariantCulture);
                    if (doLog)
                        sWriter.Write(samples[pos] + ",");
                    pos++;
                }
                if (doLog)
                    sWriter.WriteLine("\n");

                // The averaging value is rescaled with the same factor and divided by 3.4. With
                // rawFactor 20, a device value of 17 becomes 100.
                averaging = (int)(averaging * rawFactor / 3.4);
                this.onRawData((int)earside, samples, averaging, noise);
            }
        }

        #endregion Events

        /// <summary>
        /// True only when the reported residual and the limit are both positive and the residual is
        /// at or below the limit. With limit 10, res 8 gives true, while res 12 or res 0 gives
        /// false; a limit of 0 always gives false.
        /// </summary>
        private bool ResidualFail(int res)
        {
            if (res > 0)
            {
                if (residualNoise > 0 && res <= residualNoise)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns one ear's levels into ReadyData events and updates that ear's latched pass flags.
        /// With two frequencies, stim1 is reported as the low one and stim2 as the high one; when
        /// stim2 is ABRISNULL only stim1 is reported, as high. A frequency that had already passed
        /// and still passes is not sent again.
        /// </summary>
        private void ShowReadyData(int stim1, int stim2, int resNoise, EarSide side)
        {
            if (onDataReady == null)
                return;

            ReadyData rd = new ReadyData();
            int passTemp = -1;
            int stimImpPass = -1;

            bool showFreq1 = true;
            bool showFreq2 = true;

            // Pass state from before this report. It is read here because the flags are updated at
            // the end of the method.
            int prevSideP450 = -1;
            int prevSideM450 = -1;
            if (side == EarSide.Left)
            {
                prevSideP450 = passLeftHi;
                prevSideM450 = passLeftLo;
            }
            if (side == EarSide.Right)
            {
                prevSideP450 = passRightHi;
                prevSideM450 = passRightLo;
            }

            // Same guard as in the callers: with two probes the ear never stays Both.
            if (earside == EarSide.Both && transducerLeft == TransducerType.Probe && transducerRight == TransducerType.Probe)
            {
                earside = prevEarside;
            }

            rd.side = (int)side;
            rd.results.Hi_or_both = TestResult.Unknown;
            if (stim2 != ABRISNULL)
            {
                rd.results.Lo = TestResult.Unknown;
                // passTemp and stimImpPass start at -1, so they reflect only the current values;
                // the latched state enters through the prevSide values in the checks below.
                passTemp = GetPass(stim1, currentTime, passTemp);
                stimImpPass = GetPass(stim2, currentTime, stimImpPass);
            }
            else
            {
                rd.results.Lo = TestResult.None;
                stimImpPass = GetPass(stim1, currentTime, stimImpPass);
            }

            // Example: passLeftHi already 1 and stim2 still at 100 or more suppresses the high
            // event. If stim2 falls below 100, the event is sent again, but passLeftHi stays 1
            // because GetPass latches.
            if (stimImpPass == 1 && prevSideP450 == 1)
                showFreq1 = false;
            if (passTemp == 1 && prevSideM450 == 1)
                showFreq2 = false;

            // Hi_or_both and Lo are OK only when the current value passes. Otherwise Hi_or_both
            // stays Unknown, and Lo stays Unknown or, for a single frequency, None.
            if (stimImpPass == 1)
                rd.results.Hi_or_both = TestResult.OK;
            if (passTemp == 1)
                rd.results.Lo = TestResult.OK;

            rd.residual = resNoise;
            rd.globalTestTime = currentTime;
            rd.time = currentTime;

            // With two frequencies the low event is raised before the high one, each subject to
            // its own suppression flag.
            if (stim2 != ABRISNULL)
            {
                rd.value = stim1;
                rd.isLow = true;
                if (showFreq2)
                    onDataReady(rd);

                rd.value = stim2;
                rd.isLow = false;
                if (showFreq1)
                    onDataReady(rd);

            }
            else
            {
                rd.value = stim1;
                rd.isLow = false;
                if (showFreq1)
                    onDataReady(rd);
            }

            // Flags are updated only after raising, so the suppression above compares against the
            // state before this report.
            if (side == EarSide.Left)
            {
                if (stim2 != ABRISNULL)
                {
                    passLeftHi = GetPass(stim2, currentTime, passLeftHi);
                    passLeftLo = GetPass(stim1, currentTime, passLeftLo);
                }
                else
                {
                    passLeftHi = GetPass(stim1, currentTime, passLeftHi);
                }
            }
            if (side == EarSide.Right)
            {
                if (stim2 != ABRISNULL)
                {
                    passRightHi = GetPass(stim2, currentTime, passRightHi);
                    passRightLo = GetPass(stim1, currentTime, passRightLo);
                }
                else
                {
                    passRightHi = GetPass(stim1, currentTime, passRightHi);
                }
            }
        }

        /// <summary>
        /// ABRISNULL gives -1 even when prevPass was 1. Otherwise a value of 100 or more, or an
        /// earlier pass, gives 1, and anything else 0. Value 85 with prevPass 1 gives 1, value 120
        /// with prevPass 0 gives 1, and 85 with prevPass 0 gives 0.
        /// </summary>
        private int GetPass(double value, int time, int prevPass)
        {
            if (value == ABRISNULL)
                return -1;

            if (value >= 100 || prevPass == 1)
                return 1;

            return 0;
        }

        /// <summary>
        /// Stops a running test as manual. StopMeasurement skips the control command when the
        /// connection is gone, but still reports results through Event_ABRISTestDone.
        /// </summary>
        public void ConnectionLost()
        {
            if (runningTest)
                StopMeasurement(true);
        }

        /// <summary>
        /// Configuration index written into SetABRISTest. A probe on either ear with no contra
        /// transducer gives 0. Otherwise, one of the three headset types gives 3 when it is on both
        /// ears with Both, 5 on the left alone and 6 on the right alone; for example, Right with
        /// TDH39 on the right gives 6. Any other combination throws, except in command mode, which
        /// always gets 0.
        /// </summary>
        private int TransducerConfigTitan
        {
            get
            {
                int index = -1;
                if (transducerLeft == TransducerType.Probe || transducerRight == TransducerType.Probe)
                {
                    if (transducerContraType == TransducerType.None)
                    {
                        index = 0;
                    }
                }
                if (index == -1 && this.earside == EarSide.Both)
                {
                    //Same transducer
                    if (transducerLeft == TransducerType.EarCupSanibel || transducerLeft == TransducerType.EarTone3A || transducerLeft == TransducerType.TDH39)
                    {
                        if (transducerLeft == transducerRight)
                        {
                            index = 3;
                        }
                    }
                }
                if (index == -1 && this.earside == EarSide.Left)
                {
                    if (transducerLeft == TransducerType.EarCupSanibel || transducerLeft == TransducerType.EarTone3A || transducerLeft == TransducerType.TDH39)
                    {
                        index = 5;
                    }
                }
                if (index == -1 && this.earside == EarSide.Right)
                {
                    if (transducerRight == TransducerType.EarCupSanibel || transducerRight == TransducerType.EarTone3A || transducerRight == TransducerType.TDH39)
                    {
                        index = 6;
                    }
                }

                if (index == -1 && !commandMode)
                    throw new Exception("Error determining transducer");

                if (commandMode)
                    return 0;
                return index;
            }
        }

        /// <summary>
        /// SpeechGreen is 2, STG6_Barn 0, STG6_Kvinna 1, and NB or any other type 3.
        /// </summary>
        private int StimulusTypeTitan
        {
            get
            {
                if (this.stimulitype == SignalType.SpeechGreen)
                    return 2;
                if (this.stimulitype == SignalType.STG6_Barn)
                    return 0;
                else if (this.stimulitype == SignalType.STG6_Kvinna)
                    return 1;
                else if (this.stimulitype == SignalType.NB)
                    return 3;
                else
                    return 3;
            }
        }

        /// <summary>
        /// Device value in tenths, rounded by Convert.ToInt32 to the nearest even value on a tie,
        /// so 40.25 gives 402. Reading it also sets rawFactor, so every command that includes the
        /// rejection level refreshes the raw EEG scale. A rejection level of 0 makes rawFactor
        /// infinite.
        /// </summary>
        private int RejectionLevelTitan
        {
            get
            {
                int value = Convert.ToInt32(this.rejectionLevel * 10);

                rawFactor = 800 / rejectionLevel;
                return value;
            }
        }

        private int UseAGCTitan
        {
            get
            {
                if (useAGC)
                    return 1;
                return 0;
            }
        }

        private int ResidualNoiseTitan
        {
            get
            {
                return residualNoise;
            }
        }

        private int TimeOutSecTitan
        {
            get
            {
                return this.timeOutSec;
            }
        }

        /// <summary>
        /// Stores the protocol's curve choice, electrode positions, image and pass-reference flag.
        /// Curve and showPassRefer go into the next SetABRISTest, and the positions and image go
        /// into Data.
        /// </summary>
        public void SetProtocolSettings(int curve, int pos1X, int pos1Y, int pos2X, int pos2Y, int pos3X, int pos3Y,
Image img, int showpassrefer)
        {
            this.Curve = curve;
            this.elecPos1X = pos1X;
            this.elecPos1Y = pos1Y;
            this.elecPos2X = pos2X;
            this.elecPos2Y = pos2Y;
            this.elecPos3X = pos3X;
            this.elecPos3Y = pos3Y;
            this.Image = img;
            this.showPassRefer = showpassrefer;
        }

        /// <summary>
        /// Returns the three electrode positions as X,Y pairs, first electrode first.
        /// </summary>
        public void GetElectrodeSettings(ref int elec1, ref int elec2, ref int elec3, ref int elec4, ref int elec5, ref int elec6)
        {
            elec1 = this.elecPos1X;
            elec2 = this.elecPos1Y;
            elec3 = this.elecPos2X;
            elec4 = this.elecPos2Y;
            elec5 = this.elecPos3X;
            elec6 = this.elecPos3Y;
        }

        #region Public functions and members

        public void Boot()
        {
        }

        public override int MeasurementId => 327680;

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IABRISMeasurement); }
        }

        /// <summary>
        /// Starts a new event thread, calls ReadAdditionalVersion for Hardware, Firmware, MCU and
        /// DSP, then queries the detected transducers. If the pre-amp is not in Abr state and
        /// onMessage has a subscriber, it posts Boot so the thread retries after one second, and
        /// returns without announcing StartMeasurement. Exceptions from the query or the selection
        /// are swallowed, and the announcement still follows.
        /// </summary>
        private void DoStartRawData()
        {
            // With no connection nothing happens, not even the thread start.
            if (tHardware == null || !tHardware.Communication.Connected) return;

            //Start raw data receiver
            eventThreadRunning = true;
            eventThread = new Thread(EventThread);
            eventThread.Name = "ABRISMeasurement event thread";
            eventThread.Start();

            IVersionInfo versionInfo = tHardware.GetInterface<IVersionInfo>();
            versionInfo.ReadAdditionalVersion("Hardware");
            versionInfo.ReadAdditionalVersion("Firmware");
            versionInfo.ReadAdditionalVersion("MCU");
            versionInfo.ReadAdditionalVersion("DSP");

            try
            {
                SendGetABRISHWConfig(tHardware.Communication, false);
                if (shoulderboxStatus != ShoulderBoxStatus.Abr && onMessage != null)
                {
                    eventType = EventType.Boot;
                    eventReady.Set();
                    return;
                }
                UpdateTransducerSelection(true);
            }
            catch (Exception)
            {
            }

            if (onMessage != null)
                onMessage(ABRISMessageType.StartMeasurement, "");
        }

        private bool Connected
        {
            get
            {
                if (tHardware != null && tHardware.Communication.Connected)
                    return true;
                return false;
            }
        }

        public SignalType Stimulitype
        {
            get
            {
                return this.stimulitype;
            }
            set
            {
                this.stimulitype = value;
            }
        }

        /// <summary>
        /// Values above 70 throw. There is no lower bound, and SendStart writes the value as one
        /// byte.
        /// </summary>
        public int Intensity1
        {
            get
            {
                return this.intensity1;
            }
            set
            {
                if (value > 70)
                    throw new Exception("Max intensity exceeded");
                this.intensity1 = value;
            }
        }

        public int Intensity2
        {
            get
            {
                return this.intensity2;
            }
            set
            {
                if (value > 70)
                    throw new Exception("Max intensity exceeded");
                this.intensity2 = value;
            }
        }

        /// <summary>
        /// Stored as given. It reaches the device only with the next start, monitor command or
        /// UpdateRejectionLevel call.
        /// </summary>
        public double RejectionLevel
        {
            get
            {
                return this.rejectionLevel;
            }
            set
            {
                this.rejectionLevel = value;
            }
        }

        public bool TestSimultaniously
        {
            get
            {
                return this.testSimultaniously;
            }
            set
            {
                this.testSimultaniously = value;
            }
        }

        /// <summary>
        /// Setting it clears settingsUpdated, so SendStart waits for another DoneUpdatingSettings
        /// call.
        /// </summary>
        public bool AutoStart
        {
            get
            {
                return this.autoStart;
            }
            set
            {
                settingsUpdated = false;
                this.autoStart = value;
            }
        }

        /// <summary>
        /// Written as a ushort into SetABRISTest and compared against the elapsed time in the
        /// time-and-level handler.
        /// </summary>
        public int TimeOutSec
        {
            get
            {
                return this.timeOutSec;
            }
            set
            {
                this.timeOutSec = value;
            }
        }

        /// <summary>
        /// Sent as one byte in SetABRISTest and checked by ResidualFail; 0 turns the residual stop
        /// off.
        /// </summary>
        public int ResidualNoiseLimit
        {
            get
            {
                return residualNoise;
            }
            set
            {
                residualNoise = value;
            }
        }

        public bool AllowRejectionLevelChange
        {
            get
            {
                return this.allowRejectionLevelChange;
            }
            set
            {
                this.allowRejectionLevelChange = value;
            }
        }

        public bool UseWeighting
        {
            get
            {
                return this.useWeighting;
            }
            set
            {
                this.useWeighting = value;
            }
        }

        public bool ShowOutputAsCurve
        {
            get
            {
                return showOutputAsCurve;
            }
            set
            {
                showOutputAsCurve = value;
            }
        }

        public bool ShowNoiseAsCurve
        {
            get
            {
                return showNoiseAsCurve;
            }
            set
            {
                showNoiseAsCurve = value;
            }
        }

        public int ShowPassRefer
        {
            get
            {
                return showPassRefer;
            }
            set
            {
                showPassRefer = value;
            }
        }

        /// <summary>
        /// Stores the ear and tells the device. When a probe is detected, the ear transducers are
        /// rebuilt around it and a change event is queued for the event thread.
        /// </summary>
        public int Earside
        {
            get
            {
                return (int)this.earside;
            }
            set
            {
                // The outgoing ear becomes prevEarside only when it is a single ear, neither Both
                // nor zero.
                if (this.earside != EarSide.Both && (int)this.earside != 0)
                    prevEarside = earside;
                this.earside = (EarSide)value;

                // With a probe, Both is not kept: the setter calls itself with prevEarside, and
                // that inner call also sends its own SetTestEar and may post a change event. The
                // probe then goes on the chosen ear only.
                if (transducerProbeType != TransducerType.None)
                {
                    transducerLeft = TransducerType.None;
                    transducerRight = TransducerType.None;

                    if (this.earside == EarSide.Both)
                        Earside = (int)prevEarside;
                    if (this.earside == EarSide.Left)
                        transducerLeft = TransducerType.Probe;
                    if (this.earside == EarSide.Right)
                        transducerRight = TransducerType.Probe;

                    // The change event is queued, not raised here, and only when no test runs and
                    // no choice is pending.
                    if (onTransducerChangeEvent != null && !runningTest && !waitForTransducerChoise)
                    {
                        param1 = transducerLeft;
                        param2 = transducerRight;
                        param3 = "";
                        param4 = new List<TransducerChoiceEnum>();
                        param5 = earside;
                        eventType = EventType.TransducerChangeEvent;
                        eventReady.Set();
                    }
                }
                // Sent even without a probe, so the device always learns the new ear.
                SendSetEarsideCommand(this.earside);
            }
        }

        public bool IsRunning
        {
            get
            {
                return runningTest;
            }
        }

        /// <summary>
        /// Pushes the current rejection level to the device at once; building the command also
        /// refreshes rawFactor.
        /// </summary>
        public void UpdateRejectionLevel()
        {
            SendRejectionlevel();
        }

        /// <summary>
        /// Entry point for live use. It clears the transducer info and the event slot, registers a
        /// handler for each of seven device events and for the calibration status change, and then
        /// starts the thread and transducer query through DoStartRawData. Without a connection it
        /// returns before registering anything.
        /// </summary>
        public void StartRawData()
        {
            if (!this.hardware.Communication.Connected) return;

            // Cleared so no selection runs on stale types until a fresh configuration read
            // succeeds.
            hasTranducerInfo = false;

            ClearEventParams();
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ABRISElectrodeImpOK, Event_ABRISElectrodeImpOK);
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ABRISElectrodesFallOFF, Event_ABRISElectrodesFallOFF);
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ABRISRawEEGBulk, Event_ABRISRawEEG);
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ABRISStart, Event_ABRISStart);
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ABRISTestDone, Event_ABRISTestDone);
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ABRISTimeAndLevel, Event_ABRISTimeAndLevel);
            TitanHardware.SetEventReceiver(
                tHardware.Communication, Events.ProbeStatus, Event_ProbeStatus);
            // Matched by the unsubscribe in StopRawData; calling StartRawData twice without
            // StopRawData would subscribe the handler twice.
            calibrationSetup.ProbeShoulderBoxStatusChanged += Event_ProbeShoulderBoxStatus;
            DoStartRawData();
        }

        /// <summary>
        /// Stops the event thread first: it clears the loop flag, posts Message and signals, so a
        /// waiting thread wakes, finds nothing to do and exits. Handlers are removed even when
        /// disconnected; only the stop and monitor-off commands need the connection.
        /// </summary>
        public void StopRawData()
        {
            eventThreadRunning = false;
            eventType = EventType.Message;
            eventReady.Reset();
            eventReady.Set();

            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ABRISElectrodeImpOK);
            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ABRISElectrodesFallOFF);
            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ABRISRawEEGBulk);

            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ABRISStart);
            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ABRISTestDone);
            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ABRISTimeAndLevel);
            TitanHardware.RemoveEventReceiver(tHardware.Communication, Events.ProbeStatus);
            calibrationSetup.ProbeShoulderBoxStatusChanged -= Event_ProbeShoulderBoxStatus;

            if (!Connected)
                return;

            if (runningTest)
                StopMeasurement(true);

            SendABRISMonitorCommand(false, false);
        }

        /// <summary>
        /// Order matters: stop any current test, switch monitoring off, then send the settings with
        /// start set. SendStart does nothing until DoneUpdatingSettings has been called.
        /// </summary>
        public void StartMeasurement()
        {
            if (!Connected)
                return;

            manualStop = false;
            SendControlCommand(false, -1);
            SendABRISMonitorCommand(false, false);
            SendStart(this.hardware.Communication, false, true);
        }

        /// <summary>
        /// Records whether the stop is manual, sends the stop command when connected, and reports
        /// results at once through Event_ABRISTestDone, which also switches EEG monitoring back on.
        /// </summary>
        public void StopMeasurement(bool isManualStop)
        {
            this.manualStop = isManualStop;
            if (Connected)
                SendControlCommand(false, -1);
            Event_ABRISTestDone(0, new ZenveNo.StandardCommunication.Parameters(), null, 0);
        }

        /// <summary>
        /// true sends pause (second word 1) and false sends resume (second word 2); both mark the
        /// test as running.
        /// </summary>
        public bool Pause
        {
            set
            {
                if (value)
                    SendControlCommand(false, 1);
                else
                    SendControlCommand(false, 2);
            }
        }

        /// <summary>
        /// Only 1000, 2000 and 4000 select a level slot in SendStart and in the time-and-level
        /// handler; any other value leaves that stimulus at 0.
        /// </summary>
        public int NBFrequency1 { get; set; }

        public int NBFrequency2 { get; set; }

        public bool ReadyToClose => true;

        public TransducerType TransducerRight
        {
            get
            {
                return transducerRight;
            }
            set
            {
                transducerRight = value;
            }
        }

        public TransducerType TransducerLeft
        {
            get
            {
                return transducerLeft;
            }
            set
            {
                transducerLeft = value;
            }
        }

        public bool UseAGC
        {
            get
            {
                return useAGC;
            }
            set
            {
                useAGC = value;
            }
        }

        public int RawDataSize => 512;

        /// <summary>
        /// Opens the gate that SendStart checks for live starts.
        /// </summary>
        public void DoneUpdatingSettings()
        {
            settingsUpdated = true;
        }

        public short Hardwareversion(string module)
        {
            return 0;
        }

        /// <summary>
        /// Re-queries the hardware and recomputes the selection. It returns false when
        /// disconnected, when transducer info is missing, when a choice is pending, or when the
        /// user must act.
        /// </summary>
        public bool ReadTransducers(bool forceChoise)
        {
            if (!Connected) return false;

            SendGetABRISHWConfig(this.hardware.Communication, false);
            return UpdateTransducerSelection(forceChoise);
        }

        public bool TestIsDone => true;

        public Image Image { get; set; }

        public ImageType ImageType { get; set; }

        public void GetTransducers(ref TransducerType probe, ref TransducerType headset, ref TransducerType contra)
        {
            probe = transducerProbeType;
            headset = transducerHeadsetType;
            contra = transducerContraType;
        }

        /// <summary>
        /// Releases the pending-choice block without setting transducers, so the next
        /// UpdateTransducerSelection runs again.
        /// </summary>
        public void UpdateTransducerEvent()
        {
            waitForTransducerChoise = false;
        }

        #endregion Public functions and members

        #region Internal functions and members

        /// <summary>
        /// Collapses hardware types: DD45 counts as TDH39 and EarTone5A as EarTone3A, and any
        /// unlisted type gives None.
        /// </summary>
        private TransducerType GetTransducerFromHardwareEnum(HwTransducerType hEnum)
        {
            switch (hEnum)
            {
                case HwTransducerType.IowProbe:
                    return TransducerType.Probe;
                case HwTransducerType.TDH39:
                case HwTransducerType.DD45:
                    return TransducerType.TDH39;
                case HwTransducerType.CIR55:
                    return TransducerType.CIR55;
                case HwTransducerType.EarTone3A:
                case HwTransducerType.EarTone5A:
                    return TransducerType.EarTone3A;
                case HwTransducerType.EarCupSanibel:
                    return TransducerType.EarCupSanibel;
                default:
                    return TransducerType.None;
            }
        }

        /// <summary>
        /// Decides which transducer each ear uses from the detected types and posts the result to
        /// the event thread. It returns false without change when there is no transducer info or a
        /// choice is already pending. It also returns false when the outcome needs the user (a
        /// prompt or a choice list), and then switches monitoring off.
        /// </summary>
        private bool UpdateTransducerSelection(bool forceChoiseIfNeeded)
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo;

            bool eventSend = true;
            if (!hasTranducerInfo || waitForTransducerChoise)
                return false;
            lock (lockObject)
            {
                List<TransducerChoiceEnum> availableTransducers = new List<TransducerChoiceEnum>();
                string message = "";
                // Forcing clears both ears so the selection is rebuilt from the detected types
                // alone.
                if (forceChoiseIfNeeded)
                {
                    transducerLeft = TransducerType.None;
                    transducerRight = TransducerType.None;
                }
                // With probe and headset both present, the user must choose unless the current
                // selection still holds. Left Probe with right None keeps it, while both None, or
                // both ears set and not both headset, forces a choice. The offered list is the
                // headset type plus TestSimultaneously, and waitForTransducerChoise stays set
                // until SetTransducers or UpdateTransducerEvent.
                if (transducerProbeType != TransducerType.None && transducerHeadsetType != TransducerType.None)
                {
                    if (!forceChoiseIfNeeded)
                        if (transducerLeft != transducerHeadsetType || transducerRight != transducerHeadsetType)
                            if (transducerLeft != transducerProbeType && transducerRight != transducerProbeType ||
                                (transducerLeft != TransducerType.None &&
                                 transducerRight != TransducerType.None))
                            {
                                forceChoiseIfNeeded = true;
                            }
                    if (forceChoiseIfNeeded)
                    {
                        availableTransducers.Add((TransducerChoiceEnum)transducerHeadsetType);
                        availableTransducers.Add(TransducerChoiceEnum.TestSimultaneously);
                        waitForTransducerChoise = true;
                        
                    }
                }
                else
                if (transducerHeadsetType != TransducerType.None)
                {
                    // With only a headset, both ears use it. The ear is Both when testing
                    // simultaneously, otherwise Both reverts to prevEarside; earside is set
                    // directly, so no SetTestEar is sent here.
                    transducerLeft = transducerHeadsetType;
                    transducerRight = transducerHeadsetType;

                    if (testSimultaniously)
                        earside = EarSide.Both;
                    else if (earside == EarSide.Both)
                        earside = prevEarside;
                }
                else if (transducerProbeType != TransducerType.None)
                {
                    // With only a probe, Both is replaced through the Earside setter. That call
                    // sends SetTestEar and may queue its own change event, which the post below
                    // then overwrites in the slot.
                    if (earside == EarSide.Both && prevEarside != EarSide.Both)
                    {
                        Earside = (int)prevEarside;
                    }
                    if (earside == EarSide.Left)
                        transducerLeft = TransducerType.Probe;
                    if (earside == EarSide.Right)
                        transducerRight = TransducerType.Probe;
                }

                // When no ear has a transducer, the connect-transducer prompt is set, which also
                // makes the method return false.
                if (transducerRight == TransducerType.None && transducerLeft == TransducerType.None)
                {
                    message = ZALNERO.Titan.Common.TitanHardware.Properties.Resources.String_ConnectTransducer;
                }

                if (this.onTransducerChangeEvent != null && !runningTest)
                {
                    this.param1 = transducerLeft;
                    this.param2 = transducerRight;
                    this.param3 = message;
                    this.param4 = availableTransducers;
                    this.param5 = earside;
                    eventType = EventType.TransducerChangeEvent;
                    eventReady.Set();
                }

                // Either case needs user action, so monitoring goes off and the caller gets false.
                // A forced choice always adds two entries, so Count > 1 holds exactly when a
                // choice was offered.
                if (message.Length > 0 || availableTransducers.Count > 1)
                {
                    SendABRISMonitorCommand(false, false);
                    eventSend = false;
                }
            }
            return eventSend;
        }

        /// <summary>
        /// Applies the user's choice. Detected types that neither ear uses become None, so later
        /// selection logic sees only the chosen ones. Different transducers on the two ears with a
        /// headset but no contra throws, after the ear and detected fields have already changed.
        /// Otherwise monitoring restarts, the choice is announced unless a test runs, and the
        /// pending-choice block is released.
        /// </summary>
        public void SetTransducers(TransducerType left, TransducerType right)
        {
            lock (lockObject)
            {
                this.transducerLeft = left;
                this.transducerRight = right;

                if (transducerProbeType != transducerLeft && transducerProbeType != transducerRight)
                {
                    transducerProbeType = TransducerType.None;
                }
                if (transducerContraType != transducerLeft && transducerContraType != transducerRight)
                {
                    transducerContraType = TransducerType.None;
                }
                if (transducerHeadsetType != transducerLeft && transducerHeadsetType != transducerRight)
                {
                    transducerHeadsetType = TransducerType.None;
                }
                if (transducerLeft != TransducerType.None && transducerRight != TransducerType.None)
                {
                    if (transducerLeft != transducerRight)
                    {
                        if (transducerHeadsetType != TransducerType.None)
                            if (transducerContraType == TransducerType.None)
                                throw new Exception("Wrong transducer configuration");
                    }
                }
                bool changedTransducer = false;
                if (transducerProbeType != TransducerType.None)
                    changedTransducer = true;

                // Monitoring is switched off before it is switched back on, with probe monitoring
                // only if a probe is still among the detected types.
                if (runningMonitor)
                    SendABRISMonitorCommand(false, false);
                SendABRISMonitorCommand(true, changedTransducer);

                if (this.onTransducerChangeSet != null && !runningTest)
                {
                    this.onTransducerChangeSet(transducerLeft, transducerRight);
                }
                waitForTransducerChoise = false;
            }
        }

        /// <summary>
        /// In command-log mode, the configuration query and a settings-only SetABRISTest go out
        /// with commandMode set. TransducerConfigTitan therefore returns 0, the settings gate is
        /// bypassed and the query reply is not parsed. Otherwise live raw-data handling starts.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            if (commandLogMode)
            {
                commandMode = true;
                this.SendGetABRISHWConfig(comm, commandLogMode);
                this.SendStart(comm, commandLogMode, false);
                commandMode = false;
            }
            else
            {
                StartRawData();
            }
        }

        protected override void Stop(IStandardCommunication comm)
        {
            StopRawData();
        }

        /// <summary>
        /// Replays one stored test record read in fixed order: settings, electrode positions and
        /// impedances, the ear/transducer configuration, noise flags, then resultCount
        /// time-and-level entries. It updates the settings fields and raises onSyncStart,
        /// onElectrodeCheck, onDataReady and onEndTest much like a live test, then reports success
        /// through MeasurementEnded. Every read is positional, so their order must not change.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            char leftRight = reader.ReadChar();
            char stimuliType = reader.ReadChar();
            // Stored stimulus codes 0, 1 and 2 map back to Barn, Kvinna and SpeechGreen, the
            // reverse of StimulusTypeTitan; any other value, including the 3 sent for NB, becomes
            // Unknown.
            SignalType stimType = SignalType.Unknown;
            if (stimuliType == 0)
                stimType = SignalType.STG6_Barn;
            if (stimuliType == 1)
                stimType = SignalType.STG6_Kvinna;
            if (stimuliType == 2)
                stimType = SignalType.SpeechGreen;

            char int1_barn = reader.ReadChar();
            char int1_kvinna = reader.ReadChar();
            reader.ReadChar();
            reader.ReadChar();
            char int1_speech = reader.ReadChar();
            char int1_nb = reader.ReadChar();
            reader.ReadChar();
            reader.ReadChar();
            // Of the four stored intensities, the last non-zero one in the order Barn, Kvinna,
            // speech, NB wins; if all are zero, intensity1 keeps its earlier value.
            if (int1_barn > 0)
                this.intensity1 = int1_barn;
            if (int1_kvinna > 0)
                this.intensity1 = int1_kvinna;
            if (int1_speech > 0)
                this.intensity1 = int1_speech;
            if (int1_nb > 0)
                this.intensity1 = int1_nb;

            char weightingOn = reader.ReadChar();
            this.useAGC = (weightingOn == 1);
            char reserved = reader.ReadChar();
            // Stored in tenths and divided as integers, so 405 becomes 40.
            ushort rejectionLevel = reader.ReadUInt16();
            this.rejectionLevel = (rejectionLevel / 10);
            char threshold = reader.ReadChar();
            char residualNoise = reader.ReadChar();
            char allowRejectionLevelchange = reader.ReadChar();
            this.residualNoise = residualNoise;
            reader.ReadChar();
            ushort timeOut = reader.ReadUInt16();
            this.timeOutSec = timeOut;
            ushort reserved2 = reader.ReadUInt16();
            char noiseSpectrumOn = reader.ReadChar();
            // showOutputAsCurve is true exactly when the stored noise-spectrum flag is 0.
            this.showOutputAsCurve = (noiseSpectrumOn == 0);
            char showpassrefer = reader.ReadChar();
            this.showPassRefer = Convert.ToInt16(showpassrefer);
            ushort ShowEEG = reader.ReadUInt16();
            ushort ShowEI = reader.ReadUInt16();
            uint serial = reader.ReadUInt32();
            char e1x = reader.ReadChar();
            char e1y = reader.ReadChar();
            char e2x = reader.ReadChar();
            char e2y = reader.ReadChar();
            char e3x = reader.ReadChar();
            char e3y = reader.ReadChar();
            elecPos1X = Convert.ToInt16(e1x);
            elecPos1Y = Convert.ToInt16(e1y);
            elecPos2X = Convert.ToInt16(e2x);
            elecPos2Y = Convert.ToInt16(e2y);
            elecPos3X = Convert.ToInt16(e3x);
            elecPos3Y = Convert.ToInt16(e3y);

            // Six impedances are stored. The first three are reported before the results and the
            // last three after them, each with the three residual EEG values.
            int ElecImp1 = ElectrodeFactor(reader.ReadInt16());
            int ElecImp2 = ElectrodeFactor(reader.ReadInt16());
            int ElecImp3 = ElectrodeFactor(reader.ReadInt16());
            int ElecImp4 = ElectrodeFactor(reader.ReadInt16());
            int ElecImp5 = ElectrodeFactor(reader.ReadInt16());
            int ElecImp6 = ElectrodeFactor(reader.ReadInt16());
            ushort ElecCheckStatus = reader.ReadUInt16();
            ushort resultadjust = reader.ReadUInt16();
            ushort ElectrodeFallout = reader.ReadUInt16();
            short resEEG1 = reader.ReadInt16();
            short resEEG2 = reader.ReadInt16();
            short resEEG3 = reader.ReadInt16();
            short reservedProbeStatus = reader.ReadInt16();
            short reservedTest = reader.ReadInt16();
            short resulttype = reader.ReadInt16();
            // leftRight uses the same values TransducerConfigTitan sends. 0 means probes on both
            // ears, and 3, 5 or 6 mean a headset whose type comes from resulttype; 1, 2 or any
            // other value throws and ends the replay.
            switch (leftRight)
            {
                //Both
                case (char)0:
                    this.TransducerLeft = TransducerType.Probe;
                    this.TransducerRight = TransducerType.Probe;
                    break;
                //Right
                case (char)1:
                    throw new Exception("Incorrect transducer contra");
                //Left
                case (char)2:
                    throw new Exception("Incorrect transducer contra");
                //Both
                case (char)3:
                case (char)5:
                case (char)6:
                    // 8 and 16 both map to EarTone3A; an unlisted resulttype throws.
                    switch (resulttype)
                    {
                        case 2:
                            this.TransducerLeft = TransducerType.TDH39;
                            this.TransducerRight = TransducerType.TDH39;
                            break;
                        case 8:
                            this.TransducerLeft = TransducerType.EarTone3A;
                            this.TransducerRight = TransducerType.EarTone3A;
                            break;
                        case 16:
                            this.TransducerLeft = TransducerType.EarTone3A;
                            this.TransducerRight = TransducerType.EarTone3A;
                            break;
                        case 128:
                            this.TransducerLeft = TransducerType.EarCupSanibel;
                            this.TransducerRight = TransducerType.EarCupSanibel;
                            break;
                        case 256:
                            this.TransducerLeft = TransducerType.Other;
                            this.TransducerRight = TransducerType.Other;
                            break;
                        default:
                            throw new Exception("Incorrect transducer");
                    }
                    break;
                default:
                    throw new Exception("Incorrect transducer");
            }

            // Raised once per ear, left as 1 and right as 2, with the record's settings.
            if (this.onSyncStart != null)
            {
                this.onSyncStart(this.TransducerLeft, 1, (int)stimType, intensity1, intensity2, (int)this.rejectionLevel, residualNoise, timeOutSec,
                    showOutputAsCurve, true);
                this.onSyncStart(this.TransducerRight, 2, (int)stimType, intensity1, intensity2, (int)this.rejectionLevel, residualNoise, timeOutSec,
                    showOutputAsCurve, true);
            }

            //Noise flags
            ushort flag1 = reader.ReadUInt16();
            ushort flag2 = reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            ushort flag3 = reader.ReadUInt16();
            ushort flag4 = reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            // Number of time-and-level entries that follow the flags.
            ushort resultCount = reader.ReadUInt16();

            // Four of the eight flag words are checked. Any one equal to 3 marks the record as
            // noisy, which turns results that did not pass into Interupted rather than Warning.
            bool showNoise = false;
            if (flag1 == 3 || flag2 == 3 || flag3 == 3 || flag4 == 3)
                showNoise = true;

            // Cleared so only this record's entries latch passes.
            passLeftHi = -1;
            passLeftLo = -1;
            passRightHi = -1;
            passRightLo = -1;

            //Electrode status
            if (onElectrodeCheck != null)
                onElectrodeCheck(ElecImp1, ElecImp2, ElecImp3, -1, resEEG1, resEEG2, resEEG3, -1);

            //Renew Stim/Res Levels
            if (onDataReady != null)
            {
                // Entries are read only when onDataReady has a subscriber. Without one, the loop
                // is skipped and the pass flags stay -1, so no end result is raised either.
                for (int i = 0; i < resultCount; i++)
                {
                    ushort timeInSeconds = reader.ReadUInt16();
                    ushort stim1_450a = reader.ReadUInt16();
                    ushort stim2_1000a = reader.ReadUInt16();
                    reader.ReadUInt16();
                    reader.ReadUInt16();
                    ushort stim1Imp_450a = reader.ReadUInt16();
                    ushort stim2Imp_1000a = reader.ReadUInt16();
                    reader.ReadUInt16();
                    reader.ReadUInt16();
                    // Stored time is in tenths and truncated, so 1234 becomes 123. resultadjust is
                    // passed as the residual for every entry.
                    currentTime = timeInSeconds / 10;
                    if (earside == EarSide.Left)
                    {
                        if (transducerLeft == TransducerType.Probe)
                            ShowReadyData(stim1Imp_450a, stim2Imp_1000a, resultadjust, EarSide.Left);
                        else
                            ShowReadyData(stim1_450a, stim2_1000a, resultadjust, EarSide.Left);
                    }
                    else if (earside == EarSide.Right)
                    {
                        // The right ear uses the first value set only when it has no probe and a
                        // contra transducer is present; otherwise it uses the second set.
                        if (this.transducerRight != TransducerType.Probe && this.transducerContraType != TransducerType.None)
                            ShowReadyData(stim1_450a, stim2_1000a, resultadjust, EarSide.Right);
                        else
                            ShowReadyData(stim1Imp_450a, stim2Imp_1000a, resultadjust, EarSide.Right);
                    }
                    else //Both earside
                    {
                        if (transducerLeft == TransducerType.Probe && transducerRight == TransducerType.Probe)
                        {
                            //To be shure we have not done the test on both sides
                            earside = prevEarside;
                            ShowReadyData(stim1Imp_450a, stim2Imp_1000a, resultadjust, earside);
                        }
                        else
                        {
                            ShowReadyData(stim1Imp_450a, stim2Imp_1000a, resultadjust, EarSide.Right);
                            ShowReadyData(stim1_450a, stim2_1000a, resultadjust, EarSide.Left);
                        }
                    }
                }
            }
            // Same result logic as Event_ABRISTestDone, except that the noise flags choose between
            // Warning (no noise) and Interupted (noise) instead of the manual-stop flag.
            if (passRightHi != -1 || passLeftHi != -1)
            {
                ABRISTestResult testResult = new ABRISTestResult();

                runningTest = false;
                //Right
                if (earside != EarSide.Left)
                {
                    if (passRightHi == 1)
                        testResult.Hi_or_both = TestResult.OK;
                    else if (!showNoise)
                        testResult.Hi_or_both = TestResult.Warning;
                    else
                        testResult.Hi_or_both = TestResult.Interupted;

                    if (passRightLo == -1)
                        testResult.Lo = TestResult.None;
                    else if (passRightLo == 1)
                        testResult.Lo = TestResult.OK;
                    else if (!showNoise)
                        testResult.Lo = TestResult.Warning;
                    else
                        testResult.Lo = TestResult.Interupted;

                    if (onEndTest != null)
                        onEndTest(testResult, (int)(EarSide.Right));
                }
                //Left
                if (earside != EarSide.Right)
                {
                    if (passLeftHi == 1)
                        testResult.Hi_or_both = TestResult.OK;
                    else if (!showNoise)
                        testResult.Hi_or_both = TestResult.Warning;
                    else
                        testResult.Hi_or_both = TestResult.Interupted;

                    if (passLeftLo == -1)
                        testResult.Lo = TestResult.None;
                    else if (passLeftLo == 1)
                        testResult.Lo = TestResult.OK;
                    else if (!showNoise)
                        testResult.Lo = TestResult.Warning;
                    else
                        testResult.Lo = TestResult.Interupted;

                    if (onEndTest != null)
                        onEndTest(testResult, (int)(EarSide.Left));
                }
                passLeftHi = -1;
                passLeftLo = -1;
                passRightHi = -1;
                passRightLo = -1;
            }

            //Electrode status
            if (onElectrodeCheck != null)
                onElectrodeCheck(ElecImp4, ElecImp5, ElecImp6, -1, resEEG1, resEEG2, resEEG3, -1);

            MeasurementEnded(ZenveNo.GeneralHardware.Impedance.ErrorCode.Success);
        }

        /// <summary>
        /// Builds and sends SetABRISTest. In live mode it needs settingsUpdated and a connection,
        /// and when startMeasurment is false it only sends a stop control command. On success
        /// runningTest becomes true. On failure outside command-log mode the test is stopped,
        /// onEndTest gets an empty result with side 3, and an error message may follow.
        /// </summary>
        private void SendStart(IStandardCommunication comm, bool commandLogMode, bool startMeasurment)
        {
            if ((!settingsUpdated && !commandLogMode) || !Connected)
                return;

            if ((!startMeasurment && !commandLogMode))
            {
                SendControlCommand(false, -1);
                return;
            }

            lock (lockObject)
            {
                int i2 = Intensity2;
                int i1 = Intensity1;
                int i3 = 0;
                int i4 = 0;
                // For NB the intensity slots are chosen by frequency: Intensity2 is placed by
                // NBFrequency1, Intensity1 by NBFrequency2, and i2 stays 0. NBFrequency1 2000 and
                // NBFrequency2 1000 with Intensity1 40 and Intensity2 30 give i1 40, i3 30 and i4
                // 0. If both frequencies name the same slot, Intensity1 wins because it is written
                // second.
                if (stimulitype == SignalType.NB)
                {
                    i2 = 0;
                    i1 = 0;
                    i3 = 0;
                    i4 = 0;
                    if (NBFrequency1 == 1000)
                        i1 = Intensity2;
                    if (NBFrequency1 == 2000)
                        i3 = Intensity2;
                    if (NBFrequency1 == 4000)
                        i4 = Intensity2;
                    if (NBFrequency2 == 1000)
                        i1 = Intensity1;
                    if (NBFrequency2 == 2000)
                        i3 = Intensity1;
                    if (NBFrequency2 == 4000)
                        i4 = Intensity1;
                }

                // Field order is positional: rejection level in tenths (also refreshing
                // rawFactor), AGC, stimulus, transducer configuration, residual limit, the four
                // intensities written twice, a flags byte, a constant 1, timeout, curve,
                // pass-reference flag and file id. An invalid transducer combination throws out of
                // this method before anything is sent.
                ZenveNo.StandardCommunication.Parameters param = new Parameters();
                param.Write<ushort>((ushort)RejectionLevelTitan);
                param.Write<byte>((byte)UseAGCTitan);
                param.Write<byte>((byte)StimulusTypeTitan);
                param.Write<byte>((byte)TransducerConfigTitan);
                param.Write<byte>((byte)ResidualNoiseTitan);
                param.Write<byte>((byte)i2);
                param.Write<byte>((byte)i1);
                param.Write<byte>((byte)i3);
                param.Write<byte>((byte)i4);
                param.Write<byte>((byte)i2);
                param.Write<byte>((byte)i1);
                param.Write<byte>((byte)i3);
                param.Write<byte>((byte)i4);
                // 0x04 is set when weighting is used and 0x02 when the test is to start, so
                // weighting plus start gives 0x06 and start alone 0x02.
                if (!startMeasurment)
                {
                    if (useWeighting)
                        param.Write<byte>((byte)0x04);
                    else
                        param.Write<byte>((byte)0x00);
                }
                else
                {
                    if (useWeighting)
                        param.Write<byte>((byte)0x06);
                    else
                        param.Write<byte>((byte)0x02);
                }
                param.Write<byte>((byte)1);
                param.Write<ushort>((ushort)TimeOutSecTitan);
                param.Write<byte>((byte)Curve);
                param.Write<byte>((byte)showPassRefer);
                param.Write<int>(FileId);

                try
                {
                    TitanHardware.SendCommand(comm, Command.SetABRISTest, ref param);
                    runningTest = true;
                }
                catch (CommandFailedException commandEx)
                {
                    if (!commandLogMode)
                    {
                        StopMeasurement(false);
                        if (onEndTest != null)
                            onEndTest(new ABRISTestResult(), 3);

                        if (onMessage != null)
                        {
                            // Only this one error code gets the calibration-missing text; other
                            // command failures raise no message here.
                            if (commandEx.ErrorCode == 0x04030020)
                            {
                                onMessage(ABRISMessageType.Error, ZALNERO.Titan.Common.TitanHardware.Properties.Resources.String_ABRISCalibrationMissing);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (!commandLogMode)
                    {
                        StopMeasurement(false);
                        if (onEndTest != null)
                            onEndTest(new ABRISTestResult(), 3);
                        if (onMessage != null)
                            onMessage(ABRISMessageType.Error, ex.Message);
                    }
                }
            }
        }

        //Get detected transducer info
        private void SendGetABRISHWConfig(IStandardCommunication comm, bool commandLogMode)
        {
            // Asks the hardware for the detected configuration, passing 1 when testing
            // simultaneously. Outside command-log mode the reply is read from param: a skipped
            // word, pre-amp status, cable status, then probe, contra and headset types. A move
            // into Abr announces StartMeasurement, and a status other than Abr returns before
            // hasTranducerInfo is set. Any exception is swallowed and leaves the earlier values in
            // place.
            if (!comm.Connected) return;

            lock (lockObject)
            {
                ZenveNo.StandardCommunication.Parameters param = new Parameters();
                if (!testSimultaniously)
                    param.Write<ushort>((ushort)0);
                else
                    param.Write<ushort>((ushort)1);
                try
                {
                    //After this everything is done on events
                    TitanHardware.SendCommand(comm, Command.GetABRISHWConfig, ref param);

                    if (commandLogMode == false)
                    {
                        param.ReadInt16();
                        ShoulderBoxStatus obs = (ShoulderBoxStatus)param.ReadInt16();
                        if (obs == ShoulderBoxStatus.Abr && obs != shoulderboxStatus)
                        {
                            onMessage(ABRISMessageType.StartMeasurement, "");
                        }
                        shoulderboxStatus = obs;
                        cableStatus = (ShortExtensionCableStatus)param.ReadUInt16();

                        HwTransducerType probe = (HwTransducerType)param.ReadUInt16();
                        HwTransducerType contra = (HwTransducerType)param.ReadUInt16();
                        HwTransducerType headset = (HwTransducerType)param.ReadUInt16();

                        transducerProbeType = GetTransducerFromHardwareEnum(probe);
                        transducerContraType = GetTransducerFromHardwareEnum(contra);
                        transducerHeadsetType = GetTransducerFromHardwareEnum(headset);
                        if (shoulderboxStatus != ShoulderBoxStatus.Abr && onError != null)
                        {
                            onMessage(ABRISMessageType.ErrorInfo,
                                ZALNERO.Titan.Common.TitanHardware.Properties.Resources.String_ConnectPreAmp);
                            return;
                        }
                        hasTranducerInfo = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Two-word control command. With pause -1, the first word is 2 to start or 1 to stop (stop
        /// also clears runningTest) and the second is 0. Otherwise the first word is 0 and the
        /// second is 1 for pause or 2 for resume, with runningTest set. Only a timeout is caught
        /// and turned into a message; other failures propagate.
        /// </summary>
        private void SendControlCommand(bool start, int pause)
        {
            if (!Connected)
                return;

            lock (lockObject)
            {
                ZenveNo.StandardCommunication.Parameters param = new Parameters();
                if (pause == -1)
                {
                    if (start)
                        param.Write<ushort>((ushort)0x0002);
                    else
                    {
                        param.Write<ushort>((ushort)0x0001);
                        runningTest = false;
                    }
                    param.Write<ushort>((ushort)0x0000);
                }
                else
                {
                    param.Write<ushort>((ushort)0x0000);
                    runningTest = true;
                    if (pause == 1)
                        param.Write<ushort>((ushort)1);
                    else
                        param.Write<ushort>((ushort)0x0002);
                }
                try
                {
                    TitanHardware.SendCommand(
                        this.hardware.Communication, Command.SetControlMeasurement, ref param);
                }
                catch (TimeoutException)
                {
                    onMessage(ABRISMessageType.ErrorInfo, "Hardware timeout");
                }
            }
        }

        /// <summary>
        /// Switches EEG and probe monitoring. A request to switch everything off is skipped when
        /// nothing is on. The payload is the EEG flag, the rejection level in tenths (refreshing
        /// rawFactor) and the probe flag. runningMonitor is updated before sending, so it reflects
        /// the request even if the command fails.
        /// </summary>
        private void SendABRISMonitorCommand(bool eegMonitor, bool probeMonitor)
        {
            if (!Connected)
                return;

            if (!runningMonitor && !eegMonitor && !probeMonitor)
                return;

            lock (lockObject)
            {
                runningMonitor = false;
                if (eegMonitor || probeMonitor)
                    runningMonitor = true;
                ZenveNo.StandardCommunication.Parameters param = new Parameters();
                if (eegMonitor)
                    param.Write<ushort>((ushort)1);
                else
                    param.Write<ushort>((ushort)0);
                param.Write<ushort>((ushort)RejectionLevelTitan);
                if (probeMonitor)
                    param.Write<ushort>((ushort)1);
                else
                    param.Write<ushort>((ushort)0);
                try
                {
                    TitanHardware.SendCommand(
                        this.hardware.Communication, Command.SetEEGElectrodeImpPropeMonitorOnOff, ref param);
                }
                catch (CommandFailedException commmandEx)
                {
                    if (onMessage != null)
                    {
                        if (commmandEx.ErrorCode == 0x04030020)
                        {
                            onMessage(ABRISMessageType.Error, ZALNERO.Titan.Common.TitanHardware.Properties.Resources.String_ABRISCalibrationMissing);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ear code 1 is right, 2 left and 0 both. With Both and a probe on one ear, that ear's
        /// code is sent instead. Command failures are not caught here and reach the caller,
        /// including the Earside setter.
        /// </summary>
        private void SendSetEarsideCommand(EarSide side)
        {
            if (!Connected)
                return;

            lock (lockObject)
            {
                int earside = 0; //Both
                if (side == EarSide.Right)
                    earside = 1;
                else if (side == EarSide.Left)
                    earside = 2;
                else //Both ears
                {
                    if (transducerLeft == TransducerType.Probe)
                        earside = 2;
                    else if (transducerRight == TransducerType.Probe)
                        earside = 1;
                }

                ZenveNo.StandardCommunication.Parameters param = new Parameters();
                param.Write<ushort>((ushort)earside);
                TitanHardware.SendCommand(
                    this.hardware.Communication, Command.SetTestEar, ref param);
            }
        }

        /// <summary>
        /// Sends only the rejection level in tenths; building it also refreshes rawFactor.
        /// </summary>
        private void SendRejectionlevel()
        {
            if (!Connected)
                return;

            lock (lockObject)
            {
                ZenveNo.StandardCommunication.Parameters param = new Parameters();
                param.Write<ushort>((ushort)RejectionLevelTitan);
                TitanHardware.SendCommand(
                    this.hardware.Communication, Command.SetABRISRejectionLevel, ref param);
            }
        }

        /// <summary>
        /// Resets the slot parameters to neutral values; eventType and eventReady are left
        /// unchanged.
        /// </summary>
        private void ClearEventParams()
        {
            param1 = TransducerType.None;
            param2 = TransducerType.None;
            param3 = "";
            param4 = new List<TransducerChoiceEnum>();
            param5 = earside;
        }

        /// <summary>
        /// Places the three electrode positions and the current Image through ConvertImage on each
        /// read.
        /// </summary>
        public System.IO.Stream Data
        {
            get
            {
                Point[] points = new Point[3];
                points[0] = new Point(elecPos1X, elecPos1Y);
                points[1] = new Point(elecPos2X, elecPos2Y);
                points[2] = new Point(elecPos3X, elecPos3Y);
                return TitanHardware.ConvertImage(70, 90, Image, points);
            }
        }

        /// <summary>
        /// One fixed identifier per ImageType; any other value throws ArgumentException.
        /// </summary>
        public Guid FileGuid
        {
            get
            {
                switch (ImageType)
                {
                    case ImageType.Outward:
                        return new Guid("{291EB061-9F5A-4e27-B137-6828FE306FBF}");
                    case ImageType.Inward:
                        return new Guid("{8B1F0273-5F7F-4d70-9B99-EA864DE621C1}");
                    case ImageType.Unspecified:
                        return new Guid("{996DA63B-0651-43c5-B48C-25F3980130EF}");
                }
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Written as the last int of SetABRISTest.
        /// </summary>
        public int FileId { get; set; }

        /// <summary>
        /// Applied to the event thread and to the selection code so resource strings use this
        /// culture; it defaults to the constructing thread's UI culture.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get
            {
                return selectedLanguage;
            }
            set
            {
                selectedLanguage = value;
            }
        }
        /// <summary>
        /// Scales a device impedance by 10, so 45 becomes 450, but keeps ABRISNULL unchanged so it
        /// still reads as no value.
        /// </summary>
        private int ElectrodeFactor(int elec)
        {
            if (elec == ABRISMeasurement.ABRISNULL)
                return ABRISMeasurement.ABRISNULL;
            else
                return elec * 10;
        }

        #endregion Internal functions and members
    }
}
