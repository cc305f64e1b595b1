using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class ReflexLatencyTest : Test, XmlInterface
    {
        #region Private Attributes

        /// <summary>
        /// The hardware measurement object
        /// </summary>
        private ILatencyMeasurement hwMeas = null;                  

        /// <summary>
        /// The test settings for Reflex Latency, they would be passed in from the test suite logic
        /// </summary>
        private ReflexLatencySettings testSettings;

        /// <summary>
        /// The test data object for Reflex Left test data to be displayed in the user interface
        /// This is a Reflex Matrix Data
        /// </summary>
        private ReflexMatrixData reflexMatrixDataLeft;

        /// <summary>
        /// The test data object for Reflex Right test data to be displayed in the user interface
        /// This is a Reflex Matrix Data
        /// </summary>
        private ReflexMatrixData reflexMatrixDataRight;

        /// <summary>
        /// The number of row in the test
        /// </summary>
        private int numberOfRow;
        /// <summary>
        /// The measurement object counter
        /// </summary>
        private int measurementCounter = -1;

        private bool validateValueBeforeContinue;

        /// <summary>
        /// Boolean to indicate if the measurement has been stopped
        /// because the stimulation level was too high
        /// </summary>
        private bool IsStoppedTooHigh;

        /// <summary>
        /// Boolean to indicate if the measurement has been stopped because the hardware did not find 
        /// a reflex level
        /// </summary>
        private bool IsStoppedReflexLevelNotFound;

        private bool IsFirstTime = true;

        private int manualReflexLevel = 70;

        private int controlIndexToClear = -1;
        #endregion Private Attributes

        #region Constructor
        /// <summary>
        /// Constructor of the ReflexLatencyTest class
        /// This is where to initialize different information 
        /// that will be different from test to test.
        /// </summary>
        public ReflexLatencyTest()
        {
            testType = TestType.ReflexLatency;
        }
        #endregion Constructor

        #region Overrided Methods
        /// <summary>
        /// Initialize the test; not the hardware measurement, 
        /// All information that needs initializing for this test that needs to be
        /// done before the "testrun" comes in here
        /// </summary>
        public override void InitTest()
        {
            this.CreateMeasurement();

            this.InitMeasurement();
        }

        /// <summary>
        /// Configures the shared hwMeas for the row at measurementCounter. It does nothing when
        /// there is no measurement or the counter is outside the row list, for example -1.
        /// </summary>
        private void InitMeasurement()
        {
            if (hwMeas == null)
                return;

            // The counter must index SubReflexSettingsList; every access to the list below relies
            // on this check.
            if (0 <= this.measurementCounter && this.measurementCounter < this.testSettings.SubReflexSettingsList.Count)
            {
                hwMeas.TympFrequency = 226;

                if (this.earSide == EarSide.Left)
                {
                    hwMeas.TestPressure = LogicManager.Instance().neutralTympLeft;
                }
                else
                {
                    hwMeas.TestPressure = LogicManager.Instance().neutralTympRight;
                }

                if (this.testSettings.ManualIntensitySelection)
                {
                    hwMeas.AutomaticLevelSearch = false;
                    hwMeas.Level = this.manualReflexLevel;
                }
                else
                {
                    hwMeas.AutomaticLevelSearch = true;
                    hwMeas.StartSearchLevel = 80;
                    // The automatic search ceiling is the stop level minus 10, unless a warning
                    // level is set at or below the stop level, in which case it is the warning
                    // level minus 15. For example, stop level 100 with warning 90 gives 75, and
                    // with no warning (0) it gives 90.
                    if (this.testSettings.ShowWarningLevel == 0)
                    {
                        hwMeas.MaxSearchLevel = this.testSettings.SubReflexSettingsList[this.measurementCounter].StopLevel - 10;
                    }
                    else if (this.testSettings.ShowWarningLevel <= this.testSettings.SubReflexSettingsList[this.measurementCounter].StopLevel)
                    {
                        hwMeas.MaxSearchLevel = this.testSettings.ShowWarningLevel - 15;
                    }
                    else
                        hwMeas.MaxSearchLevel = this.testSettings.SubReflexSettingsList[this.measurementCounter].StopLevel - 10;
                }

                // TestPressure is assigned again here, after the neutral-pressure value chosen
                // above. In manual mode the configured pressure wins; otherwise the pressure for
                // the current ear is used and also written back into the settings.
                if (this.isManualMode)
                {
                    hwMeas.SetPressureBeforeMeasuring = true;
                    hwMeas.TestPressure = this.testSettings.TestPressure;
                }
                // we have to do this because the measurement object is kind of singleton when we run the test
                // so we have to set the test pressure every time before we run the measurement.
                else
                {
                    hwMeas.SetPressureBeforeMeasuring = true; // This is to tell the hw to adjust the test pressure just before we run the measurement
                    hwMeas.TestPressure = this.GetTestPressure();
                    this.testSettings.TestPressure = this.GetTestPressure();  // This is so that we will have the correct test pressure recorded in the test
                }

                hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

                hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.Duration = 300;
                hwMeas.AutomaticGainControl = testSettings.AGC;
                hwMeas.PressureCompensation = testSettings.NoPressureCompensation;
            }
        }

        /// <summary>
        /// Creates one hardware measurement and wires its events to the live handlers. It exits
        /// quietly if there is no hardware or the hardware returns no measurement.
        /// </summary>
        private void CreateMeasurement()
        {
            if (this.hardware == null)
                return;

            this.hwMeas = this.hardware.CreateMeasurement<ILatencyMeasurement>();

            if (this.hwMeas == null)
                return;

            this.measurement = hwMeas;

            hwMeas.NewMeasurement += new NewLatencyMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.NewReflexMeasurement += new NewReflexMeasurementDelegate(hwMeas_NewReflexMeasurement);
            hwMeas.ReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            measurement.EndMeasurement += new EndMeasurementDelegate(measurement_EndMeasurement);
        }
        #region hwMeas_ReflexStart
        /// <summary>
        /// Forwards the level at which the hardware started stimulating to the control, so the user
        /// interface can show it.
        /// </summary>
        private void hwMeas_ReflexStart(double level, double pressure)
        {
            ControlMessage.StimulusLevelMessage cm = new ControlMessage.StimulusLevelMessage();
            cm.StimulusLevel = level;
            this.testObserver.SendMessageToControl(cm);
        }
        #endregion hwMeas_ReflexStart

        /// <summary>
        /// Gets the test pressure for the Ear Side
        /// </summary>
        /// <returns>The specifik neutral for the EarSide of the test</returns>
        public double GetTestPressure()
        {
            double tP = 0;
            if (this.earSide == EarSide.Left)
            {
                tP = LogicManager.Instance().neutralTympLeft;
            }
            else
            {
                tP = LogicManager.Instance().neutralTympRight;
            }
            return tP;
        }
        /// <summary>
        /// Builds one measurement per row for replaying synchronised data, wired to the
        /// FromSyncData handlers. hwMeas ends up pointing at the last one created. It returns null
        /// when there is no hardware or the settings list is empty.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;

            // Replayed data is written to rows by measurementCounter, which
            // EndMeasurementFromSyncData advances after each row, so it has to start at 0.
            measurementCounter = 0; // To always be able to correctly select correct TestDataline... TestPressure uses this

            List<IMeasurement> hwMeasurements = new List<IMeasurement>();

            for (int i = 0; i < this.testSettings.SubReflexSettingsList.Count; i++)
            {
                ILatencyMeasurement hwMeasurement = hardware.CreateMeasurement<ILatencyMeasurement>();
                hwMeas = hwMeasurement;
                hwMeasurement.NewMeasurement += new NewLatencyMeasurementDelegate(hwMeas_NewMeasurementFromSyncData);
                hwMeasurement.NewReflexMeasurement += new NewReflexMeasurementDelegate(hwMeas_NewReflexMeasurementFromSyncData);
                hwMeasurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);
                hwMeasurement.ReflexStart += new ReflexStartDelegate(hwMeasurement_ReflexStart);

                hwMeasurement.Duration = 300;
                hwMeasurement.TympFrequency = 226;

                hwMeasurement.AutomaticLevelSearch = !testSettings.ManualIntensitySelection;

                hwMeasurement.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
                hwMeasurement.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);

                hwMeasurement.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.SubReflexSettingsList[i].Stimulus);
                hwMeasurement.PressureCompensation = testSettings.NoPressureCompensation;
                hwMeasurement.AutoStart = testSettings.AutoRun;

                hwMeasurement.StartSearchLevel = 80;
                // Same search-ceiling rule as InitMeasurement. In addition, the warning level is
                // passed to the hardware only when it is non-zero.
                if (this.testSettings.ShowWarningLevel == 0)
                {
                    hwMeasurement.MaxSearchLevel = this.testSettings.SubReflexSettingsList[i].StopLevel - 10;
                }
                else
                {
                    if (this.testSettings.ShowWarningLevel <= this.testSettings.SubReflexSettingsList[i].StopLevel)
                    {
                        hwMeasurement.MaxSearchLevel = this.testSettings.ShowWarningLevel - 15;
                    }
                    else
                    {
                        hwMeasurement.MaxSearchLevel = this.testSettings.SubReflexSettingsList[i].StopLevel - 10;
                    }

                    hwMeasurement.SearchWarningLevel = this.testSettings.ShowWarningLevel;
                }

                // Pressure is not reapplied for each of these measurements.
                hwMeasurement.SetPressureBeforeMeasuring = false; // setting for the whole suite is done at the first measurement

                hwMeasurement.DisplayOptions.DisplayPositive = testSettings.DisplayPositive;

                hwMeasurement.AutomaticGainControl = testSettings.AGC;

                if (testSettings.DisplayAs_0_15)
                {
                    hwMeasurement.DisplayOptions.MaxScale = 0.15;
                }
                else
                {
                    hwMeasurement.DisplayOptions.MaxScale = 0.25;
                }
                

                hwMeasurements.Add(hwMeasurement);

                this.IsFirstTime = true;
            }

            if (hwMeasurements.Count == 0)
                return null;
            else
                return hwMeasurements;
        }

        /// <summary>
        /// EndMeasurementHandler for the Reflex Latency test
        /// Jumps to the next measurement in the test suite if the 
        /// end state is -Correct-
        /// </summary>
        /// <param name="errorCode">The error code of the EndMeasurement State</param>
        private void measurement_EndMeasurement(int errorCode)
        {
            // Cleared before any branch, so a finished or aborted measurement never leaves a row
            // index marked for clearing.
            this.controlIndexToClear = -1;


            switch (errorCode)
            {
                case ImpMeasErrorCodes.OK:
                    if (this.measurementCounter + 1 == this.testSettings.SubReflexSettingsList.Count)
                    {
                        this.measurementCounter = -1;
                        // measurementCounter is reset to -1 before TestDone, so the observer
                        // always receives -1 on a normal finish, not the index of the last row.
                        this.testObserver.TestDone(this.testIndex, this.measurementCounter);
                    }
                    else
                    {
                        if (this.testState != TitanTestState.Stoped)
                        {
                            this.testObserver.SubTestDone(this.measurementCounter);
                        }
                        else
                        {
                            // With the test idle, the counter is stepped back so the next RunTest
                            // increments it onto the same row and repeats it instead of moving on.
                            this.measurementCounter--;
                        }
                    }
                    break;
                // A stop on too-high stimulation steps the counter back one, so the following
                // RunTest lands on the same row again. SubTestDone still gets the original row
                // index (counter + 1), and IsStoppedTooHigh makes that rerun pause before it
                // starts.
                case ImpMeasErrorCodes.ReflexTS:
                    this.IsStoppedTooHigh = true;
                    this.measurementCounter--;
                    this.testObserver.SubTestDone(this.measurementCounter + 1);
                    break;
                // Same re-run pattern as ReflexTS: the row is repeated, and the next RunTest
                // pauses with ReflexLevelNotFound instead of starting the hardware.
                case ImpMeasErrorCodes.ReflexNF:
                    this.IsStoppedReflexLevelNotFound = true;
                    this.measurementCounter--;
                    this.testObserver.SubTestDone(this.measurementCounter + 1);
                    break;
                default:
                    ImpCommon.MessageHandler.Instance().Report(errorCode);
                    break;
            }
        }

        /// <summary>
        /// Live reflex sample: it adds the impedance-over-time point to the row's curve, adds a
        /// stimulus bar capped at 300, and forwards the same point to the control. Samples that
        /// arrive after a stop (counter -1) are dropped.
        /// </summary>
        private void hwMeas_NewReflexMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (measurementCounter == -1)
                return;

            ReflexTestDataInfo rTDInfo = new ReflexTestDataInfo();
            rTDInfo.Row = this.measurementCounter;
            rTDInfo.Col = 0;
            rTDInfo.TestType = testType;
            rTDInfo.RtTestId = testIndex;
            rTDInfo.Earside = earSide;
            // add the XYPoint for the bar diagram
            // pressure is also used as y value => probably the user wants to see the data in furtherElab
            // to process the data correctly the test needs them
            if (this.EarSide == EarSide.Left)
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                                 this.measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint((double)time, impedance));
            }
            else
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                                     this.measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint((double)time, impedance));
            }
            rTDInfo.SetReflexXYPoint(time, impedance);

            // The stimulus lasts 300 (the Duration set on the hardware), so later samples put the
            // stimulus point at 300 instead of the sample time. For example, time 420 gives a
            // stimulus point at 300.
            if (time <= 300)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(
                     this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0.0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(
                         this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0.0));
                }
                rTDInfo.SetStimulusXYPoint(time, 0.0);
            }
            else
            {
                rTDInfo.SetStimulusXYPoint(300, 0.0);
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(
                      this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(300, 0.0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(
                                   this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(300, 0.0));
                }
            }

            // Level and pressure are recorded only from the first sample of a row. The stimulus
            // level is truncated to an integer, so 84.7 becomes 84.
            if (this.IsFirstTime)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                               this.measurementCounter, 0).GetLastDataLine()).Level = (Int32)stimulusLevel;
                    ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                              this.measurementCounter, 0).GetLastDataLine()).Pressure = (Int32)hwMeas.TestPressure;
                }
                else
                {
                    ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                               this.measurementCounter, 0).GetLastDataLine()).Level = (Int32)stimulusLevel;
                    ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                                this.measurementCounter, 0).GetLastDataLine()).Pressure = (Int32)hwMeas.TestPressure;
                }

                this.testObserver.DataReady(this.measurementCounter);
                this.IsFirstTime = false;
            }
            if (this.testObserver != null)
            {
                this.testObserver.SendMessageToControl(rTDInfo);
            }
        }

        /// <summary>
        /// Invoked when a new measurement is available
        /// the reflex latency in ms is set in the data line indicated by
        /// the measurementCounter
        /// </summary>
        /// <param name="latency">the new value. latency in ms</param>
        private void hwMeas_NewMeasurement(double latency)
        {
            if (measurementCounter == -1)
                return;

            if (this.earSide == EarSide.Left)
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                       this.measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
            }
            else
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                    this.measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
            }

            this.testObserver.DataReady(this.measurementCounter);
        }

        /// <summary>
        /// Run function for the Reflex Latency test
        /// When run, controll the suite isn't in manual mode will the program jump 
        /// to other test in the test suite if auto-run is selected at the given test, 
        /// as the old program design, the start of the "new" measurement would begin.
        /// </summary>
        public override void RunTest()
        {
            // RunTest is entered with the counter on the last handled row, or -1 before the first
            // row, so the increment moves to the next candidate row. For example -1 becomes 0 on
            // the first call.
            this.measurementCounter++;

            this.controlIndexToClear = measurementCounter;

            // find out if any tests are enabled for measurement
            bool isAutoRunning = false;
            int i;
            // Rows whose AutoRun is off are skipped. The counter jumps to the first enabled row at
            // or after the current one.
            for (i = this.measurementCounter; i < this.testSettings.SubReflexSettingsList.Count; i++)
            {
                if (this.testSettings.SubReflexSettingsList[i].AutoRun)
                {
                    this.measurementCounter = i;
                    isAutoRunning = true;
                    break;
                }
            }

            // If no enabled row is left, TestDone is reported with the counter at the point where
            // the scan began, and only then reset to -1.
            if (!isAutoRunning)
            {
                this.testObserver.TestDone(this.testIndex, this.measurementCounter);
                this.measurementCounter = -1;
                return;
            }

            // The next reflex sample for this row is the first one, so it will record level and
            // pressure and raise DataReady once.
            this.IsFirstTime = true;

            // send the next sub test to pipeline
            if (0 <= this.measurementCounter && this.measurementCounter < this.testSettings.SubReflexSettingsList.Count &&
                this.testSettings.SubReflexSettingsList[this.measurementCounter].Output != Output.Ipsi && !LicenseHolder.Instance().HasLicenseToReflexContra)
            {
                // we don't have the license to test reflex latency - show message box
                ImpCommon.Error err = new ImpCommon.Error();
                err.messagePriority = MessagePriority.Error;
                err.errorCode = 1003;
                ImpCommon.MessageHandler.Instance().Report(err);

                // Only row 0 finishes the whole test. A later row hands control on to the next
                // row, or finishes if it was the last one.
                if (this.measurementCounter == 0)
                {
                    // we are first as the only one - finish test
                    this.testObserver.TestDone(this.testIndex, this.measurementCounter);
                }
                else
                {
                    // we are not first - continue to end state
                    if (this.measurementCounter + 1 < this.testSettings.SubReflexSettingsList.Count)
                    {
                        /// next sub test will be done in next call of run
                        this.testObserver.SubTestDone(this.measurementCounter);
                    }
                    else if (this.measurementCounter + 1 == this.testSettings.SubReflexSettingsList.Count)
                    {
                        //callback for the last measurement, we're done, back to normal
                        this.testObserver.TestDone(this.testIndex, this.measurementCounter);
                    }
                }
                return;
            }

            /// call it only now, because we know if we are running the test
            this.AddNewReflexLatencyTestDataLine();

            // StartTest is raised only for row 0 and SubTestStart for later rows. Both are
            // suppressed while the test is idle or the hardware is already running.
            if (this.measurement != null && !this.measurement.Running &&
                this.testState != TitanTestState.Stoped && this.testObserver != null)
            {
                if (0 < this.measurementCounter)
                {
                    this.testObserver.SubTestStart(this.measurementCounter);
                }
                else
                {
                    this.testObserver.StartTest(this.testIndex, this.measurementCounter);
                }
            }

            // A row repeated after a not-found or too-high stop pauses with that reason before
            // anything is started. validateValueBeforeContinue makes ContinueTest check the manual
            // level against the warning level.
            if (this.IsStoppedReflexLevelNotFound)
            {
                this.IsStoppedReflexLevelNotFound = false;
                this.validateValueBeforeContinue = true;
                this.testObserver.DoPause(this.testIndex, this.measurementCounter, (byte)PauseReason.ReflexLevelNotFound);
                return;
            }

            if (this.IsStoppedTooHigh)
            {
                this.IsStoppedTooHigh = false;
                this.validateValueBeforeContinue = true;
                this.testObserver.DoPause(this.testIndex, this.measurementCounter, (byte)PauseReason.TooHighStimulation);
                return;
            }

            // In manual intensity mode the hardware is configured first, so the paused user sees
            // the current settings, and then the test waits for the user to continue.
            if (this.testSettings.ManualIntensitySelection)
            {
                this.validateValueBeforeContinue = true;
                InitMeasurement();
                this.testObserver.DoPause(this.testIndex, this.measurementCounter, (byte)PauseReason.ManualLevelSelection);
                return;
            }

            // automatic run
            this.InitMeasurement();

            // A reflex level already found for this ear, output and stimulus is looked up. -1
            // means none was found.
            int reflexValue = LogicManager.Instance().GetDetectedReflex(
                this.earSide,
                this.testSettings.SubReflexSettingsList[this.measurementCounter].Output,
                this.testSettings.SubReflexSettingsList[this.measurementCounter].Stimulus,
                TestStopCriteria.Noise,          //stopcriteria false
                5,
                80);

            if (reflexValue != -1) // found!!
            {
                // When a reflex level is known, automatic search is switched off and the stimulus
                // is fixed a little above that level (see SetNewReflexLevel).
                if (!testSettings.ManualIntensitySelection)
                {
                    // set the new start level depending on the found level of the reflex
                    hwMeas.AutomaticLevelSearch = false;
                    this.SetNewReflexLevel(reflexValue);
                }

                // A warning level of 0 disables the warning. Otherwise, a fixed level at or above
                // it stops here with a warning instead of starting.
                if (this.testSettings.ShowWarningLevel != 0 && this.testSettings.ShowWarningLevel <= hwMeas.Level)
                {
                    this.testObserver.ShowWarning(this.measurementCounter, "", (int)hwMeas.Level);
                    return;
                }
                else
                {
                    this.Run();
                }
            }
            else
            {
                this.Run();
            }
        }

        /// <summary>
        /// Sets the Reflex intensity to new 
        /// if found the reflex in the second run...
        /// </summary>
        /// <param name="reflexValue">Reflex Value</param>
        private void SetNewReflexLevel(int reflexValue)
        {
            if (0 <= measurementCounter && measurementCounter < this.testSettings.SubReflexSettingsList.Count)
            {
                int maxLevel = 0;


                if (this.testSettings.SubReflexSettingsList[this.measurementCounter].Output == Output.Ipsi)
                {
                    maxLevel = StimulusDictionary.GetMaxIpsiLevel(testSettings.SubReflexSettingsList[this.measurementCounter].Stimulus);
                }
                else
                {
                    maxLevel = StimulusDictionary.GetMaxContraLevel(testSettings.SubReflexSettingsList[this.measurementCounter].Stimulus);
                }


                if (reflexValue + 10 > maxLevel)
                {
                    hwMeas.Level = maxLevel;
                }
                else
                {
                    hwMeas.Level = reflexValue + 10;
                }
            }
        }

        /// <summary>
        /// Replaces this ear's data in the current row with one fresh line. The live handlers write
        /// into that line through GetLastDataLine, so it must exist before the measurement starts.
        /// </summary>
        private void AddNewReflexLatencyTestDataLine()
        {
            ReflexLatencyTestDataLine teDataLine = new ReflexLatencyTestDataLine();
            teDataLine.earSide = this.EarSide;

            if (this.isManualMode)
            {
                teDataLine.TestPressure = this.testSettings.TestPressure;
            }
            else
            {
                // we have to do this because the measurement object is kind of singleton when we run the test
                // so we have to set the test pressure every time before we run the measurement.
                teDataLine.TestPressure = this.GetTestPressure();
            }

            if (0 <= measurementCounter && measurementCounter < this.testSettings.SubReflexSettingsList.Count)
            {
                teDataLine.Stimulus = this.testSettings.SubReflexSettingsList[this.measurementCounter].Stimulus;
                teDataLine.Output = this.testSettings.SubReflexSettingsList[this.measurementCounter].Output;

                // 80 matches the StartSearchLevel given to the hardware. The first reflex sample
                // later overwrites it with the actual level.
                teDataLine.Level = 80;
            }
            if (this.EarSide == EarSide.Left)
            {
                this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).ClearSideData(this.EarSide);
                this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).AddTestDataLine(teDataLine);
            }
            else
            {
                this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).ClearSideData(this.EarSide);
                this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).AddTestDataLine(teDataLine);
            }
        }

        /// <summary>
        /// Starts the shared measurement and turns known start failures into user messages instead
        /// of letting them propagate. controlIndexToClear marks the running row.
        /// </summary>
        private void Run()
        {
            if (this.measurement != null)
            {
                try
                {
                    this.controlIndexToClear = this.measurementCounter;
                    this.measurement.Start();
                }
                catch (MeasurementRunningException ex)
                {
                    ImpCommon.MessageHandler.Instance().Report(ZALNERO.Titan.Suite.Impedance.Properties.Resources.str_MeasurementRunning,
                                                                    MessagePriority.Error, ex);
                }
                catch (HardwareErrorException ex)
                {
                    ImpCommon.MessageHandler.Instance().Report(ZALNERO.Titan.Suite.Impedance.Properties.Resources.str_HardwareError,
                                                                    MessagePriority.Error, ex);
                }
                catch (ZenveNo.StandardCommunication.CommandFailedException ex)
                {
                    // Only errors whose low 16 bits equal 8 map to specific messages. If none of
                    // the three listed codes matches, the error is still reported, with errorCode
                    // left at its default.
                    if ((ex.ErrorCode & 0xFFFF) == 0x08)
                    {
                        ImpCommon.Error error = new ImpCommon.Error();
                        error.exception = ex;
                        error.messagePriority = MessagePriority.Error;
                        if (ex.ErrorCode == 0x2020008)
                        {
                            error.errorCode = 3;
                        }
                        else if (ex.ErrorCode == 0x2010008)
                        {
                            error.errorCode = 4;
                        }
                        else if (ex.ErrorCode == 0x1020004)
                        {
                            error.errorCode = 900;
                        }
                        ImpCommon.MessageHandler.Instance().Report(error);
                    }
                    else
                    {
                        ImpCommon.MessageHandler.Instance().Report(ZALNERO.Titan.Suite.Impedance.Properties.Resources.str_Unknow_Error,
                                                                        MessagePriority.Error, ex, (int)ex.ErrorCode);
                    }
                }
                catch (NotSupportedByFirmwareException ex)
                {
                    ImpCommon.MessageHandler.Instance().Report(ex.RequiredVersion.ToString(), MessagePriority.Error, ex,
                        500000);
                }
            }

        }

        /// <summary>
        /// Manual runs create a fresh measurement with the configured pressure. The counter starts
        /// at -1 so that RunTest moves to row 0.
        /// </summary>
        public override void RunManualTest()
        {
            this.measurementCounter = -1;

            if (this.hardware == null)
                return;

            this.hwMeas = this.hardware.CreateMeasurement<ILatencyMeasurement>();
            this.measurement = hwMeas;

            hwMeas.NewMeasurement += new NewLatencyMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.NewReflexMeasurement += new NewReflexMeasurementDelegate(hwMeas_NewReflexMeasurement);
            hwMeas.ReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            measurement.EndMeasurement += new EndMeasurementDelegate(measurement_EndMeasurement);
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = this.testSettings.TestPressure;

            this.RunTest();
        }

        public override void StopManualTest()
        {
            this.Stop();
        }

        /// <summary>
        /// Gets the reflex threshold
        /// </summary>
        /// <returns>The reflex threshold - called while test is in progress - true value can be acquired from
        /// ActualImpTestData</returns>
        public int GetReflexThreshold()
        {
            // Returns 0 instead of -1 when nothing is found or no row is active.
            if (this.measurementCounter != -1)
            {
                int threshold = LogicManager.Instance().GetDetectedReflex(
                    this.earSide,
                    this.testSettings.SubReflexSettingsList[this.measurementCounter].Output,
                    this.testSettings.SubReflexSettingsList[this.measurementCounter].Stimulus,
                    TestStopCriteria.Noise,          //stopcriteria false
                    5,
                    80);

                if (threshold != -1)
                    return threshold;
                else
                    return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// ContinueTest - Event handler for the Reflex Latency test when test is
        /// in "pause" mode and the user wants to continue the measurement
        /// </summary>
        public override void ContinueTest()
        {
            // After a pause, the manually chosen level is checked against the warning level.
            // Reaching or exceeding it shows a warning instead of starting. This check happens
            // once per pause, because the flag is cleared.
            if (this.validateValueBeforeContinue)
            {
                this.validateValueBeforeContinue = false;
                if (this.testSettings.ShowWarningLevel != 0)
                {
                    if (this.manualReflexLevel >= this.testSettings.ShowWarningLevel)
                    {
                        this.testObserver.ShowWarning(measurementCounter, "", this.manualReflexLevel);
                        return;
                    }
                    this.Run();
                }
                else
                {
                    this.Run();
                }
            }
            else
            {
                // Not first time dont check for manual intensity selection
                this.Run();
            }
        }

        /// <summary>
        /// Handler for the Reflex Latency test when test is in pause mode
        /// and the user decides not to continue the measurement
        /// </summary>
        public override void NotContinueTest(int subIndex)
        {
            // Declining on the last row finishes the test, and the observer receives -1 as the
            // row. On an earlier row, only this row is ended.
            if (this.measurementCounter + 1 == this.testSettings.SubReflexSettingsList.Count)
            {
                this.measurementCounter = -1;
                this.testObserver.TestDone(this.testIndex, this.measurementCounter);
            }
            else
            {
                this.testObserver.SubTestDone(this.measurementCounter);
            }
        }

        public override string ToString()
        {
            return "ReflexLatency";
        }

        /// <summary>
        /// Sets the test settings
        /// </summary> 
        /// <param name="ts">The test settings</param>
        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (ReflexLatencySettings)ts;
        }

        /// <summary>
        /// Gets the test settings
        /// </summary>
        /// <returns>The test settings</returns>
        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Sets the test data
        /// </summary>
        /// <param name="td">The test data</param>
        public override void SetTestData(TestData td)
        {
            // Builds one row per sub-setting and a single column for each ear. The settings must
            // therefore be set before the data.
            testData = td;

            // init the test with correct rows, one row for each reflex setting... 
            // the test will continue until a certain level or non-valid measurement have been
            // done at each row.
            this.numberOfRow = this.testSettings.SubReflexSettingsList.Count;

            ((ReflexTestData)this.testData).ReflexMatrixDataLeft.InitNewMatrix(this.numberOfRow, 1, TestType.ReflexLatency, EarSide.Left);
            ((ReflexTestData)this.testData).ReflexMatrixDataRight.InitNewMatrix(this.numberOfRow, 1, TestType.ReflexLatency, EarSide.Right);

            // only one column needed!

            this.reflexMatrixDataLeft = ((ReflexTestData)this.testData).ReflexMatrixDataLeft;
            this.reflexMatrixDataRight = ((ReflexTestData)this.testData).ReflexMatrixDataRight;

            this.reflexMatrixDataLeft.SetTestSettings(this.testSettings);
            this.reflexMatrixDataRight.SetTestSettings(this.testSettings);
            this.testData.SetTestSettings(this.testSettings);
        }

        /// <summary>
        /// Sets the test data
        /// This function is called as the test is being executed.
        /// The data passed in td contains all the data measured so far for the test, which
        /// may be partially performed... 
        /// </summary>
        /// <param name="td">The test data as measured so far</param>
        public override void SetTestDataFromActual(TestData td)
        {
            testData = td;
            this.numberOfRow = this.testSettings.SubReflexSettingsList.Count;

            this.reflexMatrixDataLeft = ((ReflexTestData)this.testData).ReflexMatrixDataLeft;
            this.reflexMatrixDataRight = ((ReflexTestData)this.testData).ReflexMatrixDataRight;
        }

        /// <summary>
        /// Stop function for the Reflex Latency test
        /// </summary>
        public override void Stop()
        {
            // measurementCounter is reset only if something was actually running.
            if (this.measurement.Running)
            {
                this.measurement.Stop();
                this.measurementCounter = -1;
            }
        }

        /// <summary>
        /// function for the Reflex Latency test
        /// </summary>
        /// <param name="obj">Object</param>
        public override void SetManualTestInfo(object obj)
        {
            if (obj.ToString() != "ManualReflexDecayTestInfo")
                return;

            // Cast the object to ManualTestInfo
            ManualReflexDecayTestInfo mrdINfo = (ManualReflexDecayTestInfo)obj;
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = this.testSettings.TestPressure;

            if (mrdINfo.Description == "SetNewIntensity")
            {
                this.manualReflexLevel = mrdINfo.ReflexValue;
                hwMeas.AutomaticLevelSearch = false;
                hwMeas.Level = mrdINfo.ReflexValue;
            }
        }

        /// <summary>
        /// Routine called at the end of a sub test; runs the next sub test
        /// </summary>
        /// <param name="testID">ID of the test</param>
        public override void EndOfSubTest(int testID)
        {
            this.RunTest();
        }

        #region XmlInterface Members
        /// <summary>
        /// Loads test data after XML
        /// </summary>
        /// <param name="element">XmlElement to load from</param>
        public void LoadFromXML(XmlElement element)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Saves test data in XML format
        /// </summary>
        /// <param name="parent">Parent for our saved element</param>
        public void SaveToXML(XmlElement parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion XmlInterface Members

        #endregion Overrided Methods

        #region SyncData support

        /// <summary>
        /// Any non-OK end is reported and leaves the counter unchanged, so later replayed data for
        /// the next row is written to the same row again.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != ImpMeasErrorCodes.OK)
            {
                ImpCommon.MessageHandler.Instance().Report(errorCode);
                return;
            }

            this.measurementCounter++;
            IsFirstTime = true;
            this.IsFirstTimeInNMFromSyncData = true;
        }

        private void hwMeas_NewMeasurementFromSyncData(double latency)
        {
            if (this.earSide == EarSide.Left)
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                       this.measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
            }
            else
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                    this.measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
            }
        }

        /// <summary>
        /// Replayed data carries the pressure actually used, and this replaces the configured
        /// pressure in the row's line.
        /// </summary>
        private void hwMeasurement_ReflexStart(double level, double pressure)
        {
            if (this.earSide == EarSide.Left)
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                       this.measurementCounter, 0).GetLastDataLine()).TestPressure = pressure;
            }
            else
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                    this.measurementCounter, 0).GetLastDataLine()).TestPressure = pressure;
            }
        }

        private void hwMeas_NewReflexMeasurementFromSyncData(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            // Samples with impedance 32700 are skipped entirely and never reach the curve.
            if (impedance == 32700)
                return;

            // add the XYPoint for the bar diagram
            // pressure is also used as y value => probably the user wants to see the data in furtherElab
            // to process the data correctly the test needs them
            if (this.EarSide == EarSide.Left)
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                                 this.measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint((double)time, impedance));
            }
            else
            {
                ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                              this.measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint((double)time, impedance));
            }

            if (time <= 300)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(
                     this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0.0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(
                         this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0.0));
                }
            }
            else
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(
                      this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(300, 0.0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(
                                   this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(300, 0.0));
                }
            }

            if (this.IsFirstTime)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                               this.measurementCounter, 0).GetLastDataLine()).Level = (Int32)stimulusLevel;
                    ((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(
                              this.measurementCounter, 0).GetLastDataLine()).Pressure = (Int32)hwMeas.TestPressure;
                }
                else
                {
                    ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                               this.measurementCounter, 0).GetLastDataLine()).Level = (Int32)stimulusLevel;
                    ((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(
                                this.measurementCounter, 0).GetLastDataLine()).Pressure = (Int32)hwMeas.TestPressure;
                }

                this.testObserver.DataReady(this.measurementCounter);
                this.IsFirstTime = false;
            }

            ReflexTestDataInfo rTDInfo = new ReflexTestDataInfo();
            rTDInfo.Row = this.measurementCounter;
            rTDInfo.Col = 0;
            rTDInfo.TestType = testType;
            rTDInfo.RtTestId = testIndex;
            rTDInfo.Earside = earSide;

            rTDInfo.SetReflexXYPoint(time, impedance);
            rTDInfo.SetStimulusXYPoint(time, 0.0);
        }

        /// <summary>
        /// Prepares replay for one ear: it starts again at row 0 and gives every row a fresh line
        /// carrying the configured pressure, before any replayed data arrives.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            this.earSide = eSide;
            this.measurementCounter = 0;

            for (int testDataIndex = 0; testDataIndex < this.testSettings.SubReflexSettingsList.Count; testDataIndex++)
            {
                ReflexLatencyTestDataLine teDataLine = new ReflexLatencyTestDataLine();
                teDataLine.earSide = this.EarSide;
                teDataLine.TestPressure = this.testSettings.TestPressure;
                teDataLine.Stimulus = this.testSettings.SubReflexSettingsList[testDataIndex].Stimulus;
                teDataLine.Output = this.testSettings.SubReflexSettingsList[testDataIndex].Output;

                if (earSide == EarSide.Left)
                {
                    this.reflexMatrixDataLeft.GetTestData(testDataIndex, 0).ClearSideData(this.EarSide);
                    this.reflexMatrixDataLeft.GetTestData(testDataIndex, 0).AddTestDataLine(teDataLine);
                }
                else
                {
                    this.reflexMatrixDataRight.GetTestData(testDataIndex, 0).ClearSideData(this.EarSide);
                    this.reflexMatrixDataRight.GetTestData(testDataIndex, 0).AddTestDataLine(teDataLine);
                }
            }
        }
        #endregion
    }
}
