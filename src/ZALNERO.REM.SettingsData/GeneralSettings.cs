/*
 * Holds the REM module's settings as one shared, lazily created object. LoadSettings records the
 * install path, then reads the factory file and the user file in that order through ReadSettings,
 * so user values override factory ones, and finally reads the region from the suite settings file.
 * Each settings file is schema-checked before it is loaded. Callers then read and change plain
 * in-memory properties. SaveSettings, SaveOnTopModeScreenSettings and the LastActiveProtocol
 * setter each reload UserSettings.xml, patch its elements and write it back, and none of them
 * writes the factory file. LoadSettings must run before any of these, because every file path is
 * built from the install path it stores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Drawing;

using ZenveNo.XmlTools;
using System.Linq;
using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;
using REMCommon.Overlay;




namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// It is responsible to read REM settings from hdd and provide it to related modules.
    /// 
    /// This is singleton class and Instace property is used for accessing it.
    /// 
    /// </summary>
    public class GeneralSettings
    {
        #region Public fields group

        #endregion
        #region Properties

        /// <summary>
        /// Fixed count exposed read-only through NumberOfFFTsForNoise; unlike most fields here it
        /// is neither read from nor written to a settings file.
        /// </summary>
        private const int numberOfFFTsForNoise = 30;

        /// <summary>
        /// The battery values here and below are compile-time constants behind read-only
        /// properties, so no settings file can change them.
        /// </summary>
        private const double batteryVoltage = 1.3;

        private const double batteryImpedance = 1;
        /// <summary>
        /// Stored as an int but handed out as a double by LinearizationLevel, so callers see 70.0.
        /// </summary>
        private const int linearizationLevel = 70;

        /// <summary>
        /// These defaults last only until ReadSettings runs. The in-situ values are read without a
        /// presence check and always overwritten, while the test-box loudspeaker keeps this value
        /// if neither file has a TestboxLoudspeaker element.
        /// </summary>
        private Loudspeaker insituLoudspeaker = Loudspeaker.Internal;
        private Loudspeaker testBoxLoudspeaker = Loudspeaker.Internal;
        private EarSide insituHeadset = EarSide.Both;

        /// <summary>
        /// ReadSettings reads WarbleModulationFrequency and WarbleFrequencyDeviation
        /// unconditionally, so after LoadSettings these two hold file values rather than these
        /// defaults.
        /// </summary>
        private double modulationRate = 25.0;
        private double frequencyDeviation = 3.0;

        /// <summary>
        /// ReadSettings writes this field directly rather than through the LastActiveProtocol
        /// property, whose setter would rewrite the user file during loading.
        /// </summary>
        private Guid lastActiveProtocol = Guid.Empty;
        /// <summary>
        /// Both ReadSettings and SaveSettings reset this to an empty string when the folder is
        /// missing or its .wav files can't be listed.
        /// </summary>
        private string soundFileFolder = "";
        /// <summary>
        /// Empty until LoadSettings stores the install path; the factory, user and suite file paths
        /// are all built by appending to it.
        /// </summary>
        private string applicationDataPath = "";

        /// <summary>
        /// Used until ReadSettings finds an OnTopModeWindowPosition element;
        /// SaveOnTopModeScreenSettings writes this and the size back to the user file.
        /// </summary>
        private XYPoint onTopModeLocation = new XYPoint(0, 0);
        /// <summary>
        /// Default on-top size; ReadSettings replaces it with 892 by 676 when dual-screen mode is
        /// on and the document just read had no Size element.
        /// </summary>
        private XYPoint onTopModeSize = new XYPoint(598, 676);

        /// <summary>
        /// Starts as the enum value -1; SaveSettings stores it as its integer, so an untouched
        /// state is saved as "-1".
        /// </summary>
        private REMCommon.IconItems iconState =
            (REMCommon.IconItems) (-1);
        /// <summary>
        /// Only ReadSettings changes this, from a BothEarMeasurementEnabled element; SaveSettings
        /// never writes it back.
        /// </summary>
        private bool bothEarMeasurementEnabled = true;

        /// <summary>
        /// Points into whichever document ReadSettings read last, normally the user document, which
        /// is why SaveSettings imports a copy before placing it in another document.
        /// </summary>
        private XmlElement reportTemplatesElement;
        private bool showAdvancedGridlines;
        /// <summary>
        /// Replaced as a whole when a file has an nHLeHL element; otherwise the list from an
        /// earlier read survives.
        /// </summary>
        private List<XYPoint> nHLeHL = new List<XYPoint>();

        /// <summary>
        /// Set only by LoadSuiteSettings, which also falls back to -1 on any read failure;
        /// GetShowAdvancedSettings compares it with RegionCode.FR.
        /// </summary>
        private RegionCode selectedRegion =
            (RegionCode) (-1);

        /// <summary>
        /// Derived from the install path in ReadSettings, never read from a file; null before the
        /// first read, then a path or an empty string.
        /// </summary>
        private string theICRAFileFolder;

        /// <summary>
        /// Has no public accessor; ReadSettings fills it from ProtectSettings and SaveSettings
        /// writes the same value back.
        /// </summary>
        private bool protectSettings;
        private bool autoColor;
        private bool alwaysShowProbeSelection = true;
        /// <summary>
        /// Backing field for the one object handed out by Instance.
        /// </summary>
        private static GeneralSettings instance;
        /// <summary>
        /// Fills itself from, and writes itself into, the same Settings element that ReadSettings
        /// and SaveSettings work on.
        /// </summary>
        private OverlayManager overlayManager = new OverlayManager();
        /// <summary>
        /// Callers can only read this; ReadSettings sets it, and it also decides the default on-top
        /// size.
        /// </summary>
        private bool runAsDualScreen;
        /// <summary>
        /// One slot per ShortcutType name, indexed by the enum's integer value; readonly fixes the
        /// array reference, not its entries.
        /// </summary>
        private readonly string[] shortcuts;
        private bool showMessageOnBothEarsSelected = true;

        private bool showFMTransparencySetupGuide = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so Instance is the only way to obtain the settings object.
        /// </summary>
        private GeneralSettings()
        {
            UseLineOutput = false;

            // Sizing by the number of names assumes ShortcutType values run from 0 to N-1 without
            // gaps; a member whose value is N or more would index past the end here and in
            // GetShortcut.
            int typeCount = Enum.GetNames(typeof (ShortcutType)).Length;
            shortcuts = new string[typeCount];

            // Every slot starts as an empty string, so a type without a default key yields ""
            // rather than null.
            for (int i = 0; i < shortcuts.Length; i++)
            {
                shortcuts[i] = "";
            }

            // Default function keys; F4 goes to no type, and these keys are neither read from nor
            // saved to the settings files.
            shortcuts[(int) ShortcutType.CyclePolarity] = "F2";
            shortcuts[(int) ShortcutType.MoveBoxPlot] = "F3";
            shortcuts[(int) ShortcutType.PerformTestAndContinue] = "F5";
            shortcuts[(int) ShortcutType.ToggleMarkersOnGraph] = "F6";
            shortcuts[(int) ShortcutType.ToggleOverlayAndIsoBand] = "F7";
            shortcuts[(int) ShortcutType.ToggleCurves] = "F8";
            shortcuts[(int) ShortcutType.PerformTestAndCancel] = "F9";
            shortcuts[(int) ShortcutType.PerformManualTest] = "F10";
            shortcuts[(int) ShortcutType.AbortTest] = "F11";
            shortcuts[(int) ShortcutType.PerformTestAndSave] = "F12";
        }

        #endregion

        #region Methods

        public static GeneralSettings Instance
        {
            get
            {
                // Created on first access. No file is read here, so until LoadSettings is called
                // the fields hold their coded defaults.
                if(instance == null)
                {
                    instance = new GeneralSettings();
                }

                return instance;
            }
        }

        #endregion

        #region Properties group

        public REMCommon.IconItems IconState
        {
            get
            {
                return iconState;
            }
            set
            {
                iconState = value;
            }
        }

        public int NumberOfFFTsForNoise
        {
            get
            {
                return numberOfFFTsForNoise;
            }
        }

        public string SoundFileFolder
        {
            get
            {
                return soundFileFolder;
            }
            set
            {
                soundFileFolder = value;
            }
        }

        public double BatteryVoltage
        {
            get
            {
                return batteryVoltage;
            }
        }

        public double LinearizationLevel
        {
            get
            {
                return linearizationLevel;
            }
        }

        public double BatteryImpedance
        {
            get
            {
                return batteryImpedance;
            }
        }

        public Loudspeaker InsituLoudspeaker
        {
            get
            {
                return insituLoudspeaker;
            }
            set
            {
                insituLoudspeaker = value;
            }
        }

        public Loudspeaker TestBoxLoudspeaker
        {
            get
            {
                return testBoxLoudspeaker;
            }
            set
            {
                testBoxLoudspeaker = value;
            }
        }

        /// <summary>
        /// Set to false by the constructor, then overwritten from the mandatory UseLineOutput
        /// element.
        /// </summary>
        public bool UseLineOutput { get; set; }

        public EarSide InsituHeadset
        {
            get
            {
                return insituHeadset;
            }
            set
            {
                insituHeadset = value;
            }
        }

        public double ModulationRate
        {
            get
            {
                return modulationRate;
            }
            set
            {
                modulationRate = value;
            }
        }

        public double FrequencyDeviation
        {
            get
            {
                return frequencyDeviation;
            }
            set
            {
                frequencyDeviation = value;
            }
        }

        /// <summary>
        /// Persisted under the element name ShowNoiseWarning, not under this property's name.
        /// </summary>
        public bool ShowWarning { get; set; }

        public bool AutoColor
        {
            get
            {
                return autoColor;
            }
            set
            {
                autoColor = value;
            }
        }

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

        public bool ShowAdvancedGridlines
        {
            get
            {
                return showAdvancedGridlines;
            }
            set
            {
                showAdvancedGridlines = value;
            }
        }

        public Guid LastActiveProtocol
        {
            get
            {
                return lastActiveProtocol;
            }
            set
            {
                // An empty Guid is ignored: the stored value stays and nothing is written.
                if (value != Guid.Empty)
                {
                    lastActiveProtocol = value;

                    // get the settings.xml.
                    XmlDocument xmlDoc = LoadREMSettingsFile(true);

                    try
                    {
                        XmlElement element =
                            XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                                       "/REMSettings/Settings/LastActiveProtocol");

                        // If the user file has no LastActiveProtocol element, the file is still
                        // saved, only without the new value, which then lives in memory alone.
                        if (element != null)
                        {
                            element.InnerXml = lastActiveProtocol.ToString();
                        }
                    }
                    catch (FileNotFoundException ex)
                    {
                        // Rethrown as a plain Exception that keeps only the message; the other
                        // methods in this class handle failures the same way.
                        throw new Exception(ex.Message);
                    }

                    try
                    {
                        // Writes the freshly loaded document back with only this one element
                        // changed.
                        SaveREMSettingsFile(xmlDoc);
                    }
                    catch (IOException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
            }
        }

        public string ICRAFileFolder
        {
            get
            {
                // Returns null before any ReadSettings call; afterwards it returns a path or an
                // empty string.
                return theICRAFileFolder;
            }
        }

        /// <summary>
        /// The install path given to LoadSettings. The module's own files are in its Rem folder.
        /// </summary>
        public string ApplicationDataPath
        {
            get
            {
                return applicationDataPath;
            }
        }

        public bool SupportAutoCalculation
        {
            get
            {
                // Fixed at false; no setting or file changes it.
                return false;
            }
        }

        public bool BothEarMeasurementEnabled
        {
            get
            {
                return bothEarMeasurementEnabled;
            }
        }

        public bool RunAsDualScreen
        {
            get
            {
                return runAsDualScreen;
            }
        }

        public void SaveOnTopModeScreenSettings()
        {
            // get the settings.xml.
            XmlDocument xmlDoc = LoadREMSettingsFile(true);
            // Works on the file, not on other in-memory state, so only the OnTopModeWindowPosition
            // part of the saved user file changes here.
            XmlElement element = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                                            "/REMSettings/Settings/OnTopModeWindowPosition");

            // if the OnTopModeWindowPosition not exist create a new one
            if (element == null)
            {
                // The new container is placed right after HiddenStimulusTypes; if that sibling is
                // absent, XmlNode.InsertAfter with a null reference node puts it first among the
                // Settings children.
                element = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                                     "/REMSettings/Settings");
                element.InsertAfter(XmlHelper.AddElement(element,
                                                         "OnTopModeWindowPosition"),
                                     XmlHelper.SelectSingleNode(element, "HiddenStimulusTypes"));

                // get the element again
                element = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                                     "/REMSettings/Settings/OnTopModeWindowPosition");
            }

            // Location is rebuilt rather than edited. RemoveAll drops the old X and Y children and
            // any attributes before fresh ones are added, so stale values never linger.
            if (XmlHelper.SelectSingleNode(element, "Location") == null)
            {
                XmlElement xmlLocation = XmlHelper.AddElement(element, "Location");
                // XmlConvert writes culture-invariant text, which matches the invariant
                // Double.Parse in ReadSettings; for example X = 12.5 is stored as "12.5" whatever
                // the UI culture is.
                XmlHelper.AddElement(xmlLocation, "X", XmlConvert.ToString(onTopModeLocation.X));
                XmlHelper.AddElement(xmlLocation, "Y", XmlConvert.ToString(onTopModeLocation.Y));
            }
            else
            {
                XmlElement xmlLocation = XmlHelper.SelectSingleNode(element, "Location");
                xmlLocation.RemoveAll();
                XmlHelper.AddElement(xmlLocation, "X", XmlConvert.ToString(onTopModeLocation.X));
                XmlHelper.AddElement(xmlLocation, "Y", XmlConvert.ToString(onTopModeLocation.Y));
            }

            element = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                                 "/REMSettings/Settings/OnTopModeWindowPosition");

            // if the OnTopModeWindowPosition not exist create a new one
            if (element == null)
            {
                element =
                    XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                               "/REMSettings/Settings");
                element.InsertAfter(XmlHelper.AddElement(element,
                                                         "OnTopModeWindowPosition"),
                                     XmlHelper.SelectSingleNode(element, "HiddenStimulusTypes"));

                // get the element again
                element = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                                     "/REMSettings/Settings/OnTopModeWindowPosition");
            }

            // Size gets the same rebuild-or-create treatment as Location, with values taken from
            // onTopModeSize.
            if (XmlHelper.SelectSingleNode(element, "Size") == null)
            {
                XmlElement xmlSize = XmlHelper.AddElement(element, "Size");
                XmlHelper.AddElement(xmlSize, "X", XmlConvert.ToString(onTopModeSize.X));
                XmlHelper.AddElement(xmlSize, "Y", XmlConvert.ToString(onTopModeSize.Y));
            }
            else
            {
                XmlElement xmlSize = XmlHelper.SelectSingleNode(element, "Size");
                xmlSize.RemoveAll();
                XmlHelper.AddElement(xmlSize, "X", XmlConvert.ToString(onTopModeSize.X));
                XmlHelper.AddElement(xmlSize, "Y", XmlConvert.ToString(onTopModeSize.Y));
            }

            // Only UserSettings.xml is written.
            SaveREMSettingsFile(xmlDoc);
        }

        public XYPoint OnTopModeScreenLocation
        {
            get
            {
                return onTopModeLocation;
            }
            // Setting the location only changes memory; SaveOnTopModeScreenSettings must run for
            // it to reach the file.
            set
            {
                onTopModeLocation = value;
            }
        }

        public XYPoint OnTopModeScreenSize
        {
            get
            {
                return onTopModeSize;
            }
            set
            {
                onTopModeSize = value;
            }
        }

        public RecordingMethod MaximumSweepResolution { get; set; }

        public RecordingMethod DefaultSweepResolution { get; set; }

        public List<XYPoint> Correction_nHLeHL
        {
            get
            {
                return nHLeHL;
            }
            // The list must not be null when SaveSettings runs, because it is iterated there to
            // write one nHLeHLValue per point.
            set
            {
                nHLeHL = value;
            }
        }

        public bool AlwaysShowProbeSelection
        {
            get
            {
                return alwaysShowProbeSelection;
            }
            set
            {
                alwaysShowProbeSelection = value;
            }
        }

        public string[] Shortcuts
        {
            get
            {
                // Hands out the live array, so a caller who writes an entry changes what
                // GetShortcut returns for everyone.
                return shortcuts;
            }
        }

        public OverlayManager OverlayManager
        {
            get
            {
                return overlayManager;
            }
            // Swapping the manager changes which object ReadSettings loads into and SaveSettings
            // writes from.
            set
            {
                overlayManager = value;
            }
        }

        /// <summary>
        /// Neither licence flag is read from a settings file here; callers set both, and HasLicense
        /// combines them.
        /// </summary>
        public bool HasREMLicense { get; set; }

        public bool HasVSPMLicense { get; set; }

        public bool ShowMessageOnBothEarsSelected
        {
            get
            {
                return showMessageOnBothEarsSelected;
            }
            set
            {
                showMessageOnBothEarsSelected = value;
            }
        }

        public bool ShowFMTransparencySetupGuide
        {
            get
            {
                return showFMTransparencySetupGuide;
            }
            set
            {
                showFMTransparencySetupGuide = value;
            }
        }

        #endregion

        #region Private Fields group

        #endregion

        #region Public Methods

        /// <summary>
        /// load file application main settings file.
        /// 
        /// reading process:
        ///     load factory setting,
        ///     load user setting and overwrite loaded setting comming from factory.
        /// </summary>
        /// <returns></returns>
        public bool LoadSettings(string dataPath)
        {
            // This has to be stored first, because LoadREMSettingsFile and LoadSuiteSettings build
            // every path from it.
            applicationDataPath = dataPath;

            // Factory first, then user, through the same ReadSettings. The user pass overwrites
            // every unguarded value and any optional value its file contains, so an optional
            // setting missing from UserSettings.xml keeps its factory value.
            XmlDocument factorySetting = LoadREMSettingsFile(false);
            ReadSettings(factorySetting);

            // Either load throws a plain Exception for a missing, invalid or unreadable file. That
            // exception propagates out of LoadSettings, so the method never returns false.
            XmlDocument userSetting = LoadREMSettingsFile(true);
            ReadSettings(userSetting);

            // The region comes last and from a separate file; any failure there is absorbed inside
            // LoadSuiteSettings.
            LoadSuiteSettings();

            return true;
        }

        /// <summary>
        /// Loads the settings in SuiteSettings
        /// </summary>
        public void LoadSuiteSettings()
        {
            try
            {
                var suiteSettings = new XmlDocument();
                // SuiteSettings.xml is looked for directly in the install path, not in its Rem
                // subfolder; when the file is absent, selectedRegion keeps whatever value it had.
                if (File.Exists(applicationDataPath + "\\SuiteSettings.xml"))
                {
                    suiteSettings.Load(applicationDataPath + "\\SuiteSettings.xml");


                    // The lookup is relative to the root element, so SelectedRegion must be a
                    // direct child of it.
                    XmlElement element =
                        XmlHelper.SelectSingleNode(suiteSettings.DocumentElement,
                                                   "SelectedRegion");

                    // if the SelectedRegion value exists, set the value
                    if (element != null)
                    {
                        // Enum.Parse here is case-sensitive and also accepts a numeric string; for
                        // example "FR" gives RegionCode.FR.
                        selectedRegion = (RegionCode) Enum.Parse(typeof (RegionCode), element.InnerText);
                    }
                }
            }
            catch
            {
                // Any failure, from unreadable XML to text that names no RegionCode, resets the
                // region to -1, which GetShowAdvancedSettings treats like any region other than
                // FR.
                selectedRegion = (RegionCode) (-1);
            }
        }

        /// <summary>
        /// Save user defined settings
        /// </summary>
        public void SaveSettings()
        {
            // get the settings.xml.
            XmlDocument xmlDoc = LoadREMSettingsFile(true);

            // Starts from the schema-checked user file, so elements this method doesn't touch are
            // saved exactly as they were.
            try
            {
                XmlElement settingsHead =
                    XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings");

                // A document without a Settings element is left unchanged but is still saved
                // below.
                if (settingsHead != null)
                {
                    // Each ReplaceChild puts a freshly built element where the old one stood,
                    // which keeps element order. These are the elements ReadSettings reads without
                    // a presence check.
                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "WarbleModulationFrequency",
                                                                   XmlConvert.ToString(ModulationRate)),
                        XmlHelper.SelectSingleNode(settingsHead, "WarbleModulationFrequency"));

                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "WarbleFrequencyDeviation",
                                                                   XmlConvert.ToString(FrequencyDeviation)),
                        XmlHelper.SelectSingleNode(settingsHead, "WarbleFrequencyDeviation"));

                    // Enum ToString writes the member name, which the case-sensitive Enum.Parse in
                    // ReadSettings reads back.
                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "InsituHeadset",
                                                                   InsituHeadset.ToString()),
                        XmlHelper.SelectSingleNode(settingsHead, "InsituHeadset"));

                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "InsituLoudspeaker",
                                                                   InsituLoudspeaker.ToString()),
                        XmlHelper.SelectSingleNode(settingsHead, "InsituLoudspeaker"));

                    // TestboxLoudspeaker is optional; when it is missing, it is inserted right
                    // after InsituLoudspeaker.
                    if (XmlHelper.SelectSingleNode(settingsHead, "TestboxLoudspeaker") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "TestboxLoudspeaker",
                                                                      TestBoxLoudspeaker.ToString()),
                                                 XmlHelper.SelectSingleNode(settingsHead, "InsituLoudspeaker"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "TestboxLoudspeaker",
                                                                       TestBoxLoudspeaker.ToString()),
                                                  XmlHelper.SelectSingleNode(settingsHead, "TestboxLoudspeaker"));
                    }
                    
                    // Booleans are lower-cased because XmlConvert.ToBoolean in ReadSettings
                    // accepts only "true", "false", "1" or "0"; bool.ToString gives "True", which
                    // it would reject with a FormatException.
                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "UseLineOutput",
                                                                   UseLineOutput.ToString().ToLower()),
                                              XmlHelper.SelectSingleNode(settingsHead, "UseLineOutput"));

                    // ShowWarning is stored under the element name ShowNoiseWarning, which is the
                    // name ReadSettings reads.
                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "ShowNoiseWarning",
                                                                   ShowWarning.ToString().ToLower()),
                                              XmlHelper.SelectSingleNode(settingsHead,
                                                                         "ShowNoiseWarning"));

                    // Writes the in-memory protocol, which the LastActiveProtocol setter may
                    // already have saved on its own.
                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "LastActiveProtocol",
                                                                   LastActiveProtocol.ToString()),
                                              XmlHelper.SelectSingleNode(settingsHead,
                                                                         "LastActiveProtocol"));

                    // The folder is checked again before saving. A missing folder, or one whose
                    // .wav files can't be listed, is saved as an empty string, and the property is
                    // cleared as well.
                    if (!Directory.Exists(SoundFileFolder))
                    {
                        SoundFileFolder = "";
                    }
                    else
                    {
                        try
                        {
                            // The returned file list is discarded; only whether the call throws
                            // matters.
                            Directory.GetFiles(SoundFileFolder, "*.wav");
                        }
#pragma warning disable 168
                        catch (Exception ex)
#pragma warning restore 168
                        {
                            SoundFileFolder = "";
                        }
                    }

                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "SoundFileFolder",
                                                                   SoundFileFolder),
                                              XmlHelper.SelectSingleNode(settingsHead,
                                                                         "SoundFileFolder"));

                    // protectSettings has no setter, so this writes back the value ReadSettings
                    // found.
                    settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                   "ProtectSettings",
                                                                   protectSettings.ToString().ToLower()),
                                              XmlHelper.SelectSingleNode(settingsHead,
                                                                         "ProtectSettings"));

                    if (XmlHelper.SelectSingleNode(settingsHead, "ShowAdvancedGridlines ") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "ShowAdvancedGridlines",
                                                                      ShowAdvancedGridlines.ToString().ToLower()),
                                                 XmlHelper.SelectSingleNode(settingsHead,
                                                                            "ProtectSettings"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "ShowAdvancedGridlines",
                                                                       ShowAdvancedGridlines.ToString().ToLower()),
                                                  XmlHelper.SelectSingleNode(settingsHead,
                                                                             "ShowAdvancedGridlines"));                        
                    }

                    // The icon state is written as its integer, for example "-1" when unset. When
                    // the element is inserted, it goes after CurveLabelsMovable, or first if that
                    // element is absent.
                    if (XmlHelper.SelectSingleNode(settingsHead, "IconState ") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "IconState",
                                                                      ((int) iconState).ToString()),
                                                 XmlHelper.SelectSingleNode(settingsHead,
                                                                            "CurveLabelsMovable"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "IconState",
                                                                       ((int) iconState).ToString()),
                                                  XmlHelper.SelectSingleNode(settingsHead,
                                                                             "IconState"));
                    }

                    // When the element is inserted, AutoColor is placed right after IconState.
                    if (XmlHelper.SelectSingleNode(settingsHead, "AutoColor ") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "AutoColor",
                                                                      autoColor.ToString().ToLower()),
                                                 XmlHelper.SelectSingleNode(settingsHead, "IconState"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "AutoColor",
                                                                       autoColor.ToString().ToLower()),
                                                  XmlHelper.SelectSingleNode(settingsHead,
                                                                             "AutoColor"));
                    }

                    // ImportNode with deep set to true copies the whole templates subtree into
                    // this document, because the stored element belongs to the document
                    // ReadSettings loaded. The copy then takes the old ReportTemplates element's
                    // place.
                    XmlNode reportTemplates = xmlDoc.ImportNode(reportTemplatesElement, true);
                    settingsHead.ReplaceChild(reportTemplates,
                                              XmlHelper.SelectSingleNode(settingsHead,
                                                                         "ReportTemplates"));

                    // nHLeHL is created when missing and then emptied, so the saved list always
                    // mirrors memory. For example, two points give two nHLeHLValue children, each
                    // holding X and Y.
                    XmlElement node = XmlHelper.SelectSingleNode(settingsHead, "nHLeHL");
                    if (node == null)
                    {
                        node = XmlHelper.AddElement(settingsHead, "nHLeHL");
                    }
                    node.RemoveAll();
                    
                    foreach (XYPoint point in nHLeHL)
                    {
                        XmlElement theElement = XmlHelper.AddElement(node, "nHLeHLValue");
                        XmlHelper.AddElement(theElement, "X", XmlConvert.ToString(point.X));
                        XmlHelper.AddElement(theElement, "Y", XmlConvert.ToString(point.Y));
                    }

                    // When the element is absent, it is inserted directly after nHLeHL.
                    if (XmlHelper.SelectSingleNode(settingsHead, "AlwaysShowProbeSelection ") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "AlwaysShowProbeSelection",
                                                                      AlwaysShowProbeSelection.ToString().ToLower()),
                                                 XmlHelper.SelectSingleNode(settingsHead,
                                                                            "nHLeHL"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "AlwaysShowProbeSelection",
                                                                       AlwaysShowProbeSelection.ToString().ToLower()),
                                                  XmlHelper.SelectSingleNode(settingsHead,
                                                                             "AlwaysShowProbeSelection"));                        
                    }

                    // When the element is absent, it is inserted directly after
                    // AlwaysShowProbeSelection.
                    if (XmlHelper.SelectSingleNode(settingsHead, "ShowFMTransparencySetupGuide ") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "ShowFMTransparencySetupGuide",
                                                                      ShowFMTransparencySetupGuide.ToString()
                                                                                                  .ToLower()),
                                                 XmlHelper.SelectSingleNode(settingsHead, "AlwaysShowProbeSelection"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "ShowFMTransparencySetupGuide",
                                                                       ShowFMTransparencySetupGuide.ToString().
                                                                           ToLower()),
                                                  XmlHelper.SelectSingleNode(settingsHead,
                                                                             "ShowFMTransparencySetupGuide"));
                                                
                    }

                    // This also goes directly after nHLeHL. If both elements are new,
                    // ShowMessageOnBothEarsSelected ends up between nHLeHL and
                    // AlwaysShowProbeSelection.
                    if (XmlHelper.SelectSingleNode(settingsHead, "ShowMessageOnBothEarsSelected ") == null)
                    {
                        settingsHead.InsertAfter(XmlHelper.AddElement(settingsHead,
                                                                      "ShowMessageOnBothEarsSelected",
                                                                      ShowMessageOnBothEarsSelected.ToString(CultureInfo.InvariantCulture)
                                                                                                  .ToLower()),
                                                 XmlHelper.SelectSingleNode(settingsHead, "nHLeHL"));
                    }
                    else
                    {
                        settingsHead.ReplaceChild(XmlHelper.AddElement(settingsHead,
                                                                       "ShowMessageOnBothEarsSelected",
                                                                       ShowMessageOnBothEarsSelected.ToString(CultureInfo.InvariantCulture).
                                                                           ToLower()),
                                                  XmlHelper.SelectSingleNode(settingsHead,
                                                                             "ShowMessageOnBothEarsSelected"));
                                                
                    }
                    // The overlay manager writes its own part of the Settings element after all
                    // the plain values.
                    overlayManager.GetAsXML(settingsHead);
                }
            }
            catch (FileNotFoundException ex)
            {
                // Only FileNotFoundException is rewrapped here; other exceptions from the edits
                // propagate with their own type.
                throw new Exception(ex.Message);
            }

            // save the xmlDoc file
            try
            {
                // Only UserSettings.xml is written; the factory file is never changed.
                SaveREMSettingsFile(xmlDoc);
            }
            catch (IOException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public string GetShortcut(ShortcutType shortcutType)
        {
            // Indexes by the enum's integer value. For example,
            // GetShortcut(ShortcutType.AbortTest) gives "F11" unless a caller has changed the
            // array, and an unassigned type gives "".
            return shortcuts[(int) shortcutType];
        }

        public bool HasLicense(REMTestType testType)
        {
            // Trace with only the VSPM licence: ANSI_PURE_TONE is true, SWEEPTEST_SSR is false,
            // LIVE_SPEECH_MAPPING is true, and any unlisted type is false.
            switch (testType)
            {
                case REMTestType.ANSI_PURE_TONE:
                    // Equivalent to HasREMLicense || HasVSPMLicense, so either licence enables
                    // pure-tone tests.
                    return HasREMLicense ? true : HasVSPMLicense;
                
                case REMTestType.SWEEPTEST_LOGARITHMIC_SWEEP:

                case REMTestType.SWEEPTEST_SSR:

                case REMTestType.SPEECH_STIMULUS_TEST:

                case REMTestType.SPEECH_INTELLIGIBLITY_INDEX:
                
                case REMTestType.REAL_EAR_SPEECH_TEST:
                                        
                case REMTestType.ANSI_MULTI_FREQUENCY:
                    // Sweep, speech, speech-intelligibility and multi-frequency tests need the REM
                    // licence; VSPM alone doesn't enable them.
                    return HasREMLicense;

                case REMTestType.REAL_EAR_SSPL_90_HARMONIC:
                
                case REMTestType.REAL_EAR_SSPL_90_INTERMODULATION:

                case REMTestType.REAL_EAR_FITTING:
                
                case REMTestType.REAL_EAR_AIDED_RESPONSE:
                
                case REMTestType.REAL_EAR_COMPRESSION:

                case REMTestType.REAL_EAR_AUTO_NFMTC:
                    // The real-ear SSPL, fitting, aided, compression and NFMTC tests also need the
                    // REM licence alone.
                    return HasREMLicense;

                case REMTestType.REAL_EAR_UNAIDED_RESPONSE:
                    // Like pure tone, the unaided response is enabled by either licence.
                    return HasREMLicense || HasVSPMLicense;

                case REMTestType.SPEECH_MAPPING:

                case REMTestType.LIVE_SPEECH_MAPPING:
                    // Speech mapping needs the VSPM licence; REM alone doesn't enable it.
                    return HasVSPMLicense;
            }
            // Any test type not listed above is treated as unlicensed.
            return false;
        }

        #endregion

        #region Private Methods group

        /// <summary>
        /// read REM application settings from provided xml document.
        /// </summary>
        /// <param name="xmlDoc">valid REM setting xml document.</param>
        private void ReadSettings(XmlDocument xmlDoc)
        {
            try
            {
                // Uses an absolute path from the document root. A document without
                // REMSettings/Settings is skipped entirely, so every field keeps its earlier
                // value.
                XmlElement settingsHead =
                    XmlHelper.SelectSingleNode(xmlDoc.DocumentElement,
                                               "/REMSettings/Settings");

                if (settingsHead != null)
                {
                    //// mandatory settings - read it alwaqys
                    ModulationRate =
                        XmlConvert.ToDouble(
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "WarbleModulationFrequency").
                                                       InnerText);
                    FrequencyDeviation =
                        XmlConvert.ToDouble(
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "WarbleFrequencyDeviation").
                                                       InnerText);
                    // ignoreCase is false, so "Both" parses to EarSide.Both while "both" throws.
                    InsituHeadset =
                        (EarSide)
                        Enum.Parse(typeof (EarSide),
                                   XmlHelper.SelectSingleNode(settingsHead,
                                                              "InsituHeadset").InnerText,
                                                              false);
                                                              
                    InsituLoudspeaker =
                        (Loudspeaker)
                        Enum.
                            Parse(typeof (Loudspeaker),
                                  XmlHelper.SelectSingleNode(settingsHead,
                                                             "InsituLoudspeaker").
                                                             InnerText);

                    // The test-box loudspeaker is optional; when the element is absent, the value
                    // from the earlier pass or the field default stays.
                    if (XmlHelper.SelectSingleNode(settingsHead, "TestboxLoudspeaker") != null)
                    {
                        TestBoxLoudspeaker =
                            (Loudspeaker)
                            Enum.
                                Parse(typeof (Loudspeaker),
                                      XmlHelper.SelectSingleNode(settingsHead,
                                                                 "TestboxLoudspeaker").
                                                                 InnerText);
                    }

                    // The lower-case "true" or "false" written by SaveSettings is what
                    // XmlConvert.ToBoolean accepts here.
                    UseLineOutput =
                        XmlConvert.ToBoolean(
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "UseLineOutput").InnerText);

                    ShowWarning =
                        XmlConvert.ToBoolean(
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "ShowNoiseWarning").InnerText);

                    // The folder text is taken as stored and validated further down.
                    SoundFileFolder =
                        XmlHelper.SelectSingleNode(settingsHead,
                                                   "SoundFileFolder").InnerText;

                    // Once the position element exists, Location and its X and Y children are
                    // required. They are parsed with the invariant culture to match the XmlConvert
                    // text that SaveOnTopModeScreenSettings writes.
                    if (XmlHelper.SelectSingleNode(settingsHead,
                                                   "OnTopModeWindowPosition") != null)
                    {
                        XmlElement location =
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "OnTopModeWindowPosition/Location");
                        var loc = new XYPoint
                                      {
                                          X =
                                              Double.Parse(XmlHelper.SelectSingleNode(location, "X").InnerText,
                                                           CultureInfo.InvariantCulture),
                                          Y =
                                              Double.Parse(XmlHelper.SelectSingleNode(location, "Y").InnerText,
                                                           CultureInfo.InvariantCulture)
                                      };

                        onTopModeLocation = loc;
                    }

                    // Records whether this document had its own Size element; only that, together
                    // with the dual-screen flag, decides the default size below.
                    bool sizeNodeExists = false;

                    if (XmlHelper.SelectSingleNode(settingsHead,
                                                   "OnTopModeWindowPosition/Size") != null)
                    {
                        XmlElement sizeElement =
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "OnTopModeWindowPosition/Size");
                        var size = new XYPoint
                                      {
                                          X =
                                              Double.Parse(
                                                  XmlHelper.SelectSingleNode(sizeElement, "X").InnerText,
                                                  CultureInfo.InvariantCulture),
                                          Y =
                                              Double.Parse(
                                                  XmlHelper.SelectSingleNode(sizeElement, "Y").InnerText,
                                                  CultureInfo.InvariantCulture)
                                      };

                        onTopModeSize = size;

                        sizeNodeExists = true;
                    }

                    // The same folder check SaveSettings runs: a missing folder, or one whose .wav
                    // files can't be listed, becomes an empty string.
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
#pragma warning disable 168
                        catch (Exception ex)
#pragma warning restore 168
                        {
                            SoundFileFolder = "";
                        }
                    }

                    // The folder sits beside the install folder. For an install path P\Data, the
                    // result is P\Data\..\Common\REMSoundfiles, which is P\Common\REMSoundfiles.
                    theICRAFileFolder = applicationDataPath + "\\..\\Common\\REMSoundfiles";

                    // The same existence and .wav listing check as for the sound folder; on
                    // failure the path becomes an empty string.
                    if (!Directory.Exists(theICRAFileFolder))
                    {
                        theICRAFileFolder = "";
                    }
                    else
                    {
                        try
                        {
                            Directory.GetFiles(theICRAFileFolder, "*.wav");
                        }
#pragma warning disable 168
                        catch (Exception ex)
#pragma warning restore 168
                        {
                            theICRAFileFolder = "";
                        }
                    }
                    
                    protectSettings =
                        XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(settingsHead,
                                                                        "ProtectSettings").InnerText);

                    // gets the report templates element.
                    reportTemplatesElement = XmlHelper.SelectSingleNode(settingsHead,
                                                                        "ReportTemplates");
                    
                    // From here on, elements are optional. Each one overwrites its field only when
                    // present, so on the user pass an absent element keeps the factory value.
                    if (XmlHelper.SelectSingleNode(settingsHead, "ShowAdvancedGridlines") != null)
                    {
                        showAdvancedGridlines =
                            XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(settingsHead,
                                                                            "ShowAdvancedGridlines").InnerText);
                    }

                    // Read as an integer and cast, which mirrors the integer SaveSettings writes;
                    // for example "2" becomes (IconItems)2.
                    if (XmlHelper.SelectSingleNode(settingsHead, "IconState") != null)
                    {
                        iconState =
                            (REMCommon.IconItems)
                            XmlConvert.ToInt32(XmlHelper.SelectSingleNode(settingsHead,
                                                                          "IconState").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(settingsHead, "AutoColor") != null)
                    {
                        autoColor =
                            XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(settingsHead,
                                                                            "AutoColor").InnerText);
                    }
                    // Only this method ever sets the both-ear flag; SaveSettings doesn't write it.
                    if (XmlHelper.SelectSingleNode(settingsHead,
                                                   "BothEarMeasurementEnabled") != null)
                    {
                        bothEarMeasurementEnabled =
                            XmlConvert.ToBoolean(
                                XmlHelper.SelectSingleNode(settingsHead,
                                                           "BothEarMeasurementEnabled").
                                    InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(settingsHead,
                                                   "RunAsDualScreen") != null)
                    {
                        runAsDualScreen =
                            XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(settingsHead,
                                                                            "RunAsDualScreen").
                                                               InnerText);
                    }

                    // Trace: the factory file has no Size and dual-screen is off, so the size
                    // stays at its default. The user file then sets RunAsDualScreen to true
                    // without a Size, giving 892 by 676. A Size element in the same document
                    // always wins over this default.
                    if (!sizeNodeExists && runAsDualScreen)
                    {
                        onTopModeSize = new XYPoint(892, 676);
                    }

                    // read LastActiveProtocol
                    lastActiveProtocol =
                        new Guid(
                            XmlHelper.SelectSingleNode(settingsHead,
                                                       "LastActiveProtocol").InnerText);

                    // ReadValue receives the current value, so on the user pass it is handed
                    // whatever the factory pass produced.
                    MaximumSweepResolution =
                        XmlHelper.ReadValue(settingsHead,
                                            "MaximumSweepResolution",
                                            MaximumSweepResolution);

                    DefaultSweepResolution =
                        XmlHelper.ReadValue(settingsHead,
                                            "DefaultSweepResolution",
                                            DefaultSweepResolution);

                    // A present nHLeHL element replaces the whole list, even with an empty one
                    // when it has no children.
                    if (XmlHelper.SelectSingleNode(settingsHead, "nHLeHL") != null)
                    {
                        nHLeHL = new List<XYPoint>();

                        XmlElement node = XmlHelper.SelectSingleNode(settingsHead, "nHLeHL");
                        // Each nHLeHLValue child becomes one point, with X and Y parsed
                        // invariantly; for example X "250" and Y "1.5" give the point (250, 1.5).
                        foreach (XmlElement childNode in XmlHelper.SelectNodes(node, "nHLeHLValue"))
                        {
                            var theNHLeHL = new XYPoint
                                                {
                                                    X =
                                                        Double.Parse(XmlHelper.SelectSingleNode(childNode, "X").InnerText,
                                                                     CultureInfo.InvariantCulture),
                                                    Y =
                                                        Double.Parse(XmlHelper.SelectSingleNode(childNode, "Y").InnerText,
                                                                     CultureInfo.InvariantCulture)
                                                };

                            nHLeHL.Add(theNHLeHL);
                        }
                    }
                        
                    if (XmlHelper.SelectSingleNode(settingsHead, "AlwaysShowProbeSelection") != null)
                    {
                        alwaysShowProbeSelection =
                            XmlConvert.ToBoolean(
                                XmlHelper.SelectSingleNode(settingsHead,
                                                           "AlwaysShowProbeSelection").
                                    InnerText);
                    }
                    if(XmlHelper.SelectSingleNode(settingsHead, "ShowFMTransparencySetupGuide") != null)
                    {
                        ShowFMTransparencySetupGuide =
                            XmlConvert.ToBoolean(
                                XmlHelper.SelectSingleNode(settingsHead, "ShowFMTransparencySetupGuide").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(settingsHead, "ShowMessageOnBothEarsSelected") != null)
                    {
                        ShowMessageOnBothEarsSelected =
                            XmlConvert.ToBoolean(
                                XmlHelper.SelectSingleNode(settingsHead,
                                                           "ShowMessageOnBothEarsSelected").
                                    InnerText);
                    }

                    // The overlay manager reads on both passes, after all plain values, from the
                    // same Settings element.
                    overlayManager.LoadFromXML(settingsHead);

                }
            }
            catch (FileNotFoundException ex)
            {
                // Only a FileNotFoundException is rewrapped; parse failures and missing mandatory
                // elements propagate with their own exception types.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// All application settings in one file. There are two file for it.
        /// 
        /// custom user setting file name(can change setting) is:
        /// 
        ///     UserSettings.xml
        ///
        /// factory setting(read only and application can not change it) file name is:
        /// 
        ///     FactorySettings.xml
        /// 
        /// both of xml file validated by the REMSettings.xsd file.
        /// 
        /// </summary>
        /// <param name="userSettings">
        /// if true get user settings file othersice factory setting file.
        /// 
        /// </param>
        /// <returns>
        /// return valid REM settings xml document.
        /// 
        /// </returns>
        private XmlDocument LoadREMSettingsFile(bool userSettings)
        {
            // Example: with the install path P, this yields P\Rem\UserSettings.xml or
            // P\Rem\FactorySettings.xml.
            var path = userSettings ? "UserSettings.xml" : "FactorySettings.xml";
            var settingsDocument = new XmlDocument();

            try
            {
                // Both files are checked against the same REMSettings.xsd in the Rem folder before
                // anything is loaded.
                var validator = new XmlValidator(applicationDataPath + "\\Rem\\" + path,
                                                 applicationDataPath + "\\Rem\\REMSettings.xsd");
                if (!validator.Validate())
                {
                    // Only the first validation error is put into the message.
                    throw new InvalidDataException(String.Format("Error validating settings ({0})): {1}", path,
                                                                 validator.GetErrors()[0]));
                }

                // The validated file is loaded from disk again into the returned document.
                settingsDocument.Load(applicationDataPath + "\\Rem\\" + path);
            }
            catch (InvalidDataException ex)
            {
                // All three catch blocks turn the failure into a plain Exception that carries only
                // the message, so callers can't tell a validation error from a missing file by its
                // type.
                throw new Exception(ex.Message);
            }
            catch (FileNotFoundException ex)
            {
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return settingsDocument;
        }

        /// <summary>
        /// Save user defined REM settings
        /// </summary>
        private void SaveREMSettingsFile(XmlDocument xmlDoc)
        {
            // Always targets UserSettings.xml, whichever file the document was loaded from.
            try
            {
                // save the UserSettings.xml
                xmlDoc.Save(applicationDataPath + "\\Rem\\UserSettings.xml");
            }
            catch (FileNotFoundException ex)
            {
                // Every exception, whatever its kind, is rethrown as a plain Exception carrying
                // only the message.
                throw new Exception(ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion


        public bool GetShowAdvancedSettings()
        {
            // Only the French region hides the advanced settings. Any other region, including the
            // -1 set on a suite read failure or left when no region was found, gives true.
            if (selectedRegion == RegionCode.FR)
            {
                return false;
            }

            return true;
        }
    }
}
