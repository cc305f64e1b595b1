/*
 * Runs a probe microphone calibration on the hardware. Start registers a receiver for gain events,
 * reads the probe transducer from the calibration setup, then either forces a reference
 * calibration or reads back the current level and gain. Every exchange goes through SendCommand,
 * which packs the fixed level, the offset, the flags and the signal into one command and returns
 * the reply. CalculateGain requests a gain, raises the result event and then the range event
 * against the norms for the current signal. Stop unregisters the receiver and, while running and
 * connected, sends all flags off.
 */
namespace ZALNERO.Titan.Common.TitanHardware.TEOAE.Calibration
{
	using System;
	using System.IO;
	using ZenveNo.StandardCommunication;
	using ZenveNo.GeneralHardware;
	using ZenveNo.GeneralHardware.Common;
	using ZenveNo.GeneralHardware.TEOAE.Calibration;
	using ZALNERO.Titan.Common.TitanHardware.Calibration;

	internal class TeoaeCalibration : MeasurementBase, ITeoaeCalibration
	{
		private const ushort TeoaeReferenceGainCommand = 5320;
		private const ushort TeoaeProbeMichrophoneCommand = 1839;

		/// <summary>
		/// Supplies the minimum and maximum probe microphone gain for each signal type.
		/// </summary>
		private readonly ICalibrationNorms calibrationNorms = CalibrationNorms.Instance;
		private SignalType signal = new SignalType();
		private readonly CalibrationSetup calibrationSetup;
		private TransducerType transducerType = new TransducerType();

        /// <summary>
        /// Offset above CalibrationLevel. SendCommand sends calibrationValue + 95 as the target
        /// level.
        /// </summary>
        private double calibrationValue;
		private double gain;

        private MichrophoneResultDelegate m_OnProbeMichrophoneResult;
        private MichrophoneRangeDelegate m_OnProbeMichrophoneResultRange;

		public TeoaeCalibration(GenericHardware hardware) : base(hardware)
		{
			this.calibrationSetup = hardware.CalibrationSetup;
		}

		public SignalType Signal
		{
			get { return signal; }
			set { signal = value; }
		}

		public double CalibrationValue
		{
			get { return calibrationValue; }
			set
			{
				calibrationValue = value;
				// When not running, the value is only stored, and both start paths overwrite it.
				if (running) { SendCalibration(); }
			}
		}

		public double CalibrationLevel
		{
			get { return 95; }
		}

		public void CalculateGain()
		{
			// Only the gain flag is set. After the two words skipped by SendCommand, the reply
			// holds an unused word and then the gain in tenths, so 123 gives 12.3.
			var commandParams = SendCommand(false, true, true);
			commandParams.ReadInt16(); // not used
			gain = commandParams.ReadInt16() / 10.0;

			if (m_OnProbeMichrophoneResult != null)
				m_OnProbeMichrophoneResult(gain);

			// A range event fires only when a handler is attached. A gain inside both bounds
			// raises only the result event.
			double minGain = calibrationNorms.GetProbeMicrophoneGainNormMin(signal);
			if (gain < minGain)
				if (m_OnProbeMichrophoneResultRange != null)
					m_OnProbeMichrophoneResultRange(ErrorRange.Low,
								minGain);

			double maxGain = calibrationNorms.GetProbeMicrophoneGainNormMax(signal);
			if (gain > maxGain)
				if (m_OnProbeMichrophoneResultRange != null)
					m_OnProbeMichrophoneResultRange(ErrorRange.High,
								maxGain);
		}

		public double Gain
		{
			get { return gain; }
		}

		public double MinGain
		{
			get
			{
				// For a reference measurement the bounds are fixed at 0 and 1 instead of coming
				// from the norms.
				if (signal == SignalType.ReferenceMeasurement) return 0;
				return calibrationNorms.GetProbeMicrophoneGainNormMin(signal);
			}
		}

		public double MaxGain
		{
			get
			{
				if (signal == SignalType.ReferenceMeasurement) return 1;
				return calibrationNorms.GetProbeMicrophoneGainNormMax(signal);
			}
		}

		#region Events

		public event MichrophoneResultDelegate ProbeMichrophoneResult
		{
			add { m_OnProbeMichrophoneResult += value; }
			remove { m_OnProbeMichrophoneResult -= value; }
		}


		public event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange
		{
			add { m_OnProbeMichrophoneResultRange += value; }
			remove { m_OnProbeMichrophoneResultRange -= value; }
		}

		#endregion Events

		public override bool GetFeatureSupported(string name)
		{
			return false;
		}

		public override Type GetInterfaceType
		{
			get { return typeof(ITeoaeCalibration); }
		}

		public override int MeasurementId
		{
			get { return 1074266113; }
		}

		protected override void Start(IStandardCommunication comm, bool commandLogMode)
		{
			// register for measurement data
			comm.SetEventReceiver(TeoaeReferenceGainCommand, MicrophoneGainMeasured);
			// This must run before either start path, because SendCommand maps this field to the
			// hardware type.
			transducerType = calibrationSetup[OutputTransducer.Probe];

			if (signal == SignalType.ReferenceMeasurement)
				StartReference();
			else
				StartCalibration();
		}

		protected override void Stop(IStandardCommunication comm)
		{
			comm.RemoveEventReceiver(TeoaeReferenceGainCommand);
			if (running && comm.Connected)
			{
				// turn off speaker
				SendCommand(false, false, false);
			}
		}

		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		private void StartReference()
		{
			SendCommand(false, false, true);
			// Reference mode uses a fixed offset of 30, so the target level sent is 125.
			calibrationValue = 30.0;
			SendCalibration();
		}

		private void StartCalibration()
		{
			// turn on generator, get existing and calibration values
			var commandParams = SendCommand(false, false, true);
			// Levels come back in tenths. A reply of 1250 gives a level of 125.0 and an offset of
			// 30.
			var level = commandParams.ReadInt16() / 10.0;
			// when signal is too low for valid determination of the sound level parameters.Gain and parameters.Calibration are out of range
			gain = commandParams.ReadInt16() / 10.0;
			calibrationValue = level - CalibrationLevel;

			// A gain outside ±500 or a non-positive offset is treated as invalid. For example, a
			// level of 90 gives an offset of -5, so the defaults are written back with setValue.
			if (gain <= -500 || gain > 500 || calibrationValue <= 0)
			{
				// set defaults
				gain = 0;
				calibrationValue = 30;
				SendCalibration();
			}
		}

		private void SendCalibration()
		{
			// turn on generator, set calibration data
			SendCommand(true, false, true);
		}

		private Parameters SendCommand(bool setValue, bool calculateGain, bool turnOn)
		{
			// This local shadows the field of the same name.
			var transducerType = ToHardwareType(this.transducerType);
			// when we send sound measurement command without transducertype and any of the flags set- the command fails
			if (((short)transducerType == (short)0 || transducerType == HwTransducerType.Unknown)
				&& (setValue || calculateGain))
				throw new NotSupportedException();

			double level = calibrationValue + CalibrationLevel;
			var parameters = new Parameters();
			// Each value is sent as a short in tenths, so 95 becomes 950.
			parameters.Write<short>(CalibrationLevel * 10.0); // dbf
			parameters.Write<short>((short)(setValue ? 1 : 0)); // change calibration states + values
			parameters.Write<short>(level * 10.0); // dbf
			parameters.Write<short>((short)(calculateGain ? 1 : 0)); // check level
			parameters.Write<SignalType>(signal);
			parameters.Write<short>((short)(turnOn ? 1 : 0));
			// The same parameters object is passed by ref and then read as the reply.
			hardware.Communication.SendCommand(TeoaeProbeMichrophoneCommand, ref parameters);

			// Skipping these two words leaves callers positioned at the level and gain fields.
			parameters.ReadInt16(); // not used
			parameters.ReadInt16(); // not used

			return parameters;
		}

		private static HwTransducerType ToHardwareType(TransducerType transducerType)
		{
			// Any transducer type other than these three throws ArgumentException.
			switch (transducerType)
			{
				case TransducerType.None:
					return HwTransducerType.Undefined;
				case TransducerType.Probe:
					return HwTransducerType.IowProbe;
				case TransducerType.IowaProbe:
					return HwTransducerType.IowaProbe;
				default:
					throw new ArgumentException();
			}
		}

		private void MicrophoneGainMeasured(ushort command, Parameters parameters, Stream stream, int length)
		{
			// Gains pushed by the hardware are scaled from tenths and reported with no range
			// check.
			double microphoneGain = parameters.ReadInt16 ();

			if (m_OnProbeMichrophoneResult != null)
				m_OnProbeMichrophoneResult(microphoneGain / 10.0);
		}
	}
}
