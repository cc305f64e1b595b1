/*
 * Runs an output-level calibration on the device through the SetDpPuretoneLevelCalibration
 * command, with every level sent as a short in tenths. Start registers for microphone-gain events,
 * reads the limits from the standard, switches calibration on and derives CalibrationValue from
 * the device's reading. Stop switches calibration off again. While it runs, setting
 * CalibrationValue sends a new level, and CalculateGain asks the device for the microphone gain
 * and checks it against the norms. Output must be set first, because it fixes the transducer type
 * that Start and the parameter blocks use.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.GeneralHardware.OAE.Calibration;
using ZenveNo.StandardCommunication;
using ZenveNo.StandardCommunication.Tools;
using ZALNERO.Titan.Common.TitanHardware.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Oae.Calibration
{
	/// <summary>
	/// Calibration of Output levels.
	/// </summary>
	internal class TransducerCalibration : MeasurementBase, ITransducerCalibration, IMeasurement
	{
		const double ReferenceLevel = 105;
		/// <summary>
		/// The table is sorted, so Array.BinarySearch in GetParameters turns a frequency into its
		/// index, e.g. 1000 gives 4; a frequency not listed gives a negative index.
		/// </summary>
		static readonly int[] StandardFrequencies =
            new[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

		#region Parameters

		OutputTransducer output;
		TransducerType transducerType;
		SignalType signal;
		int frequency = 125;
		double calibrationLevel;
		double calibrationValue;
		double max;
		double calibrationMax;
		double gain;

		private readonly IDpoaeSetup setup;
		private readonly IDpoaeStandard standard;
		private readonly ICalibrationNorms calibrationNorms;

		public OutputTransducer Output
		{
			set
			{
				output = value;
				this.transducerType = setup[output];
			}
			get
			{
				return output;
			}
		}

		public SignalType Signal
		{
			set
			{
				signal = value;
			}
			get
			{
				return signal;
			}
		}

		public int Frequency
		{
			set
			{
				frequency = value;
			}
			get
			{
				return frequency;
			}
		}

		public double CalibrationLevel
		{
			set
			{
				calibrationLevel = value;
			}
			get
			{
				return calibrationLevel;
			}
		}

		public void UpdateConfiguration()
		{
		}

		/// <summary>
		/// The actual calibration.
		/// </summary>
		public double CalibrationValue
		{
			set
			{
				calibrationValue = value;
				// Each assignment goes straight to the device, using max and calibrationMax from
				// the last Start.
				SendCalibration();
			}

			get
			{
				return calibrationValue;
			}
		}

		public double MinCalibrationValue
		{
			get
			{
				return 0;
			}
		}

		public double MaxCalibrationValue
		{
			get
			{
				return 30;
			}
		}

		public event MichrophoneResultDelegate ProbeMichrophoneResult;
		public event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;
		public event MichrophoneRangeDelegate CalibrationValueRangeChanged;

		public void CalculateGain()
		{
			Parameters pars = GetParameters(true);
			pars.Write((short)CalResCommand.GetGain);
			// The level is sent in tenths: a CalibrationValue of 10 writes (105 - 10) * 10 = 950.
			// Convert.ToInt16 rounds and throws on overflow, unlike the plain casts elsewhere.
			pars.Write(Convert.ToInt16((TransducerCalibration.ReferenceLevel - calibrationValue) * 10));
			pars.Write((short)CalResFlags.EarSimulator);
			pars.Write((short)(max * 10));
			pars.Write((short)1);
			this.hardware.Communication.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref pars);
			
			// The reply reuses the parameter block: the first four shorts are skipped and the
			// fifth is the gain in tenths.
			pars.ReadInt16();
			pars.ReadInt16();
			pars.ReadInt16();
			pars.ReadInt16();
			gain = pars.ReadInt16() / 10.0;

			if (ProbeMichrophoneResult != null)
			{
				ProbeMichrophoneResult(gain);
			}

			double min = calibrationNorms.GetProbeMicrophoneGainNormMin(frequency);
			// Both limits come from the norms for the current frequency and are checked
			// separately.
			if (gain < min && ProbeMichrophoneGainOutOfRange != null)
			{
				ProbeMichrophoneGainOutOfRange(ErrorRange.Low, min);
			}

			double maxGain = calibrationNorms.GetProbeMicrophoneGainNormMax(frequency);
			if (gain > maxGain && ProbeMichrophoneGainOutOfRange != null)
			{
				ProbeMichrophoneGainOutOfRange(ErrorRange.High, maxGain);
			}
			
		}

		public double Gain
		{
			get { return gain; }
		}

		#endregion

		public TransducerCalibration(IHardware hardware) : base(hardware)
		{
			setup = hardware.GetInterface<IDpoaeSetup>();
			standard = hardware.GetInterface<IDpoaeStandard>();
			calibrationNorms = hardware.GetInterface<ICalibrationNorms>();
		}

		public override bool GetFeatureSupported(string name)
		{
			switch (name)
			{
				case "Signal":
				case "Frequency":
				case "CalibrationLevel":
				case "CalibrationValue":
				case "MinCalibrationValue":
				case "MaxCalibrationValue":
					return true;
				default:
					return false;
			}
		}

		public override Type GetInterfaceType
		{
			get
			{
				return typeof(ITransducerCalibration);
			}
		}

		public override int MeasurementId
		{
			get
			{
				return 0x40030001;
			}
		}

		protected override void Start(IStandardCommunication comm, bool commandLogMode)
		{
			// Make sure we receive these events.
			comm.SetEventReceiver((ushort)Events.MicrophoneGainDpoae, new NewEventDelegate(MicrophoneGainMeasured));

			var calibrationInfo = standard.GetCalibrationInfo(transducerType, output, signal, frequency);

			max = calibrationInfo.MaxLevelSPL;
			calibrationMax = calibrationInfo.CalibrationMax;

			// NaN or double.MinValue means the caller chose no level, so the standard's default
			// for this transducer, output, signal and frequency is used.
			if (double.IsNaN(calibrationLevel) || calibrationLevel == double.MinValue)
			{
				calibrationLevel = standard.GetDefaultCalibrationLevel(transducerType, output, signal, frequency);
			}

			Parameters pars = GetParametersOnOff(1);
			comm.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref pars);
			
			pars.ReadInt16();
			pars.ReadInt16();
			// In the reply, two shorts are skipped, then come the current result, the maximum
			// level and the gain, all in tenths; the device's maximum replaces the standard's.
			double calResult = pars.ReadInt16() / 10.0;
			max = pars.ReadInt16() / 10.0;
			gain = pars.ReadInt16() / 10.0;

			if (ProbeMichrophoneResult != null)
			{
				ProbeMichrophoneResult(gain);
			}

			// A reading inside 50 to 150 is kept relative to calibrationMax, e.g. 110.0 with
			// calibrationMax 90 gives 20. Any other reading resets the value to the upper bound of
			// 30 and sends that to the device.
			if (calResult > 50 && calResult <= 150)
			{
				calibrationValue = calResult - calibrationMax;
			}
			else
			{
				calResult = calibrationMax;
				calibrationValue = 30.0;
				SendCalibration();
			}
		}

		protected override void Stop(IStandardCommunication comm)
		{
			comm.RemoveEventReceiver((ushort)Events.MicrophoneGainDpoae);

			// The receiver is removed first in every case; the off command is sent only while
			// running and connected.
			if (running && comm.Connected)
			{
				Parameters pars = GetParametersOnOff(0);
				comm.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref pars);
			}
		}

		#region Handle communication

		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		Parameters GetParameters(bool throwException)
		{
			HwTransducerType actualTransducer = DpoaeSetup.ToHardwareType(transducerType);
			if (actualTransducer == 0 || actualTransducer == HwTransducerType.Unknown)
			{
				// An unmapped transducer aborts only when throwException is true; the on/off and
				// set-gain paths still build their block.
				if (throwException)
				{
					throw new NotSupportedException();
				}
			}

			Parameters pars = new Parameters();
			pars.Write((short)DpoaeSetup.ToHardwareOutput(output));
			pars.Write((short)Array.BinarySearch<int>(StandardFrequencies, frequency));
			pars.Write((short)(calibrationLevel * 10.0));

			return pars;
		}

		Parameters GetParametersOnOff(short onOffFlag)
		{
			var par = GetParameters(false);
			par.Write((short)0);
			par.Write((short)0);
			par.Write((short)0);
			// This keeps the same eight-short layout as the gain commands, with the command, level
			// and flags slots zeroed and the on/off flag last.
			par.Write((short)(max * 10.0));
			par.Write(onOffFlag);

			return par;
		}

		void SendCalibration()
		{
			// This reverses the derivation in Start: 20 with calibrationMax 90 gives 110, sent as
			// 1100.
			double spl = calibrationValue + calibrationMax;

			Parameters pars = GetParameters(false);
			pars.Write((short)CalResCommand.SetGain);
			pars.Write((short)(spl * 10.0));
			pars.Write((short)0);
			pars.Write((short)(max * 10.0));
			pars.Write((short)1);

			hardware.Communication.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref pars);
		}

		#endregion

		#region Inbound events

		void MicrophoneGainMeasured(ushort command, Parameters parameters, Stream stream, int length)
		{
			// The event's first short is the microphone result in tenths, passed on through the
			// same event as the gain.
			double calResult = parameters.ReadInt16() / 10.0;
			if (ProbeMichrophoneResult != null)
			{
				ProbeMichrophoneResult(calResult);
			}
		}

		#endregion
	}
}
