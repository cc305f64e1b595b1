namespace ZALNERO.Titan.Common.Simulated
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.StandardCommunication;
    using ZALNERO.Titan.Common.TitanHardware;

    /// <summary>
    /// The simulated device's command channel. It answers as a device with a probe and an
    /// interface shoulder box with a contra phone and an insert phone: the plugged parts, their
    /// serial numbers, the clock, the versions, the setup block and the calibration date, and it
    /// keeps what is written there (cable, shoulder box type, serial numbers, clock, setup,
    /// calibration date); it sends the events that end a calibration save and a card format, and
    /// reports the parts to a new listener and after a change. Every other command goes to the
    /// plain channel.
    /// </summary>
    internal sealed class SimulatedDeviceCommunication : IStandardCommunication
    {
        private readonly IStandardCommunication channel;
        private readonly Dictionary<ushort, NewEventDelegate> eventReceivers = new Dictionary<ushort, NewEventDelegate>();

        private short probeStatus = 1;
        private ShoulderBoxStatus shoulderBoxStatus = ShoulderBoxStatus.Interface;
        private HwTransducerType probeType = HwTransducerType.IowProbe;
        private HwTransducerType contraType = HwTransducerType.TDH39;
        private HwTransducerType headsetType = HwTransducerType.EarTone3A;
        private bool contraControlLocked;

        /// <summary>
        /// Serial numbers of main unit, probe, shoulder box and cable (UnitType order).
        /// </summary>
        private readonly int[] serialNumbers = new int[4];

        /// <summary>
        /// The device clock's difference to the PC clock.
        /// </summary>
        private TimeSpan clockOffset;

        /// <summary>
        /// The setup block: length, version, language, power-up protocol, power-down and power-off
        /// times (s), Bluetooth connection, altitude, printer MAC (6 bytes), printer serial,
        /// Bluetooth baud rate, data format.
        /// </summary>
        private byte[] setup;

        /// <summary>
        /// Packed date of the last calibration (0: never calibrated).
        /// </summary>
        private uint calibrationDate;

        public SimulatedDeviceCommunication(IStandardCommunication channel)
        {
            this.channel = channel;

            var block = new MemoryStream();
            var writer = new BinaryWriter(block);
            writer.Write((byte)25);
            writer.Write((byte)1);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write((short)120);
            writer.Write((short)300);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write(new byte[6]);
            writer.Write(0);
            writer.Write(115200);
            writer.Write((byte)0);
            setup = block.ToArray();
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            // The command's values are read from the start of the block.
            var request = parameters;
            request.ResetPosition();
            switch ((Command)command)
            {
                case Command.GetHardwareConfig:
                    parameters = Answer(0, 0, probeStatus, (short)shoulderBoxStatus);
                    break;
                case Command.GetTransducerTypes:
                    // Probe, contra, chassis (none) and headset.
                    parameters = Answer(0, 0, (short)probeType, (short)contraType, (short)HwTransducerType.Undefined, (short)headsetType);
                    break;
                case Command.GetHardwareAndTransducerConfig:
                    parameters = PartsStatus();
                    break;
                case Command.SetTransducerType:
                    // The cable decides where the transducer is plugged: bone (contra), headset or none.
                    var transducerType = (HwTransducerType)request.ReadInt16();
                    switch ((CableType)request.ReadInt16())
                    {
                        case CableType.Bone:
                            contraType = transducerType;
                            headsetType = HwTransducerType.Undefined;
                            contraControlLocked = false;
                            break;
                        case CableType.Headset:
                            contraType = HwTransducerType.Undefined;
                            headsetType = transducerType;
                            contraControlLocked = false;
                            break;
                        default:
                            contraType = HwTransducerType.Undefined;
                            headsetType = HwTransducerType.Undefined;
                            contraControlLocked = true;
                            break;
                    }
                    parameters = new Parameters();
                    break;
                case Command.SetShoulderBoxModelId:
                    shoulderBoxStatus = (ShoulderBoxStatus)request.ReadInt16();
                    parameters = new Parameters();
                    // The device reports its parts after the change.
                    Raise(Events.ProbeShoulderBoxStatus, PartsStatus());
                    break;
                case Command.GetSerialNumber:
                    parameters = new Parameters();
                    foreach (int serialNumber in serialNumbers)
                        parameters.Write(serialNumber);
                    parameters.ResetPosition();
                    break;
                case Command.SetSerialNumber:
                    int serial = request.ReadInt32();
                    serialNumbers[request.ReadInt16()] = serial;
                    parameters = new Parameters();
                    break;
                case Command.GetRtcDateTime:
                    var now = DateTime.Now + clockOffset;
                    parameters = new Parameters();
                    parameters.Write((byte)(now.Year - 2000));
                    parameters.Write((byte)now.Month);
                    parameters.Write((byte)now.Day);
                    parameters.Write((byte)now.Hour);
                    parameters.Write((byte)now.Minute);
                    parameters.Write((byte)now.Second);
                    parameters.ResetPosition();
                    break;
                case Command.SetDateTime:
                    var set = new DateTime(request.ReadByte() + 2000, request.ReadByte(), request.ReadByte(),
                        request.ReadByte(), request.ReadByte(), request.ReadByte());
                    clockOffset = set - DateTime.Now;
                    parameters = new Parameters();
                    break;
                case Command.GetVersions:
                    // Hardware 1.0, processor and signal processor firmware 5 and 1 (firmware 1.5.1, which
                    // runs every test the modules set up), firmware dates unknown.
                    parameters = new Parameters();
                    parameters.Write((byte)1);
                    parameters.Write((byte)0);
                    parameters.Write((byte)5);
                    parameters.Write((byte)1);
                    parameters.ResetPosition();
                    break;
                case Command.SetTimeOfCalibration:
                    calibrationDate = request.ReadUInt32();
                    parameters = new Parameters();
                    break;
                case Command.GetTimeOfCalibration:
                    // The main unit's, the probe's and the shoulder box's dates.
                    parameters = new Parameters();
                    parameters.Write(calibrationDate);
                    parameters.Write(calibrationDate);
                    parameters.Write(calibrationDate);
                    parameters.ResetPosition();
                    break;
                case Command.LoadFlashWithCalibDataFromDSP:
                    // The write request (0, 1) is answered with the event that the data is saved.
                    bool write = request.ReadInt16() == 0 && request.ReadInt16() == 1;
                    parameters = new Parameters();
                    if (write)
                        Raise(Events.CalibrationDataSaved, new Parameters());
                    break;
                case Command.FormatSDCard:
                    // The card is formatted at once.
                    parameters = new Parameters();
                    Raise(Events.FormateringFinished, new Parameters());
                    break;
                default:
                    channel.SendCommand(command, ref parameters);
                    break;
            }
        }

        /// <summary>
        /// Sends a device event to its receiver, if one is set.
        /// </summary>
        private void Raise(Events deviceEvent, Parameters parameters)
        {
            NewEventDelegate receiver;
            if (eventReceivers.TryGetValue((ushort)deviceEvent, out receiver) && receiver != null)
                receiver((ushort)deviceEvent, parameters, null, 0);
        }

        /// <summary>
        /// The status of the plugged parts as the device reports it (answer and event).
        /// </summary>
        private Parameters PartsStatus()
        {
            return Answer(probeStatus, (short)shoulderBoxStatus, (short)ShortExtensionCableStatus.Absent,
                (short)probeType, (short)contraType, (short)headsetType, (short)(contraControlLocked ? 1 : 0));
        }

        private static Parameters Answer(params short[] values)
        {
            var answer = new Parameters();
            foreach (short value in values)
            {
                answer.Write(value);
            }
            answer.ResetPosition();
            return answer;
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            if ((Command)command == Command.SetSetup)
            {
                var block = new byte[dataLength];
                sendData.Read(block, 0, dataLength);
                setup = block;
                parameters = new Parameters();
                return;
            }
            channel.SendCommand(command, ref parameters, sendData, dataLength);
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            if ((Command)command == Command.GetSetup)
            {
                receiveData.Write(setup, 0, setup.Length);
                parameters = new Parameters();
                return;
            }
            channel.SendCommand(command, ref parameters, receiveData);
        }

        public IList<long> FindDevices()
        {
            return channel.FindDevices();
        }

        public bool Connect(long serial)
        {
            return channel.Connect(serial);
        }

        public void Disconnect()
        {
            channel.Disconnect();
        }

        public bool Connected
        {
            get { return channel.Connected; }
        }

        public long Serial
        {
            get { return channel.Serial; }
        }

        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            eventReceivers[command] = eventReciever;
            channel.SetEventReceiver(command, eventReciever);
            // The device reports its parts to a new listener.
            if (command == (ushort)Events.ProbeShoulderBoxStatus)
                Raise(Events.ProbeShoulderBoxStatus, PartsStatus());
        }

        public void RemoveEventReceiver(ushort command)
        {
            eventReceivers.Remove(command);
            channel.RemoveEventReceiver(command);
        }

        public TimeoutHandlerDelegate TimeoutHandler
        {
            get { return channel.TimeoutHandler; }
            set { channel.TimeoutHandler = value; }
        }

        public ProductInformation ProductInformation
        {
            get { return channel.ProductInformation; }
        }

        public int DataOutSize
        {
            get { return channel.DataOutSize; }
        }

        public T GetInterface<T>() where T : class
        {
            return channel.GetInterface<T>();
        }
    }
}
