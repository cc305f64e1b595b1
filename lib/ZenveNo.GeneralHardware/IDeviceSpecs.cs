namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Specifications of the device (measurement limits and the like), by the interface type asked for.
    /// </summary>
    public interface IDeviceSpecs
    {
        /// <summary>
        /// The specifications of the given interface type (e.g. IDPSpecs); default when the device has none.
        /// </summary>
        T GetSpecifications<T>();
    }
}
