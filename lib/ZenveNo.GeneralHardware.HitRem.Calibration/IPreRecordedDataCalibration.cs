/*
 * Pre-recorded coupler data for the chosen input transducer. It is reported per frequency through
 * NewSweepMeasurement and can be read as an array.
 */
namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// Pre-recorded coupler data.
    /// </summary>
    public interface IPreRecordedDataCalibration : IMeasurement
    {
        InputTransducer InputTransducer { get; set; }

        event FrequencyMeasurementDelegate NewSweepMeasurement;

        int[] Frequencies { get; }

        double[] PreRecordedData { get; }

        void DeletePreRecordedData();
    }
}
