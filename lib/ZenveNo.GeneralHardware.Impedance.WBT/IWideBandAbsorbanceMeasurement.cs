/*
 * Measures wide band absorbance at one Pressure, from StartFrequency to StopFrequency, with a
 * given OctaveResolution and StimulusLevel. Results arrive through NewMeasurement, while
 * admittance, time data, calibration clicks and reflex pressure levels each have their own event.
 */
namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wide band absorbance at one pressure.
    /// </summary>
    public interface IWideBandAbsorbanceMeasurement : IMeasurement
    {
        double Pressure { get; set; }

        int StartFrequency { get; set; }

        int StopFrequency { get; set; }

        int OctaveResolution { get; set; }

        double StimulusLevel { get; set; }

        event NewWideBandAbsorbanceMeasurement NewMeasurement;

        Age ClientAge { get; set; }

        bool SaveCurve { get; set; }

        event NewAdmittanceData NewAdmittanceData;

        event NewTimeData NewTimeData;

        event NewCalibrationClickData NewCalibrationClickData;

        event ReflexPressureLevelDelegate ReflexPressureLevel;

        bool AutoStart { get; set; }
    }
}
