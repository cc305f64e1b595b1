using System.Collections.Generic;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// A device (or its simulation): connection, measurements and the device's services.
    /// </summary>
    public interface IGeneralHardware
    {
        /// <summary>
        /// Serial numbers of the devices found.
        /// </summary>
        IList<long> DetectedHardware { get; }

        /// <summary>
        /// Serial number of the connected device; throws HardwareNotConnectedException when none is.
        /// </summary>
        long Serial { get; }

        bool Connected { get; }

        /// <summary>
        /// Connects to the device with this serial number (0: any device).
        /// </summary>
        bool Connect(long serialNumber);

        void Disconnect();

        ConnectionType ConnectionType { get; }

        string ProductName { get; }

        /// <summary>
        /// A new measurement of the interface type T, or default(T) when the hardware has none.
        /// </summary>
        T CreateMeasurement<T>();

        /// <summary>
        /// The measurement that is running, or null.
        /// </summary>
        IMeasurement RunningMeasurement { get; }

        /// <summary>
        /// The hardware's service of the interface type T, or default(T) when it has none.
        /// </summary>
        T GetInterface<T>();

        /// <summary>
        /// Whether this device (its firmware) supports the named feature.
        /// </summary>
        bool GetFeatureSupported(string name);

        /// <summary>
        /// The connection to a connected device was lost.
        /// </summary>
        event ConnectionLostDelegate ConnectionLost;
    }
}
