/*
 * Runs a tympanometry test on the impedance hardware and feeds its results into the test data.
 * InitTest creates the measurement and subscribes the handlers. RunTest prepares a data line for
 * the current ear, re-applies the settings, notifies the observer and starts the measurement. The
 * hardware callbacks then write into the shared testDataLine and tell the observer that data is
 * ready. EndMeasurement either reports an error or marks the test done. The sync region builds a
 * separate measurement that uses the same data handlers, so replayed results land in the same
 * line.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using ZALNERO.Titan.Suite.Impedance.Properties;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// A tympanogram: the pressure sweeps from the start to the stop pressure while the
    /// compliance is measured at the probe tone. Each run replaces the ear's tympanogram; its peak
    /// pressure becomes the ear's test pressure for the reflex tests.
    /// </summary>
    public class TympanometryTest : Test
    {
        /// <summary>
        /// Set through SetTestSettings; while it is null, InitMeasurement does nothing and new
        /// lines get no probe frequency or gradient.
        /// </summary>
        private TympanometrySettings testSettings;
        /// <summary>
        /// Same object as the base measurement field, kept with its typed interface so the
        /// tympanometry properties and events are reachable.
        /// </summary>
        private ITympMeasurement hwMeas;
        /// <summary>
        /// Target of every hardware handler; it is replaced by RunTest, PrepareSyncDataChangeSide
        /// and SetTestDataFromActual, and while it is null the handlers drop incoming data.
        /// </summary>
        private TympanometryTestDataLine testDataLine;
        private ManualTympTestInfo manualTestInfo;

        public TympanometryTest()
        {
            testType = TestType.Tympanometry;
        }

        public override void InitTest()
        {
            // CreateMeasurement must come first, because InitMeasurement returns at once while
            // hwMeas is null.
            CreateMeasurement();
            InitMeasurement();
        }

        private void CreateMeasurement()
        {
            // Without hardware the measurement fields keep their earlier values, so a first call
            // leaves them null and RunTest later returns early.
            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<ITympMeasurement>();
            // Assigned before the null check, so a failed creation also clears measurement and
            // RunTest and Stop then skip it.
            measurement = hwMeas;
            if (hwMeas == null)
                return;

            hwMeas.NewMeasurement += new NewTympMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.TympResult += new TympResultDelegate(hwMeas_TympResult);
            hwMeas.EarVolumeMeasurement += new TympEarVolumeDelegate(hwMeas_EarVolumeMeasurement);
            hwMeas.PressureMeasurement += new TympPressureDelegate(hwMeas_PressureMeasurement);
            // Routes the end of a sweep to the public override below, which decides whether the
            // test counts as done.
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
        }

        /// <summary>
        /// Passes the settings to the measurement; the probe tone's stimulus level comes from the
        /// table of Test.
        /// </summary>
        private void InitMeasurement()
        {
            if (testSettings == null || hwMeas == null)
                return;

            hwMeas.StartPressure = testSettings.StartPressure;
            hwMeas.StopPressure = testSettings.StopPressure;
            hwMeas.ProbeFrequency = testSettings.ProbeToneFrequency;
            hwMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            hwMeas.StimulusLevel = GetStimulusLevel(testSettings.ProbeToneFrequency);

            // A clone is stored so that later edits to the live settings do not change the
            // settings saved with the data.
            if (testData != null)
                testData.SetTestSettings(testSettings.Clone());
        }

        public override void RunTest()
        {
            // With no test data or no measurement nothing happens, and the observer is not
            // notified.
            if (testData == null || measurement == null)
                return;

            // The ear's earlier tympanogram is replaced by the new one.
            testData.ClearSideData(earSide);
            // The line is added after the side is cleared, so it becomes the ear's only line.
            testDataLine = NewTestDataLine();
            testData.AddTestDataLine(testDataLine);

            // Runs again here so settings changed since InitTest reach the hardware before the
            // start.
            InitMeasurement();

            // The observer is told about the start before Start is called, so a start that throws
            // is only reported and this method sends no TestDone.
            testObserver.StartTest(testIndex, 0);
            testObserver.SubTestStart(0);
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
            catch (CommandFailedException e)
            {
                MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, e, (int)e.ErrorCode);
            }
        }

        private TympanometryTestDataLine NewTestDataLine()
        {
            TympanometryTestDataLine line = new TympanometryTestDataLine();
            line.earSide = earSide;
            if (testSettings != null)
            {
                line.ProbeFrequcncy = testSettings.ProbeToneFrequency;
                line.GradientType = testSettings.Gradient;
            }
            // The new line is marked selected.
            line.Select();
            return line;
        }

        public override void Stop()
        {
            if (measurement != null && measurement.Running)
                measurement.Stop();
        }

        public override void SetTestData(TestData td)
        {
            testData = td;
        }

        /// <summary>
        /// Takes a saved session's data back; the ear's tympanogram becomes the current one.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            testData = td;
            // When the saved data carries no settings, a clone of the current settings is used, or
            // defaults if there are none.
            if (testData.GetTestSettings() == null)
                testData.SetTestSettings(testSettings != null ? testSettings.Clone() : new TympanometrySettings());
            // The as cast leaves testDataLine null when the ear's line is missing or of another
            // type, and the handlers then ignore data.
            testDataLine = testData.GetTestDataLineEarSide(earSide) as TympanometryTestDataLine;
        }

        public override void SetTestSettings(TestSettings ts)
        {
            // The direct cast throws for any settings object that is not tympanometry settings.
            testSettings = (TympanometrySettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Takes the state of the manual tympanometry panel; a request to clear empties the ear's
        /// tympanogram.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            ManualTympTestInfo info = obj as ManualTympTestInfo;
            if (info == null)
                return;
            manualTestInfo = info;
            // Only the current line is emptied; the info object is still kept for
            // DesiredManualPressure.
            if (info.clearData && testDataLine != null)
                testDataLine.ClearData();
        }

        /// <summary>
        /// The pressure (daPa) last asked for on the manual tympanometry panel; 0 before any.
        /// </summary>
        public int DesiredManualPressure
        {
            get { return manualTestInfo != null ? manualTestInfo.desiredPressure : 0; }
        }

        public override void EndMeasurement(int errorCode)
        {
            // A nonzero code is reported and the observer is never told that the test is done.
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }

            // A manual tympanogram runs until the user stops it; the end of the pressure sweep
            // does not end it.
            if (isManualMode)
                return;

            if (testObserver != null)
            {
                testObserver.SubTestDone(0);
                testObserver.TestDone(testIndex, 0);
            }
        }

        private void hwMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            if (testDataLine == null)
                return;
            // Pressure and impedance go in as one point and the phase goes into a separate list,
            // so both grow in step, one entry per callback.
            testDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            testDataLine.ResultData.AddPhase(phase);
            if (testObserver != null)
                testObserver.DataReady(0);
        }

        /// <summary>
        /// The peak pressure is also the ear's neutral pressure for the reflex tests.
        /// </summary>
        private void hwMeas_TympResult(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient)
        {
            if (testDataLine == null)
                return;
            testDataLine.PeakPressure = peakPressure;
            testDataLine.PeakCompliance = peakCompliance;
            testDataLine.VolumeGradient = volumeGradient;
            testDataLine.PressureGradient = pressureGradient;

            // A NaN peak is still stored on the line but leaves the ear's neutral pressure as it
            // was.
            if (!double.IsNaN(peakPressure))
            {
                // Any side other than Left updates the right ear's value.
                if (earSide == EarSide.Left)
                    LogicManager.Instance().NeutralTympLeft = peakPressure;
                else
                    LogicManager.Instance().NeutralTympRight = peakPressure;
            }

            if (testObserver != null)
                testObserver.DataReady(0);
        }

        private void hwMeas_EarVolumeMeasurement(double volume)
        {
            if (testDataLine != null)
                testDataLine.EarChannelVolume = volume;
        }

        private void hwMeas_PressureMeasurement(double actualPressure, double targetPressure)
        {
            if (testDataLine == null)
                return;
            // Convert.ToInt32 rounds to the nearest integer, with ties to even: 12.5 becomes 12,
            // 13.5 becomes 14 and -3.6 becomes -4.
            testDataLine.ResultData.NewPressureMeasurement(Convert.ToInt32(actualPressure), Convert.ToInt32(targetPressure));
            if (testObserver != null)
                testObserver.OnPressureMeasurementReady(testIndex, 0);
        }

        #region Sync data

        /// <summary>
        /// One measurement that replays a tympanogram recorded on the device into the ear's line.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Returns null when there is no hardware or there are no settings, so the caller gets
            // no list at all.
            if (hardware == null || testSettings == null)
                return null;

            ITympMeasurement syncMeasurement = hardware.CreateMeasurement<ITympMeasurement>();
            // The same handlers as the live measurement are used. EndMeasurement and
            // PressureMeasurement are not subscribed, so a replay sends no TestDone and no
            // pressure updates.
            syncMeasurement.NewMeasurement += new NewTympMeasurementDelegate(hwMeas_NewMeasurement);
            syncMeasurement.TympResult += new TympResultDelegate(hwMeas_TympResult);
            syncMeasurement.EarVolumeMeasurement += new TympEarVolumeDelegate(hwMeas_EarVolumeMeasurement);
            syncMeasurement.StartPressure = testSettings.StartPressure;
            syncMeasurement.StopPressure = testSettings.StopPressure;
            syncMeasurement.ProbeFrequency = testSettings.ProbeToneFrequency;
            syncMeasurement.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            syncMeasurement.StimulusLevel = GetStimulusLevel(testSettings.ProbeToneFrequency);
            syncMeasurement.AutoStart = testSettings.AutoRun;

            // When the flag is false, replayed data goes into whatever line testDataLine already
            // holds.
            if (createTestDataToSyncData)
                PrepareSyncDataChangeSide(earSide);

            return new List<IMeasurement> { syncMeasurement };
        }

        /// <summary>
        /// The replayed tympanogram goes into a new line of the side.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // The side is stored even when there is no test data, so a later RunTest uses it.
            earSide = eSide;
            if (testData == null)
                return;
            if (testSettings != null)
                testData.SetTestSettings(testSettings.Clone());
            testData.ClearSideData(earSide);
            testDataLine = NewTestDataLine();
            testData.AddTestDataLine(testDataLine);
        }

        #endregion

        public override string ToString()
        {
            return "Tympanometry";
        }
    }
}
