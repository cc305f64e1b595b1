/*
 * Drives ABR transducer calibration on the hardware. It picks a start level, switches the
 * calibration stimulus on, and then lets the caller adjust the output through CalibrationValue,
 * sending each change at once. Start takes one of two paths: for the Shaped signal it uses a fixed
 * reference level. Otherwise it applies the setup, asks the standard for a default level, and
 * reads the hardware's current level, maximum and HL-to-SPL offset from the reply. Every command
 * goes out as SetAbrChirpClickLevelCalibration with a header built by GetParameters and a 2-second
 * timeout handler that is cleared afterwards.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS.Calibration
{
    /// <summary>
    /// Class managing transducer calibration on the hardware
    /// </summary>
    internal class TransducerCalibration : MeasurementBase, ITransducerCalibration
    {
        private readonly IAbrisSetup setup;
        private readonly IAbrisStandard standard;

        /// <summary>
        /// Fixed level for the Shaped reference path; StartReference begins 20 dB below it.
        /// </summary>
        double referenceLevel = 115;
        OutputTransducer output = OutputTransducer.ProbeCh2;
        /// <summary>
        /// -1 means no transducer type until Output is set; the Output setter fills it from the
        /// setup.
        /// </summary>
        TransducerType transducerType = (TransducerType)(-1);

        SignalType signal = SignalType.Click;

        int frequency = 500;
        double calibrationValue;
        /// <summary>
        /// NaN or double.MinValue means no level was set, and the start methods derive
        /// currentCalibrationLevel instead.
        /// </summary>
        double calibrationLevel = double.NaN;
        double currentCalibrationLevel;
        /// <summary>
        /// max and hlToSpl come from the hardware reply, or from the reference path, and are added
        /// to calibrationValue to form the amplitude sent.
        /// </summary>
        double max;
        double hlToSpl;


        public TransducerCalibration(IHardware hardware)
            : base(hardware)
        {
            setup = hardware.GetInterface<IAbrisSetup>();
            standard = hardware.GetInterface<IAbrisStandard>();            
        }

        #region ITransducerCalibration Members

        public OutputTransducer Output
        {
            get { return output; }
            set 
            { 
                output = value;
                transducerType = setup[output];

            }
        }
        public SignalType Signal
        {
            get
            {
                return signal;
            }
            set
            {
                signal = value;
            }
        }

        public int Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }

        public double CalibrationLevel
        {
            get
            {
                // Before a level is set, this reports the level derived at start, which stays 0
                // until a start has run.
                if (double.IsNaN(calibrationLevel) || calibrationLevel == double.MinValue) { return currentCalibrationLevel; }

                return calibrationLevel;
            }

            set
            {
                calibrationLevel = value;
            }
        }

        public void UpdateConfiguration()
        {

        }

        public double CalibrationValue
        {
            get
            {
                return calibrationValue;
            }
            set
            {
                calibrationValue = value;
                // Every assignment is sent to the hardware immediately, so setting it throws
                // NotSupportedException when the transducer type maps to no hardware type.
                SendCalibration();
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
                // 30 is also the value both start paths fall back to.
                return 30;
            }
        }

        #endregion


        #region MeasurementBase Overrides

        public override bool GetFeatureSupported(string name)
        {
            // Any name not listed, including Output, reports false.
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
            get { return typeof (ITransducerCalibration); }
        }

        public override int MeasurementId
        {
            get { return 1074069505; }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Only Shaped takes the reference path; every other signal runs the standard-based
            // calibration.
            if (signal == SignalType.Shaped)
            {
                StartReference(comm);
            }
            else
            {
                StartCalibration(comm);
            }
        }

        

        protected override void Stop(IStandardCommunication comm)
        {
            if (running && comm.Connected) {

                Parameters param = GetParametersOnOff(0);

                // The 2-second wait applies to this command only and is removed right after it.
                comm.TimeoutHandler = delegate(System.Threading.WaitHandle handle) { return handle.WaitOne(2000); };

                comm.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);

                comm.TimeoutHandler = null;
            }
        }


        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }


        #endregion

        private void StartReference(IStandardCommunication comm)
        {
            if (double.IsNaN(calibrationLevel) || calibrationLevel == double.MinValue)
            {
                // Unset level example: 115 - 20 = 95 dB.
                currentCalibrationLevel = referenceLevel - 20;
                
            }
            else
            {
                currentCalibrationLevel = calibrationLevel;
            }

            var param = GetParametersOnOff(1);

            comm.TimeoutHandler = delegate(System.Threading.WaitHandle handle) { return handle.WaitOne(2000); };
            comm.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);
            comm.TimeoutHandler = null;

            max = referenceLevel;
            hlToSpl = 0;
            // With max at 115 and the offset at 0, the first amplitude sent is 30 + 115 + 0 = 145,
            // written as 1450.
            calibrationValue = 30;

            SendCalibration();
        }

        private void StartCalibration(IStandardCommunication comm)
        {
            // Applies the setup for the selected output before the level is chosen and the
            // stimulus switched on.
            setup.Apply(output);

            if (double.IsNaN(calibrationLevel) || calibrationLevel == double.MinValue) {
                currentCalibrationLevel = standard.GetDefaultCalibrationLevel(transducerType, output, signal, frequency);
            } else {
                currentCalibrationLevel = calibrationLevel;
            }

            var param = GetParametersOnOff(1);

            comm.TimeoutHandler = delegate(System.Threading.WaitHandle handle) { return handle.WaitOne(2000); };
            comm.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);
            comm.TimeoutHandler = null;

            // The reply is read back from the same Parameters passed by reference: two shorts are
            // skipped, then level, maximum and HL-to-SPL follow in tenths of a dB, e.g. 850
            // becomes 85.0.
            param.ReadInt16();
            param.ReadInt16();

            double levelDb = param.ReadInt16() / 10.0;
            max = param.ReadInt16() / 10.0;
            hlToSpl = param.ReadInt16() / 10.0;

            // A level at or below 50 or above 150 dB is not used; calibrationValue falls back to
            // 30 and is sent at once.
            if (levelDb <= 50 || levelDb > 150) {
                levelDb = max;
                calibrationValue = 30;

                SendCalibration();
            } else {
                // Inverse of the amplitude sum in SendCalibration: a level of 95 with max 70 and
                // offset 10 gives 15, and 15 + 70 + 10 sends back 95.
                calibrationValue = levelDb - max - hlToSpl;
            }
        }

        /// <summary>
        /// Uses hardware.Communication rather than a passed connection, so it can run from the
        /// CalibrationValue setter outside Start.
        /// </summary>
        private void SendCalibration()
        {
            //send calibration to software (1-> on. next two bytes for amplitude) 
            double amplitude = calibrationValue + max + hlToSpl;
			
			Parameters param = GetParameters(true);
            param.Write((short)1);
            // Scaled to tenths of a dB; the cast truncates toward zero, so 95.47 becomes 954.
            param.Write((short)(amplitude * 10));
            param.Write((short)0);
            param.Write((short)1);

            hardware.Communication.TimeoutHandler = delegate(System.Threading.WaitHandle handle) { return handle.WaitOne(2000); };

            hardware.Communication.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);

            hardware.Communication.TimeoutHandler = null;
        }

        /// <summary>
        /// Builds the header from GetParameters without the exception check, then adds three zero
        /// shorts and the on/off flag.
        /// </summary>
        private Parameters GetParametersOnOff(short onOffFlag) {
            var param = GetParameters(false);
            param.Write((short)0);
            param.Write((short)0);
            param.Write((short)0);
            param.Write(onOffFlag);
            return param;
        }

        private Parameters GetParameters(bool throwException)
        {
            var hardwareType = AbrisSetup.ToHardwareType(transducerType);

            // An unknown or zero hardware type throws only when throwException is true; otherwise
            // the header is built with it anyway.
            if ((short)hardwareType == 0 || hardwareType == HwTransducerType.Unknown) {
                if (throwException) { throw new NotSupportedException(); }
            }
            
            var param = new Parameters();
            param.Write((short)hardwareType);
            param.Write((short)AbrisSetup.ToHardwareOutput(output));
            param.Write(AbrisSetup.GetStimulusParameter(signal, frequency));
            // Written in tenths of a dB from currentCalibrationLevel, so it carries the level
            // chosen at the last start.
            param.Write((short)(currentCalibrationLevel * 10));

            return param;
        }
    }
}
