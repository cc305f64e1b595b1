namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Specifications of the device (measurement limits and the like), by the interface type asked for.
    /// </summary>
    public interface IDeviceSpecs
    {
    }
}
