using System.Collections.Generic;
using System.IO;

namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// The command channel to a device: each command is a 16-bit code with a block of parameters
    /// that the device answers in place; events from the device reach the receiver set for their code.
    /// </summary>
    public interface IStandardCommunication
    {
        /// <summary>
        /// Serial numbers of the devices that can be connected.
        /// </summary>
        IList<long> FindDevices();

        /// <summary>
        /// Connects to the device with this serial number (0: the first one found).
        /// </summary>
        bool Connect(long serial);

        void Disconnect();

        bool Connected { get; }

        long Serial { get; }

        /// <summary>
        /// Sends a command; on return parameters holds the device's answer, read from position 0.
        /// </summary>
        void SendCommand(ushort command, ref Parameters parameters);

        /// <summary>
        /// Sends a command followed by dataLength bytes of bulk data read from sendData.
        /// </summary>
        void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength);

        /// <summary>
        /// Sends a command whose answer carries bulk data, which is written to receiveData.
        /// </summary>
        void SendCommand(ushort command, ref Parameters parameters, Stream receiveData);

        /// <summary>
        /// Sets the receiver of the events with this code; null removes it.
        /// </summary>
        void SetEventReceiver(ushort command, NewEventDelegate eventReciever);

        void RemoveEventReceiver(ushort command);

        /// <summary>
        /// Called when an answer is late; returning true keeps waiting for it, false gives up.
        /// </summary>
        TimeoutHandlerDelegate TimeoutHandler { get; set; }

        ProductInformation ProductInformation { get; }

        /// <summary>
        /// Largest number of bulk bytes sent with one command.
        /// </summary>
        int DataOutSize { get; }

        /// <summary>
        /// Further services of the channel (such as the Bluetooth manager), or null.
        /// </summary>
        T GetInterface<T>() where T : class;
    }
}
