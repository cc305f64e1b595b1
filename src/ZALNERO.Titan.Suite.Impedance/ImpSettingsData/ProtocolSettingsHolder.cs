using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Holds the impedance protocols: the factory protocols of ImpFactorySettings.xml and the
    /// user's own of ImpUserSettings.xml in the module's data folder. The user file also keeps the
    /// last selected protocol and which protocols the user hid or showed (and in which order);
    /// protocols made for another region are hidden unless the user shows them.
    /// </summary>
    public class ProtocolSettingsHolder
    {
        private static ProtocolSettingsHolder instance;
        private static object syncRoot = new object();

        private Dictionary<string, ProtocolSettings> protocolSettingsList = new Dictionary<string, ProtocolSettings>();
        private List<string> hiddenProtocols = new List<string>();
        private List<string> shownProtocols = new List<string>();
        private List<ISettingObserver> observerList = new List<ISettingObserver>();
        private ProtocolSettings currentProtocolSettings;
        private RegionCode selectedRegionCode = RegionCode.Neutral;

        /// <summary>
        /// Name of the protocol selected last; stored in the user file.
        /// </summary>
        public string nameOfLastSelectedProtocol = "";

        /// <summary>
        /// The print templates (Templates.xml in the suite's data folder).
        /// </summary>
        public XmlDocument templateDocument = XmlHelper.CreateDocument("ReportTemplate");

        private ProtocolSettingsHolder()
        {
        }

        public static ProtocolSettingsHolder Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new ProtocolSettingsHolder();
                }
            }
            return instance;
        }

        #region Properties

        /// <summary>
        /// All protocols by name, factory protocols first.
        /// </summary>
        public Dictionary<string, ProtocolSettings> ProtocolSettinsgList
        {
            get { return protocolSettingsList; }
        }

        /// <summary>
        /// The protocol the designer works on; otherwise the protocol selected last.
        /// </summary>
        public ProtocolSettings CurrentProtocolSettings
        {
            get { return GetProtocolSettings(nameOfLastSelectedProtocol) ?? currentProtocolSettings; }
            set { currentProtocolSettings = value; }
        }

        public RegionCode SelectedRegionCode
        {
            get { return selectedRegionCode; }
            set { selectedRegionCode = value; }
        }

        #endregion

        #region Load and save

        private string FactoryFile
        {
            get { return ImpDefaultValues.ModuleDataPath + ImpDefaultValues.XmlFactoryFile; }
        }

        private string UserFile
        {
            get { return ImpDefaultValues.ModuleDataPath + ImpDefaultValues.XmlUserFile; }
        }

        /// <summary>
        /// Loads the factory protocols, then the user's protocols and choices. A protocol that
        /// cannot be read is reported and left out.
        /// </summary>
        public void LoadFromXML()
        {
            protocolSettingsList.Clear();
            hiddenProtocols.Clear();
            shownProtocols.Clear();

            if (File.Exists(FactoryFile))
                LoadProtocols(FactoryFile, true);
            else
                MessageHandler.Instance().Report("Factory settings missing", Enums.MessagePriority.Warning, null);

            if (File.Exists(UserFile))
                LoadProtocols(UserFile, false);

            string templates = ImpDefaultValues.SuiteDataPath + "Templates.xml";
            if (File.Exists(templates))
            {
                templateDocument.XmlResolver = null;
                templateDocument.Load(templates);
            }

            UpdateVisibility();
        }

        private void LoadProtocols(string fileName, bool factory)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
            }
            catch (XmlException e)
            {
                MessageHandler.Instance().Report("Error loading " + fileName, Enums.MessagePriority.Warning, e);
                return;
            }

            foreach (XmlElement protocolNode in XmlHelper.SelectNodes(doc.DocumentElement, "Protocol"))
            {
                ProtocolSettings settings = new ProtocolSettings();
                try
                {
                    settings.LoadFromXML(protocolNode);
                }
                catch (Exception e)
                {
                    MessageHandler.Instance().Report("Error loading protocol " + settings.name, Enums.MessagePriority.Warning, e);
                    continue;
                }
                settings.FactorySetting = factory;
                protocolSettingsList[settings.name] = settings;
            }

            if (!factory)
            {
                XmlElement settingsNode = XmlHelper.SelectSingleNode(doc.DocumentElement, "Settings");
                if (settingsNode != null)
                {
                    nameOfLastSelectedProtocol = XmlHelper.ReadValue(settingsNode, "LastProtocol", "");
                    foreach (XmlElement n in XmlHelper.SelectNodes(settingsNode, "HiddenProtocols/Name"))
                        hiddenProtocols.Add(n.InnerText);
                    foreach (XmlElement n in XmlHelper.SelectNodes(settingsNode, "ShownProtocols/Name"))
                        shownProtocols.Add(n.InnerText);
                }
            }
        }

        /// <summary>
        /// Writes the user's protocols and choices.
        /// </summary>
        private void SaveUserSettings()
        {
            if (!Directory.Exists(ImpDefaultValues.ModuleDataPath))
                Directory.CreateDirectory(ImpDefaultValues.ModuleDataPath);

            XmlDocument doc = XmlHelper.CreateDocument("ImpedanceSettings");
            XmlElement settingsNode = XmlHelper.AddElement(doc.DocumentElement, "Settings");
            XmlHelper.AddElement(settingsNode, "LastProtocol", nameOfLastSelectedProtocol);
            XmlElement hidden = XmlHelper.AddElement(settingsNode, "HiddenProtocols");
            foreach (string name in hiddenProtocols)
                XmlHelper.AddElement(hidden, "Name", name);
            XmlElement shown = XmlHelper.AddElement(settingsNode, "ShownProtocols");
            foreach (string name in shownProtocols)
                XmlHelper.AddElement(shown, "Name", name);

            foreach (ProtocolSettings settings in protocolSettingsList.Values)
            {
                if (!settings.FactorySetting)
                    settings.SaveToXML(XmlHelper.AddElement(doc.DocumentElement, "Protocol"));
            }
            doc.Save(UserFile);
        }

        /// <summary>
        /// Called when the module closes: remembers the protocol in use.
        /// </summary>
        public void SaveOnClose(string protocolName)
        {
            if (protocolName != "")
                nameOfLastSelectedProtocol = protocolName;
            SaveUserSettings();
        }

        /// <summary>
        /// Stores the user's protocols after the protocol designer changed them; the protocol the
        /// designer worked on (CurrentProtocolSettings, a copy) replaces the stored one.
        /// </summary>
        public void SaveProtocol(string protocolName)
        {
            if (currentProtocolSettings != null && currentProtocolSettings.name == protocolName)
                AddProtocol(currentProtocolSettings);
            nameOfLastSelectedProtocol = protocolName;
            UpdateVisibility();
            SaveUserSettings();
            NotifySettingsChanged();
        }

        #endregion

        #region Protocols

        /// <summary>
        /// The stored protocol of that name, or null. Callers that change it work on a clone.
        /// </summary>
        public ProtocolSettings GetProtocolSettings(string protocolName)
        {
            ProtocolSettings settings;
            if (protocolName != null && protocolSettingsList.TryGetValue(protocolName, out settings))
                return settings;
            return null;
        }

        public ProtocolSettings FindProtocolByGuid(Guid guid)
        {
            foreach (ProtocolSettings settings in protocolSettingsList.Values)
            {
                Guid protocolGuid;
                if (Guid.TryParse(settings.GUID, out protocolGuid) && protocolGuid == guid)
                    return settings;
            }
            return null;
        }

        /// <summary>
        /// The protocol selected last if it still exists and is shown, otherwise the first shown
        /// protocol; empty when there is none.
        /// </summary>
        public string GetLastProtocolName()
        {
            List<string> names = GetNamesOfProtocols();
            if (names.Contains(nameOfLastSelectedProtocol))
                return nameOfLastSelectedProtocol;
            return names.Count > 0 ? names[0] : "";
        }

        /// <summary>
        /// Names of the shown protocols, in the order the user gave them.
        /// </summary>
        public List<string> GetNamesOfProtocols()
        {
            List<string> names = new List<string>();
            foreach (string name in shownProtocols)
            {
                ProtocolSettings settings = GetProtocolSettings(name);
                if (settings != null && settings.IsVisable && !names.Contains(name))
                    names.Add(name);
            }
            foreach (ProtocolSettings settings in protocolSettingsList.Values)
            {
                if (settings.IsVisable && !names.Contains(settings.name))
                    names.Add(settings.name);
            }
            return names;
        }

        /// <summary>
        /// Names of all protocols, shown or not.
        /// </summary>
        public List<string> GetNamesOfAllProtocols()
        {
            return new List<string>(protocolSettingsList.Keys);
        }

        /// <summary>
        /// Copies of the shown protocols, for the protocol designer to edit.
        /// </summary>
        public List<ProtocolSettings> GetVisibleProtocols()
        {
            List<ProtocolSettings> list = new List<ProtocolSettings>();
            foreach (string name in GetNamesOfProtocols())
                list.Add(protocolSettingsList[name].Clone());
            return list;
        }

        /// <summary>
        /// Every protocol by the region it is made for, with whether it is shown.
        /// </summary>
        public SortedList<RegionCode, SortedList<string, bool>> GetGroupedProtocolList()
        {
            SortedList<RegionCode, SortedList<string, bool>> grouped = new SortedList<RegionCode, SortedList<string, bool>>();
            foreach (ProtocolSettings settings in protocolSettingsList.Values)
            {
                if (!grouped.ContainsKey(settings.Marked))
                    grouped.Add(settings.Marked, new SortedList<string, bool>());
                grouped[settings.Marked][settings.name] = settings.IsVisable;
            }
            return grouped;
        }

        /// <summary>
        /// True when a protocol in the list has the same GUID.
        /// </summary>
        public bool ContainsProtocol(List<ProtocolSettings> list, ProtocolSettings settings)
        {
            foreach (ProtocolSettings item in list)
            {
                if (item.GUID == settings.GUID)
                    return true;
            }
            return false;
        }

        public bool ProtocolSettingsExist(string protocolName)
        {
            return protocolSettingsList.ContainsKey(protocolName);
        }

        /// <summary>
        /// True when another protocol (another GUID) already has the name.
        /// </summary>
        public bool ProtocolSettingsExist3(string protocolName, string guid)
        {
            ProtocolSettings settings = GetProtocolSettings(protocolName);
            return settings != null && settings.GUID != guid;
        }

        /// <summary>
        /// Adds the protocol, or replaces the one with the same GUID.
        /// </summary>
        public void AddProtocol(ProtocolSettings settings)
        {
            foreach (ProtocolSettings item in new List<ProtocolSettings>(protocolSettingsList.Values))
            {
                if (item.GUID == settings.GUID)
                    protocolSettingsList.Remove(item.name);
            }
            protocolSettingsList[settings.name] = settings;
        }

        public void Remove(string protocolName)
        {
            protocolSettingsList.Remove(protocolName);
            shownProtocols.Remove(protocolName);
            hiddenProtocols.Remove(protocolName);
        }

        /// <summary>
        /// Stores the protocol known by oldName under newName.
        /// </summary>
        public void RenameProtocol(string newName, string oldName)
        {
            ProtocolSettings settings = GetProtocolSettings(oldName);
            if (settings == null)
                return;
            protocolSettingsList.Remove(oldName);
            settings.name = newName;
            protocolSettingsList[newName] = settings;

            int index = shownProtocols.IndexOf(oldName);
            if (index >= 0)
                shownProtocols[index] = newName;
            index = hiddenProtocols.IndexOf(oldName);
            if (index >= 0)
                hiddenProtocols[index] = newName;
            if (nameOfLastSelectedProtocol == oldName)
                nameOfLastSelectedProtocol = newName;
        }

        #endregion

        #region Shown and hidden protocols

        /// <summary>
        /// Hides the protocols made for another region than the selected one.
        /// </summary>
        public void UpdataHiddenProtocolList(RegionCode regionCode)
        {
            selectedRegionCode = regionCode;
            UpdateVisibility();
            NotifySettingsChanged();
        }

        /// <summary>
        /// Hides the named protocols (the user's choice) and stores the choice.
        /// </summary>
        public void UpdataHiddenProtocolList(List<string> hiddenProtocolList)
        {
            hiddenProtocols = new List<string>(hiddenProtocolList);
            foreach (string name in hiddenProtocols)
                shownProtocols.Remove(name);
            UpdateVisibility();
            SaveUserSettings();
            NotifySettingsChanged();
        }

        /// <summary>
        /// Shows the named protocols in the given order and stores the choice.
        /// </summary>
        public void UpdateShownProtocolList(List<string> shownProtocolList)
        {
            shownProtocols = new List<string>(shownProtocolList);
            foreach (string name in shownProtocols)
                hiddenProtocols.Remove(name);
            UpdateVisibility();
            SaveUserSettings();
            NotifySettingsChanged();
        }

        private void UpdateVisibility()
        {
            foreach (ProtocolSettings settings in protocolSettingsList.Values)
            {
                bool regionAllows = settings.Marked == RegionCode.Undefined || settings.Marked == RegionCode.Neutral ||
                                    settings.Marked == selectedRegionCode;
                settings.IsVisable = shownProtocols.Contains(settings.name) ||
                                     (regionAllows && !hiddenProtocols.Contains(settings.name));
            }
        }

        #endregion

        #region Observers

        /// <summary>
        /// The subscriber is told when the protocols or their visibility change.
        /// </summary>
        public void Subscribe(ISettingObserver observer)
        {
            if (!observerList.Contains(observer))
                observerList.Add(observer);
        }

        private void NotifySettingsChanged()
        {
            foreach (ISettingObserver observer in new List<ISettingObserver>(observerList))
                observer.SettingsChanged();
        }

        /// <summary>
        /// Takes screen controls that were built into the stored protocols' views out of them; the
        /// stored layouts (placeholders) stay.
        /// </summary>
        public void DisposeAll()
        {
            foreach (ProtocolSettings settings in protocolSettingsList.Values)
            {
                foreach (TestSettings test in settings.TestsList)
                    RemoveScreenControls(test.testView);
                if (settings.combinedView != null)
                    RemoveScreenControls(settings.combinedView);
            }
        }

        private static void RemoveScreenControls(TestsSettings.TestView view)
        {
            foreach (Control control in new List<Control>(view.Panel.Controls.Cast<Control>()))
            {
                if (!(control is UIControlSettings))
                    view.Panel.Controls.Remove(control);
            }
        }

        #endregion
    }
}
