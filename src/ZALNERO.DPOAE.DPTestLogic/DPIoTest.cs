/*
 * Connects a DP I/O hardware measurement to the test framework. InitTest asks the hardware for a
 * measurement, subscribes the private handlers to its events and copies the common test settings
 * into it, including one measure point per configured level. As the measurement runs, its events
 * are turned into test, probe-status and timing notifications. Each data event is packed into a
 * DPTestData record, stored in the session and passed on through OnDataReady. InitTest (or
 * InitHardwareMeasurements) must run before the control methods, since they act on the measurement
 * it creates.
 */
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System;
using System.Collections.Generic;
namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Test for the DPIO test type. It keeps a typed reference to the same object held in the
    /// measurement field, so it can use the DP I/O specific members.
    /// </summary>
    public class DpioTest : Test
    {

        #region MemberVariables

        /// <summary>
        /// Same object as measurement, cast to IDpIoMeasurement in InitTest. It is null until a
        /// measurement has been created.
        /// </summary>
        private IDpIoMeasurement dpIoMeasurement;

        #endregion

        #region Constructors

        /// <summary>
        /// The test type is fixed here, and every DPTestData built by this class is also tagged as
        /// DPIO.
        /// </summary>
        public DpioTest()
        {
            TestType = TestType.DPIO;    
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// The error code from the hardware is passed through unchanged as the test-done result.
        /// </summary>
        void OnMeasurementDone(int errorCode)
        {
            OnTestDone(this, errorCode);
        }

        /// <summary>
        /// The error code is ignored here. TestStatus is reset only after the started notification,
        /// so data records built later in the run carry None.
        /// </summary>
        void OnMeasurementBegin(int errorCode)
        {
            OnTestStarted(this, EventArgs.Empty);
            TestStatus = TestStatus.None;
        }

        /// <summary>
        /// A failed level adjustment is reported as PreRunFailed, not as a calibration-specific
        /// failure status.
        /// </summary>
        void OnCalibrationDone(bool succeeded)
        {
            if (succeeded)
            {
                OnProbeStatusChanged(this, ProbeStatus.CalibrationOK);
            }
            else
            {
                OnProbeStatusChanged(this, ProbeStatus.PreRunFailed);
            }
        }

        void OnCalibrationBegin()
        {
            OnProbeStatusChanged(this, ProbeStatus.CalibrationStarted);
        }

        /// <summary>
        /// This handler and the next two re-raise measurement events through the inherited
        /// overloads, adding this test as the sender.
        /// </summary>
        void OnUpdateTime(int timeleft)
        {
            OnUpdateTime(this, timeleft);
        }

        void OnNoiseChanged(int level, int currentL1, int currentL2)
        {
            OnNoiseChanged(this, level, currentL1, currentL2);
        }

        void OnLevelExceeded()
        {
            OnLevelExceeded(this);
        }

        /// <summary>
        /// Builds one DPTestLine from a data event, wraps it in a DPTestData with the current
        /// settings, status and ear side, stores it in the session and then notifies listeners.
        /// </summary>
        void OnMeasurementDataReady(double[] x, double[] y, double noiseLevel, double dpFrequency,
            double dpLevel, double level1, double level2, double f1, double f2, bool dpFound,
            bool resNoise, bool stableSignal, bool timeElapsed, int snRelation, string levelGuid,
            int rejectCount, int acceptCount, bool calibrating, double presentNoise, bool rejected,
            double simpleViewProgressIndicator, DPCriteria failedCriteria, int pressure, double reliability)
        {
            // Manage data

            if (0 == x.Length)
            {
                // An event with no spectrum points is dropped completely: nothing is stored in the
                // session and OnDataReady is not raised.
                return;
            }

            // Measured counts both outcomes, so acceptCount 30 and rejectCount 5 give 35. SnLevel
            // is the gap between the DP level and the noise: dpLevel 10 and noiseLevel -5 give 15.
            // RecordTime is derived from the accepted count alone.
            DPTestLine tl = new DPTestLine
            {
                F1 = f1,
                F2 = f2,
                L1 = level1,
                L2 = level2,
                DpFrequency = dpFrequency,
                DpLevel = dpLevel,
                Noise = noiseLevel,
                Pressure = pressure,
                IsDone = true,
                DPFound = dpFound,
                ResidualNoiseReached = resNoise,
                LevelGuid = levelGuid,
                SnRelation = snRelation,
                Rejected = rejectCount,
                Measured = acceptCount + rejectCount,
                SnLevel = dpLevel-noiseLevel,
                PresentNoise = presentNoise,
                StableSignal = stableSignal,
                TimeElapsed = timeElapsed,
                SimpleViewProgressIndicator = simpleViewProgressIndicator,
                FailedCriteria = failedCriteria,
                Reliability = reliability,
                RecordTime = (acceptCount / DpSettingsDefaultValues.BinWidth),
            };

            // The loop is driven by x.Length, so y must hold at least as many values as x, or
            // indexing y throws.
            for (int i = 0; i < x.Length; i++)
            {
                tl.MeasurementData.Add(new XYPoint(x[i], y[i]));
            }

            // The record reads the live TestStatus and EarSide properties, so it reflects whatever
            // PrepareSyncDataChangeSide or OnMeasurementBegin last set.
            DPTestData testLine = new DPTestData
            {
                Settings = testSettings,
                Calibrating = calibrating,
                Rejected = rejected,
                TestStatus = TestStatus,
                TestType = TestType.DPIO,
                EarSide = EarSide,
                Pressure = pressure,
            };
           

            testLine.Add(tl);
            // The record is added to the session before listeners are notified, so handlers of
            // OnDataReady can already find it there.
            DpSessionManager.Instance().AddTestDataToSession(testLine);
            OnDataReady(testLine);        
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base timer is released first. The measurement's own timer is released only when a
        /// measurement has been created.
        /// </summary>
        public override void DisengageTimer()
        {
            base.DisengageTimer();    
            if(null != dpIoMeasurement)
            {
                dpIoMeasurement.DisengageTimer();
            }
        }

        /// <summary>
        /// Only the ear side is stored. It is applied to every DPTestData created after this call.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            EarSide = eSide;
        }
        #endregion

        #region Overrided methods

        /// <summary>
        /// Continue and Pause act only while the measurement reports that it is running. Otherwise
        /// the call is silently ignored.
        /// </summary>
        public override void Continue()
        {
            if (null == measurement || !measurement.Running)
            {
                return;
            }
            dpIoMeasurement.ContinueMeasurement();            
        }

        public override void Pause()
        {
            if (null == measurement || !measurement.Running)
            {
                return;
            }
            dpIoMeasurement.PauseMeasurement();
        }

        /// <summary>
        /// Clearing is only requested from a measurement that has already run at least once.
        /// </summary>
        public override void ClearData()
        {
            if (null != dpIoMeasurement && dpIoMeasurement.HasRun)
            {
                dpIoMeasurement.ClearMeasurement();
            }
        }

        public override void SetRejectionLevel(int level)
        {
            if (null != dpIoMeasurement)
            {
                dpIoMeasurement.RejectionLevel = level;
            }
        }

        /// <summary>
        /// The flag is written into the settings first, so a later UpdateSettings or InitTest keeps
        /// it, even when no measurement exists yet.
        /// </summary>
        public override void SetRejectionLevelOff(bool inRejectionLevelOff)
        {
            testSettings.CommonSettings.RejectionLevelOff = inRejectionLevelOff;

            if (null != dpIoMeasurement)
            {
                dpIoMeasurement.RejectionLevelOff = inRejectionLevelOff;
            }
        }

        /// <summary>
        /// Like Stop, this does nothing unless a measurement exists and is running.
        /// </summary>
        public override void ResetLevelExceeded()
        {
            if (null != measurement && measurement.Running)
            {
                dpIoMeasurement.ResetLevelExceeded();
            }            
        }

        public override void GotoNextMeasurepoint()
        {
            if (measurement.Running && (null != dpIoMeasurement))
            {
                dpIoMeasurement.GotoNextMeasurepoint();
            }
        }

        /// <summary>
        /// Re-applies the common settings to an existing measurement and rebuilds its point list.
        /// Unlike InitTest, it does not set MinimumLevel, the view flags or SaveRawDataToFile, and
        /// it ignores PointsAdded. It throws if InitTest has not yet created a measurement.
        /// </summary>
        public override void UpdateSettings()
        {
            if (null == dpIoMeasurement)
            {
                throw new Exception("Update settings failed");
            }
            dpIoMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
            dpIoMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
            dpIoMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
            dpIoMeasurement.F2 = testSettings.CommonSettings.Frequency.Value;
            dpIoMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
            dpIoMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
            dpIoMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
            dpIoMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
            dpIoMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
            dpIoMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
            dpIoMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
            dpIoMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
            dpIoMeasurement.Reliability = testSettings.CommonSettings.Reliability;
            dpIoMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
            dpIoMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
            // PeakPressure is only taken from LogicManager when the pressure type is Peak. For any
            // other type it is forced to 0.
            bool usePeakPressure = (testSettings.CommonSettings.DpPressureType == EarPressureType.Peak);
            dpIoMeasurement.UsePeakPressure = usePeakPressure;
            dpIoMeasurement.PeakPressure = usePeakPressure ? LogicManager.Instance().PeakPressure : 0;

            // All existing points are removed first, so repeated calls replace the list instead of
            // adding duplicates.
            dpIoMeasurement.DeleteMeasurePoints();
            foreach (Level lev in testSettings.CommonSettings.Levels)
            {
                DPIoPoint dppoint = new DPIoPoint
                {
                    L1 = lev.Value,
                    SignalNoiseRelation = testSettings.CommonSettings.Frequency.SignalNoiseRelation,
                    ResidualNoise = testSettings.CommonSettings.Frequency.ResidualNoise,
                    LevelGuid = lev.Guid,
                    Temporary = false,
                };
           
                dpIoMeasurement.AddMeasurePoint(dppoint);
            }
        }

        /// <summary>
        /// The flag is not used. The list always has one entry, which is whatever measurement holds
        /// after InitTest, and that may be null.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            InitTest();

            return new List<IMeasurement>() { measurement };
        }

        /// <summary>
        /// Each call requests a new measurement from the hardware and subscribes handlers on it.
        /// The settings are then applied, but only when testSettings is present.
        /// </summary>
        public override void InitTest()
        {
            if (null == Hardware)
            {
                return;
            }

            // If there is no Hardware or no measurement can be created, dpIoMeasurement keeps its
            // earlier value (null before the first init). Continue, Pause, ClearData,
            // ResetLevelExceeded and Stop then do nothing.
            measurement = Hardware.CreateMeasurement<IDpIoMeasurement>();
            if (null == measurement)
            {
                return;
            }
            
            // The cast assumes that CreateMeasurement returned an IDpIoMeasurement, since it was
            // requested with that type.
            dpIoMeasurement = (IDpIoMeasurement)measurement;

            dpIoMeasurement.SimulationPass = TestManager.Instance().PassOnSimulate;
            // Handlers are attached before any settings are applied, so events raised while
            // settings are being set are already received.
            dpIoMeasurement.DataReady += new DataReadyDelegate(this.OnMeasurementDataReady);
            dpIoMeasurement.UpdateTime += new UpdateTimeDelegate(this.OnUpdateTime);
            dpIoMeasurement.LevelExceeded += new LevelExceededDelegate(this.OnLevelExceeded);
            dpIoMeasurement.EndLevelAdjustment += new EndLevelAdjustmentDelegate(this.OnCalibrationDone);
            dpIoMeasurement.BeginLevelAdjustment += new BeginLevelAdjustmentDelegate(this.OnCalibrationBegin);
            dpIoMeasurement.BeginMeasurement += new BeginMeasurementDelegate(this.OnMeasurementBegin);
            dpIoMeasurement.EndMeasurement += new EndMeasurementDelegate(this.OnMeasurementDone);
            dpIoMeasurement.NoiseLevelChanged += new NoiseLevelDelegate(this.OnNoiseChanged);


            // Without settings, the measurement is left wired to the handlers but unconfigured and
            // without any measure points.
            if (null == testSettings)
            {
                return;
            }
            dpIoMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
            dpIoMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
            dpIoMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
            dpIoMeasurement.F2 = testSettings.CommonSettings.Frequency.Value;
            dpIoMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
            dpIoMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
            dpIoMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
            dpIoMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
            dpIoMeasurement.MinimumLevel = testSettings.CommonSettings.Frequency.MinimumLevel;
            dpIoMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
            dpIoMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
            dpIoMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
            dpIoMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
            dpIoMeasurement.Reliability = testSettings.CommonSettings.Reliability;
            dpIoMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
            dpIoMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
            // The two view flags are stored inverted relative to the measurement: AdvancedView
            // true turns simple view off, and SingleView true turns dual view off.
            dpIoMeasurement.UseSimpleView = !testSettings.CommonSettings.AdvancedView;
            dpIoMeasurement.UseDualView = !testSettings.CommonSettings.SingleView;
            bool usePeakPressure = (testSettings.CommonSettings.DpPressureType == EarPressureType.Peak);
            dpIoMeasurement.UsePeakPressure = usePeakPressure;
            dpIoMeasurement.PeakPressure = usePeakPressure ? LogicManager.Instance().PeakPressure : 0;
            dpIoMeasurement.SaveRawDataToFile = SaveRawDataToFile;
            
            // When points were added by hand, the stop condition and both time limits are cleared
            // after being copied, overriding the configured values for this run.
            if (testSettings.CommonSettings.PointsAdded)
            {
                dpIoMeasurement.StopCondition = StopCondition.None;
                dpIoMeasurement.MaxTestPointTime = 0;
                dpIoMeasurement.MaxTestTime = 0;
            }
            foreach (Level lev in testSettings.CommonSettings.Levels)
            {
                // In that mode only the manually added levels become measure points. For example,
                // with three levels of which one is manually added, a single point is created.
                if (testSettings.CommonSettings.PointsAdded && !lev.ManuallyAdded)
                {
                    continue;
                }

                DPIoPoint dppoint = new DPIoPoint
                {
                    L1 = lev.Value,
                    SignalNoiseRelation = testSettings.CommonSettings.Frequency.SignalNoiseRelation,
                    ResidualNoise = testSettings.CommonSettings.Frequency.ResidualNoise,
                    LevelGuid = lev.Guid,
                    Temporary = false,
                };
                dpIoMeasurement.AddMeasurePoint(dppoint);
                // The manual mark is cleared once the point is added, so a later init does not
                // treat the level as newly added.
                lev.ManuallyAdded = false;
            }

            // Resetting the flag means the next InitTest builds points for every level and uses
            // the configured limits again.
            testSettings.CommonSettings.PointsAdded = false;
        }

        /// <summary>
        /// Stop goes through the measurement field directly, so it works without the typed
        /// reference. It does nothing unless that measurement is running.
        /// </summary>
        public override void Stop()
        {
            if (null != measurement && measurement.Running)
            {
                measurement.Stop();
            }
        }

        #endregion
    }
}
