using ZenveNo.GeneralHardware;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Information about the Titan device specific specifications (such as magic sweeps and no. of sweep pairs)
    /// should go here. IDeviceSpecs interface.
    /// </summary>
    internal class DeviceSpecs : IDeviceSpecs
    {
        public T GetSpecifications<T>()
        {
            // Class and struct types get default(T); only interfaces are looked up.
            if (!typeof(T).IsInterface)
            {
                return default(T);
            };
            if (typeof(T) == typeof(ZenveNo.GeneralHardware.OAE.IDPSpecs))
            {
                // Each call builds a new DPSpecs on the hardware given at construction. Other
                // interfaces get null.
                return (T)(object)new Oae.DPSpecs(hardware);
            }
            return default(T);
        }

        private readonly IHardware hardware;

        public DeviceSpecs(IHardware hardware)
        {
            this.hardware = hardware;
        }
    }
}
