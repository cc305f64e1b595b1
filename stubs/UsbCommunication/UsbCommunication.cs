// Stand-in for the device's USB transport: the device is not rebuilt, so it finds no device and says so.
using System.Collections.Generic;
using System.IO;
using ZenveNo.StandardCommunication;

namespace ZenveNo.UsbCommunication
{
    /// <summary>
    /// The USB channel to the devices of one product id. This stand-in finds none: FindDevices is
    /// empty, Connect fails and every command throws DeviceNotFoundException.
    /// </summary>
    public class UsbCommunication : IStandardCommunication
    {
        private readonly int productId;

        public UsbCommunication(int productId)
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
            return null;
        }

        private DeviceNotFoundException NoDevice()
        {
            return new DeviceNotFoundException(string.Format("No USB device with product id 0x{0:X4} is connected.", productId));
        }
    }
}
