using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ZenveNo.Data;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.DPOAE.Data.DPSettings.Properties;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// Settings
    /// </summary>
    [Serializable]
    [XmlRoot("DPOAESettings", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class ProtocolSettingsCollection
    {
        /// <summary>
        /// Default settings instance
        /// </summary>
        private static ProtocolSettingsCollection instance;

        /// <summary>
        /// Factory settings instance
        /// </summary>
        private static ProtocolSettingsCollection factorysettings;

        /// <summary>
        /// xsi:schemaLocation namespace
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string XsiSchemaLocation = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab DPOAESettings.xsd";

        private ProtocolSettings protocolSettingsRight;
        private ProtocolSettings protocolSettingsLeft;

        private static List<ProtocolSettings> standardProtocolList;
        private static SortedBindingList<ProtocolSettings> standardProtocolsBindingList;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProtocolSettingsCollection()
        {
            // These defaults apply before deserialization. Elements present in the file replace
            // them.
            Earside = EarSide.Left;
            Version = "1.0";
            Protocols = new List<ProtocolSettings>();
            GlobalProtocolSettings = new GlobalProtocolSettings();
            FilePath = string.Empty;
        }

        /// <summary>
        /// The file path where these settings are stored.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }

        /// <summary>
        /// Version number, as a string.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public string Version { get; set; }

        /// <summary>
        /// DPOAE settings
        /// </summary>
        [XmlElement(ElementName = "Settings")]
        public GlobalProtocolSettings GlobalProtocolSettings { get; set; }

        /// <summary>
        /// List with saved protocols
        /// </summary>
        [XmlElement(ElementName = "Protocol")]
        public List<ProtocolSettings> Protocols { get; set; }

        private EventHandler protocolsChangedHandler;
        public event EventHandler ProtocolsChanged
        {
          add
          {
            // The add and remove accessors use a lock-free compare-and-swap loop. The current
            // delegate is read, combined with the new handler, and written back only if nobody
            // changed it in the meantime. If another thread subscribed or unsubscribed between the
            // read and the exchange, CompareExchange returns that newer delegate and the loop
            // tries again, so no handler is lost.
            EventHandler onProtocolChange = protocolsChangedHandler;
            EventHandler comparand;
            do
            {
              comparand = onProtocolChange;
              onProtocolChange = System.Threading.Interlocked.CompareExchange<EventHandler>(ref protocolsChangedHandler, comparand + value, comparand);
            }
            while (onProtocolChange != comparand);
          }
          remove
          {
            // The same retry loop as in add, but it removes the handler from the combined
            // delegate.
            EventHandler onProtocolChange = protocolsChangedHandler;
            EventHandler comparand;
            do
            {
              comparand = onProtocolChange;
              onProtocolChange = System.Threading.Interlocked.CompareExchange<EventHandler>(ref protocolsChangedHandler, comparand - value, comparand);
            }
            while (onProtocolChange != comparand);
          }
        }

        /// <summary>
        /// Dummy flag to indicate simulation.
        /// </summary>
        [XmlIgnore]
        public bool Simulation { get; set; }

        /// <summary>
        /// Sets the current protocolsettings for the specified side.
        /// </summary>
        public void SetProtocolSettings(ProtocolSettings newSettings, EarSide side)
        {
            // There will _always_ be a current ProtocolSettings which is not null.
            if (newSettings == null)
                throw new Exception("Don't set to null");
            // After any call, both sides are non-null. When one side is set for the first time,
            // the other side gets a clone, so the two sides do not share an instance. Both assigns
            // the same instance to both sides, so editing one side also changes the other. Any
            // other EarSide value leaves both fields unchanged.
            switch (side)
            {
                case EarSide.Right:
                    this.protocolSettingsRight = newSettings;
                    if (this.protocolSettingsLeft == null)
                        this.protocolSettingsLeft = (ProtocolSettings) newSettings.Clone();
                    break;
                case EarSide.Left:
                    this.protocolSettingsLeft = newSettings;
                    if (this.protocolSettingsRight == null)
                        this.protocolSettingsRight = (ProtocolSettings) newSettings.Clone();
                    break;
                case EarSide.Both:
                    this.protocolSettingsRight = newSettings;
                    this.protocolSettingsLeft = newSettings;
                    break;
            }
        }

        /// <summary>
        /// Removes the "Temporary" flags of the current protocols.
        /// </summary>
        public void ResetTempProtocols()
        {
            // Both sides must already be set, for example by SetProtocolSettings; otherwise this
            // throws a NullReferenceException.
            this.protocolSettingsRight.Temporary = false;
            this.protocolSettingsLeft.Temporary = false;
        }

        /// <summary>
        /// Gets the current protocolsettings for the specified side.
        /// </summary>
        public ProtocolSettings GetProtocolSettings(EarSide side)
        {
            // Only Right or Left return a protocol. Both always yields null.
            if (side == EarSide.Right && this.protocolSettingsRight != null)
                return this.protocolSettingsRight;
            if (side == EarSide.Left && this.protocolSettingsLeft != null)
                return this.protocolSettingsLeft;
            return null;
        }

        public bool ContainsProtocol(List<ProtocolSettings> list, ProtocolSettings ps)
        {
            foreach (ProtocolSettings p in list)
            {
                // Membership is decided by Guid only, not by reference or by name.
                if (p.Guid == ps.Guid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Current Earside (Right/Left/Both)
        /// </summary>
        [XmlIgnore]
        public EarSide Earside { get; set; }

        /// <summary>
        /// Flag indicating an imported protocol
        /// </summary>
        [XmlIgnore]
        public bool IsImportedProtocol { get; set; }

        /// <summary>
        /// The settings of the current import
        /// </summary>
        [XmlIgnore]
        public ProtocolSettings CurrentImportSettings { get; set; }

        /// <summary>
        /// State flag for checking, if settings load failed when reading the XML file
        /// </summary>
        [XmlIgnore]
        public bool HasFailedToLoadXmlFile { get; private set; }

        /// <summary>
        /// Returns the default settings object.
        /// </summary>
        public static ProtocolSettingsCollection Instance()
        {
            // Instance is created once and cached in a static field. Every later call returns the
            // cached object. A missing user file gives an empty collection with that file path.
            if (instance == null)
            {
                try
                {
                    // Is stored in the users appLication data dir:
                    instance = Load(Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "UserSettings.xml")) ?? new ProtocolSettingsCollection { FilePath = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "UserSettings.xml") };
                    // Loaded with the factory flag, so every factory protocol has FactoryProtocol
                    // set. If this load throws, instance stays assigned from the line above,
                    // factorysettings stays null and no duplicates are removed, because the catch
                    // swallows the exception.
                    factorysettings = Load(Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "FactorySettings.xml"), true);

                    // Remove dublicate protocols
                    foreach (var prot in instance.Protocols.ToList())
                    {
                        foreach (var facprot in factorysettings.Protocols)
                        {
                            if (prot.Guid.Equals(facprot.Guid))
                            {
                                instance.Protocols.Remove(prot);
                            }

                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return instance;
        }

        /// <summary>
        /// Reload default values
        /// </summary>
        public void Reload()
        {
            // Only this object's own FilePath is checked. An empty or missing path throws and sets
            // the failure flag.
            if (!File.Exists(this.FilePath))
            {
                this.HasFailedToLoadXmlFile = true;
                throw new IOException("ProtocolSettingsCollection settings path not found:" + this.FilePath);
            }

            // Reload only replaces the static cached collections, and only once Instance has
            // created them. The fields of this object itself are not reloaded.
            if (instance == null)
                return;

            instance = Load(Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "UserSettings.xml"));
            factorysettings = Load(Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "FactorySettings.xml"), true);
        }

        /// <summary>
        /// Removes "temporary" protocol objects from the settings XML file
        /// </summary>
        public bool RemoveSessionProtocol()
        {
            bool isSuccess = true;
            return isSuccess;
        }


        /// <summary>
        /// Save settings.
        /// This version uses the Settings.FilePath that was previously set. 
        /// </summary>
        public bool Save()
        {
            return Save(FilePath);
        }

        /// <summary>
        /// Save settings
        /// </summary>
        public bool Save(string filename)
        {
            #region check for if the file is read only

            // A missing file is created. A read-only file is reported to the user and nothing is
            // written.
            bool isFileReadOnly = File.Exists(filename) && (File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            if (isFileReadOnly)
            {
                MessageBox.Show(Resources.FileIsReadOnly, DPStatic.MessageCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            #endregion

            XmlSerializer xml = new XmlSerializer(GetType());
            using (XmlWriter xWriter = new XmlTextWriter(filename, Encoding.UTF8))
            {
                xml.Serialize(xWriter, this);
            }

            // Subscribers are notified only after the file has been written completely and the
            // writer has been disposed.
            OnProtocolsChanged(new EventArgs());
            return true;
        }

        /// <summary>
        /// Loads settings from the specified xml file using serializer.
        /// 
        /// Beware: if you load factory settings using this function, then you
        /// have to manually set the valued for FactoryProtocol for every template!
        /// </summary>
        public static ProtocolSettingsCollection Load(string xmlFile)
        {
            // A missing file gives null, not an empty collection, and callers must handle that.
            if (!File.Exists(xmlFile))
            {
                return null;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ProtocolSettingsCollection));
            ProtocolSettingsCollection result;
            // With XmlResolver set to null, external entities and DTDs referenced in the file are
            // not resolved.
            using (XmlTextReader xReader = new XmlTextReader(xmlFile) { XmlResolver = null })
            {
                result = (ProtocolSettingsCollection)serializer.Deserialize(xReader);
                result.FilePath = xmlFile;
            }

            return result;
        }

        /// <summary>
        /// Overloaded load method to maintain compatibility
        /// </summary>
        /// <param name="xmlFile">The file to load the protocol from</param>
        /// <param name="factorySettings">Truth value weather the file has to get loaded as factory settings</param>
        /// <returns>A protocol object that was loadad</returns>
        public static ProtocolSettingsCollection Load(string xmlFile, bool factorySettings)
        {
            ProtocolSettingsCollection ret = Load(xmlFile);

            if (factorySettings)
            {
                // Load returns null for a missing file, so Protocols is dereferenced on null here.
                foreach (var setting in ret.Protocols)
                {
                    setting.FactoryProtocol = true;
                }
            }


            return ret;
        }

        /// <summary>
        /// Loads settings from the specified xml file and xsd schema using serializer.
        /// </summary>
        public static ProtocolSettingsCollection Load(string xmlFile, string xmlSchema)
        {
            // The file is validated against the schema first. An invalid file gives null and is
            // never deserialized.
            XmlValidator validator = new XmlValidator(xmlFile, xmlSchema);

            if (!validator.Validate())
                return null;

            return Load(xmlFile);
        }

        /// <summary>
        /// Get this object as textual XML.
        /// </summary>
        public string GetObjectAsXml()
        {
            XmlSerializer serializer = new XmlSerializer(GetType());

            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, this);
                stream.Flush();
                // The position is rewound so the reader starts at the first byte the serializer
                // wrote.
                stream.Position = 0;

                using (var sr = new StreamReader(stream, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Returns a list of all "Standard protocols"
        /// that are available locally.
        /// </summary>
        public IList<ProtocolSettings> GetStandardProtocols()
        {
            var result = new List<ProtocolSettings>();

            foreach (var setting in Protocols)
            {
                // Hidden protocols are matched by the Guid's string form, so the entries in
                // HiddenProtocols must use the same format that Guid.ToString produces.
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    result.Add(setting);
                }
            }
            // factorysettings is static and is assigned only by Instance or Reload. This method
            // and the similar ones below need it to be loaded first. User protocols always come
            // before factory protocols in the result.
            foreach (var setting in factorysettings.Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    result.Add(setting);
                }
                
            }

            return result;
        }

        /// <summary>
        /// Returns all visible protocols from factory and user settings
        /// </summary>
        /// <returns>All visbile protocols from user and factory settings</returns>
        public IEnumerable<ProtocolSettings> GetVisibleProtocols()
        {
            // The method uses deferred execution. Filtering happens only while the caller
            // enumerates, so it reflects any changes made before that point.
            foreach (var userSetting in Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(userSetting.Guid.ToString()))
                {
                    yield return userSetting;
                }
            }

            foreach (var factorysetting in factorysettings.Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(factorysetting.Guid.ToString()))
                {
                    yield return factorysetting;
                }
            }
        }
        
        /// <summary>
        /// Provides a list of all visible protocols
        /// </summary>
        public List<ProtocolSettings> GetVisibleProtocolsListClone()
        {
            List<ProtocolSettings> result = new List<ProtocolSettings>();

            foreach (var setting in Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    // Clones are returned, so editing an entry in the result does not change the
                    // stored protocols.
                    result.Add((ProtocolSettings)setting.Clone());
                }
            }
            foreach (var setting in factorysettings.Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    result.Add((ProtocolSettings)setting.Clone());
                }

            }

            return result;
        }

        /// <summary>
        /// Returns a list of all "Standard protocols"
        /// that are available locally.
        /// </summary>
        public SortedBindingList<ProtocolSettings> GetStandardProtocolBindingList()
        {
            // Both binding-list methods overwrite the shared static list. GetIndexFromBindingList
            // refers to whichever list was built last.
            standardProtocolList = new List<ProtocolSettings>();

            foreach (var setting in Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    standardProtocolList.Add(setting);
                }
            }
            foreach (var setting in factorysettings.Protocols)
            {
                // The factory protocol named exactly "Simulation" is left out here but kept in
                // GetStandardProtocolBindingListForDialog.
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()) && setting.Name != "Simulation")
                {
                    standardProtocolList.Add(setting);
                }
            }

            standardProtocolsBindingList = new SortedBindingList<ProtocolSettings>(standardProtocolList);
            standardProtocolsBindingList.AllowEdit = true;
            standardProtocolsBindingList.AllowNew = true;
            standardProtocolsBindingList.AllowRemove = true;
            standardProtocolsBindingList.RaiseListChangedEvents = true;

            return standardProtocolsBindingList;
        }

        /// <summary>
        /// Returns a list of all "Standard protocols"
        /// that are available locally.
        /// </summary>
        public SortedBindingList<ProtocolSettings> GetStandardProtocolBindingListForDialog()
        {
            standardProtocolList = new List<ProtocolSettings>();

            foreach (var setting in Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    standardProtocolList.Add(setting);
                }
            }
            foreach (var setting in factorysettings.Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    standardProtocolList.Add(setting);
                }
            }

            standardProtocolsBindingList = new SortedBindingList<ProtocolSettings>(standardProtocolList);
            standardProtocolsBindingList.AllowEdit = true;
            standardProtocolsBindingList.AllowNew = true;
            standardProtocolsBindingList.AllowRemove = true;
            standardProtocolsBindingList.RaiseListChangedEvents = true;

            return standardProtocolsBindingList;
        }

        /// <summary>
        /// Finds the protocol by the given GUID
        /// </summary>
        public ProtocolSettings FindProtocolByGuid(Guid protocolGuid)
        {
            foreach (var setting in Protocols)
            {
                if (setting.Guid == protocolGuid)
                {
                    return setting;
                }
            }
            foreach (var setting in factorysettings.Protocols)
            {
                if (setting.Guid == protocolGuid)
                {
                    return setting;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the index of the editable protocol object the selected index is form.
        /// This is needed because the selected index is used for the selection of the
        /// standard protocol object it contains.
        /// </summary>
        public int GetIndexFromBindingList(ProtocolSettings protocolSettings)
        {
            // IndexOf uses ProtocolSettings.Equals, so it matches by Id and not by reference. It
            // returns -1 if the protocol is not in the list.
            return standardProtocolList.IndexOf(protocolSettings);
        }

        /// <summary>
        /// Returns the current protocol on the specified side as a list.
        /// </summary>
        public IList<ProtocolSettings> GetCurrentProtocol(EarSide side)
        {
            var result = new List<ProtocolSettings>();
            // Both, or any other side, gives an empty list. The entry can be null if that side was
            // never set.
            if (side == EarSide.Right)
                result.Add(this.protocolSettingsRight);
            if (side == EarSide.Left)
                result.Add(this.protocolSettingsLeft);
            return result;
        }

        /// <summary>
        /// Returns a combined list of current protocols, factory, and user settings
        /// </summary>
        public IList<ProtocolSettings> GetAllProtocols(EarSide side)
        {
            var result = new List<ProtocolSettings>();

            result.AddRange(from userSetting in Protocols
                            where !GlobalProtocolSettings.HiddenProtocols.Contains(userSetting.Guid.ToString())
                            select userSetting);
            foreach (var setting in factorysettings.Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()) && setting.Name != "Simulation")
                {
                    result.Add(setting);
                }
            }

            // A current protocol marked Temporary is appended, so it can still be selected even
            // though it is not in the stored lists.
            if (side == EarSide.Right && this.protocolSettingsRight != null && this.protocolSettingsRight.Temporary)
                result.Add(this.protocolSettingsRight);

            if (this.protocolSettingsLeft != null && side == EarSide.Left && this.protocolSettingsLeft.Temporary)
                result.Add(this.protocolSettingsLeft);

            return result;
        }

        /// <summary>
        /// This one is used for Protocol dialog and needs user AND factory templates.
        /// </summary>
        public List<ProtocolSettings> AllProtocols
        {
            get
            {
                List<ProtocolSettings> result = new List<ProtocolSettings>();
                // This returns an empty list until the factory settings are loaded. Unlike the
                // other accessors, factory protocols come first here, and hidden ones are
                // included.
                if (factorysettings == null)
                    return result;

                try
                {
                    foreach (ProtocolSettings setting in factorysettings.Protocols)
                    {
                        result.Add(setting);
                    }
                    foreach (ProtocolSettings setting in Protocols)
                    {
                        result.Add(setting);
                    }
                  
                }
                catch(Exception)
                {
                }
                
                return result;
            }
        }

        /// <summary>
        /// Returns a collection of protocol names that
        /// are stored in the settings.
        /// </summary>
        public IEnumerable<string> GetNamesOfAllProtocols()
        {
            foreach (var protocol in GetStandardProtocols())
            {
                yield return protocol.Name;
            }
        }

        /// <summary>
        /// Returns a collection of protocol names that
        /// are stored in the settings.
        /// </summary>
        public IEnumerable<string> GetNamesOfProtocols()
        {
            foreach (var protocol in Protocols)
            {
                // This checks the per-protocol Visible flag, not the HiddenProtocols list the
                // other accessors use, and it covers user protocols only.
                if (protocol.Visible)
                {
                    yield return protocol.Name;
                }
            }
        }

        /// <summary>
        /// Gets the protocolsettings for the given protocol by id.
        /// </summary>
        public ProtocolSettings GetProtocolSettings(string id)
        {
            // Only user protocols are searched, by the Guid string in Id.
            foreach (var protocol in Protocols)
            {
                if (protocol.Id == id)
                {
                    return protocol;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the protocolsettings for the given protocol by name.
        /// </summary>
        public ProtocolSettings GetNamedProtocolSettings(string protocolName)
        {
            foreach (var protocol in GetStandardProtocols())
            {
                if (protocol.Name == protocolName)
                {
                    return protocol;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the currently selected protocol
        /// </summary>
        public ProtocolSettings GetLastSelectedSettings()
        {
            foreach (var settings in GetStandardProtocols())
            {
                if (settings.Id == GlobalProtocolSettings.IdOfLastSelectedProtocol)
                {
                    return settings;
                }
            }

            return null;
        }

        public string GetImportedSettingsName()
        {
            // This returns an empty string rather than null when no import is active.
            return (CurrentImportSettings == null) ? "" : CurrentImportSettings.Name;
        }

        public SortedList<RegionCode, SortedList<ProtocolSettings, bool>> GetGroupedProtocolList()
        {
            var regions = new SortedList<RegionCode, SortedList<ProtocolSettings, bool>>();
            List<ProtocolSettings> setlist = new List<ProtocolSettings>();
            setlist.AddRange(Protocols);
            setlist.AddRange(factorysettings.Protocols);

            foreach (var setting in setlist)
            {
                if (setting.Name != "Simulation")
                {
                    // Hidden protocols are kept in the grouping, with false as their value, so a
                    // dialog can show them as unchecked.
                    bool visible = !GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString());

                    if (!regions.ContainsKey(setting.Region))
                    {
                        // The inner SortedList orders protocols by ProtocolSettings.CompareTo,
                        // that is by name, ignoring case. Add throws an ArgumentException if two
                        // protocols in the same region have names that differ only in case or are
                        // equal.
                        SortedList<ProtocolSettings, bool> val = new SortedList<ProtocolSettings, bool> { { setting, visible } };
                        regions.Add(setting.Region, val);
                    }
                    else
                    {
                        int index = regions.IndexOfKey(setting.Region);
                        regions.Values[index].Add(setting, visible);
                    }
                }
            }
            return regions;
        }


        /// <summary>
        /// Looks up a protocol with the same name, to find out if a new name would clash with existing protocols.
        /// Case insensitive.
        /// </summary>
        /// <param name="protocolName">The protocol name to find</param>
        /// <returns>True if the protocol name is in use, false if not</returns>
        public bool CheckProtocolNameExist(string protocolName, Guid guid)
        {
            List<ProtocolSettings> setlist = new List<ProtocolSettings>();

            foreach (var setting in Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    setlist.Add(setting);
                }
            }
            foreach (var setting in factorysettings.Protocols)
            {
                if (!GlobalProtocolSettings.HiddenProtocols.Contains(setting.Guid.ToString()))
                {
                    setlist.Add(setting);
                }
            }

            foreach (var setting in setlist)
            {
                // Names are compared after lowercasing and trimming, so "Test " and "test" clash.
                // A protocol with the given guid is skipped, so renaming a protocol to its own
                // current name is not reported as a clash.
                string settingsName = setting.Name.ToLower().Trim();
                string inputName = protocolName.ToLower().Trim();
                if (settingsName == inputName && guid != setting.Guid)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Attempts to create a protocol name that is not already in use.
        /// If possible, the preferred name is used, and no number appendix is used.
        /// If already used, a number is appended in braces that represents the lowest number 
        /// that does not conflict with an existing protocol name.
        /// </summary>
        /// <param name="preferredName">The name to get, if not in use</param>
        /// <returns>The created name</returns>
        public string CreateProtocolName(string preferredName)
        {
            int number = 0;
            string finalName = preferredName;

            string protocolName;
            string numberString;

            // If the name exists with any number appendix, calculate a new number appendix
            // that will allow the name to not already exist
            do
            {
                // The post-increment makes the suffixes run "", " (2)", " (3)" and so on; " (1)"
                // never occurs. Guid.Empty is passed, so no protocol is excluded from the clash
                // check as being "itself".
                protocolName = preferredName;
                numberString = (number++ > 0) ? " (" + number + ")" : "";
            } while (CheckProtocolNameExist(protocolName + numberString, Guid.Empty));

            // Get the final name with the calculated number appendix
            finalName += (number > 1) ? " (" + number + ")" : "";

            return finalName;
        }

        protected virtual void OnProtocolsChanged(EventArgs e)
        {
            var handler = this.protocolsChangedHandler;

            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// Default DPSettings for a user
    /// </summary>
    [Serializable]
    [XmlRoot("Protocol")]
    public class ProtocolSettings : Serializer<ProtocolSettings>, IProtocol, IEquatable<ProtocolSettings>,
        IComparable<ProtocolSettings>
    {
        [XmlIgnore]
        public bool IsNew = false;

        /// <summary>
        /// ProtocolName
        /// </summary>
        [XmlElement("ProtocolName")]
        public string Name { get; set; }

        /// <summary>
        /// A unique string id, generated from a *new* GUID at creation.
        /// </summary>
        [XmlElement("Id")]
        public string Id
        {
            // Guid is what is actually stored; Id is its string form for XML. Deserializing Id
            // replaces the Guid the constructor created. A value that is not a valid Guid makes
            // the setter throw a FormatException.
            get { return Guid.ToString(); }
            set { Guid = new Guid(value); }
        }

        [XmlElement("Region")]
        public RegionCode Region { get; set; }

        /// <summary>
        /// DPOAE settings
        /// </summary>
        [XmlElement("Settings")]
        public GeneralProtocolSettings GeneralProtocolSettings { get; set; }

        /// <summary>
        /// List with the tests of the protocol
        /// </summary>
        [XmlElement("Test")]
        public List<TestSettings> Tests
        {
            get { return tests; }
            set { tests = value; }
        }

        private List<TestSettings> tests;

        [XmlIgnore]
        public bool ReadOnly
        {
            // These properties delegate to GeneralProtocolSettings. The constructor creates it,
            // but a null assigned later would make every access throw.
            get { return this.GeneralProtocolSettings.ReadOnly; }
            set { this.GeneralProtocolSettings.ReadOnly = value; }
        }

        [XmlIgnore]
        public Guid Guid { get; set; }

        [XmlIgnore]
        public string PrintTemplateID
        {
            get { return this.GeneralProtocolSettings.PrintTemplateID; }
            set { this.GeneralProtocolSettings.PrintTemplateID = value; }
        }

        [XmlIgnore]
        public bool FactoryProtocol
        {
            get { return this.GeneralProtocolSettings.FactoryProtocol; }
            set { this.GeneralProtocolSettings.FactoryProtocol = value; }
        }

        [XmlIgnore]
        public bool Visible
        {
            get { return this.GeneralProtocolSettings.Visible; }
            set { this.GeneralProtocolSettings.Visible = value; }
        }

        [XmlIgnore]
        public bool Temporary
        {
            get { return this.GeneralProtocolSettings.Temporary; }
            set { this.GeneralProtocolSettings.Temporary = value; }
        }

        [XmlIgnore]
        public bool CurrentProtocol
        {
            get { return this.GeneralProtocolSettings.CurrentProtocol; }
            set { this.GeneralProtocolSettings.CurrentProtocol = value; }
        }

        [XmlIgnore]
        public ProtocolType Type
        {
            get { return this.GeneralProtocolSettings.Type; }
            set { this.GeneralProtocolSettings.Type = value; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProtocolSettings()
        {
            this.GeneralProtocolSettings = new GeneralProtocolSettings();
            this.tests = new List<TestSettings>();
            this.Region = RegionCode.Undefined;
            // Each new instance gets a fresh Guid. When loading from XML, the value in the file
            // overwrites it.
            Id = System.Guid.NewGuid().ToString();
        }

        public new void Save(string filename)
        {
            // The path is joined by string concatenation, so ModuleDataPath must end with a
            // directory separator.
            FileInfo settings =
                new FileInfo(DpSettingsDefaultValues.ModuleDataPath + "DPOAESettings.xsd");
            // read settings xsd
            bool result = XmlValidator.ValidateFragment(this, settings.FullName);

            // The fragment is checked against the schema before writing, so nothing is saved if it
            // fails.
            if (!result)
            {
                throw new InvalidDataException("ProtocolSettings is not valid");
            }

            base.Save(filename);
        }

        public static new ProtocolSettings Load(FileInfo xmlFile, string xmlSchema)
        {
            XmlValidator validator = new XmlValidator(xmlFile.FullName, xmlSchema);

            if (!validator.Validate())
                return null;

            // The file is deserialized only after it passes validation. Otherwise the result is
            // null.
            return Serializer<ProtocolSettings>.Load(xmlFile);
        }

        /// <summary>
        /// For debugging.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>Indicates weather the current object instance is equal to 
        /// the passed object instance. Equality is measured by comparing the
        /// <see cref="Id" /> property of both instances.</summary>
        /// <param name="other">The object to compare with the current object 
        /// instance.</param>
        public bool Equals(ProtocolSettings other)
        {
            if (null == other)
                return false;

            // Two protocols are equal when their Ids match, no matter what name or content they
            // have.
            return Id == other.Id;
        }

        /// <summary>
        /// Compares the <see cref="Name" /> of the current instance with the <see
        /// cref="Name" /> of the passed object instance.
        /// </summary>
        /// <param name="other">The object to compare with the current object 
        /// instance.</param>
        /// <returns>A value that indicates the sort order of the two protocol settings
        /// objects by name. If the name of the protocol settings is the same the 
        /// return value is egual 0. If the name of the current instance is less the
        /// <see cref="Name" /> of the passed instance meens the return value is 
        /// less 0 and vice versa.</returns>
        public int CompareTo(ProtocolSettings other)
        {
            // Ordering is by name, ignoring case. SortedBindingList and the grouped SortedList
            // depend on this.
            return String.Compare(Name, other.Name, true);
        }
    }

    [Serializable]
    [XmlRoot("Settings")]
    public class GeneralProtocolSettings
    {
        [XmlElement("ReadOnly")]
        public bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// A unique GUID-based id, generated automatically at protocol creation.
        /// </summary>
        [XmlIgnore]
        public Guid Guid { get; set; }

        /// <summary>
        /// The GUID of the used print tempalte
        /// </summary>
        [XmlElement("PrintTemplateID")]
        public string PrintTemplateID
        {
            get;
            set;
        }

        [XmlElement("FactoryProtocol")]
        public bool FactoryProtocol
        {
            get;
            set;
        }

        /// <summary>
        /// Flag indicating if the protocol should be used in the list.
        /// </summary>
        [XmlElement("IsVisible")]
        public bool Visible
        {
            get;
            set;
        }

        /// <summary>
        /// XmlIgnore overrides XmlElement, so Temporary is never written to or read from the file.
        /// After loading it is always false.
        /// </summary>
        [XmlIgnore]
        [XmlElement("Temporary")]
        public bool Temporary
        {
            get;
            set;
        }

        [XmlElement("IsCurrentProtocol")]
        public bool CurrentProtocol
        {
            get;
            set;
        }

        [XmlElement("ProtocolType")]
        public ProtocolType Type
        {
            get;
            set;
        }

        [XmlElement("DisplayDualScreen")]
        public bool DisplayDualScreen
        {
            get;
            set;
        }

        /// <summary>
        /// Flag indicating if the response graph is displayed.
        /// </summary>
        [XmlElement("ResponseGraph")]
        public bool DisplayResponseGraph
        {
            get;
            set;
        }

        [XmlElement("SamplingFrequency")]
        public int SamplingFrequency
        {
            get;
            set;
        }

        [XmlElement("FFTlength")]
        public int FFTlength
        {
            get;
            set;
        }

        [XmlElement("FFTlengthProbeCheck")]
        public int FFTlengthProbeCheck
        {
            get;
            set;
        }

        [XmlElement("MinFrequency")]
        public int MinFrequency
        {
            get;
            set;
        }

        [XmlElement("MaxFrequency")]
        public int MaxFrequency
        {
            get;
            set;
        }
        
        [XmlElement("MinLevel")]
        public int MinLevel
        {
            get;
            set;
        }

        [XmlElement("MaxLevel")]
        public int MaxLevel
        {
            get;
            set;
        }

        [XmlElement("BinWidth")]
        public double BinWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GeneralProtocolSettings()
        {
            this.CurrentProtocol = false;
            this.Temporary = false;
            // This Guid is separate from ProtocolSettings.Guid and is not serialized, so it
            // changes every time the object is created or loaded.
            this.Guid = Guid.NewGuid();
            this.ReadOnly = false;
            this.PrintTemplateID = "";
            this.FactoryProtocol = false;
            // A new protocol is visible and editable by default. The numeric measurement values
            // start at zero.
            this.Visible = true;
            this.Type = ProtocolType.Custom;

            this.DisplayResponseGraph = true;
            this.SamplingFrequency = 0;
            this.FFTlength = 0;
            this.FFTlengthProbeCheck = 0;
            this.MinFrequency = 0;
            this.MaxFrequency = 0;
            this.MinLevel = 0;
            this.MaxLevel = 0;
            this.BinWidth = 0;
        }

    }

    /// <summary>
    /// A report template
    /// </summary>
    [XmlRoot("Template")]
    public class ReportTemplate
    {
        /// <summary>
        /// A report template name. Each name is unique. By changing the name the template can be renamed.
        /// </summary>
        [XmlElement("Name", IsNullable=true)]
        public string Name { get; set; }

        /// <summary>
        /// The template content
        /// </summary>
        [XmlElement("Content", IsNullable = true)]
        public string Content { get; set; }

        /// <summary>
        /// Flag if this is the default template for reports. Can only be true for one template, not for
        /// multiple templates.
        /// </summary>
        [XmlElement("IsDefault")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ReportTemplate()
        {
            Name = string.Empty;
            Content = string.Empty;
            IsDefault = false;
        }
    }
}
