/*
 * Exposes the hardware's ipsilateral probe outputs through IDpoaeSetup and pushes default DPOAE
 * pure-tone level calibrations to the device. The transducer type for an output is read from the
 * shared CalibrationSetup after both ipsilateral outputs are mapped to the probe, then translated
 * into this interface's type. SetDefaultCalibrations asks the DPOAE standard, obtained from the
 * hardware at construction, for calibration infos and sends one SetDpPuretoneLevelCalibration
 * command per info, then an all-zero closing command for the same output. Apply does nothing.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.OAE.Calibration;
using ZenveNo.StandardCommunication;
using HwTransducer = ZenveNo.GeneralHardware.Common.OutputTransducer;
using CommonTransducerType = ZenveNo.GeneralHardware.Common.TransducerType;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    internal class DpoaeSetup : IDpoaeSetup
    {
        /// <summary>
        /// Must stay sorted ascending for Array.BinarySearch below; the frequency is sent as its
        /// index, e.g. 1000 gives 4, while an unlisted frequency gives a negative complement such
        /// as 1200 giving ~5 = -6.
        /// </summary>
        private static readonly int[] StandardFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        private readonly CalibrationSetup calibrationSetup;
        private readonly IDpoaeStandard standard;
        private readonly IHardware hardware;

        public DpoaeSetup(CalibrationSetup calibrationSetup, IHardware hardware)
        {
            // It's simpler for now to create it with a calibration setup and apply it at once
            // than to enable setting the type and calibration independently.
            this.calibrationSetup = calibrationSetup;
            this.hardware = hardware;
            // Resolved once here, so the hardware must already provide IDpoaeStandard when this
            // object is built.
            standard = hardware.GetInterface<IDpoaeStandard>();
        }

        /// <summary>
        /// ContralateralBiasTone is left out because ConvertTransducer and ToHardwareOutput throw
        /// NotSupportedException for it.
        /// </summary>
        public IEnumerable<OutputTransducer> SupportedOutputs
        {
            get
            {
                yield return OutputTransducer.IpsilateralGenerator;
                yield return OutputTransducer.IpsilateralBiasTone;
            }
        }

        public TransducerType this[OutputTransducer outputTransducer]
        {
            // Throws NotSupportedException for outputs other than the two ipsilateral ones; setup
            // types other than Probe and IowaProbe read as Undefined.
            get { return ConvertTransducerType(calibrationSetup[ConvertTransducer(outputTransducer)]); }
        }

        public void SetDefaultCalibrations(OutputTransducer outputTransducer)
        {
            var type = this[outputTransducer];
            // Undefined types send no commands at all, not even the closing one.
            if (type == TransducerType.Undefined)
                return;

            var calibrationInfos = standard.GetCalibrationInfos(type, outputTransducer);
            SetDefaultCalibrations(outputTransducer, type, calibrationInfos);
        }

        public void Apply(OutputTransducer outputTransducer)
        {
            // Do nothing: called by Streamlab
        }

        private static HwTransducer ConvertTransducer(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.IpsilateralGenerator:
                case OutputTransducer.IpsilateralBiasTone:
                    return HwTransducer.Probe;

                case OutputTransducer.ContralateralBiasTone:
                // Fall through using: not supported yet

                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        private static TransducerType ConvertTransducerType(CommonTransducerType transducerType)
        {
            switch (transducerType)
            {
                case CommonTransducerType.Probe:
                    return TransducerType.Default;
                case CommonTransducerType.IowaProbe:
                    return TransducerType.Eclipsa;
                default:
                    return TransducerType.Undefined;
            }
        }

        // These are only used using Streamlab's DpoaeSetup interfaces
        // (They could be compatible with EP25 transducer types, but we don't support those through Titan.)

        internal static HwTransducerType ToHardwareType(TransducerType transducerType)
        {
            // Any value outside the three cases throws ArgumentException.
            switch (transducerType)
            {
                case TransducerType.Undefined:
                    return HwTransducerType.Undefined;
                case TransducerType.Default:
                    return HwTransducerType.IowProbe;
                case TransducerType.Eclipsa:
                    return HwTransducerType.IowaProbe;
                default:
                    throw new ArgumentException();
            }
        }

        internal static HwOutputTransducer ToHardwareOutput(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.IpsilateralGenerator:
                    return HwOutputTransducer.ProbeIpsi;

                case OutputTransducer.IpsilateralBiasTone:
                    return HwOutputTransducer.ProbeCh2;

                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        private void SetDefaultCalibrations(OutputTransducer outputTransducer, TransducerType transducerType,
            IEnumerable<CalibrationInfo> calibrationInfos)
        {
            // Both conversions run before any command is sent, so an unsupported output or type
            // fails without partial transmission.
            var output = ToHardwareOutput(outputTransducer);
            var type = ToHardwareType(transducerType);

            foreach (var info in calibrationInfos)
            {
                var start = GetStartParameters(output, type, info);
                hardware.Communication.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref start);
            }

            // The closing command is sent even when calibrationInfos is empty.
            var stop = GetStopParameters(output);
            hardware.Communication.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref stop);
        }

        private static Parameters GetStartParameters(HwOutputTransducer output, HwTransducerType transducerType, CalibrationInfo calibrationInfo)
        {
            if (transducerType == HwTransducerType.Undefined || transducerType == HwTransducerType.Unknown)
                throw new NotSupportedException();

            // Eight shorts: output, frequency index, maximum level × 10, 1, default value × 10, 0,
            // maximum level × 10, 1; a MaxLevelSPL of 75 is sent as 750.
            var parameters = new Parameters();
            parameters.Write<short>(output);
            parameters.Write<short>(Array.BinarySearch(StandardFrequencies, calibrationInfo.Frequency));
            parameters.Write<short>(calibrationInfo.MaxLevelSPL * 10);

            parameters.Write<short>((short)1);
            parameters.Write<short>(calibrationInfo.DefaultCalibrationValue * 10);
            parameters.Write<short>((short)0);
            parameters.Write<short>(calibrationInfo.MaxLevelSPL * 10);
            parameters.Write<short>((short)1);

            return parameters;
        }

        private static Parameters GetStopParameters(HwOutputTransducer output)
        {
            // Same eight-short layout as the start command, with everything after the output set
            // to zero.
            var parameters = new Parameters();
            parameters.Write<short>(output);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            return parameters;
        }
    }
}
