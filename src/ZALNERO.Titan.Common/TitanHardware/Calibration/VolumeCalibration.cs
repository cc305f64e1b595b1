/*
 * Runs one volume calibration as a single request-reply exchange. Start sends SetVolumeCalibration
 * with the frequency, the cavity size and a flag of 1, then reads the reply back from the same
 * Parameters object. It raises VolumeCalibrationResult with the float in that reply and reports
 * the measurement ended, then sends the same command again with the flag set to 0. Frequency and
 * CavitySize must be set before starting, since Start reads the fields directly. No streamed
 * hardware data is used, so ProcessHardwareMeasurement throws.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.StandardCommunication;
using MeasurementInterface = ZenveNo.GeneralHardware.Impedance.Calibration.IVolumeCalibration;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    internal class VolumeCalibration : MeasurementBase, IVolumeCalibration
    {
       

        public int frequency;
        public CavitySize cavitySize;

        public int Frequency { get { return frequency; } set { frequency = value; } }
        public CavitySize CavitySize { get { return cavitySize; } set { cavitySize = value; } }

        public event VolumeCalibrationResultDelegate VolumeCalibrationResult = delegate { };
        public event Action<CalibrationResult> CalibrationComplete = delegate { };

        public VolumeCalibration(IHardware hardware)
            : base(hardware)
        {
        }

        /// <summary>
        /// Only these four names report as supported; any other name falls through to false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "SensorType":
                case "CalibrationPressure":
                case "0":
                case "-200":
                    return true;
            }
            return false;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(MeasurementInterface); }
        }

        public override int MeasurementId
        {
            get { return 1073872900; }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            Parameters param = new Parameters();
            // Frequency and cavity size are written as 16-bit values, so both must fit in a short.
            param.Write((short)frequency);
            param.Write((short)cavitySize);
            param.Write((short)1);
            comm.SendCommand((ushort)Command.SetVolumeCalibration, ref param);

            // The reply comes back in param: two shorts are skipped and the float after them is
            // the calibration result, so this read order must match the reply layout.
            param.ReadInt16(); // Frequency.
            param.ReadInt16(); // Cavity size.
            VolumeCalibrationResult(param.ReadSingle());
            // The result and the end of the measurement are reported before the closing command
            // with flag 0 is sent.
            MeasurementEnded(ErrorCode.NoError);

            param.Clear();
            param.Write((short)frequency);
            param.Write((short)cavitySize);
            param.Write((short)0);
            comm.SendCommand((ushort)Command.SetVolumeCalibration, ref param);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // Do nothing.
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }
    }
}
