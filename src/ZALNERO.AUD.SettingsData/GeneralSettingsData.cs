/*
 * Loads and saves the application's general settings from UserSettings.xml under the install root,
 * plus the symbol scheme, which is kept in a separate selection file under the common application
 * data folder. LoadSettings stores the root path and reads each value from the Settings element
 * through the extension methods below, which create any missing element with its default. It also
 * keeps references to the report templates, hidden protocols and factory print templates elements.
 * SaveSettings reloads the file, empties the Settings element and writes the current values and
 * those kept elements back, then raises SettingsSaved. The root set by LoadSettings fixes the path
 * of every later load and save.
 */
#region

using System;
using System.IO;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.XmlTools;

#endregion

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// A class containing information on general settings
    /// </summary>
    public class GeneralSettings
    {
        /// <summary>
        /// Appended to the application root path to form the settings file path; see
        /// AUDUserSettingsPath.
        /// </summary>
        private const string audUserSettingsPath = "\\AUD\\UserSettings.xml";
        /// <summary>
        /// Base of the symbol selection file path, resolved once per instance from the machine-wide
        /// common application data folder.
        /// </summary>
        private readonly string commonApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// Together with the common application data folder, this and the next constant form the
        /// full path of the symbol selection file used by LoadGlobalSymbolSelection and
        /// WriteGlobalSymbolSelection.
        /// </summary>
        private const string symbolFolderName = "\\\\Evrovex\\\\Common\\\\Symbols";
        private const string globalSelectionName = "\\\\GlobalSelection.xml";

        /// <summary>
        /// Both LoadSettings and SaveSettings read and write values only inside this element. When
        /// it is absent, LoadSettings keeps the field defaults and SaveSettings writes no values.
        /// </summary>
        private const string audSettingsSettings = "/AUDSettings/Settings";

        /// <summary>
        /// Guid.Empty means no protocol; the LastActiveProtocol setter never stores it.
        /// </summary>
        private Guid lastActiveProtocol = Guid.Empty;
        private string tester = "";
        private string soundFileFolder = "";
        /// <summary>
        /// Empty until the first load. LoadSettings overwrites it directly, while
        /// LoadAUDSettingsFile fills it only while it is still empty.
        /// </summary>
        private string applicationRootPath = "";
        /// <summary>
        /// Store xmlelement with report templates
        /// </summary>
        private XmlElement reportTemplatesElement;

        /// <summary>
        /// This and hiddenProtocolsList refer to elements of the document read by LoadSettings.
        /// SaveSettings copies them into the freshly loaded document, so edits made to them are
        /// written on the next save.
        /// </summary>
        private XmlElement factoryProtocolPrintTemplatesList;

        private XmlElement hiddenProtocolsList;

        /// <summary>
        /// Used only until LoadSettings replaces it with the global symbol selection, whose own
        /// fallback is International.
        /// </summary>
        private string symbolScheme = "SymbolsNET.bmp";
        private string standardTone = "ANSI";
        private string standardSpeech = "ANSI";
        private FilterMode filterMode;

        /// <summary>
        /// Stays minus one until a caller sets it; it is neither read from nor written to the
        /// settings file.
        /// </summary>
        private int testerSettings = -1;

        private bool akuwinCompatibility;

        /// <summary>
        /// Read from and written back to the file, but has no public accessor here.
        /// </summary>
        private bool protectSettings;

        /// <summary>
        /// Replaced by a fresh instance when LoadSettings reloads after LoadShortcuts returns true.
        /// </summary>
        private ShortcutManager shortcutManager = new ShortcutManager();

      

        /// <summary>
        /// Constructor creates a GeneralSettings instance
        /// </summary>
        public GeneralSettings()
        {
        }

        /// <summary>
        /// Load file with AUD general settings
        /// </summary>
        private XmlDocument LoadAUDSettingsFile(string applicationPath)
        {
            var xmlDoc = new XmlDocument();

            // The path argument counts only while no root path is known. After LoadSettings has
            // run it is ignored, and AUDUserSettingsPath is built from the stored root.
            if (applicationRootPath == "")
            {
                applicationRootPath = applicationPath;
            }
            // XmlDocument.Load throws if the file is missing or is not well-formed XML, and none
            // of the callers shown here catch that.
            xmlDoc.Load(AUDUserSettingsPath);

            return xmlDoc;
        }

        /// <summary>
        /// Save settings file
        /// </summary>
        private void SaveAUDSettingsFile(XmlDocument xmlDoc)
        {
            // Resets attributes such as read-only so that Save can overwrite the file.
            if (File.Exists(AUDUserSettingsPath))
                File.SetAttributes(AUDUserSettingsPath, FileAttributes.Normal);

            xmlDoc.Save(AUDUserSettingsPath);
        }

        public XmlElement FactoryProtocolPrintTemplatesList
        {
            get
            {
                return factoryProtocolPrintTemplatesList;
            }           
        }

        /// <summary>
        /// Xml Element containing protocols that are to be hidden from the protocol browser
        /// </summary>
        public XmlElement HiddenProtocolsList
        {
            get { return hiddenProtocolsList; }            
        }

        /// <summary>
        /// Value offsetting selected test box
        /// </summary>
        public int TesterSettings
        {
            get { return testerSettings; }
            set { testerSettings = value; }
        }

        /// <summary>
        /// Reference to the current short cut manager
        /// </summary>
        public ShortcutManager CurrentShortCutManager
        {
            get { return shortcutManager; }
        }

        /// <summary>
        /// The Tester type 
        /// </summary>
        public string Tester
        {
            get { return tester; }
            set { tester = value; }
        }

        /// <summary>
        /// Get or set folder with sound files
        /// </summary>
        public string SoundFileFolder
        {
            get { return soundFileFolder; }
            set { soundFileFolder = value; }
        }


        /// <summary>
        /// Get or set the last active Protocol Guid
        /// </summary>
        public Guid LastActiveProtocol
        {
            get
            {
                return lastActiveProtocol;
            }
            set
            {
                // Empty and unchanged values are ignored, so setting the same protocol twice
                // causes no file writes.
                if (value != Guid.Empty && lastActiveProtocol != value)
                {
                    lastActiveProtocol = value;
                    // SaveSettings already writes this value and raises SettingsSaved. The
                    // following reload-and-patch then writes the LastActiveProtocol node again in
                    // a second save.
                    SaveSettings(applicationRootPath);
                    XmlDocument d = LoadAUDSettingsFile(applicationRootPath);                   
                    // If the node is missing, the file is still saved, with no change to that
                    // node.
                    XmlElement x = XmlHelper.SelectSingleNode(d.DocumentElement, "/AUDSettings/Settings/LastActiveProtocol");
                    if (x != null)
                    {
                        x.InnerXml = lastActiveProtocol.ToString();
                    }
                    SaveAUDSettingsFile(d);
                }
            }
        }

        /// <summary>
        /// XmlElement containing report and report templates settings (depends on same setting of ReportTemplates XML setting groups)
        /// </summary>
        public XmlElement ReportTemplatesElement
        {
            get
            {
                return reportTemplatesElement;
            }
            set
            {
                reportTemplatesElement = value;
            }
        }

        /// <summary>
        /// Selected symbol scheme
        /// </summary>
        public string SymbolScheme
        {
            get { return symbolScheme; }
            set { symbolScheme = value; }
        }

        public string StandardTone
        {
            get { return standardTone; }
            set { standardTone = value; }
        }

        public string StandardSpeech
        {
            get { return standardSpeech; }
            set { standardSpeech = value; }
        }

        public FilterMode FilterMode
        {
            get { return this.filterMode; }
            set { filterMode = value; }
        }

        public bool AkuWinCompatibility
        {
            get { return this.akuwinCompatibility; }
            set { akuwinCompatibility = value; }
        }

        public string ApplicationRootPath
        {
            get { return this.applicationRootPath; }
        }

        public string AUDUserSettingsPath
        {
            get
            {
                // Plain concatenation: a root of X gives X\AUD\UserSettings.xml.
                return this.applicationRootPath + audUserSettingsPath;
            }
        }

        /// <summary>
        /// Reads every general setting into the fields. It returns true whenever no exception
        /// escapes, and errors from loading the file or parsing a value propagate to the caller.
        /// </summary>
        public bool LoadSettings(string installPath)
        {
            // Set before loading so that LoadAUDSettingsFile and every later save use this install
            // path.
            applicationRootPath = installPath;
            var docSettings = LoadAUDSettingsFile(applicationRootPath);

            var elemSettings = XmlHelper.SelectSingleNode(docSettings.DocumentElement, audSettingsSettings);
            if (elemSettings != null)
            {
                // Each GetSettingAs call adds a missing element with its default to docSettings.
                // That local document is never saved, so values reach the file only through
                // SaveSettings.
                lastActiveProtocol = elemSettings.GetSettingAsGuid(SettingsDataEnum.LastActiveProtocol);
                SoundFileFolder = elemSettings.GetSettingAsString(SettingsDataEnum.SoundFileFolder);
                // A folder that no longer exists, or whose .wav files cannot be listed, is
                // replaced by an empty string, so the setting is not kept pointing at an unusable
                // folder.
                if (!Directory.Exists(SoundFileFolder))
                {
                    SoundFileFolder = "";
                }
                else
                {
                    try
                    {
                        Directory.GetFiles(SoundFileFolder, "*.wav");
                    }
                    catch (Exception)
                    {
                        SoundFileFolder = "";
                    }
                }

                // The symbol scheme comes from the global selection file, not from this settings
                // file, even though SaveSettings writes it here too.
                SymbolScheme = LoadGlobalSymbolSelection();
                // The text must name a FilterMode member or Enum.Parse throws; a missing element
                // becomes Linear.
                FilterMode = elemSettings.GetSettingAsEnum<FilterMode>(SettingsDataEnum.FilterMode);
                AkuWinCompatibility = elemSettings.GetSettingAsBool(SettingsDataEnum.AkuWinCompatibility);
                protectSettings = elemSettings.GetSettingAsBool(SettingsDataEnum.ProtectSettings);

                // These three keep the live elements of the loaded document rather than copies, so
                // SaveSettings can import them later.
                ReportTemplatesElement = elemSettings.GetSettingAsXmlElement(SettingsDataEnum.ReportTemplates);

                hiddenProtocolsList = elemSettings.GetSettingAsXmlElement(SettingsDataEnum.HiddenProtocols); ;
                factoryProtocolPrintTemplatesList = elemSettings.GetSettingAsXmlElement(SettingsDataEnum.FactoryProtocolPrintTemplates); ;

                // A true result leads to a save, a fresh shortcut manager and a second full load,
                // which then reads the saved shortcuts. Another true result would repeat that
                // cycle.
                if (shortcutManager.LoadShortcuts(elemSettings))
                {
                    SaveSettings(installPath); // The short cut manager will have made a default. Save this.
                    shortcutManager = new ShortcutManager();
                    LoadSettings(installPath); //recursive. We assume the save/load succeded.
                }

            }
            return true;
        }
         /// <summary>
        /// Save general settings
        /// </summary>
        public void SaveSettings(string applicationPath)
        {
            // Starts from the current file so that anything outside the Settings element is kept.
            var xmlDoc = LoadAUDSettingsFile(applicationPath);
           
            var element = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, audSettingsSettings);
            if (element != null)
            {
                XmlNode importReportNode = null;
                try
                {
                    // ImportNode copies the report templates into this document. Any failure, such
                    // as no element having been loaded, is swallowed, and an empty ReportTemplates
                    // element is written instead.
                    importReportNode = xmlDoc.ImportNode(reportTemplatesElement, true);
                }
                catch
                {
                }
                // Removes every child and attribute of Settings, so each value below is rewritten
                // in this order and any element not written here is dropped from the file.
                element.RemoveAll();

                XmlHelper.AddElement(element, SettingsDataEnum.LastActiveProtocol.ToString(), LastActiveProtocol.ToString());
                // The same folder check as in LoadSettings. Saving can therefore clear the public
                // SoundFileFolder property as a side effect.
                if (!Directory.Exists(SoundFileFolder))
                {
                    SoundFileFolder = "";
                }
                else
                {
                    try
                    {
                        Directory.GetFiles(SoundFileFolder, "*.wav");
                    }
                    catch (Exception)
                    {
                        SoundFileFolder = "";
                    }
                }
                XmlHelper.AddElement(element, SettingsDataEnum.SoundFileFolder.ToString(), SoundFileFolder);
                XmlHelper.AddElement(element, SettingsDataEnum.SymbolScheme.ToString(), symbolScheme);
                // Writes the member name, which GetSettingAsEnum parses back.
                XmlHelper.AddElement(element, SettingsDataEnum.FilterMode.ToString(), FilterMode.ToString());
                // Lower-cased because XmlConvert.ToBoolean, used by GetSettingAsBool, accepts true
                // and false but not True and False.
                XmlHelper.AddElement(element, SettingsDataEnum.AkuWinCompatibility.ToString(), akuwinCompatibility.ToString().ToLower());
                XmlHelper.AddElement(element, SettingsDataEnum.ProtectSettings.ToString(), protectSettings.ToString().ToLower());
                shortcutManager.saveAsXML(element);
                if (importReportNode != null)
                {
                    //Append report templates
                    element.AppendChild(importReportNode);                    
                }
                else
                {
                    element.SaveData(SettingsDataEnum.ReportTemplates, XmlHelper.AddElement(element, SettingsDataEnum.ReportTemplates.ToString(), ""));
                }
                //Append hidden protocols
                element.AppendChild(xmlDoc.ImportNode(hiddenProtocolsList, true));

                //Append factory protocol print templates
                element.AppendChild(xmlDoc.ImportNode(factoryProtocolPrintTemplatesList, true));
				// The symbol scheme is also written to the global selection file, but only when
				// the Settings element exists.
				WriteGlobalSymbolSelection(symbolScheme);
            }

            // The file is saved and SettingsSaved is raised even when no Settings element was
            // found.
            SaveAUDSettingsFile(xmlDoc);
            if (SettingsSaved != null)
            {
                //Tell any one watching that the settings have been saved
                SettingsSaved(this);
            }
        }

        /// <summary>
        /// Deletes any existing selection file, then writes a Settings root holding one Selected
        /// element. Failures are swallowed, so if the write fails after the delete, no file remains
        /// and the next load falls back to International.
        /// </summary>
        private void WriteGlobalSymbolSelection(string selectedSymbolSet)
        {
            try
            {
               
                if (System.IO.File.Exists(commonApplicationDataFolder + symbolFolderName+ globalSelectionName))
                {
                    System.IO.File.Delete(commonApplicationDataFolder + symbolFolderName + globalSelectionName);
                }
                var doc = new XmlDocument();
                doc=XmlHelper.CreateDocument("Settings");
                XmlHelper.AddElement(doc.DocumentElement, "Selected",selectedSymbolSet );
                doc.Save(commonApplicationDataFolder + symbolFolderName + globalSelectionName);
            }
            catch (Exception)
            {
                                
            }
        }

        /// <summary>
        /// Returns the Selected text from the global selection file. It returns International when
        /// the file is absent or when reading it fails for any reason, including a missing Selected
        /// node.
        /// </summary>
        private string LoadGlobalSymbolSelection()
        {
            var selection = "International";
            try
            {
                if (System.IO.File.Exists(commonApplicationDataFolder + symbolFolderName + globalSelectionName))
                {
                    var doc = new XmlDocument();

                    doc.Load(commonApplicationDataFolder + symbolFolderName + globalSelectionName);
                    selection = XmlHelper.SelectSingleNode(doc.DocumentElement, "/Settings/Selected").InnerText;
                }
            }
            catch (Exception)
            {
            }        

            return selection;
        }

        /// <summary>
        /// General Settings are saved
        /// </summary>
        public event SettingsSavedDelegate SettingsSaved;

               /// <summary>
        /// Clear events
        /// </summary> 
        public void ResetEvents()
        {
            //Remove the delegates from the subscribers (the receivers of events)
           this.SettingsSaved =null;            

        }
    }

    /// <summary>
    /// Reads and writes single settings as child elements named after the SettingsDataEnum member.
    /// </summary>
    public static class SettingsDataEnumExtensions
    {
        /// <summary>
        /// Replaces the child found for the setting name with newElement, or appends newElement
        /// when no such child exists.
        /// </summary>
        public static void SaveData(this XmlElement elem, SettingsDataEnum settingsEnum, XmlElement newElement)
        {
            var settingElement = XmlHelper.SelectSingleNode(elem, settingsEnum.ToString());
            if (settingElement != null)
            { 
                elem.ReplaceChild(newElement, settingElement);
            }
            else
            {
                elem.AppendChild(newElement);
            }
        }

        /// <summary>
        /// Returns the existing element for the setting, or creates it as a child holding the
        /// default text. For example, a missing FilterMode element is created reading Linear.
        /// </summary>
        public static XmlElement GetSettingAsXmlElement(this XmlElement elem, SettingsDataEnum settingsEnum)
        {
            var settingElement = XmlHelper.SelectSingleNode(elem, settingsEnum.ToString());
            if (settingElement != null)
            {
                return XmlHelper.SelectSingleNode(elem, settingsEnum.ToString());
            }
            else
            {
                var xmlElement = XmlHelper.AddElement(elem, settingsEnum.ToString(), settingsEnum.GetDefaultValueAsString());

                //This part is to make sure we don't have xml elements as childnodes when they shouldn't
                //Could also have been handled by changing the default value to ""
                if (settingsEnum == SettingsDataEnum.FactoryProtocolPrintTemplates || settingsEnum == SettingsDataEnum.HiddenProtocols)
                    xmlElement.RemoveAll();

                return xmlElement;
            }
        }

        /// <summary>
        /// Returns the element's text, which is the default text when the element had to be
        /// created.
        /// </summary>
        public static string GetSettingAsString(this XmlElement elem, SettingsDataEnum settingsEnum)
        {
            var xml = elem.GetSettingAsXmlElement(settingsEnum);

            if (xml != null)
                return xml.InnerText;
            else
            {
                XmlHelper.AddElement(elem, settingsEnum.ToString(), settingsEnum.GetDefaultValueAsString());
                return settingsEnum.GetDefaultValueAsString();
            }     
        }

        /// <summary>
        /// Parses the text as a member name of T; empty or unknown text makes Enum.Parse throw.
        /// </summary>
        public static T GetSettingAsEnum<T>(this XmlElement elem, SettingsDataEnum settingsEnum)
        {
            var xml = elem.GetSettingAsXmlElement(settingsEnum);

            if (xml != null)
                return (T)Enum.Parse(typeof(T), elem.GetSettingAsString(settingsEnum));
            else
                return (T)Enum.Parse(typeof(T), settingsEnum.GetDefaultValueAsString());
        }

        /// <summary>
        /// Accepts the XML boolean forms true, false, 1 and 0; other text, such as True, makes
        /// XmlConvert throw.
        /// </summary>
        public static Boolean GetSettingAsBool(this XmlElement elem, SettingsDataEnum settingsEnum)
        {
            var xml = elem.GetSettingAsXmlElement(settingsEnum);

            if (xml != null)
                return XmlConvert.ToBoolean(elem.GetSettingAsString(settingsEnum));
            else
                return XmlConvert.ToBoolean(settingsEnum.GetDefaultValueAsString());
        }

        /// <summary>
        /// A missing element yields the text of Guid.Empty and so Guid.Empty; text that is not a
        /// GUID makes the Guid constructor throw.
        /// </summary>
        public static Guid GetSettingAsGuid(this XmlElement elem, SettingsDataEnum settingsEnum)
        {
            var xml = elem.GetSettingAsXmlElement(settingsEnum);

            if (xml != null)
                return new Guid(elem.GetSettingAsString(settingsEnum));
            else
            {
                XmlHelper.AddElement(elem, settingsEnum.ToString(), settingsEnum.GetDefaultValueAsString());
                return new Guid(settingsEnum.GetDefaultValueAsString());
            }
        }


        /// <summary>
        /// Return the default type as a string.
        /// This function is also used to assure that elements are not empty.
        /// </summary>
        public static string GetDefaultValueAsString(this SettingsDataEnum settingsEnum)
        {
            // Only FilterMode, the two flags and LastActiveProtocol have non-empty defaults; every
            // other setting, listed or not, defaults to an empty string.
            switch (settingsEnum)
            {
                case SettingsDataEnum.SoundFileFolder:
                    // Uses empty 
                    return "";

                case SettingsDataEnum.SymbolScheme:
                case SettingsDataEnum.PCShortCutKeys:
                case SettingsDataEnum.ShortCut:
                case SettingsDataEnum.Key:
                case SettingsDataEnum.Value:
                case SettingsDataEnum.ReportTemplates:
                    return "";
                case SettingsDataEnum.FilterMode:
                    // Written as a member name so that GetSettingAsEnum can parse it.
                    return FilterMode.Linear.ToString();

                case SettingsDataEnum.AkuWinCompatibility:
                case SettingsDataEnum.ProtectSettings:
                      // Lower case, matching what XmlConvert.ToBoolean accepts.
                      return "false";

                case SettingsDataEnum.LastActiveProtocol:
                    // Use new guid.empty
                    Guid g = Guid.Empty;
                    // The standard text form of Guid.Empty, which GetSettingAsGuid turns back into
                    // Guid.Empty.
                    return g.ToString();
                
                default:
                    return "";
            }
        }
    }
}
