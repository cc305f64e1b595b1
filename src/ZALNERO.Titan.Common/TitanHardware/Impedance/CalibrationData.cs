/*
 * Copies raw calibration memory for the main unit, shoulder box, probe and cable between the
 * device and an XML file. Each Get method issues a unit's bulk-read command, pulls the returned
 * number of bytes from the DSP, and stores them hex-encoded in a Data element tagged with the unit
 * name and length. Each Set method finds that element, announces its length, streams the bytes
 * back in 4 KB blocks and, for some units, sends a closing command. Units that are not connected
 * are skipped in both directions. Every Set path then reloads the calibration setup so cached
 * values match the new data.
 */
using System;
using System.IO;
using System.Xml;

using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.StandardCommunication;
using ZenveNo.XmlTools;
using ZenveNo.GeneralHardware.Common.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class CalibrationData : ICalibrationData
    {
        private readonly TitanHardware hardware;
        private readonly ISerialNumber serialNumber;
        private readonly IProbeShoulderBoxStatus probeShoulderBoxStatus;
        private readonly ICalibrationSetup calibrationSetup;

        /// <summary>
        /// The interfaces are fetched once here; the presence checks read their status live at each
        /// call.
        /// </summary>
        public CalibrationData(TitanHardware hardware)
        {
            this.hardware = hardware;
            serialNumber = hardware.GetInterface<ZenveNo.GeneralHardware.Auxiliary.ISerialNumber>();
            probeShoulderBoxStatus = hardware.GetInterface<ZenveNo.GeneralHardware.Auxiliary.IProbeShoulderBoxStatus>();
            calibrationSetup = hardware.GetInterface<ICalibrationSetup>();
        }

        #region ICalibrationData Members

        public void GetMainboardCalibrationData(string path)
        {
            XmlDocument xmlDocument = ZenveNo.XmlTools.XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.TitanMainUnit, Command.GetMainboardCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void GetShoulderBoxCalibrationData(string path)
        {
            XmlDocument xmlDocument = ZenveNo.XmlTools.XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.ShoulderBox, Command.GetShoulderboxCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void GetProbeCalibrationData(string path)
        {
            XmlDocument xmlDocument = ZenveNo.XmlTools.XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.Probe, Command.GetProbeCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void GetPreAmpTransducerCalibrationData(string path)
        {
            XmlDocument xmlDocument = ZenveNo.XmlTools.XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.Cable, Command.GetPreAmpTransducerCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void SetMainboardCalibrationData(string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // Clearing the resolver stops the loader from fetching external DTDs or entities
            // referenced by the file.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);

            Write(xmlDocument, UnitType.TitanMainUnit, Command.SetMainboardCalibrationBulkData, Command.Ping);
            // Reloads after writing so the calibration setup reflects the data now on the device.
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        public void SetShoulderBoxCalibrationData(string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            Write(xmlDocument, UnitType.ShoulderBox, Command.SetShoulderBoxCalibrationBulkData, Command.EndShoulderboxBulkTransmission);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        public void SetProbeCalibrationData(string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            Write(xmlDocument, UnitType.Probe, Command.SetProbeCalibrationBulkData, Command.Ping);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        public void SetPreAmpTransducerCalibrationData(string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            Write(xmlDocument, UnitType.Cable, Command.SetPreAmpTransducerCalibrationBulkData, Command.EndPreAmpTransducerBulkTransmission);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        /// <summary>
        /// Collects every unit into one document in a fixed order; units that are not present get
        /// no Data element.
        /// </summary>
        public void GetAllCalibrationData(string path)
        {
            XmlDocument xmlDocument = ZenveNo.XmlTools.XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.TitanMainUnit, Command.GetMainboardCalibrationBulkData);
            Read(xmlDocument, UnitType.ShoulderBox, Command.GetShoulderboxCalibrationBulkData);
            Read(xmlDocument, UnitType.Probe, Command.GetProbeCalibrationBulkData);
            Read(xmlDocument, UnitType.Cable, Command.GetPreAmpTransducerCalibrationBulkData);
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Each unit is matched by its own DataType element, so a file holding only some units
        /// writes just those. The setup is reloaded once, after all four writes.
        /// </summary>
        public void SetAllCalibrationData(string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            Write(xmlDocument, UnitType.TitanMainUnit, Command.SetMainboardCalibrationBulkData, Command.Ping);
            Write(xmlDocument, UnitType.ShoulderBox, Command.SetShoulderBoxCalibrationBulkData, Command.EndShoulderboxBulkTransmission);
            Write(xmlDocument, UnitType.Probe, Command.SetProbeCalibrationBulkData, Command.Ping);
            Write(xmlDocument, UnitType.Cable, Command.SetPreAmpTransducerCalibrationBulkData, Command.EndPreAmpTransducerBulkTransmission);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        #endregion

        #region Routines

        /// <summary>
        /// Reads the given number of bytes from the DSP into the element. Only the first length
        /// bytes of the stream's buffer are hex-encoded, because GetBuffer can return a longer
        /// array than the data. The Length attribute records the stream's actual length, which
        /// Write later sends back.
        /// </summary>
        private void SaveMemoryBlock(int length, XmlElement xmlData, string dataType)
        {

            XmlHelper.AddAttribute(xmlData, "DataType", dataType);

            MemoryStream memoryStream = new MemoryStream();
            Parameters parameters = new Parameters();
            parameters.Write(length);
            hardware.Communication.SendCommand((UInt16)(Command.ReadBulkDataFromDsp), ref parameters, memoryStream);
            xmlData.InnerText = ZenveNo.XmlTools.XmlHelper.ToStringFromHexBinary(memoryStream.GetBuffer(), length);
            XmlHelper.AddAttribute(xmlData, "Length", memoryStream.Length.ToString());
            memoryStream.Close();
        }

        private void LoadMemoryBlock(XmlElement xmlData)
        {
            byte[] dataArray = ZenveNo.XmlTools.XmlHelper.ToHexBinary(xmlData);
            MemoryStream memoryStream = new MemoryStream(dataArray);

            // Data is sent in chunks of at most 4096 bytes, each preceded by its own length, so
            // 10000 bytes go out as 4096, 4096 and 1808. Because this is a do-while loop, empty
            // data still sends one zero-length block.
            int length = (int)memoryStream.Length;
            do
            {
                int blockLength;
                if (length > 1024 * 4)
                {
                    blockLength = 1024 * 4;
                }
                else
                {
                    blockLength = length;
                }
                Parameters parameters = new Parameters();
                parameters.Write((short)blockLength);
                hardware.Communication.SendCommand((UInt16)Command.WriteBulkToDSP, ref parameters, memoryStream, blockLength);
                length -= blockLength;
            } while (length > 0);

            memoryStream.Close();
        }

        private void Write(XmlDocument xmlDocument, UnitType unitType, Command command, Command endCommand)
        {
            // Units that are not connected are skipped silently, as is a file with no Data element
            // for this unit.
            if (!IsPresent(unitType))
                return;

            // The serial number is read before the bulk write and set again afterwards, so the
            // unit ends with the serial it had before the write.
            string serialNumberString = serialNumber.GetSerialNumber(unitType);
            XmlElement xmlData = XmlHelper.SelectSingleNode(xmlDocument.DocumentElement, "Data[@DataType='" + unitType + "']");
            if (xmlData == null) return;
            // A missing Length attribute gives an empty string, which makes Convert.ToInt32 throw
            // FormatException; the value is then sent as 16 bits.
            int length = Convert.ToInt32(xmlData.GetAttribute("Length"));
            Parameters parameters = new Parameters();
            parameters.Write((UInt16)length);
            hardware.Communication.SendCommand((UInt16)(command), ref parameters);
            LoadMemoryBlock(xmlData);
            // Command.Ping means no closing command is sent.
            if (endCommand != Command.Ping)
            {
                parameters.Clear();
                hardware.Communication.SendCommand((UInt16)endCommand, ref parameters);
            }
            serialNumber.SetSerialNumber(unitType, serialNumberString);

        }

        /// <summary>
        /// The bulk-read command replies with the block length as a 16-bit value, which sets how
        /// many bytes are then fetched.
        /// </summary>
        private void Read(XmlDocument xmlDocument, UnitType unitType, Command command)
        {
            if (!IsPresent(unitType))
                return;

            Parameters parameters = new Parameters();
            hardware.Communication.SendCommand((UInt16)(command), ref parameters);
            XmlElement xmlData = XmlHelper.AddElement(xmlDocument.DocumentElement, "Data");
            SaveMemoryBlock(parameters.Read<Int16>(), xmlData, unitType.ToString());
        }

        /// <summary>
        /// Decides whether a unit is connected. The main unit always is, the probe and shoulder box
        /// follow the live status, and the cable counts as present unless its type is headset or
        /// bone. Any other UnitType throws ArgumentException.
        /// </summary>
        private bool IsPresent(UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.Probe:
                    return probeShoulderBoxStatus.ProbeStatusOn;

                case UnitType.ShoulderBox:
                    return probeShoulderBoxStatus.ShoulderBoxStatus != ShoulderBoxStatus.Disconnected;

                case UnitType.TitanMainUnit:
                    return true;

                case UnitType.Cable:
                    return calibrationSetup.CableType != ZenveNo.GeneralHardware.Auxiliary.CableType.Headset && calibrationSetup.CableType != ZenveNo.GeneralHardware.Auxiliary.CableType.Bone;

                default:
                    throw new ArgumentException();
            }

        }
        #endregion
    }
}
