/*
 * Holds the application's data location and general settings as one process-wide instance and
 * edits the user settings XML file. Instance creates the object on first call from the install
 * path. Later calls return the same object. Every edit follows the same cycle: LoadREMSettingsFile
 * validates and loads UserSettings.xml, one part of the document is replaced, and
 * SaveREMSettingsFile writes it back. Imports are unzipped into an Import folder below the data
 * path, and the extracted setup file is checked against the same schema.
 */
using System;
using System.Xml;

using ZALNERO.REM.SettingsData;
using ZenveNo.Logic.Tools;
using ZenveNo.GeneralSuiteAndModuleInterface;

using ZenveNo.XmlTools;

using System.Runtime.InteropServices;



namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// Stores all the REM application data.
    /// </summary>
    /// 
    [Guid("CB7B67E8-99C5-4F65-8F7B-F0710870C166")]
    public class MainData
    {

        /// <summary>
        /// Set once in the constructor to the given path plus "\Rem". Settings, schema and import
        /// files are all placed under it.
        /// </summary>
        readonly String applicationDataPath;
        /// <summary>
        /// Starts as the shared GeneralSettings instance. The constructor loads it from the raw
        /// data path, not the "\Rem" path.
        /// </summary>
        private GeneralSettings generalSettings = GeneralSettings.Instance;


        //The Unique instance of MainData        
        private static MainData mainDataInstance = null;

        //Locking object.
        private static readonly Object objLock = new Object();


        /// <summary>
        /// Private so that objects can only be created through Instance.
        /// </summary>
        private MainData(string dataPath)
        {
            this.applicationDataPath = dataPath + @"\Rem";
            this.generalSettings.LoadSettings(dataPath);
        }


        /// <summary>
        /// Validates UserSettings.xml against REMSettings.xsd before loading it, so an invalid file
        /// is never returned. A failed check is reported with only the first validation error.
        /// </summary>
        private XmlDocument LoadREMSettingsFile()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                XmlValidator xmlValidator = new XmlValidator(this.applicationDataPath + @"\UserSettings.xml", this.applicationDataPath + @"\REMSettings.xsd");

               
                    if (!xmlValidator.Validate())
                    {
                        throw new System.IO.InvalidDataException("Error validating settings (UserSettings.xml): " + (string)xmlValidator.GetErrors()[0]);
                    }
                  
                    doc.Load(this.applicationDataPath + @"\UserSettings.xml");

            }
            catch (System.IO.InvalidDataException ex)
            {
                // The validation failure reaches callers as a plain Exception carrying the same
                // message. File-not-found and other errors pass through unchanged.
                throw new Exception(ex.Message);
            }
            catch (System.IO.FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return doc;
        }

        private void SaveREMSettingsFile(XmlDocument xmlDoc)
        {
            try
            {
                xmlDoc.Save(this.applicationDataPath + @"\UserSettings.xml");
            }
            catch (System.IO.IOException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region -- System Settings and States functions --

        /// <summary>
        /// Rewrites the HiddenStimulusTypes list from StimulusTypeDictionary.HiddenStimuli, one
        /// StimulusType element per entry.
        /// </summary>
        public void UpdateStimuliState()
        {
            XmlDocument xmldoc = LoadREMSettingsFile();


            XmlElement node = XmlHelper.SelectSingleNode(xmldoc.DocumentElement, "/REMSettings/Settings/HiddenStimulusTypes");
          
            if (node != null)
            {
                // RemoveAll clears the node's children and attributes, so earlier entries never
                // build up.
                node.RemoveAll();

                foreach (REMCommon.StimulusType st in REMCommon.StimulusTypeDictionary.HiddenStimuli)
                {
                    XmlHelper.AddElement(node, "StimulusType", st.ToString());
                }                
            }
            // The file is saved even when the node was not found, in which case the document is
            // written back unchanged.
            SaveREMSettingsFile(xmldoc);
        }

       
        #endregion ---------------- 
        #region -- Singleton implementation --
        /// <summary>
        /// return the singleton instance of MainData
        /// </summary>
        /// <param name="readOnly"></param>
        /// <returns></returns>
        public static MainData Instance(bool readOnly, string installPath)
        {
            lock (objLock) //Is just like a Monitor system with Monitor.Enter(obj) and Monitor.Exit(obj); This ensure that multiple threads cannot access this class.
            {
                // installPath is only used on the first call. Once the instance exists, any later
                // path, even an empty one, is ignored.
                if (mainDataInstance == null)
                {
                    if (installPath.Length > 0)
                    {
                        mainDataInstance = new MainData(installPath);

                    }
                    else
                    {
                        // Only an empty path on the first call raises this. A null path fails
                        // earlier on Length with a NullReferenceException.
                        throw new InvalidOperationException("The installPath cannot be empty when creating the MainData instance!");
                    }
                }

                return mainDataInstance;
            }
        }

        #endregion

        #region -- Properties --

       
        /// <summary>
        /// The setter replaces the settings object for every holder of this single MainData
        /// instance.
        /// </summary>
        public GeneralSettings GeneralSettingsData
        {
            get { return this.generalSettings; }
            set { this.generalSettings = value; }
        }
        #endregion

        /// <summary>
        /// Finds the Protocol element whose ProtocolName has a guid attribute equal to
        /// protocol.Guid, replaces its DefaultFittingPrescription content with the target settings,
        /// and saves only if that element exists.
        /// </summary>
        public void SaveDefaultFittingPrescription(ProtocolSetup protocol)
        {
            XmlDocument xmldoc = LoadREMSettingsFile();


            XmlElement node = XmlHelper.SelectSingleNode(xmldoc.DocumentElement, "/REMSettings/Protocol/ProtocolName[@guid='" + protocol.Guid + "']/..");  
            
            XmlElement parentNode = XmlHelper.SelectSingleNode(node, "Settings/DefaultFittingPrescription");

            if (parentNode != null)
            {
                parentNode.RemoveAll();
                protocol.TargetSettings.GetSettingsAsXml(parentNode, false, true);

                SaveREMSettingsFile(xmldoc);
            }

        }


        /// <summary>
        /// Load setting file for update or Import
        /// </summary>
        /// <param name="fileNameToImport"></param>
        /// <param name="setupfile"></param>
        /// <param name="printTemplateFile"></param>
        public void PrepareSettingsForImport(string fileNameToImport, ref string setupfile, ref string printTemplateFile)
        {
            // Exported files left from an earlier import are deleted first, so files found after
            // unzipping must have come from this archive.
            if (System.IO.File.Exists(this.applicationDataPath + @"\Import\" + @"REMExported.xml"))
            {
                System.IO.File.Delete(this.applicationDataPath + @"\Import\" + @"REMExported.xml");
            }

            if (System.IO.File.Exists(this.applicationDataPath + @"\Import\" + @"PrintTemplateExported.xml"))
            {
                System.IO.File.Delete(this.applicationDataPath + @"\Import\" + @"PrintTemplateExported.xml");
            }

            if (!System.IO.Directory.Exists(this.applicationDataPath + @"\Import"))
            {
                System.IO.Directory.CreateDirectory(this.applicationDataPath + @"\Import");
            }


            // The ref outputs are set only when unzipping succeeds and the matching file exists.
            // Otherwise the caller's values stay as they were.
            if (REMCommon.ZipUtil.UnZipFile(fileNameToImport, this.applicationDataPath + @"\Import\"))
            {
                if (System.IO.File.Exists(this.applicationDataPath + @"\Import\" + @"PrintTemplateExported.xml"))
                {
                    printTemplateFile = this.applicationDataPath + @"\Import\" + @"PrintTemplateExported.xml";

                }

                if (System.IO.File.Exists(this.applicationDataPath + @"\Import\" + @"REMExported.xml"))
                {
                    setupfile = this.applicationDataPath + @"\Import\" + @"REMExported.xml";

                    XmlValidator xmlValidator = new XmlValidator(setupfile, this.applicationDataPath + @"\REMSettings.xsd");

                    if (!xmlValidator.Validate())
                    {
                        // setupfile has already been set to the extracted path when this exception
                        // is thrown.
                        throw new System.IO.InvalidDataException("Error validating settings from import (REMExported.xml): " + (string)xmlValidator.GetErrors()[0]);
                    }
                }
               
            }
        }

        

        #region functions To Register For "Try and buy":

        /// <summary>
        /// Returns false when filename already exists in the ICRA folder or matches an entry of
        /// filesToCompare exactly (case-sensitive). For example, "a.xml" with ["a.xml"] gives
        /// false.
        /// </summary>
        public bool CheckFileForExport(string filename, string[] filesToCompare)
        {
            string icraFileFolder = this.generalSettings.ICRAFileFolder;
            if (System.IO.File.Exists(icraFileFolder + @"\" + filename))
            {
                return false;
            }

            for (int i = 0; i < filesToCompare.Length; i++)
            {
                if (filesToCompare[i] == filename)
                {
                    return false;
                }
            }
            return true;
        }

        public void ExportSession(SessionData session, ZenveNo.DatabaseInterface.ISession theISession, string filename)
        {
            
        }

      

        public void ReInitialize()
        {
        }
        #endregion
    }
}
