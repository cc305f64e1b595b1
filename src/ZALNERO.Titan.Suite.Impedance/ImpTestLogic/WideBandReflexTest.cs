/*
 * Runs a wide-band acoustic reflex test on the measurement hardware and fills a matrix of results
 * for each ear, with one row per sub-reflex setting and one column per stimulus level. SetTestData
 * builds the level columns and both matrices. RunTest then picks the next row marked AutoRun,
 * checks its levels, configures the shared hwMeas through InitMeasurement, puts a fresh data line
 * in every column of that row and starts the measurement. Hardware events come back per row in
 * turn: reflex start clears a cell, signal packets add wave points, a result adds the reflex and
 * frequency curves, end of sub-reflex labels the cell, and end of measurement finishes the row or
 * the whole test. A manual path measures one chosen cell with its own handlers, and a sync path
 * builds one measurement per row whose handlers fill the matrix without messaging the observer.
 * measurementCounter, ColIndex and isFirstTime are shared by all these handlers and tie each event
 * to its cell.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.Properties;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class WideBandReflexTest : Test
    {
        #region Local attributes

        /// <summary>
        /// Active settings. SetTestSettings points leftTestSettings and rightTestSettings at this
        /// same object, so stimulus, output and mode are read from here while start and stop levels
        /// are read through the per-side fields.
        /// </summary>
        private WideBandReflexSettings testSettings;
        /// <summary>
        /// Row of SubReflexSettingsList being measured, where -1 means no row is active. RunTest
        /// increments it before searching, so a new run starts its search at row 0.
        /// </summary>
        private int measurementCounter = -1;
        /// <summary>
        /// Lets testObserver.StartTest fire only once per run. EndMeasurement on the last row,
        /// Stop, the EarSide setter and the end of sync data reset it.
        /// </summary>
        private bool IsStartCalled;
        private WideBandReflexSettings leftTestSettings;
        private WideBandReflexSettings rightTestSettings;
        /// <summary>
        /// Measurement the live and manual handlers are attached to. The same object is also stored
        /// in the base measurement field, which RunTest, Stop and the manual checks use.
        /// </summary>
        private ZenveNo.GeneralHardware.Impedance.WBT.IWideBandReflexMeasurement hwMeas;
        /// <summary>
        /// Stimulus levels in column order, one per matrix column. The handlers turn a reported
        /// level into a column through its index in this list.
        /// </summary>
        private List<int> levelList;
        /// <summary>
        /// Result matrices per ear, indexed by row and column. They are assigned by SetTestData or
        /// SetTestDataFromActual, and the handlers read them through GetTestData.
        /// </summary>
        private WideBandReflexMatrixData reflexMatrixDataLeft;
        private WideBandReflexMatrixData reflexMatrixDataRight;
        /// <summary>
        /// Data line of the cell measured by RunManualTest. The manual handlers write into it
        /// directly.
        /// </summary>
        private WideBandReflexTestDataLine manualRTDL;

        /// <summary>
        /// Matrix size from the last build. After SetTestData or SetTestDataFromActual, numberOfCol
        /// equals levelList.Count, because both count one column per level they add.
        /// </summary>
        private int numberOfRow;
        private int numberOfCol;
        /// <summary>
        /// Start level of the last manual run, stored by RunManualTest.
        /// </summary>
        private int manualLevel;

        /// <summary>
        /// Output and stimulus of the last manual run. They hold the value -1 until RunManualTest
        /// assigns them.
        /// </summary>
        private ZALNERO.Titan.Suite.Impedance.Enums.Output manualOut = (Enums.Output)(-1);
        private ZALNERO.Titan.Suite.Impedance.Enums.Stimulus manualStim = (Enums.Stimulus)(-1);
        /// <summary>
        /// Ear of the manual cell. The manual handlers use it to pick the left or right matrix.
        /// </summary>
        private EarSide manualEarSide = EarSide.Left;
        /// <summary>
        /// True until the first wave packet of a sub-test has been sent. RunTest, RunManualTest,
        /// EndManualMeasurement and the automatic end-of-sub-reflex handler set it back to true.
        /// </summary>
        private bool isFirstTime;
        /// <summary>
        /// Column of the current cell, shared across handlers. A packet with level 0 keeps the
        /// previous column, and -1 marks a level that has no column.
        /// </summary>
        private int ColIndex;
        /// <summary>
        /// Cell chosen for the manual run. Both stay 0 until RunManualTest sets them.
        /// </summary>
        private int manualRow;
        private int manualCol;

        /// <summary>
        /// Copied into every automatic result message as BiggestValueInTheCurve.
        /// </summary>
        private double biggestValueInTheCurve;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the test type and creates an empty level list. The list starts with room for five
        /// levels and grows as needed.
        /// </summary>
        public WideBandReflexTest()
        {
            testType = Enums.TestType.WideBandReflex;
            levelList = new List<int>(5);
            IsStartCalled = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Attaches the live handlers to a new hardware measurement. If a row is already active, it
        /// also applies that row's settings; with measurementCounter at -1 only the measurement is
        /// created.
        /// </summary>
        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Copies the settings of the row at measurementCounter into hwMeas. It does nothing when
        /// no measurement exists or the counter is outside the list, so it can be called before a
        /// row is chosen.
        /// </summary>
        private void InitMeasurement()
        {
            if (hwMeas == null)
                return;
            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

                if (earSide == EarSide.Left)
                {
                    // Outside growth mode a row measures a single level: MaxLevel equals
                    // StartLevel and LevelStep is 0. For example, StartLevel 85 gives the one
                    // level 85.
                    if (!testSettings.IsReflexGrowthMode)
                    {
                        hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelStep = 0;
                    }
                    else
                    {
                        // In growth mode the hardware steps from StartLevel to StopLevel by
                        // LevelIncrease. Start 70, stop 90 and step 5 give 70, 75, 80, 85 and 90.
                        hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelStep = testSettings.LevelIncrease;
                    }
                }
                else // (earSide == EarSide.Right)
                {
                    // The right ear follows the left branch but reads its levels from
                    // rightTestSettings.
                    hwMeas.StartLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    if (!testSettings.IsReflexGrowthMode)
                    {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelStep = 0;
                    }
                    else
                    {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelStep = testSettings.LevelIncrease;
                    }
                }
                // Pressure is the ear's neutral tympanometry pressure plus the advanced offset,
                // clamped by GetTestPressure.
                hwMeas.Pressure = GetTestPressure();
                if (testSettings.IsReflexGrowthMode)
                {
                    hwMeas.ReflexType = ZenveNo.GeneralHardware.Impedance.WBT.ReflexType.Growth;
                }
                else
                {
                    hwMeas.ReflexType = ZenveNo.GeneralHardware.Impedance.WBT.ReflexType.Ipsi;
                }
                hwMeas.Output = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
                // Start and stop mode both follow the one stop criterion: MANUAL gives Manual, and
                // anything else gives Automatic.
                hwMeas.StartMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
                hwMeas.StopMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
                hwMeas.SignalType = ConvertStimulusTypeToWBRhwEnum(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

                // These three age categories select the hardware's LessThanOrEqualSeven group, and
                // every other category selects GreaterThanSeven.
                if (testSettings.AgeCategory == AgeCategory.Infant7m24m

                    || testSettings.AgeCategory == AgeCategory.Child1
                    || testSettings.AgeCategory == AgeCategory.Child2)
                {
                    hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.LessThanOrEqualSeven;
                }
                else
                {
                    hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.GreaterThanSeven;
                }
                // The pressure is also stored in the settings, and PrepareSyncDataChangeSide reads
                // it back as the pressure of every line it prepares.
                testSettings.TestPressure = GetTestPressure();
            }
        }

        /// <summary>
        /// Maps the suite stop criterion to a hardware mode, where only MANUAL maps to Manual.
        /// </summary>
        private StartStopMode ConvertStopModeHWEnum(StopCriteria scEnum)
        {
            if (scEnum == StopCriteria.MANUAL)
                return StartStopMode.Manual;

            return StartStopMode.Automatic;
        }

        /// <summary>
        /// Maps a suite test type to a hardware reflex type. ReflexThreshold gives Ipsi, while
        /// ReflexGrowth, WideBandReflex and any other type give Growth.
        /// </summary>
        private ReflexType ConvertReflexTestTypeToHW_WBR_Enum(TestType testType)
        {
            switch (testType)
            {
                case TestType.ReflexGrowth:
                    return ReflexType.Growth;

                case TestType.WideBandReflex:
                    return ReflexType.Growth;

                case TestType.ReflexThreshold:
                    return ReflexType.Ipsi;

                default:
                    break;
            }
            return ReflexType.Growth;
        }

        /// <summary>
        /// Creates the live measurement and subscribes the automatic handlers. Without hardware it
        /// returns at once, and hwMeas keeps whatever it held before.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware == null)
            {
                return;
            }

            hwMeas = hardware.CreateMeasurement<IWideBandReflexMeasurement>();
            measurement = hwMeas;
            hwMeas.NewMeasurement += new NewWideBandReflexMeasurement(reflexMeas_NewMeasurement);
            hwMeas.NewMeasuredSignal += new NewWideBandRefelxSignal(hwMeas_NewMeasuredSignal);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
            hwMeas.NewReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            hwMeas.EndOfSubReflex += new EndOfSubReflexDelegate(hwMeas_EndOfSubReflex);
        }

        /// <summary>
        /// Adds one packet of the running wave to the cell at the current row and the column of the
        /// reported level. It then sends the packet to the control as wave data only.
        /// </summary>
        private void hwMeas_NewMeasuredSignal(int startTime, int endtime, double[] minimumSignalStrength, double[] maximumSignalStrength, int stimulusLevel)
        {
            if (isManualMode)
                return;

            // A level of 0 keeps the column from the previous packet. A level missing from
            // levelList sets ColIndex to -1, and the packet is dropped, as it has no cell.
            if (stimulusLevel != 0)
            {
                ColIndex = levelList.IndexOf(Convert.ToInt32(stimulusLevel));
            }
            if (ColIndex == -1)
            {
                return;
            }


            // Samples are spread evenly between startTime and endtime, with step = (end - start) /
            // count. With start 100, end 200 and 50 samples the step is 2 and the points sit at
            // 100, 102, ..., 198; if start equals end the step stays 1.
            double stepTS = (double)startTime;
            double endTS = (double)endtime;
            double xTS = (double)startTime;
            double nStepTS = 1;
            double numberOfSample = minimumSignalStrength.Length;

            WideBandReflexTestDataLine testLine = null;

            if (EarSide == EarSide.Left)
            {
                testLine = (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);
            }
            else
            {
                testLine = (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);
            }

            // An empty packet, or a cell with no data line of this type, is dropped before any
            // message is sent.
            if (numberOfSample == 0 || testLine == null)
            {
                return;
            }

            if ((endTS - stepTS != 0) && numberOfSample != 0)
            {
                nStepTS =
                    (endTS - stepTS) / numberOfSample;
            }

            // Each x gets two points, the minimum and then the maximum, so a packet of n samples
            // adds 2n points to the same curve.
            for (int i = 0; i < minimumSignalStrength.Length; i++)
            {
                testLine.AddWaveAcquisitionCurveMinimum(new XYPoint(xTS, minimumSignalStrength[i]));
                testLine.AddWaveAcquisitionCurveMinimum(new XYPoint(xTS, maximumSignalStrength[i]));
                xTS += nStepTS;
            }

            var testInfo = new WBReflexTestDataInfo();
            testInfo.Row = measurementCounter;
            testInfo.Col = ColIndex;
            testInfo.TestType = testType;
            testInfo.RtTestId = testIndex;
            testInfo.Earside = earSide;
            // Only the first packet after a sub-test begins is flagged as first, and the flag is
            // cleared here for the packets that follow.
            testInfo.IsFirstTime = isFirstTime;
            isFirstTime = false;
            testInfo.IsWaveDataOnly = true;
            // The message carries the whole curve gathered so far in the cell, not only this
            // packet.
            testInfo.SetWaveXYPoint(startTime, endtime, testLine.GetCopyOfWaveAcquisitionCurveMinimum());

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(testInfo);
            }
        }

        /// <summary>
        /// For sync data, builds one hardware measurement per settings row, each set up like
        /// InitMeasurement for its row and wired to the FromSyncData handlers. It returns null
        /// without hardware. measurementCounter is set to 0 so the handlers start on the first row.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
            {
                return null;
            }

            measurementCounter = 0;
            List<IMeasurement> measurements = new List<IMeasurement>();
            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                // Each measurement gets its own subscriptions, but all of them write through the
                // shared measurementCounter and ColIndex.
                IWideBandReflexMeasurement _hwMeas = hardware.CreateMeasurement<IWideBandReflexMeasurement>();

                _hwMeas.NewMeasurement += new NewWideBandReflexMeasurement(reflexMeas_NewMeasurementFromSyncData);
                _hwMeas.NewMeasuredSignal += new NewWideBandRefelxSignal(NewMeasuredSignalFromSyncData);
                _hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);
                _hwMeas.NewReflexStart += new ReflexStartDelegate(ReflexStartFromSyncData);
                _hwMeas.EndOfSubReflex += new EndOfSubReflexDelegate(EndOfSubReflexFromSyncData);

                _hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);
                // InitMeasurement does not set AutoStart, but here it follows
                // testSettings.AutoRun.
                _hwMeas.AutoStart = testSettings.AutoRun;

                // Levels follow the same rule as InitMeasurement: one level outside growth mode,
                // and a start-to-stop ramp by LevelIncrease in growth mode.
                if (earSide == EarSide.Left)
                {
                    if (!testSettings.IsReflexGrowthMode)
                    {
                        _hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[i].StartLevel;
                        _hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[i].StartLevel;
                        _hwMeas.LevelStep = 0;
                    }
                    else
                    {
                        _hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[i].StartLevel;
                        _hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[i].StopLevel;
                        _hwMeas.LevelStep = testSettings.LevelIncrease;
                    }
                }
                else // (earSide == EarSide.Right)
                {
                    _hwMeas.StartLevel = rightTestSettings.SubReflexSettingsList[i].StartLevel;
                    if (!testSettings.IsReflexGrowthMode)
                    {
                        _hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[i].StartLevel;
                        _hwMeas.LevelStep = 0;
                    }
                    else
                    {
                        _hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[i].StopLevel;
                        _hwMeas.LevelStep = testSettings.LevelIncrease;
                    }
                }
                if (testSettings.IsReflexGrowthMode)
                {
                    _hwMeas.ReflexType = ZenveNo.GeneralHardware.Impedance.WBT.ReflexType.Growth;
                }
                else
                {
                    _hwMeas.ReflexType = ZenveNo.GeneralHardware.Impedance.WBT.ReflexType.Ipsi;
                }
                _hwMeas.Output = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
                _hwMeas.StartMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
                _hwMeas.StopMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
                _hwMeas.SignalType = ConvertStimulusTypeToWBRhwEnum(testSettings.SubReflexSettingsList[i].Stimulus);

                if (testSettings.AgeCategory == AgeCategory.Infant7m24m

                    || testSettings.AgeCategory == AgeCategory.Child1
                    || testSettings.AgeCategory == AgeCategory.Child2)
                {
                    _hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.LessThanOrEqualSeven;
                }
                else
                {
                    _hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.GreaterThanSeven;
                }

                measurements.Add(_hwMeas);
            }
            // An empty row list also gives null, the same as missing hardware.
            if (measurements.Count == 0)
                return null;

            return measurements;
        }

        /// <summary>
        /// Runs when the hardware begins a reflex. It clears the target cell's control and data
        /// line and records the pressure the hardware reports. In manual mode the target is the
        /// manual cell on manualEarSide; otherwise it is the cell at measurementCounter and the
        /// column of the level.
        /// </summary>
        void hwMeas_ReflexStart(double level, double pressure)
        {
            if (isManualMode)
            {
                if (testObserver != null && 0 <= manualRow && 0 <= manualCol)
                {
                    testObserver.ClearControl(manualRow, manualCol);
                    if (manualEarSide == EarSide.Left)
                    {
                        (reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();
                        (reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).Pressure = pressure;
                    }
                    else
                    {
                        (reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();
                        (reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).Pressure = pressure;
                    }
                }
                return;
            }

            // A level of 0 keeps the previous column. A level not in levelList gives -1, which the
            // check below skips.
            if (level != 0)
            {
                ColIndex = levelList.IndexOf((int)level);
            }

            if (testObserver != null && 0 <= measurementCounter && 0 <= ColIndex)
            {
                testObserver.ClearControl(measurementCounter, ColIndex);
                if (EarSide == EarSide.Left)
                {
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).Pressure = pressure;
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();
                    (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).Pressure = pressure;
                }
            }
        }

        public override string ToString()
        {
            return "WideBandReflexTest";
        }

        /// <summary>
        /// Moves on to the next sub-test by running the next AutoRun row.
        /// </summary>
        public override void EndOfSubTest(int testID)
        {
            RunTest();
        }

        /// <summary>
        /// Handles the end of one sub-reflex in automatic mode. It records a detected reflex with
        /// LogicManager, labels the cell reflex or noReflex, and sends the label to the control.
        /// </summary>
        void hwMeas_EndOfSubReflex(bool reflexDetected, double meanOfArea, double deviation)
        {
            if (isManualMode)
                return;

            // The next wave packet starts a new curve, so the flag is raised again, and the
            // message below also carries it as true.
            isFirstTime = true;
            var rlm = ReflexLabalMode.undifined;
            DetectedReflexInfo detectedReflexInfo;

            if (!reflexDetected)
            {
                rlm = ReflexLabalMode.noReflex;
            }
            else
            {
                rlm = ReflexLabalMode.reflex;

                // A detected reflex is recorded even when the column is unknown.
                // DetectedReflexLevel is filled only when ColIndex lies inside levelList.
                detectedReflexInfo = new DetectedReflexInfo();

                detectedReflexInfo.EarSide = earSide;
                detectedReflexInfo.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                detectedReflexInfo.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                detectedReflexInfo.TestStopCriteria = testSettings.TestStopCriteria;
                detectedReflexInfo.StartLevel = testSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                detectedReflexInfo.IncreaseLevel = testSettings.LevelIncrease;

                if (ColIndex >= 0 && ColIndex < levelList.Count)
                {
                    detectedReflexInfo.DetectedReflexLevel = levelList[ColIndex];
                }

                LogicManager.Instance().AddDetectedReflex(detectedReflexInfo);
            }

            // A level missing from levelList has no cell to label.
            if (ColIndex == -1)
            {
                return;
            }

            // The label goes into the last data line of the cell for the current ear.
            if (EarSide == EarSide.Left)
            {
                (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).ReflexDetected = rlm;
            }
            else
            {
                (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).ReflexDetected = rlm;
            }

            var testInfo = new WBReflexTestDataInfo();

            testInfo.ReflexDetected = rlm;
            testInfo.Row = measurementCounter;
            testInfo.Col = ColIndex;
            testInfo.TestType = testType;
            testInfo.RtTestId = testIndex;
            testInfo.Earside = earSide;
            testInfo.IsFirstTime = isFirstTime;
            testInfo.IsWaveDataOnly = false;

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(testInfo);
            }
        }

        /// <summary>
        /// Ends one row of the automatic run. A non-zero errorCode is reported and nothing else
        /// changes. On the last row the counter is reset and the test is done; otherwise the
        /// observer is told the sub-test is done, unless the test was stopped.
        /// </summary>
        public override void EndMeasurement(int errorCode)
        {
            if (isManualMode)
                return;

            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            // With 3 rows, the end of row 2 gives 2 + 1 == 3, so the test ends. TestDone receives
            // -1 because the counter is reset first.
            if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
            {
                measurementCounter = -1;
                testObserver.TestDone(testIndex, measurementCounter);
                IsStartCalled = false;
            }
            else
            {
                // When stopped, the counter steps back one so that RunTest's increment lands on
                // the same row again. For example, row 1 becomes 0, and the next RunTest starts
                // its search at 1.
                if (testState != TitanTestState.Stoped)
                    testObserver.SubTestDone(measurementCounter);
                else
                    measurementCounter--;
            }

        }

        /// <summary>
        /// Stores a finished measurement in the cell for the reported level. The reflex curve is
        /// laid out in time the same way as the wave packets, and the frequency curve pairs each
        /// frequency with its absorbance.
        /// </summary>
        private void reflexMeas_NewMeasurement(double[] frequencies, double[] absorbanceData, int startTime, int endTime, double[] reflexData, int stimulusLevel)
        {
            if (isManualMode)
                return;

            // A level missing from levelList has no cell, and its result is dropped.
            if (stimulusLevel != 0)
            {
                ColIndex = levelList.IndexOf(Convert.ToInt32(stimulusLevel));
            }
            if (ColIndex == -1)
            {
                return;
            }

            double stepTS = (double)startTime;
            double endTS = (double)endTime;
            double xTS = (double)startTime;
            double nStepTS = 1;
            double numberOfSample = reflexData.Length;

            WideBandReflexTestDataLine testLine = null;

            if (EarSide == EarSide.Left)
            {
                testLine = (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);
            }
            else
            {
                testLine = (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);
            }

            if (numberOfSample == 0 || testLine == null)
            {
                return;
            }

            if ((endTS - stepTS != 0) && numberOfSample != 0)
            {
                nStepTS =
                    (endTS - stepTS) / numberOfSample;
            }

            for (int i = 0; i < reflexData.Length; i++)
            {
                testLine.ResultData.AddXYPoint(new XYPoint(xTS, reflexData[i]));
                xTS += nStepTS;
            }

            // The frequency curve is skipped when the two arrays differ in length, while the time
            // curve is still stored and sent.
            if (frequencies.Length == absorbanceData.Length)
            {
                for (int i = 0; i < frequencies.Length; i++)
                {
                    testLine.AddFrequencyDomainCurveXYPoint(new XYPoint(frequencies[i], absorbanceData[i]));
                }
            }

            var testInfo = new WBReflexTestDataInfo();

            testInfo.Row = measurementCounter;
            testInfo.Col = ColIndex;
            testInfo.TestType = testType;
            testInfo.RtTestId = testIndex;
            testInfo.Earside = earSide;
            // A full result message is always flagged as first, unlike the wave packets.
            testInfo.IsFirstTime = true;
            testInfo.IsWaveDataOnly = false;
            testInfo.SetReflexDataList(testLine.ResultData.GetCopyOfDataList(true));
            testInfo.SetFrequencyDataList(testLine.GetCopyOfFrequencyDomainCurve());
            testInfo.BiggestValueInTheCurve = biggestValueInTheCurve;

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(testInfo);
            }
        }

        /// <summary>
        /// The cast gives null for settings of another type. Left, right and main settings become
        /// one object, so a change through one side shows in the other until a LeftTestSettings or
        /// RightTestSettings setter replaces it.
        /// </summary>
        public override void SetTestSettings(ImpSettingsData.TestSettings ts)
        {
            testSettings = ts as WideBandReflexSettings;
            leftTestSettings = testSettings;
            rightTestSettings = testSettings;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings as TestSettings;
        }

        /// <summary>
        /// Returns the settings of one side, which are the main settings unless a side setter
        /// replaced them.
        /// </summary>
        public override TestSettings GetTestSettings(EarSide side)
        {
            if (side == EarSide.Left)
                return leftTestSettings as TestSettings;
            else
                return rightTestSettings as TestSettings;
        }

        /// <summary>
        /// Binds the test data and rebuilds the level columns and both ear matrices from the
        /// settings. Without settings only the test data is stored, with levelList empty and
        /// numberOfCol at 0.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            testData = td;
            testData.SetTestSettings(testSettings);
            numberOfCol = 0;

            testData = td;
            List<ZALNERO.Titan.Suite.Impedance.Enums.Output> outputList = new List<ZALNERO.Titan.Suite.Impedance.Enums.Output>();
            List<ZALNERO.Titan.Suite.Impedance.Enums.Stimulus> stimuliList = new List<ZALNERO.Titan.Suite.Impedance.Enums.Stimulus>();

            levelList.Clear();
            // These defaults last only when there are no rows. With rows they are replaced by row
            // 0 and then widened to the lowest start and the highest stop of all rows.
            int startLevel = 50;
            int stopLevel = 100;
            if (testSettings != null)
            {
                if (testSettings.SubReflexSettingsList.Count > 0)
                {
                    startLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    stopLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                // The stimulus and output lists get one entry per row, in row order, with
                // duplicates kept.
                foreach (var srs in testSettings.SubReflexSettingsList)
                {
                    if (startLevel > srs.StartLevel)
                        startLevel = srs.StartLevel;
                    if (stopLevel < srs.StopLevel)
                        stopLevel = srs.StopLevel;

                    stimuliList.Add(srs.Stimulus);
                    outputList.Add(srs.Output);
                }

                // Outside growth mode, each distinct start level becomes a column, in sorted
                // order. Start levels 90, 80, 90 give levelList [80, 90] and two columns.
                if (!testSettings.IsReflexGrowthMode)
                {
                    foreach (var srs in testSettings.SubReflexSettingsList)
                    {
                        if (levelList.IndexOf(srs.StartLevel) == -1)
                        {
                            numberOfCol++;
                            levelList.Add(srs.StartLevel);
                        }
                    }

                    levelList.Sort();
                }
                else
                {
                    // In growth mode the columns cover the whole span in LevelIncrease steps. Rows
                    // 70 to 100 and 80 to 110 with step 5 give 70, 75, ..., 110, which is nine
                    // columns; when the span is not a multiple of the step, the last column falls
                    // below stopLevel.
                    for (int i = startLevel; i <= stopLevel; i += testSettings.LevelIncrease)
                    {
                        numberOfCol++;
                        levelList.Add(i);
                    }
                }
                // Rows match the settings list one to one.
                numberOfRow = testSettings.SubReflexSettingsList.Count;

                // Both matrices get the same shape, level list, stimuli and outputs, and the F226
                // probe tone.
                Enums.ProbeToneFrequency ptf = Enums.ProbeToneFrequency.F226;
                (testData as WideBandReflexTestData).ReflexMatrixDataLeft.InitNewMatrix(numberOfRow, numberOfCol, levelList, stimuliList, outputList, ptf);
                (testData as WideBandReflexTestData).ReflexMatrixDataRight.InitNewMatrix(numberOfRow, numberOfCol, levelList, stimuliList, outputList, ptf);
                reflexMatrixDataLeft = (testData as WideBandReflexTestData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = (testData as WideBandReflexTestData).ReflexMatrixDataRight;

                reflexMatrixDataLeft.SetTestSettings(testSettings);
                reflexMatrixDataRight.SetTestSettings(testSettings);
            }
        }

        /// <summary>
        /// Starts the next automatic row. Beginning at the row after the current one, it finds the
        /// first row with AutoRun set, validates its levels, configures the hardware, puts a fresh
        /// data line in every column of that row and starts the measurement.
        /// </summary>
        public override void RunTest()
        {
            // From -1 the search starts at row 0, and rows without AutoRun are skipped, so rows
            // [off, on, on] start at row 1.
            measurementCounter++;
            bool autoRunFound = false;

            if (EarSide == EarSide.Left)
            {
                for (int i = measurementCounter; i < leftTestSettings.SubReflexSettingsList.Count; i++)
                {
                    if (leftTestSettings.SubReflexSettingsList[i].AutoRun)
                    {
                        measurementCounter = i;
                        autoRunFound = true;
                        break;
                    }
                }
            }
            else
            {
                for (int i = measurementCounter; i < rightTestSettings.SubReflexSettingsList.Count; i++)
                {
                    if (rightTestSettings.SubReflexSettingsList[i].AutoRun)
                    {
                        measurementCounter = i;
                        autoRunFound = true;
                        break;
                    }
                }
            }

            // No AutoRun row remains, so the test is done and the counter returns to -1 for the
            // next run.
            if (!autoRunFound)
            {
                testObserver.TestDone(testIndex, measurementCounter);
                measurementCounter = -1;
                return;
            }

            isFirstTime = true;
            // A failed validation has already reported its error, and the counter stays on the
            // failed row.
            if (!ValidateStartStopLevel())
                return;

            InitMeasurement();

            // Nothing is prepared or started when the measurement is missing, already running, or
            // the test is stopped.
            if (measurement != null && !measurement.Running && testState != TitanTestState.Stoped)
            {

                // Every column of the row gets a new line with its level, the row's output and
                // stimulus, and the current pressure. The previous last line is cleared and the
                // side's data removed before the new line is added.
                for (int i = 0; i < numberOfCol; i++)
                {
                    WideBandReflexTestDataLine testLine = new WideBandReflexTestDataLine();
                    testLine.earSide = EarSide;

                    if (EarSide == EarSide.Left)
                    {
                        testLine.Level = levelList[i];
                        testLine.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                        testLine.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;

                        testLine.Pressure = GetTestPressure();

                        (reflexMatrixDataLeft.GetTestData(measurementCounter, i).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();

                        reflexMatrixDataLeft.GetTestData(measurementCounter, i).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(measurementCounter, i).AddTestDataLine(testLine);
                    }
                    else
                    {
                        testLine.Level = levelList[i];
                        testLine.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                        testLine.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                        testLine.Pressure = GetTestPressure();

                        (reflexMatrixDataRight.GetTestData(measurementCounter, i).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();

                        reflexMatrixDataRight.GetTestData(measurementCounter, i).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(measurementCounter, i).AddTestDataLine(testLine);
                    }
                }

                if (testObserver != null)
                {
                    // SubTestStart goes out for every row, but StartTest only for the first row of
                    // a run.
                    testObserver.SubTestStart(measurementCounter);
                    if (!IsStartCalled)
                    {
                        testObserver.StartTest(testIndex, measurementCounter);
                        IsStartCalled = true;
                    }
                }

                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException mre)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, mre);
                }
                catch (HardwareErrorException hee)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, hee);
                }
                catch (ZenveNo.StandardCommunication.CommandFailedException ex)
                {
                    // For command 0x0704, the three listed device codes are turned into suite
                    // error numbers, and any other code under that command is reported without
                    // errorCode being set. Other commands are reported as unknown errors together
                    // with their code.
                    switch (ex.Command)
                    {
                        case 0x0704:
                            var error = new ImpCommon.Error();
                            error.exception = ex;
                            error.messagePriority = MessagePriority.Critical;
                            switch (ex.ErrorCode)
                            {
                                case 0x02030008: // CommonErrorDefs.IA_CONTRA_NOT_ALLOWED
                                    error.errorCode = 3;
                                    break;
                                case 0x02020008: //CommonErrorDefs.IA_IPSI_NOT_ALLOWED
                                    error.errorCode = 4;
                                    break;
                                case 0x01020004:
                                    error.errorCode = 900;
                                    break;
                            }
                            MessageHandler.Instance().Report(error);
                            break;
                        default:
                            MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, ex, (int)ex.ErrorCode);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the row at measurementCounter before it is measured and reports the first problem
        /// found. A counter out of range returns false without a report. The checks run in this
        /// order: contra license, start above stop, then whether the start and stop levels are
        /// valid for the output and stimulus.
        /// </summary>
        private bool ValidateStartStopLevel()
        {
            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                // Levels come from the side's settings, while output and stimulus come from the
                // main settings.
                int startLevel = (earSide == EarSide.Left ? leftTestSettings : rightTestSettings).SubReflexSettingsList[measurementCounter].StartLevel;
                int stopLevel = (earSide == EarSide.Left ? leftTestSettings : rightTestSettings).SubReflexSettingsList[measurementCounter].StopLevel;
                Enums.Output output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                Enums.Stimulus stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;

                // attempt to use contra stimulus when contra license is missing
                if (output != Enums.Output.Ipsi && !LicenseHolder.Instance().HasLicenseToReflexContra)
                {
                    return SendError((int)TitanSuiteError.ReflexContraNotLicensed);
                }
                // test with incorrect start and stop level

                if (startLevel > stopLevel)
                    return SendError((int)TitanSuiteError.InvalidStartStopLevels);
                else if (!StimulusDictionary.IsValidCombination(output, stimulus, startLevel))
                {
                    // When a level is invalid and the output's maximum level at this stimulus is
                    // 0, the more specific unavailable error is sent. Otherwise the levels are
                    // reported as invalid.
                    if (output == Output.Ipsi)
                    {
                        if (StimulusDictionary.GetMaxIpsiLevel(stimulus) == 0)
                            return SendError((int)TitanSuiteError.IpsiUnavailableAtStimulus);
                    }
                    else
                    {
                        if (StimulusDictionary.GetMaxContraLevel(stimulus) == 0)
                            return SendError((int)TitanSuiteError.ContraUnavailableAtStimulus);
                    }
                    return SendError((int)TitanSuiteError.InvalidStartStopLevels);
                }
                else if (!StimulusDictionary.IsValidCombination(output, stimulus, stopLevel))
                {
                    if (output == Output.Ipsi)
                    {
                        if (StimulusDictionary.GetMaxIpsiLevel(stimulus) == 0)
                            return SendError((int)TitanSuiteError.IpsiUnavailableAtStimulus);
                    }
                    else
                    {
                        if (StimulusDictionary.GetMaxContraLevel(stimulus) == 0)
                            return SendError((int)TitanSuiteError.ContraUnavailableAtStimulus);
                    }
                    return SendError((int)TitanSuiteError.InvalidStartStopLevels);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports a critical error with the given code and returns false, so the validation can
        /// return this result directly.
        /// </summary>
        private bool SendError(int errorCode)
        {
            ImpCommon.Error error = new ImpCommon.Error();
            error.messagePriority = MessagePriority.Critical;
            error.errorCode = errorCode;

            MessageHandler.Instance().Report(error);
            return false;
        }

        /// <summary>
        /// Stops only a running measurement, and then resets the run so the next RunTest searches
        /// from row 0 and StartTest fires again.
        /// </summary>
        public override void Stop()
        {
            if (measurement != null && measurement.Running)
            {
                measurement.Stop();
                measurementCounter = -1;
                IsStartCalled = false;
            }
        }

        /// <summary>
        /// Stops the measurement without touching the row counter or the start flag.
        /// </summary>
        public override void StopManualTest()
        {
            if (measurement != null && measurement.Running)
                measurement.Stop();
        }

        /// <summary>
        /// Points the matrix fields at existing test data and rebuilds levelList, numberOfCol and
        /// numberOfRow without re-initialising the matrices, so the stored results stay in place.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            // Columns are derived by the same rule as SetTestData, so for the same settings
            // levelList lines up with the stored columns.
            numberOfCol = 0;
            testData = td;
            levelList.Clear();

            int startLevel = 50;
            int stopLevel = 100;
            if (testSettings != null)
            {
                if (testSettings.SubReflexSettingsList.Count > 0)
                {
                    startLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    stopLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                foreach (var srs in testSettings.SubReflexSettingsList)
                {
                    if (startLevel > srs.StartLevel)
                        startLevel = srs.StartLevel;
                    if (stopLevel < srs.StopLevel)
                        stopLevel = srs.StopLevel;
                }

                if (!testSettings.IsReflexGrowthMode)
                {
                    foreach (var srs in testSettings.SubReflexSettingsList)
                    {
                        if (levelList.IndexOf(srs.StartLevel) == -1)
                        {
                            numberOfCol++;
                            levelList.Add(srs.StartLevel);
                        }
                    }

                    levelList.Sort();
                }
                else
                {
                    for (int i = startLevel; i <= stopLevel; i += testSettings.LevelIncrease)
                    {
                        numberOfCol++;
                        levelList.Add(i);
                    }
                }
                numberOfRow = testSettings.SubReflexSettingsList.Count;

                reflexMatrixDataLeft = (testData as WideBandReflexTestData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = (testData as WideBandReflexTestData).ReflexMatrixDataRight;
            }
        }

        /// <summary>
        /// Accepts only an object whose ToString gives ManualReflexTestInfo, then acts on its task.
        /// RunManual measures one cell and ChangeLevel edits a row's levels; any other task is
        /// ignored.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            if (obj.ToString() != "ManualReflexTestInfo")
                return;

            ManualReflexTestInfo mfti = (ManualReflexTestInfo)obj;
            if (mfti.TaskDescriptions == "RunManual")
            {
                RunManualTest(mfti.Row, mfti.Col, mfti.Stim, mfti.ManualOutput, mfti.StartLevel, mfti.ManualEarSide);
            }
            else if (mfti.TaskDescriptions == "ChangeLevel")
            {
                ChangeStartStopLevel(mfti);
            }
        }

        /// <summary>
        /// Returns the test type held in the settings, so the settings must have been set first.
        /// </summary>
        public override Enums.TestType GetTestSettingsType()
        {
            return testSettings.Testtype;
        }

        /// <summary>
        /// Writes a row's start level, stop level and AutoRun flag into the chosen side's settings,
        /// then reapplies the current row to the hardware. A row outside the list is ignored on
        /// either side.
        /// </summary>
        private void ChangeStartStopLevel(ManualReflexTestInfo mfti)
        {
            // Cancel update setttings if measuring. The measurement holds the active settings
            // and when measuring is over it initiates according to measurementCounter instead
            if (hwMeas != null && measurement.Running)
                return;
            if (mfti.ManualEarSide == EarSide.Left)
            {
                if (0 <= mfti.Row && mfti.Row < testSettings.SubReflexSettingsList.Count)
                {
                    leftTestSettings.SubReflexSettingsList[mfti.Row].StartLevel = mfti.StartLevel;
                    leftTestSettings.SubReflexSettingsList[mfti.Row].StopLevel = mfti.StopLevel;
                    leftTestSettings.SubReflexSettingsList[mfti.Row].AutoRun = mfti.AutoRun;
                }
            }
            else
            {
                if (0 <= mfti.Row && mfti.Row < testSettings.SubReflexSettingsList.Count)
                {
                    rightTestSettings.SubReflexSettingsList[mfti.Row].StartLevel = mfti.StartLevel;
                    rightTestSettings.SubReflexSettingsList[mfti.Row].StopLevel = mfti.StopLevel;
                    rightTestSettings.SubReflexSettingsList[mfti.Row].AutoRun = mfti.AutoRun;
                }
            }
            // Only the row at measurementCounter reaches the hardware here, so an edit to any
            // other row takes effect when that row is run.
            InitMeasurement();
        }

        /// <summary>
        /// Returns the neutral tympanometry pressure of the current ear plus the peak pressure
        /// offset, clamped to -600..300. For example, -50 with offset 20 gives -30, and 290 with
        /// offset 30 gives 320, which is clamped to 300.
        /// </summary>
        public double GetTestPressure()
        {
            double testPressure = 0;
            if (earSide == EarSide.Left)
            {
                testPressure = LogicManager.Instance().neutralTympLeft + testSettings.WbreflexAdvancedSettings.PeakPressureOffset;
            }
            else
            {
                testPressure = LogicManager.Instance().neutralTympRight + testSettings.WbreflexAdvancedSettings.PeakPressureOffset;
            }

            if (testPressure > 300)
                testPressure = 300;

            if (testPressure < -600)
                testPressure = -600;

            return testPressure;
        }


        /// <summary>
        /// Uses the stored neutral pressure of the manual ear side plus the offset, with the same
        /// limits.
        /// </summary>
        public double GetTestPressureToManualTestOnly()
        {
            double testPressure = 0;
            testPressure = (manualEarSide == EarSide.Left ? LogicManager.Instance().neutralTympLeft : LogicManager.Instance().neutralTympRight) + testSettings.WbreflexAdvancedSettings.PeakPressureOffset;

            if (testPressure > 300)
                testPressure = 300;

            if (testPressure < -600)
                testPressure = -600;

            return testPressure;
        }

        /// <summary>
        /// Measures one cell by hand. After the license checks it builds a new measurement with the
        /// manual handlers, sets a single level, puts a fresh data line in the chosen cell and
        /// starts the measurement. A call made while a manual measurement runs stops it instead.
        /// </summary>
        public void RunManualTest(int row, int col, ZALNERO.Titan.Suite.Impedance.Enums.Stimulus stim, ZALNERO.Titan.Suite.Impedance.Enums.Output manualOutput, int startLevel, ZenveNo.GeneralSuiteAndModuleInterface.EarSide ManualEside)
        {
            // tests if license for WBR is available
            if (!LicenseHolder.Instance().HasLicense(Enums.TestType.WideBandReflex))
            {
                var error = new ImpCommon.Error();
                error.messagePriority = MessagePriority.Critical;
                error.errorCode = (int)TitanSuiteError.ReflexUnderlyingModuleMissing;
                MessageHandler.Instance().Report(error);
                return;
            }

            if (manualOutput != Enums.Output.Ipsi && !LicenseHolder.Instance().HasLicenseToReflexContra)
            {
                var error = new ImpCommon.Error();
                error.messagePriority = MessagePriority.Critical;
                error.errorCode = (int)TitanSuiteError.ReflexContraNotLicensed;
                MessageHandler.Instance().Report(error);
                return;
            }

            // Any running measurement ends the call here, and in manual mode it is also stopped,
            // so the next call starts a new cell.
            if (hwMeas != null && measurement.Running)
            {
                if (isManualMode)
                    measurement.Stop();
                return;
            }
            // Outside manual mode nothing is started.
            if (!isManualMode)
                return;

            if (hardware == null)
            {
                return;
            }

            // A new measurement is created on every manual run. hwMeas_ReflexStart is shared with
            // the automatic path, and its manual branch serves this cell.
            hwMeas = hardware.CreateMeasurement<IWideBandReflexMeasurement>();
            measurement = hwMeas;
            hwMeas.NewMeasurement += new NewWideBandReflexMeasurement(hwMeas_ManualNewMeasurement);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndManualMeasurement);
            hwMeas.NewMeasuredSignal += new NewWideBandRefelxSignal(hwMeas_ManualNewMeasuredSignal);
            hwMeas.NewReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            hwMeas.EndOfSubReflex += new EndOfSubReflexDelegate(hwMeas_EndOfManualSubReflex);

            manualRow = row;
            manualCol = col;

            manualEarSide = ManualEside;
            manualOut = manualOutput;
            manualStim = stim;
            manualLevel = startLevel;


            // Marks the run as started, so an automatic RunTest afterwards does not call
            // StartTest.
            IsStartCalled = true;

            // Manual runs always use the Ipsi reflex type and a single level, with StartLevel
            // equal to MaxLevel.
            hwMeas.ReflexType = ZenveNo.GeneralHardware.Impedance.WBT.ReflexType.Ipsi;
            hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(stim);
            hwMeas.StartLevel = startLevel;
            hwMeas.MaxLevel = startLevel;
            hwMeas.LevelStep = 1;

            if (testSettings.AgeCategory == AgeCategory.Infant7m24m

                    || testSettings.AgeCategory == AgeCategory.Child1
                    || testSettings.AgeCategory == AgeCategory.Child2)
            {
                hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.LessThanOrEqualSeven;
            }
            else
            {
                hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.GreaterThanSeven;
            }

            // The pressure comes from manualEarSide, not from the current ear.
            hwMeas.Pressure = GetTestPressureToManualTestOnly();
            hwMeas.Output = ConvertOutputToHWEnum(manualOutput);
            hwMeas.StartMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
            hwMeas.StopMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
            hwMeas.SignalType = ConvertStimulusTypeToWBRhwEnum(stim);


            manualRTDL = new WideBandReflexTestDataLine();
            manualRTDL.earSide = manualEarSide;
            manualRTDL.Level = startLevel;
            manualRTDL.Output = manualOutput;
            manualRTDL.Stimulus = stim;
            manualRTDL.Pressure = GetTestPressureToManualTestOnly();
            manualRTDL.ProbeToneFrequency = Enums.ProbeToneFrequency.F226;


            // The cell is reached through TestDataManager for this test index, not through the
            // matrix fields. If the cell is missing it gets no line, but the manual handlers still
            // write into manualRTDL.
            WideBandReflexMatrixData wideBandReflexMatrixData;
            if (manualEarSide == EarSide.Left)
            {
                wideBandReflexMatrixData = ((WideBandReflexTestData)TestDataManager.Instance().GetTestData(testIndex)).ReflexMatrixDataLeft;
            }
            else
            {
                wideBandReflexMatrixData = ((WideBandReflexTestData)TestDataManager.Instance().GetTestData(testIndex)).ReflexMatrixDataRight;
            }
            if (wideBandReflexMatrixData.GetTestData(manualRow, manualCol) != null)
            {
                wideBandReflexMatrixData.GetTestData(manualRow, manualCol).ClearAll();
                wideBandReflexMatrixData.GetTestData(manualRow, manualCol).AddTestDataLine(manualRTDL);
            }

            // The first wave packet of the manual run is flagged as first.
            isFirstTime = true;

            if (measurement != null && !measurement.Running)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException mre)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, mre);
                }
                catch (HardwareErrorException hee)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, hee);
                }
                catch (ZenveNo.StandardCommunication.CommandFailedException ex)
                {
                    switch (ex.Command)
                    {
                        case 0x0704:
                            var error = new ImpCommon.Error();
                            error.exception = ex;
                            error.messagePriority = MessagePriority.Critical;
                            switch (ex.ErrorCode)
                            {
                                case 0x02030008: // CommonErrorDefs.IA_CONTRA_NOT_ALLOWED
                                    error.errorCode = 3;
                                    break;
                                case 0x02020008: //CommonErrorDefs.IA_IPSI_NOT_ALLOWED
                                    error.errorCode = 4;
                                    break;
                                case 0x01020004:
                                    error.errorCode = 900;
                                    break;
                            }
                            MessageHandler.Instance().Report(error);
                            break;
                        default:
                            MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, ex, (int)ex.ErrorCode);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a manual wave packet to manualRTDL and sends it for manualRow. The column sent is
        /// ColIndex from the level lookup; manualCol is used only for the manual result and the
        /// label.
        /// </summary>
        private void hwMeas_ManualNewMeasuredSignal(int startTime, int endtime, double[] minimumSignalStrength, double[] maximumSignalStrength, int stimulusLevel)
        {
            if (!isManualMode)
                return;

            if (stimulusLevel != 0)
            {
                ColIndex = levelList.IndexOf(Convert.ToInt32(stimulusLevel));
            }


            double stepTS = (double)startTime;
            double endTS = (double)endtime;
            double xTS = (double)startTime;
            double nStepTS = 1;
            double numberOfSample = minimumSignalStrength.Length;

            if (numberOfSample == 0 || manualRTDL == null)
            {
                return;
            }

            if ((endTS - stepTS != 0) && numberOfSample != 0)
            {
                nStepTS =
                    (endTS - stepTS) / numberOfSample;
            }
            // As in the automatic handler, each x gets the minimum and then the maximum.
            for (int i = 0; i < minimumSignalStrength.Length; i++)
            {
                manualRTDL.AddWaveAcquisitionCurveMinimum(new XYPoint(xTS, minimumSignalStrength[i]));
                manualRTDL.AddWaveAcquisitionCurveMinimum(new XYPoint(xTS, maximumSignalStrength[i]));
                xTS += nStepTS;
            }

            var testInfo = new WBReflexTestDataInfo();

            testInfo.Row = manualRow;
            testInfo.Col = ColIndex;
            testInfo.TestType = testType;
            testInfo.RtTestId = testIndex;
            testInfo.Earside = earSide;
            testInfo.IsFirstTime = isFirstTime;
            isFirstTime = false;
            testInfo.IsWaveDataOnly = true;
            testInfo.SetWaveXYPoint(startTime, endtime, manualRTDL.GetCopyOfWaveAcquisitionCurveMinimum());

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(testInfo);
            }
        }

        /// <summary>
        /// Stores the manual result in manualRTDL, the line placed in the manual cell, using the
        /// same time layout as the automatic result. It then sends the result for manualRow and
        /// manualCol.
        /// </summary>
        private void hwMeas_ManualNewMeasurement(double[] frequencies, double[] absorbanceData, int startTime, int endTime, double[] reflexData, int stimulusLevel)
        {
            if (!isManualMode)
                return;

            double stepTS = (double)startTime;
            double endTS = (double)endTime;
            double xTS = (double)startTime;
            double nStepTS = 1;
            double numberOfSample = reflexData.Length;

            if (numberOfSample == 0 || manualRTDL == null)
            {
                return;
            }

            if ((endTS - stepTS != 0) && numberOfSample != 0)
            {
                nStepTS =
                    (endTS - stepTS) / numberOfSample;
            }

            for (int i = 0; i < reflexData.Length; i++)
            {
                manualRTDL.ResultData.AddXYPoint(new XYPoint(xTS, reflexData[i]));
                xTS += nStepTS;
            }

            if (frequencies.Length == absorbanceData.Length)
            {
                for (int i = 0; i < frequencies.Length; i++)
                {
                    manualRTDL.AddFrequencyDomainCurveXYPoint(new XYPoint(frequencies[i], absorbanceData[i]));
                }
            }

            var testInfo = new WBReflexTestDataInfo();

            testInfo.Row = manualRow;
            testInfo.Col = manualCol;
            testInfo.TestType = testType;
            testInfo.RtTestId = testIndex;
            testInfo.Earside = earSide;
            testInfo.IsFirstTime = true;
            testInfo.IsWaveDataOnly = false;
            testInfo.SetReflexDataList(manualRTDL.ResultData.GetCopyOfDataList(true));
            testInfo.SetFrequencyDataList(manualRTDL.GetCopyOfFrequencyDomainCurve());

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(testInfo);
            }
        }

        /// <summary>
        /// Clears the manual cell's control and data line. The matrix is picked by EarSide rather
        /// than manualEarSide, and no pressure is set.
        /// </summary>
        private void hwMeas_ManualReflexStart(double level)
        {
            if (!isManualMode)
                return;
            if (testObserver != null && 0 <= manualRow && 0 <= manualCol)
            {
                testObserver.ClearControl(manualRow, manualCol);
                if (EarSide == EarSide.Left)
                {
                    (reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).ClearAllData();
                }
            }
        }

        /// <summary>
        /// Labels the manual cell reflex or noReflex and ends the test through TestDone with row 0.
        /// Unlike the automatic handler, it records no detected reflex.
        /// </summary>
        void hwMeas_EndOfManualSubReflex(bool reflexDetected, double meanOfArea, double deviation)
        {
            if (!isManualMode)
                return;

            var rlm = ReflexLabalMode.undifined; ;
            if (!reflexDetected)
            {
                rlm = ReflexLabalMode.noReflex;
            }
            else
            {
                rlm = ReflexLabalMode.reflex;
            }
            if (manualEarSide == EarSide.Left)
            {
                (reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).ReflexDetected = rlm;
            }
            else
            {
                (reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine() as WideBandReflexTestDataLine).ReflexDetected = rlm;
            }


            var testInfo = new WBReflexTestDataInfo();
            testInfo.ReflexDetected = rlm;
            testInfo.Earside = manualEarSide;
            testInfo.Row = manualRow;
            testInfo.Col = manualCol;
            testInfo.TestType = testType;
            testInfo.RtTestId = testIndex;
            testInfo.IsFirstTime = isFirstTime;

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(testInfo);
                // TestDone follows the label only when an observer exists.
                testObserver.TestDone(testIndex, 0);
            }
        }

        /// <summary>
        /// Ends a manual measurement. Errors are reported; otherwise SubTestDone receives -2
        /// instead of a row, and the first-packet flag is raised for the next run.
        /// </summary>
        public void EndManualMeasurement(int errorCode)
        {
            if (!isManualMode)
                return;
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            if (testObserver != null)
            {
                testObserver.SubTestDone(-2);
                isFirstTime = true;
            }
        }

        #endregion

        #region Properties

        public WideBandReflexSettings LeftTestSettings
        {
            get { return leftTestSettings; }
            set { leftTestSettings = value; }
        }

        public WideBandReflexSettings RightTestSettings
        {
            get { return rightTestSettings; }
            set { rightTestSettings = value; }
        }

        /// <summary>
        /// Changing the ear ends the current run, so the row counter returns to -1 and StartTest
        /// will fire again.
        /// </summary>
        public override EarSide EarSide
        {
            get
            {
                return base.EarSide;
            }
            set
            {
                base.EarSide = value;
                IsStartCalled = false;
                measurementCounter = -1;
            }
        }
        #endregion



        #region SynkTest

        /// <summary>
        /// Each finished sync measurement moves the handlers to the next row. With 3 rows the
        /// counter goes 0, 1, 2 and reaches 3 after the last one, which clears IsStartCalled. An
        /// error is reported and leaves the counter unchanged.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            measurementCounter++;
            IsFirstTimeInNMFromSyncData = true;
            if (measurementCounter == testSettings.SubReflexSettingsList.Count)
                IsStartCalled = false;
        }

        /// <summary>
        /// Lays out packets the same way as the live handler, but only stores the points and sends
        /// no message.
        /// </summary>
        private void NewMeasuredSignalFromSyncData(int startTime, int endtime, double[] minimumSignalStrength, double[] maximumSignalStrength, int stimulusLevel)
        {
            if (isManualMode)
                return;

            // A level missing from levelList has no cell, and the packet is dropped.
            if (stimulusLevel != 0)
                ColIndex = levelList.IndexOf(Convert.ToInt32(stimulusLevel));
            if (ColIndex == -1)
                return;

            double stepTS = (double)startTime;
            double endTS = (double)endtime;
            double xTS = (double)startTime;
            double nStepTS = 1;
            double numberOfSample = minimumSignalStrength.Length;

            WideBandReflexTestDataLine testLine = null;

            if (EarSide == EarSide.Left)
                testLine = (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);
            else
                testLine = (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);

            if (numberOfSample == 0 || testLine == null)
                return;

            if ((endTS - stepTS != 0) && numberOfSample != 0)
                nStepTS = (endTS - stepTS) / numberOfSample;

            for (int i = 0; i < minimumSignalStrength.Length; i++)
            {
                testLine.AddWaveAcquisitionCurveMinimum(new XYPoint(xTS, minimumSignalStrength[i]));
                testLine.AddWaveAcquisitionCurveMinimum(new XYPoint(xTS, maximumSignalStrength[i]));
                xTS += nStepTS;
            }
        }

        /// <summary>
        /// Records the reported pressure in the cell for the level without clearing it. Here a
        /// level of 0 gives column 0, the shared ColIndex is not changed, and a counter of -1 is
        /// treated as row 0.
        /// </summary>
        private void ReflexStartFromSyncData(double level, double pressure)
        {
            if (measurementCounter == -1)
                measurementCounter = 0;
            int colIndex = 0;
            if (level != 0)
                colIndex = levelList.IndexOf((int)level);

            if (colIndex != -1)
            {
                if (EarSide == EarSide.Left)
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).GetLastDataLine() as WideBandReflexTestDataLine).Pressure = pressure;
                else
                    (reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).GetLastDataLine() as WideBandReflexTestDataLine).Pressure = pressure;
            }
        }

        /// <summary>
        /// Labels the cell at the current sync row and at the column last set by a signal or
        /// result. A counter of -1 is treated as row 0.
        /// </summary>
        private void EndOfSubReflexFromSyncData(bool reflexDetected, double meanOfArea, double deviation)
        {
            var rlm = ReflexLabalMode.undifined;
            if (measurementCounter == -1)
                measurementCounter = 0;
            if (!reflexDetected)
                rlm = ReflexLabalMode.noReflex;
            else
                rlm = ReflexLabalMode.reflex;

            // A level missing from levelList has no cell to label.
            if (ColIndex == -1)
                return;

            if (EarSide == EarSide.Left)
                (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).ReflexDetected = rlm;
            else
                (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine).ReflexDetected = rlm;
        }


        /// <summary>
        /// Stores a sync result in the cell for the reported level, with the same time layout and
        /// frequency pairing as the live handler and no message.
        /// </summary>
        private void reflexMeas_NewMeasurementFromSyncData(double[] frequencies, double[] absorbanceData,
                                                                int startTime, int endTime, double[] reflexData, int stimulusLevel)
        {
            if (measurementCounter == -1)
                measurementCounter = 0;
            // A level missing from levelList has no cell, and the result is dropped.
            if (stimulusLevel != 0)
                ColIndex = levelList.IndexOf(Convert.ToInt32(stimulusLevel));
            if (ColIndex == -1)
                return;

            double stepTS = (double)startTime;
            double endTS = (double)endTime;
            double xTS = (double)startTime;
            double nStepTS = 1;
            double numberOfSample = reflexData.Length;

            WideBandReflexTestDataLine testLine = null;

            if (EarSide == EarSide.Left)
                testLine = (reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);
            else
                testLine = (reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine() as WideBandReflexTestDataLine);

            if (numberOfSample == 0 || testLine == null)
                return;

            if ((endTS - stepTS != 0) && numberOfSample != 0)
                nStepTS = (endTS - stepTS) / numberOfSample;

            for (int i = 0; i < reflexData.Length; i++)
            {
                testLine.ResultData.AddXYPoint(new XYPoint(xTS, reflexData[i]));
                xTS += nStepTS;
            }

            if (frequencies.Length == absorbanceData.Length)
                for (int i = 0; i < frequencies.Length; i++)
                    testLine.AddFrequencyDomainCurveXYPoint(new XYPoint(frequencies[i], absorbanceData[i]));
        }
        /// <summary>
        /// Switches the ear for sync data and gives every cell of that ear a fresh line with its
        /// level, output, stimulus, the F226 probe tone and the pressure stored in the settings. It
        /// uses levelList and numberOfCol from the last SetTestData or SetTestDataFromActual. It
        /// sets the field directly, so IsStartCalled is left as it is.
        /// </summary>
        public override void PrepareSyncDataChangeSide(ZenveNo.GeneralSuiteAndModuleInterface.EarSide eSide)
        {
            earSide = eSide;
            measurementCounter = -1;

            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                for (int j = 0; j < numberOfCol; j++)
                {
                    WideBandReflexTestDataLine testLine = new WideBandReflexTestDataLine();
                    testLine.earSide = EarSide;

                    // The branch only picks the matrix, and the line contents are the same for
                    // both ears.
                    if (earSide == EarSide.Left)
                    {
                        testLine.Level = levelList[j];
                        testLine.Output = testSettings.SubReflexSettingsList[i].Output;
                        testLine.Stimulus = testSettings.SubReflexSettingsList[i].Stimulus;

                        testLine.ProbeToneFrequency = Enums.ProbeToneFrequency.F226;
                        // InitMeasurement writes this value each time it configures a row.
                        testLine.Pressure = testSettings.TestPressure;

                        reflexMatrixDataLeft.GetTestData(i, j).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(i, j).AddTestDataLine(testLine);
                    }
                    else
                    {
                        testLine.Level = levelList[j];
                        testLine.Output = testSettings.SubReflexSettingsList[i].Output;
                        testLine.Stimulus = testSettings.SubReflexSettingsList[i].Stimulus;

                        testLine.ProbeToneFrequency = Enums.ProbeToneFrequency.F226;
                        testLine.Pressure = testSettings.TestPressure;

                        reflexMatrixDataRight.GetTestData(i, j).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(i, j).AddTestDataLine(testLine);
                    }

                }
            }
        }
        #endregion


    }
}
