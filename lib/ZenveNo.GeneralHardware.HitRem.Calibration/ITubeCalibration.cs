/*
 * Probe tube calibration between an output and the reference and measuring inputs. Results arrive
 * per frequency through NewMeasurement.
 */
namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// Calibration of a probe tube.
    /// </summary>
    public interface ITubeCalibration : IMeasurement
    {
        OutputTransducer OutputTransducer { get; set; }

        InputTransducer RefenceTransducer { get; set; }

        InputTransducer MeasuringTransducer { get; set; }

        event FrequencyMeasurementDelegate NewMeasurement;

        int[] Frequencies { get; }

        /// <summary>
        /// This curve is read-only here, whereas ICouplerCalibration lets its curve be set.
        /// </summary>
        double[] CalibrationCurve { get; }

        bool IsLocalData { get; }

        void DeleteLocalData();

        void Save();
    }
}
