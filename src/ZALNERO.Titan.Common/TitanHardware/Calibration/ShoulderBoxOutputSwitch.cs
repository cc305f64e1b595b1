namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// Position of the shoulder box output switch; PuretoneTest sends it to the device as a 16-bit
    /// value with SetSBOutputSwitch.
    /// </summary>
    internal enum ShoulderBoxOutputSwitch : short
    {
    }
}
