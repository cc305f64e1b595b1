/*
 * Adapts the shared calibration setup to the ABRIS setup interface for three outputs: probe
 * channel 2 and the left and right headset. Output and transducer enums are converted between the
 * ABRIS, general hardware and device code sets, and the indexer uses these conversions to report
 * the transducer configured for an output. SetDefaultCalibrations sends one start command per
 * CalibrationInfo from the ABRIS standard, then a stop command, under a temporary 2000 ms reply
 * wait. Apply writes each info's maximum HL level and HL-to-SPL conversion into two parameter
 * blocks at per-signal slots and sends both blocks. The overload of Apply that takes general
 * outputs skips outputs that have no ABRIS counterpart.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    internal class AbrisSetup : IAbrisSetup
    {
        /// <summary>
        /// Holds the transducer type per general output; read only through the indexer.
        /// </summary>
        private readonly CalibrationSetup calibrationSetup;
        private readonly IAbrisStandard standard;
        private readonly IHardware hardware;

        public AbrisSetup(CalibrationSetup calibrationSetup, IHardware hardware)
        {
            this.calibrationSetup = calibrationSetup;
            this.hardware = hardware;
            // Resolved once here; supplies the CalibrationInfo lists for each transducer and
            // output pair.
            standard = hardware.GetInterface<IAbrisStandard>();
        }

        /// <summary>
        /// These are the only outputs ConvertTransducer and ToHardwareOutput accept; any other
        /// output throws NotSupportedException.
        /// </summary>
        public IEnumerable<OutputTransducer> SupportedOutputs
        {
            get
            {
                yield return OutputTransducer.ProbeCh2;
                yield return OutputTransducer.Headset1Left;
                yield return OutputTransducer.Headset1Right;
            }
        }

        public TransducerType this[OutputTransducer outputTransducer]
        {
            // Converts the ABRIS output to a general output, looks up its stored type and converts
            // that back to an ABRIS type. For example, Headset1Right maps to MaskingHeadset, and a
            // general type with no ABRIS mapping reads as None.
            get { return ConvertTransducerType(calibrationSetup[ConvertTransducer(outputTransducer)]); }
        }

        public void SetDefaultCalibrations(OutputTransducer outputTransducer)
        {
            TransducerType transducerType = this[outputTransducer];
            // Outputs with no transducer send nothing. Apply has no such check and passes None on
            // to GetCalibrationInfos.
            if (transducerType == TransducerType.None)
            {
                return;
            }
            IEnumerable<CalibrationInfo> calibrationInfos = standard.GetCalibrationInfos(transducerType, outputTransducer);
            SetDefaultCalibrations(outputTransducer, transducerType, calibrationInfos);
        }

        public void Apply(OutputTransducer outputTransducer)
        {
            TransducerType transducerType = this[outputTransducer];
            IEnumerable<CalibrationInfo> calibrationInfos = standard.GetCalibrationInfos(transducerType, outputTransducer);
            SendValues(outputTransducer, calibrationInfos);
        }

        private static ZenveNo.GeneralHardware.Common.OutputTransducer ConvertTransducer(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.ProbeCh2:
                    return ZenveNo.GeneralHardware.Common.OutputTransducer.Probe;
                case OutputTransducer.Headset1Left:
                    return ZenveNo.GeneralHardware.Common.OutputTransducer.StereoHeadset;
                case OutputTransducer.Headset1Right:
                    return ZenveNo.GeneralHardware.Common.OutputTransducer.MaskingHeadset;
                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        /// <summary>
        /// Unlike the forward mapping, this returns None instead of throwing, so the outputs
        /// overload of Apply can filter unsupported outputs.
        /// </summary>
        private static OutputTransducer ConvertTransducer(ZenveNo.GeneralHardware.Common.OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case ZenveNo.GeneralHardware.Common.OutputTransducer.Probe:
                    return OutputTransducer.ProbeCh2;
                case ZenveNo.GeneralHardware.Common.OutputTransducer.StereoHeadset:
                    return OutputTransducer.Headset1Left;
                case ZenveNo.GeneralHardware.Common.OutputTransducer.MaskingHeadset:
                    return OutputTransducer.Headset1Right;
                default:
                    return OutputTransducer.None;
            }
        }

        internal static HwTransducerType ToHardwareType(TransducerType transducerType)
        {
            switch (transducerType)
            {
                case ZenveNo.GeneralHardware.ABRIS.TransducerType.None:
                    return HwTransducerType.Undefined;
                // The casts through TransducerTypeIA must match those in ConvertTransducerType, or
                // probe types read through the indexer will hit the default and throw.
                case (ZenveNo.GeneralHardware.ABRIS.TransducerType)TransducerTypeIA.IoP:
                    return HwTransducerType.IowProbe;
                case (ZenveNo.GeneralHardware.ABRIS.TransducerType)TransducerTypeIA.IoWP_Probe:
                    return HwTransducerType.IowaProbe;
                case ZenveNo.GeneralHardware.ABRIS.TransducerType.TDH39:
                    return HwTransducerType.TDH39;
                case ZenveNo.GeneralHardware.ABRIS.TransducerType.CIR55:
                    return HwTransducerType.CIR55;
                case ZenveNo.GeneralHardware.ABRIS.TransducerType.EarCupSanibel:
                    return HwTransducerType.EarCupSanibel;
                case ZenveNo.GeneralHardware.ABRIS.TransducerType.EarTone3A:
                    return HwTransducerType.EarTone3A;
                case ZenveNo.GeneralHardware.ABRIS.TransducerType.DD45:
                    return HwTransducerType.DD45;
                default:
                    throw new ArgumentException();
            }
        }

        internal static HwOutputTransducer ToHardwareOutput(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.ProbeCh2:
                    return HwOutputTransducer.ProbeCh2;
                case OutputTransducer.Headset1Left:
                    return HwOutputTransducer.Headset1Left;
                case OutputTransducer.Headset1Right:
                    return HwOutputTransducer.Headset1Right;
                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        /// <summary>
        /// Maps a signal and frequency to the device's stimulus code. Tones at 500, 1000, 2000 and
        /// 4000 give 5 to 8, so Tone at 2000 gives 7. Click is valid only at 1000, and any other
        /// tone frequency or signal throws.
        /// </summary>
        internal static short GetStimulusParameter(SignalType signal, int frequency)
		{
			switch (signal)
			{
				case SignalType.Tone:
					switch (frequency)
					{
						case 500:
							return 5;
						case 1000:
							return 6;
						case 2000:
							return 7;
						case 4000:
							return 8;
						default:
							throw new ArgumentException();
					}
				case SignalType.WN:
					return 1;
                case SignalType.WNHAT10:
                    return 2;
				case SignalType.WNHAT15:
					return 3;
                case SignalType.SWN:
					return 4;
				case SignalType.Click:
					if (frequency != 1000)
					{
						throw new ArgumentException();
					}
					return 0;
				default:
					throw new ArgumentException();
			}
		}

        private static TransducerType ConvertTransducerType(ZenveNo.GeneralHardware.Common.TransducerType transducerType)
        {
            switch (transducerType)
            {
                case ZenveNo.GeneralHardware.Common.TransducerType.Probe:
                    return((ZenveNo.GeneralHardware.ABRIS.TransducerType)TransducerTypeIA.IoP);
                case ZenveNo.GeneralHardware.Common.TransducerType.IowaProbe:
                    return((ZenveNo.GeneralHardware.ABRIS.TransducerType)TransducerTypeIA.IoWP_Probe);
                case ZenveNo.GeneralHardware.Common.TransducerType.TDH39:
                    return ZenveNo.GeneralHardware.ABRIS.TransducerType.TDH39;
                case ZenveNo.GeneralHardware.Common.TransducerType.CIR55:
                    return ZenveNo.GeneralHardware.ABRIS.TransducerType.CIR55;
                case ZenveNo.GeneralHardware.Common.TransducerType.EarCupSanibel:
                    return ZenveNo.GeneralHardware.ABRIS.TransducerType.EarCupSanibel;
                case ZenveNo.GeneralHardware.Common.TransducerType.EarTone3A:
                    return ZenveNo.GeneralHardware.ABRIS.TransducerType.EarTone3A;
                case ZenveNo.GeneralHardware.Common.TransducerType.DD45:
                    return ZenveNo.GeneralHardware.ABRIS.TransducerType.DD45;
                default:
                    // Unmapped general types become None, which SetDefaultCalibrations treats as
                    // nothing to send.
                    return TransducerType.None;
            }
        }

		private void SetDefaultCalibrations(OutputTransducer outputTransducer, TransducerType transducerType, IEnumerable<CalibrationInfo> calibrationInfos)
		{
			HwOutputTransducer hwOutput = ToHardwareOutput(outputTransducer);
			HwTransducerType transType = ToHardwareType(transducerType);
			// Each reply is waited on for up to 2000 ms; the handler is cleared after the stop
			// command.
			hardware.Communication.TimeoutHandler = delegate(System.Threading.WaitHandle handle)
			{
				return handle.WaitOne(2000);
			};
			// An empty list still sends the stop command.
			foreach (CalibrationInfo info in calibrationInfos)
			{
				Parameters start = GetStartParameters(hwOutput, transType, info);
				hardware.Communication.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref start);
			}
			Parameters stop = GetStopParameters(hwOutput);
			hardware.Communication.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref stop);
			hardware.Communication.TimeoutHandler = null;
		}

		private static Parameters GetStartParameters(HwOutputTransducer output, HwTransducerType transducerType, CalibrationInfo calibrationInfo)
		{
			// Checked per start block, so an undefined transducer throws before anything is built
			// for that info.
			if (transducerType == HwTransducerType.Undefined || transducerType == HwTransducerType.Unknown)
			{
				throw new NotSupportedException();
			}
			var parameters = new Parameters();
			// Writes eight shorts: transducer, output, stimulus, max SPL x10, 1, default value
			// x10, 0, 1. For example, MaxLevelSPL 100.57 is written as 1005 after truncation.
			parameters.Write((short)transducerType);
			parameters.Write((short)output);
			parameters.Write(GetStimulusParameter(calibrationInfo.Signal, calibrationInfo.Frequency));
			parameters.Write((short)(calibrationInfo.MaxLevelSPL * 10));
			parameters.Write((short)1);
			parameters.Write((short)(calibrationInfo.DefaultCalibrationValue * 10));
			parameters.Write((short)0);
			parameters.Write((short)1);
			return parameters;
		}

		/// <summary>
		/// Stop block keeps the output in the second slot and zeroes the other seven shorts.
		/// </summary>
		private static Parameters GetStopParameters(HwOutputTransducer output)
		{
			var parameters = new Parameters();
			parameters.Write((short)0);
			parameters.Write((short)output);
			parameters.Write((short)0);
			parameters.Write((short)0);
			parameters.Write((short)0);
			parameters.Write((short)0);
			parameters.Write((short)0);
			parameters.Write((short)0);
			return parameters;
		}

        private void SendValues(OutputTransducer output, IEnumerable<CalibrationInfo> calibrationInfos)
        {
            HwOutputTransducer hwOutput = ToHardwareOutput(output);
            // Two blocks are fetched with selector 0 for HL and 1 for SPL; offset is the position
            // after their leading data and is reused for both.
            Parameters hlParameters = CalibrationSetup.GetParameters(hwOutput, 0, 32);
            Parameters splParameters = CalibrationSetup.GetParameters(hwOutput, 1, 32);
            int offset = hlParameters.Position;
            bool send = false;
			int frequency;
			int index;
			foreach (CalibrationInfo calibrationInfo in calibrationInfos)
			{
				frequency = calibrationInfo.Frequency;
				// The slot is doubled and added to offset; for example, Tone at 1000 is slot 4, so
				// both values are written at offset + 8. Duplicate infos for one slot keep the
				// last values.
				index = 2 * GetIndex(calibrationInfo.Signal, frequency) + offset;
				hlParameters.Position = index;
				hlParameters.Write((short)(calibrationInfo.MaxLevelHL * 10));
				splParameters.Position = index;
				splParameters.Write((short)(calibrationInfo.HlSplConversion  * 10));
                send = true;
            }
            // Nothing is sent when the list is empty, leaving device values unchanged.
            if (!send)
            {
                return;
            }
            IStandardCommunication communication = hardware.Communication;
            communication.SendCommand((ushort) Command.SetMaxAndHltosplLevelCalibrationValues, ref hlParameters);
            communication.SendCommand((ushort) Command.SetMaxAndHltosplLevelCalibrationValues, ref splParameters);
        }

		/// <summary>
		/// Slot order differs from the stimulus codes in GetStimulusParameter. A tone at another
		/// frequency breaks out to the throw, and Click has no slot, so it throws too.
		/// </summary>
		private static int GetIndex(SignalType signalType, int frequency)
		{
			switch (signalType)
			{
				case SignalType.WNHAT10:
					return 0;
                case SignalType.SWN:
                    return 1;
				case SignalType.WNHAT15:
					return 2;
				case SignalType.Tone:
					switch (frequency)
					{
						case 500:
							return 3;
						case 1000:
							return 4;
						case 2000:
							return 5;
						case 4000:
							return 6;
					}
					break;
				case SignalType.WN:
					return 7;
			}
			throw new ArgumentException();
		}

        internal void Apply(IEnumerable<ZenveNo.GeneralHardware.Common.OutputTransducer> outputs)
        {
            foreach (ZenveNo.GeneralHardware.Common.OutputTransducer transducer in outputs)
            {
                OutputTransducer outputTransducer = ConvertTransducer(transducer);
                // Outputs that map to None are skipped silently instead of throwing.
                if (outputTransducer != OutputTransducer.None)
                {
                    Apply(outputTransducer);
                }
            }
        }
    }
}
