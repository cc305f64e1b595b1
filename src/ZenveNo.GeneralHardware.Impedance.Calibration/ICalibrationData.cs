/*
 * Declares paired get and set operations for calibration data of the mainboard, shoulder box,
 * probe and preamp transducer, plus combined variants; each takes a path and returns nothing.
 */
namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    public interface ICalibrationData
    {
        void GetMainboardCalibrationData(string path);
        void GetShoulderBoxCalibrationData(string path);
        void GetProbeCalibrationData(string path);
        void GetPreAmpTransducerCalibrationData(string path);
        /// <summary>
        /// The interface does not require the "All" variants to be built from the four per-part
        /// calls.
        /// </summary>
        void GetAllCalibrationData(string path);
        void SetMainboardCalibrationData(string path);
        void SetShoulderBoxCalibrationData(string path);
        void SetProbeCalibrationData(string path);
        void SetPreAmpTransducerCalibrationData(string path);
        void SetAllCalibrationData(string path);
    }
}
