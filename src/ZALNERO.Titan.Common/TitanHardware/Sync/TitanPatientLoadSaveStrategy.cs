/*
 * Reads and writes client data on the device through IFileStorage, using fixed file numbers and
 * binary layouts. File 1 is the client index; each of its records points to a client file and a
 * session list file. The session list ties each creation date to a right data file, a left data
 * file and a protocol file. The protocol file's compressed XML is turned here into SyncSession and
 * SyncTest objects. Client files must be saved before the index, because SavePatient assigns the
 * file numbers that SaveList writes.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
using ZenveNo.XmlTools;
using System.Xml;
using ZenveNo.Compress;
using ZenveNo.GeneralHardware;
using ZenveNo.IoTools;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// Patient List: Single file 
    /// Patient: One file each patient
    /// </summary>
    internal class TitanPatientLoadSaveStrategy : IPatientLoadSaveStrategy
    {
        #region Constants

        /// <summary>
        /// Version number for client file format
        /// </summary>
        public const ushort ClientStructureVersionNumber = 2;

        /// <summary>
        /// Version number for data file format
        /// </summary>
        public const ushort DataStructureVersionNumber = 3;

        #endregion

        private IFileStorage fileStorage;

        /// <summary>
        /// Written to file 3 to clear it; nothing is ever written into it, so its length stays 0.
        /// </summary>
        private MemoryStream emptyStream = new MemoryStream();

        public TitanPatientLoadSaveStrategy(IFileStorage fileStorage)
        {
            this.fileStorage = fileStorage;
        }

        /// <summary>
        /// Load patient list from index file (1) in titan device
        /// </summary>
        /// <returns>Patient read</returns>
        public IEnumerable<SyncPatient> LoadList()
        {
            Dictionary<int, int> patientFileNumbers = new Dictionary<int, int>();
            Stream indexStream = fileStorage.ReadFile(1);
            List<SyncPatient> patientList = new List<SyncPatient>();
            BinaryReader reader = new BinaryReader(indexStream);
            // Each record is 96 bytes: a 64-byte UTF-16 name, the client file number, the session
            // file number, a 16-byte Guid and two reserved ints. A trailing fragment shorter than
            // a full record is ignored.
            while (indexStream.Position < indexStream.Length)
            {
                if (indexStream.Length - indexStream.Position < 96)
                {
                    break;
                }

                string name = Encoding.Unicode.GetString(reader.ReadBytes(64));
                // The name is zero-padded, so it is cut at the first null character; a
                // 32-character name fills the field and has none.
                int index = name.IndexOf("\0");
                if (index != -1)
                {
                    name = name.Substring(0, index);
                }

                PatientMetaData metaData = new PatientMetaData();
                int patientFileNumber = metaData.PatientFileNumber = reader.ReadInt32();
                metaData.SessionFileNumber = reader.ReadInt32();
                Guid testGuid = new Guid(reader.ReadBytes(16));
                metaData.Reserved1 = reader.ReadInt32();
                metaData.Reserved2 = reader.ReadInt32();

                // The whole record has already been read before this check, so the stream stays
                // aligned on record boundaries when an entry is skipped.
                if (metaData.PatientFileNumber == 0)
                {
                    continue;
                }

                // An entry whose client file number was already seen is dropped, so the first one
                // wins; the dictionary serves only as a set.
                if (patientFileNumbers.ContainsKey(patientFileNumber))
                {
                    continue;
                }
                patientFileNumbers.Add(patientFileNumber, 0);

                SyncPatient patient = new SyncPatient(this, testGuid, name, metaData);
                patientList.Add(patient);
            }

            return patientList;
        }

        /// <summary>
        /// Save patient list to index file (1) in titan device
        /// </summary>
        /// <param name="patients">Patients to save</param>
        /// <remarks>
        /// The index file contains one entry for each Clients, in following order:
        /// Name: 64 bytes in Unicode-16
        /// File index: 4 bytes 
        /// Session file index: 4 bytes
        /// Unique client identifier: 16 bytes
        /// Reserved: 4 bytes
        /// Reserved: 4 bytes
        /// 
        /// When no client is written, all protocol files listed in index file (3) are deleted and that index is cleared.
        /// </remarks> 
        public void SaveList(IEnumerable<SyncPatient> patients)
        {
            Stream indexStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(indexStream);
            foreach (SyncPatient patient in patients)
            {
                if (patient.MetaData == null) throw new Exception("Client file must be written before index file.");

                PatientMetaData metaData = (PatientMetaData)patient.MetaData;

                // Do not save clients without index
                if (metaData.PatientFileNumber == 0) continue;


                byte[] nameBytes = Encoding.Unicode.GetBytes(patient.ToString());
                int length = nameBytes.Length;
                // UTF-16 uses 2 bytes per character, so names longer than 32 characters are cut to
                // 64 bytes and shorter ones are padded with zeros. For example, "Ann Lee" takes 14
                // bytes followed by 50 zero bytes.
                if (nameBytes.Length >= 64)
                {
                    writer.Write(nameBytes, 0, 64);
                }
                else
                {
                    writer.Write(nameBytes);
                    length = 64 - nameBytes.Length;
                    writer.Write(new byte[length]);
                }
                writer.Write(metaData.PatientFileNumber);
                writer.Write(metaData.SessionFileNumber);
                writer.Write(patient.UniqueId.ToByteArray());
                writer.Write(metaData.Reserved1);
                writer.Write(metaData.Reserved2);
            }
            writer.Flush();
            indexStream.Position = 0;
            fileStorage.WriteFile(indexStream, 1, FileType.Data);

            if (indexStream.Length == 0)
            {
                Stream protocolIndexStream = fileStorage.ReadFile(3);
                BinaryReader reader = new BinaryReader(protocolIndexStream);
                while (protocolIndexStream.Position < protocolIndexStream.Length)
                {
                    if (protocolIndexStream.Length - protocolIndexStream.Position < 96)
                    {
                        break;
                    }
                    // Index 3 records use the protocol index layout: 64 name bytes, the protocol
                    // file id, then 28 bytes that are skipped here.
                    reader.ReadBytes(64);
                    int protocolFileId = reader.ReadInt32();
                    fileStorage.DeleteFile(protocolFileId);
                    reader.ReadBytes(28);
                }
                fileStorage.WriteFile(emptyStream, 3, FileType.Data);
            }
        }

        public void LoadPatient(SyncPatient patient)
        {
            if (!patient.OnHardware)
                return;

            PatientMetaData metaData = (PatientMetaData)patient.MetaData;

            if (metaData.PatientFileNumber == 0)
            {
                throw new Exception("Client file not found.");
            }

            Stream memStream = fileStorage.ReadFile(metaData.PatientFileNumber);
            // Unicode encoding makes ReadString decode the length-prefixed strings as UTF-16,
            // matching the writer in SavePatient.
            BinaryReader reader = new BinaryReader(memStream, Encoding.Unicode);

            #region Patient file header format
            //ushort	2 bytes	Version number
            //Guid		16 bytes	Unique client identifier
            //string	2 + N*2 bytes	Client ID
            //string	2 + N*2 bytes	First name
            //string	2 + N*2 bytes	Last name
            //byte		1 byte	Birthdate type
            //int		4 bytes	Birthdate value
            //string	2 + N*2 bytes	Address
            //string	2 + N*2 bytes	Zip
            //string	2 + N*2 bytes	Phone

            #endregion

            ushort versionNumber = reader.ReadUInt16();
            // Files with a version newer than ClientStructureVersionNumber are refused; older and
            // equal versions are read with this layout.
            if (versionNumber > ClientStructureVersionNumber)
            {
                throw new NotSupportedException("Version not supported");
            }

            Guid guid = new Guid(reader.ReadBytes(16));
            string id = reader.ReadString();
            string firstName = reader.ReadString();
            string lastName = reader.ReadString();

            DateTime birthDate;

            int birthDateType = reader.ReadByte();
            // Type 4 packs the date as a day byte, a month byte and a ushort year. A year of
            // 65535, an invalid date such as 31 February, or any other type all fall back to
            // today's date.
            if (birthDateType == 4)
            {
                int day = reader.ReadByte();
                int month = reader.ReadByte();
                int year = reader.ReadUInt16();
                if (year == 65535)
                {
                    birthDate = DateTime.Today;
                }
                else
                {
                    try
                    {
                        birthDate = new DateTime(year, month, day);
                    }
                    catch (Exception)
                    {
                        birthDate = DateTime.Today;
                    }
                }
            }
            else
            {
                birthDate = DateTime.Today;
            }

            // Address, zip and phone are not read from the file and are passed as empty strings;
            // LoadDataFromHardware also checks the Guid against the index.
            patient.LoadDataFromHardware(guid, firstName, lastName, "", "", birthDate, "", id);
        }

        public void SavePatient(SyncPatient patient, ref bool listChanged)
        {
            MemoryStream memStream = new MemoryStream();
            // The layout mirrors LoadPatient. Only the first and last names are shortened, to 24
            // characters by GetShortText; Id is written in full, and address, zip and phone are
            // always stored empty.
            BinaryWriter writer = new BinaryWriter(memStream, Encoding.Unicode);
            writer.Write(ClientStructureVersionNumber);

            writer.Write(patient.UniqueId.ToByteArray());
            writer.Write(patient.Id);
            writer.Write(GetShortText(patient.FirstName));
            writer.Write(GetShortText(patient.LastName));

            writer.Write((byte)4);
            writer.Write((byte)patient.BirthDate.Day);
            writer.Write((byte)patient.BirthDate.Month);
            writer.Write((ushort)patient.BirthDate.Year);

            writer.Write("");
            writer.Write("");
            writer.Write("");

            writer.Flush();
            memStream.Position = 0;

            PatientMetaData metaData = (PatientMetaData)patient.MetaData;

            // A file number of -1 is treated like 0. With 0, listChanged tells the caller the
            // index must be rewritten, and the number WriteFile returns becomes the client's file
            // number.
            if (metaData.PatientFileNumber == -1)
            {
                metaData.PatientFileNumber = 0;
            }
            //if this was a new entry index list should be updated.
            if (metaData.PatientFileNumber == 0) listChanged = true;
            metaData.PatientFileNumber = fileStorage.WriteFile(memStream, metaData.PatientFileNumber, FileType.Patient);

        }

        public void RemovePatient(SyncPatient patient)
        {
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            if (metaData.PatientFileNumber == 0)
                return;
            fileStorage.DeleteFile(metaData.PatientFileNumber);
            // The session list is copied because RemoveCombinedSessions removes each entry from
            // the patient's own list while it iterates. Reading CombinedSessions also loads that
            // list if it is not yet cached.
            RemoveCombinedSessions(patient, new List<ICombinedSession>(patient.CombinedSessions));
            fileStorage.DeleteDirectory(metaData.PatientFileNumber);
        }

        public IEnumerable<SyncCombinedSession> LoadData()
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// This is a lazy iterator, so nothing is read until it is enumerated. Each session record
        /// is 16 bytes: raw creation date, right file number, left file number, protocol file
        /// number. Right comes before left in the file, unlike in the SyncCombinedSession
        /// constructor.
        /// </summary>
        public IEnumerable<SyncCombinedSession> LoadSessionList(SyncPatient patient)
        {

            PatientMetaData metaData = (PatientMetaData)patient.MetaData;

            if (metaData.SessionFileNumber != 0)
            {

                Stream memStream = fileStorage.ReadFile(metaData.SessionFileNumber);
                BinaryReader reader = new BinaryReader(memStream);
                while (memStream.Position < memStream.Length)
                {
                    uint rawCreateDate = reader.ReadUInt32();
                    int rightFileNumber = reader.ReadInt32();
                    int leftFileNumber = reader.ReadInt32();
                    // Bit 0x00010000 is set on the stored protocol number, so 5 becomes
                    // 0x00010005. SessionInfo keeps the value with the bit set, and
                    // RemoveCombinedSessions writes that value back.
                    int protcolFileNumber = reader.ReadInt32() | 0x00010000;

                    // SessionInfo mirrors the file's records so that RemoveCombinedSessions can
                    // rewrite the file without reading it again.
                    metaData.SessionInfo.Add(new int[] { (int)rawCreateDate, rightFileNumber, leftFileNumber, protcolFileNumber });


                    DateTime createDate = TitanHardware.ReadRawDate(rawCreateDate);

                    SyncCombinedSession combinedSession;
                    // The constructor loads the protocol file, so a session whose protocol is 0,
                    // too new or unreadable is skipped; its record stays in SessionInfo.
                    try
                    {
                        combinedSession = new SyncCombinedSession(this, createDate,
                            protcolFileNumber, leftFileNumber, rightFileNumber);
                    }
                    catch (Exception)
                    {
                        continue;
                    }


                    yield return combinedSession;
                }
            }
        }


        public IEnumerable<SyncSession> LoadCombinedSession(SyncCombinedSession cSession)
        {

            XmlDocument document = DecompressXmlDocument(cSession.XmlStream);

            // Each Setup/Protocol element becomes one SyncSession. Its ModuleId attribute must
            // parse as a ModuleId name or number, or Enum.Parse throws.
            XmlNodeList protocolList = XmlHelper.SelectNodes(document.DocumentElement, "Setup/Protocol");

            foreach (XmlElement protocolXml in protocolList)
            {
                ModuleId moduleId = (ModuleId)Enum.Parse(typeof(ModuleId), protocolXml.GetAttribute("ModuleId"));

                XmlElement setupRoot = XmlHelper.SelectSingleNode(protocolXml, "Setup");

                Protocol protocol = new Protocol(moduleId, setupRoot);


                // Every session in a combined session covers the same sides, derived from the
                // nonzero file ids as in SyncCombinedSession.
                Side side = 0;

                if (cSession.LeftFileId != 0) side |= Side.Left;
                if (cSession.RightFileId != 0) side |= Side.Right;

                yield return CreateSession(protocolXml, protocol, side);
            }
        }


        public void LoadProtocolData(int fileId, out string protocolName, out Stream xmlData)
        {
            // The exception thrown here is one that LoadSessionList catches in order to skip the
            // session.
            if (fileId == 0)
            {
                throw new Exception("Protocol file not found.");
            }

            Stream protocolStream = fileStorage.ReadFile(fileId);

            // The protocol layout is a ushort version, a length-prefixed UTF-16 name, an int XML
            // size, then that many compressed XML bytes; the device setup that follows lies
            // outside the returned stream.
            BinaryReader reader = new BinaryReader(protocolStream, Encoding.Unicode);
            ushort versionNumber = reader.ReadUInt16();
            if (versionNumber > ClientStructureVersionNumber)
            {
                throw new NotSupportedException("Version not supported");
            }

            protocolName = reader.ReadString();

            int xmlSize = reader.ReadInt32();
            // The XML stream is a PartialStream over the file stream, starting right after the
            // size field and xmlSize bytes long.
            xmlData = new PartialStream(protocolStream, protocolStream.Position, xmlSize);

        }

        public void RemoveCombinedSessions(SyncPatient patient, IEnumerable<ICombinedSession> combinedSessions)
        {
            bool removedSessions = false;
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            foreach (SyncCombinedSession session in combinedSessions)
            {
                fileStorage.DeleteFile(session.LeftFileId);
                fileStorage.DeleteFile(session.RightFileId);

                // SessionInfo is changed inside its own foreach, and the loop breaks right after
                // the removal, before the enumerator moves on.
                foreach (int[] pair in metaData.SessionInfo)
                {
                    // Records match on both the right and left file ids, and only the first match
                    // is removed.
                    if (pair[1] == session.RightFileId && pair[2] == session.LeftFileId)
                    {
                        metaData.SessionInfo.Remove(pair);
                        break;
                    }
                }
                patient.RemoveCombinedSession(session);
                removedSessions = true;
            }

            // With no record left, the session list file is deleted and its number set to 0, which
            // makes HasData false. Otherwise the remaining records are written back in the 16-byte
            // layout that LoadSessionList reads.
            if (metaData != null && removedSessions)
            {
                if (metaData.SessionInfo.Count == 0)
                {
                    fileStorage.DeleteFile(metaData.SessionFileNumber);
                    metaData.SessionFileNumber = 0;
                }
                else
                {
                    MemoryStream memStream = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(memStream);
                    foreach (int[] pair in metaData.SessionInfo)
                    {
                        writer.Write((uint)pair[0]);
                        writer.Write(pair[1]);
                        writer.Write(pair[2]);
                        writer.Write(pair[3]);
                    }
                    memStream.Position = 0;
                    fileStorage.WriteFile(memStream, metaData.SessionFileNumber, FileType.Data);
                }
            }
        }


        public BinaryReader LoadSessionData(int fileId)
        {
            // A null reader for file id 0 tells SyncSession that this side has no data.
            if (fileId == 0)
                return null;
            Stream memStream = fileStorage.ReadFile(fileId);
            return new BinaryReader(memStream);
        }

        private static SyncSession CreateSession(XmlElement element, Protocol protocol, Side side)
        {
            // The protocol is cloned so that each session holds its own copy.
            SyncSession syncSession = new SyncSession((Protocol)protocol.Clone(), side);

            foreach (XmlElement testElement in XmlHelper.SelectNodes(element, "Test"))
            {
                // Each Test child supplies a test id and a measurement count read from its
                // Measurements element; XmlConvert throws on text that is not an integer.
                int testId = XmlConvert.ToInt32(testElement.GetAttribute("TestId"));
                int measurementCount = XmlConvert.ToInt32(
                    XmlHelper.SelectSingleNode(testElement, "Measurements").InnerText);

                SyncTest syncTest = new SyncTest(testId, measurementCount);

                syncSession.TestData.Add(syncTest);
            }

            return syncSession;
        }


        private static XmlDocument DecompressXmlDocument(Stream data)
        {
            // Rewinds first, because the stream may already have been read.
            data.Position = 0;

            XmlDocument document = new XmlDocument();

            MemoryStream uncompressedData = new MemoryStream();

            ICompressor compressor = CompressorFactory.GetCompressor(CompressionMethod.Gzip);
            compressor.Decompress(data, uncompressedData);

            uncompressedData.Position = 0;

            document.Load(uncompressedData);

            return document;
        }

        private static string GetShortText(string inputText)
        {
            // Keeps at most 24 characters, so a 30-character name loses its last 6.
            if (inputText.Length > 24) return inputText.Substring(0, 24);
            return inputText;
        }

    }
}
