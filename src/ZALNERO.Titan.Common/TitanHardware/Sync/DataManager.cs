/*
 * Exposes a data card on the Titan hardware through IDataManagement: reading and writing numbered
 * files, formatting the card, and backing it up to or restoring it from a directory of .BIN files.
 * Every file operation goes through the shared TitanHardware instance. File names come from an
 * id-to-name cache. The cache is filled from the index file and the image list file on the first
 * GetFileName call or FileIds enumeration. Formatting sends a command and then polls a flag that
 * the asynchronous completion event sets. RestoreData formats first and then rewrites files in id
 * order so each lands on its own number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.Logic.Tools.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class DataManager : IDataManagement
    {
        // member variables
        #region
        private TitanHardware hardware;
        /// <summary>
        /// Zero-length source that RestoreData reuses for every placeholder file it writes into a
        /// numbering gap.
        /// </summary>
        private MemoryStream emptyStream = new MemoryStream();
        /// <summary>
        /// Cache from file id to display name; GetFileList builds it once and nothing clears it, so
        /// it shows the card as it was at first use.
        /// </summary>
        private Dictionary<int, string> fileList;
        private bool fileListInititalized;
        private bool isFormatFinished;
        #endregion
        
        // construction
        #region
        public DataManager(TitanHardware hardware)
        {
            this.hardware = hardware;
            fileList = new Dictionary<int, string>();
        }
        #endregion

        // private methods
        #region
        private void GetFileList()
        {
            // read and translate index file
            byte[] fileName = new byte[64], fileId = new byte[4];
            // Index records are parsed from file 2, which is itself listed under the fixed name
            // IndexFile; Dictionary.Add throws if the card lists an id twice.
            Stream indexFile = ReadFile(2);
            fileList.Add(2, "IndexFile");
            int pos = 0, id;
            while (pos < indexFile.Length)
            {
                indexFile.Read(fileName, 0, 64);
                indexFile.Read(fileId, 0, 4);
                // Little-endian 32-bit id: bytes 05 01 00 00 give 5 + (1 << 8) = 261.
                id = fileId[0] + (fileId[1] << 8) + (fileId[2] << 16) + (fileId[3] << 24);

                UnicodeEncoding uniEnc = new UnicodeEncoding();
                // Each name is 64 bytes of UTF-16 little-endian, so at most 32 characters, and is
                // cut at the first null character.
                string name = uniEnc.GetString(fileName);
                int ix = name.IndexOf('\0');
                if (ix != -1)
                    name = name.Substring(0, ix);

                fileList.Add(id, name);
                // Records sit 96 bytes apart, so the 28 bytes after the 68 that were read are
                // skipped by repositioning the stream.
                pos += 96;
                indexFile.Position = pos;
            }
            indexFile.Close();

            // read and translate image file
            indexFile = ReadFile(8);
            fileList.Add(8, "ImageListFile");
            StreamReader reader = new StreamReader(indexFile);
            string imgLine = reader.ReadLine();
            while (imgLine != null)
            {
                string[] splitLine = imgLine.Split(',');
                // Each image list line holds a key, a hex file number and an identifier, and the
                // key becomes the name, so the line "key, 1A, x" maps id 26 to "key". This is the
                // line format DeviceSync.WriteImageList writes.
                fileList.Add(Convert.ToInt32(splitLine[1].Trim(), 16), splitLine[0]);

                imgLine = reader.ReadLine();
            }
            indexFile.Close();

            // Set only after both files are parsed, so a failure part way leaves the cache marked
            // as not built.
            fileListInititalized = true;
        }
        #endregion
        
        // IDataManagement Members
        #region
        // formats the meta files on a datacard
        public void FormatDataCard()
        {
            // Cleared before the receiver is registered so a true left over from an earlier format
            // cannot end the wait early.
            isFormatFinished = false;

            // send format command
            ZenveNo.StandardCommunication.Parameters p = new ZenveNo.StandardCommunication.Parameters();
            p.Write((short)0);
            p.Write(0x5555);
            Stopwatch sw = new Stopwatch();
            // The completion handler is registered before the command is sent, so an event that
            // arrives right after the acknowledgement is not missed.
            hardware.Communication.SetEventReceiver((ushort)Events.FormateringFinished, new ZenveNo.StandardCommunication.NewEventDelegate(WaitForFormatToFinish));
            // While the command is pending, AdditionalTimeHandler gives the response up to 25
            // seconds.
            hardware.Communication.TimeoutHandler = new ZenveNo.StandardCommunication.TimeoutHandlerDelegate(AdditionalTimeHandler);
            sw.Start();
            hardware.SendCommand(Command.FormatSDCard, ref p, false);
            if (sw.ElapsedMilliseconds < 2000) // ack almost immediately. ack is only sent if write protection is off
            {
                // Reset once the command has returned, so later commands no longer get the
                // 25-second wait.
                hardware.Communication.TimeoutHandler = null;
                // wait for dataCardOk event
                while (sw.ElapsedMilliseconds < 180 * 1000)
                {
                    // Busy-waits for the FormateringFinished event, which sets isFormatFinished from the
                    // communication thread; the limit is 3 minutes.
                    if (isFormatFinished)
                        return;
                }
                sw.Stop();
                throw new TimeoutException("Formating could not finish with in 3min.");
            }
            else // no ack: write protection on -> abort
            {
                // A response taking 2 seconds or more is treated as write protection: the method
                // returns normally, without formatting and without an exception.
                hardware.Communication.TimeoutHandler = null;
                sw.Stop();
            }
        }

        // finish formatting
        private void WaitForFormatToFinish(ushort command, ZenveNo.StandardCommunication.Parameters parameters, Stream data, int dataLength)
        {
            // Runs on the communication thread; it sets the flag that FormatDataCard polls and
            // unregisters itself, so only one completion is recorded.
            isFormatFinished = true;
            hardware.Communication.SetEventReceiver((ushort)Events.FormateringFinished, null);
        }

        // stores the files of the dataCard in the specified directory
        public void BackupData(string destinationDirectory)
        {
            // The trailing backslash lets file names be appended directly, so C:\backup becomes
            // C:\backup\INDEX.BIN.
            if (!destinationDirectory.EndsWith("\\"))
                destinationDirectory += "\\";

            // save index file
            Stream strmSource = hardware.ReadFile(1);
            // Ids 1, 2, 3 and 8 get fixed names that RestoreData recognises; FileMode.Create
            // overwrites an earlier backup.
            FileStream strmDestination = new FileStream(destinationDirectory + "INDEX.BIN", FileMode.Create);
            StreamTools.Copy(strmSource, strmDestination);
            strmDestination.Close();

            // save protocol file
            strmSource = hardware.ReadFile(2);
            strmDestination = new FileStream(destinationDirectory + "PROTOCOL.BIN", FileMode.Create);
            StreamTools.Copy(strmSource, strmDestination);
            strmDestination.Close();

            // save not used file
            strmSource = hardware.ReadFile(3);
            strmDestination = new FileStream(destinationDirectory + "NOTUSED.BIN", FileMode.Create);
            StreamTools.Copy(strmSource, strmDestination);
            strmDestination.Close();

            // save image file
            strmSource = hardware.ReadFile(8);
            strmDestination = new FileStream(destinationDirectory + "IMAGE.BIN", FileMode.Create);
            StreamTools.Copy(strmSource, strmDestination);
            strmDestination.Close();

            // save all other files
            for (int i = 4; i < 100; i++)
            {
                // Ids 4 to 99 are probed and empty ones are skipped; id 8 is in this range too, so
                // a non-empty image file is also saved as FIL0008.BIN.
                strmSource = hardware.ReadFile(i);
                if (strmSource.Length != 0)
                {
                    // Four-digit zero-padded name, so id 12 gives FIL0012.BIN, which RestoreData
                    // parses back from the four characters before the dot.
                    string backupFile = String.Format("{0}FIL{1:D4}.BIN", destinationDirectory, i);
                    strmDestination = new FileStream(backupFile, FileMode.Create);
                    StreamTools.Copy(strmSource, strmDestination);
                    strmDestination.Close();
                }
            }
        }

        // reads the specified directory into the meta files of the hardwarecard
        public void RestoreData(string sourceDirectory)
        {
            if (!sourceDirectory.EndsWith("\\"))
                sourceDirectory += "\\";

            // This local list shadows the fileList field, so the cached names are not touched;
            // SortedList keeps the file numbers ascending for the rebuild loop.
            SortedList<int, string> fileList = new SortedList<int, string>();
            List<int> fillerList = new List<int>();

            // format data card
            FormatDataCard();
            
            // find all files
            foreach (string filePath in Directory.GetFiles(sourceDirectory))
            {
                // restore INDEX, IMAGE, PROTOCOL and NOTUSED special files
                string fileName = filePath.ToUpper();
                FileStream fs = new FileStream(filePath, FileMode.Open);
                // Special files are matched on the end of the upper-cased path, so any name ending
                // in INDEX.BIN matches, and they are written at once under their meta file ids.
                if (fileName.EndsWith("INDEX.BIN"))
                    hardware.WriteFile(fs, (int)MetaFileId.IndexFile, FileType.Data);
                else if (fileName.EndsWith("PROTOCOL.BIN"))
                    hardware.WriteFile(fs, (int)MetaFileId.ProtocolFile, FileType.Data);
                else if (fileName.EndsWith("NOTUSED.BIN"))
                    hardware.WriteFile(fs, (int)MetaFileId.NotUsedFile, FileType.Data);
                else if (fileName.EndsWith("IMAGE.BIN"))
                    hardware.WriteFile(fs, (int)MetaFileId.ImageListFile, FileType.Data);
                else
                {
                    // determine filenumber
                    int dotPos = filePath.LastIndexOf('.');
                    if (dotPos == -1)
                        continue;
                    // Takes the four characters before the last dot, so FIL0012.BIN gives 0012,
                    // parsed as 12; names that don't parse are ignored, and a repeated number
                    // makes SortedList.Add throw.
                    string strFileNumber = filePath.Substring(dotPos - 4, 4);
                    int fileNumber;
                    if (!Int32.TryParse(strFileNumber, out fileNumber))
                        continue;

                    fileList.Add(fileNumber, filePath);
                }
                fs.Close();
            }
            // fill up undefined files
            int lastFileNumber = fileList.Count > 0 ? fileList.Keys[fileList.Count - 1] : 0;
            // Files are written in ascending id, one per number from 4, and numbers below 4 are
            // collected but not written. With files 4, 5 and 7, number 6 gets a placeholder, then
            // 7 is written, and the placeholder 6 is deleted at the end.
            for (int i = 4; i <= lastFileNumber; i++)
            {
                int writtenFileId = 0;
                string fileName;
                if (fileList.TryGetValue(i, out fileName))
                {
                    FileStream fs = new FileStream(fileName, FileMode.Open);
                    writtenFileId = hardware.WriteFile(fs, i, FileType.Data);
                    fs.Close();
                }
                else
                {
                    fillerList.Add(i);
                    writtenFileId = hardware.WriteFile(emptyStream, i, FileType.Data);
                }

                // A gap is written as an empty filler file, which must also get the id i.
                if (writtenFileId != i)
                    throw new Exception("Hardware file did not get the expected index.");
            }
            // delete all filler files
            foreach (int i in fillerList)
                hardware.DeleteFile(i);
        }

        public Stream ReadFile(int fileId)
        {
            // Direct pass-through to the hardware; GetFileList reads the index and image list
            // through here.
            return hardware.ReadFile(fileId);
        }

        public void WriteFile(Stream data, int fileId)
        {
            // Always writes as FileType.Data and discards the id the hardware returns.
            hardware.WriteFile(data, fileId, FileType.Data);      
        }

        public string GetFileName(int fileId)
        {
            // The first call builds the name cache; an id not in it gives the text unknown.
            if (!fileListInititalized)
                GetFileList();

            if (fileList.ContainsKey(fileId))
                return fileList[fileId];
            else
                return "unknown";
        }

        public IEnumerable<int> FileIds
        {
            get
            { 
                // Because this is an iterator, the cache is built when enumeration starts, not
                // when the property is read.
                if (!fileListInititalized) 
                    GetFileList();
                foreach(int id in fileList.Keys)
                    yield return id;
            }
        }
        #endregion

        // timeout handling
        #region
        private bool AdditionalTimeHandler(WaitHandle waitResponse)
        {
            // Waits up to 25 seconds for the response and returns true only if the handle was
            // signalled in that time.
            return waitResponse.WaitOne(25*1000, false);
        }
        #endregion
    }
}
