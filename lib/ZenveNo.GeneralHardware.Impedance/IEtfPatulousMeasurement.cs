namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Eustachian tube function with a patulous tube: the admittance while the patient breathes.
    /// </summary>
    public interface IEtfPatulousMeasurement : IMeasurement
    {
        int Duration { get; set; }

        event NewEtfPatulousMeasurementDelegate NewMeasurement;

        event EtfPatulousMeasurementStartDelegate EtfPatulousMeasurementStart;

        bool AutoStart { get; set; }
    }
}
