/*
 * Wide band tympanogram settings and events. The settings cover the pressure sweep from
 * StartPressure to StopPressure, the stimulus level, the data resolution and the norm box on the
 * display. The events carry the wide band data, the tympanogram values per probe frequency, the
 * raw clicks and the calibration clicks.
 */
namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Wide band tympanometry: the absorbance over frequency while the pressure is swept.
    /// </summary>
    public interface IWideBandTympMeasurement : IMeasurement
    {
        WideBandTympFrequency TympFrequency { get; set; }

        TympPumpSpeed PumpSpeed { get; set; }

        double StartPressure { get; set; }

        double StopPressure { get; set; }

        Age ClientAge { get; set; }

        double StimulusLevel { get; set; }

        PostMeasurementPressureMode PostMeasurementpressureMode { get; set; }

        double PostMeasurementPressure { get; set; }

        /// <summary>
        /// The converter in this namespace takes a count of bands per octave. At 24 it yields 107
        /// band centres, from 376 Hz up to 8000 Hz.
        /// </summary>
        OctaveResolution OctaveResolution { get; set; }

        WbtViewingOption ViewingOption { get; set; }

        double MinPressureNormBox { get; set; }

        double MaxPressureNormBox { get; set; }

        double MinComplianceNormBox { get; set; }

        double MaxComplianceNormBox { get; set; }

        event NewWideBandTympMeasurementDelegate NewMeasurement;

        /// <summary>
        /// This is the same delegate type as ITympMeasurement.EarVolumeMeasurement, so one handler
        /// method fits both.
        /// </summary>
        event TympEarVolumeDelegate EarVolume;

        event ClearWideBandTympData ClearData;

        event WideBandTymp3DtValueDelegate NewTympValues;

        event WideBandTympanometryDataDelegate NewWBTDataValues;

        bool SaveCurve { get; set; }

        event WideBandTympanometryRawClickDelegate NewRawClick;

        event NewCalibrationClickData NewCalibrationClickData;

        bool AutoStart { get; set; }
    }
}
