/*
 * Calibrates transducer output levels through one of three device commands, chosen by the signal
 * type. Start applies the chosen output in the impedance setup and fills in a default calibration
 * level from the standard when none is set. It then switches the stimulus on and reads back the
 * stored hearing level, a maximum and a hearing-level-to-SPL offset. CalibrationValue is kept as
 * the hearing level minus those two values, and SendCalibration adds them back before it writes.
 */
using System;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZenveNo.GeneralHardware;
using StandardCommunication = ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration
{
    class TransducerCalibration : MeasurementBase, ITransducerCalibration
    {
        private ZenveNo.GeneralHardware.Impedance.Calibration.OutputTransducer output;
        /// <summary>
        /// Looked up from the setup whenever Output is set, and used to pick the hardware
        /// transducer type that is sent.
        /// </summary>
        private ZenveNo.GeneralHardware.Impedance.Calibration.TransducerType transducerType;

        private double calibrationValue;

        /// <summary>
        /// Both values are read in tenths of a dB by Start and cached so SendCalibration can turn
        /// CalibrationValue back into a hearing level.
        /// </summary>
        private double max;
        private double hlToSpl;

        private readonly IImpedanceSetup setup;
        private readonly IImpedanceStandard standard;

        public TransducerCalibration(IHardware hardware)
            : base(hardware)
        {
            this.Frequency = 125;
            this.Signal = SignalType.NarrowBandNoise;
            this.setup = hardware.GetInterface<IImpedanceSetup>();
            this.standard = hardware.GetInterface<IImpedanceStandard>();
        }

        #region Properties

        public ZenveNo.GeneralHardware.Impedance.Calibration.OutputTransducer Output
        {
            get
            {
                return this.output;           
            }
            set
            {
                this.output = value;
                // Output must be set before Start or SendCalibration, because the transducer type
                // sent to the device comes from this lookup.
                this.transducerType = this.setup[output];
            }
        }

        public SignalType Signal
        { 
            get;
            set; 
        }
         
        public int Frequency //Hz 
        { 
            get;
            set; 
        }
         
        /// <summary>
        /// An unset auto-property holds 0, so Start replaces the level with the standard's default
        /// only when it is NaN or double.MinValue.
        /// </summary>
        public double CalibrationLevel 
        { 
            get;
            set; 
        }

        #endregion

        #region ITransducerCalibration

        public void UpdateConfiguration()
        {
            this.Start();
        }
  
        public double CalibrationValue 
        { 
            get
            {
                return this.calibrationValue;
            }
            set
            {
                this.calibrationValue = value;
                // Each write goes to the device at once with the cached max and offset. It throws
                // NotSupportedException when the transducer type has no hardware mapping.
                this.SendCalibration();
            }
        }
        
        public double MinCalibrationValue
        {
            // The range 0 to 30 is fixed, and 30 is the value Start falls back to when the reading
            // is out of range.
            get { return 0; }
        }

        public double MaxCalibrationValue
        {
            get { return 30; }
        }
        
        #endregion
        
        public override bool GetFeatureSupported(string name)
        {
            switch(name)
            {
                case "Signal":
                case "Frequency":
                case "CalibrationLevel":
                case "CalibrationValue":
                case "MinCalibrationValue":
                case "MaxCalibrationValue":
                    return true;
            }
            return false;
        }

        #region CMeasurement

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
                return (int)(ZenveNo.GeneralHardware.Hardware.Measurements.TransducerCalibration);
            }
        }
        
        protected override void Start(StandardCommunication.IStandardCommunication comm, bool commandLogMode)
        {
            // The chosen output is applied in the setup before any command, so the device routes
            // the stimulus to that transducer.
            this.setup.Apply(this.output);

            if (double.IsNaN(this.CalibrationLevel) || this.CalibrationLevel == double.MinValue )
            {
                this.CalibrationLevel = this.standard.GetDefaultCalibrationLevel(this.transducerType, this.output, this.Signal, this.Frequency);
            }

            StandardCommunication.Parameters p = this.GetParametersOnOff(1);
            comm.SendCommand(this.GetCommand(), ref p);

            // Two leading reply shorts are skipped. Then come the hearing level, the max and the
            // offset, each in tenths of a dB.
            p.ReadInt16(); p.ReadInt16();

            var hl = p.ReadInt16() / 10d;
            this.max = p.ReadInt16() / 10d;
            this.hlToSpl = p.ReadInt16() / 10d;

            //Dont allow calibration levels above and below norms, We might get odd readings from the 
            // Titan in the debugging tool. 
            if (hl <= 50 || hl > 150)
            {
                // The fallback is written back to the device at once, so its stored level matches
                // the value shown here.
                this.calibrationValue = 30;
                this.SendCalibration();
                return;
            }
            // For example, hl 95, max 60 and offset 10 give CalibrationValue 25. SendCalibration
            // later sends (25 + 60 + 10) * 10 = 950.
            calibrationValue = hl - this.max - this.hlToSpl;
        }

        protected override void Stop(StandardCommunication.IStandardCommunication comm)
        {
            if (this.running && comm.Connected)
            {
                StandardCommunication.Parameters p = this.GetParametersOnOff(0);
                comm.SendCommand(this.GetCommand(),ref p);
            }
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        #endregion

        #region Private

        private void SendCalibration()
        {
            // Reverses the subtraction in Start; the result is sent in tenths and truncated to a
            // short.
            double hl = this.calibrationValue + this.max + this.hlToSpl;

            StandardCommunication.Parameters p = this.GetParameters(true);
            // The four shorts after the common header are a write flag of 1, the hearing level, a
            // 0 and an on flag of 1.
            p.Write((short)1);
            p.Write((short)(hl * 10));
            p.Write((short)0);
            p.Write((short)1);
            this.hardware.Communication.SendCommand(this.GetCommand(), ref p);
        }

        private StandardCommunication.Parameters GetParametersOnOff(short onOffFlag)
        {
            // The on and off messages do not throw for an unmapped transducer type, so a message
            // with an Undefined or Unknown type can still be sent.
            StandardCommunication.Parameters p = this.GetParameters(false);
            p.Write((short)0);
            p.Write((short)0);
            p.Write((short)0);
            p.Write(onOffFlag);
            return p;
        }

        private StandardCommunication.Parameters GetParameters(bool throwException)
        {
            var typeToSend = Common.TitanHardware.Calibration.ImpedanceSetup.ToHardwareType(this.transducerType);
            if (typeToSend == HwTransducerType.Undefined || typeToSend == HwTransducerType.Unknown)
            {
                if (throwException)
                {
                    throw new NotSupportedException();
                }
            }
            // Common header: hardware transducer type, hardware output, stimulus parameter, and
            // calibration level in tenths of a dB.
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            p.Write((short)typeToSend);
            p.Write((short)Common.TitanHardware.Calibration.ImpedanceSetup.ToHardwareOutput(this.output));
            p.Write(GetStimulusParameter());
            p.Write((short)(CalibrationLevel * 10d));
            return p; 
        }

        private short GetStimulusParameter()
        {
            switch (this.Signal)
            {
                case SignalType.NarrowBandNoise:
                case SignalType.Tone:
                    // Narrow-band noise and tone send the frequency in Hz; the other signals send
                    // a fixed code.
                    return (short)Frequency;
                case SignalType.LowPass: return 2; //speced value for Chirp
                case SignalType.HighPass: return 4;  //speced value for Noise
                case SignalType.Wideband: return 1; //speced value for Pulse
            }
            // Any signal type not listed above has no stimulus code and throws ArgumentException;
            // GetCommand does the same.
            throw new ArgumentException();
        }
        
        private ushort GetCommand()
        {
            switch (this.Signal)
            {
                case SignalType.NarrowBandNoise: return (ushort)Command.SetNarrowBandNoiseLevelCalibration;
                case SignalType.Tone: return (ushort)Command.SetPureToneLevelCalibration;
                
                case SignalType.LowPass :
                case SignalType.HighPass :
                case SignalType.Wideband :
                    return (ushort)Command.SetNoiseAndOtherStimulusLevelCalibration;
            }
            throw new ArgumentException();
        }

        #endregion
    }
}
