// Stand-in for the device's USB transport: the device is not rebuilt, so it finds no device and says so (see StandInDevice for the one setting that presents a device).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ZenveNo.StandardCommunication;
using ZenveNo.StandardCommunication.Tools;

namespace ZenveNo.UsbCommunication
{
    /// <summary>
    /// The USB channel to the devices of one product id. This stand-in finds none: FindDevices is
    /// empty, Connect fails and every command throws DeviceNotFoundException. When the environment
    /// variable STANDIN_USB_DEVICE holds this channel's product id (decimal, or hex as 0x100E), it
    /// presents one device whose command channel is the plain SimulatedCommunication: it accepts
    /// every command and answers with empty parameters.
    /// </summary>
    public class UsbCommunication : IStandardCommunication
    {
        /// <summary>
        /// The setting that lets the stand-in present one device: the product id it answers on.
        /// </summary>
        public const string StandInDevice = "STANDIN_USB_DEVICE";

        private readonly int productId;
        private SimulatedCommunication device;

        public UsbCommunication(int productId)
        {
            this.productId = productId;
        }

        public IList<long> FindDevices()
        {
            return Device == null ? new long[0] : Device.FindDevices();
        }

        public bool Connect(long serial)
        {
            return Device != null && Device.Connect(serial);
        }

        public void Disconnect()
        {
            if (device != null)
                device.Disconnect();
        }

        public bool Connected
        {
            get { return Device != null && Device.Connected; }
        }

        public long Serial
        {
            get { return ConnectedDevice.Serial; }
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            ConnectedDevice.SendCommand(command, ref parameters);
        }

        /// <summary>
        /// The bulk bytes are taken from sendData as a transport writes them out.
        /// </summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            IStandardCommunication channel = ConnectedDevice;
            sendData.Read(new byte[dataLength], 0, dataLength);
            channel.SendCommand(command, ref parameters, sendData, dataLength);
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            ConnectedDevice.SendCommand(command, ref parameters, receiveData);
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
            get { return ConnectedDevice.ProductInformation; }
        }

        public int DataOutSize
        {
            get { return ConnectedDevice.DataOutSize; }
        }

        public T GetInterface<T>() where T : class
        {
            return null;
        }

        /// <summary>
        /// The stand-in device while the setting names this product id, else null.
        /// </summary>
        private SimulatedCommunication Device
        {
            get
            {
                string value = Environment.GetEnvironmentVariable(StandInDevice);
                if (value == null || ParseProductId(value) != productId)
                    return null;
                return device ?? (device = new SimulatedCommunication(string.Format("USB stand-in 0x{0:X4}", productId)));
            }
        }

        private IStandardCommunication ConnectedDevice
        {
            get
            {
                if (!Connected)
                    throw NoDevice();
                return device;
            }
        }

        private static int ParseProductId(string value)
        {
            int id;
            value = value.Trim();
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id) ? id : -1;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id : -1;
        }

        private DeviceNotFoundException NoDevice()
        {
            return new DeviceNotFoundException(string.Format("No USB device with product id 0x{0:X4} is connected.", productId));
        }
    }
}
