/*
 * Keeps the suite's settings and combined protocols in one process-wide instance, backed by
 * SuiteSettings.xml in a per-suite folder under common application data. Configuration must be set
 * before that folder is used. Initialize is then called once with the modules to load the file and
 * build the protocol lists. Settings properties read and write elements of the in-memory XML
 * document, with defaults for absent ones, and reach disk only through Save. LoadProtocols wraps
 * each protocol of every combined-capable module, reads the user's combined protocols from the XML
 * and binds their tests to module protocols by GUID.
 */
namespace ZALNERO.Titan.SuiteData
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Linq;
    using System.IO;

    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.ModuleControlInterface;
    using ZenveNo.XmlTools;
    using Configuration;

    public class MainData
    {
        #region Members

        /// <summary>
        /// Created lazily by Instance on first access, then shared for the rest of the process.
        /// </summary>
        public static MainData instance;

        public readonly string LocalDirectory;  // Application directory.
        /// <summary>
        /// Load replaces it with a fresh document when no settings file exists; the settings
        /// properties read and write its elements.
        /// </summary>
        private XmlDocument xmlDoc = new XmlDocument();

        private string localDataDirectory;      // Dir where main settings are placed
        /// <summary>
        /// While empty, ClientDataDirectory falls back to LocalDataDirectory.
        /// </summary>
        private string clientDataDirectory = "";// Dir on network, or custom, for Client database.
        
        /// <summary>
        /// Guards Initialize against a second call, and keeps LoadProtocols from running before the
        /// modules are known.
        /// </summary>
        private bool       initialized;
        private XmlElement documentElement;
        private ModuleId   startupModuleId;

        #endregion Members

        
        #region Class Creation

        private MainData()
        {
            this.CombinedProtocols = new List<CombinedProtocol>();
            this.Modules = null;

            // Taken from the location of the assembly holding this class, not from the current
            // directory.
            this.LocalDirectory = Path.GetDirectoryName(typeof(MainData).Assembly.Location);
        }

        /// <summary>
        /// Singleton instance function for global access.
        /// </summary>
        public static MainData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainData();
                }

                return instance;
            }
        }

        /// <summary>
        /// Do initial loading of protocols.
        /// </summary>
        /// <param name="modules">Modules to be handled.</param>
        public void Initialize(IList<IModule> modules)
        {
            if (this.initialized)
            {
                throw new Exception("Data class can only be initialized once.");
            }

            this.Modules     = modules;
            // The flag is set before Load so that LoadProtocols, which returns early while the
            // flag is false, runs during this first load.
            this.initialized = true;

            this.Load();
        }

        public IConfiguration Configuration
        {
            set
            {
                // The folder is built from the common application data path, a fixed sub-folder
                // and the suite name. It ends with a backslash so file names can be appended
                // directly.
                string companyPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                this.localDataDirectory = companyPath + String.Format("\\Evrovex\\{0}\\", value.SuiteName);
            }
        }

        // LocalDataDirectory : Directory path with trailing backslash, where SuiteSettings.xml is placed.
        public string LocalDataDirectory
        {
            get
            {
                // Until Configuration has been set the folder is unknown, so every use of this
                // property throws.
                if (this.localDataDirectory == "" || this.localDataDirectory == null)
                {
                    throw new Exception("MainData missing Initialize");
                }
                return this.localDataDirectory;
            }
        }

        // ClientDataDirectory : Directory of a separate client database, defaults to LocalDataDirectory.
        public string ClientDataDirectory
        {
            get
            {
                // Setting an empty string restores the fallback to the local folder.
                if (this.clientDataDirectory != "")
                {
                    return this.clientDataDirectory;
                }
                return this.LocalDataDirectory;
            }
            set
            {
                this.clientDataDirectory = value;
            }
        }
        #endregion

        /// <summary>
        /// Language, or culture, default is English.
        /// </summary>
        public string Language
        {
            get
            {
                // An absent element reads as "en"; the setter creates the element on its first
                // write.
                return XmlHelper.ReadValue(this.documentElement, "SelectedLanguage", "en");
            }
            set
            {
                XmlHelper.AutoGetElement(this.documentElement, "SelectedLanguage").InnerText = value;
            }
        }

        /// <summary>
        /// The settings password as it is kept: a random salt and the PBKDF2 hash of the password
        /// with it ("PBKDF2:salt:hash", Base64), empty when no password is set. It is set to the
        /// password itself; PasswordOk checks an entered one.
        /// </summary>
        public string Password
        {
            get
            {
                // Returns the stored form rather than the password itself; an empty value means no
                // password is required.
                return XmlHelper.ReadValue(this.documentElement, "Password", "");
            }
            set
            {
                // An empty password is stored as empty; any other value is replaced by its salted
                // hash before it is kept.
                XmlHelper.AutoGetElement(this.documentElement, "Password").InnerText = value == "" ? "" : PasswordCode(value);
            }
        }

        /// <summary>
        /// Whether the entered password is the one kept in passwordCode, hashed as the calibration
        /// password is. A password kept in clear text by an earlier version is compared as it is.
        /// </summary>
        public static bool PasswordOk(string passwordCode, string enteredPassword)
        {
            if (!passwordCode.StartsWith("PBKDF2:"))
                return enteredPassword == passwordCode;

            // The prefix is stripped before the check, because PasswordCode prepends it to the
            // value produced by the calibration prompt.
            return ZenveNo.UI.CalibrationUi.PromptPasswordForm.PasswordOk(passwordCode.Substring("PBKDF2:".Length), enteredPassword);
        }

        private static string PasswordCode(string password)
        {
            return "PBKDF2:" + ZenveNo.UI.CalibrationUi.PromptPasswordForm.PasswordCode(password);
        }

        public EarSide DefaultEarSide
        {
            get
            {
                // An absent element reads as the right ear.
                return XmlHelper.ReadValue<EarSide>(this.xmlDoc.DocumentElement, "DefaultEarSide", EarSide.Right);
            }
            set
            {
                XmlHelper.AutoGetElement(this.xmlDoc.DocumentElement, "DefaultEarSide").InnerText = value.ToString();
            }
        }

        public string PrintFilePath
        {
            get
            {
                // Defaults to the user's personal documents folder.
                return XmlHelper.ReadValue(this.xmlDoc.DocumentElement, "PrintFilePath", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            set
            {
                XmlHelper.AutoGetElement(this.xmlDoc.DocumentElement, "PrintFilePath").InnerText = value;
            }
        }

        public bool PrintToFileEnable
        {
            get
            {
                return XmlHelper.ReadValue<bool>(this.xmlDoc.DocumentElement, "PrintToFileEnable", false);
            }
            set
            {
                // Booleans are written in lower case, "true" or "false", which is the text form of
                // an XML boolean.
                XmlHelper.AutoGetElement(this.xmlDoc.DocumentElement, "PrintToFileEnable").InnerText = value.ToString().ToLower();
            }
        }

        public bool PrintToFileOpenAfterCreation
        {
            get
            {
                return XmlHelper.ReadValue<bool>(this.xmlDoc.DocumentElement, "PrintToFileOpenAfterCreation", false);
            }
            set
            {
                XmlHelper.AutoGetElement(this.xmlDoc.DocumentElement, "PrintToFileOpenAfterCreation").InnerText = value.ToString().ToLower();
            }
        }

        #region Module based logic

        public IList<IModule> Modules { get; private set; }

        /// <summary>
        /// Keyed by the id of each module that supports combined tests; LoadProtocols rebuilds it
        /// on every call.
        /// </summary>
        private Dictionary<ModuleId, List<CombinedProtocol>> mappedModuleProtocols = new Dictionary<ModuleId, List<CombinedProtocol>>();

        public List<CombinedProtocol> CombinedProtocols { get; private set; }

        /// <summary>
        /// Starts with an empty handler, so Save can raise it without a null check.
        /// </summary>
        public event Action CombinedProtocolsChanged = () => { };

        public CombinedProtocol LastActiveProtocol { get; set; }

        public IEnumerable<CombinedProtocol> GetModuleProtocols(ModuleId id)
        {
            // The Titan id stands for the suite itself and yields the user's combined protocols.
            // Other modules yield their generated ones, and an unknown id yields an empty array,
            // never null.
            if (id == ModuleId.Titan)
            {
                return this.CombinedProtocols;
            }

            if (this.mappedModuleProtocols.ContainsKey(id))
            {
                return this.mappedModuleProtocols[id];
            }
            return new CombinedProtocol[0];
        }

        public IModuleSync GetModuleSync(ModuleId id)
        {
            foreach (IModule module in this.Modules)
            {
                // ConvertToDbModuleId returns its argument unchanged, so this compares the ids
                // directly; the method returns null when no module matches.
                if (module.ModuleId == ConvertToDbModuleId(id))
                {
                    return module.ModuleSync;
                }
            }
            return null;
        }

        public CombinedProtocol AddCombinedProtocol(string name, ModuleId module)
        {
            // The new protocol gets a fresh GUID and no tests; it reaches the file only on the
            // next Save.
            CombinedProtocol protocol = new CombinedProtocol(name, module);
            this.CombinedProtocols.Add(protocol);
            return protocol;
        }
        #endregion

        #region File handling   (Load, Save, Load protocols)

        public void Load()
        {
            try
            {
                // A missing file is not an error: a new document with a SuiteSettings root is
                // used, and the startup module and client folder keep their current values.
                if (File.Exists(this.LocalDataDirectory + "SuiteSettings.xml"))
                {
                    xmlDoc.Load(this.LocalDataDirectory + "SuiteSettings.xml");
                    this.startupModuleId = XmlHelper.ReadValue<ModuleId>(xmlDoc.DocumentElement, "StartupModule", ModuleId.None);
                    this.clientDataDirectory = XmlHelper.ReadValue(xmlDoc.DocumentElement, "StandAloneDatabaseSettings/ClientDataFolder", "");
                }
                else
                {
                    xmlDoc = XmlHelper.CreateDocument("SuiteSettings");
                }
            }
            catch (Exception)
            {
                // On any exception while reading, the startup module falls back to None.
                this.startupModuleId = ModuleId.None;
            }

            // The cached root is taken after the document has been loaded or replaced, so
            // properties using either field reach the same element.
            this.documentElement = this.xmlDoc.DocumentElement;
            // Ensures the CombinedProtocols container exists so that Save and the protocol query
            // find it.
            if (XmlHelper.SelectNodes(this.documentElement, "CombinedProtocols").Count == 0)
            {
                XmlHelper.AddElement(this.documentElement, "CombinedProtocols");
            }
            
            this.LoadProtocols();
        }

        public void Save()
        {
            // The container is emptied and refilled from the in-memory list, so protocols removed
            // from CombinedProtocols also disappear from the file.
            var combinedParent = XmlHelper.AutoGetElement(this.documentElement, "CombinedProtocols");
            combinedParent.RemoveAll();

            XmlHelper.WriteValue(xmlDoc.DocumentElement, "StartupModule", this.startupModuleId);
            XmlHelper.WriteValue(xmlDoc.DocumentElement, "StandAloneDatabaseSettings/ClientDataFolder", this.clientDataDirectory);

            foreach (CombinedProtocol protocol in this.CombinedProtocols)
            {
                protocol.Save(XmlHelper.AddElement(combinedParent, "CombinedProtocol"));
            }

            // Guid.Empty is written when there is no last active protocol.
            XmlHelper.WriteValue(this.documentElement, "LastActiveCombinedProtocol", this.LastActiveProtocol != null ? this.LastActiveProtocol.Guid : Guid.Empty);
            this.xmlDoc.Save(this.LocalDataDirectory + "SuiteSettings.xml");

            // Listeners are notified only after the file has been written.
            this.CombinedProtocolsChanged();
        }

        public void LoadProtocols()
        {
            if (!this.initialized)
            {
                return;
            }

            // Only modules that expose IModuleCombined are included, each yielding one virtual
            // combined protocol per protocol GUID it lists. ToDictionary throws if two modules
            // share an id.
            this.mappedModuleProtocols = this.Modules
                .Where(module => module.GetInterface<IModuleCombined>() != null)
                .ToDictionary(module => module.ModuleId, CreateCombinedProtocols);

            // Each saved combined protocol is rebuilt from its element in file order, replacing
            // the previous list.
            this.CombinedProtocols = XmlHelper.SelectNodes(documentElement, "CombinedProtocols/CombinedProtocol").OfType<XmlElement>()
            .Select(combElement => new CombinedProtocol(combElement))
            .ToList();

            Guid lastActiveGuid = XmlHelper.ReadValue(this.documentElement, "LastActiveCombinedProtocol", Guid.Empty);

            // Falls back to the first protocol when the saved GUID matches none, and to null when
            // the list is empty.
            this.LastActiveProtocol = this.CombinedProtocols.FirstOrDefault(protocol => protocol.Guid == lastActiveGuid) 
                                    ?? this.CombinedProtocols.FirstOrDefault();

            Dictionary<Guid, Protocol> moduleProtocols = new Dictionary<Guid, Protocol>();

            // Map Protocols to name
            foreach (List<CombinedProtocol> combined in this.mappedModuleProtocols.Values)
            {
                foreach (CombinedProtocol protocol in combined)
                {
                    // CreateCombinedProtocols builds each generated combined protocol around
                    // exactly one module protocol, so First takes that one.
                    Protocol p = protocol.Protocols.First();

                    try
                    {
                        // Add throws when a GUID is already present; the catch keeps the first
                        // protocol with that GUID and continues.
                        moduleProtocols.Add(p.Guid, p);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            foreach (CombinedProtocol protocol in this.CombinedProtocols)
            {
                // Binds each test to the module protocol with its GUID; this also sets the
                // combined protocol's module id and protocol list.
                protocol.MapToModule(moduleProtocols);
            }
        }

        private static List<CombinedProtocol> CreateCombinedProtocols(IModule module)
        {
            IModuleCombined moduleCombined = module.GetInterface<IModuleCombined>();

            // The module is asked for each GUID's name once, and that name is used for both the
            // virtual combined protocol and the protocol it wraps.
            return moduleCombined.ProtocolList
                .Select(protocolGuid => 
                    new { 
                        protocolGuid, 
                        protocolName = moduleCombined.GetProtocolName(protocolGuid) 
                    })
                .Select(w => new CombinedProtocol(w.protocolName, new Protocol(module, w.protocolGuid, w.protocolName)))
                .ToList();
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Find module that maps to string.
        /// </summary>
        /// <param name="name">Name of module</param>
        /// <returns>Found Module or null.</returns>
        private IModule FindModule(string name)
        {
            foreach (IModule module in this.Modules)
            {
                // Compares against the enum member's name as text.
                if (module.ModuleId.ToString() == name)
                {
                    return module;
                }
            }
            return null;
        }
        /// <summary>
        /// Find module that maps to ModuleId.
        /// </summary>
        /// <param name="id">ModuleId to find.</param>
        /// <returns>Found Module or null.</returns>
        public IModule FindModule(ModuleId id)
        {
            foreach (IModule module in this.Modules)
            {
                if (module.ModuleId == id)
                {
                    return module;
                }
            }
            return null;
        }

        public static ModuleId ConvertToDbModuleId(ModuleId moduleId)
        {
            // The id is returned unchanged, so database and suite ids are the same values.
            return moduleId;
        }

        /// <summary>
        /// Get/Set startup module
        /// </summary>
        public ModuleId StartupModuleId
        {
            get { return this.startupModuleId; }
            // Kept in memory only; Save writes it as StartupModule.
            set { this.startupModuleId = value; }
        }
        #endregion

    }
}
