/*
 * Wires a DP-gram hardware measurement to the generic test base and turns its callbacks into test
 * events, session data and status changes. InitTest creates the measurement through Hardware,
 * subscribes the private handlers, then copies the common settings and frequency list onto it.
 * UpdateSettings later pushes a narrower set of settings and rebuilds every frequency point. Each
 * DataReady callback becomes one DPTestLine wrapped in a fresh DPTestData, which is added to the
 * session before DataReady subscribers see it. The control methods forward to the hardware only
 * when a measurement exists, and most of them only while it is running.
 */
using System;
using System.Collections.Generic;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.DPTestLogic
{
    public class DpGramTest : Test
    {
        #region Fields

        /// <summary>
        /// Typed view of the base class's measurement field, set only in InitTest once the created
        /// measurement proves to be an IDpGramMeasurement; stays null until then, and the null
        /// checks below rely on that.
        /// </summary>
        private IDpGramMeasurement dpGramMeasurement;

        #endregion

        #region Lifetime

		public DpGramTest()
		{
            TestType = TestType.DPGram;
		}
		#endregion

		#region Backend Events

		private void OnMeasurementDone ( int errorCode )
		{
			// The hardware error code is handed on as the final test status; OnTestDone casts it
			// to TestStatus and records it in the session.
			OnTestDone ( this, errorCode );
		}

		private void OnMeasurementBegin ( int errorCode )
		{
			// Started is raised first, which also records the session start time, then the status
			// is reset to None so that a status left over from an earlier run does not carry into
			// this one.
			OnTestStarted ( this, new EventArgs () );
			TestStatus = TestStatus.None;
		}

		private void OnCalibrationDone ( bool succeeded )
		{
			// A failed level adjustment reports Undefined rather than a failure status, so
			// listeners only learn that calibration is no longer OK.
			if ( succeeded )
				OnProbeStatusChanged ( this, ProbeStatus.CalibrationOK );
			else
				OnProbeStatusChanged ( this, ProbeStatus.Undefined );
		}

		private void OnCalibrationBegin ()
		{
			OnProbeStatusChanged ( this, ProbeStatus.CalibrationStarted );
		}

		private void OnUpdateTime(int timeleft)
		{
			// This private one-argument overload forwards to the base class's two-argument
			// overload; the argument count picks the base method, so if the signatures become
			// equal this call would recurse.
			OnUpdateTime(this, timeleft);
		}

		private void OnNoiseChanged(int level, int currentL1, int currentL2)
		{
			OnNoiseChanged(this, level, currentL1, currentL2);
		}

		private void OnLevelExceeded()
		{
			OnLevelExceeded(this);
		}

		private void OnMeasurementDataReady ( double[] x, double[] y,
            double noiseLevel, 
            double dpFrequency, 
            double dpLevel, 
            double level1, 
            double level2, 
            double f1, 
            double f2, 
            bool dpFound, 
            bool resNoise,
            bool stableSignal,
            bool timeElapsed, 
            int snRelation,
            string frequencyGuid,
            int rejectCount,
            int acceptCount,
            bool calibrating,
            double presentNoise,
            bool rejected,
            double simpleViewProgressIndicator,
            DPCriteria failedCriteria,
            int pressure,
            double reliability )
        {
			// An empty x array produces no line, no session entry and no DataReady event.
			if ( x.Length == 0 )
				return;

			// SnLevel is the DP level minus the noise, e.g. 10 dB over 4 dB gives 6; Measured
			// counts accepted plus rejected blocks, e.g. 30 + 2 = 32; RecordTime divides the
			// accepted count by the default bin width.
			DPTestLine dpTestLine = new DPTestLine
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
                SnRelation = snRelation,
                FrequencyGuid = frequencyGuid,
                Rejected = rejectCount,
                Measured = acceptCount + rejectCount,
                SnLevel = dpLevel - noiseLevel,
                PresentNoise = presentNoise,
                StableSignal = stableSignal,
                TimeElapsed = timeElapsed,
                SimpleViewProgressIndicator = simpleViewProgressIndicator,
                FailedCriteria = failedCriteria,
                Reliability = reliability,
                RecordTime = acceptCount / DpSettingsDefaultValues.BinWidth, 
            };
			
			// y is indexed with x's positions, so the hardware must deliver y at least as long as
			// x.
			for ( int i = 0 ; i < x.Length ; i++ )
				dpTestLine.MeasurementData.Add ( new XYPoint ( x [i], y [i] ) );

            // Each callback builds a new DPTestData holding a single line, carrying the current
            // status and ear side along with it.
            var testData = new DPTestData
            {
                Settings = testSettings,
                Calibrating = calibrating,
                Rejected = rejected,
                TestStatus = TestStatus,
                TestType = TestType.DPGram,
                EarSide = EarSide,
                Pressure = pressure
            };
            
            testData.Add(dpTestLine);
            // The data is added to the session before DataReady subscribers run, so handlers can
            // already find it there.
            DpSessionManager.Instance().AddTestDataToSession ( testData );
            OnDataReady ( testData );
        }

        

		#endregion

        #region Interface     

        public override void PrepareSyncDataChangeSide ( EarSide eSide )
		{
			// Only the ear side changes here; later lines, start times and results use it.
			EarSide = eSide;
		}

        public override void UpdateSettings()
        {
            // Unlike InitTest, this throws when no measurement exists yet, so InitTest must have
            // succeeded before settings can be updated.
            var measurementDp = dpGramMeasurement;

            if (measurementDp == null)
                throw new Exception("Update settings failed");

            measurementDp.AutoStart = testSettings.CommonSettings.AutoRun;
            measurementDp.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
            measurementDp.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
            measurementDp.L1 = testSettings.CommonSettings.Level.Value;
            measurementDp.L1L2Relation = testSettings.CommonSettings.LevelRelation;
            measurementDp.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
            measurementDp.StopCondition = testSettings.CommonSettings.StopCondition;
            measurementDp.RunInLoops = testSettings.CommonSettings.RunInLoops;
            measurementDp.RunDescending = testSettings.CommonSettings.RunDescending;
            measurementDp.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
            measurementDp.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
            measurementDp.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
            measurementDp.Reliability = testSettings.CommonSettings.Reliability;
            measurementDp.Tolerance = testSettings.CommonSettings.Tolerance;
            measurementDp.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;

            // Peak pressure is used only when the settings ask for it and test data has been
            // supplied through SetTestData; otherwise the pressure sent is 0.
            bool usePeakPressure = (testSettings.CommonSettings.DpPressureType == EarPressureType.Peak && TestData != null);
            measurementDp.UsePeakPressure = usePeakPressure;
            measurementDp.PeakPressure = usePeakPressure ? LogicManager.Instance().PeakPressure : 0;
            
            // Frequency points
            measurementDp.DeleteMeasurePoints();

            // Every configured frequency is added again after the old points are deleted; the
            // PointsAdded and ManuallyAdded flags that InitTest honours play no part here.
            foreach (var frequency in testSettings.CommonSettings.Frequencies)
            {
                var point = new DPGramPoint
                {
                    F2 = frequency.Value,
                    Mandatory = frequency.Mandatory,
                    SignalNoiseRelation = frequency.SignalNoiseRelation,
                    ResidualNoise = frequency.ResidualNoise,
                    FrequencyGuid = frequency.Guid,
                    Stability = (int) frequency.Stability,
                    Temporary = false,
                    MinimumLevel = frequency.MinimumLevel
                };

                measurementDp.AddMeasurePoint(point);
            }
        }

        /// <summary>
        /// Whatever InitTest leaves in the measurement field is returned: null if creation failed,
        /// or the earlier value if Hardware is null.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            InitTest();

            List<IMeasurement> result = new List<IMeasurement>() { measurement };
            return result;
        }

        public override void InitTest()
        {
            if (Hardware == null)
                return;

            // Each call creates a new measurement and subscribes the handlers to it, so calling
            // this again replaces the object the control methods act on.
            measurement = Hardware.CreateMeasurement<IDpGramMeasurement>();
            if (measurement == null)
                return;

            if (measurement is IDpGramMeasurement)
                dpGramMeasurement = measurement as IDpGramMeasurement;
            else
                return;

            dpGramMeasurement.SimulationPass = TestManager.Instance().PassOnSimulate;
            dpGramMeasurement.DataReady += OnMeasurementDataReady;
            dpGramMeasurement.UpdateTime += OnUpdateTime;
            dpGramMeasurement.LevelExceeded += OnLevelExceeded;
            dpGramMeasurement.EndLevelAdjustment += OnCalibrationDone;
            dpGramMeasurement.BeginLevelAdjustment += OnCalibrationBegin;
            dpGramMeasurement.BeginMeasurement += OnMeasurementBegin;
            dpGramMeasurement.EndMeasurement += OnMeasurementDone;
            dpGramMeasurement.NoiseLevelChanged += OnNoiseChanged;

            // The events are already wired at this point, so a measurement without common settings
            // still reports callbacks, just with no configuration applied.
            if (testSettings.CommonSettings == null)
                return;

            dpGramMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
            dpGramMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
            dpGramMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
            dpGramMeasurement.L1 = testSettings.CommonSettings.Level.Value;
            dpGramMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
            dpGramMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
            dpGramMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
            dpGramMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
            dpGramMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
            dpGramMeasurement.MinNumberOfPassedTestPoints = testSettings.CommonSettings.MinPasses;
            dpGramMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
            dpGramMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
            dpGramMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
            dpGramMeasurement.Reliability = testSettings.CommonSettings.Reliability;
            dpGramMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
            dpGramMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
            dpGramMeasurement.UseSimpleView = !testSettings.CommonSettings.AdvancedView;
            dpGramMeasurement.UseDualView = !testSettings.CommonSettings.SingleView;

            bool usePeakPressure = (testSettings.CommonSettings.DpPressureType == EarPressureType.Peak && TestData != null);
            dpGramMeasurement.UsePeakPressure = usePeakPressure;
            dpGramMeasurement.PeakPressure = usePeakPressure ? LogicManager.Instance().PeakPressure : 0;

            dpGramMeasurement.SaveRawDataToFile = SaveRawDataToFile;

            // When points were added to a test that is in progress, every stop limit is cleared so
            // that the added points can run without a time limit.
            if (testSettings.CommonSettings.PointsAdded)
            {
                dpGramMeasurement.StopCondition = StopCondition.None;
                dpGramMeasurement.MaxTestPointTime = 0;
                dpGramMeasurement.MaxTestTime = 0;
            }
            
            // Frequency points

            foreach (var frequency in testSettings.CommonSettings.Frequencies)
            {
                // For example, with frequencies A (manually added) and B and PointsAdded set, only
                // A becomes a point; with PointsAdded clear, both do.
                if (!testSettings.CommonSettings.PointsAdded || frequency.ManuallyAdded)
                {
                    var point = new DPGramPoint
                    {
                        F2 = frequency.Value,
                        Mandatory = frequency.Mandatory,
                        SignalNoiseRelation = frequency.SignalNoiseRelation,
                        ResidualNoise = frequency.ResidualNoise,
                        FrequencyGuid = frequency.Guid,
                        Temporary = false,
                        Stability = (int) frequency.Stability,
                        MinimumLevel = frequency.MinimumLevel
                    };

                    dpGramMeasurement.AddMeasurePoint(point);
                    // Clearing the flag, together with resetting PointsAdded below, means the next
                    // InitTest adds the full list again and not only the extra points.
                    frequency.ManuallyAdded = false;
                }
            }

            testSettings.CommonSettings.PointsAdded = false;
        }
        
        public override void Stop()
        {
            // Unlike the base Stop, this does not raise Stopped; it only forwards the stop to a
            // running measurement.
            if (measurement != null && measurement.Running)
                measurement.Stop();
        }

        public override void ResetLevelExceeded()
        {
            // Both fields are set together in InitTest, so checking the base measurement here
            // stands for the typed one.
            if (measurement != null && measurement.Running)
                dpGramMeasurement.ResetLevelExceeded();
        }

        public override void GotoNextMeasurepoint()
        {
            if (dpGramMeasurement == null)
                return;
                       
            if (measurement.Running)
                dpGramMeasurement.GotoNextMeasurepoint();
        }


        /// <summary>
        /// Unlike the base version, this forwards to the hardware and does not raise the Continued
        /// event; Pause below behaves the same way.
        /// </summary>
        public override void Continue()
        {
            if (measurement == null || !measurement.Running)
                return;

            dpGramMeasurement.ContinueMeasurement();
            
        }

        public override void Pause()
        {
            if (measurement == null || !measurement.Running)
                return;

            dpGramMeasurement.PauseMeasurement();
            
        }

        public override void SetRejectionLevel(int level)
        {
            if (dpGramMeasurement == null)
                return;

            // Only the hardware is changed, not the stored settings, so a later UpdateSettings or
            // InitTest puts back the level from the settings.
            dpGramMeasurement.RejectionLevel = level;
        }

        public override void SetRejectionLevelOff ( bool inRejectionLevelOff )
        {
            // The value is stored in the settings first, so it persists even when no measurement
            // exists yet and is applied by the next InitTest or UpdateSettings.
            testSettings.CommonSettings.RejectionLevelOff = inRejectionLevelOff;

            if ( dpGramMeasurement == null )
                return;

            dpGramMeasurement.RejectionLevelOff = inRejectionLevelOff;
        }

        public override void DisengageTimer()
        {
            // The base implementation is empty; the call keeps any override chain intact before
            // the hardware timer is disengaged.
            base.DisengageTimer();

            if (dpGramMeasurement == null)
                return;

            dpGramMeasurement.DisengageTimer();
        }

        /// <summary>
        /// Does nothing if InitTest never created the measurement; data is cleared only after a run.
        /// </summary>
        public override void ClearData ()
        {
            if ( dpGramMeasurement != null && dpGramMeasurement.HasRun )
                dpGramMeasurement.ClearMeasurement ();
        }

        #endregion
    }
}
