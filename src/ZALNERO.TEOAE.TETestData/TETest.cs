/*
 * Holds one TEOAE screening test: each ear's measured spectra and counters, the band levels
 * computed from them, and a verdict per ear of pass, refer, incomplete or unknown; it also saves
 * and loads all of this as XML. Callers or LoadFromXML fill the point lists and running data.
 * RecalculateBands then turns one ear's noise and OAE spectra into a per-band Line list and stores
 * the settings it used, which Evaluate, CalculatePassCount and GetFailReason read later. Evaluate
 * stores each final verdict through SetScreenerResult and returns it on later calls, and Clear
 * resets one ear's data and stored verdict. pinSpacing must be positive before RecalculateBands,
 * because a bin's index times pinSpacing is its frequency.
 */
namespace ZALNERO.TEOAE.TETestData
{
    using System;
    using System.Collections.Generic;


    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZALNERO.TEOAE.TECommon;
    using ZenveNo.XmlTools;

    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Mutable state for one test: each ear has its own six point lists, running data, probe-check
    /// correlation, pass count, line list and stored screener result, and most members take an
    /// EarSide to choose which set they use.
    /// </summary>
    public class TETest
    {
        /// <summary>
        /// One evaluated band from the settings' TestLineData. Its levels are in the same dB scale
        /// as the spectra's Y values, and its status is the Pass or Refer that RecalculateBands
        /// gives the band.
        /// </summary>
        private class Line
        {
            public double signal;
            public double noise;
            public ScreenerStatus status;

            /// <summary>
            /// Both levels default to -100, which gives an SNR of 0. A band whose ear had no data
            /// therefore fails any positive MinSNR and is marked Refer.
            /// </summary>
            public Line()
            {
                signal = -100.0;
                noise = -100.0;
                status = ScreenerStatus.Unknown;
            }
        }


        /// <summary>
        /// Settings the test was created or loaded with. Name, IsOverlayable, SaveToXML and
        /// Evaluate's total-OAE and wave-reproducibility checks read these rather than
        /// calcSettings.
        /// </summary>
        private TestSettings testSettings;
        private DateTime created;
        /// <summary>
        /// Set true by LoadFromXML; otherwise it changes only through IsSaved.
        /// </summary>
        private bool isSaved;

        /// <summary>
        /// Per-ear point lists. Only the noise and OAE lists feed the band calculation, where a
        /// point's index times pinSpacing gives its frequency. Clear and LoadFromXML empty all
        /// twelve, and SaveToXML writes each one as X/Y pairs.
        /// </summary>
        private List<XYPoint> leftSpikeData = new List<XYPoint>();
        private List<XYPoint> rightSpikeData = new List<XYPoint>();
        private List<XYPoint> leftProbeData = new List<XYPoint>();
        private List<XYPoint> rightProbeData = new List<XYPoint>();
        private List<XYPoint> leftBufferA = new List<XYPoint>();
        private List<XYPoint> leftBufferB = new List<XYPoint>();
        private List<XYPoint> rightBufferA = new List<XYPoint>();
        private List<XYPoint> rightBufferB = new List<XYPoint>();
        private List<XYPoint> leftNoiseData = new List<XYPoint>();
        private List<XYPoint> rightNoiseData = new List<XYPoint>();
        private List<XYPoint> leftOaeData = new List<XYPoint>();
        private List<XYPoint> rightOaeData = new List<XYPoint>();

        /// <summary>
        /// Stored, copied and serialized only; Clear resets it to 0.
        /// </summary>
        private int leftProbeCheckCorrelation;
        private int rightProbeCheckCorrelation;

        /// <summary>
        /// Sweep counts, elapsed time, reproducibility and total OAE response for each ear.
        /// Evaluate uses time and accepted for the duration and sweep checks, and totalOAEResponse
        /// and waverepro for the final stop conditions.
        /// </summary>
        private ZenveNo.GeneralHardware.TEOAE.RunningData leftRunningData = new ZenveNo.GeneralHardware.TEOAE.RunningData();
        private ZenveNo.GeneralHardware.TEOAE.RunningData rightRunningData = new ZenveNo.GeneralHardware.TEOAE.RunningData();

        /// <summary>
        /// Stored verdicts, written by SetScreenerResult, Clear and LoadFromXML. Evaluate returns
        /// them unchanged on later calls unless extendedRun or forceRecalc is set.
        /// </summary>
        private ScreenerStatus leftScreenerResult;
        private ScreenerStatus rightScreenerResult;
        /// <summary>
        /// When set, Evaluate gives Incomplete for an ear that has data and has no stored verdict
        /// to return first. Clear sets it back to false.
        /// </summary>
        public bool manualStop = false;

        /// <summary>
        /// Turns off Evaluate's stored-verdict shortcut and its duration cutoff. An ear that would
        /// otherwise pass then ends as Refer, or Unknown while running.
        /// </summary>
        public bool extendedRun = false;

        /// <summary>
        /// Frequency width of one spectrum bin. It must be positive before any level is calculated,
        /// or GetPinPosition throws. It is set by LoadFromXML, Copy or PinSpacing.
        /// </summary>
        private double pinSpacing;
        /// <summary>
        /// Exposed as LeftNeutralPressure and RightNeutralPressure, but written to and read from
        /// XML under the name PeakPressure.
        /// </summary>
        private int leftPeakPressure;
        private int rightPeakPressure;

        /// <summary>
        /// Settings passed to the last RecalculateBands call. Evaluate and GetFailReason index its
        /// TestLineData in step with the line lists, so RecalculateBands must have run with these
        /// settings before either is called.
        /// </summary>
        private TestSettings calcSettings;

        /// <summary>
        /// Held by RecalculateBands while it builds and stores a line list, and by GetNoise and
        /// GetSignal while they read one.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Per-band results for each ear, one Line per TestLineData entry in the same order.
        /// RecalculateBands replaces a list as a whole and never edits it in place.
        /// </summary>
        private List<Line> leftlines = new List<Line>();
        private List<Line> rightlines = new List<Line>();

        /// <summary>
        /// Starts a new test. pinSpacing stays 0 here, so PinSpacing must be set before
        /// RecalculateBands is called.
        /// </summary>
        public TETest(TestSettings ps)
        {
            BulkVersion = 0;
            testSettings = ps;
        }

        /// <summary>
        /// Builds a test from a saved element through LoadFromXML. The line lists stay empty and
        /// calcSettings stays null until RecalculateBands is called.
        /// </summary>
        public TETest(XmlElement test, double pinspacing)
        {
            LoadFromXML(test, pinspacing);
        }

        /// <summary>
        /// Used by Copy, which fills in the remaining fields itself.
        /// </summary>
        private TETest()
        {
            BulkVersion = 0;
        }

        /// <summary>
        /// Number of Pass lines for each ear, written by Evaluate, CalculatePassCount and
        /// GetFailReason.
        /// </summary>
        public int LeftPassCount { get; set; }
        public int RightPassCount { get; set; }
        /// <summary>
        /// Values below 2 make CalculateLevel average the bin powers, and 2 or more make it sum
        /// them. IsOverlayable requires equal values, and the value is saved and loaded with each
        /// ear's record.
        /// </summary>
        public int BulkVersion { get; set; }

        public int LeftNeutralPressure
        {
            get { return leftPeakPressure; }
            set { leftPeakPressure = value; }
        }

        public int RightNeutralPressure
        {
            get { return rightPeakPressure; }
            set { rightPeakPressure = value; }
        }

        /// <summary>
        /// Returns a new test whose twelve point lists are new List instances holding the same
        /// elements, so adding or removing points on one test does not change the other. The line
        /// lists are shared, but RecalculateBands replaces a list rather than editing it, so a
        /// later recalculation on either test leaves the other's bands unchanged. calcSettings goes
        /// through its own Copy. manualStop and extendedRun are not copied and start as false.
        /// </summary>
        public TETest Copy
        {
            get
            {
                TETest test = new TETest();

                if (calcSettings != null)
                {
                    test.calcSettings = calcSettings.Copy;
                }
                test.created = created;
                test.isSaved = isSaved;
                test.pinSpacing = pinSpacing;
                test.BulkVersion = BulkVersion;

                test.leftlines = leftlines;
                test.rightlines = rightlines;


                // The same settings object is assigned, and created and the spike data carry over,
                // so a copy is IsEqual to its source and IsOverlayable refuses to pair the two.
                test.testSettings = testSettings;
                test.leftRunningData = leftRunningData;
                test.rightRunningData = rightRunningData;

                test.leftBufferA = new List<XYPoint>(leftBufferA);
                test.leftBufferB = new List<XYPoint>(leftBufferB);
                test.leftNoiseData = new List<XYPoint>(leftNoiseData);
                test.leftOaeData = new List<XYPoint>(leftOaeData);
                test.leftProbeData = new List<XYPoint>(leftProbeData);
                test.leftSpikeData = new List<XYPoint>(leftSpikeData);

                test.rightBufferA = new List<XYPoint>(rightBufferA);
                test.rightBufferB = new List<XYPoint>(rightBufferB);
                test.rightNoiseData = new List<XYPoint>(rightNoiseData);
                test.rightOaeData = new List<XYPoint>(rightOaeData);
                test.rightProbeData = new List<XYPoint>(rightProbeData);
                test.rightSpikeData = new List<XYPoint>(rightSpikeData);

                test.leftProbeCheckCorrelation = leftProbeCheckCorrelation;
                test.rightProbeCheckCorrelation = rightProbeCheckCorrelation;

                test.leftScreenerResult = leftScreenerResult;
                test.rightScreenerResult = rightScreenerResult;
                test.LeftPassCount = LeftPassCount;
                test.RightPassCount = RightPassCount;

                test.leftPeakPressure = leftPeakPressure;
                test.rightPeakPressure = rightPeakPressure;

                return test;
            }
        }

        /// <summary>
        /// Two tests count as equal when their creation times match, they hold the very same
        /// settings object, and every spike Y in this test matches the Y at the same index in the
        /// other within double.Epsilon, which amounts to exact equality. Only spike data is
        /// compared. The indexes come from this test's lists, so the other test's spike lists must
        /// be at least as long.
        /// </summary>
        public bool IsEqual(TETest test)
        {
            if (created != test.created)
                return false;

            if (!ReferenceEquals(testSettings, test.testSettings))
                return false;

            for (int i = 0; i < leftSpikeData.Count; i++)
            {
                if (Math.Abs(leftSpikeData[i].Y - test.leftSpikeData[i].Y) > double.Epsilon)
                    return false;
            }

            for (int i = 0; i < rightSpikeData.Count; i++)
            {
                if (Math.Abs(rightSpikeData[i].Y - test.rightSpikeData[i].Y) > double.Epsilon)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in order: both tests use the Advanced echo view, their BulkVersion values
        /// match, neither has PassReferEnable set, and they are not IsEqual. After that, the band
        /// layout must be CENTER on both or HALFOCTAVE on both. Any other pairing, including two
        /// different layouts, returns false.
        /// </summary>
        public bool IsOverlayable(TETest test)
        {
            if (testSettings.EchoViewType != EchoViewType.Advanced || test.Settings.EchoViewType != EchoViewType.Advanced)
                return false;

            if (BulkVersion != test.BulkVersion)
                return false;

            if (testSettings.PassReferEnable || test.Settings.PassReferEnable)
                return false;

            if (IsEqual(test))
                return false;

            if (testSettings.BandInformation == BandInformation.CENTER && test.testSettings.BandInformation == BandInformation.CENTER)
                return true;

            if (testSettings.BandInformation == BandInformation.HALFOCTAVE && test.testSettings.BandInformation == BandInformation.HALFOCTAVE)
                return true;

            return false;
        }

        public string Name
        {
            get { return testSettings.Name; }
        }

        public int LeftProbeCheckCorrelation
        {
            get { return leftProbeCheckCorrelation;  }
            set { leftProbeCheckCorrelation = value; }
        }

        public int RightProbeCheckCorrelation
        {
            get { return rightProbeCheckCorrelation; }
            set { rightProbeCheckCorrelation = value; }
        }

        public TestSettings Settings
        {
            get { return testSettings; }
        }

        /// <summary>
        /// Any side other than Right counts the left lines.
        /// </summary>
        public int GetCalcLinesCount(EarSide side)
        {
            if (side != EarSide.Right)
                return leftlines.Count;
            return rightlines.Count;
        }

        public List<XYPoint> LeftNoiseData
        {
            get { return leftNoiseData; }
            set { leftNoiseData = value; }
        }

        public List<XYPoint> RightNoiseData
        {
            get { return rightNoiseData; }
            set { rightNoiseData = value; }
        }

        public bool IsSaved
        {
            get { return isSaved; }
            set { isSaved = value; }
        }

        public List<XYPoint> LeftOaeData
        {
            get { return leftOaeData; }
            set { leftOaeData = value; }
        }

        public ZenveNo.GeneralHardware.TEOAE.RunningData LeftRunningData
        {
            get { return leftRunningData; }
            set { leftRunningData = value; }
        }

        public ZenveNo.GeneralHardware.TEOAE.RunningData RightRunningData
        {
            get { return rightRunningData; }
            set { rightRunningData = value; }
        }

        public List<XYPoint> RightOaeData
        {
            get { return rightOaeData; }
            set { rightOaeData = value; }
        }

        public List<XYPoint> LeftProbeData
        {
            get { return leftProbeData; }
            set { leftProbeData = value; }
        }

        public List<XYPoint> RightProbeData
        {
            get { return rightProbeData; }
            set { rightProbeData = value; }
        }

        public List<XYPoint> LeftSpikeData
        {
            get { return leftSpikeData; }
            set { leftSpikeData = value; }
        }

        public List<XYPoint> RightSpikeData
        {
            get { return rightSpikeData; }
            set { rightSpikeData = value; }
        }

        public List<XYPoint> LeftBufferA
        {
            get { return leftBufferA; }
            set { leftBufferA = value; }
        }

        public List<XYPoint> LeftBufferB
        {
            get { return leftBufferB; }
            set { leftBufferB = value; }
        }

        public List<XYPoint> RightBufferA
        {
            get { return rightBufferA; }
            set { rightBufferA = value; }
        }

        public List<XYPoint> RightBufferB
        {
            get { return rightBufferB; }
            set { rightBufferB = value; }
        }

        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }


        /// <summary>
        /// Write-only; see pinSpacing for the rule that the value must be positive.
        /// </summary>
        public double PinSpacing
        {
            set { pinSpacing = value; }
        }

        /// <summary>
        /// Only the OAE lists count. Left checks the left ear and Right checks the right ear; any
        /// other EarSide value returns true when either ear has OAE points.
        /// </summary>
        public bool HasData(EarSide side)
        {
            if ((side != EarSide.Right) && (leftOaeData.Count > 0))
                return true;

            if ((side != EarSide.Left) && (rightOaeData.Count > 0))
                return true;

            return false;
        }

        /// <summary>
        /// Right clears only the right ear, Left only the left ear, and any other value clears
        /// both. Point lists are emptied in place, so a list a caller got from a getter is emptied
        /// as well, and the running data gets a new instance. Line lists, pass counts and
        /// calcSettings are kept, so GetSignal and Evaluate still see the previous bands until
        /// RecalculateBands runs again.
        /// </summary>
        public void Clear(EarSide side)
        {
            // Clearing either ear also drops a pending manual stop, and it does so for both ears.
            manualStop = false;

            if (side != EarSide.Left)
            {
                rightBufferA.Clear();
                rightBufferB.Clear();
                rightOaeData.Clear();
                rightNoiseData.Clear();
                rightSpikeData.Clear();
                rightProbeData.Clear();
                rightRunningData = new ZenveNo.GeneralHardware.TEOAE.RunningData();
                rightProbeCheckCorrelation = 0;
                rightScreenerResult = ScreenerStatus.Unknown;
            }

            if (side != EarSide.Right)
            {
                leftSpikeData.Clear();
                leftProbeData.Clear();
                leftOaeData.Clear();
                leftNoiseData.Clear();
                leftBufferA.Clear();
                leftBufferB.Clear();
                leftRunningData = new ZenveNo.GeneralHardware.TEOAE.RunningData();
                leftProbeCheckCorrelation = 0;
                leftScreenerResult = ScreenerStatus.Unknown;
            }
        }

        /// <summary>
        /// For each line setting, computes a noise level and a signal level over the line's exact
        /// frequency range from the chosen ear's noise and OAE spectra. A band is Pass when MinSNR
        /// is positive, signal minus noise reaches MinSNR, and the signal reaches ts.MinOAE;
        /// otherwise it is Refer. Example: signal 5 and noise -2 give an SNR of 7, so with MinSNR 6
        /// and MinOAE 0 the band passes; with MinSNR 0 every band is Refer. The whole build runs
        /// under lockObject.
        /// </summary>
        public void RecalculateBands(TestSettings ts, EarSide side)
        {
            lock (lockObject)
            {
                // Stored before the loop so that Evaluate and GetFailReason later index the same
                // TestLineData that sized these lines.
                calcSettings = ts;

                List<Line> lines = new List<Line>();
                int i = 0;
                foreach (TestLineSetting line in ts.TestLineData)
                {
                    lines.Add(new Line());

                    // If the ear lacks either spectrum, the band keeps its -100 defaults and is
                    // then marked Refer.
                    if ((side != EarSide.Right) && (leftNoiseData.Count > 0) && (leftOaeData.Count > 0))
                    {
                        lines[i].noise = CalculateLevel(line.ExactStartFrequency, line.ExactEndFrequency, leftNoiseData);
                        lines[i].signal = CalculateLevel(line.ExactStartFrequency, line.ExactEndFrequency, leftOaeData);
                    }

                    if ((side != EarSide.Left) && (rightNoiseData.Count > 0) && (rightOaeData.Count > 0))
                    {
                        lines[i].noise = CalculateLevel(line.ExactStartFrequency, line.ExactEndFrequency, rightNoiseData);
                        lines[i].signal = CalculateLevel(line.ExactStartFrequency, line.ExactEndFrequency, rightOaeData);
                    }

                    if ((line.MinSNR > 0) && (line.MinSNR <= (lines[i].signal - lines[i].noise)) &&
                        (lines[i].signal >= ts.MinOAE))
                        lines[i].status = ScreenerStatus.Pass;
                    else
                        lines[i].status = ScreenerStatus.Refer;

                    i++;
                }

                if (side == EarSide.Left)
                    leftlines = lines;

                if(side == EarSide.Right)
                    rightlines = lines;
            }
        }

        public ScreenerStatus Evaluate(EarSide side, TestStatus status, bool forceRecalc)
        {
            // If this is the left side and we've already evaluated this side once then
            // return the cached result if exists.
            if (((side == EarSide.Left) && (leftScreenerResult != ScreenerStatus.Unknown)) && !extendedRun && !forceRecalc)
                return leftScreenerResult;

            // If this is the Right side and we've already evaluated this side once then
            // return the cached result if exists.
            if (((side == EarSide.Right) && (rightScreenerResult != ScreenerStatus.Unknown)) && !extendedRun && !forceRecalc)
                return rightScreenerResult;

            // An Incomplete verdict is returned unchanged even with forceRecalc or extendedRun.
            // Only Clear, LoadFromXML or a direct SetScreenerResult call replaces it.
            if ((side == EarSide.Left) && (leftScreenerResult == ScreenerStatus.Incomplete))
                return leftScreenerResult;
            
            if ((side == EarSide.Right) && (rightScreenerResult == ScreenerStatus.Incomplete))
                return rightScreenerResult;            
            
            // no data, no evaluation
            if (!HasData(side))
            {
                // This Unknown is not stored, so data that arrives later is still evaluated on the
                // next call.
                return ScreenerStatus.Unknown;
            }

            if (manualStop)
            {
                // A manual stop overrides every band check and stop check below it.
                return SetScreenerResult(ScreenerStatus.Incomplete, side);
            }

            // time and accepted feed both the duration cutoff and the later choice between
            // Incomplete and Refer.
            double time;
            int accepted;
            List<Line> lines;

            if (side == EarSide.Left)
            {
                time = LeftRunningData.time;
                accepted = LeftRunningData.accepted;
                lines = leftlines;

            }
            else
            {
                time = rightRunningData.time;
                accepted = rightRunningData.accepted;
                lines = rightlines;
            }

            
            // count bands which passed
            int passed_count = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].status == ScreenerStatus.Pass)
                    passed_count++;
            }

            // The pass count is stored before any verdict is reached, so callers can read it even
            // when this call returns Unknown.
            if (side == EarSide.Left)
                LeftPassCount = passed_count;

            if (side == EarSide.Right)
                RightPassCount = passed_count;


            // don't give up until the testing duration was exceed
            if (!extendedRun && status == TestStatus.Running && calcSettings.TestDuration != TEConstants.OFF)
            {
                // While the test is running, reaching the duration ends it as Refer.
                // DurationAsSeconds chooses whether elapsed time or accepted sweeps is the
                // measure. Example: with TestDuration 60 and DurationAsSeconds set, Refer comes
                // once time reaches 60.0; without DurationAsSeconds it comes at 60 accepted
                // sweeps.
                if (((calcSettings.DurationAsSeconds) && (time >= calcSettings.TestDuration))
                    || ((!calcSettings.DurationAsSeconds) && (accepted >= calcSettings.TestDuration)))
                {
                    return SetScreenerResult(ScreenerStatus.Refer, side);
                }
            }
            // Any mandatory band that has not passed blocks a verdict: the result is Unknown while
            // running and Refer once the test has stopped. The index i relies on the lines
            // matching calcSettings.TestLineData one to one.
            for (int i = 0; i < lines.Count; i++)
            {
                if (calcSettings.TestLineData[i].Mandatory && lines[i].status != ScreenerStatus.Pass)
                {
                    if (status == TestStatus.Running)
                        return ScreenerStatus.Unknown;
                    else
                        return SetScreenerResult(ScreenerStatus.Refer, side); // <-- once we know its failed don't trying to judge it further
                }
            }

            // With PassReferEnable, fewer than MinNumberBandsToPass passing bands gives Unknown
            // while running. Once stopped, the result is Incomplete if the duration was not
            // reached and Refer if it was. Example: minimum 4, 3 bands passed, TestDuration 60
            // seconds: time 40 gives Incomplete and time 60 gives Refer. A TestDuration of 0 or
            // less skips the Incomplete case.
            if (calcSettings.PassReferEnable)
            {   // HFA
                if (passed_count < calcSettings.MinNumberBandsToPass)
                {

                    if (status == TestStatus.Running)
                    {
                        return ScreenerStatus.Unknown;
                    }

                    if (calcSettings.TestDuration > 0)
                    {
                        // still time to retest in case testing was interrupted
                        if (calcSettings.DurationAsSeconds && (time < calcSettings.TestDuration) ||
                            (!calcSettings.DurationAsSeconds && (accepted < calcSettings.TestDuration)))
                        {
                            return SetScreenerResult(ScreenerStatus.Incomplete, side);
                        }
                    }

                    return SetScreenerResult(ScreenerStatus.Refer, side);
                }
            }
            else
            {
                // DPD
                if (calcSettings.EnableStopCriteria == true)
                {
                    // this will basically be true in 99% of cases since the code path
                    // through here relies on all bands passing
                    if (passed_count < calcSettings.TestLineData.Count)
                    {
                        // With stop criteria enabled, every band must pass. A shorter count gives
                        // Unknown while running and Refer once the test has stopped.
                        if (status == TestStatus.Running)
                        {
                            return ScreenerStatus.Unknown;
                        }

                        return SetScreenerResult(ScreenerStatus.Refer, side);
                    }
                }
                else
                {
                    // Without stop criteria this branch never reaches Pass: the result is Unknown
                    // while running and Refer otherwise.
                    if (status == TestStatus.Running)
                    {
                        return ScreenerStatus.Unknown;
                    }

                    return SetScreenerResult(ScreenerStatus.Refer, side);
                }

            }


            // check stop conditions
            if (accepted < calcSettings.MinSweepCount)
            {
                // The remaining stop conditions are reached only after the bands already qualify.
                // Each gives Unknown while running and a stored Refer once the test has stopped.
                if (status == TestStatus.Running)
                {
                    return ScreenerStatus.Unknown;
                }

                return SetScreenerResult(ScreenerStatus.Refer, side);
            }


            // The total-OAE and reproducibility thresholds come from testSettings, while the sweep
            // minimum above comes from calcSettings.
            if (side == EarSide.Left && leftRunningData.totalOAEResponse < testSettings.MinTotalOAE)
            {
                if (status == TestStatus.Running)
                {
                    return ScreenerStatus.Unknown;
                }

                return SetScreenerResult(ScreenerStatus.Refer, side);
            }

            if (side == EarSide.Right && rightRunningData.totalOAEResponse < testSettings.MinTotalOAE)
            {
                if (status == TestStatus.Running)
                {
                    return ScreenerStatus.Unknown;
                }

                return SetScreenerResult(ScreenerStatus.Refer, side);
            }


            if ((side == EarSide.Left) && (leftRunningData.waverepro < testSettings.WaveReproducability))
            {
                if (status == TestStatus.Running)
                {
                    return ScreenerStatus.Unknown;
                }

                return SetScreenerResult(ScreenerStatus.Refer, side);
            }

            if ((side == EarSide.Right) && (rightRunningData.waverepro < testSettings.WaveReproducability))
            {
                if (status == TestStatus.Running)
                {
                    return ScreenerStatus.Unknown;
                }

                return SetScreenerResult(ScreenerStatus.Refer, side);
            }

            // An extended run never ends as Pass, even when every check above has been met.
            if (extendedRun)
            {
                if (status == TestStatus.Running)
                    return ScreenerStatus.Unknown;
                
                return SetScreenerResult(ScreenerStatus.Refer, side);
            }
            
            // Reached only when the band, sweep, total-OAE and reproducibility checks have all
            // been met and the run is not extended.
            return SetScreenerResult(ScreenerStatus.Pass, side);
        }

        /// <summary>
        /// Used to calculate how many bands passed without evaluating all the complex stop pass/fail criteria.
        /// </summary>
        /// <param name="side">Left or right ear?</param>
        public void CalculatePassCount(EarSide side)
        {
            // Counts from whichever lines the last RecalculateBands call stored for this ear.
            // Nothing is recalculated here.
            List<Line> lines = null;
            if (side == EarSide.Left)
                lines = leftlines;
            else
                lines = rightlines;

            // count bands which passed
            int passed_count = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].status == ScreenerStatus.Pass)
                {
                    passed_count++;
                }
            }

            if (side == EarSide.Left)
                LeftPassCount = passed_count;

            if (side == EarSide.Right)
                RightPassCount = passed_count;
        }

        /// <summary>
        /// Builds a text of failure reasons, independent of PassReferEnable. It checks for a failed
        /// mandatory band (reported once), too few passing bands, too few accepted sweeps, a low
        /// total OAE and low reproducibility. Each reason is added with a space in front, so the
        /// result is empty when nothing failed and otherwise starts with a space. For example,
        /// mandatory and sweep failures give a space, the mandatory text, a space, then the sweep
        /// text. Like Evaluate, it also refreshes the ear's pass count.
        /// </summary>
        public string GetFailReason(EarSide side, TestStatus status)
        {
            List<Line> lines = null;
            if (side == EarSide.Left)
                lines = leftlines;
            else
                lines = rightlines;

            string reason = "";

            double time = 0.0;
            int accepted = 0;
            if (side == EarSide.Left)
            {
                time = LeftRunningData.time;
                accepted = LeftRunningData.accepted;

            }
            else
            {
                time = rightRunningData.time;
                accepted = rightRunningData.accepted;
            }

            // count bands which passed
            int passed_count = 0;
            int i;
            for (i = 0; i < lines.Count; i++)
            {
                if (lines[i].status == ScreenerStatus.Pass)
                {
                    passed_count++;
                }
            }

            if (side == EarSide.Left)
                LeftPassCount = passed_count;

            if (side == EarSide.Right)
                RightPassCount = passed_count;

            for (i = 0; i < lines.Count; i++)
            {
                if (calcSettings.TestLineData[i].Mandatory && lines[i].status != ScreenerStatus.Pass)
                {
                    reason = reason + " " + global::ZALNERO.TEOAE.TETestData.Properties.Resources.String_FailMandatory;
                    // The loop stops at the first failed mandatory band, so several failures add
                    // the text only once.
                    break;
                }
            }

            if (passed_count < calcSettings.MinNumberBandsToPass)
            {
                reason = reason + " " + global::ZALNERO.TEOAE.TETestData.Properties.Resources.String_FailMinBands;
            }

            if (accepted < calcSettings.MinSweepCount)
            {
                reason = reason + " " + global::ZALNERO.TEOAE.TETestData.Properties.Resources.String_FailSweep;
            }

            // The total starts as the right ear's value and is replaced only for Left.
            double total = rightRunningData.totalOAEResponse;
            if (side == EarSide.Left)
                total = leftRunningData.totalOAEResponse;
            if (total < testSettings.MinTotalOAE)
            {
                reason = reason + " " + global::ZALNERO.TEOAE.TETestData.Properties.Resources.String_FailTotalOAE;
            }

            // The reproducibility value starts as the left ear's value and is replaced only for
            // Right.
            int rep = leftRunningData.waverepro;
            if (side == EarSide.Right)
                rep = rightRunningData.waverepro;
            if (rep < calcSettings.WaveReproducability)
            {
                reason = reason + " " + global::ZALNERO.TEOAE.TETestData.Properties.Resources.String_FailRepro;
            }

            return reason;
        }

        /// <summary>
        /// Returns its input so that Evaluate can store a verdict and return it in one statement.
        /// Side values other than Left or Right store nothing.
        /// </summary>
        public ScreenerStatus SetScreenerResult(ScreenerStatus ss, EarSide side)
        {
            if (side == EarSide.Left)
                leftScreenerResult = ss;

            if (side == EarSide.Right)
                rightScreenerResult = ss;

            return ss;
        }

        /// <summary>
        /// Reads the stored verdict without evaluating. Side values other than Left or Right give
        /// Unknown.
        /// </summary>
        public ScreenerStatus GetScreenerResult(EarSide side)
        {
            if (side == EarSide.Left)
                return leftScreenerResult;

            if (side == EarSide.Right)
                return rightScreenerResult;

            return ScreenerStatus.Unknown;
        }

        /// <summary>
        /// Returns -1.0 for an index outside the line list. Any side other than Left reads the
        /// right lines. Reading under lockObject means it never overlaps a RecalculateBands call.
        /// </summary>
        public double GetNoise(int index, EarSide side)
        {
            lock (lockObject)
            {
                List<Line> lines = null;
                if (side == EarSide.Left)
                    lines = leftlines;
                else
                    lines = rightlines;

                if ((index < 0) || (index > lines.Count - 1))
                    return -1.0;

                return lines[index].noise;
            }
        }

        /// <summary>
        /// Same index rule, side choice and locking as GetNoise.
        /// </summary>
        public double GetSignal(int index, EarSide side)
        {
            lock (lockObject)
            {
                List<Line> lines = null;
                if (side == EarSide.Left)
                    lines = leftlines;
                else
                    lines = rightlines;

                if ((index < 0) || (index > lines.Count - 1))
                    return -1.0;

                return lines[index].signal;
            }
        }

        /// <summary>
        /// Unlike GetNoise and GetSignal, there is no -1 fallback here, so the index must be within
        /// the ear's line count.
        /// </summary>
        public ScreenerStatus GetLineResult(int index, EarSide side)
        {
            if (side == EarSide.Left)
                return leftlines[index].status;

            return rightlines[index].status;
        }

        /// <summary>
        /// Converts each bin's Y from dB to power with 10^(Y/10) and adds up the bins whose
        /// frequency i*pinSpacing lies in [freqStart, freqEnd). It then converts back to dB: the
        /// mean power when BulkVersion is below 2, the total power from 2 on. Example: bins at 0 dB
        /// and 10 dB give powers 1 and 10; the mean gives 10*log10(5.5) ≈ 7.40 and the sum gives
        /// 10*log10(11) ≈ 10.41. With no bins in range, the mean form yields NaN (0/0) and the sum
        /// form yields negative infinity.
        /// </summary>
        private double CalculateLevel(int freqStart, int freqEnd, List<XYPoint> list)
        {
            double ttl = 0;
            int using_points = 0;

            int start = GetPinPosition(list, freqStart);

            // Starting near the range avoids scanning from zero; the two frequency tests below
            // still decide which bins count.
            for (int i = start; i < list.Count; i++)
            {
                if ((i * pinSpacing) < freqStart)
                    continue;

                if ((i * pinSpacing) >= freqEnd)
                    break;

                double value = Math.Pow(10.0, list[i].Y / 10.0);
                ttl += value;
                using_points++;
            }

            if (BulkVersion < 2)
                return 10.0 * Math.Log10(ttl / using_points);
            return 10.0 * Math.Log10(ttl);
        }

        /// <summary>
        /// Jumps to index freq/pinSpacing, then returns one less than the first index whose X
        /// exceeds freq/1000, or 0 if no X does. Example: with pinSpacing 62.5 and freq 1000 the
        /// scan starts at index 16; if X is 1.0 at 16 and 1.0625 at 17, it returns 16.
        /// </summary>
        private int GetPinPosition(List<XYPoint> list, int freq)
        {
            if (pinSpacing <= 0.0)
                throw new Exception("Missing pinSpacing");

            // The cast truncates, so 1000/62.5 = 16 and 1010/62.5 = 16.16 both start at index 16.
            for (int i = (int)(freq / pinSpacing); i < list.Count; i++)
            {
                if (list[i].X > (freq / 1000.0)) // the X axis is on the log10 so that's the way you go
                    return i - 1;
            }

            return 0;
        }

        /// <summary>
        /// Replaces the point lists and settings with a saved test's. It reads Settings into a new
        /// TestSettings, then reads each RecordedData/Measured entry and sends its fields and point
        /// lists to the ear named by EarSide. Entries with any other EarSide only update
        /// BulkVersion, and every entry overwrites it, so the last one wins. Line lists and
        /// calcSettings are not touched, so RecalculateBands must run before Evaluate uses the
        /// loaded data.
        /// </summary>
        public void LoadFromXML(XmlElement element, double pinspacing)
        {
            // pinSpacing comes from the caller, not from the XML read here.
            this.pinSpacing = pinspacing;
            rightBufferA.Clear();
            rightBufferB.Clear();
            rightOaeData.Clear();
            rightNoiseData.Clear();
            leftSpikeData.Clear();
            leftProbeData.Clear();
            leftOaeData.Clear();
            leftNoiseData.Clear();
            rightSpikeData.Clear();
            rightProbeData.Clear();
            leftBufferA.Clear();
            leftBufferB.Clear();
            rightNoiseData.Clear();
            rightOaeData.Clear();

            // Load settings
            XmlElement settings = XmlHelper.SelectSingleNode(element, "Settings");
            testSettings = new TestSettings();
            testSettings.LoadFromXML(settings, true);

            // Load Recorded Data Sets
            XmlElement data = XmlHelper.SelectSingleNode(element, "Data");
            XmlNodeList recordEntries = XmlHelper.SelectNodes(data, "RecordedData");

            foreach (XmlElement entry in recordEntries)
            {
                XmlElement measured = XmlHelper.SelectSingleNode(entry, "Measured");

                // Get EarSide
                EarSide es = XmlHelper.ReadValue(measured, "EarSide", EarSide.Undefined);

                // Ignore test type, it doesn't change anything
                XmlHelper.ReadValue(measured, "TestType", default(TestType));

                BulkVersion = XmlHelper.ReadValue(measured, "BulkVersion", 0);

                // Get Left EarSide Related Data
                if (es == EarSide.Left)
                {
                    // These element names match the ones SaveToXML writes for each ear, so a saved
                    // test reloads the same counters.
                    leftRunningData.accepted = XmlHelper.ReadValue(measured, "AcceptedSweeps", 0);
                    leftRunningData.rejected = XmlHelper.ReadValue(measured, "RejectedSweeps", 0);
                    leftRunningData.time = XmlHelper.ReadValue(measured, "Time", 0.0);
                    leftRunningData.waverepro = XmlHelper.ReadValue(measured, "WaveReproducability", 0);
                    leftRunningData.fmp = XmlHelper.ReadValue(measured, "FMP", 0);
                    leftRunningData.pressure = XmlHelper.ReadValue(measured, "Pressure", 0);
                    leftPeakPressure = XmlHelper.ReadValue(measured, "PeakPressure", 0);
                    leftRunningData.totalOAEResponse = XmlHelper.ReadValue(measured, "TotalOAEResponse", 0.0);
                    leftRunningData.ABMean = XmlHelper.ReadValue(measured, "ABMean", 0.0);
                    leftRunningData.ABDiff = XmlHelper.ReadValue(measured, "ABDiff", 0.0);
                    leftRunningData.stimLevel = XmlHelper.ReadValue(measured, "StimulusLevel", 0);
                    leftRunningData.stabilityPCT = XmlHelper.ReadValue(measured, "Stability", 0);
                    leftProbeCheckCorrelation = XmlHelper.ReadValue(measured, "ProbeCheckCorrelation", 0);

                    // Each ear's stored verdict is read from its own side-specific element name,
                    // and Evaluate returns it unless forced.
                    leftScreenerResult = XmlHelper.ReadValue(measured, "LeftScreenerResult", ScreenerStatus.Unknown);

                    // Loop through the spike data
                    XmlElement spikeElement = XmlHelper.SelectSingleNode(measured, "SpikeData");
                    XmlNodeList spikeEntries = XmlHelper.SelectNodes(spikeElement, "Point");

                    foreach (XmlElement spikePoint in spikeEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(spikePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(spikePoint, "Y", 0.0);

                        // Add point to list
                        leftSpikeData.Add(new XYPoint(x, y));
                    }

                    // Loop through the probe data
                    XmlElement probeElement = XmlHelper.SelectSingleNode(measured, "ProbeData");
                    XmlNodeList probeEntries = XmlHelper.SelectNodes(probeElement, "Point");

                    foreach (XmlElement probePoint in probeEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(probePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(probePoint, "Y", 0.0);

                        // Add point to list
                        leftProbeData.Add(new XYPoint(x, y));
                    }

                    // Loop through the noise data
                    XmlElement noiseElement = XmlHelper.SelectSingleNode(measured, "NoiseData");
                    XmlNodeList noiseEntries = XmlHelper.SelectNodes(noiseElement, "Point");

                    foreach (XmlElement noisePoint in noiseEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(noisePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(noisePoint, "Y", 0.0);

                        // Add point to list
                        leftNoiseData.Add(new XYPoint(x, y));
                    }

                    // Loop through the OAE response data
                    XmlElement responseElement = XmlHelper.SelectSingleNode(measured, "OaeData");
                    XmlNodeList responseEntries = XmlHelper.SelectNodes(responseElement, "Point");

                    foreach (XmlElement responsePoint in responseEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(responsePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(responsePoint, "Y", 0.0);

                        // Add point to list
                        leftOaeData.Add(new XYPoint(x, y));
                    }

                    // Loop through buffer A entries
                    XmlElement bufferA = XmlHelper.SelectSingleNode(measured, "BufferA");
                    XmlNodeList bufferAEntries = XmlHelper.SelectNodes(bufferA, "Point");

                    foreach (XmlElement bufferAPoint in bufferAEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(bufferAPoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(bufferAPoint, "Y", 0.0);

                        // Add point to list
                        leftBufferA.Add(new XYPoint(x, y));
                    }

                    // Loop through buffer B entries
                    XmlElement bufferB = XmlHelper.SelectSingleNode(measured, "BufferB");
                    XmlNodeList bufferBEntries = XmlHelper.SelectNodes(bufferB, "Point");

                    foreach (XmlElement bufferBPoint in bufferBEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(bufferBPoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(bufferBPoint, "Y", 0.0);

                        // Add point to list
                        leftBufferB.Add(new XYPoint(x, y));
                    }

                }

                // Get Right EarSide Related Data
                if (es == EarSide.Right)
                {
                    rightRunningData.accepted = XmlHelper.ReadValue(measured, "AcceptedSweeps", 0);
                    rightRunningData.rejected = XmlHelper.ReadValue(measured, "RejectedSweeps", 0);
                    rightRunningData.time = XmlHelper.ReadValue(measured, "Time", 0.0);
                    rightRunningData.waverepro = XmlHelper.ReadValue(measured, "WaveReproducability", 0);
                    rightRunningData.fmp = XmlHelper.ReadValue(measured, "FMP", 0);
                    rightRunningData.pressure = XmlHelper.ReadValue(measured, "Pressure", 0);
                    rightPeakPressure = XmlHelper.ReadValue(measured, "PeakPressure", 0);
                    rightRunningData.totalOAEResponse = XmlHelper.ReadValue(measured, "TotalOAEResponse", 0.0);
                    rightRunningData.ABMean = XmlHelper.ReadValue(measured, "ABMean", 0.0);
                    rightRunningData.ABDiff = XmlHelper.ReadValue(measured, "ABDiff", 0.0);
                    rightRunningData.stimLevel = XmlHelper.ReadValue(measured, "StimulusLevel", 0);
                    rightRunningData.stabilityPCT = XmlHelper.ReadValue(measured, "Stability", 0);
                    rightProbeCheckCorrelation = XmlHelper.ReadValue(measured, "ProbeCheckCorrelation", 0);

                    rightScreenerResult = XmlHelper.ReadValue(measured, "RightScreenerResult", ScreenerStatus.Unknown);

                    // Loop through the spike data
                    XmlElement spikeElement = XmlHelper.SelectSingleNode(measured, "SpikeData");
                    XmlNodeList spikeEntries = XmlHelper.SelectNodes(spikeElement, "Point");

                    foreach (XmlElement spikePoint in spikeEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(spikePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(spikePoint, "Y", 0.0);

                        // Add point to list
                        rightSpikeData.Add(new XYPoint(x, y));
                    }

                    // Loop through the probe data
                    XmlElement probeElement = XmlHelper.SelectSingleNode(measured, "ProbeData");
                    XmlNodeList probeEntries = XmlHelper.SelectNodes(probeElement, "Point");

                    foreach (XmlElement probePoint in probeEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(probePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(probePoint, "Y", 0.0);

                        // Add point to list
                        rightProbeData.Add(new XYPoint(x, y));
                    }

                    // Loop through the noise data
                    XmlElement noiseElement = XmlHelper.SelectSingleNode(measured, "NoiseData");
                    XmlNodeList noiseEntries = XmlHelper.SelectNodes(noiseElement, "Point");

                    foreach (XmlElement noisePoint in noiseEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(noisePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(noisePoint, "Y", 0.0);

                        // Add point to list
                        rightNoiseData.Add(new XYPoint(x, y));
                    }

                    // Loop through the OAE response data
                    XmlElement responseElement = XmlHelper.SelectSingleNode(measured, "OaeData");
                    XmlNodeList responseEntries = XmlHelper.SelectNodes(responseElement, "Point");

                    foreach (XmlElement responsePoint in responseEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(responsePoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(responsePoint, "Y", 0.0);

                        // Add point to list
                        rightOaeData.Add(new XYPoint(x, y));
                    }

                    // Loop through buffer A entries
                    XmlElement bufferA = XmlHelper.SelectSingleNode(measured, "BufferA");
                    XmlNodeList bufferAEntries = XmlHelper.SelectNodes(bufferA, "Point");

                    foreach (XmlElement bufferAPoint in bufferAEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(bufferAPoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(bufferAPoint, "Y", 0.0);

                        // Add point to list
                        rightBufferA.Add(new XYPoint(x, y));
                    }

                    // Loop through buffer B entries
                    XmlElement bufferB = XmlHelper.SelectSingleNode(measured, "BufferB");
                    XmlNodeList bufferBEntries = XmlHelper.SelectNodes(bufferB, "Point");

                    foreach (XmlElement bufferBPoint in bufferBEntries)
                    {
                        // Load Point x and y values
                        double x = XmlHelper.ReadValue(bufferBPoint, "X", 0.0);
                        double y = XmlHelper.ReadValue(bufferBPoint, "Y", 0.0);

                        // Add point to list
                        rightBufferB.Add(new XYPoint(x, y));
                    }
                }
            }

            // A test loaded from XML counts as saved.
            isSaved = true;
        }

        /// <summary>
        /// Writes TestName, a copy of the settings, and a Data element holding two RecordedData
        /// entries, left then right. Each entry has its own settings copy, a Measured element, and
        /// empty Calculated and PrivateData elements. Both ears are always written, even when their
        /// lists are empty. Integers use the invariant culture; doubles go through DoubleExtension
        /// with a digit count per field: 2 for time, 1 for levels, 3 for points.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            if (testSettings == null)
            {
                // Nothing is written when there are no settings.
                throw new System.MissingMemberException();
            }

            // Save test name    	
            XmlHelper.AddElement(parent, "TestName", testSettings.Name);

            // Write test settings out
            XmlElement settings = XmlHelper.AddElement(parent, "Settings");
            testSettings.SaveToXML(settings, true);
            XmlElement data = XmlHelper.AddElement(parent, "Data");

            XmlElement recordEntry = XmlHelper.AddElement(data, "RecordedData");
            // The settings are written again inside each record, in addition to the copy at the
            // top level.
            testSettings.SaveToXML(recordEntry, true);


            // Left EarSide

            XmlElement measured = XmlHelper.AddElement(recordEntry, "Measured");
            // EarSide is the text LoadFromXML uses to pick the ear. TestType is written even
            // though loading discards it.
            XmlHelper.AddElement(measured, "EarSide", "Left");
            XmlHelper.AddElement(measured, "TestType", "" + testSettings.Testtype);
            XmlHelper.AddElement(measured, "BulkVersion", "" + BulkVersion);
            XmlHelper.AddElement(measured, "AcceptedSweeps", leftRunningData.accepted.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "RejectedSweeps", leftRunningData.rejected.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "Time", Extensions.DoubleExtension.ToString(leftRunningData.time, 2));
            XmlHelper.AddElement(measured, "WaveReproducability", leftRunningData.waverepro.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "FMP", leftRunningData.fmp.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "Pressure", leftRunningData.pressure.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "PeakPressure", LeftNeutralPressure.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "TotalOAEResponse", Extensions.DoubleExtension.ToString(leftRunningData.totalOAEResponse, 1));
            XmlHelper.AddElement(measured, "ABMean", Extensions.DoubleExtension.ToString(leftRunningData.ABMean, 1));
            XmlHelper.AddElement(measured, "ABDiff", Extensions.DoubleExtension.ToString(leftRunningData.ABDiff, 1));
            XmlHelper.AddElement(measured, "StimulusLevel", leftRunningData.stimLevel.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "Stability", leftRunningData.stabilityPCT.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "ProbeCheckCorrelation", leftProbeCheckCorrelation.ToString(CultureInfo.InvariantCulture));

            // The enum value is written by its name through string concatenation.
            XmlHelper.AddElement(measured, "LeftScreenerResult", leftScreenerResult + "");
            XmlElement spikeList = XmlHelper.AddElement(measured, "SpikeData");
            foreach (XYPoint point in leftSpikeData)
            {
                XmlElement spikePoint = XmlHelper.AddElement(spikeList, "Point");
                XmlHelper.AddElement(spikePoint, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(spikePoint, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement probeList = XmlHelper.AddElement(measured, "ProbeData");
            foreach (XYPoint point in leftProbeData)
            {
                XmlElement probePoint = XmlHelper.AddElement(probeList, "Point");
                XmlHelper.AddElement(probePoint, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(probePoint, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement noiseList = XmlHelper.AddElement(measured, "NoiseData");
            foreach (XYPoint point in leftNoiseData)
            {
                XmlElement noisePoint = XmlHelper.AddElement(noiseList, "Point");
                XmlHelper.AddElement(noisePoint, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(noisePoint, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement oaeList = XmlHelper.AddElement(measured, "OaeData");
            foreach (XYPoint point in leftOaeData)
            {
                XmlElement oaePoint = XmlHelper.AddElement(oaeList, "Point");
                XmlHelper.AddElement(oaePoint, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(oaePoint, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement bufferAList = XmlHelper.AddElement(measured, "BufferA");
            foreach (XYPoint point in leftBufferA)
            {
                XmlElement bufferAPoint = XmlHelper.AddElement(bufferAList, "Point");
                XmlHelper.AddElement(bufferAPoint, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(bufferAPoint, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement bufferBList = XmlHelper.AddElement(measured, "BufferB");
            foreach (XYPoint point in leftBufferB)
            {
                XmlElement bufferBPoint = XmlHelper.AddElement(bufferBList, "Point");
                XmlHelper.AddElement(bufferBPoint, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(bufferBPoint, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }
            
            // Empty placeholders that follow Measured, matching the right record's layout.
            XmlHelper.AddElement(recordEntry, "Calculated");
            XmlHelper.AddElement(recordEntry, "PrivateData");


            // RightSide

            XmlElement recordEntry2 = XmlHelper.AddElement(data, "RecordedData");
            testSettings.SaveToXML(recordEntry2, true);

            // Here Calculated and PrivateData are appended before Measured is filled in, so both
            // records still end up with the same child order.
            XmlElement measured2 = XmlHelper.AddElement(recordEntry2, "Measured");
            XmlHelper.AddElement(recordEntry2, "Calculated");
            XmlHelper.AddElement(recordEntry2, "PrivateData");
            
            XmlHelper.AddElement(measured2, "EarSide", "Right");
            XmlHelper.AddElement(measured2, "TestType", "" + testSettings.Testtype);
            XmlHelper.AddElement(measured2, "BulkVersion", "" + BulkVersion);
            XmlHelper.AddElement(measured2, "AcceptedSweeps", rightRunningData.accepted.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "RejectedSweeps", rightRunningData.rejected.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "Time", Extensions.DoubleExtension.ToString(rightRunningData.time, 2));
            XmlHelper.AddElement(measured2, "WaveReproducability", rightRunningData.waverepro.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "FMP", rightRunningData.fmp.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "Pressure", rightRunningData.pressure.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "PeakPressure", RightNeutralPressure.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "TotalOAEResponse", Extensions.DoubleExtension.ToString(rightRunningData.totalOAEResponse, 1));
            XmlHelper.AddElement(measured2, "ABMean", Extensions.DoubleExtension.ToString(rightRunningData.ABMean, 1));
            XmlHelper.AddElement(measured2, "ABDiff", Extensions.DoubleExtension.ToString(rightRunningData.ABDiff, 1));
            XmlHelper.AddElement(measured2, "StimulusLevel", rightRunningData.stimLevel.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "Stability", rightRunningData.stabilityPCT.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured2, "ProbeCheckCorrelation", rightProbeCheckCorrelation.ToString(CultureInfo.InvariantCulture));
            // Uses the side-specific element name that LoadFromXML reads for the right ear.
            XmlHelper.AddElement(measured2, "RightScreenerResult", rightScreenerResult + "");

            XmlElement spikeListRight = XmlHelper.AddElement(measured2, "SpikeData");
            foreach (XYPoint point in rightSpikeData)
            {
                XmlElement spikePointRight = XmlHelper.AddElement(spikeListRight, "Point");
                XmlHelper.AddElement(spikePointRight, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(spikePointRight, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement probeListRight = XmlHelper.AddElement(measured2, "ProbeData");
            foreach (XYPoint point in rightProbeData)
            {
                XmlElement probePointRight = XmlHelper.AddElement(probeListRight, "Point");
                XmlHelper.AddElement(probePointRight, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(probePointRight, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement noiseListRight = XmlHelper.AddElement(measured2, "NoiseData");
            foreach (XYPoint point in rightNoiseData)
            {
                XmlElement noisePointRight = XmlHelper.AddElement(noiseListRight, "Point");
                XmlHelper.AddElement(noisePointRight, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(noisePointRight, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement oaeListRight = XmlHelper.AddElement(measured2, "OaeData");
            foreach (XYPoint point in rightOaeData)
            {
                XmlElement oaePointRight = XmlHelper.AddElement(oaeListRight, "Point");
                XmlHelper.AddElement(oaePointRight, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(oaePointRight, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement bufferAListRight = XmlHelper.AddElement(measured2, "BufferA");
            foreach (XYPoint point in rightBufferA)
            {
                XmlElement bufferAPointRight = XmlHelper.AddElement(bufferAListRight, "Point");
                XmlHelper.AddElement(bufferAPointRight, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(bufferAPointRight, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }

            XmlElement bufferBListRight = XmlHelper.AddElement(measured2, "BufferB");
            foreach (XYPoint point in rightBufferB)
            {
                XmlElement bufferBPointRight = XmlHelper.AddElement(bufferBListRight, "Point");
                XmlHelper.AddElement(bufferBPointRight, "X", Extensions.DoubleExtension.ToString(point.X, 3));
                XmlHelper.AddElement(bufferBPointRight, "Y", Extensions.DoubleExtension.ToString(point.Y, 3));
            }    
        }
    }
}
