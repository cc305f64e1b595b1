namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The admittance while the probe tone frequency is swept at a fixed pressure.
    /// </summary>
    public interface ISweptProbeToneMeasurement : IMeasurement
    {
        double Pressure { get; set; }

        int StartFrequency { get; set; }

        int StopFrequency { get; set; }

        SweepType SweepType { get; set; }

        int LinearResolution { get; set; }

        int OctaveResolution { get; set; }

        event NewSweptProbeToneMeasurementDelegate NewMeasurement;

        event SweptProbeToneResultDelegate SweptProbeToneResult;
    }
}
