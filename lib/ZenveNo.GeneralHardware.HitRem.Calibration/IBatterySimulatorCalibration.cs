namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// The battery simulator: test voltage and impedance, measured current.
    /// </summary>
    public interface IBatterySimulatorCalibration : IMeasurement
    {
        double TestVoltage { get; set; }

        double TestImpedance { get; set; }

        event BatteryCurrentDelegate BatteryCurrent;
    }
}
