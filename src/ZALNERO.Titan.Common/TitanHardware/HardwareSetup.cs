/*
 * Caches the device's general settings and version information and exposes them by name through a
 * string-keyed indexer. Load fills the cache from two device commands: a binary setup record read
 * from a stream, and a version reply read from the parameter list. Save writes the same record and
 * version data back, so Load should run first to fill the fields the indexer does not expose. The
 * real-time clock and forced-saving properties skip the cache and talk to the device on every get
 * and set.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ZenveNo.StandardCommunication;
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware
{
    class HardwareSetup : IHardwareSetup, IRealTimeClock, IForcedSaving
    {
        /// <summary>
        /// This is the owner of the communication link. Load skips all work when it is null, but
        /// the other members call through it directly.
        /// </summary>
        private TitanHardware hardware;

        private HardwareLanguage language;
        private StartMode autoStart;
        private UInt32 sleepModeTime;
        private UInt16 powerDownTime;
        private UInt16 powerOffTime;
        private PrinterType printer;
        private Byte[] printerMac;
        private Byte altitude;
        private String MCUVersion;
        private String DSPVersion;
        private String hardwareVersion;
        private String firmwareVersion;
        private DateTime mcuFirmwareDateTime;
        private DateTime dspFirmwareDateTime;

        /// <summary>
        /// These setup-record fields are not exposed by the indexer; they are kept so Save can
        /// write back the values Load read.
        /// </summary>
        private Byte length;
        private Byte version;
        private Byte powerUpProtocol;
        private Byte blueToothConnection;
        private Int32 printerSerial;
        private Int32 BTBaudRate;
        private Byte dataFormat;

        /// <summary>
        /// Maps each indexer name to the boxed type its setter expects, so callers can tell which
        /// type to pass.
        /// </summary>
        private readonly Dictionary<string, Type> valueTypes = new Dictionary<string, Type>();

        #region Constructor

        public HardwareSetup(TitanHardware hardware)
        {
            this.hardware = hardware;
            // The strings and the MAC array must be non-null before the GetType calls below,
            // because GetType on a null field throws NullReferenceException. Value-type and enum
            // fields work at their default values.
            MCUVersion = String.Empty;
            DSPVersion = String.Empty;
            hardwareVersion = String.Empty;
            firmwareVersion = String.Empty;
            printerMac = new Byte[6];

            valueTypes.Add("Language", language.GetType());
            valueTypes.Add("AutoStart", autoStart.GetType());
            valueTypes.Add("SleepModeTime", sleepModeTime.GetType());
            valueTypes.Add("PowerDownTime", powerDownTime.GetType());
            valueTypes.Add("PowerOffTime", powerOffTime.GetType());
            valueTypes.Add("Printer", printer.GetType());
            valueTypes.Add("PrinterMac", printerMac.GetType());
            valueTypes.Add("PrinterSerial", printerSerial.GetType());
            valueTypes.Add("Altitude", altitude.GetType());
            valueTypes.Add("MCUVersion", MCUVersion.GetType());
            valueTypes.Add("DSPVersion", DSPVersion.GetType());
            valueTypes.Add("HardwareVersion", hardwareVersion.GetType());
            valueTypes.Add("FirmwareVersion", firmwareVersion.GetType());
            valueTypes.Add("mcuFirmwareDateTime", mcuFirmwareDateTime.GetType());
            valueTypes.Add("dspFirmwareDateTime", dspFirmwareDateTime.GetType());

            
        }

        #endregion

        #region IHardwareSetup

        public IDictionary<string, Type> ValueTypes
        {
            get { return valueTypes; }
        }

        /// <summary>
        /// Names are case-sensitive string matches, and any name not listed throws
        /// NotSupportedException on both get and set.
        /// </summary>
        public object this[string name]
        {
            get
            {
                switch (name)
                {
                    case "Language":
                        return language;

                    case "AutoStart":
                        return autoStart;

                    case "SleepModeTime":
                        return sleepModeTime;

                    case "PowerOffTime":
                        return powerOffTime;

                    case "PowerDownTime":
                        return powerDownTime;

                    case "Printer":
                        return printer;

                    case "PrinterMac":
                        return printerMac;

                    case "PrinterSerial":
                        return printerSerial;

                    case "Altitude":
                        return altitude;

                    case "MCUVersion":
                        return MCUVersion;

                    case "DSPVersion":
                        return DSPVersion;

                    case "HardwareVersion":
                        return hardwareVersion;

                    case "FirmwareVersion":
                        // Built from the MCU and DSP versions rather than a stored value, so MCU
                        // "3" and DSP "7" read as "3.7".
                        return MCUVersion + "." + DSPVersion;
                    case "mcuFirmwareDateTime":
                        return mcuFirmwareDateTime;

                    case "dspFirmwareDateTime":
                        return dspFirmwareDateTime;


                    default:
                        throw new NotSupportedException("The value name is not supported by IHardwareSetup");
                }
            }

            set
            {
                // Each case unboxes with an exact-type cast, so the value must have the type
                // listed in ValueTypes. For example, a boxed int passed for PowerDownTime throws
                // InvalidCastException because it is not a UInt16.
                switch (name)
                {
                    case "Language":
                        language = (HardwareLanguage)value;
                        break;

                    case "AutoStart":
                        autoStart = (StartMode)value;
                        break;

                    case "SleepModeTime":
                        sleepModeTime = (UInt32)value;
                        break;

                    case "PowerDownTime":
                        powerDownTime = (UInt16)value;
                        break;

                    case "PowerOffTime":
                        powerOffTime = (UInt16)value;
                        break;

                    case "Printer":
                        printer = (PrinterType)value;
                        break;

                    case "PrinterMac":
                        printerMac = (Byte[])value;
                        break;

                    case "PrinterSerial":
                        printerSerial = (Int32)value;
                        break;

                    case "Altitude":
                        altitude = (byte)value;
                        break;

                    case "MCUVersion":
                        MCUVersion = (string)value;
                        break;

                    case "DSPVersion":
                        DSPVersion = (string)value;
                        break;

                    case "HardwareVersion":
                        hardwareVersion = (string)value;
                        break;

                    case "FirmwareVersion":
                        firmwareVersion = (string)value;
                        break;

                    case "mcuFirmwareDateTime":
                        mcuFirmwareDateTime = (DateTime)value;
                        break;

                    case "dspFirmwareDateTime":
                        dspFirmwareDateTime = (DateTime)value;
                        break;

                    default:
                        throw new NotSupportedException("The value name is not supported by IHardwareSetup");
                }
            }
        }

        /// <summary>
        /// Does nothing when no hardware is attached.
        /// </summary>
        public void Load()
        {
            if (hardware != null)
            {
                Parameters parameters = new Parameters();
                Stream stream = new MemoryStream();
                hardware.SendCommand(Command.GetSetup, ref parameters, stream);
                // Rewinds after the command filled the stream, so the reader starts at the first
                // reply byte.
                stream.Position = 0;
                BinaryReader reader = new BinaryReader(stream);
                // The setup record is read in a fixed little-endian layout of 25 bytes: four
                // single bytes, two 16-bit times, two bytes, a 6-byte MAC, two 32-bit values and a
                // final byte. Save writes the fields back in the same order.
                length = reader.ReadByte();
                version = reader.ReadByte();
                language = (HardwareLanguage)reader.ReadByte();
                powerUpProtocol = reader.ReadByte();
                // Read as signed and then cast, so a raw 0xFFFF becomes 65535 rather than -1.
                powerDownTime = (UInt16)reader.ReadInt16();
                powerOffTime = (UInt16)reader.ReadInt16();
                blueToothConnection = reader.ReadByte();
                altitude = reader.ReadByte();
                printerMac = reader.ReadBytes(6);
                printerSerial = reader.ReadInt32();
                BTBaudRate = reader.ReadInt32();
                dataFormat = reader.ReadByte();

                // The version reply arrives in the parameter list and is read in order: hardware
                // major and minor bytes, the MCU byte, the DSP byte, then two 32-bit firmware
                // dates, each sent as low and high 16-bit halves.
                TitanHardware.SendCommand(hardware.Communication, Command.GetVersions, ref parameters);
                // The operands are read left to right, so bytes 2 and 1 give hardware version
                // "2.1".
                hardwareVersion = parameters.Read<byte>().ToString() + "." + parameters.Read<byte>().ToString();
                MCUVersion = parameters.Read<byte>().ToString();
                DSPVersion = parameters.Read<byte>().ToString();

                UInt16 rawDateValue = parameters.Read<ushort>();
                UInt16 rawDateValueHi = parameters.Read<ushort>();
                // The low half comes first and the high half second, so high 0x0001 and low 0x0002
                // combine to 0x00010002.
                UInt32 rawDateValueLong = ((UInt32)rawDateValueHi << 16) + rawDateValue;
                try
                {
                    mcuFirmwareDateTime = TitanHardware.ReadRawDate(rawDateValueLong);
                }
                catch (ArgumentOutOfRangeException)
                {
                    mcuFirmwareDateTime = new DateTime();
                }


                rawDateValue = parameters.Read<ushort>();
                rawDateValueHi = parameters.Read<ushort>();
                rawDateValueLong = ((UInt32)rawDateValueHi << 16) + rawDateValue;

                try
                {
                    dspFirmwareDateTime = TitanHardware.ReadRawDate(rawDateValueLong);
                }
                catch (ArgumentOutOfRangeException)
                {

                    dspFirmwareDateTime = new DateTime();
                }
            }
        }

        /// <summary>
        /// Sends the setup record as one stream with its length passed to the command, then sends
        /// the version data through the parameter list.
        /// </summary>
        public void Save()
        {
            Parameters parameters = new Parameters();
            Stream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(length);
            writer.Write(version);
            writer.Write((Byte)language);
            writer.Write(powerUpProtocol);
            writer.Write(powerDownTime);
            writer.Write(powerOffTime);
            writer.Write(blueToothConnection);
            writer.Write(altitude);
            writer.Write(printerMac);
            writer.Write(printerSerial);
            writer.Write(BTBaudRate);
            writer.Write(dataFormat);
            stream.Position = 0;
            // The stream is rewound so sending starts at the first byte; its length is 25 bytes
            // when the MAC array holds 6.
            hardware.SendCommand(Command.SetSetup, ref parameters, stream, (int)stream.Length);

            // Reuses the parameter list after clearing whatever the SetSetup reply left in it.
            parameters.Clear();
            parameters.Write((UInt16)15);
            // hardwareVersion must hold a dot-separated major and minor, and each version string
            // must parse as a byte from 0 to 255. Otherwise Convert.ToByte throws FormatException
            // or OverflowException, or a missing dot throws IndexOutOfRangeException. Either way
            // this happens after the setup record has already been sent.
            string[] values = hardwareVersion.Split('.');
            parameters.Write(Convert.ToByte(values[0]));
            parameters.Write(Convert.ToByte(values[1]));
            parameters.Write(Convert.ToByte(MCUVersion));
            parameters.Write(Convert.ToByte(DSPVersion));
            // Each date goes back as a single 32-bit value, matching the two 16-bit halves Load
            // reassembles.
            UInt32 rawDateValue = TitanHardware.WriteRawDate(mcuFirmwareDateTime);
            parameters.Write(rawDateValue);
            rawDateValue = TitanHardware.WriteRawDate(dspFirmwareDateTime);
            parameters.Write(rawDateValue);

            TitanHardware.SendCommand(hardware.Communication, Command.SetVersions, ref parameters);
        }

        #endregion

        #region IRealTimeClock Members

        public DateTime DateTime
        {
            get
            {
                Parameters parameters = new Parameters();
                TitanHardware.SendCommand(hardware.Communication, Command.GetRtcDateTime, ref parameters);


                // The device sends the year as an offset from 2000, then month, day, hour, minute
                // and second as single bytes.
                int year = parameters.ReadByte() + 2000;
                int month = parameters.ReadByte();
                int day = parameters.ReadByte();
                int hour = parameters.ReadByte();
                int minute = parameters.ReadByte();
                int second = parameters.ReadByte();
                DateTime dateTime;
                // Components the device reports out of range, such as month 0, yield DateTime's
                // default value instead of an exception.
                try
                {
                    dateTime = new DateTime(year, month, day, hour, minute, second);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    dateTime = new DateTime();
                }
                return dateTime;
            }

            set
            {
                Parameters parameters = new Parameters();
				// The year is sent as its offset from 2000 in one byte, so only years 2000 to 2255
				// round-trip through the device.
				parameters.Write((byte)(value.Year - 2000));
				parameters.Write((byte)(value.Month));
				parameters.Write((byte)value.Day);
				parameters.Write((byte)value.Hour);
				parameters.Write((byte)(value.Minute));
				parameters.Write((byte)(value.Second));

                TitanHardware.SendCommand(hardware.Communication, Command.SetDateTime, ref parameters);
            }
        }

        #endregion

        #region IForcedSaving Members

        public bool ForceSavings
        {
            get
            {
                Parameters parameters = new Parameters();
                TitanHardware.SendCommand(hardware.Communication, Command.GetForcedSave, ref parameters);
                // Only a reply byte of exactly 1 counts as enabled; any other value reads as
                // false.
                int value = parameters.ReadByte();
                return value == 1;
            }

            set
            {
                // Sent as a single byte: 1 for true, 0 for false.
                int val = 0;
                if (value)
                {
                    val = 1;
                }
                Parameters parameters = new Parameters();
                parameters.Write((byte)val);
                TitanHardware.SendCommand(hardware.Communication, Command.SetForcedSave, ref parameters);
            }
        }

        #endregion

    }
}
