/*
 * Simulates an ABRIS measurement device by replaying recorded scripts from two text files and
 * raising the events a real device would. NextSimulation opens a monitor script and a test script,
 * switching between a passing pair and a failing pair on each call. StartRawData runs a background
 * worker that loops over the monitor script and hands each "command:parameters" line to DoCommand.
 * After an ImpOK line, and while StartMeasurement has set runningTest, the worker also plays the
 * test script. DoCommand turns script lines into probe, electrode, raw EEG and level events, and
 * level lines update per-side pass flags through ShowReadyData and GetPass. ABRISTestDone reports
 * the results, resets the flags and moves on to the next script pair.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Globalization;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS;
using ZALNERO.Titan.Common.TitanHardware.Sync;
using ZALNERO.Titan.Common.TitanHardware.ABRIS;

namespace ZALNERO.Titan.Common.Simulated
{
    internal partial class ABRISMeasurement : IABRISMeasurement, IMetaFile
    {
        public int NBFrequency1 { get; set; }
        public int NBFrequency2 { get; set; }
        /// <summary>
        /// Sentinel for "no value" in a stimulus level: GetPass returns -1 for it, and
        /// ShowReadyData treats a second level equal to it as a single Hi-or-both result.
        /// </summary>
        private const int ABRISNULL = 32700;

        /// <summary>
        /// Runs backgroundWorker_DoWork; its loop ends only when StopRawData clears runningRawData.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker();

        private EarSide earside;
        private bool runningRawData;
        /// <summary>
        /// Set by StartRawData when the worker is still busy, so RunWorkerCompleted starts it again
        /// if raw data is still wanted.
        /// </summary>
        private bool restartRawData;
        /// <summary>
        /// True between StartMeasurement and the end of a test; it gates playback of the test
        /// script and raising of raw data events.
        /// </summary>
        private bool runningTest;
        private double rejectionlevel;
        private double attenuatorfactor = 1;
        private SignalType stimulitype = SignalType.STG6_Barn;
        private bool showOutputAsCurve = true;
        private bool showNoiseAsCurve = true;
        private int timeout = 120;
        /// <summary>
        /// Readers over the current monitor script and test script; NextSimulation closes and
        /// replaces both.
        /// </summary>
        private StreamReader sMonitorReader;
        private StreamReader sTestReader;
        /// <summary>
        /// Cleared when NextSimulation fails to open a script, after which the worker only reports
        /// that the simulation is missing.
        /// </summary>
        private bool runSimulation = true;
        /// <summary>
        /// Last fall-off flag seen in a raw EEG line; starting at -1 makes the first flag of 0 or 1
        /// count as a change.
        /// </summary>
        private int lastFallOffDetected = -1;

        /// <summary>
        /// Selects the pass pair on the next NextSimulation call and is flipped on each call, so
        /// the constructor opens the pass pair and the following call opens the fail pair.
        /// </summary>
        private bool runpass = true;

        /// <summary>
        /// Time from the latest ABRISTimeAndLevel line divided by 10, used by GetPass and the
        /// timeout check.
        /// </summary>
        private int currentTime;

        /// <summary>
        /// Per-side pass state for Hi and Lo: -1 means no result, 0 not passed yet, 1 passed.
        /// StartMeasurement and ABRISTestDone reset all four to -1; before the first
        /// StartMeasurement they hold 0, which keeps IsPassed false.
        /// </summary>
        private int passLeftHi;
        private int passLeftLo;
        private int passRightHi;
        private int passRightLo;

        /// <summary>
        /// Set by StopMeasurement so that ABRISTestDone reports a result that did not pass as
        /// Interupted instead of Warning.
        /// </summary>
        private bool manualStop;
        /// <summary>
        /// Scale for raw samples and the residual noise vector, kept at 40 / RejectionLevel.
        /// </summary>
        private double rawFactor = 1;

        private bool trace;
        private bool threadActive;
        /// <summary>
        /// Set through Pause; while it is true the worker waits in 100 ms steps before reading the
        /// next test script line.
        /// </summary>
        private bool pause;

        /// <summary>
        /// Upper bound for ResidualFail: a residual from 1 up to this value ends the test.
        /// </summary>
        private int residualNoise = 10;

        /// <summary>
        /// Wires the worker handlers and opens the first script pair; a missing file is not thrown
        /// here but clears runSimulation.
        /// </summary>
        public ABRISMeasurement(SimulatedHardware hardware)
        {
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.WorkerSupportsCancellation = true;
            NextSimulation();

        }

        private void Trace(string txt)
        {
            if (trace)
            {
            }
        }


        #region IMetaFile Members

        public Stream Data
        {
            get
            {
                // Three zero points passed to ConvertImage together with the current Image.
                Point[] data = new Point[3]
                {
                    new Point(0, 0),
                    new Point(0, 0),
                    new Point(0, 0),
                };
                return TitanHardware.TitanHardware.ConvertImage(70, 90, Image, data);
            }
        }

        public Guid FileGuid
        {
            get
            {
                // Each image type maps to a fixed file GUID; any other value throws
                // ArgumentException.
                switch (ImageType)
                {
                    case ImageType.Curve: return new Guid("{7A69FF23-1100-4247-94C3-923092DCD1EF}");
                    case ImageType.Bar: return new Guid("{906C8BF7-03C9-4062-9637-B269431A4262}");
                    case ImageType.Alpha: return new Guid("{51CFABBC-A8C7-4135-B8D0-5294B13C90C3}");
                    default: throw new System.ArgumentException();

                }

            }
        }

        public int FileId { get; set; }

        public int MeasurementId
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IHardwareModule Members

        public Type GetInterfaceType
        {
            get { return typeof(IABRISMeasurement); }
        }

        /// <summary>
        /// Every feature name reports as supported.
        /// </summary>
        public bool GetFeatureSupported(string name)
        {
            return true;
        }

        #endregion

        #region IMeasurement Members

        /// <summary>
        /// Reflects whether backgroundWorker_DoWork is executing, not whether a test is running;
        /// IsRunning reports the test.
        /// </summary>
        public bool Running
        {
            get { return threadActive; }
        }

        /// <summary>
        /// Stopping through IMeasurement only ends the raw data loop; a running test is not ended
        /// here.
        /// </summary>
        void IMeasurement.Stop()
        {
            StopRawData();
        }

        public event EndMeasurementDelegate EndMeasurement;

        #endregion

        #region IABRISMeasurement Members

        public event OnMessageDelegate onMessage;

        public event OnDataReadyDelegate onDataReady;

        public event OnRawDataDelegate onRawData;

        public event OnEndTestDelegate onEndTest;

        public event OnElectrodeCheckDelegate onElectrodeCheck;

        public event OnProbeCheckDelegate onProbeCheck;

        public event OnTransducerChangeEventDelegate onTransducerChangeEvent;

        public event OnTransducerChangeSetDelegate onTransducerChangeSet;

        public event OnErrorDelegate onError;

        #region Test settings

        public SignalType Stimulitype
        {
            get { return stimulitype; }
            set { stimulitype = value; }
        }

        public int Intensity1 { get; set; }
        public int Intensity2 { get; set; }

        /// <summary>
        /// Besides storing the level, recomputes rawFactor by floating-point division: 20 gives 2.0
        /// and 0 gives positive infinity. A change during playback rescales the raw frames that
        /// follow.
        /// </summary>
        public double RejectionLevel
        {
            get { return rejectionlevel; }
            set
            {
                rejectionlevel = value;
                attenuatorfactor = value;
                rawFactor = 40.0 / rejectionlevel;
            }
        }

        public bool TestSimultaniously { get; set; }
        public bool AutoStart { get; set; }

        public int TimeOutSec
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public bool ShowOutputAsCurve
        {
            get { return showOutputAsCurve; }
            set { showOutputAsCurve = value; }
        }

        public bool ShowNoiseAsCurve
        {
            get { return showNoiseAsCurve; }
            set { showNoiseAsCurve = value; }
        }

        #endregion

        #region Device settings

        public int ResidualNoiseLimit { get; set; }

        /// <summary>
        /// Cast to and from EarSide; DoCommand and ABRISTestDone treat any value other than Left or
        /// Right as both ears.
        /// </summary>
        public int Earside
        {
            get { return (int)earside; }
            set { earside = (EarSide)value; }
        }

        public bool UseAGC { get; set; }

        public bool AllowRejectionLevelChange { get; set; }

        public bool UseWeighting { get; set; }

        private string filepath = "";

        private TransducerType transducerLeft = TransducerType.None;
        private TransducerType transducerRight = TransducerType.None;

        public TransducerType TransducerRight
        {
            get { return transducerRight; }
            set { transducerRight = value; }
        }

        public TransducerType TransducerLeft
        {
            get { return transducerLeft; }
            set { transducerLeft = value; }
        }

        #endregion

        public Image Image { get; set; }

        public ImageType ImageType { get; set; }

        public int RawDataSize
        {
            get { return 512; }
        }

        /// <summary>
        /// Mirrors Running: closing is allowed only once the worker loop has finished.
        /// </summary>
        public bool ReadyToClose
        {
            get
            {
                if (threadActive) return false;
                return true;
            }
        }

        public bool TestIsDone
        {
            get { return true; }
        }

        public bool ReadTransducers(bool forceChoise)
        {
            return true;
        }

        /// <summary>
        /// Only starts raw data; StartMeasurement must also be called for the test script to play
        /// and for raw data events to be raised.
        /// </summary>
        public void Start()
        {
            StartRawData();
        }

        public void StartRawData()
        {
            // Running is reported before the worker starts, and only when a handler is attached.
            if (onMessage != null)
            {
                onMessage(ABRISMessageType.Running, "");
            }
            runningRawData = true;
            // A worker still busy after StopRawData either goes on with its loop or, if it has
            // left it, is started again when it completes.
            if (backgroundWorker.IsBusy) restartRawData = true;
            else backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Restarts the worker only when a start request came in while it was busy and no
        /// StopRawData has come since; the flag is cleared either way so that a later completion
        /// does not restart it.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (restartRawData && runningRawData) backgroundWorker.RunWorkerAsync();
            restartRawData = false;
        }

        /// <summary>
        /// Plays the scripts until runningRawData is cleared. Every script line must hold a colon:
        /// the text before it is the command and the text after it the parameters.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // threadActive backs Running and ReadyToClose and is set on this worker thread.
            threadActive = true;
            // When NextSimulation could not open the scripts, waits one second, reports the
            // missing simulation and returns.
            if (!runSimulation)
            {
                Thread.Sleep(1000);
                onMessage(ABRISMessageType.Unknown, "Simulation missing");
                threadActive = false;
                return;
            }

            string line;
            string cmd, param, data;
            int index = -1;

            while (runningRawData)
            {
                // The monitor script repeats: at its end the stream is moved back to the start.
                if (sMonitorReader.EndOfStream) sMonitorReader.BaseStream.Position = 0;
                line = sMonitorReader.ReadLine();
                if (line.Length >= 1)
                {
                    index = line.IndexOf(':');
                    cmd = line.Substring(0, index);
                    param = line.Substring(index + 1);
                    data = "";

                    DoCommand(cmd, param, data);

                    // An ImpOK line is where a test can begin: if a test is running, the test
                    // script plays here before the monitor script continues.
                    if (cmd == "ImpOK")
                    {
                        // Leaves when the test script is at its end, when the test ends or when
                        // raw data is stopped, and then the monitor loop resumes.
                        while (runningRawData && runningTest && !sTestReader.EndOfStream)
                        {

                            if (pause)
                            {
                                Thread.Sleep(100);
                                continue;
                            }

                            line = sTestReader.ReadLine();
                            if (line.Length >= 1)
                            {
                                index = line.IndexOf(':');
                                cmd = line.Substring(0, index);
                                param = line.Substring(index + 1);
                                data = "";
                                // A raw EEG line is followed by a line with its sample values,
                                // which is read here and passed as data.
                                if (cmd == "ABRISRawEEG")
                                {
                                    data = sTestReader.ReadLine();
                                }
                                DoCommand(cmd, param, data);
                            }
                        }
                    }
                }
            }
            threadActive = false;
        }

        /// <summary>
        /// Opens the next pair of scripts from FilePath, switching between the pass pair and the
        /// fail pair on each call. Both old readers are closed first. If either file cannot be
        /// opened, the exception is traced and runSimulation is cleared.
        /// </summary>
        private void NextSimulation()
        {
            string monitorFilename = FilePath + "ImpProbe1.dem";
            string testFilename = FilePath + "MeasurementFail.dem";

            if (runpass)
            {
                monitorFilename = FilePath + "ImpProbe2.dem";
                testFilename = FilePath + "MeasurementPass.dem";

            }
            runpass = !runpass;

            try
            {
                if (sMonitorReader != null)
                {
                    sMonitorReader.Close();
                    sTestReader.Close();
                    sMonitorReader = null;
                    sTestReader = null;
                }

                sMonitorReader = new StreamReader(monitorFilename);
                sTestReader = new StreamReader(testFilename);
            }
            catch (Exception exep)
            {
                Trace("ABRISMeasurement:NextSimulation " + exep.Message);
                runSimulation = false;
            }
        }

        /// <summary>
        /// Turns one script command into device events. Any exception from parsing or from a
        /// handler is caught and traced, so a bad line is skipped and playback goes on.
        /// </summary>
        private void DoCommand(string type, string commands, string data)
        {
            try
            {
                Trace(type);
                // Probe status is reported only when a handler is attached and one side uses a
                // probe transducer.
                if (type == "ProbeStatus" && onProbeCheck != null)
                {
                    if (transducerLeft != TransducerType.Probe && transducerRight != TransducerType.Probe) return;

                    onMessage(ABRISMessageType.ElectrodeCheck, "Probe check...");
                    ABRISProbeStatus status = ABRISProbeStatus.OK;

                    // Each listed code maps to a status, and the result for code 8 depends on the
                    // ear side; a code not listed, such as 3, leaves the status OK.
                    int probeStatusCode = Convert.ToInt16(commands);

                    switch (probeStatusCode)
                    {
                        case 0: status = ABRISProbeStatus.NotConnectedHeadset | ABRISProbeStatus.NotConnectedProbe; break;
                        case 1: status = ABRISProbeStatus.NotConnectedProbe; break;
                        case 2: status = ABRISProbeStatus.NotConnectedContraProbe | ABRISProbeStatus.NotConnectedHeadset; break;
                        case 4: status = ABRISProbeStatus.NotConnectedContraProbe | ABRISProbeStatus.NotConnectedHeadset; break;
                        case 8:
                            if (earside == EarSide.Left) status = ABRISProbeStatus.NotConnectedContraProbe;
                            else if (earside == EarSide.Right) status = ABRISProbeStatus.NotConnectedHeadset;
                            else status = ABRISProbeStatus.NotConnectedHeadset;
                            break;
                        case 16: status = ABRISProbeStatus.UnexpectedProbeLeft; break;
                        case 32: status = ABRISProbeStatus.UnexpectedProbeRight; break;
                        case 64: status = ABRISProbeStatus.OK; break; // burn-in probe
                        case 128: status = ABRISProbeStatus.OK; break; // probe check probe
                    }
                    onProbeCheck(status, "");
                    // Holds playback for about one second in 100 ms steps and ends early once
                    // StopRawData clears runningRawData.
                    for (int i=0; runningRawData && i < 10; i++)
                    {
                        Thread.Sleep(100);
                    }
                }
                else if (type == "ImpOK" && onElectrodeCheck != null)
                {
                    onMessage(ABRISMessageType.Idle, "");
                    // Values are read by position: the first three go to the second group of
                    // electrode arguments and the next three to the first group, with -1 in the
                    // fourth slot of each group.
                    String[] com = Parameters(commands);
                    onElectrodeCheck(Convert.ToInt16(com[3]), Convert.ToInt16(com[4]), Convert.ToInt16(com[5]), -1, Convert.ToInt16(com[0]), Convert.ToInt16(com[1]), Convert.ToInt16(com[2]), -1);
                    for (int i = 0; runningRawData && i < 10; i++)
                    {
                        
                        Thread.Sleep(100);
                        
                    }
                }
                else if (type == "SetTransducer" && onTransducerChangeSet != null)
                {
                    return;

                }
                else if (type == "ProtocolSettings")
                {
                    return;

                }
                else if (type == "ABRISStart" && onTransducerChangeEvent != null)
                {
                    return;
                }
                else if (type == "ABRISRawEEG" && onRawData != null)
                {
                    String[] com = Parameters(commands);
                    // Positions 0 to 7 hold the sample count, rate, four noise flags, residual and
                    // fall-off flag. Each must fit Convert.ToInt16, or the line is skipped by the
                    // catch.
                    int SAMPLES_PR_SECOND = Convert.ToInt16(com[0]);
                    int sampleRate = Convert.ToInt16(com[1]);
                    int noiseFrameIsShort = Convert.ToInt16(com[2]);
                    int noiseMyogenic = Convert.ToInt16(com[3]);
                    int noiseMovements = Convert.ToInt16(com[4]);
                    int noiseElectric = Convert.ToInt16(com[5]);
                    int noiseResidual = Convert.ToInt16(com[6]);
                    int fallOffDetected = Convert.ToInt16(com[7]);

                    bool fallInDetected = false;
                    bool fallOffDetectedNow = false;
                    // Only a change of the flag raises an event. A flag of 1 sends impedances of
                    // 10000 with the message Electrode fall off. A flag of 0 sends zeros, with
                    // ones in the second group. Repeated equal flags raise nothing.
                    if (fallOffDetected != lastFallOffDetected)
                    {
                        // New event
                        if (fallOffDetected == 1) fallInDetected = true;
                        if (fallOffDetected == 0) fallOffDetectedNow = true;
                        lastFallOffDetected = fallOffDetected;
                    }

                    if (onElectrodeCheck != null)
                    {
                        if (fallOffDetectedNow)
                        {
                            onElectrodeCheck(0, 0, 0, -1, 1, 1, 1, -1);
                            onMessage(ABRISMessageType.TimeExceeded, "");
                            Trace("fallInDetected");
                        }
                    }

                    if (onElectrodeCheck != null)
                    {
                        if (fallInDetected)
                        {
                            onElectrodeCheck(10000, 10000, 10000, -1, 0, 0, 0, 0);
                            onMessage(ABRISMessageType.TimeExceeded, "Electrode fall off");
                            Trace("fallOffDetected");
                        }

                    }

                    // Only one noise state is reported, chosen by priority: movements, then short
                    // frame, then electric, then myogenic.
                    NoiseState noiseType = NoiseState.Ok;
                    if (noiseMovements == 1) noiseType = NoiseState.Movements;
                    else if (noiseFrameIsShort == 1) noiseType = NoiseState.Noise;
                    else if (noiseElectric == 1) noiseType = NoiseState.Electric;
                    else if (noiseMyogenic == 1) noiseType = NoiseState.MyogenicNoise;

                    // Half of the com[0] count is used: for 1000 the frame has 500 samples, each
                    // scaled by rawFactor.
                    double[] d = new double[SAMPLES_PR_SECOND / 2];

                    int[] param = Parameters(data, SAMPLES_PR_SECOND / 2);
                    int index = 0;
                    for (int i = 0; i < SAMPLES_PR_SECOND / 2; i++)
                    {
                        d[index] = rawFactor * param[index];
                        index++;
                    }
                    // For a residual of 20 and a rawFactor of 1, 20 / 3.4 is 5.88, which truncates
                    // to 5.
                    int bestFrequencyVector = (int)(noiseResidual * rawFactor / 3.4);
                    // The two sleeps add up to 360 ms per frame and set the playback pace of the
                    // test script.
                    Thread.Sleep(160);

                    Thread.Sleep(200);
                    // The frame is dropped if the test ended while it was being prepared.
                    if (runningTest && onRawData != null) onRawData((int)earside, d, bestFrequencyVector, noiseType);
                }
                else if (type == "ABRISTimeAndLevel")
                {
                    // Time is param[0] and the residual is param[5]. For a single-level stimulus
                    // the levels are param[2] and param[4], each with ABRISNULL as its second
                    // level. For STG6_Kvinna and NB each side has two levels: param[1] and
                    // param[2], or param[3] and param[4].
                    String[] param = Parameters(commands);
                    int time = Convert.ToInt16(param[0]);

                    int stim1HI = Convert.ToInt16(param[2]);
                    int stim1LO = ABRISNULL;

                    if (stimulitype == SignalType.STG6_Kvinna || stimulitype == SignalType.NB)
                    {
                        // Both
                        stim1HI = Convert.ToInt16(param[1]);
                        stim1LO = Convert.ToInt16(param[2]);
                    }

                    int stim2HI = Convert.ToInt16(param[4]);
                    int stim2LO = ABRISNULL;

                    if (stimulitype == SignalType.STG6_Kvinna || stimulitype == SignalType.NB)
                    {
                        // Both
                        stim2HI = Convert.ToInt16(param[3]);
                        stim2LO = Convert.ToInt16(param[4]);
                    }
                    int residual = Convert.ToInt16(param[5]);

                    // Integer division: a time of 135 becomes 13, the first value at which GetPass
                    // can pass.
                    currentTime = time / 10;

                    // Left uses the second pair of levels when it has a probe transducer and the
                    // first pair otherwise; Right uses the second pair; any other side reports
                    // both.
                    if (earside == EarSide.Left)
                    {
                        if (transducerLeft == TransducerType.Probe)
                        {
                            ShowReadyData(stim2HI, stim2LO, residual, EarSide.Left);
                        }
                        else
                        {
                            ShowReadyData(stim1HI, stim1LO, residual, EarSide.Left);
                        }
                    }
                    else if (earside == EarSide.Right)
                    {
                        ShowReadyData(stim2HI, stim2LO, residual, EarSide.Right);
                    }
                    else
                    {
                        ShowReadyData(stim2HI, stim2LO, residual, EarSide.Right);
                        ShowReadyData(stim1HI, stim1LO, residual, EarSide.Left);
                    }

                    // The test ends once time has started and the residual falls within
                    // ResidualFail's range, once time exceeds TimeOutSec (120 by default), or once
                    // IsPassed holds. When the test was running, StopMeasurement already calls
                    // ABRISTestDone, so the next call finds the flags at -1 and only opens the
                    // next script pair.
                    if ((currentTime > 0 && ResidualFail(residual)) || currentTime > TimeOutSec || IsPassed())
                    {
                        StopMeasurement(false);
                        ABRISTestDone();
                    }
                }
                else if (type == "ABRISTestDone")
                {
                    ABRISTestDone();
                }
            }
            catch (Exception exep)
            {
                Trace("DoCommand Exception : " + exep.Message);
            }
        }

        /// <summary>
        /// Reports only when a Hi flag holds a result, so a repeat call after the reset reports
        /// nothing. Right is reported unless the side is Left, and Left unless it is Right, so any
        /// other side reports both. For Hi, 1 gives OK, otherwise Interupted after a manual stop,
        /// else Warning. Lo follows the same rule, except that -1 gives None. The next script pair
        /// is opened on every call.
        /// </summary>
        private void ABRISTestDone()
        {
            if (passRightHi != -1 || passLeftHi != -1)
            {
                // One result object is filled and raised for each reported side in turn.
                ABRISTestResult result = new ABRISTestResult();
                runningTest = false;
                if (earside != EarSide.Left)
                {
                    if (passRightHi == 1) result.Hi_or_both = TestResult.OK;
                    else if (manualStop) result.Hi_or_both = TestResult.Interupted;
                    else result.Hi_or_both = TestResult.Warning;

                    if (passRightLo == -1) result.Lo = TestResult.None;
                    else if (passRightLo == 1) result.Lo = TestResult.OK;
                    else if (manualStop) result.Lo = TestResult.Interupted;
                    else result.Lo = TestResult.Warning;

                    if (onEndTest != null) onEndTest(result, (int)EarSide.Right);
                }
                if (earside != EarSide.Right)
                {
                    if (passLeftHi == 1) result.Hi_or_both = TestResult.OK;
                    else if (manualStop) result.Hi_or_both = TestResult.Interupted;
                    else result.Hi_or_both = TestResult.Warning;

                    if (passLeftLo == -1) result.Lo = TestResult.None;
                    else if (passLeftLo == 1) result.Lo = TestResult.OK;
                    else if (manualStop) result.Lo = TestResult.Interupted;
                    else result.Lo = TestResult.Warning;

                    if (onEndTest != null) onEndTest(result, (int)EarSide.Left);
                }
                Trace("Event_ABRISTestDone");
                passLeftHi = -1;
                passLeftLo = -1;
                passRightHi = -1;
                passRightLo = -1;
            }
            NextSimulation();
        }

        /// <summary>
        /// True only for a residual from 1 up to residualNoise: with the limit at 10, a residual of
        /// 7 ends the test, while 0 and 15 do not.
        /// </summary>
        private bool ResidualFail(int res)
        {
            if ((res > 0) && (this.residualNoise > 0) && (res <= this.residualNoise))
                return true;
            return false;
        }

        /// <summary>
        /// Sends the current levels for one side and updates its pass flags. When a second level is
        /// present, the first argument is judged as Lo and raised with isLow true, and the second
        /// as Hi. When the second is ABRISNULL, the first is the Hi-or-both result and Lo is None.
        /// Without an onDataReady handler nothing is sent and no flag changes.
        /// </summary>
        private void ShowReadyData(int stim1, int stim2, int resNoise, EarSide side)
        {
            Trace("ABRISMeasurement:ShowReadyData " + stim1 + " " + stim2);
            if (onDataReady == null)
            {
                return;
            }

            ReadyData readyData = new ReadyData();
            // The local pass values are computed with no earlier pass, so they reflect only this
            // update, while realHi and realLo hold the state stored by earlier updates.
            int passHi = -1;
            int passLo = -1;
            bool updateHi = true;
            bool updateLo = true;
            int realHi = -1;
            int realLo = -1;

            if (side == EarSide.Left) { realHi = passLeftHi; realLo = passLeftLo; }
            if (side == EarSide.Right) { realHi = passRightHi; realLo = passRightLo; }

            readyData.side = (int)side;
            readyData.results.Hi_or_both = TestResult.Unknown;

            if (stim2 != ABRISNULL)
            {
                readyData.results.Lo = TestResult.Unknown;

                passLo = GetPass(stim1, currentTime, passLo);
                passHi = GetPass(stim2, currentTime, passHi);
            }
            else
            {
                readyData.results.Lo = TestResult.None;
                passHi = GetPass(stim1, currentTime, passHi);
            }
            // A level that passes now and was already stored as passed is not sent again; any
            // other combination is sent.
            if (passHi == 1 && realHi == 1) updateHi = false;  // No need to send new data
            if (passLo == 1 && realLo == 1) updateLo = false;  // No need to send new data

            if (passHi == 1) readyData.results.Hi_or_both = TestResult.OK;
            if (passLo == 1) readyData.results.Lo = TestResult.OK;

            readyData.residual = resNoise; // Residual
            readyData.globalTestTime = currentTime;
            readyData.time = currentTime;
            // The same readyData variable is changed and raised a second time for the other level.
            if (stim2 != ABRISNULL)
            {
                readyData.value = stim1;  // Hi
                readyData.isLow = true;
                if (updateLo) onDataReady(readyData);

                readyData.value = stim2;  // Lo
                readyData.isLow = false;
                if (updateHi) onDataReady(readyData);
            }
            else
            {
                readyData.value = stim1;   // Hi, both
                readyData.isLow = false;
                if (updateHi) onDataReady(readyData);
            }
            // The stored flags use their own value as the earlier pass, so once a side passes it
            // stays passed until the flags are reset.
            if (side == EarSide.Left)
            {
                if (stim2 != ABRISNULL)
                {
                    passLeftHi = GetPass(stim2, currentTime, passLeftHi);
                    passLeftLo = GetPass(stim1, currentTime, passLeftLo);
                }
                else passLeftHi = GetPass(stim1, currentTime, passLeftHi);
            }
            if (side == EarSide.Right)
            {
                if (stim2 != ABRISNULL)
                {
                    passRightHi = GetPass(stim2, currentTime, passRightHi);
                    passRightLo = GetPass(stim1, currentTime, passRightLo);
                }
                else passRightHi = GetPass(stim1, currentTime, passRightHi);
            }
        }

        /// <summary>
        /// Returns -1 for ABRISNULL and 1 when the level is at least 100 at time 13 or later or
        /// prevPass is already 1, otherwise 0. So 120 at time 14 gives 1, 120 at time 10 gives 0,
        /// and 50 after a pass gives 1.
        /// </summary>
        private int GetPass(double value, int time, int prevPass)
        {
            if (value == ABRISNULL) return -1;
            if ((value >= 100.0 && (time >= 13) || prevPass == 1)) return 1;
            return 0;
        }


        /// <summary>
        /// True when no flag is 0, so each flag is either passed or holds no result; a side that is
        /// not tested keeps -1 and does not block the pass.
        /// </summary>
        private bool IsPassed()
        {
            if (passLeftHi != 0 && passLeftLo != 0 && passRightHi != 0 && passRightLo != 0) return true;
            return false;
        }




        /// <summary>
        /// Built once from the common application data folder and a fixed subfolder, ending in a
        /// separator so that script file names can be appended.
        /// </summary>
        private string FilePath
        {
            get
            {
                if (filepath.Length == 0)
                {
                    filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex\\");
                    filepath += "Titan Suite\\ABRIS\\";
                }
                return filepath;
            }
        }

        /// <summary>
        /// Reads up to size integers from comma-separated text, storing a value only when a comma
        /// follows it. Positions without a value stay 0, and more values than size throw, which
        /// DoCommand catches.
        /// </summary>
        private int[] Parameters(string com, int size)
        {
            string valueText = "";
            int[] param = new int[size];
            int index = 0;
            for (int i = 0; i < com.Length; i++)
            {
                string s = com.Substring(i, 1);
                if (s == ",")
                {
                    param[index] = Convert.ToInt32(valueText);
                    index++;
                    valueText = "";
                }
                else valueText += s;
            }
            return param;
        }


        /// <summary>
        /// Only clears the flag: the worker leaves after its current command, and the waits inside
        /// DoCommand end early on this flag.
        /// </summary>
        public void StopRawData()
        {
            runningRawData = false;
        }

        public void DoneUpdatingSettings()
        {
        }


        public short Hardwareversion(string module)
        {
            return 0;
        }


        /// <summary>
        /// Resets the pass flags and starts a test; the test script begins at the next ImpOK line
        /// of the monitor script.
        /// </summary>
        public void StartMeasurement()
        {
            passLeftHi = -1;
            passLeftLo = -1;
            passRightHi = -1;
            passRightLo = -1;
            runningTest = true;
            manualStop = false;
        }

        /// <summary>
        /// Does nothing when no test is running; otherwise records whether the stop was manual and
        /// reports the results through ABRISTestDone.
        /// </summary>
        public void StopMeasurement(bool isManualStop)
        {
            if (!runningTest)
                return;
            manualStop = isManualStop;
            runningTest = false;
            ABRISTestDone();
        }

        public bool Pause
        {
            set { pause = value; }
        }

        public void SetProtocolSettings(int curve, int elec1, int elec2, int elec3, int elec4, int elec5, int elec6, Image img, int showpass)
        {
            throw new NotSupportedException();
        }

        public void GetElectrodeSettings(ref int elec1, ref int elec2, ref int elec3, ref int elec4, ref int elec5, ref int elec6)
        {
            throw new NotSupportedException();
        }

        #endregion

        public void SetTransducers(TransducerType left, TransducerType right)
        {
        }

        public void GetTransducers(ref TransducerType probe, ref TransducerType headset, ref TransducerType contra)
        {
        }

        public void ConnectionLost()
        {
            throw new NotSupportedException();
        }

        public event OnSyncStart onSyncStart;


        public void UpdateTransducerEvent()
        {
        }


        public void UpdateRejectionLevel()
        {
        }

        /// <summary>
        /// Reports the test, whereas Running reports the worker.
        /// </summary>
        public bool IsRunning
        {
            get { return runningTest; }
        }

   
        protected void DoMeasurement()
        {
        }

        /// <summary>
        /// Starts as the UI culture of the thread that creates the object.
        /// </summary>
        CultureInfo selectedLanguage = Thread.CurrentThread.CurrentUICulture;

        public CultureInfo CultureInfo
        {
            set
            {
                selectedLanguage = value;
            }
            get
            {
                return selectedLanguage;
            }
        }
    }
}
