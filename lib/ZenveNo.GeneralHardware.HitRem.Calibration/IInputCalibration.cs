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

        /// <summary>
        /// The frequency step (Hz) between the values of a spectrum.
        /// </summary>
        double FftFrequencyStep { get; }

        /// <summary>
        /// A new spectrum of each input (a row per input).
        /// </summary>
        event ZenveNo.GeneralHardware.HardwareCalibration.NewFftDelegate NewFft;
    }
}
