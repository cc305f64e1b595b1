namespace ZenveNo.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// Measures the impedance of the ABRIS electrodes.
    /// </summary>
    public interface IElectrodeImpedanceTest : IMeasurement
    {
        event NewImpedanceMeasuredDelegate NewImpedanceMeasured;
    }
}
