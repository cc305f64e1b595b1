// Stand-in for the device's command channel in simulation: it accepts every command and answers with empty parameters.
using System.Collections.Generic;
using System.IO;

namespace ZenveNo.StandardCommunication.Tools
{
    /// <summary>
    /// A command channel with no device behind it, for the simulated hardware: one device (serial
    /// 1) is always found, every command is accepted and answered with an all-zero parameter block,
    /// bulk answers are empty, and no event ever arrives. It computes nothing itself; the simulated
    /// measurements make their own data.
    /// </summary>
    public class SimulatedCommunication : IStandardCommunication
    {
        private readonly string hardwareTypeId;
        private bool connected;
        private long serial;

        public SimulatedCommunication(string hardwareTypeId)
        {
            this.hardwareTypeId = hardwareTypeId;
        }

        public IList<long> FindDevices()
        {
            return new long[] { 1 };
        }

        public bool Connect(long serial)
        {
            this.serial = serial;
            connected = true;
            return true;
        }

        public void Disconnect()
        {
            connected = false;
        }

        public bool Connected
        {
            get { return connected; }
        }

        public long Serial
        {
            get { return serial; }
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            parameters = new Parameters();
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            parameters = new Parameters();
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            parameters = new Parameters();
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
            get { return new ProductInformation("Simulation", hardwareTypeId); }
        }

        public int DataOutSize
        {
            get { return Parameters.Size; }
        }

        public T GetInterface<T>() where T : class
        {
            return null;
        }
    }
}
