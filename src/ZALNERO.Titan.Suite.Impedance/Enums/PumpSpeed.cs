namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Pump speed of a pressure sweep.
    /// </summary>
    public enum PumpSpeed
    {
        PumpSpeedSlow,
        PumpSpeedMedium,
        PumpSpeedFast,
        PumpSpeedFast2
    }
}
