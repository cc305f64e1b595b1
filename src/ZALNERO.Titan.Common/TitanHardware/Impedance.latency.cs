/*
 * Configures and runs a reflex latency test on the hardware and turns its event packets into .NET
 * events. Start registers one handler per device event, picks the level range and reflex type from
 * the manual or automatic settings, and then sends the start-latency command. Handlers read their
 * parameters in a fixed order. stimulusOffTimestamp is shared between the start, data and sub-done
 * handlers to tag each sample with the stimulus level or zero. Stop calls the base stop and then
 * removes the same five receivers.
 */
using System;
using System.IO;

using ZenveNo.CommonTools;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;


namespace ZALNERO.Titan.Common.TitanHardware {
	/// <summary>
	/// Constructor defaults give a 500 ms stimulus, a 5-step level increment, a probe level of 85
	/// and no drift compensation.
	/// </summary>
	internal class LatencyMeasurement : ReflexMeasurementBase, ILatencyMeasurement {
		bool automaticLevelSearch = false;
		double level = 90;
		double startSearchLevel = 80;
		double maxSearchLevel = 100;
		/// <summary>
		/// Zero means no sample in the current sub-reflex has been seen yet; the data handler fills
		/// it in from the first sample.
		/// </summary>
		int stimulusOffTimestamp = 0;
		bool autoRun = true;

		public LatencyMeasurement(TitanHardware hardware)
			: base(hardware) {
			levelIncrement = 5;
			onTime = 500;
			offTime = 10;
			driftCompensation = PressureDriftCompensation.None;
			sensitivity = AutoReflexSensitivity.Maximum;
			autoStop = true;
			probeLevel = 85;
		}

		public override int MeasurementId {
			get { return 131076; }
		}

		public override Type GetInterfaceType {
			get { return typeof(ILatencyMeasurement); }
		}

		public override bool GetFeatureSupported(string name) {
			return true;
		}

		protected override void Start(IStandardCommunication comm, bool commandLogMode) {
			TitanHardware.SetEventReceiver(comm, Events.ReflexStart, new NewEventDelegate(Event_ReflexStart));
			TitanHardware.SetEventReceiver(comm, Events.ReflexData, new NewEventDelegate(Event_ReflexData));
			TitanHardware.SetEventReceiver(comm, Events.SubReflexDone, new NewEventDelegate(Event_SubReflexDone));
			TitanHardware.SetEventReceiver(comm, Events.ReflexLatency, new NewEventDelegate(Event_ReflexLatencyDone));
			TitanHardware.SetEventReceiver(comm, Events.ReflexPressureData, new NewEventDelegate(Event_ReflexPresssureData));

			// In manual mode maxLevel is 0 and only the fixed level is used; with defaults,
			// automatic search runs from 80 up to 100.
			if (automaticLevelSearch) {
				startLevel = startSearchLevel;
				maxLevel = maxSearchLevel;
			} else {
				startLevel = level;
				maxLevel = 0;
			}

			if (automaticLevelSearch) {
				if (commandLogMode)
					reflexType = ReflexType.AutomaticLatencyCommandLog;
				else
					reflexType = ReflexType.AutomaticLatency;
			} else {
				reflexType = ReflexType.Manual;
			}

			// Receivers are registered before the start command so that no early event from the
			// device is missed.
			Start(comm, Command.StartReflexLatencyTest, commandLogMode, autoRun);
		}

		protected override void Stop(IStandardCommunication comm) {
			// The base stop runs first; the receivers are then removed so late packets find no
			// handler.
			base.Stop(comm);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexStart);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexData);
			TitanHardware.RemoveEventReceiver(comm, Events.SubReflexDone);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexLatency);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexPressureData);
		}

		public bool AutomaticLevelSearch {
			get { return automaticLevelSearch; }
			set { automaticLevelSearch = value; }
		}

		public double StartSearchLevel {
			get { return startSearchLevel; }
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				if (value > 120)
					throw new ArgumentOutOfRangeException();
				startSearchLevel = value;
			}
		}

		public double MaxSearchLevel {
			get { return maxSearchLevel; }
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				if (value > 120)
					throw new ArgumentOutOfRangeException();
				maxSearchLevel = value;
			}
		}

		public double SearchWarningLevel {
			get { return warningLevel; }
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				warningLevel = value;
			}
		}

		public double Level {
			get { return level; }
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				if (value > 120)
					throw new ArgumentOutOfRangeException();
				level = value;
			}
		}

		/// <summary>
		/// Duration sets onTime, which also decides where in each sub-reflex samples stop carrying
		/// the stimulus level.
		/// </summary>
		public int Duration {
			get { return onTime; }
			set {
				if (value < 250)
					throw new ArgumentOutOfRangeException();
				if (value > 30000)
					throw new ArgumentOutOfRangeException();
				onTime = value;
			}
		}

		IReflexDisplay ILatencyMeasurement.DisplayOptions {
			get { return base.DisplayOptions; }
		}

		public event NewLatencyMeasurementDelegate NewMeasurement;
		public event Action<double> ActualPressureMeasured;

		/// <summary>
		/// Only single measurements are offered; the setter always throws.
		/// </summary>
		public int MeasurementCount {
			get { return 1; }
			set { throw new NotSupportedException("MeasurementCount is not supported by Titan"); }
		}

		public int MeasurementPause {
			get { return 0; }
			set { throw new NotSupportedException("MeasurementPause is not supported by Titan"); }
		}

		public bool DriftCompensation {
			get { return driftCompensation != PressureDriftCompensation.None; }
			// True selects drift compensation, false turns compensation off.
			set { driftCompensation = value ? PressureDriftCompensation.Drift : PressureDriftCompensation.None; }
		}

		public event NewReflexMeasurementDelegate NewReflexMeasurement;
		public event ReflexPressureLevelDelegate ReflexPressureLevel;
		/// <summary>
		/// Empty delegates are assigned so these two events can be raised without a null check.
		/// </summary>
		public event Action<double, double, double, double> CompliancePhaseMeasured = delegate { };
		public event Action<double, double> BaseComplianceMeasured = delegate { };
		public event Action<double> NewMeasurementCompliance;

		#region Internal event handler and Send event methods

		/// <summary>
		/// Reports currentLevel from the last start event rather than the stimulusLevel argument.
		/// </summary>
		protected override void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel) {
			if (NewReflexMeasurement != null) NewReflexMeasurement(time, impedance, currentLevel, pressureLevel);
		}

		protected override void SendAuxLevel(double level, double deflectionValue) {
			if (NewMeasurement != null) NewMeasurement(level);
		}

		#endregion Internal event handler and Send event methods



		void Event_ReflexStart(ushort command, Parameters parameters, Stream data, int dataLength) {
			// Parameters are read in sequence, so the order level, status, then the value given to
			// SendReflexStart must be kept. The level comes in tenths, so 855 becomes 85.5.
			currentLevel = parameters.ReadUInt16() / 10.0;
			stimulusOffTimestamp = 0;

			// Decode the last measurement code.
			switch (parameters.ReadUInt16()) {
				case 0:
					break;
				case 1:
					MeasurementEnded(ErrorCode.NoStapedialMuscleResponse);
					break;
				case 2:
					MeasurementEnded(ErrorCode.ResponseExceedsMaximumImpedance);
					break;
				// Any unknown status ends the measurement as failed, yet SendReflexStart below
				// still runs.
				default:
					MeasurementEnded(ErrorCode.MeasurementFailed);
					break;
			}

			SendReflexStart(currentLevel, parameters.ReadInt16());
		}

		void Event_ReflexData(ushort command, Parameters parameters, Stream data, int dataLength) {
			if (NewReflexMeasurement != null) {
				// Each packet holds five samples of three 16-bit values; samples equal to NoData
				// are skipped.
				for (int i = 0; i < 5; i++) {
					int timestamp = parameters.ReadUInt16();
					short valueMeasured = parameters.ReadInt16();
					short valueSent = parameters.ReadInt16();

					if (valueMeasured != NoData) {
						// The measured value comes in thousandths, so 1500 gives 1.5.
						double value = valueMeasured / 1000.0;
						// Example: if the first sample is at 120 and onTime is 500, samples up to
						// 620 carry currentLevel and later ones carry 0.
						if (stimulusOffTimestamp == 0)
							stimulusOffTimestamp = timestamp + onTime;
						NewReflexMeasurement(timestamp, value, (timestamp <= stimulusOffTimestamp) ? currentLevel : 0, 0.0);
					}
				}
			}
		}

		void Event_SubReflexDone(ushort command, Parameters parameters, Stream data, int dataLength) {
			// Clearing the value lets the next sub-reflex take its own off time from its first
			// sample.
			stimulusOffTimestamp = 0;
		}

		void Event_ReflexLatencyDone(ushort command, Parameters parameters, Stream data, int dataLength) {
			// The raw value is passed on unscaled before the measurement is marked successful.
			double latency = parameters.ReadUInt16();

			if (NewMeasurement != null) NewMeasurement(latency);

			MeasurementEnded(ErrorCode.Success);
		}

		void Event_ReflexPresssureData(ushort command, Parameters parameters, Stream data, int dataLength) {
			double pressureLevel = parameters.ReadInt16();

			if (ReflexPressureLevel != null)
				ReflexPressureLevel(pressureLevel);
		}

		public bool AutoStart {
			get { return autoRun; }
			set { autoRun = value; }
		}
	}
}
