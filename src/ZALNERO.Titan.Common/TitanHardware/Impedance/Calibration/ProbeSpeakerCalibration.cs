/*
 * Calibrates the probe speaker and reports the probe microphone gain through the
 * SetProbeToneAndMicLevelCalibration command. Each message holds five shorts: frequency, a write
 * flag, a level correction in tenths of a dB relative to a 105 dB reference, a gain flag and an on
 * flag. Start reads the stored correction and gain. Setting CalibrationValue writes a new
 * correction, and CalculateGain asks the device to measure the gain. Values are checked against
 * the shared CalibrationNorms, and events are raised when they fall outside the norm range.
 */
using System;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using StandardCommunication = ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration
{
    class ProbeSpeakerCalibration : MeasurementBase, IProbeSpeakerCalibration
    {
        /// <summary>
        /// Correction values are stored on the device as offsets from this level, so a
        /// CalibrationValue of 97.5 goes out as (105 - 97.5) * 10 = 75.
        /// </summary>
        private const double ReferenceLevel = 105;

        private double calibrationValue;
        private readonly Common.TitanHardware.Calibration.CalibrationNorms calibrationNorms;
        /// <summary>
        /// Last range classification that was reported, so CalibrationValueRangeChanged fires only
        /// on a change.
        /// </summary>
        private ErrorRange calibrationErrorRange;

        #region Events

        public event ProbeMichrophoneResultDelegate ProbeMichrophoneResult;
        public event ProbeMichrophoneGainOutOfRangeDelegate ProbeMichrophoneGainOutOfRange;
        public event CalibrationValueRangeChangedDelegate CalibrationValueRangeChanged;

        #endregion


        public ProbeSpeakerCalibration(IHardware hardware)
            : base(hardware)
        {
            this.calibrationNorms = Common.TitanHardware.Calibration.CalibrationNorms.Instance;
        }

        #region IProbeCalibration-Members

        public int Frequency
        {
            get;set;            
        }

        public double CalibrationLevel
        {
            get
            {
                // Fixed at 85 dB; setting any other value throws.
                return 85;
            }
            set
            {
                if (value != 85)
                {
                    throw new NotSupportedException("Only 85 dB calibration level is supported.");
                }
            }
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
                StandardCommunication.Parameters p = new StandardCommunication.Parameters();
                p.Write((short)this.Frequency);
                p.Write((short)1);
                // Convert.ToInt16 rounds to the nearest short, using banker's rounding for ties,
                // and throws OverflowException when the result falls outside the short range.
                p.Write(Convert.ToInt16((ReferenceLevel - value) * 10));
                p.Write((short)0);
                p.Write((short)1);
                this.hardware.Communication.SendCommand((ushort)Command.SetProbeToneAndMicLevelCalibration, ref p);

                // The value is sent before the check below, so a value outside the norms is still
                // written. rangeNorm is the bound that was crossed, or 0 when the value is within
                // range.
                ErrorRange errorRange = ErrorRange.None;
                double rangeNorm = 0;
                if (this.calibrationValue < this.calibrationNorms.GetProbeSpeakerCalibrationNormMin(this.Frequency))
                {
                    errorRange = ErrorRange.Low;
                    rangeNorm = this.calibrationNorms.GetProbeSpeakerCalibrationNormMin(this.Frequency);
                }
                else if (this.calibrationValue > this.calibrationNorms.GetProbeSpeakerCalibrationNormMax(Frequency))
                {
                    errorRange = ErrorRange.High;
                    rangeNorm = this.calibrationNorms.GetProbeSpeakerCalibrationNormMax(this.Frequency);
                }

                // Subscribers hear only transitions, for example None to Low, and not each write
                // that stays in the same range.
                if (errorRange != this.calibrationErrorRange)
                {
                    this.calibrationErrorRange = errorRange;
                    if (this.CalibrationValueRangeChanged != null)
                    {
                        this.CalibrationValueRangeChanged(this.calibrationErrorRange, rangeNorm);
                    }
                }
            }
        }
        
        public void CalculateGain()
        {
            // The frequency is taken once so that the norm lookups below use the frequency that
            // was measured.
            int frequency = this.Frequency;
            
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            p.Write((short)this.Frequency);
            // Write flag 0 and gain flag 1 ask for a gain measurement with the current correction,
            // which is not stored.
            p.Write((short)0);
            p.Write(Convert.ToInt16((ReferenceLevel - this.calibrationValue) * 10));
            p.Write((short)1);
            p.Write((short)1);
            this.hardware.Communication.SendCommand((ushort)Command.SetProbeToneAndMicLevelCalibration, ref p);
            
            // The reply holds three shorts before the gain, which is read as a single-precision
            // float.
            p.ReadInt16();
            p.ReadInt16();            
            p.ReadInt16();
            float gain = p.ReadSingle();

            if (this.ProbeMichrophoneResult != null)
            {
                this.ProbeMichrophoneResult(gain);
            }

            //Check range
            var minNorm = this.calibrationNorms.GetProbeMicrophoneGainNormMin(frequency);
            // The low and high checks run one after another, and each raises
            // ProbeMichrophoneGainOutOfRange with the norm it failed.
            if (gain < minNorm)
            {
                if (this.ProbeMichrophoneGainOutOfRange != null)
                {
                    this.ProbeMichrophoneGainOutOfRange(ErrorRange.Low, minNorm);
                }
            }
            var maxNorm = this.calibrationNorms.GetProbeMicrophoneGainNormMax(frequency);
            if (gain > maxNorm)
            {
                if (this.ProbeMichrophoneGainOutOfRange != null)
                {
                    this.ProbeMichrophoneGainOutOfRange(ErrorRange.High, maxNorm);
                }
            }
        }

        #endregion

        #region ICalibrationMeasurement-Members

        public void UpdateConfiguration()
        {
            // Calls the inherited parameterless Start so the current Frequency is read again from
            // the device.
            Start();
        }

        #endregion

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
            }
            return false;
        }

        #region CMeasurement

        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IProbeSpeakerCalibration);
            }
        }

        public override int MeasurementId
        {
            get
            {
                return (int)(ZenveNo.GeneralHardware.Hardware.Measurements.ProbeSpeakerCalibration);
            }
        }
               
        protected override void Start(StandardCommunication.IStandardCommunication comm, bool commandLogMode)
        {
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            // All flags are 0 except the on flag, so the device turns the tone on and returns its
            // stored values without changing them.
            p.Write((short)this.Frequency);
            p.Write((short)0);            
            p.Write((short)0);
            p.Write((short)0);
            p.Write((short)1);
            comm.SendCommand((ushort)Command.SetProbeToneAndMicLevelCalibration, ref p);

            p.ReadInt16();
            p.ReadInt16();            
            // The third reply short is the stored correction in tenths. For example, 50 becomes
            // 5.0 and then CalibrationValue 105 - 5.0 = 100. A stored 0 stays 0 instead of
            // becoming 105.
            this.calibrationValue = p.ReadInt16() / 10d;
            if (this.calibrationValue == 0d)
            {
                this.calibrationValue = 0d;
            }
            else
            {
                this.calibrationValue = ReferenceLevel - this.calibrationValue;
            }
            
            float gain = p.ReadSingle();
            if (this.ProbeMichrophoneResult != null)
            {
                this.ProbeMichrophoneResult(gain);
            }
        }

        protected override void Stop(StandardCommunication.IStandardCommunication comm)
        {
            // The off command is sent only when the base class marks the measurement as running
            // and the link is still connected.
            if (this.running && comm.Connected)
            {
                StandardCommunication.Parameters p = new StandardCommunication.Parameters();
                p.Write((short)this.Frequency);
                p.Write((short)0);
                p.Write((short)0);
                p.Write((short)0);
                p.Write((short)0);
                comm.SendCommand((ushort)Command.SetProbeToneAndMicLevelCalibration, ref p);
            }
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        #endregion
    }
}
