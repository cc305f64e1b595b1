/*
 * Backs up device protocol files to an XML file and restores them back to the device through the
 * hardware's data-management interface. A backup stores the IMP and MI files and every file id
 * above 0x10000 as Protocol elements, each with a name, a file id and the content as hex text.
 * Restore reads each element's id and hex data and writes the bytes back under that id, without
 * using the stored name.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.XmlTools;
using System.Xml;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
	class ProtocolList : IProtocolList
	{
		#region Member Variables

		private IDataManagement dataManger;

		#endregion

		#region Constructor

		public ProtocolList(TitanHardware hardware)
		{
			dataManger = hardware.GetInterface<IDataManagement>();
		}

        #endregion

        #region IProtocolList Members

        /// <summary>
        /// The IMP and MI files always come first. Other files are included only when their id
        /// exceeds 0x10000.
        /// </summary>
        public void BackupProtocols(string fileName)
		{
            XmlDocument xmlDoc = XmlHelper.CreateDocument("TitanProtocolBackup");
            AddProtocol(xmlDoc.DocumentElement, (int)FileId.IMP);
            AddProtocol(xmlDoc.DocumentElement, (int)FileId.MI);
            foreach (int id in dataManger.FileIds)
            {
                if (id > 0x10000)
                    AddProtocol(xmlDoc.DocumentElement, id);
            }
            xmlDoc.Save(fileName);
        }

		private void AddProtocol(XmlElement xmlElement, int fileId)
		{
            XmlElement protocol = XmlHelper.AddElement(xmlElement, "Protocol");
            XmlHelper.AddElement(protocol, "Name", dataManger.GetFileName(fileId));
            XmlHelper.AddElement(protocol, "FileId", fileId.ToString());
            XmlElement data = XmlHelper.AddElement(protocol, "Data");
            // The content is read into a buffer sized to the stream length and stored as hex text.
            // The stream is closed afterwards.
            Stream stream = dataManger.ReadFile(fileId);
			byte[] buffer = new byte[stream.Length];
			stream.Read(buffer, 0, (int)stream.Length);
            data.InnerText = XmlHelper.ToStringFromHexBinary(buffer);
			stream.Close();
		}


        public void RestoreProtocols(string fileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fileName);
            XmlNodeList protocols = XmlHelper.SelectNodes(xmlDoc.DocumentElement, "Protocol");
            foreach (XmlElement element in protocols)
            {
                // The FileId text must parse as an int, or Convert throws and protocols not yet
                // written are skipped.
                int fileId = Convert.ToInt32(XmlHelper.SelectSingleNode(element, "FileId").InnerXml);
                Stream stream = new MemoryStream(XmlHelper.ToHexBinary(XmlHelper.SelectSingleNode(element, "Data")));
                dataManger.WriteFile(stream, fileId);
            }
        }

        #endregion
    }
}
