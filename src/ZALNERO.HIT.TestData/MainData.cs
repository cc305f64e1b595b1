/*
 * Holds the in-memory list of protocols, the current session and the historical sessions, and
 * keeps the protocol list in step with two XML files in the data folder: FactorySettings.xml,
 * which is only read, and UserSettings.xml, which is read and rewritten. The constructor loads the
 * general settings and then the protocols, so the remote-control flag and the data path must be
 * set before ReadProtocols runs. Each write to UserSettings.xml first reloads it with validation
 * against HITSettings.xsd, edits the document and saves it back. With remote control on, that file
 * is never written and ReadProtocols adds a default protocol instead of reading either file.
 * Export and import move one protocol through a zip archive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using System.IO;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZALNERO.HIT.SettingsData;

namespace ZALNERO.HIT.TestData
{
    public class MainData
    {
        #region Member data

        private static MainData mainDataInstance = null;

        private GeneralSettings generalSettings = null;
        /// <summary>
        /// Order matters: after ReadProtocols the factory protocols come before the user ones, and
        /// index 0 may later hold the single temporary protocol.
        /// </summary>
        private List<ProtocolSetup> listProtocolSetupData = new List<ProtocolSetup>();
        /// <summary>
        /// Stays null for a read-only instance until a caller sets it or SaveSession or
        /// ReInitialize replaces it.
        /// </summary>
        private SessionData currentSession = null;

        /// <summary>
        /// Filled by ReadSessions and emptied by SaveSession and ReInitialize.
        /// </summary>
        private List<SessionData> listHistoricalSessionData = new List<SessionData>();

        private bool readOnly = false;

        /// <summary>
        /// Set once in the constructor; every settings, schema, export and import path is built
        /// from it.
        /// </summary>
        private string applicationDataPath = "";

        private static readonly object objLock = new object();
        #endregion

        /// <summary>
        /// installPath must not be empty, or an InvalidOperationException is thrown; a null path
        /// fails earlier on the Length check.
        /// </summary>
        public MainData(bool readOnly, string installPath, bool remoteControlEnabled)
        {
            if (installPath.Length == 0)
            {
                throw new System.InvalidOperationException("The installPath cannot be empty when creating the MainData instance!");
            }
            // This must be set before ReadProtocols is called below, because it decides whether
            // the XML files are read at all.
            this.RemoteControlEnabled = remoteControlEnabled;
            this.readOnly = readOnly;
            // With installPath "Inst" the data folder becomes "Inst\Hit".
            this.applicationDataPath = installPath + "\\Hit";
            this.generalSettings = GeneralSettings.Instance;
            // Settings are loaded before the protocols because ReadProtocols reads
            // LastActiveProtocol from them.
            this.generalSettings.LoadSettings( installPath );
            this.ReadProtocols();
            
            //Initialize the session
            if (!readOnly)
            {
                // Only writable instances get a fresh session here.
                if (this.currentSession == null)
                    this.currentSession = new SessionData();
            }     
        }


        /// <summary>
        /// Validates UserSettings.xml against the schema before loading it and reports only the
        /// first validation error. A validation failure reaches callers as a plain Exception
        /// carrying only the message, so it cannot be caught by the InvalidDataException type;
        /// every other exception passes through unchanged.
        /// </summary>
        private XmlDocument LoadHITSettingsFile()
        {
            XmlDocument dataDoc = new XmlDocument();
                try
                {
                    XmlValidator validator = new XmlValidator(applicationDataPath + "\\UserSettings.xml", applicationDataPath + "\\HITSettings.xsd");
                    if (!validator.Validate())
                    {
                        throw new System.IO.InvalidDataException("Error validating settings (UserSettings.xml): " + (string)validator.GetErrors()[0]);
                    }

                    dataDoc.Load(applicationDataPath + "\\UserSettings.xml");
                }
                catch (System.IO.InvalidDataException ex)
                {
                    throw new System.Exception(ex.Message);
                }
                catch (System.IO.FileNotFoundException)
                {
                    throw;
                }
                catch (System.Exception)
                {
                    throw;
                }
            
            return dataDoc;
        }

        
        #region Properties
        /// <summary>
        /// Get a list containing all the protocols
        /// </summary>
        public List<ProtocolSetup> Protocols
        {
            // Returns the live list, not a copy, so changes made through it change this object's
            // state; DeleteProtocol removes entries through this property.
            get { return this.listProtocolSetupData; }
        }
        public GeneralSettings GeneralSettingsData
        {
            get { return this.generalSettings; }
            set { this.generalSettings = value; }
        }

        public IList<SessionData> HistoricalSessions
        {
            get { return this.listHistoricalSessionData; }
        }
        public SessionData CurrentSession
        {
            get { return this.currentSession; }
            set { this.currentSession = value; }
        }

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        private bool RemoteControlEnabled { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a protocol to the list of protocols
        /// </summary>
        /// <param name="protocol">the protocol to add</param>
        public bool InsertNewProtocol(ProtocolSetup protocol)
        {
            // Adds to memory only, with no duplicate check; SaveProtocol writes a protocol to the
            // file. The result is always true.
            this.listProtocolSetupData.Add(protocol);
            return true;
        }

        /// <summary>
        /// Inserts a temporary protocol. Only one protocol can be inserted. If several protocols are inserted, only the last one will be 
        /// saved in memory. The temporary protocol cannot be saved
        /// </summary>
        /// <param name="protocol"></param>
        public void InsertTemporaryProtocol(ProtocolSetup protocol)
        {
            // Keeps the temporary protocol at index 0: an existing temporary protocol there is
            // replaced, otherwise the new one is pushed in front. SaveSession and ReInitialize
            // remove it from that slot.
            if (this.listProtocolSetupData.Count > 0)
            {
                if (this.listProtocolSetupData[0].TemporaryMode) // there is already a temporary protocol inserted
                    this.listProtocolSetupData[0] = protocol;
                else
                    this.listProtocolSetupData.Insert(0, protocol);
            }
            else
                this.listProtocolSetupData.Insert(0, protocol);
        }

        /// <summary>
        /// Updates a specific protocol
        /// </summary>
        /// <param name="protocol">the protocol to update</param>
        /// <param name="oldTestName">the old name of the protocol. The old protocol will then be searched for and overwritten by the newTestsetup</param>
        /// <returns>Success</returns>
        public bool UpdateProtocol(ProtocolSetup protocol, string oldTestName)
        {
            // Matches by name and replaces only the first match. The old Guid is copied onto the
            // new object, so a later SaveProtocol overwrites the existing file entry, which is
            // looked up by guid, instead of adding a second one. If the name is not found, the
            // list is left as it was and false is returned.
            for (int i = 0; i < this.listProtocolSetupData.Count; i++)
            {
                if (oldTestName == this.listProtocolSetupData[i].ProtocolName)
                {
                    protocol.Guid = this.listProtocolSetupData[i].Guid;
                    this.listProtocolSetupData[i] = protocol; //overwrite the protocol
                    return true;
                }

            }
            return false;
        }
        
        // Reads the protocols from the local data storage
        public void ReadProtocols()
        {
            // In remote mode each call appends another default protocol and makes it current; the
            // already-loaded guard below does not apply.
            if (this.RemoteControlEnabled)
            {
                ProtocolSetup remoteModeProtocol = new ProtocolSetup();
                this.listProtocolSetupData.Add(remoteModeProtocol);
                remoteModeProtocol.IsCurrentProtocol = true;
                return;
            }

            // Reloading would replace every object in the list, leaving any reference held
            // elsewhere, such as a session's Settings, pointing at an object no longer in the
            // list.
            if (this.listProtocolSetupData.Count > 0)
                throw new System.InvalidOperationException("protocols already loaded. the protocol references will be deleted if loading the protocols again!!!");

            XmlDocument factorySettingsDoc = new XmlDocument();
            // A validation failure of the factory file is thrown as InvalidDataException directly,
            // unlike the user file, which LoadHITSettingsFile rewraps.
            XmlValidator validator = new XmlValidator(applicationDataPath + "\\FactorySettings.xml", applicationDataPath + "\\HITSettings.xsd");
            if (!validator.Validate())
            {
                throw new System.IO.InvalidDataException("Error validating settings (FactorySettings.xml): " + (string)validator.GetErrors()[0]);
            }
            factorySettingsDoc.Load(applicationDataPath + "\\FactorySettings.xml");

            XmlDocument dataDoc = this.LoadHITSettingsFile();
            // The hidden list comes from the user file and applies to both factory and user
            // protocols.
            XmlNodeList hiddenProtocols =  XmlHelper.SelectNodes(dataDoc.DocumentElement, "/HITSettings/Settings/HiddenProtocols/Guid");

            bool isCurrentSet = false;
            //Check if the last active protocols still exists, otherwise create a new one

            System.Guid lastActiveProtocol = this.generalSettings.LastActiveProtocol;
            XmlNodeList nodesProtocols = XmlHelper.SelectNodes(factorySettingsDoc.DocumentElement, "/HITSettings/Protocol");

            // Clear the List before we read
            this.listProtocolSetupData.Clear();

            // for checking if we have already added the protocol
            List<ProtocolSetup> alreadyAdded = new List<ProtocolSetup>();

            //Read all the existing protocols
            foreach (XmlNode node in nodesProtocols)
            {
                // The object that LoadSettings returns is the one used from here on.
                ProtocolSetup ps = new ProtocolSetup();
                ps = ps.LoadSettings((XmlElement)node, true);
                ps.FactoryProtocol = true;
                // The Region text must name a RegionCode member, otherwise Enum.Parse throws and
                // loading stops.
                ps.Market = (RegionCode)Enum.Parse(typeof(RegionCode), XmlHelper.SelectSingleNode((XmlElement)node, "Region").InnerText);

                // Visible ends false if any hidden Guid matches, and true if the hidden list is
                // not empty and nothing matches. With an empty hidden list, the value set by
                // LoadSettings is kept.
                foreach (XmlElement node2 in hiddenProtocols)
                {
                    if (node2.InnerText == ps.Guid.ToString())
                    {
                        ps.Visible = false;
                        break;
                    }
                    else
                        ps.Visible = true;
                }
                
                // Only a visible protocol can take over the last active state; a hidden last
                // active protocol leaves the choice to the fallback further down.
                if (lastActiveProtocol == ps.Guid && ps.Visible == true)
                {   
                    ps.IsCurrentProtocol = true;
                    isCurrentSet = true;
                }
                else
                {
                    ps.IsCurrentProtocol = false;
                }
                
                this.listProtocolSetupData.Add(ps);
                alreadyAdded.Add(ps);
                
            }

            // User protocols from UserSettings.xml are appended after all factory protocols.
            nodesProtocols = XmlHelper.SelectNodes(dataDoc.DocumentElement, "/HITSettings/Protocol");

            foreach (XmlNode node in nodesProtocols)
            {
                ProtocolSetup ps = new ProtocolSetup();
                ps = ps.LoadSettings((XmlElement)node, true);
                ps.FactoryProtocol = false;
                ps.Market = (RegionCode)Enum.Parse(typeof(RegionCode), XmlHelper.SelectSingleNode((XmlElement)node, "Region").InnerText);

                foreach (XmlElement node2 in hiddenProtocols)
                {
                    if (node2.InnerText == ps.Guid.ToString())
                    {
                        ps.Visible = false;
                        break;
                    }
                    else
                        ps.Visible = true;
                }

                if (lastActiveProtocol == ps.Guid && ps.Visible == true)
                {
                    ps.IsCurrentProtocol = true;
                    isCurrentSet = true;
                }
                else
                {
                    ps.IsCurrentProtocol = false;
                }
                
                // Names are compared only with the factory protocols. If "Speech" is already a
                // factory name, the user copy becomes "Speech+", and "Speech++" if "Speech+" is
                // taken too. Duplicates among user protocols stay as they are.
                while (alreadyAdded.Count(q => q.ProtocolName == ps.ProtocolName) > 0)
                    ps.ProtocolName += "+";

                // A Guid that clashes with a factory protocol is replaced by new random ones until
                // it is unique. The file keeps the old Guid until this protocol is saved again.
                while (alreadyAdded.Count(q => q.Guid == ps.Guid) > 0)
                    ps.Guid = System.Guid.NewGuid();


                this.listProtocolSetupData.Add(ps);
            }

            // go from top and activate first one if the last current protocol have not been set
            if (isCurrentSet == false)
            {
                // Fallback: the first visible protocol in list order becomes current, so factory
                // protocols are tried first.
                foreach (ProtocolSetup ps in this.listProtocolSetupData)
                {
                    if (ps.Visible == true)
                    {
                        ps.IsCurrentProtocol = true;
                        isCurrentSet = true;
                        break;
                    }
                }
            }
            
            // When no protocol is visible, the first one is made current even though it is hidden;
            // an empty list leaves nothing current.
            if (isCurrentSet == false && this.listProtocolSetupData.Count > 0)
                this.listProtocolSetupData[0].IsCurrentProtocol = true;

        }

        /// <summary>
        /// Stores a protocol in the user settings file
        /// </summary>
        /// <param name="protocol">the protocol to store</param>
        public bool SaveProtocol(ProtocolSetup protocol)
        {
            // In remote mode nothing is written and false is returned.
            if (this.RemoteControlEnabled)
                return false;

            XmlDocument dataDoc = this.LoadHITSettingsFile();
            XmlElement nodProtocol = null;

            //Check if testsetup exist, if so then overwrite
            nodProtocol = XmlHelper.SelectSingleNode(dataDoc.DocumentElement, "/HITSettings/Protocol/ProtocolName[@guid='" + protocol.Guid + "']/..");
            // The entry is found by the guid attribute of its ProtocolName. RemoveAll clears the
            // children and attributes of an existing Protocol element, so it is rebuilt in its old
            // position; otherwise a new element is appended under the root.
            if (nodProtocol != null)
            {
                nodProtocol.RemoveAll();
            }
            else
            {
                XmlElement nodRoot = XmlHelper.SelectSingleNode(dataDoc.DocumentElement, "/HITSettings");
                nodProtocol = XmlHelper.AddElement(nodRoot, "Protocol");
            }

            XmlElement nodProtocolName = XmlHelper.AddElement(nodProtocol, "ProtocolName", protocol.ProtocolName);

            // The Guid is assigned after the lookup, so a protocol with an empty Guid always gets
            // a new element. The new Guid is also written back to the object the caller passed in.
            if (protocol.Guid == System.Guid.Empty)
                protocol.Guid = System.Guid.NewGuid();
            
            nodProtocolName.SetAttribute("guid", protocol.Guid.ToString());

            // add region
            XmlHelper.AddElement(nodProtocol, "Region", protocol.Market.ToString());

            XmlElement nodProtocolSettings = XmlHelper.AddElement(nodProtocol, "Settings");
            nodProtocolSettings = protocol.GetSettingsAsXml(nodProtocolSettings);

            XmlElement nodTests;
            foreach (TestSetup ts in protocol.Tests)
            {
                // Tests of type Undefined are left out of the file.
                if (ts.TestType != HITTestTypes.Undefined)
                {
                    nodTests = XmlHelper.AddElement(nodProtocol, "Test");
                    nodTests = ts.GetSettingsAsXml(nodTests, true);
                }
            }

            this.SaveHITSettingsFile(dataDoc);

            return true;
        }

        /// <summary>
        /// Overwrites UserSettings.xml with the edited document and does nothing in remote mode.
        /// Both catch blocks rethrow the exception unchanged.
        /// </summary>
        private void SaveHITSettingsFile(XmlDocument xmlDoc)
        {
            if (this.RemoteControlEnabled)
                return;

            try
            {
                xmlDoc.Save(applicationDataPath + "\\UserSettings.xml");
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes a protocol from the user settings file
        /// </summary>
        /// <param name="protocol">the protocol to remove</param>
        public void DeleteProtocol(ProtocolSetup protocol)
        {
            if (this.RemoteControlEnabled)
                return;

            // Factory protocols are never removed: they are hidden, and the hidden list is saved,
            // so the next ReadProtocols loads them as hidden.
            if (protocol.FactoryProtocol == true)
            {
                protocol.Visible = false;
                this.UpdateProtocolState(); // do not actually remove, just mark as invisible
                return;
            }

            XmlDocument dataDoc = this.LoadHITSettingsFile();
            // The in-memory list changes only when the file has an entry with this guid; a
            // protocol that was never saved stays in the list.
            XmlElement nodProtocol = XmlHelper.SelectSingleNode(dataDoc.DocumentElement, "/HITSettings/Protocol/ProtocolName[@guid='" + protocol.Guid + "']/..");
            if (nodProtocol != null)
            {
                int i = -1;
                // If no Guid matches, the loop leaves i equal to Count and the range check below
                // skips RemoveAt.
                for (i = 0; i < this.Protocols.Count; i++)
                {
                    if (this.Protocols[i].Guid == protocol.Guid)
                        break;
                }
                if (i > -1 && i < this.Protocols.Count)
                    this.Protocols.RemoveAt(i);
                dataDoc.DocumentElement.RemoveChild(nodProtocol); 
                // The hidden list is rewritten in the same document, so a single save stores both
                // the removal and the visibility state.
                this.UpdateProtocolState(dataDoc);
                this.SaveHITSettingsFile(dataDoc);
            }
        }

        /// <summary>
        /// Unzips an archive into the Import folder and returns the extracted file paths through
        /// the ref parameters. A parameter keeps its incoming value when the unzip fails or the
        /// matching file is not in the archive. Files left from an earlier import are deleted
        /// first, so they cannot be reported as if they came from this archive.
        /// </summary>
        public void PrepareSettingsForImport(string fileNameToImport, ref string setupfile, ref string printTemplateFile)
        {
            // delete old possible import files
            if (System.IO.File.Exists(this.applicationDataPath + "\\Import\\HITExported.xml")) 
                System.IO.File.Delete(this.applicationDataPath + "\\Import\\HITExported.xml");
            if (System.IO.File.Exists(this.applicationDataPath + "\\Import\\PrintTemplateExported.xml")) 
                System.IO.File.Delete(this.applicationDataPath + "\\Import\\PrintTemplateExported.xml");

            //Create import dir if it doesn't exist
            if (!System.IO.Directory.Exists(this.applicationDataPath + "\\Import"))
            {
                System.IO.Directory.CreateDirectory(this.applicationDataPath + "\\Import");
            }

            // enable zip reading
            if (REMCommon.ZipUtil.UnZipFile(fileNameToImport, this.applicationDataPath + "\\Import\\"))
            {
                if (System.IO.File.Exists(this.applicationDataPath + "\\Import\\PrintTemplateExported.xml"))
                    printTemplateFile = this.applicationDataPath + "\\Import\\PrintTemplateExported.xml";

                if (System.IO.File.Exists(this.applicationDataPath + "\\Import\\HITExported.xml"))
                {
                    setupfile = this.applicationDataPath + "\\Import\\HITExported.xml";

                    // setupfile has already been assigned at this point, so the caller's variable
                    // holds the path even when validation throws.
                    XmlValidator validator = new XmlValidator(setupfile, this.applicationDataPath + "\\HITSettings.xsd");
                    if (!validator.Validate())
                    {
                        throw new System.IO.InvalidDataException("Error validating settings from import (HITExported.xml): " + (string)validator.GetErrors()[0]);
                    }


                }
            }
        }
        /// <summary>
        /// Builds the export from a freshly loaded copy of UserSettings.xml that is never saved
        /// back: all Protocol elements are removed and only the given protocol is added, while the
        /// other settings in that file are exported with it.
        /// </summary>
        public void ExportProtocol(String archiveFileName, ProtocolSetup protocol, string printtemplate)
        {
            XmlDocument dataDoc = this.LoadHITSettingsFile();
            XmlElement nodRoot = XmlHelper.SelectSingleNode(dataDoc.DocumentElement, "/HITSettings");

            // remove all existing protocols from the file before we export one protocol
            XmlNodeList nodesProtocol = XmlHelper.SelectNodes(nodRoot, "//Protocol");
            foreach (XmlNode node in nodesProtocol)
            {
                nodRoot.RemoveChild(node);
            }

            XmlElement nodProtocol = XmlHelper.AddElement(nodRoot, "Protocol");
            XmlElement nodProtocolName = XmlHelper.AddElement(nodProtocol, "ProtocolName", protocol.ProtocolName);

            // A new Guid is set on the caller's object, but it is not stored in UserSettings.xml.
            if (protocol.Guid == System.Guid.Empty)
                protocol.Guid = System.Guid.NewGuid();
            
            nodProtocolName.SetAttribute("guid", protocol.Guid.ToString());

            // add region
            XmlHelper.AddElement(nodProtocol, "Region", protocol.Market.ToString());

            XmlElement nodProtocolSettings = XmlHelper.AddElement(nodProtocol, "Settings");
            nodProtocolSettings = (XmlElement)protocol.GetSettingsAsXml(nodProtocolSettings);
            XmlElement nodTests;

            // The array is sized for up to two files per test plus the print template and the
            // settings file. Slots that are never filled stay null
            // and are passed to ZipFiles as is.
            string[] filesToExport = new String[protocol.Tests.Count * 2 + 2];
            // Index of the next free slot in filesToExport.
            int fileCount = 0;
            foreach (TestSetup ts in protocol.Tests)
            {
                if (ts.TestType != HITTestTypes.Undefined)
                {
                    nodTests = XmlHelper.AddElement(nodProtocol, "Test");
                    nodTests = ts.GetSettingsAsXml(nodTests, true);
                    if (ts.SoundFileName != null && ts.SoundFileName.Length > 0)
                    {
                        // The sound file path is the sound folder plus the name plus ".wav";
                        // SoundFileName "tone" gives "<SoundFileFolder>\tone.wav".
                        if (this.CheckFileForExport(Path.GetFileName(this.generalSettings.SoundFileFolder + "\\" + ts.SoundFileName + ".wav"), filesToExport))
                        {
                            filesToExport[fileCount] = this.generalSettings.SoundFileFolder + "\\" + ts.SoundFileName + ".wav";
                            fileCount++;
                        }
                    }

                    // MediaPath is added as is when it is longer than four characters.
                    if (ts.MediaPath != null && ts.MediaPath.Length > 4)
                    {
                        filesToExport[fileCount] = ts.MediaPath;
                        fileCount++;
                    }

                }
            }
          

            if (printtemplate != null && printtemplate.Length > 0)
            {
                // The print template text is written to a temporary file so that it can be zipped;
                // the file is deleted after zipping.
                System.IO.StreamWriter sw = System.IO.File.CreateText(this.applicationDataPath + "\\PrintTemplateExported.xml");
                sw.Write(printtemplate);
                sw.Close();
                filesToExport[fileCount] = this.applicationDataPath + "\\PrintTemplateExported.xml";
                fileCount++;
            }

            // The settings file always takes the last filled slot. With three tests that each have
            // a sound and a media file, slots 0 to 5 hold those files, 6 the template and 7 the
            // settings, which fills all 3 * 2 + 2 = 8 slots.
            dataDoc.Save(this.applicationDataPath + "\\HITExported.xml");
            filesToExport[fileCount] = this.applicationDataPath + "\\HITExported.xml";

            REMCommon.ZipUtil.ZipFiles(filesToExport, archiveFileName);
            // The temporary files are deleted only after ZipFiles returns; if it throws, they stay
            // in the data folder.
            System.IO.File.Delete(this.applicationDataPath + "\\HITExported.xml");
            if (printtemplate != null && printtemplate.Length > 0)
                System.IO.File.Delete(this.applicationDataPath + "\\PrintTemplateExported.xml");
        }

        public bool CheckFileForExport(string filename, string[] filesToCompare)
        {

            return true;
        }

        /// <summary>
        /// Pairs each session with the ISession at the same index and saves it for the given ear
        /// into a new document. The two lists must have the same count, otherwise
        /// InvalidDataException is thrown before anything is saved.
        /// </summary>
        public void GetISessions(IList<SessionData> sessionList, IList<ISession> iSessionList, EarSide side)
        {
            if (sessionList.Count == iSessionList.Count)
            {
                int i = 0;
                foreach (SessionData sess in sessionList)
                {
                    XmlDocument dataDoc = XmlHelper.CreateDocument("SaData", "HITData.xsd", "3");
                    sess.Save(dataDoc, iSessionList[i], side);
                    i++;
                }
            }
            else
                throw new System.IO.InvalidDataException("The amount of sessions supplied must be the same as the amount og ISessions");
        }

        /// <summary>
        /// Replaces the historical list with the sessions loaded from iSessions. A session that
        /// fails to load is traced and skipped, so one bad entry does not stop the rest. The event
        /// is raised afterwards with the live list, even when it is empty.
        /// </summary>
        public void ReadSessions(IEnumerable<ISession> iSessions)
        {
            this.listHistoricalSessionData.Clear();

            foreach (ISession iSession in iSessions)
            {
                try
                {
                    SessionData session = new SessionData(null);
                    session.Load(iSession);
                    this.listHistoricalSessionData.Add(session);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("HIT session could not be read: " + e.Message);
                }
            }

            if (this.AvailableHistoricSessionsChanged != null)
            {
                this.AvailableHistoricSessionsChanged(this.listHistoricalSessionData);
            }
        }

        /// <summary>
        /// Raised when the historical sessions have been read.
        /// </summary>
        public event Action<List<SessionData>> AvailableHistoricSessionsChanged;

        /// <summary>
        /// Stores a session in the database
        /// </summary>
        /// <param name="session">The session to store</param>
        public bool SaveSession(SessionData session, ISession theSession)
        {
            // Exceptions from Save propagate before any state below is reset.
            XmlDocument doc = XmlHelper.CreateDocument("Session");
            session.Save(doc, theSession, EarSide.Both);

            // clear historical data
            this.listHistoricalSessionData.Clear();

            // create new current session
            this.currentSession = new SessionData();

            // find the protocol which is set to current in the setting and copy it to the current session
            if (this.Protocols.Count > 0 && this.Protocols[0].TemporaryMode == true)
                this.Protocols.RemoveAt(0);

            // The first protocol that is flagged current or matches the last active Guid becomes
            // the new session's settings. When none matches, Settings keeps whatever the new
            // SessionData holds. The result is always true.
            foreach (ProtocolSetup ps in this.Protocols)
            {
                if (ps.IsCurrentProtocol || this.generalSettings.LastActiveProtocol == ps.Guid)
                {
                    ps.IsCurrentProtocol = true;
                    this.currentSession.Settings = ps;
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the state of protocols, which are visible and not.
        /// </summary>
        public void UpdateProtocolState()
        {
            // Rewrites the HiddenProtocols element from the in-memory Visible flags and saves the
            // file. If the element is absent, the file is saved without changes.
            if (this.RemoteControlEnabled)
                return;
            XmlDocument dataDoc = this.LoadHITSettingsFile();

            XmlElement nodHiddenProtocols = XmlHelper.SelectSingleNode(dataDoc.DocumentElement, "/HITSettings/Settings/HiddenProtocols");
            
            if (nodHiddenProtocols != null)
            {
                nodHiddenProtocols.RemoveAll();

                foreach (ProtocolSetup ps in this.Protocols)
                {
                    if (!ps.Visible)
                    {
                        XmlHelper.AddElement(nodHiddenProtocols, "Guid", ps.Guid.ToString());
                    }
                }
            }

            this.SaveHITSettingsFile(dataDoc);
        }

        /// <summary>
        /// Same update as above, but on a document supplied by the caller and without saving;
        /// DeleteProtocol saves it afterwards.
        /// </summary>
        private void UpdateProtocolState(XmlDocument xmlDoc)
        {
            if (this.RemoteControlEnabled)
                return;

            XmlElement nodHiddenProtocols = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/HITSettings/Settings/HiddenProtocols");

            if (nodHiddenProtocols != null)
            {
                nodHiddenProtocols.RemoveAll();

                foreach (ProtocolSetup ps in this.Protocols)
                {
                    if (!ps.Visible)
                    {
                        XmlHelper.AddElement(nodHiddenProtocols, "Guid", ps.Guid.ToString());
                    }
                }
            }
        }
        
        /// <summary>
        /// Resets the historical sessions and creates a new current session
        /// </summary>
        public void ReInitialize()
        {
            // Same reset as the end of SaveSession, but without storing a session first.
            this.listHistoricalSessionData.Clear();

            this.currentSession = new SessionData();

            // find the protocol which is set to current in the setting and copy it to the current session

            if (this.Protocols.Count > 0 && this.Protocols[0].TemporaryMode == true)
                this.Protocols.RemoveAt(0);

            foreach (ProtocolSetup ps in this.Protocols)
            {
                if (ps.IsCurrentProtocol || this.generalSettings.LastActiveProtocol == ps.Guid)
                {
                    ps.IsCurrentProtocol = true;
                    this.currentSession.Settings = ps;
                    break;
                }
            }
        }
        #endregion
    }
}
