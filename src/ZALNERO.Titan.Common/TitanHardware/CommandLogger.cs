/*
 * Stands in for a device connection and records the commands a measurement would send. Each
 * SendCommand writes the command number and the Parameters8 data of its parameters to the given
 * stream through a BinaryWriter. It reports itself as connected with serial 0, finds no devices,
 * and ignores event receivers without ever returning one, so no device events reach a measurement
 * run against it. Bulk transfers throw NotSupportedException, and several information properties
 * throw when read.
 */
using System;
using System.Collections.Generic;
using ZenveNo.StandardCommunication;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal class CommandLogger : IStandardCommunication
    {
        public CommandLogger(Stream logStream)
        {
            // The writer and the stream must stay open while commands are logged; nothing in this
            // class closes them.
            writer = new BinaryWriter(logStream);
            stream = logStream;
        }

        private Stream stream;
        private BinaryWriter writer;

        public string HardwareTypeId
        {
            get { return ""; }
        }

        public IList<long> FindDevices()
        {
            return new long[0];
        }

        public bool Connect(long serial)
        {
            return true;
        }

        public void Disconnect()
        {
        }

        public bool Connected
        {
            get { return true; }
        }

        public long Serial
        {
            get { return 0; }
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            // BinaryWriter writes the command number as two little-endian bytes, followed by the
            // parameter data; the parameters themselves are left as passed in.
            writer.Write(command);
            writer.Write(parameters.Parameters8);
        }

        /// <summary>
        /// Only the plain command form can be logged; both bulk overloads throw.
        /// </summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            throw new NotSupportedException("Bulk data cannot be sent when using the command-logger.");
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            throw new NotSupportedException("Bulk data cannot be received when using the command-logger.");
        }

        /// <summary>
        /// Receivers are discarded, so GetEventReicever and GetRealtimeEventReicever return null
        /// for every command.
        /// </summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
        }

        public void SetEventReceiver(ushort command, NewRealtimeEventDelegate eventReciever)
        {
        }

        public System.Collections.Generic.IEnumerable<ushort> GetKnownEvents()
        {
            yield break;
        }

        public NewEventDelegate GetEventReicever(ushort command)
        {
            return null;
        }

        public NewRealtimeEventDelegate GetRealtimeEventReicever(ushort command)
        {
            return null;
        }

        public void RemoveEventReceiver(ushort command)
        {
        }

        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        public event SurpriseRemovedDelegate SurpriseRemoved;

        public UnknownEventDelegate UnknownEvent
        {
            // Reading throws, while setting silently discards the value.
            get { throw new Exception("The method or operation is not implemented."); }
            set { }
        }

        public ProductInformation ProductInformation
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public int DataInSize
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public int DataOutSize
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void SendDummyEventResponses(ushort command)
        {
        }

        public T GetInterface<T>() where T : class
        {
            return null;
        }
    }
}
