/*
 * Reads and writes combined protocols on the device through IFileStorage. File 2 is the protocol
 * index of 96-byte records: a 64-byte UTF-16 name, a file id and 28 bytes of metadata. Each
 * protocol file holds a version, a name, gzip-compressed XML and the device setup.
 * SaveCombinedProtocol must run before SaveList, which refuses entries without a file id. Removed
 * protocols are appended to file 3, whose listed files the client strategy deletes once no clients
 * remain.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.XmlTools;
using System.Xml;
using ZenveNo.Compress;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
	internal class TitanProtocolLoadSaveStrategy :
		IHardwareProtocolLoadSave
	{
		internal const ushort ProtocolVersionNumber = 2;

		private IFileStorage fileStorage;

		public TitanProtocolLoadSaveStrategy(IFileStorage fileStorage)
		{
			this.fileStorage = fileStorage;
		}

        public IEnumerable<CombinedProtocol> LoadList()
		{
            Stream indexStream = fileStorage.ReadFile(2);

            BinaryReader reader = new BinaryReader(indexStream);
            
            List<CombinedProtocol> protocolList = new List<CombinedProtocol>();

            // A trailing fragment shorter than 96 bytes is ignored, and names are cut at the first
            // null character, as in the client index.
            while (indexStream.Position < indexStream.Length)
            {
                if (indexStream.Length - indexStream.Position < 96)
                {
                    break;
                }

                string name = Encoding.Unicode.GetString(reader.ReadBytes(64));
                int index = name.IndexOf("\0");
                if (index != -1)
                {
                    name = name.Substring(0, index);
                }

                int fileId = reader.ReadInt32();
                byte[] data = reader.ReadBytes(28);

                CombinedProtocol combinedProtocol = new CombinedProtocol(name, fileId, data);

                protocolList.Add(combinedProtocol);
            }

            return protocolList;
		}

        public void SaveList(IEnumerable<CombinedProtocol> combinedProtocols)
		{

            Stream indexStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(indexStream);

            foreach (CombinedProtocol protocol in combinedProtocols)
            {
                if (protocol.FileId == 0) throw new Exception("Protocol file must be written before index file.");

                WriteCombinedProtocolEntry(writer, protocol);
            }
            writer.Flush();
            indexStream.Position = 0;
            fileStorage.WriteFile(indexStream, 2, FileType.Data);
		}


        public void SaveCombinedProtocol(CombinedProtocol cProtocol, ref bool listChanged)
        {
            XmlDocument document = cProtocol.XmlDocument;

            XmlElement root = document.DocumentElement;

            cProtocol.GenerateXmlHeader(XmlHelper.AddElement(root, "Setup"));

            //Must be called AFTER GenerateXmlHeader or XML file will not contain required elements.
            MemoryStream xmlData = CompressXmlDocument(document);

            DeviceSync device = fileStorage.Device;
            MemoryStream memStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memStream, Encoding.Unicode);
            writer.Write(ProtocolVersionNumber);

            string name = cProtocol.ToString();
            // Names are capped at 32 characters, which fits the 64-byte UTF-16 name field of the
            // index.
            if (name.Length > 32)
            {
                name = name.Substring(0, 32);
            }
            writer.Write(name);

            // GetBuffer may return more bytes than were written, so only Length bytes are copied;
            // the length written first lets LoadProtocolData find where the XML ends.
            writer.Write((int)xmlData.Length);
            writer.Write(xmlData.GetBuffer(), 0, (int)xmlData.Length);

            // The device setup is written into the same stream, directly after the compressed XML.
            cProtocol.WriteSetup(device, memStream);

            // A FileId of -1 is handled like 0: the protocol gets the id WriteFile returns, and
            // listChanged asks the caller to rewrite the index.
            if (cProtocol.FileId == -1)
            {
                cProtocol.FileId = 0;
            }

            if (cProtocol.FileId == 0) listChanged = true;

            writer.Flush();
            memStream.Position = 0;

            cProtocol.FileId = fileStorage.WriteFile(memStream, cProtocol.FileId, FileType.Protocol);

        }

        public void RemoveCombinedProtocols(IEnumerable<ICombinedProtocol> cProtocols)
		{
            Stream indexStream = fileStorage.ReadFile(3);
            // New entries are appended after the existing ones, and then the whole stream is
            // written back from the start.
            indexStream.Seek(0, SeekOrigin.End);

            BinaryWriter writer = new BinaryWriter(indexStream);

            foreach (CombinedProtocol protocol in cProtocols)
            {
                // Protocols that were never put on the device, or that have no file id, are left
                // out of the list.
                if (protocol.FileId == 0 || !protocol.OnHardware) { continue; }

                WriteCombinedProtocolEntry(writer, protocol);
            }

            indexStream.Position = 0;
            fileStorage.WriteFile(indexStream, 3, FileType.Data);
		}


        private static readonly Version requiredVersion = new Version(1, 5, 0);

        public void CheckFirmwareVersion()
        {
            TitanHardware cast = fileStorage as TitanHardware;
            // Storage that is not TitanHardware skips the firmware check.
            if (cast == null) return;

            IVersionInfo versionInfo = cast.GetInterface<IVersionInfo>();
            if (versionInfo.FirmwareVersion < TitanProtocolLoadSaveStrategy.requiredVersion)
            {
                throw new NotSupportedByFirmwareException(requiredVersion);
            }
        }


        private static void WriteCombinedProtocolEntry(BinaryWriter writer, CombinedProtocol cProtocol)
        {
            WriteProtocolName(writer, cProtocol.ToString());

            writer.Write(cProtocol.FileId);
            // MetaData follows the 4-byte file id, and LoadList reads 28 bytes back in its place.
            writer.Write(cProtocol.MetaData);
        }




        #region Helper Methods

        private static MemoryStream CompressXmlDocument(XmlDocument doc)
        {
            MemoryStream uncompressedData = new MemoryStream();
            MemoryStream xmlData = new MemoryStream();
            doc.Save(uncompressedData);
            uncompressedData.Position = 0;

            ICompressor compressor = CompressorFactory.GetCompressor(CompressionMethod.Gzip);
            compressor.Compress(uncompressedData, xmlData);

            xmlData.Position = 0;
            return xmlData;
        }

        private static void WriteProtocolName(BinaryWriter writer, string name)
        {
            byte[] nameBytes = Encoding.Unicode.GetBytes(name);

            int length = nameBytes.Length;

            // A name of 32 or more characters is cut to 64 bytes, and a shorter one is
            // zero-padded, so every name field is exactly 64 bytes.
            if (nameBytes.Length >= 64)
            {
                writer.Write(nameBytes, 0, 64);
                return;
            }

            writer.Write(nameBytes);
            length = 64 - nameBytes.Length;
            writer.Write(new byte[length]);
        }
        #endregion
    }
}
