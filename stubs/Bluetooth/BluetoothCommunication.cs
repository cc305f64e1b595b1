// Stand-in for the device's Bluetooth transport: the device is not rebuilt, so it finds no device and says so.
using System.Collections.Generic;
using System.IO;

namespace ZenveNo.StandardCommunication.Bluetooth
{
    /// <summary>
    /// The Bluetooth channel to the devices of one product id. This stand-in finds none: FindDevices
    /// is empty, Connect fails, every command throws DeviceNotFoundException, and its manager
    /// reports that no Bluetooth is available.
    /// </summary>
    public class BluetoothCommunication : IStandardCommunication
    {
        private readonly int productId;
        private readonly BluetoothManager manager = new BluetoothManager();

        public BluetoothCommunication(int productId)
        {
            this.productId = productId;
        }

        public IList<long> FindDevices()
        {
            return new long[0];
        }

        public bool Connect(long serial)
        {
            return false;
        }

        public void Disconnect()
        {
        }

        public bool Connected
        {
            get { return false; }
        }

        public long Serial
        {
            get { throw NoDevice(); }
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            throw NoDevice();
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            throw NoDevice();
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            throw NoDevice();
        }

        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
        }

        public void RemoveEventReceiver(ushort command)
        {
        }

        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        public ProductInformation ProductInformation
        {
            get { throw NoDevice(); }
        }

        public int DataOutSize
        {
            get { throw NoDevice(); }
        }

        public T GetInterface<T>() where T : class
        {
            return manager as T;
        }

        private DeviceNotFoundException NoDevice()
        {
            return new DeviceNotFoundException(string.Format("No Bluetooth device with product id 0x{0:X4} is connected.", productId));
        }
    }
}
