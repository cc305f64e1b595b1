/*
 * Holds a reflex result record and runs a swept probe tone test on one ear as three chained
 * hardware stages: a tympanogram at the pre probe tone frequency, a frequency sweep, and a second
 * tympanogram at the post probe tone frequency. SweptProbeToneTest keeps the stage number in
 * subIndex, and each measurement event passes it with earSide to GetTestDataLine to pick which of
 * six TympanometryTestDataLine objects receives points, peak values and ear volume. In a live run,
 * RunTest starts the first tympanogram, and each successful EndMeasurement starts the next stage
 * until the third reports TestDone. InitHardwareMeasurements builds the same three measurements
 * for replaying synced data; there the handlers only store values, and each end event advances the
 * stage.
 */
namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    using System.Collections.Generic;
    using ZALNERO.Titan.Suite.Impedance.ImpCommon;
    using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
    using ZALNERO.Titan.Suite.Impedance.ImpTestData;
    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Impedance;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZALNERO.Titan.Suite.Impedance.Properties;
    using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

    #region ClassReflexTestDataInfo
    /// <summary>
    /// Plain record for one reflex result point: settings id and grid position used for saving,
    /// ear, test type, reflex and stimulus coordinates, detection label and curve statistics.
    /// </summary>
    public class ReflexTestDataInfo
    {
        private int rtTestId;
        private int row;
        private int col;
        private TestType testType = TestType.ReflexGrowth;
        /// <summary>
        /// The four coordinates start at -1 and keep it until a setter, SetReflexXYPoint or
        /// SetStimulusXYPoint writes them, so a record never given points still shows -1.
        /// </summary>
        private double reflexxData = -1;
        private double reflexyData = -1;
        private double stimulusXData = -1;
        private double stimulusYData = -1;
        private bool isFirstTime = true;
        private bool displayAsGraph = true;
        private EarSide earside = EarSide.Left;
        private string stimulus = "";
        private string level = "";
        /// <summary>
        /// No initializer, so this holds the enum's default value until ReflexDetected is set.
        /// </summary>
        private ReflexLabalMode reflexDetected;
        private double deviationReflexCurve;
        /// <summary>
        /// Starts at -1 like the coordinates, while deviationReflexCurve starts at 0.
        /// </summary>
        private double meanOfArea = -1;
        private bool isEndOfSubReflex;

        public bool IsEndOfSubReflex
        {
            get { return isEndOfSubReflex; }
            set { isEndOfSubReflex = value; }
        }
        public double MeanOfArea
        {
            get { return meanOfArea; }
            set { meanOfArea = value; }
        }

        public double DeviationReflexCurve
        {
            get { return deviationReflexCurve; }
            set { deviationReflexCurve = value; }
        }

        public bool DisplayAsGraph
        {
            get { return displayAsGraph; }
            set { displayAsGraph = value; }
        }
        public ReflexLabalMode ReflexDetected
        {
            get { return reflexDetected; }
            set { reflexDetected = value; }
        }
        public string Level
        {
            get { return level; }
            set { level = value; }
        }
        public string Stimulus
        {
            get { return stimulus; }
            set { stimulus = value; }
        }
        public EarSide Earside
        {
            get { return earside; }
            set { earside = value; }
        }
        /// <summary>
        /// Use for saving to xml data
        /// Set Id of TestSetting belongs to Reflex Db
        /// </summary>
        public int RtTestId
        {
            get { return rtTestId; }
            set { rtTestId = value; }
        }
        /// <summary>
        ///   Use for saving to xml data
        ///   Set Row Id of frequency with stimulus level in grid's Reflex Result Screen
        /// </summary>
        public int Row
        {
            get { return row; }
            set { row = value; }
        }
        /// <summary>
        ///   Use for saving to xml data
        ///   Set Col Id of frequency with stimulus level in grid's Reflex Result Screen
        /// </summary>
        public int Col
        {
            get { return col; }
            set { col = value; }
        }
        /// <summary>
        /// Get or set TestType
        /// </summary>
        public TestType TestType
        {
            get { return testType; }
            set { testType = value; }
        }
        /// <summary>
        /// Get or set ReflexData
        /// </summary>
        public double ReflexXData
        {
            get { return reflexxData; }
            set
            {
                reflexxData = value;
            }
        }

        public double ReflexYData
        {
            get { return reflexyData; }
            set
            {
                reflexyData = value;
            }
        }
        /// <summary>
        /// Get or set Is First Time
        /// </summary>
        public bool IsFirstTime
        {
            get { return isFirstTime; }
            set { isFirstTime = value; }
        }

        public double StimulusXData
        {
            get { return stimulusXData; }
            set
            {
                stimulusXData = value;
            }
        }
        public double StimulusYData
        {
            get { return stimulusYData; }
            set
            {
                stimulusYData = value;
            }
        }
        /// <summary>
        /// Clone 
        /// </summary>
        public ReflexTestDataInfo Clone()
        {
            // Builds a new instance and assigns all seventeen fields one by one; a field added to
            // the class must also be copied here, or clones will carry that field's initial value
            // instead.
            ReflexTestDataInfo rtd = new ReflexTestDataInfo();
            rtd.col = col;
            rtd.row = row;
            rtd.displayAsGraph = displayAsGraph;
            rtd.earside = earside;
            rtd.rtTestId = rtTestId;
            rtd.testType = testType;
            rtd.reflexxData = reflexxData;
            rtd.reflexyData = reflexyData;
            rtd.stimulusXData = stimulusXData;
            rtd.stimulusYData = stimulusYData;
            rtd.isFirstTime = isFirstTime;
            rtd.reflexDetected = reflexDetected;
            rtd.stimulus = stimulus;
            rtd.level = level;
            rtd.deviationReflexCurve = deviationReflexCurve;
            rtd.meanOfArea = meanOfArea;
            rtd.isEndOfSubReflex = isEndOfSubReflex;
            return rtd;
        }
        /// <summary>
        /// Sets both reflex coordinates in one call; SetStimulusXYPoint below does the same for the
        /// stimulus pair.
        /// </summary>
        public void SetReflexXYPoint(double x, double y)
        {
            reflexxData = x;
            reflexyData = y;
        }
        public void SetStimulusXYPoint(double x, double y)
        {
            stimulusXData = x;
            stimulusYData = y;
        }
        public override string ToString()
        {
            // Only the test type name is returned, so all records of the same type show the same
            // text, for example "ReflexGrowth" for a default instance.
            return testType.ToString();
        }
    }//end ReflexTestDataInfo class
    #endregion ClassReflexTestDataInfo

    #region ClassSweptProbeToneTest
    public class SweptProbeToneTest : Test
    {
        /// <summary>
        /// Null until SetTestSettings is called; while it is null InitTest returns before creating
        /// any measurement.
        /// </summary>
        SweptProbeToneSettings testSettings;

        /// <summary>
        /// Created anew in each InitTest call; hwTympMeas serves both the first and third stage,
        /// with only ProbeFrequency changed between them.
        /// </summary>
        ISweptProbeToneMeasurement hwSPTMeas;
        ITympMeasurement hwTympMeas;
        /// <summary>
        /// Set by Stop and by a failed EndMeasurement; cleared at the start of RunTest and
        /// RunManualTest.
        /// </summary>
        private bool IsStopped = false;

        /// <summary>
        /// One line per stage and ear; the TympType tags are set in the constructor and SetTestData
        /// adds the six lines to testData in a fixed order.
        /// </summary>
        TympanometryTestDataLine leftTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine leftPreTympTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine leftPostTympTestDataLine = new TympanometryTestDataLine();

        TympanometryTestDataLine rightTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine rightPreTympTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine rightPostTympTestDataLine = new TympanometryTestDataLine();

       
        public SweptProbeToneTest()
        {
            testType = TestType.SweptProbeTone;

            leftTestDataLine.TympType = "SPT";
            leftPreTympTestDataLine.TympType = "PreTymp";
            leftPostTympTestDataLine.TympType = "PostTymp";

            rightTestDataLine.TympType = "SPT";
            rightPreTympTestDataLine.TympType = "PreTymp";
            rightPostTympTestDataLine.TympType = "PostTymp";
        }

        public override void InitTest()
        {
            // Tymp Measurement
            if (testSettings == null || hardware == null)
                return;

            // Both live measurements send their end event to measurement_EndMeasurement, so one
            // handler sequences all three stages.
            hwTympMeas = hardware.CreateMeasurement<ITympMeasurement>();
            hwTympMeas.NewMeasurement += hwTympMeas_NewMeasurement;
            hwTympMeas.TympResult += hwTympMeas_TympResult;
            hwTympMeas.EarVolumeMeasurement += hwTympMeas_EarVolumeMeasurement;
            hwTympMeas.EndMeasurement += measurement_EndMeasurement;
            hwTympMeas.StartPressure = (double)testSettings.StartPressure;
            hwTympMeas.StopPressure = (double)testSettings.StopPressure;
            // The first stage uses PreProbeToneFrequency; the third stage replaces it with
            // PostProbeToneFrequency in measurement_EndMeasurement before restarting this object.
            hwTympMeas.ProbeFrequency = testSettings.PreProbeToneFrequency;
            hwTympMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            // The stimulus level is fixed here rather than read from the settings, and the sync
            // measurements use the same value.
            hwTympMeas.StimulusLevel = 85.0;

            // Swept Probe Tone Measurement
            hwSPTMeas = hardware.CreateMeasurement<ISweptProbeToneMeasurement>();
            hwSPTMeas.NewMeasurement += hwSPTMeas_NewMeasurement;
            hwSPTMeas.EndMeasurement += measurement_EndMeasurement;
            hwSPTMeas.SweptProbeToneResult += hwSPTMeas_SweptProbeToneResult;

            // Both resolutions are assigned before the sweep type is chosen, so they hold these
            // values even when the interval matches neither branch, in which case SweepType is not
            // assigned here.
            hwSPTMeas.OctaveResolution = 6;
            hwSPTMeas.LinearResolution = 50;
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.LinearTones)
            {
                hwSPTMeas.SweepType = SweepType.Linear;
                hwSPTMeas.LinearResolution = 50;
            }
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.OctaveTones)
            {
                hwSPTMeas.SweepType = SweepType.Logarithmic;
                hwSPTMeas.OctaveResolution = 6;
            }

            hwSPTMeas.StartFrequency = testSettings.StartFreq;
            hwSPTMeas.StopFrequency = testSettings.StopFreq;

            // Test Data 
            testData.SetTestSettings(testSettings.Clone());
            SweptProbeToneTestData spTTempData = (SweptProbeToneTestData)testData;
            // Clear current DataLine 
            spTTempData.ClearTestDataLine(earSide);
        }
        /// <summary>
        /// Default Test Types used TympMeasurement Hw for synchronazing data, If we want to use SPT, we must change
        /// ISweptProbeToneMeasurement instead of ITypMeasurement
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Returns null without hardware; otherwise returns three measurements in stage order
            // (tympanogram, sweep, tympanogram), whose sync handlers store data in the line chosen
            // by subIndex.
            if (hardware == null)
                return null;

            List<IMeasurement> measurementList = new List<IMeasurement>();
            // Tymp Measurement1
            ITympMeasurement hwTympMeasSync = hardware.CreateMeasurement<ITympMeasurement>();
            // The sync handlers store values but never call testObserver, unlike the live
            // handlers.
            hwTympMeasSync.NewMeasurement += hwTympMeas_NewMeasurementFromSyncData;
            hwTympMeasSync.TympResult += hwTympMeas_TympResultFromSyncData;
            hwTympMeasSync.EarVolumeMeasurement += hwTympMeas_EarVolumeMeasurementFromSyncData;
            hwTympMeasSync.EndMeasurement += measurement_EndMeasurementFromSyncData;
            hwTympMeasSync.StartPressure = (double)testSettings.StartPressure;
            hwTympMeasSync.StopPressure = (double)testSettings.StopPressure;
            hwTympMeasSync.ProbeFrequency = testSettings.PreProbeToneFrequency;
            hwTympMeasSync.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            hwTympMeasSync.StimulusLevel = 85.0;
            // AutoStart is taken from the settings' AutoRun and is assigned only on the first
            // measurement of the list.
            hwTympMeasSync.AutoStart = testSettings.AutoRun;
            measurementList.Add(hwTympMeasSync);
            // Swept Probe Tone Measurement
            ISweptProbeToneMeasurement hwMeasSync = hardware.CreateMeasurement<ISweptProbeToneMeasurement>();
            hwMeasSync.NewMeasurement += hwMeas_NewMeasurementFromSyncData;
            hwMeasSync.EndMeasurement += hwMeas_EndMeasurementFromSyncData;
            hwMeasSync.SweptProbeToneResult += hwSPTMeas_SweptProbeToneResultFromSyncData;
            hwMeasSync.OctaveResolution = 6;
            hwMeasSync.LinearResolution = 50;
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.LinearTones)
            {
                hwMeasSync.SweepType = SweepType.Linear;
                hwMeasSync.LinearResolution = 50;
            }
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.OctaveTones)
            {
                hwMeasSync.SweepType = SweepType.Logarithmic;
                hwMeasSync.OctaveResolution = 6;
            }
            hwMeasSync.StartFrequency = testSettings.StartFreq;
            hwMeasSync.StopFrequency = testSettings.StopFreq;
            measurementList.Add(hwMeasSync);
            // Tymp Measurement2
            ITympMeasurement hwMeasSync2 = hardware.CreateMeasurement<ITympMeasurement>();
            // The third measurement reuses the first one's sync handlers; unlike the first, no
            // ProbeFrequency is assigned to it here.
            hwMeasSync2.NewMeasurement += hwTympMeas_NewMeasurementFromSyncData;
            hwMeasSync2.TympResult += hwTympMeas_TympResultFromSyncData;
            hwMeasSync2.EarVolumeMeasurement += hwTympMeas_EarVolumeMeasurementFromSyncData;
            hwMeasSync2.EndMeasurement += measurement_EndMeasurementFromSyncData;
            hwMeasSync2.StartPressure = (double)testSettings.StartPressure;
            hwMeasSync2.StopPressure = (double)testSettings.StopPressure;
            hwMeasSync2.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            hwMeasSync2.StimulusLevel = 85.0;
            measurementList.Add(hwMeasSync2);

            // When the caller asks for it, the current ear's lines are passed to ClearTestDataLine
            // before the replayed data arrives.
            if (createTestDataToSyncData)
            {
                // Test Data 
                SweptProbeToneTestData spTTempData = (SweptProbeToneTestData)testData;
                // Clear current DataLine 
                spTTempData.ClearTestDataLine(earSide);
            }
            // Starting at 0 makes the first measurement's data land in the stage 0 lines; each end
            // event then moves it to 1 and 2.
            subIndex = 0;
            return measurementList;
        }

        /// <summary>
        /// On a nonzero error code the sequence ends: subIndex becomes -1, IsStopped is set, a
        /// running measurement is stopped and the code is reported. On success the finished stage
        /// is reported and the switch starts the next one.
        /// </summary>
        private void measurement_EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                // Stop
                subIndex = -1;
                IsStopped = true;
                if (measurement != null && measurement.Running)
                {
                    measurement.Stop();
                }
                MessageHandler.Instance().Report(errorCode, null);
            }
            else
            {
                // SubTestDone is called before the switch increments subIndex, so it reports the
                // stage that has just ended.
                testObserver.SubTestDone(subIndex);

                switch (subIndex)
                {
                    // Stage 0 is done, so the sweep starts as stage 1; a start failure is only
                    // reported, and subIndex stays at 1.
                    case 0: subIndex++;

                        testObserver.SubTestStart(subIndex);
                        measurement = hwSPTMeas;

                        try
                        {
                            measurement.Start();
                        }
                        catch (MeasurementRunningException e)
                        {
                            MessageHandler.Instance().Report(
                                Resources.str_MeasurementRunning, MessagePriority.Error, e);
                        }
                        catch (HardwareErrorException e)
                        {
                            MessageHandler.Instance().Report(Resources.str_HardwareError,
                                MessagePriority.Error, e);
                        }
                        break;
                    case 1:
                        subIndex++;

                        testObserver.SubTestStart(subIndex);
                        // Stage 1 is done, so the tympanogram runs again as stage 2 at
                        // PostProbeToneFrequency. If the sweep reported a crossover of 1000,
                        // hwSPTMeas_SweptProbeToneResult has already stored 1000 here, and the
                        // third stage runs at 1000.
                        hwTympMeas.ProbeFrequency = testSettings.PostProbeToneFrequency;
                        measurement = hwTympMeas;

                        try
                        {
                            measurement.Start();
                        }
                        catch (MeasurementRunningException e)
                        {
                            MessageHandler.Instance().Report(Resources.str_MeasurementRunning,
                                MessagePriority.Error, e);
                        }
                        catch (HardwareErrorException e)
                        {
                            MessageHandler.Instance().Report(Resources.str_HardwareError,
                                MessagePriority.Error, e);
                        }
                        break;
                    case 2:
                        // The third stage ended, so the whole test is reported done and subIndex
                        // goes to -1, where Stop and the next RunTest also leave or reset it.
                        testObserver.TestDone(testIndex, 0);
                        subIndex = -1;
                        break;

                }
            }
        }



        /// <summary>
        /// Ear volume is stored in the current stage's line for this ear, with no observer
        /// notification.
        /// </summary>
        private void hwTympMeas_EarVolumeMeasurement(double volume)
        {
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);

            tympTestDataLine.EarChannelVolume = volume;

        }
        /// <summary>
        /// Test results
        /// </summary>
        private void hwTympMeas_TympResult(double peakPressure, double peakCompliance,
            double volumeGradient, double pressureGradient)
        {
            // Peak pressure, peak compliance and both gradients go to the current stage's line,
            // and DataReady then receives the stage number.
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);

            tympTestDataLine.PeakPressure = peakPressure;
            tympTestDataLine.PeakCompliance = peakCompliance;
            tympTestDataLine.VolumeGradient = volumeGradient;
            tympTestDataLine.PressureGradient = pressureGradient;

            testObserver.DataReady(subIndex);
        }
        /// <summary>
        /// New Measurement 
        /// </summary>
        private void hwTympMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);
            // Each point is stored with pressure as X and impedance as Y, and the phase is
            // appended alongside it.
            tympTestDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            tympTestDataLine.ResultData.AddPhase(phase);
            // Every tympanogram point reports DataReady(0), whereas the sweep handler passes the
            // value returned by AddXYPoint.
            testObserver.DataReady(0);
        }
        /// <summary>
        /// End Measurement 
        /// </summary>
        private void hwSPTMeas_EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
                MessageHandler.Instance().Report(errorCode, null);
            else if (subIndex >= 2 || IsStopped)
            {
                testObserver.TestDone(testIndex, subIndex);
                subIndex = -1;
            }
            else
                testObserver.SubTestDone(subIndex);
        }

        private void hwSPTMeas_NewMeasurement(int frequency, double impedance, double phase)
        {
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);
            // The integer frequency becomes the X value, so sweep points share the XY store with
            // the pressure-based tympanogram points, each in its own line.
            int addPointRes = tympTestDataLine.ResultData.AddXYPoint(
                new XYPoint((double)frequency, impedance));

            tympTestDataLine.ResultData.AddPhase(phase);
            // DataReady receives whatever AddXYPoint returned for this point.
            testObserver.DataReady(addPointRes);
        }
        /// <summary>
        /// Swept Probe result
        /// </summary>
        private void hwSPTMeas_SweptProbeToneResult(int crossOverFrequency)
        {
            // The crossover is written to the test's own settings, which the third stage reads,
            // and to the settings held by testData, which the stored results carry.
            testSettings.PostProbeToneFrequency = crossOverFrequency;
            ((SweptProbeToneSettings)testData.GetTestSettings()).PostProbeToneFrequency = crossOverFrequency;
        }
        /// <summary>
        /// Run Test
        /// </summary>
        public override void RunTest()
        {
            // The stop flag is cleared first, then InitTest rebuilds and configures the
            // measurements from the current settings before stage 0 begins.
            IsStopped = false;
            InitTest();
            subIndex = 0;
            // The observer hears that the test and its first sub-test start before the hardware is
            // started.
            testObserver.StartTest(testIndex, subIndex);
            testObserver.SubTestStart(subIndex);
            measurement = hwTympMeas;

            try
            {
                // A start failure is reported, but subIndex stays at 0 and no end event from this
                // call advances the stages.
                measurement.Start();
            }
            catch (MeasurementRunningException e)
            {
                MessageHandler.Instance().Report(Resources.str_MeasurementRunning,
                    MessagePriority.Error, e);
            }
            catch (HardwareErrorException e)
            {
                MessageHandler.Instance().Report(Resources.str_HardwareError,
                    MessagePriority.Error, e);
            }
        }

        /// <summary>
        /// Set Test Data
        /// </summary>
        public override void SetTestData(TestData td)
        {
            // Positions 0 to 5 become pre left, pre right, sweep left, sweep right, post left and
            // post right; SetTestDataFromActual reads the lines back by these same positions.
            testData = td;
            testData.AddTestDataLine(leftPreTympTestDataLine);
            testData.AddTestDataLine(rightPreTympTestDataLine);
            testData.AddTestDataLine(leftTestDataLine);
            testData.AddTestDataLine(rightTestDataLine);
            testData.AddTestDataLine(leftPostTympTestDataLine);
            testData.AddTestDataLine(rightPostTympTestDataLine);
        }
        /// <summary>
        /// Set TestData From Actual
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            testData = td;
            // The constructor's lines are replaced by those already held in td, so later handlers
            // write into the loaded lines. Each cast throws InvalidCastException if the line at
            // that position is not a TympanometryTestDataLine.
            leftPreTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(0);
            rightPreTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(1);
            leftTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(2);
            rightTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(3);
            leftPostTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(4);
            rightPostTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(5);
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            return "SweptProbeTone";
        }
        /// <summary>
        /// Setting Test Setting
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            // The cast throws InvalidCastException for any other settings type; a null argument is
            // stored as null.
            testSettings = (SweptProbeToneSettings)ts;
        }
        /// <summary>
        /// Get Test Setting
        /// </summary>
        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }
        public override void EndOfSubTest(int testID)
        {
            // Does nothing; stage progression is driven by measurement_EndMeasurement instead.
            return;
        }
        /// <summary>
        /// Overrides Stop 
        /// </summary>
        public override void Stop()
        {
            // The flag is always set, but the measurement is stopped and subIndex reset to -1 only
            // when a measurement exists and is running.
            IsStopped = true;
            if (measurement != null && measurement.Running)
            {
                measurement.Stop();
                subIndex = -1;
            }
        }
        public override void RunManualTest()
        {
            // Both values are set again by RunTest, which clears IsStopped and puts subIndex at 0
            // before starting.
            subIndex = -1;
            IsStopped = false;
            RunTest();
        }
        public override void StopManualTest()
        {
            // A manual stop goes through the same path as Stop.
            Stop();
        }

        private void measurement_EndMeasurementFromSyncData(int errorCode)
        {
            // The error code is not examined; every end event moves to the next stage, so the list
            // order tympanogram, sweep, tympanogram maps to stages 0, 1 and 2.
            subIndex++;
        }

        private void hwTympMeas_EarVolumeMeasurementFromSyncData(double volume)
        {
            // Replayed ear volume goes to the line of the current stage and ear.
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);

            tympTestDataLine.EarChannelVolume = volume;
        }

        private void hwTympMeas_TympResultFromSyncData(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient)
        {
            // Replayed peak values are stored in the same way as in the live handler, but no
            // DataReady is sent.
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);

            tympTestDataLine.PeakPressure = peakPressure;
            tympTestDataLine.PeakCompliance = peakCompliance;
            tympTestDataLine.VolumeGradient = volumeGradient;
            tympTestDataLine.PressureGradient = pressureGradient;
        }

        private void hwTympMeas_NewMeasurementFromSyncData(double pressure, double impedance, double phase)
        {
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            // Replayed tympanogram points use pressure as X and impedance as Y, with the phase
            // appended alongside, and send no notification.
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);
            tympTestDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            tympTestDataLine.ResultData.AddPhase(phase);
        }

        private void hwMeas_EndMeasurementFromSyncData(int errorCode)
        {
            // As in the tympanogram sync handler, the sweep's end advances subIndex whatever the
            // error code.
            subIndex++;
        }

        private void hwMeas_NewMeasurementFromSyncData(int frequency, double impedance, double phase)
        {
            SweptProbeToneTestData sptData = (SweptProbeToneTestData)testData;
            // Replayed sweep points use the frequency as X, as in the live sweep handler.
            TympanometryTestDataLine tympTestDataLine = sptData.GetTestDataLine(subIndex, earSide);
            tympTestDataLine.ResultData.AddXYPoint(
                new XYPoint((double)frequency, impedance));
            tympTestDataLine.ResultData.AddPhase(phase);

        }

        private void hwSPTMeas_SweptProbeToneResultFromSyncData(int crossOverFrequency)
        {
            // During replay the crossover also updates both settings objects, as in the live run.
            testSettings.PostProbeToneFrequency = crossOverFrequency;
            ((SweptProbeToneSettings)testData.GetTestSettings()).PostProbeToneFrequency = crossOverFrequency;
        }
        /// <summary>
        /// For syncing data
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // Sets the ear whose lines the sync handlers write into, so it needs to be called
            // before replaying that ear's measurements.
            this.earSide = eSide;
        }
    }
    #endregion ClassSweptProbeToneTest
}
