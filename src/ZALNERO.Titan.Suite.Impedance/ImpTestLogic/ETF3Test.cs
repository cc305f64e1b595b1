/*
 * Runs one ear-side patulous ETF measurement that streams compliance values over time into a left
 * or a right data line. InitTest creates the measurement, subscribes its sample, start and end
 * events and applies the duration. RunTest clears the current side, sets subIndex and asks the
 * observer to start and pause, and ContinueTest starts the hardware. The hardware's own start
 * event also clears the current side's results and calls StartTest. InitHardwareMeasurements
 * builds a separate sync-data measurement whose handlers fill the same lines without observer
 * calls.
 */
using System.Collections.Generic;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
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
    /// Implement en configurar una prova
    /// </summary>
    public class ETF3Test : Test
    {
        /// <summary>
        /// Set by SetTestSettings. A Clone() of it is given to testData each time InitMeasurement
        /// runs.
        /// </summary>
        private ETF3Settings testSettings;
        private IEtfPatulousMeasurement hwMeas;
        /// <summary>
        /// Plain TestDataLine objects hold only result samples. Tube open/closed points are not
        /// stored for this test.
        /// </summary>
        private TestDataLine testDataLineLeft;
        private TestDataLine testDataLineRight;

        /// <summary>
        /// Creador de la classe Test.
        /// </summary>
        public ETF3Test()
        {
            // Tagging each line with its side lets RunTest's filter and GetTestDataLine(EarSide)
            // find it.
            testType = TestType.Etf3;
            testDataLineLeft = new TestDataLine();
            testDataLineRight = new TestDataLine();
            testDataLineLeft.earSide = EarSide.Left;
            testDataLineRight.earSide = EarSide.Right;
        }

        /// <summary>
        /// Inici de la prova. Crea i configura la mesura.
        /// </summary>
        public override void InitTest()
        {
            // InitMeasurement returns early while hwMeas is null, so creation has to come first.
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Inicia la mesura de la prova
        /// </summary>
        private void InitMeasurement()
        {
            // Becomes a no-op without settings or a measurement. Only Duration is applied, because
            // this measurement has no start pressure.
            if (testSettings == null || (hwMeas == null))
                return;

            //Configuracio de la mesura modificant paràmetres rellevants de la mesura a partir dels testSettings
            hwMeas.Duration = testSettings.TestDuration * 1000; // convert seconds to milliseconds
            if (testData != null)
            {
                testData.SetTestSettings(testSettings.Clone());
            }
        }

        /// <summary>
        /// Creates the patulous measurement and subscribes its handlers. measurement is assigned
        /// only after creation succeeds, so a null result leaves the base field as it was.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<IEtfPatulousMeasurement>();

            if (hwMeas == null)
                return;

            hwMeas.NewMeasurement += new NewEtfPatulousMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
            hwMeas.EtfPatulousMeasurementStart += new EtfPatulousMeasurementStartDelegate(hwMeas_EtfPatulousMeasurementStart);

            measurement = hwMeas;
        }

        /// <summary>
        /// Raised by the hardware when its run begins. It clears the current side's results (left,
        /// or right for any other side) and calls StartTest when an observer exists, using the
        /// subIndex RunTest set.
        /// </summary>
        private void hwMeas_EtfPatulousMeasurementStart()
        {
            if (earSide == EarSide.Left)
            {
                testDataLineLeft.ResultData.ClearResultData();
            }
            else
            {
                testDataLineRight.ResultData.ClearResultData();
            }

            if (testObserver != null)
            {
                testObserver.StartTest(testIndex, subIndex);
            }
        }
        /// <summary>
        /// The local hwMeas hides the field, so this creates a second measurement with sync-data
        /// handlers that fill the same lines without observer calls. It applies Duration and
        /// AutoStart from the settings and returns a one-item list, or null without hardware.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            //Crear measurements.
            if (hardware == null)
                return null;

            List<IMeasurement> hwMeasurements = new List<IMeasurement>();

            IEtfPatulousMeasurement hwMeas = hardware.CreateMeasurement<IEtfPatulousMeasurement>();
            hwMeas.NewMeasurement += new NewEtfPatulousMeasurementDelegate(hwMeas_NewMeasurementFromSyncData);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);

            hwMeas.Duration = testSettings.TestDuration * 1000; // convert seconds to milliseconds
            hwMeas.AutoStart = testSettings.AutoRun;

            
            hwMeasurements.Add(hwMeas);
            return hwMeasurements;
        }
        /// <summary>
        /// Per quan s'inicia la prova en si mateixa
        /// </summary>
        public override void RunTest()
        {
            // A running measurement or a Stoped test state makes this a no-op.
            if ((measurement != null) && (!measurement.Running) && (testState != TitanTestState.Stoped))
            {
                // Re-applies the duration and re-clones the settings into testData before each
                // run.
                InitMeasurement();

                int i = 0;
                foreach (TestDataLine tdl in testData.GetTestDataLineList())
                {
                    // Only the current side's results are cleared, and the other ear's samples
                    // remain.
                    if (tdl.earSide == earSide)
                    {
                        tdl.ResultData.ClearResultData();
                    }
                    i++;
                }
                // subIndex 0 means left and 1 means right, and TestDone reports the same value.
                // For any other side, subIndex keeps its previous value.
                if (EarSide == EarSide.Left)
                    subIndex = 0;

                if (EarSide == EarSide.Right)
                    subIndex = 1;

                testObserver.StartTest(testIndex, subIndex);
                // The hardware is not started here. measurement.Start is called only in
                // ContinueTest.
                testObserver.DoPause(testIndex,subIndex, 0);
            }
        }
        /// <summary>
        /// Starts the hardware when it is idle and the test is not Stoped. The three known
        /// exception types become critical messages instead of propagating.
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
                    // Only the low 16 bits are compared. For example, 0x2010008 & 0xFFFF is
                    // 0x0008, and the full value then selects errorCode 4, while 0x2020008 selects
                    // 3. Other matching codes are reported without setting errorCode.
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
        public override void RunManualTest()
        {
            this.RunTest();
        }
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
            // A nonzero code is reported and the observer is not told the test is done.
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }
            testObserver.TestDone(testIndex, subIndex);
        }

        public override void SetTestData(TestData td)
        {
            this.testData = td;
            testData.AddTestDataLine(testDataLineLeft);
            testData.AddTestDataLine(testDataLineRight);
        }
        public override void SetTestDataFromActual(TestData td)
        {
            // A td that already has settings is adopted with its own lines. Otherwise it first
            // receives a clone of the stored settings, or new ETF3Settings when none are stored.
            if (td.GetTestSettings() != null)
            {
                testData = td;
                testDataLineLeft = testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = testData.GetTestDataLine(EarSide.Right);
            }
            else
            {
                TestSettings testSettings;
                if (this.testSettings != null)
                    testSettings = this.testSettings.Clone();
                else
                    testSettings = new ETF3Settings();
                testData = td;
                testData.SetTestSettings(testSettings);
                testDataLineLeft = testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = testData.GetTestDataLine(EarSide.Right);
            }
        }
        /// <summary>
        /// Deixa per pantalla el nom de la prova.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "ETFTube";
        }

        /// <summary>
        /// Guardem els testSettings
        /// </summary>
        /// <param name="ts">TestSettings</param>
        public override void SetTestSettings(TestSettings ts)
        {
            // A non-null settings object of another type throws InvalidCastException here.
            testSettings = (ETF3Settings)ts;
        }
        /// <summary>
        /// Consultem els testSettings
        /// </summary>
        /// <returns>TestSettings</returns>
        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }
///////////////////////////////////////// Funcions pròpies d'aquesta classe //////////////////////////
        /// <summary>
        /// handler que ens gestiona una nova mesura
        /// </summary>
        /// <param name="time">En ms</param>
        /// <param name="compliance">compliance, parametre que se n'alimenta la prova</param>
        private void hwMeas_NewMeasurement(int time, double compliance)
        {
            // Left goes to the left line and any other side goes to the right line. DataReady is
            // raised only when an observer exists.
            if (earSide == EarSide.Left)
            {
                // For example, time 750 becomes x 0.75.
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, compliance));
            }
            else
            {
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, compliance));
            }

            if (testObserver != null)
            {
                testObserver.DataReady(testIndex);
            }
        }
        /// <summary>
        /// Same routing and scaling as hwMeas_NewMeasurement, but without DataReady.
        /// </summary>
        private void hwMeas_NewMeasurementFromSyncData(int time, double compliance)
        {
            if (earSide == EarSide.Left)
            {
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, compliance));
            }
            else
            {
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(((double)time) / 1000, compliance));
            }
        }
        /// <summary>
        /// Reports only nonzero codes. Unlike EndMeasurement, success does not notify the observer.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
        }
        /// <summary>
        /// Sets the side so the sync handlers write into the matching line, and refreshes the
        /// settings clone held by testData.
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
