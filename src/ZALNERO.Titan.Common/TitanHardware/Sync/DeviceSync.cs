/*
 * Synchronises measurement setup and data with the device and holds the patient and combined
 * protocol lists built from the strategies passed in. Setup writing walks the measurements in
 * order. A measurement that is also a meta file first has its image stored through IFileStorage,
 * and then each one logs its hardware setup through a CommandLogger on the output stream. Images
 * are tracked in an image list file whose text lines pair a Guid with a hex file number and an
 * MD5-based identifier, so an image is rewritten only when its content hash changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.Logic.Tools;
using System.Xml;
using System.Security.Cryptography;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    // each hardware sync and their related hardware measurement are friend classes that work closely together
    // measurement hardware sync specific code in measurement sync classes
    internal class DeviceSync : IDeviceSync
    {
        #region members

        protected PatientList patientList;
        protected CombinedProtocolList combinedProtocolList;
        protected IPatientLoadSaveStrategy patientLoadSaveStrategy;
        /// <summary>
        /// Storage for the image files and the image list file; every image read and write goes
        /// through it.
        /// </summary>
        private readonly IFileStorage fileStorage;
        #endregion

        #region construction and destruction

        public DeviceSync(
            IFileStorage fileStorage,
            IPatientLoadSaveStrategy patientLoadSaveStrategy,
            IHardwareProtocolLoadSave protocolLoadSaveStrategy)
        {
            this.fileStorage = fileStorage;
            this.patientLoadSaveStrategy = patientLoadSaveStrategy;

            // The protocol strategy is only handed to this list; the patient strategy is also kept
            // in a field.
            this.combinedProtocolList = new CombinedProtocolList(protocolLoadSaveStrategy);
            this.patientList = new PatientList(patientLoadSaveStrategy);
        }

        #endregion

        #region operations

        // general routines
        internal void ProcessHardwareData(BinaryReader reader, IMeasurement[] measurements)
        {
            // The measurements share one reader in array order, so each starts at whatever
            // position the previous one left; an element not implementing ISyncMeasurement makes
            // the foreach cast throw.
            foreach (ISyncMeasurement sync in measurements)
                sync.ProcessHardwareData(reader);
        }

        internal void WriteSetup(Stream stream, IMeasurement[] measurements)
        { 
            CommandLogger logger = new CommandLogger(stream);
            foreach (ISyncMeasurement sync in measurements)
            {
                // The image is stored before GetHardwareSetup, so the measurement's FileId already
                // holds the image's file number when its setup is logged.
                IMetaFile metaFile = sync as IMetaFile;
                if (metaFile != null)
                    WriteImage(metaFile);

                sync.GetHardwareSetup(logger);
            }
        }
        #endregion
        #region data access: read only properties

        public IPatientList PatientList
        {
            get { return patientList; }
        }

        public ICombinedProtocolList CombinedProtocolList
        {
            get { return combinedProtocolList; }
        }
        #endregion
        #region DataTransfer

        public event DataTransferDelegate DataTransferEvent;

        public void NotifyDataTransferEvent()
        {
        }
        #endregion
        #region IMetaFile
        // only write the image file if its data changed
        private void WriteImage(IMetaFile metaFile)
        {
            // The whole list is read on every call and written back on change, so each image costs
            // at least one read of the image list file.
            Dictionary<Guid, string[]> imageList = this.ReadImageList();

            // get image guid
            Guid imageGuid = metaFile.FileGuid;

            // get image and image identification data
            Stream imageData = metaFile.Data;
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // ComputeHash reads the stream to its end, so the stream is rewound before the data is
            // written.
            byte[] data = md5.ComputeHash(imageData);
            imageData.Position = 0;
            // The 16-byte MD5 hash is formatted as a Guid in N form, 32 hex digits without dashes,
            // and serves as a compact content identifier.
            string imageIdentification = new Guid(data).ToString("N");

            // look for the picture
            bool isDataChanged = true;
            int fileNumber;
            string[] imageInfo;
            if (imageList.TryGetValue(imageGuid, out imageInfo))
            {
                if (imageIdentification == imageInfo[1])
                    isDataChanged = false;
                // Stored numbers are hex, so 1A is file 26.
                fileNumber = Int32.Parse(imageInfo[0], NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo);
            }
            else
            {
                // For an unknown image, 0 is passed as the file number, and the list entry takes
                // whatever number WriteFile returns.
                fileNumber = 0;
                imageList.Add(imageGuid, new string[2]);
            }
            if (isDataChanged)
            {              
                fileNumber = this.fileStorage.WriteFile(imageData, fileNumber, FileType.Image);

                // update the picture file
                imageList[imageGuid] = new string[] { fileNumber.ToString("X", NumberFormatInfo.InvariantInfo), imageIdentification };

                // The list is saved only when an image was actually written.
                this.WriteImageList(imageList);
            }

            // tell protocol file the fileId of the image
            metaFile.FileId = fileNumber;
        }
        #endregion
        #region private Image Functions
        private Dictionary<Guid, string[]> ReadImageList()
        {
            Stream strmImages = this.fileStorage.ReadFile((int)MetaFileId.ImageListFile);
            Dictionary<Guid, string[]> dicImages = new Dictionary<Guid, string[]>();
            StreamReader reader = new StreamReader(strmImages);
            string imgLine = reader.ReadLine();
            // Each line must have three comma-separated fields. The Guid goes through
            // XmlConvert.ToGuid, and the other two fields are trimmed of the space WriteImageList
            // adds after each comma. A repeated Guid makes Add throw.
            while (imgLine != null)
            {
                // parse line
                string[] splitLine = imgLine.Split(',');

                // put line into dictionary
                dicImages.Add(XmlConvert.ToGuid(splitLine[0]), new string[] { splitLine[1].Trim(), splitLine[2].Trim() });

                imgLine = reader.ReadLine();
            }
            strmImages.Close();

            return dicImages;
        }

        private void WriteImageList(Dictionary<Guid, string[]> imageList)
        {
            // create image file stream
            Stream fs = new MemoryStream();
            StreamWriter wrt = new StreamWriter(fs);
            // Lines take the form Guid, 1A, identifier, with the Guid in its default dashed form,
            // which ReadImageList parses back.
            foreach (KeyValuePair<Guid, string[]> kvp in imageList)
                wrt.WriteLine("{0}, {1}, {2}", kvp.Key, kvp.Value[0], kvp.Value[1]);
            wrt.Flush();
            // Rewound so WriteFile reads the text from the start.
            fs.Position = 0;

            // write file
            fileStorage.WriteFile(fs, (int)MetaFileId.ImageListFile, FileType.Data);
        }
        #endregion
    }
}
