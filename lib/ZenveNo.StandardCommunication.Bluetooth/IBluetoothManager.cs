namespace ZenveNo.StandardCommunication.Bluetooth
{
    /// <summary>
    /// A device found by a Bluetooth search.
    /// </summary>
    public delegate void DeviceFoundDelegate(string name, long serial);

    /// <summary>
    /// A Bluetooth search has ended.
    /// </summary>
    public delegate void DiscoverDoneDelegate();

    /// <summary>
    /// Searches for devices over Bluetooth; the Bluetooth channel hands it out (GetInterface).
    /// </summary>
    public interface IBluetoothManager
    {
        bool IsBluetoothAvailable { get; }

        /// <summary>
        /// Starts a search; DeviceFound reports each device and DiscoverDone the end.
        /// </summary>
        void DiscoverAsync();

        void AbortDiscover();

        event DeviceFoundDelegate DeviceFound;

        event DiscoverDoneDelegate DiscoverDone;
    }
}
