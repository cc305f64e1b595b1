using ZenveNo.GeneralHardware;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware {
    /// <summary>
    /// All titan hardwares must implement this interface
    /// </summary>
    internal interface IHardware {
        /// <summary>
        /// Forward messages to Titan hardware (not likely a good interface)
        /// </summary>
        IStandardCommunication Communication { get; set; }
        /// <summary>
        /// Reflects the physical link, such as USB; it does not say whether a measurement is
        /// running.
        /// </summary>
        bool Connected { get; } // Is the hardware connected (i.e usb connection)
        IMeasurement RunningMeasurement { get; set; }
        /// <summary>
        /// Returns the hardware's implementation of the requested interface type T.
        /// </summary>
        T GetInterface<T>();
    }
}
