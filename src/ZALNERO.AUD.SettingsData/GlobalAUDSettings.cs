/*
 * Keeps two machine-wide boolean flags in an XML file under the common application data folder.
 * The constructor makes an instance match that file right away: if the file is missing it writes
 * both flags as false, and otherwise it reads them back. Save replaces the whole file with a
 * Settings root holding one child element per flag. Load reads those two children back by path.
 */
using System;
using System.IO;
using System.Xml;
using ZenveNo.XmlTools;
namespace ZALNERO.AUD.SettingsData
{
    public class GlobalAUDSettings
    {
        private bool saveIPasAc = false;
        private bool useGermanSpeechConversion = false;

        private FileInfo filename = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
            + @"\Evrovex\Common\AUD\GlobalAUDSettings.xml");


        public GlobalAUDSettings()
        {
            if (!filename.Exists)
            {
                SaveIPasAC = false;
                UseGermanSpeechConversion = false;
                // Writes the defaults at once, so the next instance finds the file and loads it.
                Save();
            }
            else
                Load();

        }
        public bool SaveIPasAC
        {
            get { return saveIPasAc; }
            set { saveIPasAc = value; }
        }

        public bool UseGermanSpeechConversion
        {
            get { return useGermanSpeechConversion; }
            set { useGermanSpeechConversion = value; }
        }

        public bool Load()
        {
            if (filename.Exists)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the file is
                // parsed.
                doc.XmlResolver = null;
                doc.Load(filename.FullName);
                // bool.ToString writes "True" or "False", so lowercasing makes the value Save
                // wrote compare equal to "true".
                SaveIPasAC = XmlHelper.SelectSingleNode(doc.DocumentElement, "/Settings/SaveIPasAC").InnerText.ToLower() == "true";
                UseGermanSpeechConversion = XmlHelper.SelectSingleNode(doc.DocumentElement, "/Settings/UseGermanSpeechConversion").InnerText.ToLower() == "true"; ;
            }
            else
            {
                return false;
            }
            return true;
        }

        public void Save()
        {
            // The old file is removed first, and a complete new document is then written in its
            // place.
            this.DeleteFile();

            XmlDocument doc = new XmlDocument();
            doc = XmlHelper.CreateDocument("Settings");
            XmlHelper.AddElement(doc.DocumentElement, "SaveIPasAC", SaveIPasAC.ToString());
            XmlHelper.AddElement(doc.DocumentElement, "UseGermanSpeechConversion", UseGermanSpeechConversion.ToString());

            // On the first save the folder chain may not exist yet, and doc.Save would fail
            // without it.
            if (!filename.Directory.Exists)
                filename.Directory.Create();
            doc.Save(filename.FullName);
        }


        private void DeleteFile()
        {
            if (filename.Exists)
            {
                filename.Delete();
            }
        }

    }


}
