// Stand-in for the Bluetooth search of the device's transport: there is no Bluetooth here, and a search finds nothing.
namespace ZenveNo.StandardCommunication.Bluetooth
{
    /// <summary>
    /// Reports no Bluetooth; a search ends at once without finding a device.
    /// </summary>
    internal class BluetoothManager : IBluetoothManager
    {
        public bool IsBluetoothAvailable
        {
            get { return false; }
        }

        public void DiscoverAsync()
        {
            DiscoverDone();
        }

        public void AbortDiscover()
        {
        }

        public event DeviceFoundDelegate DeviceFound = delegate { };

        public event DiscoverDoneDelegate DiscoverDone = delegate { };
    }
}
