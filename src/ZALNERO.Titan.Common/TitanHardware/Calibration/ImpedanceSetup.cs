/*
 * Loads impedance calibration values from an IImpedanceStandard, taken from the hardware, and
 * sends them to the device with the SetMaxAndHltosplLevelCalibrationValues command. For a given
 * output, the indexer asks the CalibrationSetup which transducer is fitted, converting between the
 * local and the common enum types, and that type selects the calibration infos. Values are split
 * into three signal groups: tone (1), narrow-band noise (2) and low-pass/high-pass/wideband (4).
 * Each group is sent only when at least one value matched. SetDefaultCalibrations sends default
 * values, and Apply sends maximum HL levels and HL-to-SPL conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using SignalType = ZenveNo.GeneralHardware.Impedance.Calibration.SignalType;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration {
    internal class ImpedanceSetup : IImpedanceSetup {
        /// <summary>
        /// Ascending order is required, because SetDefaultCalibrations looks frequencies up with
        /// Array.BinarySearch. In SendValues a frequency's position here is its slot, so 1000 Hz is
        /// slot 4.
        /// </summary>
        private static readonly int[] StandardFrequencies = new int[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        private readonly CalibrationSetup calibrationSetup;
        /// <summary>
        /// Source of the CalibrationInfo lists, fetched once from the hardware in the constructor.
        /// </summary>
        private readonly IImpedanceStandard standard;
        private readonly IHardware hardware;

        public ImpedanceSetup(CalibrationSetup calibrationSetup, IHardware hardware) {
            this.calibrationSetup = calibrationSetup;
            this.hardware = hardware;
            standard = hardware.GetInterface<IImpedanceStandard>();
        }

        /// <summary>
        /// ConvertTransducer and ToHardwareOutput can convert only these two outputs; any other
        /// throws NotSupportedException.
        /// </summary>
        public IEnumerable<OutputTransducer> SupportedOutputs {
            get {
                yield return OutputTransducer.Probe;
                yield return OutputTransducer.ContraPhone;
            }
        }

        /// <summary>
        /// Reads the fitted transducer from calibrationSetup. A transducer type with no case in
        /// ConvertTransducerType, such as Hda200, comes back as Undefined, and an output other than
        /// Probe or ContraPhone throws.
        /// </summary>
        public TransducerType this[OutputTransducer outputTransducer] {
            get { return ConvertTransducerType(calibrationSetup[ConvertTransducer(outputTransducer)]); }
        }

        public void SetDefaultCalibrations(OutputTransducer outputTransducer) {
            TransducerType type = this[outputTransducer];
            // Nothing is sent when no known transducer is fitted on that output.
            if (type == TransducerType.Undefined) {
                return;
            }

            // Materialised to an array because it is enumerated once per signal group.
            CalibrationInfo[] calibrationInfos = standard.GetCalibrationInfos(type, outputTransducer).ToArray();

            SetDefaultCalibrations(type, calibrationInfos, 1, SignalType.Tone);
            SetDefaultCalibrations(type, calibrationInfos, 2, SignalType.NarrowBandNoise);
            SetDefaultCalibrations(type, calibrationInfos, 4, SignalType.LowPass, SignalType.HighPass, SignalType.Wideband);
        }

        public void Apply(OutputTransducer outputTransducer) {
            // Unlike SetDefaultCalibrations, an Undefined type is not filtered out here and is
            // passed on to the standard as is.
            TransducerType type = this[outputTransducer];
            SendValues(outputTransducer, standard.GetCalibrationInfos(type, outputTransducer).ToArray());
        }

        private static ZenveNo.GeneralHardware.Common.OutputTransducer ConvertTransducer(OutputTransducer outputTransducer) {
            switch (outputTransducer) {
                case OutputTransducer.Probe:
                    return ZenveNo.GeneralHardware.Common.OutputTransducer.Probe;
                case OutputTransducer.ContraPhone:
                    return ZenveNo.GeneralHardware.Common.OutputTransducer.ContraEar;
                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        /// <summary>
        /// Reverse of the conversion above. Unmatched values give Undefined instead of throwing,
        /// which lets Apply(IEnumerable) skip them.
        /// </summary>
        private static OutputTransducer ConvertTransducer(ZenveNo.GeneralHardware.Common.OutputTransducer outputTransducer) {
            switch (outputTransducer) {
                case ZenveNo.GeneralHardware.Common.OutputTransducer.Probe:
                    return OutputTransducer.Probe;
                case ZenveNo.GeneralHardware.Common.OutputTransducer.ContraEar:
                    return OutputTransducer.ContraPhone;
                default:
                    return OutputTransducer.Undefined;
            }
        }

        private static TransducerType ConvertTransducerType(ZenveNo.GeneralHardware.Common.TransducerType transducerType) {
            switch (transducerType) {
                case ZenveNo.GeneralHardware.Common.TransducerType.Probe:
                    return TransducerType.Probe;
                case ZenveNo.GeneralHardware.Common.TransducerType.IowaProbe:
                    return TransducerType.IowaProbe;
                case ZenveNo.GeneralHardware.Common.TransducerType.TDH39:
                    return TransducerType.Tdh39;
                case ZenveNo.GeneralHardware.Common.TransducerType.CIR55:
                    return TransducerType.Cir55;
                case ZenveNo.GeneralHardware.Common.TransducerType.EarTone3A:
                    return TransducerType.EarTone3A;
                case ZenveNo.GeneralHardware.Common.TransducerType.EarTone5A:
                    return TransducerType.EarTone5A;
                case ZenveNo.GeneralHardware.Common.TransducerType.DD45:
                    return TransducerType.Dd45;
                default:
                    return TransducerType.Undefined;
            }
        }

        /// <summary>
        /// Maps to the hardware enum, where TransducerType.Probe becomes HwTransducerType.IowProbe.
        /// Any value without a case, such as EarTone5A, falls through to the ArgumentException.
        /// </summary>
        internal static HwTransducerType ToHardwareType(TransducerType transducerType) {
            switch (transducerType) {
                case TransducerType.Unknown:
                    return HwTransducerType.Unknown;
                case TransducerType.Undefined:
                    return HwTransducerType.Undefined;
                case TransducerType.Probe:
                    return HwTransducerType.IowProbe;
                case TransducerType.Tdh39:
                    return HwTransducerType.TDH39;
                case TransducerType.Cir55:
                    return HwTransducerType.CIR55;
                case TransducerType.EarTone3A:
                    return HwTransducerType.EarTone3A;
                case TransducerType.Hda200:
                    return HwTransducerType.HDA200;
                case TransducerType.Hda280:
                    return HwTransducerType.HDA280;
                case TransducerType.Dd45:
                    return HwTransducerType.DD45;
                case TransducerType.IowaProbe:
                    return HwTransducerType.IowaProbe;
            }


            throw new ArgumentException();
        }

        internal static HwOutputTransducer ToHardwareOutput(OutputTransducer outputTransducer) {
            switch (outputTransducer) {
                case OutputTransducer.Probe:
                    return HwOutputTransducer.ProbeIpsi;
                case OutputTransducer.ContraPhone:
                    return HwOutputTransducer.ContraPhone;
                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        /// <summary>
        /// The header is a short 2, the transducer type and the group number. After it comes one
        /// short per matching info, appended in the order the infos are enumerated. Values are in
        /// tenths, so 12.3 is sent as 123.
        /// </summary>
        private void SetDefaultCalibrations(TransducerType transducerType, IEnumerable<CalibrationInfo> calibrationInfos, short signalGroup, params SignalType[] signals) {
            Parameters parameters = new Parameters();
            parameters.Write((short)2);
            parameters.Write((short)transducerType);
            parameters.Write(signalGroup);
            bool ok = false;
            foreach (CalibrationInfo calInfo in calibrationInfos) {
                SignalType type = calInfo.Signal;
                if (Array.IndexOf(signals, type) >= 0) {
                    int frequency = calInfo.Frequency;
                    // Frequency 0 passes without a lookup, and any other frequency must be one of
                    // the standard ones.
                    if (frequency == 0 || Array.BinarySearch(StandardFrequencies, frequency) >= 0) {
                        parameters.Write((short)(calInfo.DefaultCalibrationValue * 10));
                        ok = true;
                    }
                }
            }

            // A group with no matching info sends no command at all.
            if (ok) {
                hardware.Communication.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref parameters);
            }
        }

        private void SendValues(OutputTransducer output, CalibrationInfo[] calibrationInfos) {
            SendValues(output, calibrationInfos, 1, SignalType.Tone);
            SendValues(output, calibrationInfos, 2, SignalType.NarrowBandNoise);
            SendValues(output, calibrationInfos, 4, SignalType.LowPass, SignalType.HighPass, SignalType.Wideband);
        }

        /// <summary>
        /// Unlike the default path, values go into fixed slots rather than being appended. Both
        /// buffers come from CalibrationSetup.GetParameters with the same output and group,
        /// differing only in the second argument: 0 for maximum levels, 1 for HL-to-SPL
        /// conversions. The start position read from parameters is used for both.
        /// </summary>
        private void SendValues(OutputTransducer output, IEnumerable<CalibrationInfo> calibrationInfos, short calDataType, params SignalType[] signals) {
            HwOutputTransducer hwOutput = ToHardwareOutput(output);
            Parameters parameters = CalibrationSetup.GetParameters(hwOutput, 0, calDataType);
            Parameters measureParameters = CalibrationSetup.GetParameters(hwOutput, 1, calDataType);

            int parameterStartIndex = parameters.Position;

            bool ok = false;
            foreach (CalibrationInfo calInfo in calibrationInfos) {
                SignalType signal = calInfo.Signal;
                int frequency = calInfo.Frequency;

                int index;
                // A multi-signal group has one slot per signal, indexed by its position in
                // signals, and ignores frequency, so a later info with the same signal overwrites
                // that slot. A single-signal group has one slot per standard frequency, and
                // frequency 0 or a non-standard frequency gives -1 and is skipped.
                if (signals.Length > 1) {
                    index = Array.IndexOf(signals, signal);
                } else {
                    if (signals[0] == signal) {
                        index = Array.IndexOf(StandardFrequencies, frequency);
                    } else {
                        index = -1;
                    }
                }

                if (index >= 0) {
                    // Each slot is a two-byte short. A 1000 Hz tone has index 4, so it goes at
                    // byte offset start + 8; Wideband has index 2, so it goes at start + 4.
                    index = 2 * index + parameterStartIndex;
                    parameters.Position = index;
                    measureParameters.Position = index;
                    parameters.Write((short)(calInfo.MaxLevelHL * 10));
                    measureParameters.Write((short)(calInfo.HlSplConversion * 10));
                    ok = true;
                }
            }

            if (ok) {
                IStandardCommunication comm = hardware.Communication;
                comm.TimeoutHandler = (handle => handle.WaitOne(2000)); // Lower the timeout, to go faster if there's a communication problem
                comm.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref parameters);
                comm.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref measureParameters);
                // The handler is cleared after both sends so later commands use the default
                // timeout again.
                comm.TimeoutHandler = null;
            }
        }

        /// <summary>
        /// Outputs the impedance cannot drive convert to Undefined and are skipped instead of
        /// throwing.
        /// </summary>
        internal void Apply(IEnumerable<ZenveNo.GeneralHardware.Common.OutputTransducer> outputs) {
            foreach (ZenveNo.GeneralHardware.Common.OutputTransducer output1 in outputs) {
                OutputTransducer output = ConvertTransducer(output1);
                if (output != OutputTransducer.Undefined) {
                    Apply(output);
                }
            }
        }
    }
}
