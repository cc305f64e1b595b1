/*
 * Several IStandardCommunication channels act as one channel here. FindDevices gathers the serials
 * of all channels. Connect remembers the channel that accepted the serial in current, and
 * commands, Serial, ProductInformation and DataOutSize all go through it. Event receivers and the
 * timeout handler are pushed to every channel, because it is not known ahead which one will
 * connect. Members that need a connection throw DeviceNotFoundException through Current while none
 * is held.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenveNo.StandardCommunication.Tools
{
    /// <summary>
    /// Presents several channels (e.g. one per USB product id) as one: it finds the devices of all
    /// of them and talks through the one that connected.
    /// </summary>
    public class MultiCommunication : IStandardCommunication
    {
        /// <summary>
        /// With no arguments this array is empty, so FindDevices returns an empty list and Connect
        /// always returns false.
        /// </summary>
        private readonly IStandardCommunication[] channels;
        private IStandardCommunication current;
        private TimeoutHandlerDelegate timeoutHandler;

        public MultiCommunication(params IStandardCommunication[] channels)
        {
            this.channels = channels;
        }

        public IList<long> FindDevices()
        {
            // Serials are joined in channel order; a device that two channels report appears
            // twice.
            return channels.SelectMany(channel => channel.FindDevices()).ToList();
        }

        /// <summary>
        /// The channels are tried in order; the first that connects is used from then on.
        /// </summary>
        public bool Connect(long serial)
        {
            // Disconnecting first means a failed Connect leaves nothing connected, even if a
            // channel was connected before. FirstOrDefault stops at the first true: with channels
            // A and B, if A.Connect returns false and B.Connect true, current is B.
            Disconnect();
            current = channels.FirstOrDefault(channel => channel.Connect(serial));
            return current != null;
        }

        public void Disconnect()
        {
            if (current != null)
                current.Disconnect();
            current = null;
        }

        public bool Connected
        {
            // The null check lets this be read while disconnected, where members that use Current
            // would throw.
            get { return current != null && current.Connected; }
        }

        public long Serial
        {
            get { return Current.Serial; }
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            Current.SendCommand(command, ref parameters);
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            Current.SendCommand(command, ref parameters, sendData, dataLength);
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            Current.SendCommand(command, ref parameters, receiveData);
        }

        /// <summary>
        /// Receivers are set on every channel, so they hold whichever one connects.
        /// </summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            foreach (IStandardCommunication channel in channels)
                channel.SetEventReceiver(command, eventReciever);
        }

        public void RemoveEventReceiver(ushort command)
        {
            foreach (IStandardCommunication channel in channels)
                channel.RemoveEventReceiver(command);
        }

        public TimeoutHandlerDelegate TimeoutHandler
        {
            get { return timeoutHandler; }
            set
            {
                // The value is kept so the getter can return it, and it is set on every channel,
                // connected or not.
                timeoutHandler = value;
                foreach (IStandardCommunication channel in channels)
                    channel.TimeoutHandler = value;
            }
        }

        public ProductInformation ProductInformation
        {
            get { return Current.ProductInformation; }
        }

        public int DataOutSize
        {
            get { return Current.DataOutSize; }
        }

        public T GetInterface<T>() where T : class
        {
            // Returns null instead of throwing while no channel is connected.
            return current == null ? null : current.GetInterface<T>();
        }

        private IStandardCommunication Current
        {
            get
            {
                if (current == null)
                    throw new DeviceNotFoundException();
                return current;
            }
        }
    }
}
