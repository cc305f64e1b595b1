/*
 * Callback types for the wide band measurements: tympanometry, absorbance, reflex data and
 * signals, admittance, time data, raw clicks and calibration clicks.
 */
namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    public delegate void NewWideBandTympMeasurementDelegate(WideBandTympSinglePressure data);

    /// <summary>
    /// Passes a frequency array with absorbance values, along with the measured pressure and the
    /// counts of measured and rejected clicks.
    /// </summary>
    public delegate void NewWideBandAbsorbanceMeasurement(double[] frequencies, double[] absorbance, double measuredPressure, int measuredClicks, int rejectedClicks, int pressureDifference);

    public delegate void NewWideBandReflexMeasurement(double[] frequencies, double[] absorbanceData, int startTime, int endTime, double[] reflexData, int stimulusLevel);

    public delegate void NewWideBandRefelxSignal(int startTime, int endTime, double[] minimumSignalStrength, double[] maximumSignalStrength, int stimulusLevel);

    public delegate void ReflexStartDelegate(double level, double pressure);

    public delegate void EndOfSubReflexDelegate(bool reflexDetected, double meanOfArea, double deviation);

    /// <summary>
    /// Takes no arguments; it only signals that wide band tympanometry data should be cleared.
    /// </summary>
    public delegate void ClearWideBandTympData();

    public delegate void WideBandTymp3DtValueDelegate(WideBandTymp3DtValues data);

    public delegate void WideBandTympanometryDataDelegate(int resonanceFrequency, double earVolume, int absorbancePeakPressure);

    public delegate void WideBandTympanometryRawClickDelegate(int[] click, int pressure);

    /// <summary>
    /// The admittance as two arrays, one of magnitudes and one of angles.
    /// </summary>
    public delegate void NewAdmittanceData(double[] magnitude, double[] angle);

    public delegate void NewTimeData(int[] timeData);

    /// <summary>
    /// Carries a raw calibration click together with the tube's geometry and the probe's serial
    /// number and hardware and firmware versions.
    /// </summary>
    public delegate void NewCalibrationClickData(int[] clickData, bool largeDiameter, bool longTube, float tubeDiameter, int probeSN, short hwVersion, short fwVersion);
}
