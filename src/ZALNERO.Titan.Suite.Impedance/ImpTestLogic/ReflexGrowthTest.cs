/*
 * Runs a stapedial reflex test for one ear at a time, either stepping up through stimulus levels
 * or playing a single level per sub-test, and records each step's impedance curve in a matrix with
 * one row per sub-test and one column per level. SetTestSettings keeps the shared settings plus
 * one clone per ear, and SetTestData builds levelList and both ear matrices from them. RunTest
 * picks the next AutoRun sub-test, validates it, configures the hardware through InitMeasurement
 * and starts it. The hardware events then find their cell through measurementCounter (row) and
 * ColIndex (the level's index in levelList), write into it and forward to testObserver;
 * EndOfSubTest re-enters RunTest. A manual path (RunManualTest) and a sync-data replay path
 * (InitHardwareMeasurements) use their own handlers over the same matrices and counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware;
using System.Windows.Forms;
using ZenveNo.StandardCommunication;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.Properties;
using System.Xml;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The constructor fixes testType to ReflexGrowth, but the settings' Testtype decides whether a
    /// sub-test steps through levels or plays only its start level. Both kinds run through this
    /// class, and only SetTestData and the hardware setup branch on it.
    /// </summary>
    public class ReflexGrowthTest : Test, XmlInterface
    {
        
        #region XmlInterface Members
        public void LoadFromXML(System.Xml.XmlElement element)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SaveToXML(System.Xml.XmlElement parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// newReflexPressureLevelEvent carries the pressure as an int. It fires for each live or
        /// manual sample, for each hardware pressure report, and with the stored TestPressure when
        /// a run ends or stops. startReflexPressureLevelEvent fires once as each measurement is
        /// configured. SetTestInfo manages the subscribers.
        /// </summary>
        public event NewReflexPressureLevelDelegate newReflexPressureLevelEvent;
        public event StartReflexPressureLevelDelegate startReflexPressureLevelEvent;
        
        /// <summary>
        /// The capacity of 5 is only a starting size. SetTestData clears and refills levelList with
        /// as many levels as the settings produce.
        /// </summary>
        public ReflexGrowthTest()
        {
            this.testType = TestType.ReflexGrowth;
            levelList = new List<int>(5);
            this.IsStartCalled = false;
        }

        /// <summary>
        /// IsStartCalled makes sure StartTest goes to the observer once per run. RunTest and
        /// RunManualTest set it. The EarSide setter, Stop, the last EndMeasurement and the end of
        /// sync replay clear it.
        /// </summary>
        private bool IsStartCalled = false;
        /// <summary>
        /// This is the row of the sub-test in progress, and -1 means no run is active. RunTest
        /// moves it forward, EndMeasurement steps it back after a stop, and the sync handlers move
        /// it from -1 to 0.
        /// </summary>
        private int measurementCounter = -1;

        /// <summary>
        /// This is the settings object as given. Output, stimulus, probe tone and advanced options
        /// are always read from here, and InitMeasurement writes TestPressure back into it.
        /// </summary>
        private StandardReflexSettings testSettings = null;

        /// <summary>
        /// These are per-ear clones of testSettings. Only their StartLevel, StopLevel and AutoRun
        /// are read during a live run, and ChangeStartStopLevel edits them.
        /// </summary>
        private StandardReflexSettings leftTestSettings = null;
        private StandardReflexSettings rightTestSettings = null;

        /// <summary>
        /// This is the live reflex measurement. The base measurement field points at the same
        /// object after CreateMeasurement or RunManualTest, and RunManualTest replaces it with a
        /// new one each time.
        /// </summary>
        IReflexMeasurement hwMeas = null;
        /// <summary>
        /// Column index to stimulus level. The handlers find a column by looking the reported level
        /// up here, so a level that is not listed cannot be stored.
        /// </summary>
        List<int> levelList = null;

        /// <summary>
        /// These point to the matrices inside the current ReflexTestData. They stay null until
        /// SetTestData or SetTestDataFromActual runs with settings present, and every handler
        /// writes through them.
        /// </summary>
        ReflexMatrixData reflexMatrixDataLeft = null;
        ReflexMatrixData reflexMatrixDataRight = null;
        
        /// <summary>
        /// These are the matrix dimensions from the last SetTestData or SetTestDataFromActual.
        /// numberOfCol equals levelList.Count, and RunTest and PrepareSyncDataChangeSide loop over
        /// it.
        /// </summary>
        private int numberOfRow;
        private int numberOfCol;

        /**************************************************************************************
        * manual test از כאן  */
        ReflexTestDataLine manualRTDL = null;
        /// <summary>
        /// These give the manual cell and ear. RunManualTest sets them, and the manual handlers and
        /// the manual branch of hwMeas_ReflexStart read them.
        /// </summary>
        int manualRow;
        int manualCol;
        int manualLevel;
        /// <summary>
        /// When this is true, the next stored sample is flagged IsFirstTime to the observer and the
        /// flag is then cleared. RunTest, RunManualTest, EndOfSubReflex and EndManualMeasurement
        /// set it back to true.
        /// </summary>
        bool isFirstTime;
        Output manualOut = (Output)(-1);
        Stimulus manualStim = (Stimulus)(-1);
        EarSide manualEarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
        /// <summary>
        /// This is the column of the level now playing. The live and sync sample handlers and the
        /// live ReflexStart handler share it. A value of -1 means the last reported level is not in
        /// levelList, and the end-of-step handlers then skip recording.
        /// </summary>
        int ColIndex = 0;

        // manual test until here */
        /***************************************************************************************/



        public override void InitTest()
        {
            // The order matters because InitMeasurement returns at once when hwMeas is still null.
            this.CreateMeasurement();
            this.InitMeasurement();
        }

        private void InitMeasurement()
        {
            // Without hardware, CreateMeasurement leaves hwMeas null, and nothing can be
            // configured.
            if (this.hwMeas == null)
            {
                return;
            }

            // Setup happens only when the counter points at a real sub-test. Outside a run the
            // counter is -1, and nothing is set up.
            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                // Probe tone, stimulus, output and type come from the shared settings. Start and
                // stop levels come from the per-ear copies, which ChangeStartStopLevel may have
                // edited.
                hwMeas.TympFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency);
                // The tymp frequency and tymp level both come from the probe-tone setting. The
                // stimulus frequency comes from this row's stimulus in the shared list.
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.TympLevel = GetStimulusLevel(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency));// בהפעלת מגרה 
                // The ear chooses which clone supplies the levels. Only the level fields differ
                // between the two branches.
                if (this.earSide == EarSide.Left)
                {
                    hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
					// A threshold test plays one level. Max equals start and the increment is 0,
					// so the hardware never steps up.
					if (testSettings.Testtype == TestType.ReflexThreshold)
                    {
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelIncrement = 0;
                    }
                    else
                    {
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelIncrement = this.testSettings.LevelIncrease;
                    }
                }
                else 
                {
                    hwMeas.StartLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    if (testSettings.Testtype == TestType.ReflexThreshold)
                    {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelIncrement = 0;
                    }
                    else
                    {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelIncrement = this.testSettings.LevelIncrease;
                        
                    }
                }

                // The live run drives the pump to the computed pressure before measuring, unlike
                // the sync replay setup.
                hwMeas.SetPressureBeforeMeasuring = true;
                hwMeas.TestPressure = GetTestPressure();
                hwMeas.ReflexType = ConvertReflexTestTypeToHWEnum(testSettings.Testtype);
                
                hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
                // Example: Stopcriteria Ipsi gives AutoStop true, and any other value gives false.
                hwMeas.AutoStop = (testSettings.Stopcriteria == StopCriteria.Ipsi ? true : false);//Ipsi == ReflThs
                hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                // The stop criterion is converted into the hardware sensitivity, which is also
                // copied into DetectedReflexInfo when a reflex is found.
                hwMeas.Sensitivity = ConvertTestStopCriteriaToHWEnum(testSettings.TestStopCriteria);

                //אדוונסד מהזרם בין הרפלקסות 
                hwMeas.PressureCompensation = testSettings.ReflexAdvancedSettings.NoPressureCompensation;
                hwMeas.DriftCompensation = testSettings.ReflexAdvancedSettings.CompensateforGeneralDrifting;
                hwMeas.AutomaticGainControl = testSettings.ReflexAdvancedSettings.AGC;
                hwMeas.SmoothingIndex = testSettings.ReflexAdvancedSettings.SmoothingIndex;
                hwMeas.PumpActiveBetweenreflexes = testSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;
                hwMeas.UseIntegrationInReflexdetection = testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                this.hwMeas.DisplayOptions.ShowReflexValue = testSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                
                // The computed pressure is stored back into the settings. Stop, EndMeasurement and
                // the sync-data rebuild later report or reuse this value.
                testSettings.TestPressure = GetTestPressure();
                // The int cast truncates toward zero, so a pressure of -20.7 would be sent as -20.
                if (startReflexPressureLevelEvent != null) startReflexPressureLevelEvent((int)testSettings.TestPressure);
            }
        }
        
        /// <summary>
        /// Every call makes a new hardware measurement and subscribes the live handlers to it.
        /// measurement and hwMeas then name the same object.
        /// </summary>
        private void CreateMeasurement()
        {
            if (this.hardware == null)
            {
                return;
            }

            hwMeas = this.hardware.CreateMeasurement<IReflexMeasurement>();
            this.measurement = (IMeasurement)hwMeas;

            if (this.measurement != null)
            {
                // Live events route to the automatic handlers. Each of them returns early while
                // isManualMode is set, so a manual run does not touch the automatic cells.
                this.hwMeas.NewMeasurement += new NewReflexMeasurementDelegate(this.reflexMeas_NewMeasurement);
                this.hwMeas.EndMeasurement += new EndMeasurementDelegate(this.EndMeasurement);
                this.hwMeas.EndOfSubReflex += new ZenveNo.GeneralHardware.Impedance.EndOfSubReflexDelegate(hwMeas_EndOfSubReflex);
                this.hwMeas.ReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
                this.hwMeas.ReflexPressureLevel += new ReflexPressureLevelDelegate(hwMeas_ReflexPressureLevel);
            }
            
        }

        /// <summary>
        /// This forwards the hardware pressure to the event subscribers as an int, with no other
        /// processing.
        /// </summary>
        private void hwMeas_ReflexPressureLevel(double pressureLevel)
        {
            if (newReflexPressureLevelEvent != null) newReflexPressureLevelEvent((int)pressureLevel);
        }

        /// <summary>
        /// This builds one preconfigured measurement per sub-test for replaying sync data, wired to
        /// the FromSyncData handlers. It uses the shared settings, not the per-ear copies, and the
        /// pressure is not set before measuring. It returns null when there is no hardware or no
        /// sub-test.
        /// </summary>
        public override System.Collections.Generic.List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Without hardware nothing is created, and measurementCounter is left unchanged.
            if (this.hardware == null)
                return null;

            // Replay starts on row 0. EndMeasurementFromSyncData then moves the counter forward
            // after each replayed measurement.
            measurementCounter = 0;

            List<IMeasurement> measurementList = new List<IMeasurement>();
            // One measurement is built per sub-test, in list order, so list position i replays row
            // i.
            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                IReflexMeasurement reflexMeasurement = hardware.CreateMeasurement<IReflexMeasurement>();
                reflexMeasurement.NewMeasurement += new NewReflexMeasurementDelegate(reflexMeas_NewMeasurementFromSyncData);
                reflexMeasurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);
                reflexMeasurement.EndOfSubReflex += new ZenveNo.GeneralHardware.Impedance.EndOfSubReflexDelegate(EndOfSubReflexFromSyncData);
                // ReflexStart goes to the replay handler, which only stores pressure. No
                // ReflexPressureLevel subscription is made, so replay raises no pressure events.
                reflexMeasurement.ReflexStart += new ReflexStartDelegate(hwMeasurement_ReflexStart);

                reflexMeasurement.TympFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency);
                reflexMeasurement.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);
                reflexMeasurement.TympLevel = GetStimulusLevel(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency));

                // Levels here come from the shared settings, so per-ear edits made through
                // ChangeStartStopLevel are not applied to replayed measurements.
                reflexMeasurement.StartLevel = testSettings.SubReflexSettingsList[i].StartLevel;
                if (testSettings.Testtype == TestType.ReflexThreshold)
                {
                    reflexMeasurement.MaxLevel = testSettings.SubReflexSettingsList[i].StartLevel;
                    reflexMeasurement.LevelIncrement = 0;
                }
                else
                {
                    reflexMeasurement.MaxLevel = testSettings.SubReflexSettingsList[i].StopLevel;
                    reflexMeasurement.LevelIncrement = this.testSettings.LevelIncrease;
                }
                
                // Replayed measurements do not drive the pump to the test pressure first.
                reflexMeasurement.SetPressureBeforeMeasuring = false;
                reflexMeasurement.ReflexType = ConvertReflexTestTypeToHWEnum(testSettings.Testtype);
                reflexMeasurement.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
                // AutoStart is set only in this replay setup. The live path does not set it.
                reflexMeasurement.AutoStart = testSettings.AutoRun;
                reflexMeasurement.AutoStop = (testSettings.Stopcriteria == StopCriteria.Ipsi ? true : false);//Ipsi == ReflThs
                reflexMeasurement.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.SubReflexSettingsList[i].Stimulus);
                reflexMeasurement.Sensitivity = ConvertTestStopCriteriaToHWEnum(testSettings.TestStopCriteria);

                //אדוונסד מהזרם בין הרפלקסות 
                reflexMeasurement.PressureCompensation = testSettings.ReflexAdvancedSettings.NoPressureCompensation;
                reflexMeasurement.DriftCompensation = testSettings.ReflexAdvancedSettings.CompensateforGeneralDrifting;
                // DisplayPositive, ReduceNumberOfGraphsPrinted and MaxScale are set only in this
                // replay setup.
                reflexMeasurement.DisplayOptions.DisplayPositive = testSettings.ReflexAdvancedSettings.DisplayPositive;
                reflexMeasurement.DisplayOptions.ShowReflexValue = testSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                reflexMeasurement.DisplayOptions.ReduceNumberOfGraphsPrinted = testSettings.ReduceNumberOfGraphsPrinted;
                reflexMeasurement.AutomaticGainControl = testSettings.ReflexAdvancedSettings.AGC;
                reflexMeasurement.SmoothingIndex = testSettings.ReflexAdvancedSettings.SmoothingIndex;
                reflexMeasurement.PumpActiveBetweenreflexes = testSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;
                reflexMeasurement.UseIntegrationInReflexdetection = testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                // The graph scale maximum is 0.15 when DisplayAs_0_15 is set, and 0.25 otherwise.
                if (testSettings.ReflexAdvancedSettings.DisplayAs_0_15)
                {
                    reflexMeasurement.DisplayOptions.MaxScale = 0.15;
                }
                else
                {
                    reflexMeasurement.DisplayOptions.MaxScale  = 0.25;
                }

                measurementList.Add(reflexMeasurement);
            }

            // An empty sub-test list gives null rather than an empty list.
            if (measurementList.Count == 0)
                return null;
            else 
                return measurementList;
        }

        /// <summary>
        /// Pressure is 0 when compensation is off. Otherwise it is the stored neutral tympanogram
        /// pressure for the current ear plus the offset, clamped to the range -600 to 300. Example:
        /// neutral -40 with offset 20 gives -20. A value of 350 becomes 300.
        /// </summary>
        public double GetTestPressure()
        {
            double retvalue;
            if (testSettings.ReflexAdvancedSettings.NoPressureCompensation)
            {
                retvalue = 0;
            }
            else if (earSide == EarSide.Left)
            {
                // The neutral pressure comes from the LogicManager singleton, so it reflects
                // whatever tympanogram result was stored there last for this ear.
                retvalue = LogicManager.Instance().neutralTympLeft + testSettings.ReflexAdvancedSettings.PeakPressureOffset;
            }
            else
            {
                retvalue = LogicManager.Instance().neutralTympRight + testSettings.ReflexAdvancedSettings.PeakPressureOffset;
            }

            // The upper bound is applied first, then the lower. Example: neutral -680 with offset
            // 20 gives -660, which becomes -600.
            if (retvalue > 300) retvalue = 300;
            if (retvalue < -600) retvalue = -600;

            return retvalue;
        }

        /// <summary>
        /// The manual test uses the stored neutral tympanogram pressure of the manual ear side plus
        /// the offset (0 when compensation is off), with the same clamp.
        /// </summary>
        public double GetTestPressureToManualTestOnly()
        {
            // The ear here is manualEarSide, not the test's EarSide, so a manual run on the other
            // ear uses that ear's neutral pressure.
            double retvalue = 0;
            if (!testSettings.ReflexAdvancedSettings.NoPressureCompensation)
                retvalue = (manualEarSide == EarSide.Left ? LogicManager.Instance().neutralTympLeft : LogicManager.Instance().neutralTympRight) + testSettings.ReflexAdvancedSettings.PeakPressureOffset;

            if (retvalue > 300) retvalue = 300;
            if (retvalue < -600) retvalue = -600;

            return retvalue;
        }
        
        public void initTestData()
        {
        }
    
        #region Test Members

        public override string ToString()
        {
            return "ReflexGrowth";
        }

        /// <summary>
        /// The testID is not used. Finishing any sub-test moves on to the next AutoRun sub-test.
        /// </summary>
        public override void EndOfSubTest(int testID)
        {
            this.RunTest();
        }

        /// <summary>
        /// Each ear gets its own clone, so per-ear edits to levels and AutoRun do not change the
        /// shared settings or the other ear.
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            // A settings object that is not StandardReflexSettings causes an InvalidCastException
            // here. The fields are left as they were, because this is the first assignment.
            this.testSettings = (StandardReflexSettings)ts;
            // The clones are taken once, so later edits to the shared object do not reach the
            // per-ear level and AutoRun values.
            this.leftTestSettings = (StandardReflexSettings)ts.Clone();
            this.rightTestSettings = (StandardReflexSettings)ts.Clone();
        }

        public override TestSettings GetTestSettings()
        {
            return this.testSettings;
        }
        
        public override TestSettings GetTestSettings(EarSide side)
        {
            if (side == EarSide.Left)
                return this.leftTestSettings;
            else
                return this.rightTestSettings;
        }

        /// <summary>
        /// This handles the end of one level step in a live run. It labels the cell at
        /// (measurementCounter, ColIndex), optionally stores the integration values and reports the
        /// result to the observer.
        /// </summary>
        void hwMeas_EndOfSubReflex(bool reflexDetected, double meanOfArea, double deviation)
        {
            // The manual run has its own end handler, hwMeas_EndOfManualSubReflex, so this one
            // ignores manual events.
            if (isManualMode) return;

            // ColIndex is -1 when the last reported level was not in levelList. In that case there
            // is no cell to record the result in.
            if (ColIndex == -1) return;
            // Setting this true means the first sample of the next level step is flagged as the
            // start of a new curve.
            isFirstTime = true;
            ReflexLabalMode reflex = ReflexLabalMode.undifined;
            
            // The label has two outcomes here. undifined only remains if the code above returned
            // early.
            if (!reflexDetected)
            {
                reflex = ReflexLabalMode.noReflex;
            }
            else
            {
                reflex = ReflexLabalMode.reflex;

                // Detected reflexes are added to the shared LogicManager list only when the probe
                // tone is notProbeTone. The level is left unset if the column is out of range.
                if (testSettings.ReflexAdvancedSettings.ProbeToneFrequency == Enums.ProbeToneFrequency.F226)
                {
                    // DetectedReflexInfo is built only when the probe tone is F226. Its fields
                    // come from the shared settings, so its StartLevel is the shared value even
                    // when the ear's clone was edited.
                    DetectedReflexInfo dri = new DetectedReflexInfo();
                    dri.EarSide = earSide;
                    dri.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                    dri.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                    dri.TestStopCriteria = testSettings.TestStopCriteria;
                    dri.StartLevel = testSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    dri.IncreaseLevel = testSettings.LevelIncrease;

                    // This guards the index into levelList. ColIndex can go stale or fall outside
                    // the list when settings change.
                    if (0 <= ColIndex && ColIndex < levelList.Count)
                    {
                        dri.DetectedReflexLevel = levelList[ColIndex];
                    }
                    // Each detected reflex is appended to the LogicManager list. Nothing here
                    // removes earlier entries for the same row.
                    LogicManager.Instance().AddDetectedReflex(dri);
                }

            }

            // The label goes on the last data line of the cell, which is the line RunTest added
            // for this run.
            if (this.EarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = reflex;
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = reflex;
            }

            // meanOfArea and deviation are stored in the cell only when integration is enabled.
            // They are sent to the observer in both cases.
            if (testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).MeanOfArea = meanOfArea;
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).DeviationReflexCurve = deviation;
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).MeanOfArea = meanOfArea;
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).DeviationReflexCurve = deviation;
                }
            }

            // In table mode the message is built only when an observer exists and is marked
            // IsEndOfSubReflex. The graph-mode message does not set that flag.
            if (!testSettings.ReflexAdvancedSettings.DisplayAsGraph)
            {
                if (this.testObserver != null)
                {
                    ReflexTestDataInfo rtdi = new ReflexTestDataInfo();
                    rtdi.DisplayAsGraph = false;
                    rtdi.ReflexDetected = reflex;
                    rtdi.Row = measurementCounter;
                    rtdi.Col = ColIndex;
                    rtdi.TestType = this.testType;
                    rtdi.RtTestId = this.testIndex;
                    rtdi.Earside = this.earSide;
                    rtdi.DeviationReflexCurve = deviation;
                    rtdi.MeanOfArea = meanOfArea;
                    rtdi.IsEndOfSubReflex = true;
                    this.testObserver.SendMessageToControl(rtdi);
                }
            }
            else 
            {
                ReflexTestDataInfo rtdi = new ReflexTestDataInfo();
                rtdi.DisplayAsGraph = true;
                rtdi.ReflexDetected = reflex;
                rtdi.Row = measurementCounter;
                rtdi.Col = ColIndex;
                rtdi.TestType = this.testType;
                rtdi.RtTestId = this.testIndex;
                rtdi.Earside = this.earSide;
                rtdi.DeviationReflexCurve = deviation;
                rtdi.MeanOfArea = meanOfArea;
                if (this.testObserver != null)
                {
                    this.testObserver.SendMessageToControl(rtdi);
                }
            }

        }

        /// <summary>
        /// Both the live and manual measurements subscribe this handler. The manual branch clears
        /// the manual cell on manualEarSide, and the live branch clears and re-pressurises the cell
        /// for the level that is starting.
        /// </summary>
        void hwMeas_ReflexStart(double level, double pressure)
        {
            if (isManualMode)
            {
                #region If manual mode

                // Negative manual row or column values skip clearing. The observer check also
                // covers the matrix clearing.
                if (this.testObserver != null && 0 <= manualRow && 0 <= manualCol)
                {
                    this.testObserver.ClearControl(manualRow, manualCol);
                    if (manualEarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
                    {
                        ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ResultData.ClearResultData();
                    }
                    else
                    {
                        ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ResultData.ClearResultData();
                    }

                }

                #endregion 
            }
            else
            {

                // The hardware reports the stimulus level of the step that is starting. Its index
                // in levelList is the matrix column. A level of 0 keeps the previous column, and a
                // level not in the list gives -1, which skips clearing.
                if (level != 0)
                    ColIndex = this.levelList.IndexOf((int)level);

                // The pressure reported at step start is stored on the cell's current line. This
                // replaces the computed pressure RunTest wrote there.
                if (this.testObserver != null && 0 <= measurementCounter && 0 <= ColIndex)
                {
                    this.testObserver.ClearControl(measurementCounter, ColIndex);

                    if (this.EarSide == EarSide.Left)
                    {
                        ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ResultData.ClearResultData();
                        ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).Pressure = pressure;
                    }
                    else
                    {
                        ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ResultData.ClearResultData();
                        ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).Pressure = pressure;
                    }

                }
            }
        }

        /// <summary>
        /// This handles one live sample. It reports pressure, finds the column from the stimulus
        /// level, appends the point to that cell and forwards it to the observer.
        /// </summary>
        void reflexMeas_NewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (isManualMode)
            {
                return;
            }

            // Pressure is reported before any filtering, so samples that are dropped below still
            // update the pressure display.
            if (newReflexPressureLevelEvent != null)
            {
                newReflexPressureLevelEvent((int)pressureLevel);
            }
            
            // The column follows the level that is playing. If the level is not in levelList the
            // index is -1, and the sample is dropped below.
            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf(Convert.ToInt32(stimulusLevel));

            // A time of 32700 comes from the hardware and is treated as a sample to skip, not as a
            // curve point. A column of -1 means the level has no matrix cell.
            if (time == 32700 || ColIndex == -1)
            {
                return;
            }
            // The message carries this row and column so the observer can draw the point in the
            // matching cell.
            ReflexTestDataInfo rtdi = new ReflexTestDataInfo();
            rtdi.Row = measurementCounter;
            rtdi.Col = ColIndex;
            rtdi.TestType = this.testType;
            rtdi.RtTestId = this.testIndex;
            rtdi.Earside = this.earSide;
            // Example: after RunTest sets isFirstTime true, the first kept sample sends
            // IsFirstTime true and every later sample sends false, until EndOfSubReflex sets it
            // true again.
            rtdi.IsFirstTime = this.isFirstTime;
            isFirstTime = false;
            if (this.EarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }

            // The same point is stored in the cell and sent to the observer, so the display and
            // the saved data hold the same curve.
            rtdi.SetReflexXYPoint(time, impedance);
            
            // Only samples in the first 750 time units also add a point to the stimulus trace,
            // which marks the stimulus span on the curve.
            if (time <= 750)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));

                }
                rtdi.SetStimulusXYPoint(time, (double)0);
            }

            if (this.testObserver != null)
            {
                this.testObserver.SendMessageToControl(rtdi);
            }
        }

        /// <summary>
        /// This handles the end of one sub-test's measurement in a live run. On success it either
        /// ends the whole test or reports the finished sub-test. After a stop it steps the counter
        /// back instead.
        /// </summary>
        public override void EndMeasurement(int errorCode)
        {
            if (isManualMode)
            {
                return;
            }
            // On a hardware error the counter stays on the failed sub-test, and no done or
            // sub-test-done message is sent.
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }

            // The last sub-test has finished. The counter is reset to -1 before TestDone, so the
            // observer receives -1 as the sub-test index.
            if (this.measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
            {
                measurementCounter = -1;
                // TestDone receives -1 because the counter is reset on the line before.
                this.testObserver.TestDone(this.testIndex, this.measurementCounter);
                IsStartCalled = false;
                // After the final sub-test, listeners receive the stored test pressure once more.
                if (newReflexPressureLevelEvent != null) newReflexPressureLevelEvent((int)testSettings.TestPressure);
            }
            else
            {
                // If the test is NOT_READY, the counter is stepped back. RunTest's increment then
                // retries this same sub-test instead of skipping it.
                if (testState != TitanTestState.Stoped)
                {
                    // The observer gets the index of the sub-test that just finished. EndOfSubTest
                    // then calls RunTest to look for the next one.
                    this.testObserver.SubTestDone(this.measurementCounter);
                }
                else
                {
                    this.measurementCounter--;//for run loop to next subtest
                }
                
            }

        }

        /// <summary>
        /// This moves to the next AutoRun sub-test for this ear and validates its levels. It
        /// configures the hardware, adds a fresh data line to every column of that row, notifies
        /// the observer and starts the measurement.
        /// </summary>
        public override void RunTest()
        {
            // The counter goes to the next index, and the loop below moves it on to the first
            // later sub-test for this ear whose AutoRun is set. Example: counter 0, with AutoRun
            // false at index 1 and true at index 2, runs index 2.
            this.measurementCounter += 1;
            bool autorunextsignal = false;
            // AutoRun is read from the current ear's clone, so each ear can skip different
            // sub-tests.
            if (this.EarSide == EarSide.Left)
            {
                for (int i = measurementCounter; i < this.leftTestSettings.SubReflexSettingsList.Count; i++)
                {
                    if (this.leftTestSettings.SubReflexSettingsList[i].AutoRun)
                    {
                        this.measurementCounter = i;
                        autorunextsignal = true;
                        break;
                    }
                }
            }
            else
            {
                for (int i = measurementCounter; i < this.rightTestSettings.SubReflexSettingsList.Count; i++)
                {
                    if (this.rightTestSettings.SubReflexSettingsList[i].AutoRun)
                    {
                        this.measurementCounter = i;
                        autorunextsignal = true;
                        break;
                    }
                }
            }



            // If no later sub-test has AutoRun set, the whole test ends here and the counter
            // returns to -1.
            if (!autorunextsignal)
            {
                // TestDone gets the value the counter had after advancing, before the reset.
                // Example: counter 2 with 3 sub-tests becomes 3, no index is left, and TestDone
                // receives 3.
                this.testObserver.TestDone(this.testIndex, this.measurementCounter);
                this.measurementCounter = -1;
                return;
            }
            // The first sample of the new sub-test will be flagged to the observer as the start of
            // a curve.
            isFirstTime = true;

            // Validation failures report their own error and leave the counter on the rejected
            // sub-test.
            if (!ValidateStartStopLevel())
            {
                return;
            }

            // InitMeasurement uses the counter chosen above, so the hardware receives this
            // sub-test's levels and stimulus.
            this.InitMeasurement();

            // Nothing is started without a measurement, while one is already running, or once the
            // test state is stopped. In those cases the counter still points at the chosen
            // sub-test.
            if (this.measurement != null && !this.measurement.Running && this.testState != TitanTestState.Stoped)
            {
                // Each run starts every column of this row from a fresh data line. The data line
                // takes the current level, output, stimulus and pressure, and this side's old data
                // is cleared first.
                for (int colIndex = 0; colIndex < this.numberOfCol; colIndex++)
                {
                    // Every column gets a new line, including levels this sub-test will not reach.
                    // Example: a row running 70 to 85 in a 70 to 100 matrix still gets fresh lines
                    // at 90, 95 and 100.
                    ReflexTestDataLine rtdl = new ReflexTestDataLine();
                    rtdl.earSide = this.EarSide;
                    if (this.EarSide == EarSide.Left)
                    {
                        rtdl.Level = levelList[colIndex];
                        rtdl.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                        rtdl.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                        // GetTestPressure is called for each column. For a given ear and settings
                        // it returns the same value each time.
                        rtdl.Pressure = GetTestPressure();

                        // ClearSideData removes this ear's earlier lines before the new line is
                        // added, so GetLastDataLine in the handlers returns this run's line.
                        reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).AddTestDataLine(rtdl);
                    }
                    else
                    {
                        rtdl.Level = levelList[colIndex];
                        rtdl.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                        rtdl.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                        rtdl.Pressure = GetTestPressure();

                        reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).AddTestDataLine(rtdl);
                    }
                    
                }



                if (this.testObserver != null)
                {
                    // SubTestStart is sent before StartTest on the first sub-test of a run.
                    this.testObserver.SubTestStart(this.measurementCounter);
                    // StartTest is sent only once per test run. SubTestStart goes out for every
                    // sub-test.
                    if (!this.IsStartCalled)
                    {
                        this.testObserver.StartTest(this.testIndex, this.measurementCounter);
                        this.IsStartCalled = true;
                    }
                }
                
                // Start failures are reported, not thrown. The counter stays on this sub-test and
                // IsStartCalled stays set.
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, ex);
                }
                catch (HardwareErrorException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, ex);
                }
                catch (CommandFailedException ex)
                {
                    // For command 1796, certain hardware error codes are mapped onto the
                    // application's error numbers. Any code not listed leaves the default
                    // errorCode on the Error.
                    if (ex.Command == 1796)
                    {
                        // For command 1796, the hardware code is compared as an unsigned value.
                        // Matching codes get a fixed application error number, and an unmatched
                        // code is reported with the Error's default errorCode.
                        Error err = new Error();
                        err.exception = ex;

                        err.messagePriority = MessagePriority.Critical;
                        if ((uint)ex.ErrorCode == 33685512u) { err.errorCode = 3; }
                        else if ((uint)ex.ErrorCode == 33619976u) { err.errorCode = 4; }
                        else if ((uint)ex.ErrorCode == 16908292u) { err.errorCode = 900; }
                        else if ((uint)ex.ErrorCode == 33816584u) { err.errorCode = 3; }
                            
                        MessageHandler.Instance().Report(err);
                    }
                    else
                    {

                        // For any other command, the message includes the raw hardware error code.
                        MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, ex, (int)ex.ErrorCode);
                    }
                }
                catch (NotSupportedByFirmwareException ex)
                {
                    // The message text is the firmware version the hardware requires. It is
                    // reported with a fixed numeric code.
                    MessageHandler.Instance().Report(ex.RequiredVersion.ToString(), MessagePriority.Critical, ex, 500000);
                }
                
            }
        }

        /// <summary>
        /// This returns false when the counter is out of range. License checks come before level
        /// checks, so a missing license is reported even when the levels are wrong.
        /// </summary>
        private bool ValidateStartStopLevel()
        {
            // A counter outside the list returns false without reporting anything. RunTest then
            // returns without starting.
            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                // The levels come from the ear's clone, because those are what InitMeasurement
                // sends to the hardware. Output and stimulus come from the shared list.
                int startLevel = (this.earSide == EarSide.Left ? leftTestSettings : rightTestSettings).SubReflexSettingsList[measurementCounter].StartLevel;
                int stopLevel = (this.earSide == EarSide.Left ? leftTestSettings : rightTestSettings).SubReflexSettingsList[measurementCounter].StopLevel;

                Output output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                Stimulus stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;

                // Here the probe-tone license (1004) is checked before the contra license (1003),
                // the reverse of RunManualTest's order.
                if (testSettings.ReflexAdvancedSettings.ProbeToneFrequency != ProbeToneFrequency.F226 && !LicenseHolder.Instance().HasLicenseToHighProbeTone)
                {
                    return SendError(1004);
                }

                if (output != Output.Ipsi && !LicenseHolder.Instance().HasLicenseToReflexContra)
                {
                    return SendError(1003);
                }

                //start level cannot be bigger then stop level.
                if (startLevel > stopLevel)
                {
                    return SendError(1000);
                }

                //there is no allowed combination of (output, stimulus, start level)
                if (!StimulusDictionary.IsValidCombination(output, stimulus, startLevel))
                {
                    // When a stimulus allows no level at all for the chosen output, the more
                    // specific code is sent: 4 for ipsi, 3 for other outputs. Otherwise 1000 is
                    // sent. Example: a stimulus whose maximum contra level is 0 gives 3.
                    if (output == Output.Ipsi)
                    {
                        if (StimulusDictionary.GetMaxIpsiLevel(stimulus) == 0) return SendError(4);
                    }
                    else
                    {
                        if (StimulusDictionary.GetMaxContraLevel(stimulus) == 0) return SendError(3);
                    }

                    return SendError(1000);
                }

                //there is no allowed combination of (output, stimulus, stop level)
                if (!StimulusDictionary.IsValidCombination(output, stimulus, stopLevel))
                {
                    // The stop level gets the same classification as the start level, so a
                    // stimulus with no allowed level fails on the start check first.
                    if (output == Output.Ipsi)
                    {
                        if (StimulusDictionary.GetMaxIpsiLevel(stimulus) == 0)
                            return SendError(4);
                    }
                    else
                    {
                        if (StimulusDictionary.GetMaxContraLevel(stimulus) == 0)
                            return SendError(3);
                    }
                    return SendError(1000);
                }
                // True means both levels are in order and valid for this output and stimulus, and
                // both licenses are present.
                return true;
            }
            return false;

        }

        /// <summary>
        /// This always returns false, so a validation step can report and fail in a single return
        /// statement.
        /// </summary>
        private bool SendError(int errorCode)
        {
            Error err = new Error();
            err.messagePriority = MessagePriority.Critical;
            err.errorCode = errorCode;
            MessageHandler.Instance().Report(err);

            return false;
        }

        /// <summary>
        /// Nothing happens unless a measurement is running. A stop then resets the counter and the
        /// StartTest flag, and the pressure display goes back to the stored test pressure.
        /// </summary>
        public override void Stop()
        {
            if (this.measurement.Running)
            {
                measurement.Stop();
                measurementCounter = -1;
                this.IsStartCalled = false;
                if (newReflexPressureLevelEvent != null) if (testSettings != null) newReflexPressureLevelEvent((int)testSettings.TestPressure);
            }
        }

        /// <summary>
        /// Only the hardware is stopped. The counter, flags and manual fields are left as they are.
        /// </summary>
        public override void StopManualTest()
        {
            if (this.measurement != null)
            {

                if (this.measurement.Running)
                {
                    measurement.Stop();
                }
            }
        }

        /// <summary>
        /// This rebuilds levelList from the settings and re-initialises both ear matrices to
        /// numberOfRow by numberOfCol. It also hands the settings to the matrices and the test
        /// data. Without settings it only stores the test data and empties levelList.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            // numberOfCol is counted up again while levelList is filled, so the two stay equal.
            numberOfCol = 0;
            this.testData = td;


            // These lists give each matrix row its stimulus and output, one entry per sub-test in
            // list order.
            List<Output> outputList = new List<Output>();
            List<Stimulus> stimulusList = new List<Stimulus>();
            // levelList is cleared here so that rebuilding the matrix does not append onto the
            // columns of an earlier layout.
            levelList.Clear();

            // These defaults stand only until the first sub-test's levels replace them. With no
            // sub-tests the growth loop still builds 50 to 100, but there are zero rows.
            int minStartLevel = 50;
            int maxStopLevel = 100;

            if (this.testSettings != null)
            {
                if (0 < testSettings.SubReflexSettingsList.Count)
                {
                    // Seeding from the first sub-test keeps the defaults out of the min and max.
                    // Example: a single sub-test running 60 to 80 gives 60 and 80, not 50 and 100.
                    minStartLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    maxStopLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                //find min(startlevel) and max(stoplevel)
                foreach (SubReflexSettings sub in testSettings.SubReflexSettingsList)
                {
                    if (minStartLevel > sub.StartLevel)
                    {
                        minStartLevel = sub.StartLevel;
                    }

                    if (maxStopLevel < sub.StopLevel)
                    {
                        maxStopLevel = sub.StopLevel;
                    }
                    stimulusList.Add(sub.Stimulus);
                    outputList.Add(sub.Output);
                }

                // Only ReflexThreshold gets one column per start level. Any other Testtype gets
                // the stepped growth columns.
                switch (testSettings.Testtype)
                {
                    case TestType.ReflexThreshold:
                        {
                      
                           // Threshold tests get one column per distinct start level, sorted,
                           // because each sub-test plays a single level. Example: starts 90, 80,
                           // 90 give columns 80 and 90.
                           foreach (SubReflexSettings sub in testSettings.SubReflexSettingsList){
                               if (levelList.IndexOf(sub.StartLevel) == -1)
                               {
                                    numberOfCol++;
                                    levelList.Add(sub.StartLevel);
                               }
                           }
                           // After sorting, column order follows rising level, not sub-test order.
                           levelList.Sort();
                      
                            break;
                        }
                    default:
                        {
                            // Growth tests get one column per level from the lowest start to the
                            // highest stop, in LevelIncrease steps. Example: starts 70 and 80,
                            // stops 100 and 95, increase 5 gives 70,75,...,100, which is 7
                            // columns. A LevelIncrease of zero or less never ends this loop.
                            for (int level = minStartLevel; level <= maxStopLevel; )
                            {
                                numberOfCol++;
                                this.levelList.Add(level);
                                level += this.testSettings.LevelIncrease;
                            }
                            break;
                        }
                }
                
                // There is one row per sub-test, including sub-tests whose AutoRun is off.
                numberOfRow = testSettings.SubReflexSettingsList.Count;
                ProbeToneFrequency probeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                int pressureOffset = testSettings.ReflexAdvancedSettings.PeakPressureOffset;
                ((ReflexTestData)testData).ReflexMatrixDataLeft.InitNewMatrix(this.numberOfRow, this.numberOfCol, this.levelList, stimulusList, outputList, probeToneFrequency, pressureOffset);
                ((ReflexTestData)testData).ReflexMatrixDataRight.InitNewMatrix(this.numberOfRow, this.numberOfCol, this.levelList, stimulusList, outputList, probeToneFrequency, pressureOffset);
                reflexMatrixDataLeft = ((ReflexTestData)testData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = ((ReflexTestData)testData).ReflexMatrixDataRight;

                ((TestData)reflexMatrixDataLeft).SetTestSettings(testSettings);
                ((TestData)reflexMatrixDataRight).SetTestSettings(testSettings);
                // The same shared settings object is handed to both matrices and the test data, so
                // later changes to it are seen by all three.
                testData.SetTestSettings(testSettings);
            }


        }

        /// <summary>
        /// This rebinds to existing test data, for example data already measured, without clearing
        /// it. levelList and the dimensions are rebuilt so the handlers and RunTest map levels to
        /// the same columns.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            numberOfCol = 0;
            this.testData = td;


            // Unlike SetTestData, the matrices are not re-initialised. The existing data is
            // rebound, and levelList is rebuilt from the settings.
            List<Output> outputList = new List<Output>();
            List<Stimulus> stimulusList = new List<Stimulus>();
            // levelList is rebuilt with the same rules as SetTestData, so columns keep the same
            // level order as when the data was made, as long as the settings have not changed.
            levelList.Clear();

            int minStartLevel = 50;
            int maxStopLevel = 100;

            if (this.testSettings != null)
            {
                if (0 < testSettings.SubReflexSettingsList.Count)
                {
                    minStartLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    maxStopLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                //find min(startlevel) and max(stoplevel)
                foreach (SubReflexSettings sub in testSettings.SubReflexSettingsList)
                {
                    if (minStartLevel > sub.StartLevel)
                    {
                        minStartLevel = sub.StartLevel;
                    }

                    if (maxStopLevel < sub.StopLevel)
                    {
                        maxStopLevel = sub.StopLevel;
                    }
                    stimulusList.Add(sub.Stimulus);
                    outputList.Add(sub.Output);
                }
                switch (testSettings.Testtype)
                {
                    case TestType.ReflexThreshold:
                        {

                            foreach (SubReflexSettings sub in testSettings.SubReflexSettingsList)
                            {
                                if (levelList.IndexOf(sub.StartLevel) == -1)
                                {
                                    numberOfCol++;
                                    levelList.Add(sub.StartLevel);
                                }
                            }
                            levelList.Sort();

                            break;
                        }
                    default:
                        {
                            for (int level = minStartLevel; level <= maxStopLevel; )
                            {
                                numberOfCol++;
                                this.levelList.Add(level);
                                level += this.testSettings.LevelIncrease;
                            }
                            break;
                        }
                }

                // If the settings now give a different column count than the stored matrices, the
                // handlers' row and column indexes no longer match those matrices.
                numberOfRow = testSettings.SubReflexSettingsList.Count;

                // The matrices already hold measured data, so they are only rebound here and not
                // rebuilt.
                reflexMatrixDataLeft = ((ReflexTestData)testData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = ((ReflexTestData)testData).ReflexMatrixDataRight;
            }


        }

        /// <summary>
        /// ManualReflexTestInfo messages either start or toggle a manual run, or edit one ear's
        /// levels. Any other task string is ignored.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            // The message type is chosen by ToString, so other objects are ignored.
            if (obj.ToString() != "ManualReflexTestInfo") return;

            // The cast runs after the ToString check. Another type whose ToString returned the
            // same text would throw an InvalidCastException here.
            ManualReflexTestInfo mfti = (ManualReflexTestInfo)obj;
            if (mfti.TaskDescriptions == "RunManual")
            {
                this.RunManualTest(mfti.Row, mfti.Col, mfti.Stim, mfti.ManualOutput, mfti.StartLevel, mfti.ManualEarSide);
            }
            else if (mfti.TaskDescriptions == "ChangeLevel")
            {
                this.ChangeStartStopLevel(mfti);
            }
        }

        /// <summary>
        /// This adds or removes the pair of pressure-event subscribers supplied in a
        /// ReflexGrowthTestInfo. Any task other than "Add" is treated as removal.
        /// </summary>
        public override void SetTestInfo(object obj)
        {
            if (obj.ToString() != "ReflexGrowthTestInfo") return;
            if (obj is ReflexGrowthTestInfo)
            {
                ReflexGrowthTestInfo rfti = (ReflexGrowthTestInfo)obj;
                if (rfti.TaskDescription == "Add")
                {
                    // "Add" replaces every existing subscriber with the ones supplied, so only one
                    // listener pair is active at a time.
                    newReflexPressureLevelEvent = null;
                    startReflexPressureLevelEvent = null;
                    newReflexPressureLevelEvent += rfti.NewReflexPressureLevelDe;
                    startReflexPressureLevelEvent += rfti.StartReflexPressureLevelDe;
                }
                else
                {
                    // Removing a delegate that is not subscribed leaves the event unchanged.
                    if (newReflexPressureLevelEvent != null) newReflexPressureLevelEvent -= rfti.NewReflexPressureLevelDe;
                    if (startReflexPressureLevelEvent != null) startReflexPressureLevelEvent -= rfti.StartReflexPressureLevelDe;
                }
                
            }
        }

        /// <summary>
        /// This returns the settings' test type, which can be ReflexThreshold, not the fixed
        /// testType of ReflexGrowth.
        /// </summary>
        public override TestType GetTestSettingsType()
        {
            return this.testSettings.Testtype;
        }

        /// <summary>
        /// Edits are refused while a measurement runs. The row is checked against the shared list,
        /// and only the chosen ear's copy changes. Measurement is then re-initialised for the
        /// current sub-test.
        /// </summary>
        private void ChangeStartStopLevel(ManualReflexTestInfo mfti)
        {
            // The running check uses the base measurement field, which names the same object as
            // hwMeas.
            if (hwMeas != null && measurement.Running)
            {
                return;
            }

            // Changing a row's AutoRun here decides whether RunTest will visit that sub-test for
            // this ear.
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
            // InitMeasurement only configures anything when a sub-test is current. While idle
            // (counter -1) the new levels take effect at the next RunTest.
            InitMeasurement();
        }

        /// <summary>
        /// This starts a single-level measurement for one matrix cell on a chosen ear, with its own
        /// handlers and data line. A second call while that measurement runs stops it instead.
        /// </summary>
        public void RunManualTest(int row, int col, Stimulus stim, Output manualOutput, int startLevel, EarSide ManualEside)
        {
            // The license checks run in order: the test license first (1001), then contra output
            // (1003), then high probe tone (1004). Only the first failing check is reported.
            if (!LicenseHolder.Instance().HasLicense(TestType.ReflexGrowth))
            {
                Error err = new Error();
                err.messagePriority = MessagePriority.Critical;
                err.errorCode = 1001;
                MessageHandler.Instance().Report(err);
                return;
            }
            else if (manualOutput != Output.Ipsi && !LicenseHolder.Instance().HasLicenseToReflexContra)
            {
                Error err = new Error();
                err.messagePriority = MessagePriority.Critical;
                err.errorCode = 1003;
                MessageHandler.Instance().Report(err);
                return;
            }
            else if (testSettings.ReflexAdvancedSettings.ProbeToneFrequency != ProbeToneFrequency.F226 && !LicenseHolder.Instance().HasLicenseToHighProbeTone)
            {
                Error err = new Error();
                err.messagePriority = MessagePriority.Critical;
                err.errorCode = 1004;
                MessageHandler.Instance().Report(err);
                return;
            }

            // A second manual request while a measurement is running acts as a toggle. It stops
            // the running measurement and starts nothing new.
            if (hwMeas != null && measurement.Running)
            {
                // While a live automatic measurement is running, a manual request does nothing.
                // Only a manual measurement is stopped by it.
                if (isManualMode) measurement.Stop();
                return;
            }

            
            // The hardware is only set up outside manual mode through the automatic path. This
            // method does nothing unless manual mode is active.
            if (!isManualMode)
                return;

            // Without hardware no measurement can be created, so the manual request is dropped
            // after the checks above.
            if (this.hardware == null)
                return;

            // A fresh measurement is created for every manual run and wired to the manual
            // handlers. It also takes over the measurement field used by the automatic run.
            hwMeas = this.hardware.CreateMeasurement<IReflexMeasurement>();
            this.measurement = hwMeas;

            // The old hwMeas is not unsubscribed, and the new measurement gets the manual
            // handlers. The live handlers return early on manual events, because they check
            // isManualMode.
            this.hwMeas.NewMeasurement += new NewReflexMeasurementDelegate(this.reflexMeas_NewManualMeasurement);
            this.hwMeas.EndMeasurement += new EndMeasurementDelegate(this.EndManualMeasurement);
            this.hwMeas.EndOfSubReflex += new ZenveNo.GeneralHardware.Impedance.EndOfSubReflexDelegate(this.hwMeas_EndOfManualSubReflex);
            // ReflexStart shares the live handler, whose manual branch clears the manual cell on
            // manualEarSide.
            this.hwMeas.ReflexStart += new ReflexStartDelegate(this.hwMeas_ReflexStart);
            this.hwMeas.ReflexPressureLevel += new ReflexPressureLevelDelegate(this.hwMeas_ReflexPressureLevel);

            // These fields are read by the manual handlers for every event of this run, so they
            // must be set before Start.
            this.manualRow = row;
            this.manualCol = col;
            this.manualEarSide = ManualEside;

            this.manualOut = manualOutput;
            this.manualStim = stim;
            this.manualLevel = startLevel;

            // This is set so that a later automatic RunTest does not send StartTest again for this
            // test.
            IsStartCalled = true;

            // The manual run also pressurises before measuring, using the manual ear's neutral
            // pressure.
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = GetTestPressureToManualTestOnly();
            
            
            hwMeas.TympFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency);
            hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(stim);
            hwMeas.StartLevel = startLevel;
            hwMeas.TympLevel = GetStimulusLevel(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency));
            // Max equal to start with a zero increment makes the hardware play only startLevel.
            // Example: startLevel 90 plays 90 only.
            hwMeas.MaxLevel = startLevel;
            
            hwMeas.OutputType = ConvertOutputToHWEnum(manualOutput);
            // AutoStop is off in manual runs whatever the stop criteria, unlike the live setup.
            hwMeas.AutoStop = false;
            hwMeas.LevelIncrement = 0;
            hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(stim);

            
            //אדוונסד מהזרם בין הרפלקסות 
            hwMeas.PressureCompensation = testSettings.ReflexAdvancedSettings.NoPressureCompensation;
            hwMeas.DriftCompensation = testSettings.ReflexAdvancedSettings.CompensateforGeneralDrifting;
            hwMeas.AutomaticGainControl = testSettings.ReflexAdvancedSettings.AGC;
            hwMeas.PumpActiveBetweenreflexes = testSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;
            hwMeas.UseIntegrationInReflexdetection = testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
            hwMeas.SmoothingIndex = testSettings.ReflexAdvancedSettings.SmoothingIndex;

            // Sensitivity still follows the shared stop criteria, as in the automatic run.
            hwMeas.Sensitivity = ConvertTestStopCriteriaToHWEnum(testSettings.TestStopCriteria);
           
            // Manual runs always use level growth with max equal to start and zero increment, so
            // one fixed level is played.
            hwMeas.ReflexType = ReflexType.refLevelGrowth;

            // Subscribers are told the pressure the manual run will use before it starts.
            if (startReflexPressureLevelEvent != null) startReflexPressureLevelEvent((int)hwMeas.TestPressure);

            // This line object is kept in manualRTDL and also added to the matrix cell, so points
            // appended by the sample handler show up in the cell.
            manualRTDL = new ReflexTestDataLine();
            manualRTDL.earSide = manualEarSide;
            manualRTDL.Level = startLevel;
            manualRTDL.Output = manualOutput;
            manualRTDL.Stimulus = stim;
            manualRTDL.Pressure = GetTestPressureToManualTestOnly();
            manualRTDL.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;

            // The matrix is fetched through TestDataManager by testIndex, not from the
            // reflexMatrixData fields.
            ReflexMatrixData reflexMatrixData;
            if (manualEarSide == EarSide.Left)
                reflexMatrixData = ((ReflexTestData)ImpTestData.TestDataManager.Instance().GetTestData(this.testIndex)).ReflexMatrixDataLeft;
            else
                reflexMatrixData = ((ReflexTestData)ImpTestData.TestDataManager.Instance().GetTestData(this.testIndex)).ReflexMatrixDataRight;

            // The manual cell keeps only the new data line. Earlier lines for both sides are
            // cleared.
            if (reflexMatrixData.GetTestData(manualRow, manualCol) != null)
            {
                // A missing cell skips this block. The run still starts, and samples still go to
                // manualRTDL, which is then in no cell.
                reflexMatrixData.GetTestData(manualRow, manualCol).ClearAll();
                reflexMatrixData.GetTestData(manualRow, manualCol).AddTestDataLine(manualRTDL);
            }

            // The first manual sample will be flagged to the observer as the start of a curve.
            isFirstTime = true;
            if (this.measurement != null)
            {
                if (!this.measurement.Running)
                {
                    try
                    {
                        measurement.Start();
                    }
                    catch (MeasurementRunningException ex)
                    {
                        MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, ex);
                    }
                    catch (HardwareErrorException ex)
                    {
                        MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, ex);
                    }
                    catch (CommandFailedException ex)
                    {
                        // This maps only three hardware codes for command 1796, where RunTest maps
                        // four. Any other code keeps the Error's default errorCode.
                        if (ex.Command == 1796)
                        {
                            Error err = new Error();
                            err.exception = ex;

                            err.messagePriority = MessagePriority.Critical;
                            if ((uint)ex.ErrorCode == 33685512u) { err.errorCode = 3; }
                            else if ((uint)ex.ErrorCode == 33619976u) { err.errorCode = 4; }
                            else if ((uint)ex.ErrorCode == 16908292u) { err.errorCode = 900; }

                            MessageHandler.Instance().Report(err);
                        }
                        else
                        {

                            MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, ex, (int)ex.ErrorCode);
                        }
                    }
                    catch (NotSupportedByFirmwareException ex)
                    {
                        MessageHandler.Instance().Report(ex.RequiredVersion.ToString(), MessagePriority.Critical, ex, 500000);
                    }
                }
            }
        }

        /// <summary>
        /// This handler clears the manual cell on the current EarSide. The manual ReflexStart path
        /// in hwMeas_ReflexStart uses manualEarSide instead.
        /// </summary>
        void hwMeas_ManualReflexStart(double level)
        {
            if (!isManualMode)
                return;

            if (this.testObserver != null && 0 <= manualRow && 0 <= manualCol)
            {
                this.testObserver.ClearControl(manualRow, manualCol);
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ResultData.ClearResultData();
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ResultData.ClearResultData();
                }

            }
        }

        /// <summary>
        /// This records the end of a manual measurement in the manual cell on manualEarSide and
        /// reports it to the observer. Only in graph mode does it also send TestDone.
        /// </summary>
        void hwMeas_EndOfManualSubReflex(bool reflexDetected, double meanOfArea, double deviation)
        {
            // Automatic runs have their own end handler, so this one ignores them.
            if (!isManualMode) return;

            ReflexLabalMode reflex = ReflexLabalMode.undifined;
            if (!reflexDetected)
            {
                reflex = ReflexLabalMode.noReflex;
            }
            else
            {
                reflex = ReflexLabalMode.reflex;
            }

            // The label is written to the cell's last line, which is manualRTDL when RunManualTest
            // found the cell.
            if (manualEarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ReflexDetected = reflex;
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ReflexDetected = reflex;
            }

            // As in the live handler, integration values are stored only when integration is
            // enabled, but they are always sent.
            if(testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
            {
            if (manualEarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).MeanOfArea = meanOfArea;
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).DeviationReflexCurve = deviation;
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).MeanOfArea = meanOfArea;
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).DeviationReflexCurve = deviation;

            }
            }

            // In table mode nothing is sent without an observer. In graph mode the message is
            // built either way and sent only when there is an observer.
            if (!testSettings.ReflexAdvancedSettings.DisplayAsGraph)
            {
                if (this.testObserver != null)
                {
                    ReflexTestDataInfo rtdi = new ReflexTestDataInfo();
                    rtdi.DisplayAsGraph = false;
                    rtdi.ReflexDetected = reflex;
                    rtdi.Earside = manualEarSide;
                    rtdi.Row = manualRow;
                    rtdi.Col = manualCol;
                    rtdi.TestType = this.testType;
                    rtdi.RtTestId = this.testIndex;
                    // The flag is sent with its current value. This handler does not change it.
                    rtdi.IsFirstTime = this.isFirstTime;
                    rtdi.DeviationReflexCurve = deviation;
                    rtdi.MeanOfArea = meanOfArea;
                    this.testObserver.SendMessageToControl(rtdi);
                }
            }
            else
            {
                ReflexTestDataInfo rtdi = new ReflexTestDataInfo();
                rtdi.DisplayAsGraph = true;
                rtdi.ReflexDetected = reflex;
                rtdi.Earside = manualEarSide;
                rtdi.Row = manualRow;
                rtdi.Col = manualCol;
                rtdi.TestType = this.testType;
                rtdi.RtTestId = this.testIndex;
                rtdi.IsFirstTime = this.isFirstTime;
                rtdi.DeviationReflexCurve = deviation;
                rtdi.MeanOfArea = meanOfArea;
                if (this.testObserver != null)
                {
                    this.testObserver.SendMessageToControl(rtdi);
                    // In graph display mode, a manual reflex also ends the test with sub-test
                    // index 0. In table mode it does not.
                    this.testObserver.TestDone(this.testIndex, 0);
                }
            }

        }

        /// <summary>
        /// This handles one manual sample. The point is appended straight to manualRTDL, not looked
        /// up in the matrix, and forwarded with the manual row, column and ear.
        /// </summary>
        public void reflexMeas_NewManualMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (!isManualMode)
            {
                return;
            }

            // Pressure is reported even for samples that are skipped below.
            if (newReflexPressureLevelEvent != null)
            {
                newReflexPressureLevelEvent((int)pressureLevel);
            }

            // The manual path skips the same time value of 32700 as the live handler, but it has
            // no column check because the cell is fixed.
            if (time == 32700)
            {
                return;
            }

            manualRTDL.ResultData.AddXYPoint(new XYPoint(time, impedance));
            ReflexTestDataInfo rtdi = new ReflexTestDataInfo();
            rtdi.SetReflexXYPoint(time, impedance);
            rtdi.Earside = manualEarSide;
            rtdi.Row = manualRow;
            rtdi.Col = manualCol;
            rtdi.TestType = this.testType;
            rtdi.RtTestId = this.testIndex;
            rtdi.IsFirstTime = this.isFirstTime;
            // Only the first manual sample after a reset carries IsFirstTime true.
            isFirstTime = false;
            if (time <= 750)
            {
                manualRTDL.AddStimulusXYPoint(new XYPoint(time, (double)0));
                rtdi.SetStimulusXYPoint(time, (double)0);
                // The level text is set only on samples within the stimulus span. Later messages
                // leave Level unset.
                rtdi.Level = stimulusLevel.ToString();

            }
            if (this.testObserver != null)
            {
                this.testObserver.SendMessageToControl(rtdi);
            }
        }

        /// <summary>
        /// This ends a manual measurement. Errors are reported, and success tells the observer with
        /// the sub-test index -2.
        /// </summary>
        public void EndManualMeasurement(int errorCode)
        {
            if (!isManualMode)
                return;

            if (errorCode != 0)
            {
                // On an error the observer gets no SubTestDone, and isFirstTime is left as it was.
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }
            if (this.testObserver != null)
            {
                // The sub-test index -2 tells the observer that a manual measurement has finished.
                this.testObserver.SubTestDone(-2);
                // isFirstTime is reset only when an observer exists, so without one the next
                // manual run's first sample is not flagged unless RunManualTest sets it.
                isFirstTime = true;
            }
        } 

        #endregion


        #region Properties

        /// <summary>
        /// Replacing a clone changes the levels and AutoRun that RunTest, ValidateStartStopLevel
        /// and InitMeasurement use for that ear.
        /// </summary>
        public StandardReflexSettings LeftTestSettings
        {
            get { return leftTestSettings; }
            set { this.leftTestSettings = value; }
        }

        public StandardReflexSettings RightTestSettings
        {
            get { return rightTestSettings; }
            set { this.rightTestSettings = value; }
        }

        /// <summary>
        /// Changing the ear restarts the sub-test sequence and allows StartTest to be sent again.
        /// </summary>
        public override EarSide EarSide
        {
            get
            {
                return base.EarSide;
            }
            set
            {
                // After the base setter, the counter goes to -1, so the next RunTest starts from
                // the first AutoRun sub-test of the new ear.
                base.EarSide = value;
                this.IsStartCalled = false;
                this.measurementCounter = -1;

            }
        }
        
        #endregion

        /// <summary>
        /// This handles the end of one replayed measurement. Success moves the counter to the next
        /// row. Errors are reported and leave the counter in place.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }

            // Each replayed measurement covers one sub-test. The counter moves to the next row,
            // and after the last row StartTest may be sent again.
            measurementCounter++;
            IsFirstTimeInNMFromSyncData = true;
            // Example: with 3 sub-tests, the third successful end brings the counter to 3 and
            // clears IsStartCalled. Replay starts the counter at 0 (or 0 after -1), so it reaches
            // the list count after the last row.
            if (measurementCounter == testSettings.SubReflexSettingsList.Count)
                IsStartCalled = false;

        }

        /// <summary>
        /// This stores the reported pressure on the replayed cell's current line.
        /// </summary>
        void hwMeasurement_ReflexStart(double level, double pressure)
        {
            // A counter of -1 means replay has not started yet, so the first event maps to row 0.
            // This handler uses its own column, separate from the ColIndex field.
            if (measurementCounter == -1) measurementCounter = 0;
            // The local ColIndex hides the field. A level of 0 maps to column 0 here, while the
            // live handler keeps its previous column.
            int ColIndex = 0;
            if (level != 0)
                ColIndex = this.levelList.IndexOf((int)level);

            // Example: level 85 with levelList 70,75,80 gives -1, and no pressure is stored.
            if (ColIndex == -1)
                return;

            if (this.EarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).Pressure = pressure;
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).Pressure = pressure;
            }

        }

        /// <summary>
        /// This labels the replayed cell and, with integration on, stores area and deviation. It
        /// uses the ColIndex field last set by the replay sample handler. Nothing is sent to the
        /// observer.
        /// </summary>
        private void EndOfSubReflexFromSyncData(bool reflexDetected, double meanOfArea, double deviation)
        {
            // undifined stays only if ColIndex is -1, and then nothing is written anyway.
            ReflexLabalMode reflex = ReflexLabalMode.undifined;
            if (measurementCounter == -1) measurementCounter = 0;
            // As in the live handler, a level not in levelList (column -1) has no cell.
            if (ColIndex == -1) return;


            if (!reflexDetected)
            {
                reflex = ReflexLabalMode.noReflex;
            }
            else
            {
                reflex = ReflexLabalMode.reflex;
            }

            // This writes to the column last set by reflexMeas_NewMeasurementFromSyncData.
            if (testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).MeanOfArea = meanOfArea;
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).DeviationReflexCurve = deviation;
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).MeanOfArea = meanOfArea;
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).DeviationReflexCurve = deviation;
                }
            }

            if (this.EarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = reflex;
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = reflex;
            }

        }

        /// <summary>
        /// This appends one replayed sample to the cell for its level on the current row. It
        /// follows the live handler's rules, but raises no events and sends no observer messages.
        /// </summary>
        private void reflexMeas_NewMeasurementFromSyncData(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (measurementCounter == -1) measurementCounter = 0;
            // As in the live handler, a time of 32700 or a level not in levelList (column -1) is
            // skipped.
            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf((int)stimulusLevel);

            // The field ColIndex is set here, so the next EndOfSubReflexFromSyncData writes to the
            // column of the last kept or skipped level.
            if (time == 32700 || ColIndex == -1)
                return;

            if (this.EarSide == EarSide.Left)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }

            // As in the live handler, samples with time up to 750 also add a zero point to the
            // stimulus trace.
            if (time <= 750)
            {
                if (this.EarSide == EarSide.Left)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));

                }
            }
           
            isFirstTime = false;

        }
        
        /// <summary>
        /// Sync replay targets the given ear. Every row and column is reset to a fresh line holding
        /// the stored test pressure, and the counter goes back to -1 so replay starts at row 0.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // The field is assigned directly instead of through the EarSide property, so the
            // setter's reset of IsStartCalled does not run. The counter is reset on the next line
            // instead.
            earSide = eSide;
            measurementCounter = -1;
            // Every row is rebuilt here, not only the AutoRun rows, because replay covers one
            // measurement per sub-test.
            for (int row = 0; row < this.testSettings.SubReflexSettingsList.Count; row++)//row=substim
            {
                for (int colIndex = 0; colIndex < this.numberOfCol; colIndex++)
                {
                    // Each new line is marked with the ear the replay targets, taken from the
                    // field set above.
                    ReflexTestDataLine rtdl = new ReflexTestDataLine();
                    rtdl.earSide = this.EarSide;
                    if (earSide == EarSide.Left)
                    {
                        rtdl.Level = levelList[colIndex];
                        rtdl.Output = testSettings.SubReflexSettingsList[row].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[row].Stimulus;
                        rtdl.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                        // The pressure used is the TestPressure last written by InitMeasurement,
                        // not a new GetTestPressure result.
                        rtdl.Pressure = testSettings.TestPressure;
                        // Only this ear's old lines are removed from the cell. ClearAll is not
                        // used, so lines for the other side remain.
                        reflexMatrixDataLeft.GetTestData(row, colIndex).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(row, colIndex).AddTestDataLine(rtdl);
                    }
                    else
                    {
                        rtdl.Level = levelList[colIndex];
                        rtdl.Output = testSettings.SubReflexSettingsList[row].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[row].Stimulus;
                        rtdl.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                        rtdl.Pressure = testSettings.TestPressure;
                        reflexMatrixDataRight.GetTestData(row, colIndex).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(row, colIndex).AddTestDataLine(rtdl);
                    }

                }

            }
        }
    }
}
