/*
 * Keeps the module's protocol catalogue: factory and user protocols read from XML files under
 * TEConstants.ModuleDataPath, plus the GeneralSettings, the user guide data and the report
 * template document. LoadFromXML reads the user file first, then the report template, then the
 * factory file, and the GUID checks in LoadProtocols make a factory protocol win over any user
 * protocol with the same GUID. Visibility follows the hidden GUID list in GeneralSettings, which
 * UpdateRegion and the HiddenProtocolGUIDs setter change. LoadProtocol puts a copy of the chosen
 * protocol into CurrentProtocol, and SaveSettings writes only the user protocols together with the
 * general and guide settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using ZenveNo.XmlTools;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData.Properties;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// Pairs a protocol name with its GUID as a sorted key; ordering uses the name alone, so two
    /// entries with the same name compare equal whatever their GUIDs.
    /// </summary>
    public class ProtocolNameGUID : IComparable
    {
        public string name;
        public string guid;

        public ProtocolNameGUID(string n, string g)
        {
            name = n;
            guid = g;
        }

        public int CompareTo(object obj)
        {
            ProtocolNameGUID rhs = (ProtocolNameGUID)obj;
            return name.CompareTo(rhs.name);
        }
    }

    public class SettingHolder
    {
        public delegate void ProtocolLoadedDelegate();
        public event ProtocolLoadedDelegate ProtocolLoaded;

        /// <summary>
        /// Factory protocols come from the TEFactoryName file and are read-only; user protocols
        /// come from the TEUserName file or are added at run time, and they are the only ones
        /// SaveSettings writes.
        /// </summary>
        List<ProtocolSettings> factoryProtocolSettings;
        List<ProtocolSettings> userProtocolSettings;
        ProtocolSettings currentProtocol;
        /// <summary>
        /// Stays -1 until a protocol is loaded; LoadProtocol sets it to 0.
        /// </summary>
        int currentTestIndex = -1;
        GeneralSettings generalSetting;
        UserGuideData userGuideData;
        /// <summary>
        /// Starts as an empty "ReportTemplate" document and is replaced from the ReportTemplate
        /// file when that file exists.
        /// </summary>
        public XmlDocument TemplateDocument;

        public SettingHolder()
        {
            factoryProtocolSettings = new List<ProtocolSettings>();
            userProtocolSettings = new List<ProtocolSettings>();
            currentProtocol = new ProtocolSettings();
            generalSetting = new GeneralSettings();
            userGuideData = new UserGuideData();
            TemplateDocument = XmlHelper.CreateDocument("ReportTemplate");

            // check, if empty return (used, when data is saved into the database)
            if (TEConstants.ModuleDataPath == "")
                return;

            // check, if directory exists, if not, create it
            if (!Directory.Exists(TEConstants.ModuleDataPath))
                    Directory.CreateDirectory(TEConstants.ModuleDataPath);

            // Reading happens in the constructor, so a new holder is already filled from disk
            // whenever a data path is set.
            LoadFromXML();
        }

        public void SaveSettings(ISession session)
        {
            // The root "TEOAESettings" gets a Version attribute. Each user protocol becomes a
            // "Protocol" child of the root, and the general and guide settings go under one
            // "Settings" element, the layout that LoadProtocols and LoadFromXML read back.
            XmlDocument settingDoc = XmlHelper.CreateDocument("TEOAESettings");
            settingDoc.DocumentElement.RemoveAll();
            XmlHelper.AddAttribute(settingDoc.DocumentElement, "Version", "1.00");
            XmlElement el = XmlHelper.AddElement(settingDoc.DocumentElement, "Settings");

            List<string> hiddenGUIDes = new List<string>();

            // Temporary protocols write nothing here, because ProtocolSettings.SaveToXML returns
            // early for them.
            foreach (ProtocolSettings ps in this.userProtocolSettings)
            {
                hiddenGUIDes.Add(ps.GUID);
                ps.SaveToXML(settingDoc.DocumentElement);
            }

            generalSetting.SaveToXML(el);
            userGuideData.SaveToXML(el);

            try
            {
                // Without a session the document goes to the same user path that LoadFromXML
                // reads; with a session it goes to session.Settings.
                if (session == null)
                    settingDoc.Save(TEConstants.ModuleDataPath + TEConstants.TEUserName);
                else
                    settingDoc.Save(session.Settings);
            }
            catch (Exception ex)
            {
                // Save failures are reported and not rethrown, so the caller cannot tell from the
                // call that nothing was written.
                MessageHandler.Instance().Report("Error saving settings", ex);
            }
        }

        public void LoadFromXML()
        {
            // Both lists are cleared so a reload replaces the catalogue instead of appending
            // duplicates.
            factoryProtocolSettings.Clear();
            userProtocolSettings.Clear();

            // One document object is reused for both files, and LoadProtocols loads each file into
            // it in turn, so each file's Settings element must be taken before the next file is
            // loaded.
            XmlDocument doc = XmlHelper.CreateDocument("TEOAE", TEConstants.SettingScheme, "1");

            try
            {
                if (File.Exists(TEConstants.ModuleDataPath + TEConstants.TEUserName))
                {
                    // Factory protocols are not loaded yet at this point; user protocols with a
                    // factory GUID are dropped when the factory file is read below.
                    LoadProtocols(ref doc, TEConstants.ModuleDataPath + TEConstants.TEUserName, ProtocolType.User);
                    // The user file's Settings element supplies the general settings, and its
                    // GuidanceData child supplies the guide data.
                    XmlElement el = XmlHelper.SelectSingleNode(doc.DocumentElement, "Settings");
                    generalSetting.LoadFromXML(el);
                    // Guidance
                    XmlElement gl = XmlHelper.SelectSingleNode(el, "GuidanceData");
                    userGuideData.LoadFromXML(gl);
                }

                if (File.Exists(TEConstants.ModuleDataPath + TEConstants.ReportTemplate))
                    TemplateDocument.Load(TEConstants.ModuleDataPath + TEConstants.ReportTemplate);

                // load default protocols                
                if (File.Exists(TEConstants.ModuleDataPath + TEConstants.TEFactoryName))
                {
                    LoadProtocols(ref doc, TEConstants.ModuleDataPath + TEConstants.TEFactoryName, ProtocolType.Factory);
                    XmlElement el = XmlHelper.SelectSingleNode(doc.DocumentElement, "Settings");
                    
                    // The factory file's settings are used only when the user file is missing or
                    // its settings failed to load; in that case the guide data is reset as well.
                    if (! generalSetting.IsLoaded)
                    {
                        generalSetting.LoadFromXML(el);
                        userGuideData.Reset();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops loading at that point: protocols already read stay in the
                // lists, later files are skipped, and the error is reported, not thrown.
                MessageHandler.Instance().Report(Resources.Str_ErrorLoadingProtocols, ex);
            }
        }

        /// <summary>
        /// Reads every "Protocol" element of one file into the list for its type; a protocol whose
        /// LoadFromXML throws is skipped, and the rest still load.
        /// </summary>
        private void LoadProtocols(ref XmlDocument doc, string filename, ProtocolType protocolType)
        {
            doc.Load(filename);
            XmlNodeList protocolList = XmlHelper.SelectNodes(doc.DocumentElement, "Protocol");
            XmlNodeList hiddenList = XmlHelper.SelectNodes(doc.DocumentElement, "Settings/HiddenProtocols/Guid");

            // Create a list of UUIDs that will be hidden from the FACTORY list
            if (protocolType == ProtocolType.User)
            {
                // Only the user file replaces the hidden list; when the factory file is read
                // later, the list from the user file is kept and applied to the factory protocols.
                generalSetting.HiddenProtocolGUIDs.Clear();
                foreach (XmlNode n in hiddenList)
                    generalSetting.HiddenProtocolGUIDs.Add(n.InnerText);
            
            }

            ProtocolSettings ps;

            foreach (XmlElement el in protocolList)
            {
                ps = new ProtocolSettings();

                try
                {
                    ps.LoadFromXML(el);
                }
                catch
                {
                    continue;
                }

                ps.isVisible = true;
                // Hide protocol UUIDs existing in the user templates
                if (generalSetting.HiddenProtocolGUIDs.Contains(ps.GUID))
                    ps.isVisible = false;
                else
                   ps.isVisible = true;

                // The type and visibility are not stored in the protocol XML; they are set here
                // from the file being read and from the hidden list.
                ps.type = protocolType;

                if (protocolType == ProtocolType.Factory)
                {                   
                    // Factory protocols are read-only whatever their ReadOnly element says.
                    ps.isReadOnly = true;
                    factoryProtocolSettings.Add(ps);
                    // drop user protocols loaded earlier that are identical to this factory protocol
                    userProtocolSettings.RemoveAll(u => u.GUID == ps.GUID);
                }
                else
                { 
                    // don't load user templates, which are identical to factory templates
                    bool exists=false;
                    // A user protocol whose GUID matches a factory protocol already read is
                    // dropped. Together with the RemoveAll above, this keeps a GUID out of both
                    // lists at once, whichever file is read first.
                    foreach (ProtocolSettings ps2 in factoryProtocolSettings)
                    {
                        if (ps.GUID == ps2.GUID)
                        {
                            exists = true;
                        }
                    }
                    if(!exists)
                        userProtocolSettings.Add(ps);
                }
            }
        }

        public void Savetemplate(string path)
        {

            try
            {
                TemplateDocument.Save(path);
            }
            catch (System.Exception ex)
            {
                MessageHandler.Instance().Report(Resources.Str_UnableToSaveTemplate + " - " + Resources.Str_SaveException, ex);
            }
        }

        /// <summary>
        /// Makes a protocol current. Null clears CurrentProtocol, and a protocol with no tests, or
        /// whose first test has no line data, throws instead of being loaded.
        /// </summary>
        public void LoadProtocol(ProtocolSettings protocol)
        {
            // Sets the protocol
            if (protocol == null)
            {
                currentProtocol = null;
                return;
            }
            // validity checks to avoid exceptions
            if (protocol.Tests.Count > 0)
            {
                // Only the first test's line data is checked here; ProtocolSettings.IsValid checks
                // all tests.
                if (protocol.Tests[0].TestLineData.Count <= 0) 
                    throw (new Exception("Protocol not valid"));
                currentTestIndex = 0;
            }
            else 
                throw (new Exception("Protocol not valid"));

            // CurrentProtocol is a copy that also copies each test, so edits to it do not change
            // the catalogue entry until UpdateProtocol stores a protocol back.
            currentProtocol = protocol.Copy;
            currentTestIndex = 0;

            // Remember the latest loaded protocol GUID for next start
            if(!protocol.Temporary)
                generalSetting.LastLoadedProtocolGUID = currentProtocol.GUID;
        }

        /// <summary>
        /// Replaces the user protocol with the same GUID by the given object and then loads it.
        /// Factory protocols are never replaced, a protocol not found in the user list is still
        /// loaded, and LoadProtocol's exceptions pass through after the list has already changed.
        /// </summary>
        public void UpdateProtocol(ProtocolSettings protocol)
        {
            if (protocol == null)
                return;

            for (int i = 0; i < userProtocolSettings.Count; i++)
            {
                if (userProtocolSettings[i].GUID == protocol.GUID)
                {
                    userProtocolSettings[i] = protocol;
                    break;
                }
            }
            LoadProtocol(protocol);
        }

        public void AddProtocol(ProtocolSettings protocol)
        {
            // Add protocol to list
            userProtocolSettings.Add(protocol);
            // Setting IsNew also forces the protocol's type to User and passes the value on to
            // each of its tests.
            protocol.IsNew = false;
        }

        public void RemoveProtocol(ProtocolSettings protocol)
        {
            // Remove protocol from list
            userProtocolSettings.Remove(protocol);
            // Removal is tried on both lists, so a factory protocol can also be removed for this
            // session; List.Remove matches through Equals and removes only the first match.
            factoryProtocolSettings.Remove(protocol);
        }

        /// <summary>
        /// Builds a new list on each call, factory protocols first and then user ones; the list
        /// belongs to the caller, but its items are the holder's own objects.
        /// </summary>
        public List<ProtocolSettings> ProtocolList
        {
            get
            {
                List<ProtocolSettings> list = new List<ProtocolSettings>();
                foreach (ProtocolSettings ps in factoryProtocolSettings)
                {
                    list.Add(ps);
                }

                foreach (ProtocolSettings ps in userProtocolSettings)
                {
                    list.Add(ps);
                }

                return list;
            }
        }

        /// <summary>
        /// Membership is tested by GUID only, while ProtocolExists also matches by name.
        /// </summary>
        public bool ContainsProtocol(List<ProtocolSettings> list, ProtocolSettings ps)
        {
            foreach (ProtocolSettings p in list)
            {
                if (p.GUID == ps.GUID)
                    return true;
            }
            return false;
        }

        // Adjusts factory templates visibility for the given region.
        public void UpdateRegion(RegionCode reg)
        {
            // The hidden list is rebuilt from region alone, so GUIDs hidden earlier, including
            // those of user protocols, are dropped from it, while the user protocols' isVisible
            // flags are left as they are.
            this.HiddenProtocolGUIDs.Clear();

            // Hide those factory templates that are not available for this region

            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                // With reg set to one region, a protocol of that region or of RegionCode.Neutral
                // becomes visible, and a protocol of any other region, Undefined included, is
                // hidden and its GUID added to the list.
                if (ps.region == RegionCode.Neutral || ps.region == reg)
                {
                   // add
                    ps.isVisible=true;
                }
                else
                {
                    ps.isVisible = false;
                    // hide
                    this.HiddenProtocolGUIDs.Add(ps.GUID);
                }
            }
        }

        // Loads the hidden protocol GUIDs from user settings, applies veto
        public List<string> HiddenProtocolGUIDs
        {
            // Returns the same list instance that GeneralSettings.SaveToXML persists.
            get { return this.generalSetting.HiddenProtocolGUIDs; }
            set 
            {
                generalSetting.HiddenProtocolGUIDs = value;
                // The setter only hides the protocols named in the new list; protocols hidden
                // before stay hidden even when their GUID is no longer listed.
                foreach (ProtocolSettings ps in factoryProtocolSettings)
                {
                    if (generalSetting.HiddenProtocolGUIDs.Contains(ps.GUID))
                        ps.isVisible = false;
                }
                foreach (ProtocolSettings ps in userProtocolSettings)
                {
                    if (generalSetting.HiddenProtocolGUIDs.Contains(ps.GUID))
                        ps.isVisible = false;
                }
            }
        }

        // Get visible protocols
        public List<ProtocolSettings> GetVisibleProtocols()
        {
            List<ProtocolSettings> list = new List<ProtocolSettings>();

            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                if (ps.isVisible)
                    list.Add(ps);
            }

            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                if (ps.isVisible)
                    list.Add(ps);
            }

            return list;
        }

        // Get visible HHU protocols
        public List<ProtocolSettings> GetVisibleHHUProtocols()
        {
            List<ProtocolSettings> list = new List<ProtocolSettings>();

            foreach (ProtocolSettings ps in factoryProtocolSettings)
            {
                // Compatibility here is the computed IsHHUCompatible (every test within
                // TEConstants.HHUBandLimit lines), not the stored HHUCompatible flag.
                if (ps.isVisible && ps.IsHHUCompatible)
                    list.Add(ps);
            }

            foreach (ProtocolSettings ps in userProtocolSettings)
            {
                if (ps.isVisible && ps.IsHHUCompatible)
                    list.Add(ps);
            }

            return list;
        }

        /// <summary>
        /// Callers raise ProtocolLoaded through this method; LoadProtocol does not raise it by
        /// itself.
        /// </summary>
        public void UpdateLoadedProtocol()
        {
            if (ProtocolLoaded != null)
            {
                ProtocolLoaded();
            }
        }

        public int CurrentTestIndex
        {
            get
            {
                return currentTestIndex;
            }
            set
            { 
                currentTestIndex = value; 
            }
        }

        public ProtocolSettings CurrentProtocol
        {
            get { return currentProtocol; }
        }

        public GeneralSettings GeneralSettings
        {
            get
            {
                return generalSetting;
            }
        }

        public UserGuideData UserGuideData
        {
            get
            {
                return userGuideData;
            }
        }

        public List<ProtocolSettings> GetProtocols()
        {
            List<ProtocolSettings> protocols = new List<ProtocolSettings>();

            foreach (ProtocolSettings prot in factoryProtocolSettings)
            {
                protocols.Add(prot);
            }

            foreach (ProtocolSettings prot in userProtocolSettings)
            {
                protocols.Add(prot);
            }

            return (protocols);
        }

        /// <summary>
        /// True when any protocol shares either the GUID or the name, so a new protocol with a
        /// unique GUID but a name already in use still counts as existing.
        /// </summary>
        public bool ProtocolExists(ProtocolSettings protocol)
        {
            foreach (ProtocolSettings prot in factoryProtocolSettings)
            {
                if (prot.GUID == protocol.GUID ||
                   prot.Name == protocol.Name)
                    return true;
            }

            foreach (ProtocolSettings prot in userProtocolSettings)
            {
                if (prot.GUID == protocol.GUID ||
                   prot.Name == protocol.Name)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Factory protocols are searched first, so a factory protocol wins over a user protocol
        /// with the same name; returns null when no name matches.
        /// </summary>
        public ProtocolSettings GetFirstProtocol(string name)
        {

            foreach (ProtocolSettings prot in factoryProtocolSettings)
            {
                if (prot.Name == name) return prot;
            }

            foreach (ProtocolSettings prot in userProtocolSettings)
            {
                if (prot.Name == name) return prot;
            }


            return null;
        }

        /// <summary>
        /// Groups all protocols by region, each group mapping a name and GUID to the visibility
        /// flag; both levels are SortedLists, so regions come out in RegionCode order and protocols
        /// in name order.
        /// </summary>
        public System.Collections.Generic.SortedList<RegionCode, System.Collections.Generic.SortedList<ProtocolNameGUID, bool>> GetGroupedProtocolList()
        {
            System.Collections.Generic.SortedList<RegionCode, System.Collections.Generic.SortedList<ProtocolNameGUID, bool>> lst = new System.Collections.Generic.SortedList<RegionCode, System.Collections.Generic.SortedList<ProtocolNameGUID, bool>>();

            List<ProtocolSettings> protocols = new List<ProtocolSettings>();

            foreach (ProtocolSettings prot in factoryProtocolSettings)
            {
                protocols.Add(prot);
            }

            foreach (ProtocolSettings prot in userProtocolSettings)
            {
                protocols.Add(prot);
            }

            ProtocolNameGUID nameGUID;
            System.Collections.Generic.SortedList<ProtocolNameGUID, bool> tmpList;
            int igr;

            foreach (ProtocolSettings ps in protocols)
            {
                nameGUID = new ProtocolNameGUID(ps.Name, ps.GUID);
                if (!lst.ContainsKey(ps.region))
                {
                    // create new region group
                    tmpList = new System.Collections.Generic.SortedList<ProtocolNameGUID, bool>();
                    tmpList.Add(nameGUID, ps.isVisible);
                    lst.Add(ps.region, tmpList);
                }
                else
                {
                    // add to existing region group
                    igr = lst.IndexOfKey(ps.region);
                    // The inner list compares keys by name only, so a second protocol with the
                    // same name in the same region makes Add throw an ArgumentException.
                    lst.Values[igr].Add(nameGUID, ps.isVisible);
                }
            }
            return lst;
        }
    }
}
