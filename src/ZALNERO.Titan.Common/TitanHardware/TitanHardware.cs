using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.StandardCommunication;
using ZenveNo.StandardCommunication.Bluetooth;
using ZenveNo.StandardCommunication.Tools;
using ZALNERO.Titan.Common.TitanHardware.Auxiliary;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// The Titan device. It reaches the unit through its USB channels (the two product ids the
    /// unit has had) and its Bluetooth channel, turns the command and event ids into the channel's
    /// numbers, and hands out the device's services by interface type.
    /// </summary>
    internal class TitanHardware : GenericHardware, IGeneralHardware, ICommunicationControl, IFileStorage, IBoot, ILoggerManager
    {
        private const int IaProductId = 0x0003;
        private const int DratelioProductId = 0x100E;

        private readonly IStandardCommunication bluetoothComm;
        private readonly HardwareSetup hardwareSetup;
        private readonly VersionInfo versionInfo;
        private readonly DeviceSync deviceSync;
        private readonly DataManager dataManager;
        private readonly ProtocolList protocolList;
        private readonly CalibrationData calibrationData;
        private readonly PuretoneTest puretoneTest;
        private readonly BluetoothSetup bluetoothSetup;
        private readonly ProbeStatusMonitor probeStatusMonitor;
        private readonly SetTestEar setTestEar;
        private readonly ShoulderBoxButton shoulderBoxButton;
        private readonly TitanButtons titanButtons;
        private readonly MaximalReader maximalReader;
        private readonly CalibrationInformation calibrationInformation;
        private readonly IDeviceSpecs deviceSpecs;

        /// <summary>
        /// Opens the unit on any of its channels: USB with either product id, or Bluetooth.
        /// </summary>
        public TitanHardware()
        {
            bluetoothComm = HardwareLogic.CreateBluetoothHardware();
            comm = new MultiCommunication(
                HardwareLogic.CreateUsbHardware(IaProductId),
                HardwareLogic.CreateUsbHardware(DratelioProductId),
                bluetoothComm);

            PcConnectionType = PcConnectionType.PcControlled;
            license.Communication = comm;

            hardwareSetup = new HardwareSetup(this);
            versionInfo = new VersionInfo();
            // The data manager is created before the services that look it up through
            // GetInterface (the protocol list).
            dataManager = new DataManager(this);
            deviceSync = new DeviceSync(this, new TitanPatientLoadSaveStrategy(this), new TitanProtocolLoadSaveStrategy(this));
            protocolList = new ProtocolList(this);
            calibrationData = new CalibrationData(this);
            puretoneTest = new PuretoneTest(this);
            bluetoothSetup = new BluetoothSetup(this);
            probeStatusMonitor = new ProbeStatusMonitor(this);
            setTestEar = new SetTestEar(this);
            shoulderBoxButton = new ShoulderBoxButton(this);
            titanButtons = new TitanButtons(this);
            maximalReader = new MaximalReader(this, probeStatusMonitor);
            calibrationInformation = new CalibrationInformation(this);
            deviceSpecs = new DeviceSpecs(this);
        }

        /// <summary>
        /// Opens the unit on the USB channel of one product id only.
        /// </summary>
        public TitanHardware(int pid)
            : this()
        {
            comm = HardwareLogic.CreateUsbHardware(pid);
            license.Communication = comm;
        }

        #region Statics: command and event ids

        /// <summary>
        /// Sends a command; on return parameters holds the device's answer.
        /// </summary>
        internal static void SendCommand(IStandardCommunication comm, Command command, ref Parameters parameters)
        {
            comm.SendCommand((ushort)command, ref parameters);
        }

        /// <summary>
        /// Sets the receiver of an event; null removes it.
        /// </summary>
        internal static void SetEventReceiver(IStandardCommunication comm, Events deviceEvent, NewEventDelegate eventReceiver)
        {
            comm.SetEventReceiver((ushort)deviceEvent, eventReceiver);
        }

        internal static void RemoveEventReceiver(IStandardCommunication comm, Events deviceEvent)
        {
            comm.RemoveEventReceiver((ushort)deviceEvent);
        }

        /// <summary>
        /// The device's packed date: the low word holds the date (year from 1980 in bits 9 and up,
        /// month in bits 5 to 8, day in bits 0 to 4), the high word the time (hours in bits 11 and
        /// up, minutes in bits 5 to 10, seconds over two in bits 0 to 4). A value that makes no
        /// date (such as 0) throws ArgumentOutOfRangeException.
        /// </summary>
        internal static DateTime ReadRawDate(uint rawDate)
        {
            int date = (int)(rawDate & 0xFFFF);
            int time = (int)(rawDate >> 16);
            return new DateTime(
                (date >> 9) + 1980, (date >> 5) & 0x0F, date & 0x1F,
                time >> 11, (time >> 5) & 0x3F, (time & 0x1F) * 2);
        }

        /// <summary>
        /// Packs a date as ReadRawDate reads it; odd seconds are lost.
        /// </summary>
        internal static uint WriteRawDate(DateTime dateTime)
        {
            uint date = (uint)(((dateTime.Year - 1980) << 9) + (dateTime.Month << 5) + dateTime.Day);
            uint time = (uint)((dateTime.Hour << 11) + (dateTime.Minute << 5) + dateTime.Second / 2);
            return (time << 16) | date;
        }

        /// <summary>
        /// The image as the device stores it: a bitmap of width by height with the image scaled
        /// into it and a small cross at each point (the points are in the stored bitmap's pixels).
        /// </summary>
        internal static Stream ConvertImage(int width, int height, Image image, Point[] points)
        {
            MemoryStream stream = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    if (image != null)
                    {
                        graphics.DrawImage(image, 0, 0, width, height);
                    }
                    foreach (Point point in points)
                    {
                        graphics.DrawLine(Pens.Black, point.X - 2, point.Y, point.X + 2, point.Y);
                        graphics.DrawLine(Pens.Black, point.X, point.Y - 2, point.X, point.Y + 2);
                    }
                }
                bitmap.Save(stream, ImageFormat.Bmp);
            }
            stream.Position = 0;
            return stream;
        }

        #endregion

        #region Instance commands

        /// <summary>
        /// Sends a command on this hardware's channel. log puts it in the communication log when
        /// logging is enabled (ILoggerManager).
        /// </summary>
        internal void SendCommand(Command command, ref Parameters parameters, bool log)
        {
            Log(log, command);
            comm.SendCommand((ushort)command, ref parameters);
        }

        /// <summary>
        /// Sends a command whose answer carries bulk data, written to receiveData.
        /// </summary>
        internal void SendCommand(Command command, ref Parameters parameters, Stream receiveData)
        {
            Log(true, command);
            comm.SendCommand((ushort)command, ref parameters, receiveData);
        }

        /// <summary>
        /// Sends a command followed by dataLength bytes of bulk data read from sendData.
        /// </summary>
        internal void SendCommand(Command command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            Log(true, command);
            comm.SendCommand((ushort)command, ref parameters, sendData, dataLength);
        }

        internal void SetEventReceiver(Events deviceEvent, NewEventDelegate eventReceiver)
        {
            SetEventReceiver(comm, deviceEvent, eventReceiver);
        }

        internal void RemoveEventReceiver(Events deviceEvent)
        {
            RemoveEventReceiver(comm, deviceEvent);
        }

        #endregion

        /// <summary>
        /// How the PC works with the unit once connected (sent with SetPCConnection on Connect).
        /// </summary>
        public PcConnectionType PcConnectionType { get; set; }

        public event ConnectionEstablishedDelegate ConnectionEstablished;

        #region IGeneralHardware

        public IList<long> DetectedHardware
        {
            get { return comm.FindDevices(); }
        }

        public long Serial
        {
            get
            {
                if (!Connected)
                {
                    throw new HardwareNotConnectedException();
                }
                return comm.Serial;
            }
        }

        /// <summary>
        /// Connects to the unit with this serial number (0: the first one found) and tells it how
        /// the PC will work with it.
        /// </summary>
        public bool Connect(long serialNumber)
        {
            if (!comm.Connect(serialNumber))
            {
                return false;
            }

            Parameters parameters = new Parameters();
            parameters.Write((ushort)PcConnectionType);
            SendCommand(Command.SetPCConnection, ref parameters, true);

            versionInfo.Connect(this);
            CalibrationSetup.Connect(this);
            calibrationManager.Connect();

            if (ConnectionEstablished != null)
            {
                ConnectionEstablished();
            }
            return true;
        }

        public void Disconnect()
        {
            if (Connected)
            {
                calibrationManager.Disconnect();
                CalibrationSetup.Disconnect(this);

                Parameters parameters = new Parameters();
                parameters.Write((ushort)PcConnectionType.None);
                SendCommand(Command.SetPCConnection, ref parameters, true);
            }
            comm.Disconnect();
        }

        /// <summary>
        /// The channel the unit is connected on; None while it is not connected.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get
            {
                if (!Connected)
                {
                    return ConnectionType.None;
                }
                return bluetoothComm.Connected ? ConnectionType.Bluetooth : ConnectionType.Usb;
            }
        }

        public string ProductName
        {
            get
            {
                if (Connected && bluetoothComm.Connected)
                {
                    return Properties.Resources.BT__PID_0003;
                }
                return Properties.Resources.USB__PID_0003;
            }
        }

        /// <summary>
        /// The device class knows of no optional features.
        /// </summary>
        public bool GetFeatureSupported(string name)
        {
            return false;
        }

        public event ConnectionLostDelegate ConnectionLost;

        /// <summary>
        /// The device's own measurements are built here with this hardware; calibration
        /// measurements and the rest go to GenericHardware.
        /// </summary>
        public override T CreateMeasurement<T>()
        {
            Type t = typeof(T);
            if (t == typeof(ITympMeasurement)) return (T)(object)new TympMeasurement(this);
            if (t == typeof(IReflexMeasurement)) return (T)(object)new ReflexMeasurement(this);
            if (t == typeof(IDecayMeasurement)) return (T)(object)new DecayMeasurement(this);
            if (t == typeof(ILatencyMeasurement)) return (T)(object)new LatencyMeasurement(this);
            if (t == typeof(IEtfPerforatedMeasurement)) return (T)(object)new EtfPerforatedMeasurement(this);
            if (t == typeof(IEtfPatulousMeasurement)) return (T)(object)new EtfPatulousMeasurement(this);
            if (t == typeof(ISweptProbeToneMeasurement)) return (T)(object)new SweptProbeToneMeasurement(this);
            if (t == typeof(IManualTympMeasurement)) return (T)(object)new Impedance.ManualTympMeasurement(this);
            if (t == typeof(IWideBandTympMeasurement)) return (T)(object)new Impedance.WBT.WideBandTympMeasurement(this);
            if (t == typeof(IWideBandAbsorbanceMeasurement)) return (T)(object)new Impedance.WBT.WideBandAbsorbanceMeasurement(this);
            if (t == typeof(IWideBandReflexMeasurement)) return (T)(object)new Impedance.WBT.WideBandReflexMeasurement(this);
            if (t == typeof(IABRISMeasurement)) return (T)(object)new ABRIS.ABRISMeasurement(this);
            if (t == typeof(ITEOAEMeasurement)) return (T)(object)new TEOAE.TEOAEMeasurement(this);
            if (t == typeof(ZenveNo.GeneralHardware.Auxiliary.Calibration.IClickMonitorCalibration)) return (T)(object)new ClickMonitorCalibration(this);
            if (t == typeof(IWideBandCalibration)) return (T)(object)new WideBandCalibration(this);
            return base.CreateMeasurement<T>();
        }

        /// <summary>
        /// The device's services that GenericHardware does not serve; every call hands out the same
        /// instance.
        /// </summary>
        public override T GetInterface<T>()
        {
            Type t = typeof(T);
            if (t == typeof(IDeviceSync)) return (T)(object)deviceSync;
            if (t == typeof(IDataManagement)) return (T)(object)dataManager;
            if (t == typeof(IProtocolList)) return (T)(object)protocolList;
            if (t == typeof(ICalibrationData)) return (T)(object)calibrationData;
            if (t == typeof(IHardwareSetup) || t == typeof(IRealTimeClock) || t == typeof(IForcedSaving)) return (T)(object)hardwareSetup;
            if (t == typeof(IVersionInfo)) return (T)(object)versionInfo;
            if (t == typeof(IPuretoneTest)) return (T)(object)puretoneTest;
            if (t == typeof(IBluetoothSetup)) return (T)(object)bluetoothSetup;
            if (t == typeof(IBluetoothManager)) return (T)(object)bluetoothComm.GetInterface<IBluetoothManager>();
            if (t == typeof(ILocalSettings)) return (T)(object)LocalSettings.Instance;
            if (t == typeof(ILoggerManager) || t == typeof(IBoot)) return (T)(object)this;
            if (t == typeof(IProbeStatusMonitor)) return (T)(object)probeStatusMonitor;
            if (t == typeof(ISetTestEar)) return (T)(object)setTestEar;
            if (t == typeof(IShoulderBoxButton)) return (T)(object)shoulderBoxButton;
            if (t == typeof(ITitanButtons)) return (T)(object)titanButtons;
            if (t == typeof(IMaximalReader)) return (T)(object)maximalReader;
            if (t == typeof(ZenveNo.GeneralHardware.HardwareCalibration.ICalibrationInformation)) return (T)(object)calibrationInformation;
            if (t == typeof(IDeviceSpecs)) return (T)(object)deviceSpecs;
            return base.GetInterface<T>();
        }

        #endregion

        #region IFileStorage

        /// <summary>
        /// Reads a whole file of the device (full file id: directory in the upper 16 bits).
        /// </summary>
        public Stream ReadFile(int fileId)
        {
            MemoryStream stream = new MemoryStream();
            Parameters parameters = new Parameters();
            parameters.Write(fileId);
            SendCommand(Command.ReadFile, ref parameters, stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Writes the whole stream to a file of the device; fileId 0 creates a new file of the
        /// given type. Returns the file's id.
        /// </summary>
        public int WriteFile(Stream data, int fileId, FileType type)
        {
            Parameters parameters = new Parameters();
            parameters.Write(fileId);
            parameters.Write((ushort)type);
            parameters.Write((ushort)(fileId == 0 ? FileWriteMode.NewFile : FileWriteMode.OverwriteFile));
            SendCommand(Command.WriteFile, ref parameters, data, (int)(data.Length - data.Position));

            uint result = parameters.ReadUInt32();
            if (result == (uint)FileError.DiskIsFull || result == (uint)FileError.FileNotFound || result == (uint)FileError.OutOfRange)
            {
                throw new IOException(((FileError)result).ToString());
            }
            return fileId == 0 ? (int)result : fileId;
        }

        public void DeleteFile(int fileId)
        {
            Parameters parameters = new Parameters();
            parameters.Write(fileId);
            SendCommand(Command.DeleteFile, ref parameters, true);
        }

        public void DeleteDirectory(int directoryId)
        {
            Parameters parameters = new Parameters();
            parameters.Write(directoryId);
            SendCommand(Command.DeleteDirectory, ref parameters, true);
        }

        public DeviceSync Device
        {
            get { return deviceSync; }
        }

        #endregion

        #region IBoot

        /// <summary>
        /// Boots the signal processor with the program of the module's measurement group; the
        /// external group (the calibration pages) gets the calibration program.
        /// </summary>
        public void Boot(MeasurementGroup measurementGroup)
        {
            BootProgram program;
            switch (measurementGroup)
            {
                case MeasurementGroup.Memo: program = BootProgram.Impedance; break;
                case MeasurementGroup.MS: program = BootProgram.ABRIS; break;
                case MeasurementGroup.OAE: program = BootProgram.OAE; break;
                case MeasurementGroup.TEOAE: program = BootProgram.TEOAE; break;
                case MeasurementGroup.External: program = BootProgram.Calibration; break;
                default: throw new ArgumentOutOfRangeException("measurementGroup");
            }

            Parameters parameters = new Parameters();
            parameters.Write((byte)program);
            SendCommand(Command.BootDsp, ref parameters, true);
            BootedModuleId = measurementGroup;
            IsDeviceBooted = true;
        }

        public bool IsDeviceBooted { get; private set; }

        public MeasurementGroup BootedModuleId { get; private set; }

        public void Reset()
        {
            Parameters parameters = new Parameters();
            SendCommand(Command.ResetMcu, ref parameters, true);
            IsDeviceBooted = false;
        }

        #endregion

        #region ILoggerManager

        public event LoggerDelegate Loggers;

        public bool EnableLogging { get; set; }

        private void Log(bool log, Command command)
        {
            if (log && EnableLogging && Loggers != null)
            {
                Loggers(string.Format(CultureInfo.InvariantCulture, "Command {0} (0x{1:X4})", command, (int)command));
            }
        }

        #endregion
    }
}
