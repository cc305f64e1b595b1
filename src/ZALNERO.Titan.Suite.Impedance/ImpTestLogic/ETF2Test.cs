/*
 * Runs one ear-side perforated ETF measurement and stores its streamed pressure samples and tube
 * open/closed points in a left or a right data line. InitTest creates the hardware measurement,
 * subscribes its events and copies the settings into it. RunTest clears the current side's line,
 * sets subIndex and asks the observer to start and pause. ContinueTest then starts the hardware.
 * EndMeasurement reports an error code or tells the observer the side is done.
 * InitHardwareMeasurements builds a separate sync-data measurement whose handlers fill the same
 * lines without per-sample observer calls.
 */
using System;
using System.Collections.Generic;

using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Properties;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Implement en configurar une prova
    /// </summary>
    public class ETF2Test : Test
    {
        /// <summary>
        /// Set by SetTestSettings. Each InitMeasurement hands a Clone() of it to testData, so the
        /// settings stored with the data are the ones applied to that run.
        /// </summary>
        private ETF2Settings testSettings;
        /// <summary>
        /// When built by CreateMeasurement, this is the same object as the base measurement field,
        /// typed so Duration, StartPressure and the ETF-specific events can be reached.
        /// </summary>
        private IEtfPerforatedMeasurement hwMeas;
        /// <summary>
        /// Created here and registered into testData by SetTestData. SetTestDataFromActual replaces
        /// it with the line already held by the given TestData, and the handlers then write into
        /// that one.
        /// </summary>
        private ETF2TestDataLine testDataLineLeft;
        private ETF2TestDataLine testDataLineRight;

        /// <summary>
        /// Creador de la classe Test.
        /// </summary>
        public ETF2Test()
        {
            // Tagging each line with its side lets RunTest's earSide filter and
            // GetTestDataLine(EarSide) find it.
            testType = TestType.Etf2;
            testDataLineLeft = new ETF2TestDataLine();
            testDataLineRight = new ETF2TestDataLine();

            testDataLineLeft.earSide = EarSide.Left;
            testDataLineRight.earSide = EarSide.Right;
        }

        /// <summary>
        /// Inici de la prova. Crea i configura la mesura.
        /// </summary>
        public override void InitTest()
        {
            // Order matters: InitMeasurement returns early while hwMeas is null, so the
            // measurement has to exist before settings can be applied.
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Inicia la mesura de la prova
        /// </summary>
        private void InitMeasurement()
        {
            // Becomes a no-op when settings were never set or creation failed. RunTest calls this
            // again, so settings changed after InitTest still reach the hardware.
            if (testSettings == null || (hwMeas == null))
                return;

            //Configuracio de la mesura modificant paràmetres rellevants de la mesura a partir dels testSettings
            hwMeas.Duration = testSettings.TestDuration * 1000; // convert seconds to milliseconds
            hwMeas.StartPressure = testSettings.StartPressure;
            if (testData != null)
            {
                // A clone is stored so later edits to testSettings do not change what testData
                // records for this run.
                testData.SetTestSettings(testSettings.Clone());
            }
        }

        /// <summary>
        /// Crea la mesura que necessitem
        /// </summary>
        private void CreateMeasurement()
        {
            // Without hardware, nothing is created and the measurement fields are not assigned
            // here.
            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<IEtfPerforatedMeasurement>();
            // The base field is what RunTest, ContinueTest and Stop use. It is assigned before the
            // null check, so a failed creation leaves it null.
            measurement = hwMeas;

            if (measurement == null)
                return;

            // hwMeas_NewMeasurement calls DataReady on every sample, and EndMeasurement reports
            // errors or completion. The sync-data handlers differ on both points.
            hwMeas.NewMeasurement += new NewEtfPerforatedMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.EustaticTubeOpen += new EustaticTubeOpenDelegate(hwMeas_EustaticTubeOpen);
            hwMeas.EustaticTubeClosed += new EustaticTubeClosedDelegate(hwMeas_EustaticTubeClosed);
            measurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
        }
        /// <summary>
        /// The local hwMeas hides the field, so this creates a second measurement and leaves the
        /// live one untouched. Its handlers write into the same left/right lines, its end handler
        /// only reports errors, and AutoStart is taken from the settings. Returns a one-item list,
        /// or null when there is no hardware.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            //Crear measurements.
            if (hardware == null)
                return null;

            List<IMeasurement> hwMeasurements = new List<IMeasurement>();

            IEtfPerforatedMeasurement hwMeas = hardware.CreateMeasurement<IEtfPerforatedMeasurement>();
            hwMeas.NewMeasurement += new NewEtfPerforatedMeasurementDelegate(hwMeas_NewMeasurementFromSyncData);
            hwMeas.EustaticTubeOpen += new EustaticTubeOpenDelegate(hwMeas_EustaticTubeOpenFromSyncData);
            hwMeas.EustaticTubeClosed += new EustaticTubeClosedDelegate(hwMeas_EustaticTubeClosedFromSyncData);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);

            hwMeas.Duration = testSettings.TestDuration * 1000; // convert seconds to milliseconds
            hwMeas.StartPressure = testSettings.StartPressure;
            hwMeas.AutoStart = testSettings.AutoRun;
            

            hwMeasurements.Add(hwMeas);

            return hwMeasurements;
        }
        /// <summary>
        /// Mira si necessitem alguna info del manual i ens la guarda
        /// </summary>
        /// <param name="obj">Info del test feta servir per testos manuals.</param>
        public override void SetManualTestInfo(Object obj)
        {
            // Re-applies StartPressure only when both the measurement and the stored settings
            // exist.
            if((hwMeas != null) && (testSettings!=null))
                hwMeas.StartPressure = testSettings.StartPressure;
        }

        /// <summary>
        /// Per quan s'inicia la prova en si mateixa
        /// </summary>
        public override void RunTest()
        {
            // If the measurement is already running or the test state is Stoped, nothing happens,
            // so a repeated call during a run does not wipe its data.
            if ((measurement != null) && (!measurement.Running) && (testState != TitanTestState.Stoped))
            {
                // Re-applies duration and start pressure and re-clones the settings into testData
                // before every run.
                InitMeasurement();

                int i = 0;
                foreach (ETF2TestDataLine tdl in testData.GetTestDataLineList())
                {
                    // Only the current side's line is reset: its result samples and both tube
                    // point lists are cleared. The other ear's data is kept.
                    if (tdl.earSide == earSide)
                    {
                        tdl.ResultData.ClearResultData();
                        tdl.TubeClosedList.PointList.Clear();
                        tdl.TubeOpenList.PointList.Clear();
                    }
                    i++;
                }
                // subIndex 0 means left and 1 means right. TestDone uses the same value later. For
                // any other side, subIndex keeps its previous value.
                if (EarSide == EarSide.Left)
                    subIndex = 0;

                if (EarSide == EarSide.Right)
                    subIndex = 1;

                // RunTest never calls measurement.Start. The hardware is started only in
                // ContinueTest.
                testObserver.StartTest(testIndex, subIndex);
                testObserver.DoPause(testIndex, 0, 0);
            }
        }
        /// <summary>
        /// Uses the same guard as RunTest. The three known exception types are turned into critical
        /// messages instead of propagating out of this method.
        /// </summary>
        public override void ContinueTest()
        {
            if ((measurement != null) && (!measurement.Running) && (testState != TitanTestState.Stoped))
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
                    // Masking keeps the low 16 bits. For example, 0x2020008 & 0xFFFF is 0x0008,
                    // which takes this branch, and the full value then selects errorCode 3.
                    // 0x2010008 selects 4. Any other code with that low part is reported without
                    // setting errorCode.
                    if ((ex.ErrorCode & 0xFFFF) == 0x0008)
                    {
                        Error error = new Error();
                        error.exception = ex;
                        error.messagePriority = MessagePriority.Critical;
                        if (ex.ErrorCode == 0x2020008)
                        {
                            error.errorCode = 3;
                        }
                        else if (ex.ErrorCode == 0x2010008)
                        {
                            error.errorCode = 4;
                        }
                        MessageHandler.Instance().Report(error);
                    }
                    else
                    {
                        // Any other command failure is reported with its raw code cast to int.
                        MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, ex, (int)(ex.ErrorCode));
                    }
                }
            }
        }

        /// <summary>
        /// Quan s'executa la mesura amb manual
        /// </summary>
        public override void RunManualTest()
        {
            // Manual runs take the same path, so they also start the hardware only through
            // ContinueTest.
            this.RunTest();
        }

        /// <summary>
        /// Quan l'acaba 
        /// </summary>
        public override void StopManualTest()
        {
            this.Stop();
        }

        /// <summary>
        /// Meotode que es crida quan la mesura acaba normalment o bé per un error
        /// </summary>
        /// <param name="errorCode">!=0 indica que codi d'error</param>
        public override void EndMeasurement(int errorCode)
        {
            // A nonzero code is reported, and the observer is not told the test is done.
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }
            // Uses the subIndex that RunTest set, identifying which ear finished.
            testObserver.TestDone(testIndex, subIndex);
        }

        /// <summary>
        /// Pel botó del stop
        /// </summary>
        public override void Stop()
        {
            if(measurement.Running)
                measurement.Stop();
        }

        /// <summary>
        /// Per la conversio a string
        /// </summary>
        /// <returns>Retorna "ETFPerforated"</returns>
        public override string ToString()
        {
            return "ETFPerforated";
        }

        /// <summary>
        /// Configura les dades originals del test
        /// </summary>
        /// <param name="td">TestData que ja s'ha creat previament</param>
        public override void SetTestData(TestData td)
        {
            // Adds both constructor-made lines to td, so the handlers' later writes appear in it.
            this.testData = td;
            testData.AddTestDataLine(testDataLineLeft);
            testData.AddTestDataLine(testDataLineRight);
        }
        public override void SetTestDataFromActual(TestData td)
        {
            // A td that already carries settings is used as it is, together with its own lines.
            // Otherwise it first receives a clone of the stored settings, or new ETF2Settings when
            // none are stored.
            if (td.GetTestSettings() != null)
            {
                testData = td;
                // The cast requires the stored line to be an ETF2TestDataLine. A null result
                // leaves the field null.
                testDataLineLeft = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Right);
            }
            else
            {
                TestSettings testSettings;
                if (this.testSettings != null)
                    testSettings = this.testSettings.Clone();
                else
                    testSettings = new ETF2Settings();
                testData = td;
                testData.SetTestSettings(testSettings);
                testDataLineLeft = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Right);
            }
        }

        /// <summary>
        /// Guardem els settings del test
        /// </summary>
        /// <param name="ts">testSettings</param>
        public override void SetTestSettings(TestSettings ts)
        {
            // A non-null settings object of another type throws InvalidCastException here.
            testSettings = (ETF2Settings)ts;
        }

        /// <summary>
        /// Ens retorna els testSettings guardats
        /// </summary>
        /// <returns>testSettings</returns>
        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Li passem de la mesura el nou PAS
        /// </summary>
        /// <param name="time"></param>
        /// <param name="pressure"></param>
        private void hwMeas_EustaticTubeClosed(int time, double pressure)
        {
            // Tube points keep time unscaled, while hwMeas_NewMeasurement divides by 1000. For
            // example, time 2500 becomes x 2500 here but x 2.5 there.
            XYPoint xyPoint = new XYPoint((double)time, pressure);
            if (EarSide == EarSide.Left)
            {
                testDataLineLeft.addClosePoint(xyPoint);
            }
            if (EarSide == EarSide.Right)
            {
                testDataLineRight.addClosePoint(xyPoint);
            }
        }
        private void hwMeas_EustaticTubeOpen(int time, double pressure)
        {
            XYPoint xyPoint = new XYPoint((double)time, pressure);
            if (EarSide == EarSide.Left)
            {
                testDataLineLeft.addOpenPoint(xyPoint);
            }
            if (EarSide == EarSide.Right)
            {
                testDataLineRight.addOpenPoint(xyPoint);
            }
        }

        /// <summary>
        /// Left goes to the left line and any other side goes to the right line. DataReady is then
        /// raised once per sample.
        /// </summary>
        private void hwMeas_NewMeasurement(int time, double pressure)
        {
            if (earSide == EarSide.Left)
            {
                // For example, time 1500 becomes x 1.5, the same seconds scale as TestDuration
                // before it is multiplied by 1000 for Duration.
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, pressure));
            }
            else
            {
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, pressure));

            }

            testObserver.DataReady(testIndex);
        }
        private void hwMeas_EustaticTubeClosedFromSyncData(int time, double pressure)
        {
            XYPoint xyPoint = new XYPoint((double)time, pressure);
            if (EarSide == EarSide.Left)
            {
                testDataLineLeft.addClosePoint(xyPoint);
            }
            if (EarSide == EarSide.Right)
            {
                testDataLineRight.addClosePoint(xyPoint);
            }
        }
        private void hwMeas_EustaticTubeOpenFromSyncData(int time, double pressure)
        {
            XYPoint xyPoint = new XYPoint((double)time, pressure);
            if (earSide == EarSide.Left)
            {
                testDataLineLeft.addOpenPoint(xyPoint);
            }
            if (EarSide == EarSide.Right)
            {
                testDataLineRight.addOpenPoint(xyPoint);
            }
        }
        /// <summary>
        /// Same routing and time scaling as hwMeas_NewMeasurement, but it does not call DataReady.
        /// </summary>
        private void hwMeas_NewMeasurementFromSyncData(int time, double pressure)
        {
            if (earSide == EarSide.Left)
            {
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, pressure));
            }
            else
            {
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, pressure));
            }
        }
        /// <summary>
        /// Unlike EndMeasurement, success does not notify the observer, and there is no early
        /// return.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
        }
        /// <summary>
        /// Sets the side before sync data flows, so the sync handlers route samples to the matching
        /// line. It also refreshes the settings clone held by testData.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;

            if (testData != null && testSettings != null)
            {
                testData.SetTestSettings(testSettings.Clone());
            }
        }
    }
}
