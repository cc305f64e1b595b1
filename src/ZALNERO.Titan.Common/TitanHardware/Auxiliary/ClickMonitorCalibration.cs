/*
 * Runs a click monitor calibration over the hardware command channel. Start registers a receiver
 * for gain events and reads the probe's transducer type from the calibration setup. It then either
 * starts a reference run or reads back a stored value and gain, falling back to defaults when they
 * look invalid. Every exchange goes through SendCommand, which packs six shorts from the current
 * calibrationValue, signal and transducer type. Changing CalibrationValue while running resends
 * it, and CalculateGain raises result and out-of-range events against the norm limits. Stop
 * removes the receiver and turns the output off if still running and connected.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Auxiliary.Calibration;
using ZenveNo.GeneralHardware.Common;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
	internal class ClickMonitorCalibration : MeasurementBase, IClickMonitorCalibration
	{
		/// <summary>
		/// Chooses reference or calibration start in Start and the stimulus code in
		/// GetStimulusParameter; any value other than MicrophoneReference or Click makes every
		/// command throw.
		/// </summary>
		private SignalType signal;
		private readonly CalibrationSetup calibrationSetup;

		private TransducerType transducerType;
		/// <summary>
		/// Kept as an offset above CalibrationLevel; SendCommand transmits calibrationValue +
		/// CalibrationLevel.
		/// </summary>
		private double calibrationValue;

		public ClickMonitorCalibration(TitanHardware hardware)
			: base(hardware)
		{
			calibrationSetup = hardware.CalibrationSetup;
		}

		#region IClickMonitorCalibration Members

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
				// When not running, the new value is only stored and goes out with the next
				// command.
				calibrationValue = value;
				if (running)
				{
					SendCalibration();
				}
			}
		}

		public double CalibrationLevel
		{
			get { return 95; }
		}

		public void CalculateGain()
		{
			// Flags are set value off, calculate gain on, output on; one short is skipped so the
			// gain float can be read. Throws NotSupportedException if the probe has no hardware
			// transducer type.
			Parameters parameters = SendCommand(false, true, true);
			parameters.ReadInt16();
			gain = parameters.ReadSingle();
			if (ProbeMichrophoneResult != null)
			{
				ProbeMichrophoneResult(gain);
			}
			double normMin = calibrationNorms.GetProbeMicrophoneGainNormMin();
			// Each norm check raises the event only when there are subscribers, with the crossed
			// limit as the second argument.
			if (gain < normMin && ProbeMichrophoneGainOutOfRange != null)
			{
				ProbeMichrophoneGainOutOfRange(ErrorRange.Low, normMin);
			}
			double normMax = calibrationNorms.GetProbeMicrophoneGainNormMax();
			if (gain > normMax && ProbeMichrophoneGainOutOfRange != null)
			{
				ProbeMichrophoneGainOutOfRange(ErrorRange.High, normMax);
			}
		}

		private readonly ICalibrationNorms calibrationNorms = CalibrationNorms.Instance;
		private double gain;

		public double Gain
		{
			get { return gain; }
		}

		public event MichrophoneResultDelegate ProbeMichrophoneResult;

		public event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

		#endregion

		#region IMeasurement Members

		public override bool GetFeatureSupported(string name)
		{
			return false;
		}

		public override Type GetInterfaceType
		{
			get { return typeof (IClickMonitorCalibration); }
		}

		public override int MeasurementId
		{
			get { return (int) ZenveNo.GeneralHardware.Hardware.Measurements.ClickMonitor; }
		}

		protected override void Start(IStandardCommunication comm, bool commandLogMode)
		{
			comm.SetEventReceiver((ushort) Events.MicrophoneGainClickMonitor, MicrophoneGainMeasured);
			// Must be read before StartReference or StartCalibration, because SendCommand maps it
			// to the hardware type.
			transducerType = calibrationSetup[OutputTransducer.Probe];
			if (signal == SignalType.MicrophoneReference)
			{
				StartReference();
			}
			else
			{
				StartCalibration();
			}
		}

		protected override void Stop(IStandardCommunication comm)
		{
			comm.RemoveEventReceiver((ushort) Events.MicrophoneGainClickMonitor);
			if (running && comm.Connected)
			{
				SendCommand(false, false, false);
			}
		}

		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		#endregion

		private void StartReference()
		{
			SendCommand(false, false, true);
			// Default offset of 30 is sent as a level of 30 + 95 = 125, written as 1250.
			calibrationValue = 30;
			SendCalibration();
		}

		private void StartCalibration()
		{
			Parameters parameters = SendCommand(false, false, true);
			// Reply short is tenths; for example 1300 gives 130.0, so calibrationValue becomes
			// 130.0 - 95 = 35.
			double ValueVoltage = parameters.ReadInt16()/10.0;
			gain = parameters.ReadSingle();
			calibrationValue = ValueVoltage - CalibrationLevel;
			// A gain outside (-500, 500] or a non-positive offset replaces both with defaults (0
			// and 30) and sends the default to the device.
			if (gain <= -500 || gain > 500 || calibrationValue <= 0)
			{
				gain = 0;
				calibrationValue = 30;
				SendCalibration();
			}
		}

		private void SendCalibration()
		{
			SendCommand(true, false, true);
		}

		private Parameters SendCommand(bool setValue, bool calculateGain, bool turnOn)
		{
			HwTransducerType hwType = ToHardwareType(transducerType);
			// An undefined transducer is tolerated only for plain on/off commands, so Stop can
			// still turn the output off.
			if (hwType == HwTransducerType.Undefined)
			{
				if (setValue || calculateGain)
				{
					throw new NotSupportedException();
				}
			}
			double valueVoltage = calibrationValue + CalibrationLevel;
			var parameters = new Parameters();
			// Levels go out as tenths, truncated by the short cast.
			parameters.Write((short) (CalibrationLevel*10));
			parameters.Write(setValue ? (short) 1 : (short) 0);
			parameters.Write((short) (valueVoltage*10));
			parameters.Write(calculateGain ? (short) 1 : (short) 0);
			parameters.Write(GetStimulusParameter());
			parameters.Write(turnOn ? (short) 1 : (short) 0);
			hardware.Communication.SendCommand((ushort) Command.SetClickProbetoneLevel, ref parameters);
			// The first two reply shorts are skipped, so callers read from the third value onward.
			parameters.ReadInt16();
			parameters.ReadInt16();
			return parameters;
		}

		private short GetStimulusParameter()
		{
			switch (signal)
			{
				case SignalType.MicrophoneReference:
					return 0;
				case SignalType.Click:
					return 1;
				default:
					throw new ArgumentException();
			}
		}

		private static HwTransducerType ToHardwareType(TransducerType transducerType)
		{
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
			// This local shadows the gain field, so event-driven results reach subscribers but do
			// not change Gain.
			double gain = parameters.ReadSingle();
			if (ProbeMichrophoneResult != null)
			{
				ProbeMichrophoneResult(gain);
			}
		}
	}
}
