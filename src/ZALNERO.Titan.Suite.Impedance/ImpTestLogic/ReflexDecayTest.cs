/*
 * Runs a reflex decay test. Each row of the settings' SubReflexSettingsList gets one hardware
 * decay measurement, and results are stored per ear in the left or right reflex matrix. On the
 * live path, SetTestSettings and SetTestData prepare the matrices. RunTest then moves
 * measurementCounter to the next AutoRun row, adds a fresh data line, configures the hardware
 * through InitMeasurement, and either pauses, shows a warning or starts through Run. The hardware
 * callbacks fill the current row's last data line, and hwMeas_EndMeasurement picks SubTestDone or
 * TestDone; EndOfSubTest re-enters RunTest. On the sync path, InitHardwareMeasurements creates one
 * preconfigured measurement per row, PrepareSyncDataChangeSide seeds the data lines, and the
 * FromSyncData handlers fill them in row order. measurementCounter is the shared row index, and -1
 * means no row is active.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class ReflexDecayTest : Test, XmlInterface
    {
        /// <summary>
        /// Data line most recently created by AddNewReflexDecayTestDataLine; hwMeas_ReflexStart
        /// clears its result points when a measurement restarts.
        /// </summary>
        private ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexDecayTestDataLine rtdl;
        /// <summary>
        /// Current hardware measurement. CreateMeasurement and RunManualTest replace it, and
        /// InitHardwareMeasurements overwrites it once per row, so afterwards it refers to the last
        /// row's measurement.
        /// </summary>
        private ZenveNo.GeneralHardware.Impedance.IDecayMeasurement hwMeas;

        /// <summary>
        /// Index of the active row in SubReflexSettingsList, or -1 when idle. RunTest
        /// pre-increments it, so a run that starts from -1 begins at row 0.
        /// </summary>
        private int measurementCounter = -1;

        private ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ReflexDecaySettings testSettings;
        private ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexMatrixData reflexMatrixDataLeft;
        private ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexMatrixData reflexMatrixDataRight;

        private List<int> levelList;
        /// <summary>
        /// Row count of both matrices, taken from SubReflexSettingsList.Count.
        /// </summary>
        int numberOfRow;

        /// <summary>
        /// Set whenever RunTest pauses. ContinueTest consumes it once to check manualReflexLevel
        /// against the warning level before starting.
        /// </summary>
        bool validateValueBeforeContinue;
        /// <summary>
        /// Set by end codes 2 and 1 respectively. While set, they stop hwMeas_ReflexStart from
        /// clearing data, and the next RunTest pauses with the matching reason code.
        /// </summary>
        bool IsStoppedTooHigh;
        bool IsStoppedReflexLevelNotFound;

        /// <summary>
        /// True until the first reflex sample of a row arrives; that sample writes level and
        /// pressure onto the data line.
        /// </summary>
        bool IsFirstTime;

        public event NewReflexPressureLevelDelegate newReflexPressureLevelEvent;
        public event StartReflexPressureLevelDelegate startReflexPressureLevelEvent;

        /// <summary>
        /// Stimulus level used in manual intensity mode. It starts at 80, SetManualTestInfo
        /// "SetNewIntensity" overwrites it, and ContinueTest compares it with the warning level.
        /// </summary>
        int manualReflexLevel = 80;
        /// <summary>
        /// Set to the active row in RunTest and reset to -1 whenever a live measurement ends.
        /// </summary>
        private int controlIndexToClear;

        public ReflexDecayTest()
        {
            // measurementCounter already starts at -1 from its initializer, so a new instance is
            // idle.
            testType = ZALNERO.Titan.Suite.Impedance.Enums.TestType.ReflexDecay;
            this.IsFirstTime = true;
            levelList = new System.Collections.Generic.List<int>(5);
            this.controlIndexToClear = -1;
        }

        /// <summary>
        /// Creation must come first, because InitMeasurement returns without doing anything while
        /// hwMeas is null.
        /// </summary>
        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Copies duration, pressure and the active row's stimulus settings onto hwMeas. The
        /// row-specific part runs only while measurementCounter is a valid row.
        /// </summary>
        private void InitMeasurement()
        {
            if (hwMeas == null)
                return;
           
            // Settings hold the duration scaled down by 1000; for example, TestDuration 10 gives
            // Duration 10000.
            hwMeas.Duration = testSettings.TestDuration * 1000;

            // Default pressure is this ear's value from LogicManager; inside the row block below
            // it is overwritten again.
            if (earSide == EarSide.Left)
                hwMeas.TestPressure = LogicManager.Instance().neutralTympLeft;
            else
                hwMeas.TestPressure = LogicManager.Instance().neutralTympRight;

            // Outside a valid row, only duration and pressure are set, and the start pressure
            // event is not raised.
            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                hwMeas.TympFrequency = 226;
                // In manual intensity mode the hardware plays manualReflexLevel with no search;
                // otherwise it searches upward from level 80.
                if (testSettings.ManualIntensitySelection)
                {
                    hwMeas.AutomaticLevelSearch = false;
                    hwMeas.Level = manualReflexLevel;
                }
                else
                {
                    hwMeas.AutomaticLevelSearch = true;
                    hwMeas.StartSearchLevel = 80;

                    // searchWarningLevel
                    if (testSettings.ShowWarningLevel == 0)
                    {
                        hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel - 10;
                    }
                    else
                    {
                        if (testSettings.ShowWarningLevel <= testSettings.SubReflexSettingsList[measurementCounter].StopLevel)
                        {
                            hwMeas.MaxSearchLevel = testSettings.ShowWarningLevel - 15;
                        }
                        else
                        {
                            hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel - 10;
                        }
                    }
                }
                // Both branches set pressure before measuring. Manual mode uses the settings
                // pressure; otherwise the ear's LogicManager pressure is used and also written
                // back into testSettings, so later pressure events report it.
                if (isManualMode)
                {
                    hwMeas.SetPressureBeforeMeasuring = true;
                    hwMeas.TestPressure = testSettings.TestPressure;
                }
                else
                {
                    hwMeas.SetPressureBeforeMeasuring = true;
                    hwMeas.TestPressure = GetTestPressure();
                    testSettings.TestPressure = GetTestPressure();
                }
                hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.PressureCompensation = testSettings.NoPressureCompensation;
                hwMeas.AutomaticGainControl = testSettings.AGC;
                // Lets the subscriber attached through SetTestInfo know the pressure the test will
                // run at.
                if (startReflexPressureLevelEvent != null)
                    startReflexPressureLevelEvent((int)hwMeas.TestPressure);
            }
        }


        /// <summary>
        /// Returns the LogicManager pressure for the current ear: the left value for Left and the
        /// right value for any other side.
        /// </summary>
        public double GetTestPressure()
        {
            double pressure = 0;
            if (earSide == EarSide.Left)
                pressure = LogicManager.Instance().neutralTympLeft;
            else
                pressure = LogicManager.Instance().neutralTympRight;
            return pressure;
        }


        /// <summary>
        /// Creates a live measurement and subscribes the live handlers. Without hardware nothing
        /// changes. If creation returns null, hwMeas becomes null while measurement keeps its
        /// previous object.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware == null)
            {
                return;
            }

            hwMeas = (hardware.CreateMeasurement<ZenveNo.GeneralHardware.Impedance.IDecayMeasurement>());
            if (hwMeas == null)
            {
                return;
            }
            measurement = hwMeas;
            hwMeas.NewMeasurement += hwMeas_NewMeasurement;
            hwMeas.NewReflexMeasurement += hwMeas_NewReflexMeasurement;
            hwMeas.ReflexStart += hwMeas_ReflexStart;
            // End-of-measurement is subscribed through the base measurement reference, which
            // points to the same object as hwMeas.
            measurement.EndMeasurement += hwMeas_EndMeasurement;
        }


        /// <summary>
        /// The int cast truncates toward zero; for example, -12.7 is sent as -12.
        /// </summary>
        void hwMeas_ReflexPressureLevel(double pressureLevel)
        {
            if (newReflexPressureLevelEvent != null)
                newReflexPressureLevelEvent((int)pressureLevel);
        }

        /// <summary>
        /// Builds one fully configured measurement per settings row, wired to the sync-data
        /// handlers. Returns null when there is no hardware or the row list is empty.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;
            // Sync handlers write into measurementCounter, so it starts at row 0 and
            // EndMeasurementFromSyncData advances it after each successful measurement.
            measurementCounter = 0;
            List<IMeasurement> measurementList = new List<IMeasurement>();

            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; ++i)
            {
                hwMeas = (hardware.CreateMeasurement<ZenveNo.GeneralHardware.Impedance.IDecayMeasurement>());
                hwMeas.NewMeasurement += hwMeas_NewMeasurementFromSyncData;
                hwMeas.NewReflexMeasurement += hwMeas_NewReflexMeasurementFromSyncData;
                hwMeas.EndMeasurement += EndMeasurementFromSyncData;
                hwMeas.ReflexStart += hwMeasurement_ReflexStart;

                hwMeas.Duration = testSettings.TestDuration * 1000;
                hwMeas.AutoStart = testSettings.AutoRun;
                hwMeas.TympFrequency = 226;
                // Unlike InitMeasurement, the sync path never sets Level, so manual selection only
                // turns off the search here.
                hwMeas.AutomaticLevelSearch = testSettings.ManualIntensitySelection == false;
                // No pressure change before measuring on this path, whereas the live path always
                // sets pressure first.
                hwMeas.SetPressureBeforeMeasuring = false;
                hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);
                hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.SubReflexSettingsList[i].Stimulus);
                hwMeas.PressureCompensation = testSettings.NoPressureCompensation;
                hwMeas.StartSearchLevel = 80;
                // Uses the same ceiling rule as InitMeasurement. When a warning level is set, it
                // is also passed on as SearchWarningLevel.
                if (testSettings.ShowWarningLevel == 0)
                {
                    hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[i].StopLevel - 10;
                }
                else
                {
                    if (testSettings.ShowWarningLevel <= testSettings.SubReflexSettingsList[i].StopLevel)
                    {
                        hwMeas.MaxSearchLevel = testSettings.ShowWarningLevel - 15;
                    }
                    else
                    {
                        hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[i].StopLevel - 10;
                    }
                    hwMeas.SearchWarningLevel = testSettings.ShowWarningLevel;
                }
                
                hwMeas.AutomaticGainControl = testSettings.AGC;
                hwMeas.DisplayOptions.DisplayPositive = testSettings.DisplayPositive;
                // The display scale is 0.15 when DisplayAs_0_15 is set and 0.25 otherwise.
                if (testSettings.DisplayAs_0_15)
                    hwMeas.DisplayOptions.MaxScale = 0.15;
                else
                    hwMeas.DisplayOptions.MaxScale = 0.25;

                measurementList.Add(hwMeas);
                // Rearms the first-sample flag so the first synced sample records level and
                // pressure.
                this.IsFirstTime = true;
            }

            if (measurementList.Count == 0)
                return null;
            return measurementList;
        }

        /// <summary>
        /// Handles the end of a live measurement. Code 0 is normal completion, codes 1 and 2 set
        /// the matching stop flag, and any other code is only reported.
        /// </summary>
        void hwMeas_EndMeasurement(int errorCode)
        {
            this.controlIndexToClear = -1;

            switch (errorCode)
            {
                case 0:
                    // Last row finished; for example, with 3 rows and counter 2, 2 + 1 == 3. The
                    // test ends with counter -1, and the settings pressure is sent to the pressure
                    // subscriber.
                    if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
                    {
                        measurementCounter = -1;
                        testObserver.TestDone(testIndex, measurementCounter);
                        if (newReflexPressureLevelEvent != null && testSettings != null)
                            newReflexPressureLevelEvent((int)testSettings.TestPressure);
                    }
                    else
                    {
                        // In the stopped state the counter is decremented before TestDone is
                        // reported.
                        if (testState == TitanTestState.Stoped)
                        {
                            measurementCounter--;
                            testObserver.TestDone(testIndex, measurementCounter);
                            if (newReflexPressureLevelEvent != null && testSettings != null)
                                newReflexPressureLevelEvent((int)testSettings.TestPressure);
                        }
                        else
                        {
                            // Not the last row and not stopped: EndOfSubTest later calls RunTest,
                            // which moves on to the next AutoRun row.
                            testObserver.SubTestDone(measurementCounter);
                        }
                    }
                    break;
                // The decrement makes RunTest's pre-increment return to the same row. For example,
                // row 2 ending with code 1 leaves the counter at 1 and reports SubTestDone(2); the
                // next RunTest lands on row 2 again and pauses with reason 1.
                case 1:
                    IsStoppedReflexLevelNotFound = true;
                    measurementCounter--;
                    testObserver.SubTestDone(measurementCounter + 1);
                    break;
                case 2:
                    IsStoppedTooHigh = true;
                    measurementCounter--;
                    testObserver.SubTestDone(measurementCounter + 1);
                    break;
                // Unknown codes leave the counter and the observer untouched.
                default:
                    MessageHandler.Instance().Report(errorCode, null);
                    break;
            }
        }

        /// <summary>
        /// Live sample handler. It appends the impedance point and a stimulus point to the current
        /// row's data line and forwards both to the control.
        /// </summary>
        void hwMeas_NewReflexMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            // The pressure event is raised even while idle, before the -1 check.
            if (newReflexPressureLevelEvent != null)
                newReflexPressureLevelEvent((int)pressureLevel);

            // No active row means there is no matrix cell to write into.
            if (measurementCounter == -1)
                return;

            ReflexTestDataInfo newReflexTest = new ReflexTestDataInfo();
            newReflexTest.Row = measurementCounter;
            newReflexTest.Col = 0;
            newReflexTest.TestType = testType;
            newReflexTest.RtTestId = testIndex;
            newReflexTest.Earside = earSide;

            if (EarSide == EarSide.Left)
                (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).ResultData.AddXYPoint(new XYPoint(time, impedance));
            else
                (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).ResultData.AddXYPoint(new XYPoint(time, impedance));

            newReflexTest.SetReflexXYPoint(time, impedance);
            // Stimulus trace, with TestDuration 5 (limit 5000) as an example. Time 4980 stores
            // (4980,0). Time 5050 stores (5000,0). Time 5200 stores nothing, though the message
            // still carries (5000,0).
            if (time <= testSettings.TestDuration * 1000)
            {
                if (EarSide == EarSide.Left)
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(time, 0));
                else
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(time, 0));

                newReflexTest.SetStimulusXYPoint(time, 0);
            }
            else
            {
                newReflexTest.SetStimulusXYPoint(testSettings.TestDuration * 1000, 0);
                if (time <= testSettings.TestDuration * 1000 + 100)
                {
                    if (EarSide == EarSide.Left)
                        (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                    else
                        (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                }
            }

            // Only the first sample of a row records the truncated stimulus level and
            // hwMeas.TestPressure, and raises DataReady once.
            if (IsFirstTime)
            {
                if (EarSide == EarSide.Left)
                {
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Level = (int)stimulusLevel;
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Pressure = (int)hwMeas.TestPressure;
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Level = (int)stimulusLevel;
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Pressure = (int)hwMeas.TestPressure;
                }

                testObserver.DataReady(measurementCounter);
                IsFirstTime = false;
            }

            if (testObserver != null)
                testObserver.SendMessageToControl(newReflexTest);
        }


        /// <summary>
        /// Every reflex start sends the stimulus level to the control. Clearing of the display and
        /// of the line's result points happens only while neither stop flag is set.
        /// </summary>
        void hwMeas_ReflexStart(double level, double pressure)
        {
            StimulusLevelMessage message = new StimulusLevelMessage();
            message.StimulusLevel = level;
            testObserver.SendMessageToControl(message);

            if (IsStoppedReflexLevelNotFound || IsStoppedTooHigh)
                return;

            // Clears the current row so a restarted measurement does not append to the old curve.
            testObserver.ClearControl(testIndex, measurementCounter);
            if (rtdl != null)
                rtdl.ResultData.ClearResultData();
        }

        /// <summary>
        /// Stores the decay value on the active row's line and notifies the observer; it is ignored
        /// while idle.
        /// </summary>
        void hwMeas_NewMeasurement(double decay)
        {
            if (measurementCounter == -1)
                return;

            if (earSide == EarSide.Left)
                (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).DecayValue = decay;
            else
                (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).DecayValue = decay;
            
            testObserver.DataReady(measurementCounter);
        }

        /// <summary>
        /// Moves to the next AutoRun row, prepares its data line, and then pauses, warns or starts
        /// depending on stop flags, intensity mode and any previously detected reflex.
        /// </summary>
        public override void RunTest()
        {
            // From -1 this gives row 0. After SubTestDone for row n it gives n + 1. After an end
            // code 1 or 2 it gives the same row again.
            measurementCounter++;
            
            this.controlIndexToClear = measurementCounter;

            bool controlMatch = false;
            int i;
            // Rows whose AutoRun is false are skipped and get no data line.
            for (i = measurementCounter; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                if (testSettings.SubReflexSettingsList[i].AutoRun == true)
                {
                    measurementCounter = i;
                    controlMatch = true;
                    break;
                }

            }
            // No AutoRun row remains, so the test ends with the counter past the last row and then
            // goes idle.
            if (controlMatch == false)
            {
                testObserver.TestDone(testIndex, measurementCounter);
                measurementCounter = -1;
                return;
            }

            this.IsFirstTime = true;

            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                // Any output other than Ipsi needs the contra license. Without it, warning 1003 is
                // reported and the test or sub-test ends before any data line is added.
                if (testSettings.SubReflexSettingsList[measurementCounter].Output != Output.Ipsi)
                {
                    if (LicenseHolder.Instance().HasLicenseToReflexContra == false)
                    {
                        Error er = new Error();
                        er.messagePriority = ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.Warning;
                        er.errorCode = 1003;
                        MessageHandler.Instance().Report(er);
                        // Row 0 ends the whole test, a middle row ends only this sub-test so the
                        // next row is tried, and the last row ends the test.
                        if (measurementCounter == 0)
                        {
                            testObserver.TestDone(testIndex, measurementCounter);
                        }
                        else
                        {
                            if (measurementCounter + 1 < testSettings.SubReflexSettingsList.Count)
                                testObserver.SubTestDone(measurementCounter);
                            else if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
                                testObserver.TestDone(testIndex, measurementCounter);
                        }
                        return;
                    }
                }
            }

            // Replaces this ear's data in the row's cell with a fresh line.
            AddNewReflexDecayTestDataLine();

            // Start is reported only when the measurement is idle and the test is not stopped:
            // StartTest for row 0 and SubTestStart for later rows.
            if ((measurement != null) && (measurement.Running == false) && (testState != TitanTestState.Stoped) && (testObserver != null))
            {
                if (0 < measurementCounter)
                    testObserver.SubTestStart(measurementCounter);
                else
                    testObserver.StartTest(testIndex, measurementCounter);
            }


            // After a stop code the row pauses with reason 1 or 2 without calling InitMeasurement,
            // so hwMeas keeps its previous configuration until ContinueTest runs it.
            if (IsStoppedReflexLevelNotFound)
            {
                IsStoppedReflexLevelNotFound = false;
                validateValueBeforeContinue = true;
                testObserver.DoPause(testIndex, measurementCounter, 1);
            }
            else if (this.IsStoppedTooHigh)
            {
                IsStoppedTooHigh = false;
                validateValueBeforeContinue = true;
                testObserver.DoPause(testIndex, measurementCounter, 2);
            }
            else
            {
                // Manual intensity: hwMeas is configured with manualReflexLevel, then the test
                // pauses with reason 0 so the level can be changed through SetManualTestInfo.
                if (testSettings.ManualIntensitySelection)
                {
                    validateValueBeforeContinue = true;
                    InitMeasurement();
                    testObserver.DoPause(testIndex, measurementCounter, 0);
                }
                else
                {
                    InitMeasurement();

                    // Looks up a reflex previously detected for this ear, output and stimulus; -1
                    // means none was found.
                    int reflexValue = LogicManager.Instance().GetDetectedReflex(earSide, 
                        testSettings.SubReflexSettingsList[measurementCounter].Output, 
                        testSettings.SubReflexSettingsList[measurementCounter].Stimulus, 
                        TestStopCriteria.Repeatability, 5, 80);
                    // With a known reflex, the search is turned off and the level is set to the
                    // reflex + 10, capped. If the warning level is set and the level reaches it, a
                    // warning is shown instead of starting. With no known reflex, the automatic
                    // search from 80 runs.
                    if (reflexValue != -1)
                    {
                        if (testSettings.ManualIntensitySelection == false)
                        {
                            hwMeas.AutomaticLevelSearch = false;
                            SetNewReflexLevel(reflexValue);
                        }

                        if (testSettings.ShowWarningLevel != 0)
                        {
                            if (testSettings.ShowWarningLevel <= hwMeas.Level)
                            {
                                testObserver.ShowWarning(measurementCounter, "", (int)hwMeas.Level);
                            }
                            else
                            {
                                Run();
                            }
                        }
                        else
                            Run();
                    }
                    else
                        Run();
                }
            }
        }

        /// <summary>
        /// Sets hwMeas.Level 10 above the detected reflex, capped at the stimulus maximum for the
        /// row's output. For example, with a cap of 100, reflex 85 gives 95 and reflex 95 gives
        /// 100.
        /// </summary>
        private void SetNewReflexLevel(int reflexValue)
        {
            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                int maxLevel = 0;
                if (testSettings.SubReflexSettingsList[measurementCounter].Output == Output.Ipsi)
                    maxLevel = StimulusDictionary.GetMaxIpsiLevel(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                else
                    maxLevel = StimulusDictionary.GetMaxContraLevel(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

                if (reflexValue + 10 <= maxLevel)
                    hwMeas.Level = reflexValue + 10;
                else
                    hwMeas.Level = maxLevel;
            }
        }

        /// <summary>
        /// Builds a new line with level 80 and the mode's pressure. It clears the ear's existing
        /// data in the row's cell, appends the line, and stores testSettings.Clone() on that ear's
        /// matrix.
        /// </summary>
        private void AddNewReflexDecayTestDataLine()
        {
            rtdl = new ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexDecayTestDataLine();
            (rtdl as TestDataLine).earSide = EarSide;

            if (isManualMode)
                rtdl.TestPressure = testSettings.TestPressure;
            else
                rtdl.TestPressure = GetTestPressure();

            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                (rtdl as ReflexTestDataLine).Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                (rtdl as ReflexTestDataLine).Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                (rtdl as ReflexTestDataLine).Level = 80;
            }
            if (EarSide == EarSide.Left)
            {
                reflexMatrixDataLeft.GetTestData(measurementCounter, 0).ClearSideData(EarSide);
                reflexMatrixDataLeft.GetTestData(measurementCounter, 0).AddTestDataLine(rtdl);
                reflexMatrixDataLeft.SetTestSettings(testSettings.Clone());
            }
            else
            {
                reflexMatrixDataRight.GetTestData(measurementCounter, 0).ClearSideData(EarSide);
                reflexMatrixDataRight.GetTestData(measurementCounter, 0).AddTestDataLine(rtdl);
                reflexMatrixDataRight.SetTestSettings(testSettings.Clone());
            }
        }

        /// <summary>
        /// Starts the measurement and turns every listed exception into a warning report. Nothing
        /// is rethrown, and when measurement is null nothing happens.
        /// </summary>
        private void Run()
        {
            if (measurement != null)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException e)
                {
                    MessageHandler.Instance().Report(Properties.Resources.str_MeasurementRunning, ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.Warning, e);
                }
                catch (HardwareErrorException e)
                {
                    MessageHandler.Instance().Report(Properties.Resources.str_HardwareError, ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.Warning, e);
                }
                catch (CommandFailedException e)
                {
                    // Only errors whose low 16 bits equal 8 are reported as Error objects; for
                    // example, 0x02020008 & 0xFFFF is 0x0008 and maps to code 3. Any other error
                    // goes out as an unknown error with its full code.
                    if ((e.ErrorCode & 0x0000FFFF) == 0x0008)
                    {
                        Error error = new Error();
                        error.exception = e;
                        error.messagePriority = ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.Warning;
                        if (e.ErrorCode == 0x02020008)
                            error.errorCode = 3;
                        else if (e.ErrorCode == 0x02010008)
                            error.errorCode = 4;
                        else if (e.ErrorCode == 0x01020004)
                            error.errorCode = 900;
                        MessageHandler.Instance().Report(error);
                    }
                    else
                        MessageHandler.Instance().Report(Properties.Resources.str_Unknow_Error, ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.Warning, e, (int )e.ErrorCode);
                }
                catch (NotSupportedByFirmwareException e)
                {
                    // Reports the firmware version the measurement requires, under report code
                    // 500000.
                    MessageHandler.Instance().Report(e.RequiredVersion.ToString(), ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.Warning, e, 500000);
                }
            }
        }

        /// <summary>
        /// Starts a manual run on a new measurement with the live handlers and the settings
        /// pressure. Resetting the counter to -1 makes RunTest begin at the first AutoRun row.
        /// </summary>
        public override void RunManualTest()
        {
            measurementCounter = -1;
            if (hardware == null)
                return;

            hwMeas = (hardware.CreateMeasurement<ZenveNo.GeneralHardware.Impedance.IDecayMeasurement>());
            measurement = hwMeas;
            hwMeas.NewMeasurement += hwMeas_NewMeasurement;
            hwMeas.NewReflexMeasurement += hwMeas_NewReflexMeasurement;
            hwMeas.ReflexStart += hwMeas_ReflexStart;
            measurement.EndMeasurement += hwMeas_EndMeasurement;
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = testSettings.TestPressure;
            RunTest();
        }

        public override void StopManualTest()
        {
            Stop();
        }

        /// <summary>
        /// Resumes after a pause. After a RunTest pause it first checks manualReflexLevel; for
        /// example, with warning 100, level 100 shows the warning and level 95 starts.
        /// </summary>
        public override void ContinueTest()
        {
            if (this.validateValueBeforeContinue)
            {
                this.validateValueBeforeContinue = false;
                if (testSettings.ShowWarningLevel != 0)
                {
                    if (manualReflexLevel >= testSettings.ShowWarningLevel)
                    {
                        testObserver.ShowWarning(measurementCounter, "", manualReflexLevel);
                    }
                    else
                    {
                        Run();
                    }
                }
                else
                    Run();
            }
            else
                Run();
        }

        /// <summary>
        /// The paused row is abandoned. The last row ends the test and goes idle; any other row
        /// ends only this sub-test.
        /// </summary>
        public override void NotContinueTest(int subIndex)
        {
            if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
            {
                measurementCounter = -1;
                testObserver.TestDone(testIndex, measurementCounter);
            }
            else
            {
                testObserver.SubTestDone(measurementCounter);
            }
        }

        /// <summary>
        /// Acts only while the measurement is running: it stops it, goes idle, and sends the
        /// settings pressure to the pressure subscriber.
        /// </summary>
        public override void Stop()
        {
            if (measurement != null)
            {
                if (measurement.Running == true)
                {
                    measurement.Stop();
                    measurementCounter = -1;
                    if (newReflexPressureLevelEvent != null && testSettings != null)
                        newReflexPressureLevelEvent((int)testSettings.TestPressure);
                }
            }
        }

        /// <summary>
        /// The object is recognized by its ToString text before the cast. hwMeas must already
        /// exist, because pressure is set on it first.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            if (obj.ToString() != "ManualReflexDecayTestInfo")
                return;

            ManualReflexDecayTestInfo manualInfo = (ManualReflexDecayTestInfo)obj;
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = testSettings.TestPressure;

            // "SetNewIntensity" turns off the level search and makes the value both the hardware
            // level and the level ContinueTest checks.
            if (manualInfo.Description == "SetNewIntensity")
            {
                this.manualReflexLevel = manualInfo.ReflexValue;
                hwMeas.AutomaticLevelSearch = false;
                hwMeas.Level = manualInfo.ReflexValue;
            }
            else if (manualInfo.Description == "SettingsChanged")
            {
                // "SettingsChanged" updates the duration in both the settings and the hardware,
                // scaled by 1000, and reports index 0 to the observer.
                testSettings.TestDuration = manualInfo.TestDuration;
                hwMeas.Duration = manualInfo.TestDuration * 1000;
                testObserver.SettingsChanged(testIndex, 0);
            }
        }

        public override string ToString()
        {
            return "ReflexDecay";
        }

        /// <summary>
        /// The cast throws unless ts is a ReflexDecaySettings. This must run before SetTestData,
        /// which reads the row count from these settings.
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            this.testSettings = (ReflexDecaySettings)ts;
        }

        /// <summary>
        /// testID is not used; RunTest picks the next row from measurementCounter.
        /// </summary>
        public override void EndOfSubTest(int testID)
        {
            RunTest();
        }

        /// <summary>
        /// Returns the stored reflex for the active row, or 0 when idle or when none was detected.
        /// </summary>
        public int GetReflexThreshold()
        {
            if (measurementCounter != -1)
            {
                int reflexValue = LogicManager.Instance().GetDetectedReflex(earSide,
                        testSettings.SubReflexSettingsList[measurementCounter].Output,
                        testSettings.SubReflexSettingsList[measurementCounter].Stimulus,
                        TestStopCriteria.Repeatability, 5, 80);
                if (reflexValue != -1)
                    return reflexValue;
                else
                    return 0;
            }
            return 0;
        }

        /// <summary>
        /// "Add" replaces every existing subscriber of both events with rgti's handlers, and any
        /// other task removes them. Removal works with new delegate instances because delegates
        /// compare equal by target and method.
        /// </summary>
        public override void SetTestInfo(object obj)
        {
            if (obj.ToString() != "ReflexGrowthTestInfo")
                return;
            if (obj is ReflexGrowthTestInfo)
            {
                ReflexGrowthTestInfo rgti = (ReflexGrowthTestInfo)obj;
                if (rgti.TaskDescription == "Add")
                {
                    this.newReflexPressureLevelEvent = null;
                    this.startReflexPressureLevelEvent = null;
                    this.newReflexPressureLevelEvent += new NewReflexPressureLevelDelegate(rgti.NewReflexPressureLevelDe);
                    this.startReflexPressureLevelEvent += new StartReflexPressureLevelDelegate(rgti.StartReflexPressureLevelDe);
                }
                else
                {
                    if (newReflexPressureLevelEvent != null)
                        this.newReflexPressureLevelEvent -= new NewReflexPressureLevelDelegate(rgti.NewReflexPressureLevelDe);
                    if (startReflexPressureLevelEvent != null)
                        this.startReflexPressureLevelEvent -= new StartReflexPressureLevelDelegate(rgti.StartReflexPressureLevelDe);
                }
            }
        }

        /// <summary>
        /// Both matrices are initialized to rows × 1 column and cached. The cast requires td to be
        /// a ReflexTestData and testSettings to be set already.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            testData = td;

            numberOfRow = testSettings.SubReflexSettingsList.Count;
            (testData as ReflexTestData).ReflexMatrixDataLeft.InitNewMatrix(numberOfRow, 1, TestType.ReflexDecay, EarSide.Left);
            (testData as ReflexTestData).ReflexMatrixDataRight.InitNewMatrix(numberOfRow, 1, TestType.ReflexDecay, EarSide.Right);

            reflexMatrixDataLeft = (testData as ReflexTestData).ReflexMatrixDataLeft;
            reflexMatrixDataRight = (testData as ReflexTestData).ReflexMatrixDataRight;
            reflexMatrixDataLeft.SetTestSettings(testSettings);
            reflexMatrixDataRight.SetTestSettings(testSettings);
            testData.SetTestSettings(testSettings);
        }


        /// <summary>
        /// Unlike SetTestData, this reuses the matrices as they are, without reinitializing them or
        /// setting their settings.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            testData = td;

            numberOfRow = testSettings.SubReflexSettingsList.Count;
            reflexMatrixDataLeft = (testData as ReflexTestData).ReflexMatrixDataLeft;
            reflexMatrixDataRight = (testData as ReflexTestData).ReflexMatrixDataRight;

        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }


        #region XmlInterface Members

        public void LoadFromXML(XmlElement element)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void SaveToXML(XmlElement parent)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// A successful end moves the sync writes to the next row and rearms the first-sample
        /// flags. An error is reported and leaves the row unchanged.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
            else
            {
                measurementCounter += 1;
                this.IsFirstTime = true;
                this.IsFirstTimeInNMFromSyncData = true;
            }
        }

        /// <summary>
        /// Stores the decay value on the active row; unlike the live handler it raises no
        /// DataReady.
        /// </summary>
        public void hwMeas_NewMeasurementFromSyncData(double decay)
        {
            if (earSide == EarSide.Left)
                (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).DecayValue = decay;
            else
                (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).DecayValue = decay;
        }
        /// <summary>
        /// Records the pressure reported at reflex start on the active row's line.
        /// </summary>
        void hwMeasurement_ReflexStart(double level, double pressure)
        {
            if (earSide == EarSide.Left)
                (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).TestPressure = pressure;
            else
                (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).TestPressure = pressure;
        }

        void hwMeas_NewReflexMeasurementFromSyncData(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            // A sample whose impedance is exactly 32700 is dropped completely, with no curve or
            // stimulus point.
            if (impedance == 32700)
                return;
            if (EarSide == EarSide.Left)
                (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).ResultData.AddXYPoint(new XYPoint(time, impedance));
            else
                (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).ResultData.AddXYPoint(new XYPoint(time, impedance));


            // Follows the live stimulus rule: up to TestDuration * 1000 uses the sample time, the
            // next 100 is clamped to the limit, and later samples add no stimulus point.
            if (time <= testSettings.TestDuration * 1000)
            {
                if (EarSide == EarSide.Left)
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(time, 0));
                else
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(time, 0));
            }
            else if (time <= testSettings.TestDuration * 1000 + 100)
            {
                if (EarSide == EarSide.Left)
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                else
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexTestDataLine).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
            }

            // Level and pressure come from the first synced sample; the pressure is read from
            // hwMeas, which after InitHardwareMeasurements is the last row's measurement.
            if (IsFirstTime)
            {
                if (EarSide == EarSide.Left)
                {
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Level = (int)stimulusLevel;
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Pressure = (int)hwMeas.TestPressure;
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Level = (int)stimulusLevel;
                    (reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine() as ReflexDecayTestDataLine).Pressure = (int)hwMeas.TestPressure;
                }

                IsFirstTime = false;
            }

            ReflexTestDataInfo newReflexTest = new ReflexTestDataInfo();
            newReflexTest.Row = measurementCounter;
            newReflexTest.Col = 0;
            newReflexTest.TestType = testType;
            newReflexTest.RtTestId = testIndex;
            newReflexTest.Earside = earSide;
            newReflexTest.SetReflexXYPoint(time, impedance);
            newReflexTest.SetStimulusXYPoint(time, 0);
        }


        /// <summary>
        /// Switches the sync target to eSide and resets to row 0. For every row it clears that
        /// ear's data and adds a fresh line with the settings pressure, stimulus and output,
        /// leaving Level unset.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
            measurementCounter = 0;
            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; ++i)
            {
                ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexDecayTestDataLine rtdl = new ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexDecayTestDataLine();
                (rtdl as TestDataLine).earSide = EarSide;

                rtdl.TestPressure = testSettings.TestPressure;

                (rtdl as ReflexTestDataLine).Stimulus = testSettings.SubReflexSettingsList[i].Stimulus;
                (rtdl as ReflexTestDataLine).Output = testSettings.SubReflexSettingsList[i].Output;
                if (earSide == EarSide.Left)
                {
                    reflexMatrixDataLeft.GetTestData(i, 0).ClearSideData(EarSide);
                    reflexMatrixDataLeft.GetTestData(i, 0).AddTestDataLine(rtdl);
                }
                else
                {
                    reflexMatrixDataRight.GetTestData(i, 0).ClearSideData(EarSide);
                    reflexMatrixDataRight.GetTestData(i, 0).AddTestDataLine(rtdl);
                }
            }
        }
    }
}
