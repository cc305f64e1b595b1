/*
 * Runs a three-step tympanometry sequence for one ear, with probe frequency 226 and stimulus level
 * 85, and stores each step's curve, peak values and ear volume in one of three data lines of the
 * ear's ETF1TestData. A live run uses a single hardware measurement: RunTest starts step 0,
 * EndMeasurement either pauses or finishes, and ContinueTest changes the pressure held after the
 * sweep and starts the next step on the same measurement. Replayed sync data instead uses three
 * measurements built by InitHardwareMeasurements, whose shared handlers write into testDataLine,
 * which EndMeasurementFromSyncData moves on cyclically. subIndex and testDataLine are the state
 * every path depends on, and RunTest and InitHardwareMeasurements read settings and test data
 * without null checks.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.StandardCommunication;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;


namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    class ETF1Test : Test
    {
        /// <summary>
        /// Settings of this test, set through SetTestSettings; each initialisation and ear change
        /// hands a clone of it to the test data.
        /// </summary>
        private ETF1Settings testSettings = null;
        /// <summary>
        /// Data line that every live and replay event handler writes into; it is pointed at the
        /// entry of LeftTympTestDataLineList or RightTympTestDataLineList for the current ear and
        /// step.
        /// </summary>
        private TympanometryTestDataLine testDataLine = null;
        /// <summary>
        /// Same object as the inherited measurement, typed as ITympMeasurement so tympanometry
        /// parameters can be set and its events subscribed.
        /// </summary>
        private ITympMeasurement hwMeas = null;
        /// <summary>
        /// Set by Stop and cleared at each run; lets EndMeasurement treat a stopped sweep as the
        /// end of the whole test instead of pausing for the next step.
        /// </summary>
        private bool IsStopped = false; 
        public ETF1Test()
        {
            testType = TestType.Etf1;    
        }
        public override void InitTest()
        {
            // Creation must come first, because InitMeasurement returns without doing anything
            // while hwMeas is null.
            CreateMeasurement();
            InitMeasurement();            
        }
        void InitMeasurement()
        { 
            // Returns quietly when settings or the hardware measurement are missing, so calling
            // InitTest before SetTestSettings leaves the measurement unconfigured.
            if(testSettings == null || hwMeas == null)
                return;

            hwMeas.StartPressure = testSettings.StartPressure;
            hwMeas.StopPressure = testSettings.StopPressure;
            hwMeas.ProbeFrequency = 226;
            hwMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            hwMeas.StimulusLevel = 85;      // According requirement S2E-324
            // Step 0 returns the pressure to the start pressure after its sweep; ContinueTest
            // changes this value for steps 1 and 2.
            hwMeas.AfterMeasurementPressureType = PressureValueType.eSameAsMeasurementStart;
            hwMeas.PressureAfterMeasurement = testSettings.StartPressure;
            // Resets the sequence to step 0, which RunTest relies on to pick the first data line.
            subIndex = 0;

            if(testData != null )
                testData.SetTestSettings(testSettings.Clone());
        }  
        void CreateMeasurement()
        {
            if (hardware == null)
                return;

            // measurement and hwMeas refer to the same object; the cast lets the inherited Start,
            // Stop and EndMeasurement members drive it.
            hwMeas = hardware.CreateMeasurement<ITympMeasurement>();
            measurement = (IMeasurement)hwMeas;

            // If the hardware returns null, no handlers are attached.
            if (measurement == null)
                return;
            
            if(hwMeas != null)
            {
                // Live handlers: curve points and pressure readings feed testDataLine and notify
                // the observer, and EndMeasurement decides between pausing and finishing.
                hwMeas.NewMeasurement += new NewTympMeasurementDelegate(tympMeas_NewMeasurement);
                hwMeas.TympResult += new TympResultDelegate(hwMeas_TympResult);
                hwMeas.EarVolumeMeasurement += new TympEarVolumeDelegate(hwMeas_EarVolumeMeasurement);
                hwMeas.PressureMeasurement += new TympPressureDelegate(hwMeas_PressureMeasurement);
                
                measurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
            }
        }

        /// <summary>
        /// Builds one measurement per step for replaying sync data, so all three steps exist at
        /// once instead of being restarted on one object.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;

            List<IMeasurement> measurementList = new List<IMeasurement>(); 
            
            for(int i = 0; i < 3; i++)
            {            
                ITympMeasurement testMeasurement = hardware.CreateMeasurement<ITympMeasurement>();

                // All three share the FromSyncData handlers, which write into the single
                // testDataLine; the line only moves to the next step in
                // EndMeasurementFromSyncData, so results are expected to arrive in step order.
                testMeasurement.NewMeasurement += new NewTympMeasurementDelegate(tympMeas_NewMeasurementFromSyncData);
                testMeasurement.TympResult += new TympResultDelegate(hwMeas_TympResultFromSyncData);
                testMeasurement.EarVolumeMeasurement += new TympEarVolumeDelegate(hwMeas_EarVolumeMeasurementFromSyncData);                    
                testMeasurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);

                testMeasurement.TympType = TympType.ETFNonPerforated;
                testMeasurement.StartPressure = testSettings.StartPressure;
                testMeasurement.StopPressure = testSettings.StopPressure;
                testMeasurement.ProbeFrequency = 226;
                testMeasurement.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
                testMeasurement.StimulusLevel = 85;      // According requirement S2E-324
                testMeasurement.AfterMeasurementPressureType = PressureValueType.eSameAsMeasurementStart;       
                testMeasurement.AutoStart = testSettings.AutoRun;        
                                
                // Pressure held after each step: start pressure after step 0, stop pressure after
                // step 1, and 0 after step 2, the same values ContinueTest sets on the live
                // measurement.
                if(i == 0)
                    testMeasurement.PressureAfterMeasurement = testSettings.StartPressure;
                else if(i == 1)
                    testMeasurement.PressureAfterMeasurement = testSettings.StopPressure;
                else if(i == 2)
                    testMeasurement.PressureAfterMeasurement = 0;

                measurementList.Add(testMeasurement); 
            }
            
            // The replay begins at step 0, and EndMeasurementFromSyncData counts up from here.
            subIndex = 0;
            
            return measurementList;
        }
        
        public override void RunTest()
        {   
            // Cleared so a stop from an earlier run does not end this one after its first step.
            IsStopped = false;
            InitMeasurement();
            
            // The data line must be chosen before events arrive, since every handler writes into
            // testDataLine, and after InitMeasurement has set subIndex back to step 0.
            if(earSide == EarSide.Left)
                testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[subIndex];
            else
                testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[subIndex];

            // Clears this ear's stored lines and the observer's display before step 0 starts.
            ETF1TestData testDataETF = (ETF1TestData)testData;
            testDataETF.ClearTestDataLines(earSide);
            testObserver.ClearControl(testIndex, 111111);
            
            // The observer is told of the test start and of step 0 before the hardware is started.
            testObserver.StartTest(testIndex, subIndex);
            testObserver.SubTestStart(subIndex);
            try
            {
                measurement.Start();
                
            }
            catch (MeasurementRunningException e)
            {
                MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, e);
            }
            catch (HardwareErrorException e)
            {
                MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, e);
            }
            catch (CommandFailedException e) // S2E-839 assert of Dispose
            {                
                // Only failures whose low 16 bits equal 8 get an Error object: for example
                // 0x02020008 & 0xFFFF gives 8, and that full value then maps to errorCode 3, while
                // 0x02010008 maps to 4; other values ending in 8 are reported without setting
                // errorCode.
                if ((e.ErrorCode & 0xFFFFu) == 8u)
                {
                    Error error = new Error();
                    error.exception = e;
                    error.messagePriority = MessagePriority.Critical;
                    if (((uint)e.ErrorCode == 0x02020008u)) //S2E-516  - valve error 
                    {
                        error.errorCode = 3;
                    }
                    else if (((uint)e.ErrorCode == 0x02010008u))  // Probe error [Impedance S2E-673]
                    {
                        error.errorCode = 4;
                    }
                    MessageHandler.Instance().Report(error);

                }
                else
                    MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, e, (int)e.ErrorCode);
            }
        }

        /// <summary>
        /// Only stores the reference; unlike SetTestDataFromActual it neither selects testDataLine
        /// nor attaches settings.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            testData = td;
        }

        public override void SetTestDataFromActual(TestData td)
        {
            // Data that already carries settings is kept as it is; otherwise it receives a clone
            // of this test's settings, or default ETF1Settings when none were set. Either way the
            // first step's line of the current ear becomes active.
            if(td.GetTestSettings() != null)
            {
                testData = td;

                if(earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[0];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[0];
            }
            else
            {
                TestSettings ts;
                if (testSettings != null)
                    ts = testSettings.Clone();
                else
                    ts = new ETF1Settings();
                testData = td;
                testData.SetTestSettings(ts);
                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[0];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[0];
            }
        }
        
        public override string ToString()
        {
            return "ETFNonPerforated";
        }
        
        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (ETF1Settings)ts;
        }

        public override void ContinueTest()
        {
            // Advances to the next step on the same hardware measurement, where only the pressure
            // kept after the sweep differs between steps. Calls after step 2 raise subIndex to 3
            // or more and start nothing.
            subIndex++;

            if (subIndex == 1)
            {
                hwMeas.PressureAfterMeasurement = testSettings.StopPressure;
            }
            else if (subIndex == 2)
            {
                hwMeas.PressureAfterMeasurement = 0;
            }

            // Keeps the index within steps 0 to 2.
            if (subIndex < 3)
            {
                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[subIndex];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[subIndex];

                testObserver.SubTestStart(subIndex);
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException e)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, e);
                }
                catch (HardwareErrorException e)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, e);
                }
            }
        }
        
        public override void EndOfSubTest(int testID)
        {
        }
        
        public override void EndMeasurement(int errorCode)
        {
            // A non-zero hardware code is only reported; the observer gets neither a pause nor a
            // done, and subIndex stays as it was.
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
            else
            {
                // The test ends after step 2 or after Stop, and subIndex returns to 0 so a new run
                // starts from step 0. For example, ending step 1 without a stop calls DoPause and
                // SubTestDone(1), and the next step then needs ContinueTest.
                if (IsStopped || subIndex == 2)  // subIndex 0, 1 and 2
                {
                    testObserver.SubTestDone(subIndex);
                    testObserver.TestDone(testIndex, 0);
                    subIndex = 0;
                }
                else
                {
                    testObserver.DoPause(testIndex, subIndex, 0);
                    testObserver.SubTestDone(subIndex);
                }
            }
        }
        
        public override void Stop()
        {
            // Set before stopping, so an EndMeasurement that follows the stop finishes the test
            // instead of pausing.
            IsStopped = true;
            
            if (measurement != null)
            {
                measurement.Stop();
                subIndex = 0;
            }
        }
        
        public override void RunManualTest()
        {
            // RunTest clears the flag again, and InitMeasurement resets subIndex when the
            // measurement is configured, so these two lines repeat that reset.
            IsStopped = false;
            subIndex = 0;
            RunTest();
        }
        
        public override void StopManualTest()
        {
            Stop();
        }
        
        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }
        
        /// <summary>
        /// Fills the current step's peak values; DataReady receives 0 in every handler, not
        /// subIndex.
        /// </summary>
        void hwMeas_TympResult(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient)
        {
            testDataLine.PeakPressure = peakPressure;
            testDataLine.PeakCompliance = peakCompliance;
            testDataLine.VolumeGradient = volumeGradient;
            testDataLine.PressureGradient = pressureGradient;

            if(testObserver != null)
            {
                testObserver.DataReady(0);
            }
        }
        
        /// <summary>
        /// Each curve point goes in as a pressure and impedance pair with the phase kept alongside;
        /// the pressure is also logged, truncated to int, as both actual and target.
        /// </summary>
        void tympMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            testDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            testDataLine.ResultData.AddPhase(phase);
            testDataLine.ResultData.NewPressureMeasurement((int)pressure, (int)pressure);
            
            if(testObserver != null)
            {
                testObserver.DataReady(0);
            }
        }
        
        /// <summary>
        /// Pressure readings are stored only while an observer is set. Convert.ToInt32 rounds
        /// halves to even, so 12.5 becomes 12, and the observer gets the index of the last line of
        /// GetTestDataLineList, not subIndex.
        /// </summary>
        void hwMeas_PressureMeasurement(double actualPressure, double targetPressure)
        {
            if (testObserver != null)
            {
                testDataLine.ResultData.NewPressureMeasurement(Convert.ToInt32(actualPressure), Convert.ToInt32(targetPressure));
                testObserver.OnPressureMeasurementReady(testIndex, testData.GetTestDataLineList().Count - 1);
            }
        }

        /// <summary>
        /// An ear-volume reading is treated as the start of a new curve: the volume is always
        /// stored, and with an observer the line's old result data is cleared and StartTest is
        /// called again.
        /// </summary>
        void hwMeas_EarVolumeMeasurement(double volume)
        {
            testDataLine.EarChannelVolume = volume;
            if (testObserver != null)
            {
                testDataLine.ResultData.ClearResultData();
                testObserver.StartTest(testIndex, testData.GetTestDataLineList().Count - 1);
            }
        }

        /// <summary>
        /// Moves the shared testDataLine to the next step, wrapping after step 2: ending step 2
        /// sets subIndex to 3, then 0, so the line of step 0 is active again.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
            else  // For Sync Data, subIndex 0, 1 and 2
            {
                subIndex++;

                if (subIndex == 3)
                    subIndex = 0;

                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[subIndex];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[subIndex];

                IsFirstTimeInNMFromSyncData = true;
            }
        }

        /// <summary>
        /// Replay version of the live result handler; it fills the same fields but sends nothing to
        /// the observer.
        /// </summary>
        void hwMeas_TympResultFromSyncData(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient)
        {
            testDataLine.PeakPressure = peakPressure;
            testDataLine.PeakCompliance = peakCompliance;
            testDataLine.VolumeGradient = volumeGradient;
            testDataLine.PressureGradient = pressureGradient;
        }

        /// <summary>
        /// Unlike the live handler, no pressure entry is logged and the observer is not notified
        /// for replayed points.
        /// </summary>
        void tympMeas_NewMeasurementFromSyncData(double pressure, double impedance, double phase)
        {   
            testDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            testDataLine.ResultData.AddPhase(phase);            
        }

        void hwMeas_EarVolumeMeasurementFromSyncData(double volume)
        {
            testDataLine.EarChannelVolume = volume;
        }

        /// <summary>
        /// Switching ears makes step 0 of the new ear active and gives the test data a fresh
        /// settings clone; subIndex is reset even when data or settings are missing.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;

            if (testData != null && testSettings != null)
            {
                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[0];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[0];
                
                testData.SetTestSettings(testSettings.Clone());
            }

            subIndex = 0;
        }
    }
}
