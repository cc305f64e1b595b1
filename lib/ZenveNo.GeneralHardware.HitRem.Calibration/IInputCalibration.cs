using ZenveNo.GeneralHardware.Audiometer;

namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// Calibration of the input channels.
    /// </summary>
    public interface IInputCalibration : IMeasurement
    {
        double InputVoltage { get; }

        int InputCount { get; }

        int Input { get; set; }

        int Level { get; set; }

        short Offset { get; set; }

        short Thd { get; set; }

        float Gain { get; set; }

        event NewDistorsionMeasurementDelegate NewMeasurement;

        event VuMeterDelegate VuMeterData;
    }
}
