/*
 * Runs a reflex test on the Titan hardware and turns its device events into measurement events.
 * Start registers one handler for each of five event types and then sends the start-reflex
 * command. Stop unregisters them after the base stop has run. Event_ReflexStart sets the current
 * stimulus level. Event_ReflexData reports samples against that level until the on-time window
 * ends, and Event_SubReflexDone clears the window for the next sub-reflex. The level and the
 * window timestamp are shared between these handlers, so the device must send a start event before
 * its data events.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Common.TitanHardware
{
	class ReflexMeasurement : ReflexMeasurementBase, IReflexMeasurement
	{
		#region Member Variables

		/// <summary>
		/// Device timestamp at which the stimulus turns off. Zero means it is not yet known, and
		/// the next valid data sample sets it.
		/// </summary>
		private int stimulusOffTimestamp;
		private ReflexPulseType reflexPulseType;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Sets the defaults: both reflex and decay reflex are measured, and the test does not stop
		/// on its own.
		/// </summary>
		public ReflexMeasurement(TitanHardware hardware)
			: base(hardware)
		{
			reflexType = ReflexType.ReflexAndDecayReflex;
			autoStop = false;

		}

		#endregion Constructor

		#region IMeasurement members

		public override int MeasurementId
		{
			get { return 131074; }
		}

		public override Type GetInterfaceType
		{
			get { return typeof(IReflexMeasurement); }
		}

		/// <summary>
		/// Reports every feature name as supported.
		/// </summary>
		public override bool GetFeatureSupported(string name)
		{
			return true;
		}

		#endregion

		#region MeasurementBase override

		/// <summary>
		/// The handlers are registered before the start command is sent. Otherwise the first events
		/// the device sends could arrive with no receiver.
		/// </summary>
		protected override void Start(IStandardCommunication comm, bool commandLogMode)
		{
			TitanHardware.SetEventReceiver(comm, Events.ReflexStart, new NewEventDelegate(Event_ReflexStart));
			TitanHardware.SetEventReceiver(comm, Events.ReflexData, new NewEventDelegate(Event_ReflexData));
			TitanHardware.SetEventReceiver(comm, Events.SubReflexDone, new NewEventDelegate(Event_SubReflexDone));
			TitanHardware.SetEventReceiver(comm, Events.ReflexDone, new NewEventDelegate(Event_ReflexDone));
			TitanHardware.SetEventReceiver(comm, Events.ReflexPressureData, new NewEventDelegate(Event_ReflexPresssureData));
			Start(comm, Command.StartReflexTest, commandLogMode, AutoStart);
		}

		/// <summary>
		/// Unregisters the same five event types that Start registered.
		/// </summary>
		protected override void Stop(IStandardCommunication comm)
		{
			base.Stop(comm);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexStart);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexData);
			TitanHardware.RemoveEventReceiver(comm, Events.SubReflexDone);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexDone);
			TitanHardware.RemoveEventReceiver(comm, Events.ReflexPressureData);
		}
		#endregion

		#region IReflexMeasurement Members

		public ZenveNo.GeneralHardware.Impedance.ReflexType ReflexType
		{
			get { return reflexType; }
			set { reflexType = value; }
		}

		/// <summary>
		/// This setter and the three level setters below accept 0 to 120 inclusive. Any other value
		/// throws and leaves the field unchanged.
		/// </summary>
		public double TympLevel
		{
			get { return probeLevel; }
			set 
			{
				if (value < 0) throw new ArgumentOutOfRangeException();
				if (value > 120) throw new ArgumentOutOfRangeException();
				probeLevel = value;
			}
		}

		public double LevelIncrement
		{
			get { return levelIncrement; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException();
				if (value > 120) throw new ArgumentOutOfRangeException();
				levelIncrement = value;
			}
		}

		public double StartLevel
		{
			get { return startLevel; }
			set 
			{
				if (value < 0) throw new ArgumentOutOfRangeException();
				if (value > 120) throw new ArgumentOutOfRangeException();
				startLevel = value;
			}
		}

		public double MaxLevel
		{
			get { return maxLevel; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException();
				if (value > 120) throw new ArgumentOutOfRangeException();
				maxLevel = value;
			}
		}

		public bool AutoStart { get; set; }

		public bool AutoStop
		{
			get { return autoStop; }
			set { autoStop = value; }
		}

		public AutoReflexSensitivity Sensitivity
		{
			get { return sensitivity; }
			set { sensitivity = value; }
		}

		/// <summary>
		/// Reads the numeric value of the Sensitivity enum. Writing always throws.
		/// </summary>
		public int SensitivityValue
		{
			get { return (int)Sensitivity; }
			set { throw new NotSupportedException("SensitivityValue is not supported by Titan"); }
		}

		/// <summary>
		/// OnTime and OffTime accept 250 to 30000 inclusive. OnTime also sets how long data samples
		/// are reported with a non-zero stimulus level.
		/// </summary>
		public int OnTime
		{
			get { return onTime; }
			set { 
				if (value < 250) throw new ArgumentOutOfRangeException();
				if (value > 30000) throw new ArgumentOutOfRangeException();
				onTime = value;
			}
		}

		public int OffTime
		{
			get { return offTime; }
			set
			{ 
				if (value < 250) throw new ArgumentOutOfRangeException();
				if (value > 30000) throw new ArgumentOutOfRangeException();
				offTime = value;
			}
		}

		/// <summary>
		/// Always reads Step, and writing always throws.
		/// </summary>
		public ReflexPulseType ReflexPulseType
		{
			get { return ReflexPulseType.Step; }
			set { throw new NotSupportedException(); }
		}

		public bool DriftCompensation
		{
			// Any compensation mode other than None reads as true. Setting true always selects
			// Drift.
			get { return driftCompensation != PressureDriftCompensation.None; }
			set { driftCompensation = value ? PressureDriftCompensation.Drift : PressureDriftCompensation.None; }
		}

		public void Halt()
		{
			throw new NotSupportedException();
		}

		public event NewReflexMeasurementDelegate NewMeasurement;
		public event EndOfSubReflexDelegate EndOfSubReflex;
		public event ReflexPressureLevelDelegate ReflexPressureLevel;
		public event Action<int, double, double, double> CompliancePhaseMeasured;
		public event Action<double> ActualPressureMeasured;
		/// <summary>
		/// Starts with a no-op handler, so this event is never null when it is raised.
		/// </summary>
		public event Action<double, double> BaseComplianceMeasured = (param0, param1) => { return; };

		/// <summary>
		/// Reports currentLevel as the stimulus level, not the stimulusLevel argument.
		/// </summary>
		protected override void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
		{
			if (NewMeasurement != null)
				NewMeasurement(time, impedance, currentLevel, pressureLevel);
		}

		/// <summary>
		/// Raises EndOfSubReflex with true for any non-zero level, the deflection value and a fixed
		/// 0 as the third value.
		/// </summary>
		protected override void SendAuxLevel(double level, double deflectionValue)
		{
			if (EndOfSubReflex != null)
				EndOfSubReflex(level != 0, deflectionValue, 0);
		}

		/// <summary>
		/// The fields are read in a fixed order: level in tenths, status, then a signed value
		/// passed on. For example, a raw 655 gives a level of 65.5. Start is reported before a
		/// non-zero status ends the measurement as failed.
		/// </summary>
		private void Event_ReflexStart(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
		{
			currentLevel = parameters.ReadUInt16() / 10.0;
			stimulusOffTimestamp = 0;
			int status = parameters.ReadUInt16();
			SendReflexStart(currentLevel, parameters.ReadInt16());
			if (status != 0)
				MeasurementEnded(ErrorCode.MeasurementFailed);
		}

		/// <summary>
		/// Each event carries five samples of timestamp, admittance and pressure. All five are read
		/// even when some are skipped, so the reader stays aligned.
		/// </summary>
		private void Event_ReflexData(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
		{
			if (NewMeasurement != null)
			{
				int maxData = 5;
				for (int i = 0; i < maxData; i++)
				{
					int timestamp = parameters.ReadUInt16();
					short admittanceValue = parameters.ReadInt16();
					double pressure = parameters.ReadInt16();
					if (admittanceValue == NoData) // invalid data flag
						continue;
					// For example, a raw 1234 gives 1.234.
					double ballVolume = admittanceValue / 1000.0;
					// The first valid sample fixes the stimulus-off time. With a first timestamp
					// of 100 and onTime of 1000, samples from 1100 onward report a level of 0.
					if (stimulusOffTimestamp == 0)
						stimulusOffTimestamp = timestamp + onTime;
					NewMeasurement(
						timestamp, ballVolume,
						timestamp >= stimulusOffTimestamp ? 0 : currentLevel,
						pressure);
				}
			}
		}

		/// <summary>
		/// Clears the stimulus-off timestamp so that the next sub-reflex computes its own window.
		/// </summary>
		private void Event_SubReflexDone(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
		{
			stimulusOffTimestamp = 0;
			double status = parameters.ReadUInt16();
			parameters.ReadUInt16();	// Reserved
			// The raw compliance is divided by 1000, while the deflection is passed on unscaled.
			// Any non-zero status is reported as true.
			double compliance = parameters.ReadUInt16() / 1000.0;
			double deflection = parameters.ReadUInt16();
			if (EndOfSubReflex != null)
				EndOfSubReflex(status != 0, compliance, deflection);
		}

		private void Event_ReflexDone(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
		{
			MeasurementEnded(ErrorCode.NoError);
		}

		private void Event_ReflexPresssureData(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
		{
			double value = parameters.ReadInt16();
			if (ReflexPressureLevel != null)
				ReflexPressureLevel(value);
		}

		#endregion
	}
}
