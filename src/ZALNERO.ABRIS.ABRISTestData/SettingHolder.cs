/*
 * Holds one shared set of module settings: factory and user test protocols, the general settings,
 * a report template, the current protocol and electrode picture data. The first call to Instance
 * builds it, and the constructor loads everything from files in the module data folder. The user
 * file is read before the factory file, so its hidden-GUID list is already known when each factory
 * protocol's visibility is set. Lookups search factory protocols first and user protocols second,
 * and the event tells listeners when the current protocol or general settings change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using ZALNERO.ABRIS.ABRISCommon;
using System.IO;
using ZenveNo.XmlTools;
using ZALNERO.ABRIS.ABRISTestData.Properties;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// Singleton class - SettingHolder for internal module settings.
    /// </summary>
    public class SettingHolder
    {
        /// <summary>
        /// Created lazily by Instance on its first call, so the constructor's file loading runs at
        /// that moment.
        /// </summary>
        private static SettingHolder instance = null;
        /// <summary>
        /// Filled only from the factory file; every entry is marked read-only and of FACTORY type.
        /// </summary>
        private List<ProtocolSettings> factoryProtocolSettings;//Protocollok: az xml-bol betoltve
        /// <summary>
        /// Holds protocols read from the user file and those added through AddProtocol;
        /// SaveSettings writes only this list back out.
        /// </summary>
        private List<ProtocolSettings> userProtocolSettings; 
        /// <summary>
        /// Usually a Copy of a listed protocol, so edits to it do not change the list entries;
        /// SetProtocolSettings, however, stores the object it is given.
        /// </summary>
        private ProtocolSettings currentProtocol;//Aktualis Protokoll
        private GeneralSettings generalSettings;//Altalanos beallitasok
        /// <summary>
        /// Starts as an empty "ReportTemplate" document and is replaced only when the template file
        /// exists.
        /// </summary>
        public XmlDocument templateDocument;

        public delegate void OnSettingsChanged();
        /// <summary>
        /// Raised by SetProtocolSettings (only when update is true), by the GeneralSettings setter
        /// and by UpdateSettings, and only when at least one handler is attached.
        /// </summary>
        public event OnSettingsChanged onSettingsChanged;

        /// <summary>
        /// Kept in file order; GetMainPictureData() relies on positions 0 and 1 of this list.
        /// </summary>
        List<MainPictureData> mainPictureData = new List<MainPictureData>();

        /// <summary>
        /// Constructor
        /// </summary>
        private SettingHolder()
        {
            factoryProtocolSettings = new List<ProtocolSettings>();
            userProtocolSettings = new List<ProtocolSettings>();
            // Keeps the object that GeneralSettings.Instance returns; the loading steps below fill
            // it in place.
            generalSettings = GeneralSettings.Instance();
            templateDocument = XmlHelper.CreateDocument("ReportTemplate");
            //Ha nem letezik a megfelelo mappa, letrehozzuk!
            if (!Directory.Exists(ABRISConstants.ModuleDataPath))
            {
                // Created before any load so that later saves into this folder have a target.
                Directory.CreateDirectory(ABRISConstants.ModuleDataPath);
            }
            //Ha le tud toltodni mindket beallitas akkor jo.
            LoadFromXML();
            // Runs after LoadFromXML, so electrode data loads even when the settings files were
            // missing or failed.
            LoadElectrodeXML();
        }

        /// <summary>
        /// Load Settings and Protocols
        /// </summary>
        public void LoadFromXML()
        {
            // The contents of this new document are replaced when LoadProtocols calls Load on it;
            // it is only an empty target for the file.
            XmlDocument doc = XmlHelper.CreateDocument("ABRIS", ABRISConstants.SettingScheme, "1");
            try
            {
                if (File.Exists(ABRISConstants.ModuleDataPath + ABRISConstants.userProtocolname))
                {//Felhasznalo beallitasai
                    // Loading user protocols first also fills the hidden-GUID list, which the
                    // factory pass below then uses to hide factory protocols.
                    LoadProtocols(ref doc, ABRISConstants.ModuleDataPath + ABRISConstants.userProtocolname, ProtocolType.USER);
                    // LoadGeneralSettings throws a plain Exception when the root is not
                    // "Settings"; the XmlException handler here does not catch it, so it leaves
                    // LoadFromXML and the constructor.
                    LoadGeneralSettings(doc.DocumentElement);
                }
            }
            catch (XmlException)
            {
                // A malformed user file is reported and skipped; factory loading still runs.
                MessageHandler.Instance().Report("Error loading user settings", ErrorPriority.MAJOR);
            }

            // A fresh document is needed because the previous one now holds the user file's
            // contents.
            doc = XmlHelper.CreateDocument("ABRIS", ABRISConstants.SettingScheme, "1");
            try
            {
                if (File.Exists(ABRISConstants.ModuleDataPath + ABRISConstants.factoryProtocolname))
                {//Alapbeallitasok
                    LoadProtocols(ref doc, ABRISConstants.ModuleDataPath + ABRISConstants.factoryProtocolname, ProtocolType.FACTORY);
                    if (!generalSettings.isLoaded)
                    {//Ha a felhasznalo nem rendelkezik beallitasokkal akkor at kell venni a gyariakat.
                        generalSettings.guidanceSettings.Reset(0, true, true);//Felhasznalt alapnyelv es braille nelkul
                    }
                }
                else
                {
                    MessageHandler.Instance().Report("Factory settings missing", ErrorPriority.MAJOR);
                }
            }
            catch (XmlException)
            {
                MessageHandler.Instance().Report("Error loading factory settings", ErrorPriority.MAJOR);
            }

            // Runs whenever neither the user file nor the steps above left the settings marked as
            // loaded.
            if (!generalSettings.isLoaded)
            {//Ha nem toltodott be semmi akkor alapba allitja.
                generalSettings.LoadDefault();
            }

            if (File.Exists(ABRISConstants.ModuleDataPath + ABRISConstants.reportTemplate))
            {
                // A null resolver keeps Load from fetching external resources such as DTDs while
                // reading the template.
                templateDocument.XmlResolver = null;
                templateDocument.Load(ABRISConstants.ModuleDataPath + ABRISConstants.reportTemplate);
            }

            // Restores the last used protocol. The factory list is searched first, and a hidden
            // protocol is never restored even when its GUID matches.
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                if (generalSettings.lastLoadedProtocolGUID == ps.GUID)
                {
                    if (ps.isVisible)
                    {
                        currentProtocol = ps.Copy;
                        break;
                    }
                }
            }
            // Example: if the remembered GUID belongs to a hidden factory protocol, neither loop
            // sets a value, and the first visible protocol in factory-then-user order becomes
            // current.
            if (currentProtocol == null)
            {
                foreach (ProtocolSettings ps in userProtocolSettings)
                {
                    if (generalSettings.lastLoadedProtocolGUID == ps.GUID)
                    {
                        if (ps.isVisible)
                        {
                            currentProtocol = ps.Copy;
                            break;
                        }
                    }
                }
                List<ProtocolSettings> l = GetVisibleProtocols();
                if (currentProtocol == null && l.Count > 0) currentProtocol = l[0].Copy;
                // Ensures the current protocol is never null when this method finishes, even with
                // no protocols at all.
                if (currentProtocol == null) currentProtocol = new ProtocolSettings();
            }
        }

        /// <summary>
        /// Load general settings.
        /// </summary>
        /// <param name="rootelement">Root element</param>
        private void LoadGeneralSettings(XmlElement rootelement)
        {
            // The user file's root must be "Settings", the same root name that SaveSettings
            // writes.
            if (rootelement.Name != "Settings")
            {
                throw new Exception("Invalid input");
            }

            try
            {
                // Reads a child "Settings" element under that root; any failure here is reported
                // instead of thrown.
                XmlElement settingsElement = XmlHelper.SelectSingleNode(rootelement, "Settings");
                generalSettings.LoadFromXML(settingsElement);
            }
            catch
            {
                MessageHandler.Instance().Report("Error loading general settings");
            }
        }

        /// <summary>
        /// Load protocols
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="filename">Filename</param>
        /// <param name="protocolType">ProtocolType</param>
        private void LoadProtocols(ref XmlDocument doc, string filename, ProtocolType protocolType)
        {
            // A null resolver keeps Load from fetching external resources referenced by the file.
            doc.XmlResolver = null;
            doc.Load(filename);
            // Only Protocol elements directly under the root count as protocols.
            XmlNodeList protocolNodes = XmlHelper.SelectNodes(doc.DocumentElement, "Protocol");
            XmlNodeList hiddenProtocolNodes = XmlHelper.SelectNodes(doc.DocumentElement, "Settings/HiddenProtocols/Guid");

            if (protocolType == ProtocolType.USER)
            {//A felhasznalo protokolljai
                // The list is cleared first so that a reload replaces it rather than adding to it;
                // the factory file never changes this list.
                generalSettings.HiddenProtocolGUIDs.Clear();
                foreach (XmlNode n in hiddenProtocolNodes)
                {
                    generalSettings.HiddenProtocolGUIDs.Add(n.InnerText);
                }
            }

            foreach (XmlElement protocolNode in protocolNodes)
            {
                ProtocolSettings ps = new ProtocolSettings();
                try
                {
                    // A protocol that fails to parse is reported and left out; the message uses
                    // whatever name was read before the failure.
                    ps.LoadFromXML(protocolNode);
                }
                catch
                {
                    MessageHandler.Instance().Report("Error loading: " + ps.testname);
                    continue;
                }

                ps.isVisible = true;
                // GUIDs are matched with exact, case-sensitive string comparison.
                if (generalSettings.HiddenProtocolGUIDs.Contains(ps.GUID)) ps.isVisible = false;


                ps.type = protocolType;
                if (protocolType == ProtocolType.FACTORY)
                {//Az alapok
                    ps.isReadOnly = true;
                    factoryProtocolSettings.Add(ps);
                }
                else
                {
                    // A user protocol is dropped only when its GUID matches a factory protocol
                    // already in the list at this moment. On the first load the user file is read
                    // before the factory file, so that list is still empty then.
                    if (!ContainsProtocol(factoryProtocolSettings, ps))
                    {
                        userProtocolSettings.Add(ps);
                    }
                }
            }
        }

        /// <summary>
        /// Returns instance.
        /// </summary>
        /// <returns>SettingsHolder instance</returns>
        public static SettingHolder Instance()
        {
            if (instance == null)
            {
                // No locking is done here; the first caller runs the constructor along with all of
                // its file loading.
                instance = new SettingHolder();
            }
            return instance;
        }

        /// <summary>
        /// Save setting into XML. (To load it in case of template)
        /// </summary>
        /// <param name="session">Session object</param>
        public void SaveSettings(ISession session)
        {
            XmlDocument doc = XmlHelper.CreateDocument("Settings");
            // Clears any attributes or children CreateDocument added, leaving a bare "Settings"
            // root for the protocols and general settings.
            doc.DocumentElement.RemoveAll();

            // Only user protocols are written; factory protocols always come from the factory
            // file.
            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                ps.SaveToXML(doc.DocumentElement);
            }

            generalSettings.SaveToXML(doc.DocumentElement);

            try
            {
                // Without a session the module's own user file is overwritten; with a session the
                // document is written to the session's Settings target.
                if (session == null)
                {
                    doc.Save(ABRISConstants.ModuleDataPath + ABRISConstants.userProtocolname);
                }
                else
                {
                    doc.Save(session.Settings);
                }
            }
            catch (Exception)
            {
                MessageHandler.Instance().Report(Resources.Str_UnableToSaveSettings + "- " + Resources.Str_SaveException, ErrorPriority.MAJOR);
                // Returns early, so after a failed save both isSaved flags keep their old values.
                return;
            }

            generalSettings.isSaved = true;
            // This is the current protocol; LoadFromXML leaves it non-null once it completes.
            this.ProtocolSettings.isSaved = true;
        }

        /// <summary>
        /// Save template to the given path.
        /// </summary>
        public void Savetemplate(string path)
        {
            try
            {
                templateDocument.Save(path);
            }
            catch
            {
                MessageHandler.Instance().Report(Resources.Str_UnableToSaveTemplate + " - " + Resources.Str_SaveException, ErrorPriority.MAJOR);
            }
        }

        /// <summary>
        /// Check if protocol exists.
        /// </summary>
        /// <param name="list">Protocol List</param>
        /// <param name="ps">Protocol</param>
        /// <returns>True if containing protocol, false otherwise</returns>
        public bool ContainsProtocol(List<ProtocolSettings> list, ProtocolSettings ps)
        {
            // Matches by exact, case-sensitive GUID string and stops at the first hit.
            foreach (ProtocolSettings p in list)
            {
                if (p.GUID == ps.GUID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns protocol list grouped by type
        /// </summary>
        /// <returns>Region - protocol list dictonary pair list</returns>
        public SortedList<RegionCode, SortedList<ProtocolNameGUID, bool>> GetGroupedProtocolList()
        {
            // Outer keys are sorted by region. Inner keys are sorted by protocol name through
            // ProtocolNameGUID.CompareTo, and each value is the protocol's visibility flag.
            SortedList<RegionCode, SortedList<ProtocolNameGUID, bool>> dict = new SortedList<RegionCode, SortedList<ProtocolNameGUID, bool>>();

            // Collects factory protocols and user protocols into one list, factory first.
            List<ProtocolSettings> allProtocols = new List<ProtocolSettings>();
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                allProtocols.Add(ps);
            }            
            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                allProtocols.Add(ps);
            }
            
            foreach (ProtocolSettings ps in allProtocols)
            {
                // Two protocols with the same name in the same region compare as equal keys, so
                // Add below throws ArgumentException; a null name throws inside CompareTo.
                ProtocolNameGUID pnguid = new ProtocolNameGUID(ps.testname, ps.GUID);
                if (!dict.ContainsKey(ps.region))
                {
                    //Add a new key value pair.
                    SortedList<ProtocolNameGUID, bool> sl = new SortedList<ProtocolNameGUID, bool>();
                    sl.Add(pnguid, ps.isVisible);
                    dict.Add(ps.region, sl);
                }
                else
                {
                    //Add to the already existing sorted list.
                    int index = dict.IndexOfKey(ps.region);
                    // IndexOfKey finds the region's existing inner list so the protocol is added
                    // to it instead of replacing it.
                    dict.Values[index].Add(pnguid, ps.isVisible);
                }
            }
            return dict;
        }

        /// <summary>
        /// Set protocol properties
        /// </summary>
        /// <param name="ps">ProtocolSettings object</param>
        /// <param name="update">Should fire events (Draw again)</param>
        public void SetProtocolSettings(ProtocolSettings ps, bool update)
        {
            // Becomes true on a factory match so that the user list is not searched.
            bool check = false;

            for (int i = 0; i < factoryProtocolSettings.Count; i++)
            {
                if (factoryProtocolSettings[i].GUID == ps.GUID)
                {
                    check = true;
                    generalSettings.lastLoadedProtocolGUID = ps.GUID;
                    break;
                }
            }

            // The loop condition stops this search at once when the GUID was found among factory
            // protocols.
            for (int i = 0; i < userProtocolSettings.Count && !check; i++)
            {
                if (userProtocolSettings[i].GUID == ps.GUID)
                {
                    generalSettings.lastLoadedProtocolGUID = ps.GUID;
                    break;
                }
            }

            // Stored by reference, not copied, and stored even when the GUID is in neither list;
            // in that case the remembered last GUID is left unchanged.
            currentProtocol = ps;
            if (onSettingsChanged != null)
            {//Ha nem null akkor visszahivodik
                // Callers can pass false to switch protocols without redrawing.
                if(update)
                    onSettingsChanged();
            }
        }

        /// <summary>
        /// Return protocol settings
        /// </summary>
        public ProtocolSettings ProtocolSettings
        {
            get { return this.currentProtocol; }
        }

        /// <summary>
        /// Returns general settings.
        /// </summary>
        public GeneralSettings GeneralSettings
        {
            get { return this.generalSettings; }
            set
            {
                // Replaces the whole object and always notifies handlers, even when the new value
                // is the same object.
                this.generalSettings = value;
                if (onSettingsChanged != null)
                {//Ha nem null akkor visszahivodik
                    onSettingsChanged();
                }
            }
        }

        public void UpdateRegion(RegionCode reg)
        {
            //Visszaallitja eredeti allapotba, minden region lathato
            generalSettings.HiddenProtocolGUIDs.Clear();
            // Only factory protocols are made visible again; the visibility of user protocols is
            // left as it was.
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                ps.isVisible = true;
            }
        }

        public List<string> HiddenProtocolGUIDs
        {
            get
            {
                return generalSettings.HiddenProtocolGUIDs;
            }
            // The setter only hides protocols whose GUID is in the new list; it never makes one
            // visible again. A protocol left out of a later list stays hidden until UpdateRegion
            // or a reload.
            set
            {
                generalSettings.HiddenProtocolGUIDs = value;
                foreach (ProtocolSettings ps in factoryProtocolSettings)
                {
                    if (generalSettings.HiddenProtocolGUIDs.Contains(ps.GUID))
                    {
                        ps.isVisible = false;
                    }
                }
                foreach (ProtocolSettings ps in userProtocolSettings)
                {
                    if (generalSettings.HiddenProtocolGUIDs.Contains(ps.GUID))
                    {
                        ps.isVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Lets callers notify handlers after changing settings objects directly.
        /// </summary>
        public void UpdateSettings()
        {
            if (onSettingsChanged != null)
            {//Ha nem null akkor visszahivodik
                onSettingsChanged();
            }
        }

        /// <summary>
        /// Get a list of visible protocols
        /// </summary>
        /// <returns>Returns visible protocol list</returns>
        public List<ProtocolSettings> GetVisibleProtocols()
        {
            // Returns a new list in factory-then-user order; GetProtocolIndex and the fallback in
            // LoadFromXML depend on this order.
            List<ProtocolSettings> l = new List<ProtocolSettings>();
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                if (ps.isVisible) l.Add(ps);
            }
            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                if (ps.isVisible) l.Add(ps);
            }
            return l;
        }

        /// <summary>
        /// Load protocol from guid
        /// </summary>
        /// <param name="guid">Protocol guid</param>
        /// <returns>True if ok, false otherwise.</returns>
        public bool LoadProtocol(string guid)
        {//Ilyen szerkezetnek kell megvalosulnia ahhoz, hogy ne legyen millio kodsor az egyes esetekre.
            // Stores a copy, so edits to the current protocol do not reach the list entry. Unlike
            // SetProtocolSettings, this raises no event.
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                if (ps.GUID == guid)
                {
                    currentProtocol = ps.Copy;
                    generalSettings.lastLoadedProtocolGUID = currentProtocol.GUID;
                    return true;
                }
            }

            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                if (ps.GUID == guid)
                {
                    currentProtocol = ps.Copy;
                    generalSettings.lastLoadedProtocolGUID = currentProtocol.GUID;
                    return true;
                }
            }
            // An unknown GUID leaves the current protocol and the remembered GUID unchanged.
            return false;
        }

        /// <summary>
        /// Returns complete list of protocols
        /// </summary>
        /// <returns>Protocollist</returns>
        public List<ProtocolSettings> GetProtocols()//Osszes protokoll
        {
            // The list is new, but its items are the stored objects, so changing an item changes
            // the holder's data.
            List<ProtocolSettings> l = new List<ProtocolSettings>();
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                l.Add(ps);
            }

            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                l.Add(ps);
            }
            return l;
        }

        /// <summary>
        /// Check if protocol already exists.
        /// </summary>
        /// <param name="protocol">ProtocolSettings object</param>
        /// <returns>True if alredy existing, false otherwise.</returns>
        public bool ProtocolExists(ProtocolSettings protocol)
        {
            foreach (ProtocolSettings p in factoryProtocolSettings)
            {
                // Side effect: when the given protocol shares a GUID with a listed one, it gets a
                // fresh GUID, and later comparisons use the new value. Example: a protocol named
                // "New" whose GUID equals a user protocol's GUID gets a new GUID and, if no name
                // matches, false is returned.
                if (p.GUID == protocol.GUID) protocol.GUID = System.Guid.NewGuid().ToString();

                // Names are compared exactly; the first name match ends the search, so later
                // protocols are not checked for a GUID clash.
                if (p.testname == protocol.testname)
                {
                    return true;
                }
            }
            foreach (ProtocolSettings p in userProtocolSettings)
            {
                if (p.GUID == protocol.GUID) protocol.GUID = System.Guid.NewGuid().ToString();

                if (p.testname == protocol.testname)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if protocol is a factory protocol.
        /// </summary>
        /// <param name="protocol">ProtocolSettings object</param>
        /// <returns>True if factory, false otherwise.</returns>
        public bool IsFactory(ProtocolSettings protocol)
        {
            // Decides by name only, so a user protocol that shares a factory protocol's name
            // counts as factory.
            foreach (ProtocolSettings p in factoryProtocolSettings)
            {
                if (p.testname == protocol.testname)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if a protocol is loaded.
        /// </summary>
        /// <param name="protocol">ProtocolSettings object</param>
        /// <returns>True if loaded, false otherwise.</returns>
        public bool IsLoaded(ProtocolSettings protocol)
        {
            // Matches by name across factory and user protocols.
            foreach (ProtocolSettings p in GetProtocols())
            {
                if (p.testname == protocol.testname)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Add new protocol into the list
        /// </summary>
        /// <param name="protocol">ProtocolSettings object</param>
        public void AddProtocol(ProtocolSettings protocol)
        {
            // Appends with no GUID or name check, and neither changes the current protocol nor
            // raises the event.
            userProtocolSettings.Add(protocol);
        }

        /// <summary>
        /// Remove protocol.
        /// </summary>
        /// <param name="protocol">ProtocolSettings protocol</param>
        public void RemoveProtocol(ProtocolSettings protocol)
        {
            // List.Remove finds the item through ProtocolSettings' Equals, so factory protocols
            // can never be removed here. After a removal the first remaining user protocol becomes
            // current and handlers are notified; if none remain, the current protocol stays as it
            // was.
            if (userProtocolSettings.Remove(protocol) && userProtocolSettings.Count > 0)
            {//Sikerult eltavolitani.
                SetProtocolSettings(userProtocolSettings[0], true);
            }
        }

        /// <summary>
        /// Remove protocol
        /// </summary>
        /// <param name="name">Protocol name</param>
        public void RemoveProtocol(string name)
        {
            // Only user protocols whose name matches are removed; the current protocol is not
            // changed and no event is raised.
            for (int i = 0; i < userProtocolSettings.Count; i++)
            {
                if (userProtocolSettings[i].testname == name)
                {
                    userProtocolSettings.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns GUID of a protocol
        /// </summary>
        /// <param name="protocolName">Name of protocol</param>
        /// <returns>GUID in string</returns>
        public string GetProtocolGuid(string protocolName)
        {
            // Returns the GUID of the first protocol with this exact name, searching factory
            // protocols first, or null when none match.
            foreach (ProtocolSettings p in factoryProtocolSettings)
            {
                if (p.testname == protocolName)
                {
                    return p.GUID;
                }
            }
            foreach (ProtocolSettings p in userProtocolSettings)
            {
                if (p.testname == protocolName)
                {
                    return p.GUID;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns protocol from GUID.
        /// </summary>
        /// <param name="guid">Protocol GUID</param>
        /// <returns>ProtocolSettings object, null if not present</returns>
        public ProtocolSettings GetProtocol(string guid)
        {
            // Returns the stored object itself, not a copy.
            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                if (ps.GUID == guid)
                {
                    return ps;
                }
            }
            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                if (ps.GUID == guid)
                {
                    return ps;
                }
            }
            return null;
        }

        /// <summary>
        /// Return Index of protocol
        /// </summary>
        /// <param name="guid">Protocol Guid</param>
        /// <returns>Index, -1 if not found</returns>
        public int GetProtocolIndex(string guid)
        {
            // The index counts visible protocols only, factory first. Example: with visible F1 and
            // U1 and a hidden F2, U1 gets index 1.
            int index = 0;
            List<ProtocolSettings> list = GetVisibleProtocols();
            foreach (ProtocolSettings ps in list)
            {
                if (ps.GUID == guid) return index;
                index++;
            }
            return -1;
        }


        /// <summary>
        /// Returns ProtocolSettings with the given name from the already loaded protocollist.
        /// </summary>
        /// <param name="name">Protocol name</param>
        /// <returns>ProtocolSettings object or null</returns>
        public ProtocolSettings GetFirstProtocol(string name)
        {
            // Returns the stored object for the first exact name match, searching factory
            // protocols before user ones.
            foreach (ProtocolSettings p in factoryProtocolSettings)
            {
                if (p.testname == name)
                {
                    return p;
                }
            }
            foreach (ProtocolSettings p in userProtocolSettings)
            {
                if (p.testname == name)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Main picture from resource file.
        /// </summary>
        /// <returns>Image</returns>
        public Image GetMainPicture(string str)
        {
            // Any other key, including one with different letter case, gets the Unknown image.
            switch (str)
            {
                case "baby_from_front":
                    return Resources.Baby_head_front_70x90;
                case "baby_from_side":
                    return Resources.Baby_head_side_70x90;
            }
            return Resources.Unknown;
        }

        /// <summary>
        /// Load electrode dialog xml
        /// </summary>
        private void LoadElectrodeXML()
        {
            XmlDocument doc = XmlHelper.CreateDocument("ABRISElectrodes");
            // When the file is absent, the nodes below are searched in the freshly created
            // document instead.
            if (File.Exists(ABRISConstants.ModuleDataPath + ABRISConstants.electrodesXML))
            {
                doc.XmlResolver = null;
                // Load runs outside the try, so an exception from a malformed file leaves this
                // method and the constructor.
                doc.Load(ABRISConstants.ModuleDataPath + ABRISConstants.electrodesXML);
            }
            try
            {
                // Each ElectrodePositions element needs MainPicture, a Type holding an ImageType
                // member name, and Coord1 to Coord4, each with X and Y children.
                XmlNodeList electrodePositionsNodes = doc.DocumentElement.SelectNodes("ElectrodePositions");

                foreach (XmlElement item in electrodePositionsNodes)
                {
                    XmlElement pic = (XmlElement)item.SelectSingleNode("MainPicture");
                    Image man = GetMainPicture(pic.InnerText);
                    man.Tag = pic.InnerText;
                    
                    XmlElement type = (XmlElement)item.SelectSingleNode("Type");
                    // Enum.Parse is case-sensitive here, so the text must match an ImageType
                    // member name exactly.
                    ImageType it = (ImageType)Enum.Parse(typeof(ImageType), type.InnerText);
                    
                    XmlElement coord1 = (XmlElement)item.SelectSingleNode("Coord1");
                    // Coordinates are parsed as Int16, so values outside -32768 to 32767,
                    // non-numeric text or a missing node throw and end the loop.
                    Point p1 = new Point(Convert.ToInt16(coord1.SelectSingleNode("X").InnerText), Convert.ToInt16(coord1.SelectSingleNode("Y").InnerText));
                    
                    XmlElement coord2 = (XmlElement)item.SelectSingleNode("Coord2");
                    Point p2 = new Point(Convert.ToInt16(coord2.SelectSingleNode("X").InnerText), Convert.ToInt16(coord2.SelectSingleNode("Y").InnerText));
                    
                    XmlElement coord3 = (XmlElement)item.SelectSingleNode("Coord3");
                    Point p3 = new Point(Convert.ToInt16(coord3.SelectSingleNode("X").InnerText), Convert.ToInt16(coord3.SelectSingleNode("Y").InnerText));
                    
                    XmlElement coord4 = (XmlElement)item.SelectSingleNode("Coord4");
                    Point p4 = new Point(Convert.ToInt16(coord4.SelectSingleNode("X").InnerText), Convert.ToInt16(coord4.SelectSingleNode("Y").InnerText));

                    MainPictureData mpdata = new MainPictureData();
                    mpdata.SetElectrodePositions(p1, p2, p3, p4, man, it);
                    mainPictureData.Add(mpdata);
                }
            }
            catch (Exception ex)
            {

                // Entries parsed before the failure stay in the list; the failing entry and all
                // later ones are skipped.
                MessageHandler.Instance().Report("Error loading settings", ErrorPriority.MAJOR, ex);
            }
        }

        /// <summary>
        /// Returns the cross 1 or 2 main picture data, depends on protocolsettings.
        /// </summary>
        /// <returns>MainPictureData object</returns>
        public MainPictureData GetMainPictureData()
        {
            // Both positions 0 and 1 must exist; too few entries in the electrode file surface
            // here as an exception.
            if (mainPictureData.Count < 2)
                throw new Exception("Missing electrode information");
            // Position 1 is used when the current protocol has testSimultaniously set, and
            // position 0 otherwise.
            if ((currentProtocol != null) && currentProtocol.testSimultaniously)
                return mainPictureData[1];
            return mainPictureData[0];
        }

        /// <summary>
        /// Returns main picture data according the given type.
        /// </summary>
        /// <param name="type">Picture type</param>
        /// <returns>MainPictureData object</returns>
        public MainPictureData GetMainPictureData(ImageType type)
        {
            // Returns the first entry whose ImageType equals the requested type, or null when
            // there is none.
            foreach (MainPictureData m in mainPictureData)
            {
                if (type.Equals(m.ImageType)) return m;
            }
            return null;
        }

        public ProtocolSettings FindProtocolByGuid(Guid guid)
        {
            // Each stored GUID string is parsed, so the match does not depend on letter case or
            // braces, unlike the string comparisons elsewhere. A stored value that is not a valid
            // GUID throws. Returns null when nothing matches.
            return GetProtocols().FirstOrDefault(protocol => new Guid(protocol.GUID) == guid);
        }
    }
}
