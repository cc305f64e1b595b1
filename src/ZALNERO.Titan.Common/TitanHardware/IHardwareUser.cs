using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware {

    /// <summary>
    /// All titan hardwares must implement this interface
    /// </summary>
    internal interface IHardwareUser {
        /// <summary>
        /// Called with the hardware to attach to; Disconnect takes the same instance to detach.
        /// </summary>
        void Connect(TitanHardware hardware);
        void Disconnect(TitanHardware hardware);
    }
}
