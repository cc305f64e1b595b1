/*
 * Callback signatures raised by the impedance measurement interfaces. Several interfaces share the
 * same signature, so changing one signature reaches every interface that uses it. The Auxiliary
 * namespace is imported for ShoulderBoxStatus.
 */
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Used by the NewMeasurement events of both ITympMeasurement and IManualTympMeasurement.
    /// </summary>
    public delegate void NewTympMeasurementDelegate(double pressure, double impedance, double phase);

    public delegate void TympResultDelegate(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient);

    public delegate void TympPressureDelegate(double actualPressure, double targetPressure);

    /// <summary>
    /// ITympMeasurement and the wide band tympanogram use this type. IManualTympMeasurement
    /// declares Action&lt;double&gt; instead, so an instance of one delegate type cannot be added
    /// directly to the other event.
    /// </summary>
    public delegate void TympEarVolumeDelegate(double volume);

    /// <summary>
    /// Raised through IReflexMeasurement.NewMeasurement and through the NewReflexMeasurement events
    /// of the decay and latency measurements.
    /// </summary>
    public delegate void NewReflexMeasurementDelegate(int time, double impedance, double stimulusLevel, double pressureLevel);

    /// <summary>
    /// Shared by IReflexMeasurement and IWideBandReflexMeasurement.
    /// </summary>
    public delegate void EndOfSubReflexDelegate(bool reflexDetected, double meanOfArea, double deviation);

    public delegate void ReflexPressureLevelDelegate(double pressureLevel);

    public delegate void NewDecayMeasurementDelegate(double value);

    public delegate void NewLatencyMeasurementDelegate(double latency);

    public delegate void ReflexStartDelegate(double level, double pressure);

    public delegate void NewEtfPatulousMeasurementDelegate(int time, double compliance);

    public delegate void EtfPatulousMeasurementStartDelegate();

    public delegate void NewEtfPerforatedMeasurementDelegate(int time, double pressure);

    public delegate void EustaticTubeOpenDelegate(int time, double pressure);

    public delegate void EustaticTubeClosedDelegate(int time, double pressure);

    public delegate void NewSweptProbeToneMeasurementDelegate(int frequency, double impedance, double phase);

    public delegate void SweptProbeToneResultDelegate(int crossOverFrequency);

    public delegate void NewMaximalsAvailebelDelegate(ShoulderBoxStatus shoulderBoxStatus);

    public delegate void ShoulderBoxButtonPushedDeletage();

    public delegate void TitanButtonEarSidePushedDelegate(Ear earSide);

    public delegate void TitanF1ButtonPushedDelegate(TitanF1Text text);

    public delegate void TitanF2ButtonPushedDelegate(TitanF2Text text);

    public delegate void TitanF3ButtonPushedDelegate(TitanF3Text text);
}
