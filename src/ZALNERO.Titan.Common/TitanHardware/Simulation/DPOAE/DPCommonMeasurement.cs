/*
 * Simulates a DPOAE measurement by replaying recorded spectra from a text file in place of data
 * from a device. The constructor loads every file row into rawData. Start keeps the communication
 * link and launches a background worker. The worker walks the execution points, clones the next
 * recorded row for the current point and passes it to MakeDPDataEvent. That method writes the
 * primary-tone levels, shapes a simulated DP and its noise floor through GetDP and GetNoise,
 * decides whether the point is found, and raises UpdateTime and DataReady. Per-point progress
 * lives in parallel lists indexed by point position and rebuilt on every run, while Stop, pause
 * and next-point requests reach the worker through shared fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Oae;
using MathNet.Numerics;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.DPOAE
{
    internal class DpCommonMeasurement : MeasurementBase
    {
        /// <summary>
        /// Spacing of the 2048-entry frequency axis: entry i is i times this value, so entry 10 is
        /// about 53.83.
        /// </summary>
        private const double binWidth = 5.3832998275756836D;
        /// <summary>
        /// Seconds a point is measured on each visit when RunInLoops is set, before the worker
        /// moves to the next point.
        /// </summary>
        private const double SWEEP_TEST_TIME = 2.6;
        /// <summary>
        /// Seconds a point must have been measured before a signal-to-noise value above its
        /// threshold counts; compared with timeList, which the worker updates after each frame.
        /// </summary>
        private const double MIN_TEST_TIME = 2.0;
        /// <summary>
        /// Milliseconds the worker sleeps after a found point, or after a loop visit ends.
        /// </summary>
        private const int SWEEP_PAUSE_TIME = 800;

        #region Fields

        private readonly BackgroundWorker backgroundWorker;
        /// <summary>
        /// Shared x axis passed with every DataReady event.
        /// </summary>
        private readonly double[] frequencyArray = new double[2048];
        private IStandardCommunication standardCommunication;
        /// <summary>
        /// Start of the run; pausing pushes it forward, so paused time is left out of
        /// totalTestTime.
        /// </summary>
        private DateTime teststart = DateTime.Now;
        private readonly Random rand = new Random();
        /// <summary>
        /// One 2048-bin spectrum per file row, read once and cloned for each frame, so the stored
        /// rows are never written to.
        /// </summary>
        private readonly List<double[]> rawData = new List<double[]>();
        /// <summary>
        /// Next row to replay for each point; points step through the rows independently.
        /// </summary>
        private readonly List<int> rawdataindex = new List<int>();
        private int rejectionLevel;
        private bool rejectionLevelOff;
        /// <summary>
        /// Last DP level for each point; -100 marks a point that has no frame yet.
        /// </summary>
        private readonly List<int> dpList = new List<int>();
        /// <summary>
        /// Frames produced for each point, incremented at the start of MakeDPDataEvent and reported
        /// as the accept count.
        /// </summary>
        private readonly List<int> sweepcounter = new List<int>();
        private readonly List<TestPointResult> resultList = new List<TestPointResult>();
        /// <summary>
        /// Time spent on each point during its current visit.
        /// </summary>
        private readonly List<TimeSpan> timeList = new List<TimeSpan>();
        private bool simulationPass;
        private bool paused;
        private bool gotoNextMeasurepoint;
        /// <summary>
        /// Whole seconds since teststart, refreshed on each frame and compared with MaxTestTime.
        /// </summary>
        private int totalTestTime;
        /// <summary>
        /// Last status sent through InvokeEndMeasurement; the worker raises its own end event only
        /// while this is still EndedOk.
        /// </summary>
        private TestStatusType currentStatus;

        #endregion Fields

        #region Properties

        /// <summary>
        /// When true, MakeDPDataEvent builds its own DP and can mark points found; when false it
        /// never sets DpFound, and after MIN_TEST_TIME a DP above the threshold is pushed under the
        /// noise.
        /// </summary>
        public bool SimulationPass
        {
            get => simulationPass;
            set => simulationPass = value;
        }

        public bool AutoStart { get; set; }
        public bool EnablePassRefer { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// StreamReader throws here if the simulation file is missing, so the object cannot be
        /// built without it.
        /// </summary>
        public DpCommonMeasurement(IHardware hardware) : base(hardware)
        {
            backgroundWorker = new BackgroundWorker();
            ExecutionPoints = new List<ExecutionPoint>();
            SaveRawDataToFile = false;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            for (int i = 0; i < 2048; i++)
            {
                frequencyArray[i] = i * binWidth;
            }

            //read file
            rawData.Clear();
            var reader = new StreamReader(RawDataFileName);

            //Parse each line
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                var data = new double[2048];
                var sample = "";
                var index = 0;
                foreach (var ch in line.ToCharArray())
                {
                    //comma seperated, row ends with ,
                    if (ch == ',')
                    {
                        // Each field is closed by a comma, so text after the last comma is dropped
                        // and unfilled bins stay 0; the Int16 value is scaled by 0.1, so "-235,"
                        // stores -23.5.
                        data[index++] = 0.100 * Convert.ToInt16(sample);
                        sample = "";
                    }
                    else
                    {
                        sample += ch;
                    }
                }
                rawData.Add(data);
            }
        }

        #endregion Constructors

        #region Delegates 1.07

        public void InvokeNoiseLevel(int level, int currentL1, int currentL2)
        {
            // The handler is copied to a local before the null check, so an unsubscribe on another
            // thread cannot leave a null delegate at the call; the other Invoke methods do the
            // same.
            var Del = NoiseLevelChanged;
            if (Del != null) Del(level, currentL1, currentL2);
        }

        #endregion Delegates 1.07

        #region Events

        public event BeginLevelAdjustmentDelegate BeginLevelAdjustment;
        public event BeginMeasurementDelegate BeginMeasurement;
        public event DataReadyDelegate DataReady;
        public event EndLevelAdjustmentDelegate EndLevelAdjustment;
        public event EndMeasurementDelegate EndMeasurement;
        public event LevelExceededDelegate LevelExceeded;
        public event ProbeStatusChangedDelegate ProbeStatusChanged;
        public event UpdateTimeDelegate UpdateTime;
        public event NoiseLevelDelegate NoiseLevelChanged;

        public void InvokeBeginCalibration()
        {
            var Del = BeginLevelAdjustment;
            if (Del != null) Del.Invoke();
        }

        public void InvokeBeginMeasurement()
        {
            var Del = BeginMeasurement;
            // The handler always receives 0 from this simulation.
            if (Del != null) Del.Invoke(0);
        }

        public void InvokeDataReady(double[] x, double[] y, double avgNoise, double dpFrequency, double dpLevel,
        double level1, double level2, double f1, double f2,
        bool dpFound, bool resNoise, bool stableSignal, bool timeElapsed,
        int snRelation, String frequencyGuid, int rejectCount,
        int acceptCount, bool calibrating, double presentNoise, bool rejected,
            double simpleViewProgressIndicator, DPCriteria failedCriteria, int pressure, double reliability)
        {
            var Del = DataReady;
            if (Del != null)
            {
                Del(
                    x,
                    y,
                    avgNoise,
                    dpFrequency,
                    dpLevel,
                    level1,
                    level2,
                    f1,
                    f2,
                    dpFound,
                    resNoise,
                    stableSignal,
                    timeElapsed,
                    snRelation,
                    frequencyGuid,
                    rejectCount,
                    acceptCount,
                    calibrating,
                    presentNoise,
                    rejected,
                    simpleViewProgressIndicator,
                    failedCriteria,
                    pressure,
                    reliability);
            }
        }

        public void InvokeEndCalibration(bool succeeded)
        {
            var Del = EndLevelAdjustment;
            if (Del != null) Del.Invoke(succeeded);
        }

        public void InvokeEndMeasurement(TestStatusType status)
        {
            // The status is stored before the event is raised, so the worker can tell that an end
            // was already reported.
            currentStatus = status;
            var Del = EndMeasurement;
            if (Del != null) Del.Invoke((int)status);
        }

        public void InvokeLevelExceeded()
        {
            var Del = LevelExceeded;
            if (Del != null) Del.Invoke();
        }

        public void InvokeUpdateTime(int elapsedtime)
        {
            var Del = UpdateTime;
            if (Del != null) Del(elapsedtime);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Turns one cloned spectrum into a frame for the point at position index. The array is
        /// changed in place and becomes the DataReady y values, while the point's lists and result
        /// record are updated.
        /// </summary>
        private void MakeDPDataEvent(double[] data, ExecutionPoint point, int index)
        {
            sweepcounter[index]++;
            var rand1 = rand.NextDouble();

            // rand1 in [0,1) makes erf(rand1/√2) fall in [0, about 0.683), so this reliability
            // lies between 50 and about 84.1; rand1 = 0.5 gives about 69.1.
            var erf = Fn.Erf(rand1 / Math.Sqrt(2)) * 50 + 50;

            totalTestTime = (int)(DateTime.Now - teststart).TotalSeconds;
            // An L1 of 0 means each point supplies its own L1; the same flag makes GetNoise wiggle
            // the noise bins.
            var useCalibratedLevels = L1 == 0;
            // A null point or a DP bin of 0 ends the frame with an exception, after the total time
            // has been refreshed.
            if (point == null || point.DpBin == 0)
            {
                throw new NullReferenceException("DPOAE - Test point not set from HW.");
            }
            int displayl1 = 0, displayl2 = 0;
            // With L1 = 65 and L1L2Relation = 10, the F1 bin holds 65 and the F2 bin 55, and these
            // are also the displayed levels.
            if (!useCalibratedLevels)
            {
                // set F2
                data[point.F2Bin] = L1 - L1L2Relation;
                displayl2 = L1 - L1L2Relation;
                data[point.F1Bin] = L1;
                displayl1 = L1;
            }
            else
            {
                data[point.F2Bin] = ExecutionPoints[index].L1 - L1L2Relation;
                displayl2 = ExecutionPoints[index].L1 - L1L2Relation;
                data[point.F1Bin] = ExecutionPoints[index].L1;
                displayl1 = ExecutionPoints[index].L1;
            }

            if (SimulationPass)
            {
                // On a point's first frame the DP starts 10 below the measured noise; later frames
                // derive it from the previous level through GetDP.
                if (dpList[index] == -100)
                {
                    data[point.DpBin] = GetNoise(ref data, point.DpBin, useCalibratedLevels) - 10;
                }
                else
                {
                    data[point.DpBin] = GetDP(dpList[index], index);
                }
            }

            // With per-point levels this second GetNoise call wiggles the noise bins again, and in
            // fail mode it also overwrites the DP bin.
            var noisevalue = GetNoise(ref data, point.DpBin, useCalibratedLevels);
            // Truncated toward zero: a DP of 12.4 over a noise of -3 gives 15.
            var sn = (int)(data[point.DpBin] - noisevalue);
            //protection mecahnism agains starting too early
            if (sn > point.SignalNoiseRelation)
            {
                // In fail mode the DP is lowered by sn + 1, which leaves it just under the noise,
                // while the sn reported below keeps its earlier value.
                if (timeList[index].TotalSeconds > MIN_TEST_TIME)
                {
                    if (!SimulationPass)
                    {
                        data[point.DpBin] -= (sn + 1);
                    }
                    else
                    {
                        resultList[index].DpFound = true;
                    }
                }
            }
            // The truncated level seeds the next frame's GetDP and is the reported DP level.
            dpList[index] = (int)data[point.DpBin];
            // Share of the point's threshold reached, capped at 100: sn = 3 against a threshold of
            // 6 gives 50; a negative sn gives a negative value.
            var progress = Math.Min(100, 100 * (float)sn / (float)point.SignalNoiseRelation);
            InvokeUpdateTime(totalTestTime);
            // Frequencies use the point's own BinWidth, not binWidth; the frame count goes in as
            // the accept count, and the reject count and pressure are fixed at 0.
            InvokeDataReady(frequencyArray, data, noisevalue, point.DpBin * point.BinWidth, dpList[index], displayl1, displayl2, point.F1Bin * point.BinWidth,
                point.F2Bin * point.BinWidth, resultList[index].DpFound, resultList[index].ResidualNoise, false, resultList[index].PointTimeout, sn, point.Guid, 0, sweepcounter[index], false, noisevalue,
                false, progress, resultList[index].FailedCriteria, 0, erf);
        }

        /// <summary>
        /// Fresh DP level: 5 to 14 with a fixed L1; with per-point levels 10 to 14, or, for a point
        /// L1 of 50 or less, L1 - 50 plus 0 to 4, so L1 = 40 gives -10 to -6.
        /// </summary>
        private int GetDP(int index)
        {
            var retVal = 5 + (int)(10 * rand.NextDouble());
            if (L1 == 0)
            {
                retVal = 10 + (int)(5 * rand.NextDouble());
                if (ExecutionPoints[index].L1 <= 50)
                {
                    retVal = (ExecutionPoints[index].L1 - 50) + (int)(5 * rand.NextDouble());
                }
            }
            return retVal;
        }

        /// <summary>
        /// The -90 threshold catches the -100 "no DP yet" marker; on the point's second frame the
        /// level seeded below the noise on its first frame gives way to the point's DP as well.
        /// Any other value is scaled by a factor in [0.75, 1.25); for example 10 becomes 7.5 to
        /// 12.5 before rounding.
        /// </summary>
        private int GetDP(double val, int index)
        {
            if (val < -90 || sweepcounter[index] == 2) return GetDP(index);
            var wiggle = 1 + ((rand.NextDouble() - 0.5) / 2);
            // Convert.ToInt16 rounds to the nearest value with halves to even, so 12.5 becomes 12.
            return Convert.ToInt16(val * wiggle);
        }

        /// <summary>
        /// Noise is the mean of bins bin-1 to bin-5 and bin+6 to bin+10, truncated toward zero, so
        /// -7.9 gives -7. bin must be at least 5 and bin + 10 inside the array. Writes reach the
        /// caller's spectrum because the array object is shared.
        /// </summary>
        private int GetNoise(ref double[] data, int bin, bool isIO)
        {
            //Insert gaps and calculate average
            double avg = 0;
            for (var noisebin = 1; noisebin <= 10; noisebin++)
            {
                // Factor in [0.6, 1.8); when isIO is set each noise bin is scaled by it before
                // being read, and keeps the scaled value.
                var wiggle = (1.2 * (0.5 + rand.NextDouble()));
                if (isIO)
                {
                    if (noisebin <= 5)
                    {
                        data[bin - noisebin] *= wiggle;
                    }
                    else
                    {
                        data[bin + noisebin] *= wiggle;
                    }
                }
                double val = 0;

                if (noisebin <= 5)
                {
                    val = data[bin - noisebin];
                }
                else
                {
                    val = data[bin + noisebin];
                }
                // Running mean over the bins read so far: values 2 then 4 give 2, then (4 + 2·1)/2
                // = 3.
                avg = (val + avg * (noisebin - 1)) / noisebin;

                // In fail mode with isIO the DP bin is replaced by the last factor times (average
                // - 2); an average of -10 gives -7.2 to -21.6.
                if (noisebin == 10 && SimulationPass == false)
                {
                    if (isIO)
                    {
                        data[bin] = wiggle * (avg - 2);
                    }
                }
            }
            var noise = (int)(avg);
            return noise;
        }

        #region Commands
        protected virtual void SetDspStatusMode(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        protected virtual void NoiseLevelEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The three Int16 values are read in order from the start: level, current L1, current
            // L2.
            parameters.ResetPosition();
            var level = parameters.ReadInt16();
            var currentL1 = parameters.ReadInt16();
            var currentL2 = parameters.ReadInt16();
            InvokeNoiseLevel(level, currentL1, currentL2);
        }

        protected virtual void DPPressureEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        protected virtual void DPAGCDoneEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Ends the calibrating state that Start sets.
            Calibrating = false;
        }
        #endregion

        /// <summary>
        /// Runs the whole simulated test on the worker thread. It visits points in passes until
        /// every point is found or given up, or HasRun is set by Stop or by the total-time limit.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, EventArgs e)
        {
            currentStatus = TestStatusType.EndedOk;
            running = true;

            var execPoints = ExecutionPoints;
            if (RunDescending)
            {
                // List.Reverse works in place, so ExecutionPoints itself is reversed and keeps
                // matching execPoints index by index; the reversed order stays after the run.
                execPoints.Reverse();
            }
            teststart = DateTime.Now;

            rawdataindex.Clear();
            dpList.Clear();
            resultList.Clear();
            timeList.Clear();
            sweepcounter.Clear();

            // Index i of every per-point list belongs to point i: row 0, DP marker -100, a result
            // with no flags, zero time and zero frames.
            foreach (var point in ExecutionPoints)
            {
                rawdataindex.Add(0);
                dpList.Add(-100);
                resultList.Add(new TestPointResult(0));
                timeList.Add(TimeSpan.FromSeconds(0));
                sweepcounter.Add(0);
            }

            while (!HasRun)
            {
                // Only points already found or given up when this pass reaches them are counted
                // down, so a point found during the pass is counted on the next pass.
                var pointsToMeasure = execPoints.Count;
                for (var i = 0; i < execPoints.Count; i++)
                {
                    var sweepFinished = false;
                    if (resultList[i].DpFound || resultList[i].PointTimeout)
                    {
                        pointsToMeasure--;
                        continue;
                    }

                    var testpoint_start = DateTime.Now;
                    while (!HasRun && !sweepFinished)
                    {
                        // A found point gets a pause, and the worker moves on to the next point.
                        if (resultList[i].DpFound)
                        {
                            Thread.Sleep(SWEEP_PAUSE_TIME);
                            break;
                        }
                        // The next point asked for ends this point unfound, which its last frame
                        // reports; it is not measured again.
                        if (gotoNextMeasurepoint)
                        {
                            gotoNextMeasurepoint = false;
                            resultList[i].PointTimeout = true;
                            MakeDPDataEvent((double[])rawData[Math.Max(0, rawdataindex[i] - 1)].Clone(), ExecutionPoints[i], i);
                            break;
                        }
                        // While paused no frame is measured and the point's and the test's time
                        // stand still.
                        if (paused)
                        {
                            var pauseStart = DateTime.Now;
                            Thread.Sleep(200);
                            teststart += DateTime.Now - pauseStart;
                            testpoint_start += DateTime.Now - pauseStart;
                            continue;
                        }
                        // A point that runs past the last row steps back five, so with 100 rows it
                        // replays rows 95 to 99 over and over.
                        if (rawdataindex[i] >= rawData.Count)
                        {
                            rawdataindex[i] -= 5;
                        }

                        // The clone keeps the stored row intact because MakeDPDataEvent writes
                        // into it; the 200 ms sleep limits a point to about five frames a second.
                        MakeDPDataEvent((double[])rawData[rawdataindex[i]++].Clone(), ExecutionPoints[i], i);
                        Thread.Sleep(200);

                        var testTimeSpan = DateTime.Now - testpoint_start;
                        timeList[i] = testTimeSpan;
                        // Only in loop mode does a point give way after SWEEP_TEST_TIME; otherwise
                        // it stays until it is found, skipped by a next-point request, or the run
                        // ends.
                        if (testTimeSpan > TimeSpan.FromSeconds(SWEEP_TEST_TIME) && RunInLoops)
                        {
                            Thread.Sleep(SWEEP_PAUSE_TIME);
                            sweepFinished = true;
                        }

                        // A MaxTestTime of 0 or less turns the limit off; reaching it ends both
                        // loops through HasRun.
                        if (totalTestTime > MaxTestTime && MaxTestTime > 0)
                        {
                            sweepFinished = true;
                            HasRun = true;
                        }
                    }

                    if (pointsToMeasure == 0)
                    {
                        break;
                    }
                }
                // While paused, the outer loop sleeps 300 ms between passes. It only exits on HasRun
                // or when every point is found or skipped and the run is not paused.
                if (paused)
                {
                    Thread.Sleep(300);
                }
                else if (pointsToMeasure == 0)
                {
                    break;
                }
            }

            // Shared flags are cleared so the next run starts unpaused and with no pending skip.
            running = false;
            paused = false;
            gotoNextMeasurepoint = false;
            // Stop's ShutDownHidden event changes currentStatus, so a stopped run does not also
            // send ShutDownShown here.
            if (currentStatus == TestStatusType.EndedOk)
            {
                InvokeEndMeasurement(TestStatusType.ShutDownShown);
            }
        }

        private String RawDataFileName
        {
            get
            {
                // Resolves to a fixed file under the machine-wide common application data folder.
                var p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                         "Evrovex\\Titan Suite\\DPOAE\\") + "Simulation\\RawSimData.txt";
                return p;
            }
        }

        #endregion Methods

        #region Classes

        /// <summary>
        /// Outcome flags for one point. The worker starts each point from 0; DpFound and
        /// PointTimeout are then set during the run, and all of them are reported with each frame.
        /// </summary>
        public class TestPointResult
        {
            public DPCriteria FailedCriteria
            {
                get; set;
            }

            public bool DpFound
            {
                get; set;
            }

            public bool ResidualNoise
            {
                get; set;
            }

            public bool PointTimeout
            {
                get; set;
            }

            /// <summary>
            /// The bits are: 0x01 found, 0x02 residual noise, 0x04 timeout flag, 0x08
            /// residual-noise failure, 0x10 time elapsed, 0x20 broken probe, and 0x40 DP value. A
            /// result of 0 leaves no failed criterion.
            /// </summary>
            public TestPointResult(int resultFromHW)
            {
                DpFound = (resultFromHW & 0x01) == 0x01;
                ResidualNoise = (resultFromHW & 0x02) == 0x02;
                PointTimeout = (resultFromHW & 0x04) == 0x04;
                var resnoise = (resultFromHW & 0x08) == 0x08;
                var timeout = (resultFromHW & 0x10) == 0x10;
                var brokenProbe = (resultFromHW & 0x20) == 0x20;
                var dpvalue = (resultFromHW & 0x40) == 0x40;

                // Only the 0x08 to 0x40 bits add criteria; for example 0x48 gives
                // SignalNoiseRelation and MinimumLevel.
                FailedCriteria = DPCriteria.None;
                //if any other bit than TIMEOUT fails - thes goes first down the failed criteria
                if (dpvalue) FailedCriteria |= DPCriteria.SignalNoiseRelation;
                if (resnoise) FailedCriteria |= DPCriteria.MinimumLevel;
                if (timeout) FailedCriteria |= DPCriteria.DpStability;
                if (brokenProbe) FailedCriteria |= DPCriteria.Reliability;
            }
        }

        #endregion Classes

        #region Not implemented

        #region Delegates

        public override bool GetFeatureSupported(string name)
        {
            // Reports every feature name as supported.
            return true;
        }

        #endregion Delegates

        #region Properties

        public bool Calibrating { get; protected set; }
        public bool AutomaticGainControl { get; set; }
        public int F2 { get; set; }
        public double F2F1Ratio { get; set; }
        /// <summary>
        /// Set by Stop and by the total-time limit and cleared by Start; both worker loops test it.
        /// </summary>
        public bool HasRun { get; protected set; } = false;
        public bool IsManualMode { get; set; }
        /// <summary>
        /// 0 makes every frame use each point's own L1.
        /// </summary>
        public int L1 { get; set; }
        public int L1L2Relation { get; set; }

        public int RejectionLevel
        {
            get => rejectionLevel;
            // The value is stored and sent at once through SetRejectionLevel; without a connected
            // link only the stored value changes.
            set
            {
                rejectionLevel = value;
                SetRejectionLevel();
            }
        }

        public int MinimumLevel { protected get; set; }
        public int MaxTestPointTime { protected get; set; }
        /// <summary>
        /// Whole seconds, compared with totalTestTime; 0 turns the limit off.
        /// </summary>
        public int MaxTestTime { protected get; set; }

        public bool OverAllPass
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public int MinNumberOfPassedTestPoints { protected get; set; }
        public double PeakPressure { get; set; }

        public bool NextMeasurepoint
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public bool RejectionLevelOff
        {
            protected get => rejectionLevelOff;
            set
            {
                rejectionLevelOff = value;
                SetRejectionLevel();
            }
        }

        public float Reliability { protected get; set; }
        public bool RunDescending { protected get; set; }
        /// <summary>
        /// Makes the worker move between points every SWEEP_TEST_TIME instead of staying on one
        /// point.
        /// </summary>
        public bool RunInLoops { protected get; set; }
        public StabilityStopCriteria StabilityStopCriteria { protected get; set; }
        public StopCondition StopCondition { protected get; set; }
        public int Tolerance { protected get; set; }
        public bool UsePeakPressure { get; set; }
        public bool UseSimpleView { get; set; }
        public bool UseDualView { get; set; }
        public override int MeasurementId => throw new NotImplementedException();
        public override Type GetInterfaceType => throw new NotImplementedException();
        /// <summary>
        /// Must be filled before Start; the worker's per-point lists are built to match its count
        /// and order.
        /// </summary>
        public List<ExecutionPoint> ExecutionPoints { get; protected set; }
        public bool SaveRawDataToFile { get; set; }

        #endregion Properties

        public void ClearMeasurement()
        {
        }

        public void GotoNextMeasurepoint()
        {
            // Without a connected link it returns before setting the flag, so the worker keeps
            // measuring the current point.
            if (standardCommunication == null || !standardCommunication.Connected) return;
            var parameters = new Parameters();
            parameters.Write((short)0);
            TitanHardware.SendCommand(standardCommunication, Command.GotoNextMeasurementPoint, ref parameters);
            gotoNextMeasurepoint = true;
        }

        public void ResetLevelExceeded()
        {
        }

        /// <summary>
        /// Stops the run; Stop tells the listeners that it was shut down (ShutDownHidden).
        /// </summary>
        public void ShutDownMeasurement()
        {
            Stop();
        }

        /// <summary>
        /// Sends a total time of 0 and drops MaxTestTime to 0, turning off the worker's total-time
        /// limit; with no connected link nothing changes.
        /// </summary>
        public void DisengageTimer()
        {
            if (standardCommunication == null || !standardCommunication.Connected) return;
            var parameters = new Parameters();
            parameters.Write((short)0);
            TitanHardware.SendCommand(standardCommunication, Command.SetTotalTestTime, ref parameters);
            MaxTestTime = 0;
        }

        public bool AddAdditionalFrequency(DPGramPoint newFrequency)
        {
            throw new NotImplementedException();
        }

        public void AddExecutionPointFromMeasurePoint(DPGramPoint point)
        {
            throw new NotImplementedException();
        }

        public void ContinueMeasurement()
        {
            // The worker polls this flag; its pause branch also moves the time bases forward.
            paused = false;
        }

        public void DeleteMeasurePoints()
        {
            ExecutionPoints.Clear();
        }

        public void PauseMeasurement()
        {
            paused = true;
        }

        protected void SetRejectionLevel()
        {
            if (standardCommunication == null || !standardCommunication.Connected) return;
            var parameters = new Parameters();
            // 0x7F goes out in place of the level while RejectionLevelOff is set.
            parameters.Write((short)((RejectionLevelOff) ? 0x7F : RejectionLevel));
            Trace.WriteLine("Setting rejectionlevel:" + ((RejectionLevelOff) ? 0x7F : RejectionLevel));
            TitanHardware.SendCommand(standardCommunication, Command.SetRejectionLevel, ref parameters);
        }

        /// <summary>
        /// Traces an event: its name and number, up to 15 Int16 parameters as decimal text joined
        /// without separators, stopping at the first read that throws, then the data stream from
        /// its start.
        /// </summary>
        protected static void WriteEvent(string commandName, ushort command, Parameters parameters, Stream data, int datalength)
        {
            Trace.Write("Event " + commandName + "(" + command + ") ");
            parameters.ResetPosition();
            var s = "0x";
            var loop = true;
            var i = 0;
            while (loop && i++ < 15)
            {
                try
                {
                    s += parameters.ReadInt16().ToString();
                }
                catch (Exception)
                {
                    loop = false;
                }
            }

            Trace.Write("Parameters: " + s + " ");
            Trace.Write("Data:");
            if (data != null)
            {
                data.Seek(0, SeekOrigin.Begin);
                var reader = new BinaryReader(data);
                // Length/2 Int16 values are read, so an odd trailing byte is not printed.
                for (var a = 0; a < (data.Length / 2); a++)
                {
                    Trace.Write(reader.ReadInt16() + ",");
                }
            }
            Trace.WriteLine(" Length:" + datalength);
        }

        /// <summary>
        /// HasRun stops both worker loops at their next check, and the ShutDownHidden event sets
        /// currentStatus so the worker adds no end event of its own.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);
            HasRun = true;
            Calibrating = false;
            InvokeEndMeasurement(TestStatusType.ShutDownHidden);
        }

        /// <summary>
        /// Calibrating stays true until DPAGCDoneEvent or Stop clears it. The link kept here is
        /// used by the command methods, and RunWorkerAsync throws if the previous run is still
        /// busy.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            HasRun = false;
            Calibrating = true;
            standardCommunication = comm;
            backgroundWorker.RunWorkerAsync();
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
        }

        #endregion Not implemented
    }
}
