/*
 * Holds a single process-wide set of user settings, kept in UserSettings.xml under the install
 * path's Hit folder, plus a region code and a module-selection flag kept in SuiteSettings.xml
 * directly under the install path. LoadSettings must run first, because it stores the install path
 * that every file path here is built from. Every read of the user file validates it against
 * HITSettings.xsd and then rereads the suite file, so the region and the flag are refreshed each
 * time. SaveSettings writes the flag to the suite file, rereads the validated user document, swaps
 * in the current field values and saves it. Setting LastActiveProtocol writes that one element
 * straight away.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralHardware.HitRem;
using System.Globalization;

namespace ZALNERO.HIT.SettingsData
{
    /// <summary>
    /// Summary description for Settings
    /// </summary>
    public class GeneralSettings
    {
        /// <summary>
        /// Created once when the type is initialized, and the private constructor stops any other
        /// instance. Every field keeps its default below until LoadSettings runs.
        /// </summary>
        public static readonly GeneralSettings Instance = new GeneralSettings();

        private GeneralSettings() { }
        #region private methods
        /// <summary>
        /// Validates and loads the user settings file.
        /// </summary>
        /// <returns></returns>
        private XmlDocument LoadHITSettingsFile()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTD references are not fetched while the
            // file loads.
            xmlDoc.XmlResolver = null;
            try
            {
                // Both paths depend on applicationRootPath, which is empty until LoadSettings sets
                // it. Validation runs before the load, so a file that breaks the schema never
                // reaches xmlDoc.
                ZenveNo.XmlTools.XmlValidator vald = new XmlValidator(applicationRootPath + "\\Hit\\UserSettings.xml", applicationRootPath + "\\Hit\\HITSettings.xsd");
                if (vald.Validate() == false)
                {
                    // Only the first validation error is put into the message.
                    throw new InvalidDataException("Error validating settings (UserSettings.xml): " + vald.GetErrors()[0]);
                }
                xmlDoc.Load(applicationRootPath + "\\Hit\\UserSettings.xml");
                // The suite file is reread on every call, so LoadSettings, SaveSettings and the
                // LastActiveProtocol setter each refresh selectedRegion and
                // setHITasSelectedModuleViaIMC from disk.
                LoadSuiteSettings();
            }
            catch (InvalidDataException ide)
            {
                // The exception is rethrown as a plain Exception that carries only the message, so
                // callers see Exception rather than InvalidDataException.
                throw new Exception(ide.Message);
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            return xmlDoc;
        }

        private void SaveHITSettingsFile(XmlDocument xmlDoc)
        {
            try
            {
                // The document is written over the existing file without validating it. The next
                // load runs it through the schema again.
                xmlDoc.Save(applicationRootPath + "\\Hit\\UserSettings.xml");
            }
            catch (FileNotFoundException) // Save
            {
                throw;
            }
            catch (System.UnauthorizedAccessException) // Save
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void LoadSuiteSettings()
        {
            // If SuiteSettings.xml is missing, both values stay as they were. Any failure, such as
            // malformed XML or an unknown region name, resets only selectedRegion to Undefined.
            // The flag keeps whatever value it held before the failure.
            try
            {
                XmlDocument suiteSettings = new XmlDocument();
                suiteSettings.XmlResolver = null;
                if (File.Exists(applicationRootPath + "\\SuiteSettings.xml"))
                {
                    suiteSettings.Load(applicationRootPath + "\\SuiteSettings.xml");

                    XmlElement selectedRegionElem = XmlHelper.SelectSingleNode(suiteSettings.DocumentElement, "SelectedRegion");
                    if (selectedRegionElem != null)
                    {
                        // Enum.Parse is case-sensitive for names, and unmatched text throws into
                        // the catch below.
                        selectedRegion = (RegionCode)Enum.Parse(typeof(RegionCode), selectedRegionElem.InnerText);
                    }
                    XmlElement isSelectedViaIMEelem = XmlHelper.SelectSingleNode(suiteSettings.DocumentElement, "HITmoduleAsSelectedViaIMC");
                    if (isSelectedViaIMEelem != null)
                    {
                        // Convert.ToBoolean accepts "true" or "false" in any case. Other text
                        // throws and is handled by the catch below.
                        this.setHITasSelectedModuleViaIMC = Convert.ToBoolean(isSelectedViaIMEelem.InnerText);
                    }
                }

            }
            catch
            {
                // An Undefined region makes GetShowAdvancedSettings return true.
                selectedRegion = RegionCode.Undefined;
            }

        }



        #endregion

        #region properties
        private bool showNoiseWarning = false;
        private bool showLimitWarning = false;
        private bool autocolor = false;
        private bool passwordProtect = false;
        /// <summary>
        /// These defaults stay in effect when the Settings element is absent, and for optional
        /// elements that the file leaves out.
        /// </summary>
        private double modulationRate = 25;
        private double frequencyDeviation = 3;
        private int numberOfFFTs = 50;
        private int numberOfFFTsForNoise = 50;
        private int longTermAveragingTime = 120;
        private Guid lastActiveProtocol = Guid.Empty;
        private bool showSkullSetUpGuide = true;
        private string soundFileFolder = "";
        /// <summary>
        /// Only userDefinedBatteries is read from and written to the user file. The standard list
        /// comes from BatterySimulatorList.
        /// </summary>
        private BatterySimulatorList standardBatteries = new BatterySimulatorList();
        private List<BatterySimulatorType> userDefinedBatteries = new List<BatterySimulatorType>();
        private bool showAdvancedGridlines = false;
        private bool curveLabelsMovable = false;
        /// <summary>
        /// Set by LoadSettings to a node inside the document it loaded, or by a caller.
        /// SaveSettings imports it into the freshly loaded document.
        /// </summary>
        XmlElement reportTemplatesElement = null;
        OutputTransducer outputTransducer = OutputTransducer.Internal;
        InputTransducer refMic = InputTransducer.Reference;
        InputTransducer coupler = InputTransducer.Coupler;
        bool setHITasSelectedModuleViaIMC = false;
        private RegionCode selectedRegion = RegionCode.Undefined;
        /// <summary>
        /// Assigned only in LoadSettings. Every file path in this class is built on it.
        /// </summary>
        string applicationRootPath = "";
        bool runAsDualScreen = false;
        /// <summary>
        /// Never changed in this class. LinearizationLevel returns it widened to double.
        /// </summary>
        int linearizationLevel = 80;
        string iCRAFileFolder = "";
        IconItems iconState = IconItems.unspecified;
        #endregion
		#region public interface

        /// <summary>
        /// Gets the is run as dual screen.
        /// </summary>
        /// <value>The is run as dual screen.</value>
        public bool RunAsDualScreen
        {
            // Only the optional RunAsDualScreen element in the user file sets this. SaveSettings
            // does not touch that element, so it keeps the value already in the file.
            get { return runAsDualScreen; }
        }

        public IconItems IconState
        {
            get { return iconState; }
            set { iconState = value; }
        }

        public OutputTransducer OutputTransducer
        {
            get { return outputTransducer; }
            set { outputTransducer = value; }
        }

        public int NumberOfFFTsForNoise
        {
            get { return numberOfFFTsForNoise; }
            set { numberOfFFTsForNoise = value; }
        }

        public bool ShowSkullSetUpGuide
        {
            get { return showSkullSetUpGuide; }
            set { showSkullSetUpGuide = value; }
        }


        public string SoundFileFolder
        {
            get { return soundFileFolder; }
            set { soundFileFolder = value; }
        }

        public double LinearizationLevel
        {
            get { return linearizationLevel; }
        }

        public double ModulationRate
        {
            get { return modulationRate; }
            set { modulationRate = value; }
        }

        public double FrequencyDeviation
        {
            get { return frequencyDeviation; }
            set { frequencyDeviation = value; }
        }

        public int NumberOfFFTs
        {
            get { return numberOfFFTs; }
            set { numberOfFFTs = value; }
        }

        public bool ShowNoiseWarning
        {
            get { return showNoiseWarning; }
            set { showNoiseWarning = value; }
        }

        public bool ShowLimitWarning
        {
            get { return showLimitWarning; }
            set { showLimitWarning = value; }
        }

        public int LongTermAveragingTime
        {
            get { return longTermAveragingTime; }
            set { longTermAveragingTime = value; }
        }

        public string ICRAFileFolder
        {
            // Empty until LoadSettings sets it to a fixed folder next to the install path.
            get { return iCRAFileFolder; }
        }

        public List<BatterySimulatorType> StandardBatteries
        {
            // Returns the list held by standardBatteries, not a list built from the settings file.
            get { return standardBatteries.BatteryTypes; }
        }

        public List<BatterySimulatorType> CustomBatteries
        {
            // Returns the live list, so callers add or remove custom batteries in place and
            // SaveSettings writes what it holds. LoadSettings clears and refills this same
            // instance, so the reference stays valid across reloads.
            get { return userDefinedBatteries; }
        }

        public InputTransducer ReferenceMicrophone
        {
            get { return refMic; }
            set { refMic = value; }
        }

        public InputTransducer ReferenceCoupler
        {
            get { return coupler; }
            set { coupler = value; }
        }

        public bool Autocolor
        {
            get { return autocolor; }
            set { autocolor = value; }
        }

        public BatterySimulatorType DefaultBattery
        {
            get
            {
                // The default is picked out of the standard list by its type.
                return standardBatteries.GetBattery(BatterySimulatorTypes.StandardBattery);
            }
        }
        
        public Guid LastActiveProtocol
        {
            get { return lastActiveProtocol; }
            set
            {
                // An empty Guid is ignored: neither the field nor the file changes. Otherwise the
                // field is updated first, then the user file is reloaded, validated and saved. If
                // that load throws, the field already holds the new value while the file keeps the
                // old one.
                if (value != Guid.Empty)
                {
                    lastActiveProtocol = value;
                    XmlDocument xmlDoc = LoadHITSettingsFile();
                    try
                    {
                        XmlElement xpr = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/HITSettings/Settings/LastActiveProtocol");
                        // If the element is absent, the document is still saved, unchanged.
                        if (xpr != null)
                        {
                            xpr.InnerXml = lastActiveProtocol.ToString();
                        }

                    }
                    catch (FileNotFoundException) // InnerXml
                    {
                        throw;
                    }
                    try
                    {
                        SaveHITSettingsFile(xmlDoc);
                    }
                    catch (IOException) // SaveHITSettingsFile
                    {
                        throw;
                    }

                }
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
                // No copy is made here. SaveSettings imports the node, so it may belong to any
                // document.
                reportTemplatesElement = value;
            }
        }

        public bool ShowAdvancedGridlines
        {
            get { return showAdvancedGridlines; }
            set { showAdvancedGridlines = value; }
        }

        public bool CurveLabelsMovable
        {
            get { return curveLabelsMovable; }
            set { curveLabelsMovable = value; }
        }

        public bool SetHITasSelectedModuleViaIMC
        {
            get { return setHITasSelectedModuleViaIMC; }
            // Persisted to SuiteSettings.xml by SaveSetHITasSelectedModule, not to the user file.
            set { setHITasSelectedModuleViaIMC = value; }
        }

        /// <summary>
        /// Following:
        /// http://en.wikipedia.org/wiki/Singleton_pattern
        /// http://msdn.microsoft.com/en-us/library/ff650316.aspx
        /// should make sure this routine is only called once.
        /// </summary>
        /// <param name="installPath">Path where the application is installed.</param>
        /// <returns></returns>
        public bool LoadSettings(string installPath)
        {
            // The path must be stored before LoadHITSettingsFile, which builds its file paths from
            // it. Required elements are read through InnerText without a null check, so a missing
            // one throws. Optional elements are checked first. If the Settings element is absent,
            // every field keeps its value and the method still returns true.
            applicationRootPath = installPath;

            XmlDocument xmlDoc = LoadHITSettingsFile();
            // Load settings from XML file 

            try
            {
                XmlElement xp = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/HITSettings/Settings");
                if (xp != null) // settings may not exist.
                {

                    // A fixed en-us culture lets "25.5" parse whatever the machine's locale is.
                    // This matches the culture-invariant XmlConvert.ToString used when saving.
                    System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo("en-us");
                    ModulationRate = double.Parse(XmlHelper.SelectSingleNode(xp, "WarbleModulationFrequency").InnerText, culInfo);
                    FrequencyDeviation = double.Parse(XmlHelper.SelectSingleNode(xp, "WarbleFrequencyDeviation").InnerText, culInfo);
                    NumberOfFFTs = int.Parse(XmlHelper.SelectSingleNode(xp, "NumberOfFFTMeasurements").InnerText);
                    // When an optional element is absent, the field keeps its current value: the
                    // default on a first load, or the earlier value on a reload.
                    if (XmlHelper.SelectSingleNode(xp, "NumberOfNoiseFFTMeasurements") != null)
                    {
                        NumberOfFFTsForNoise = int.Parse(XmlHelper.SelectSingleNode(xp, "NumberOfNoiseFFTMeasurements").InnerText);
                    }
                    ShowNoiseWarning = bool.Parse(XmlHelper.SelectSingleNode(xp, "ShowNoiseWarning").InnerText);
                    ShowLimitWarning = bool.Parse(XmlHelper.SelectSingleNode(xp, "ShowLimitWarning").InnerText);
                    Autocolor = bool.Parse(XmlHelper.SelectSingleNode(xp, "Autocolor").InnerText);
                    LongTermAveragingTime = int.Parse(XmlHelper.SelectSingleNode(xp, "LongTermAveragingTime").InnerText);
                    SoundFileFolder = XmlHelper.SelectSingleNode(xp, "SoundFileFolder").InnerText;
                    // A folder that is missing, or whose .wav listing throws, leaves
                    // SoundFileFolder empty. The file itself changes only on the next
                    // SaveSettings.
                    if (!Directory.Exists(SoundFileFolder))
                    {
                     SoundFileFolder = ""; // So that user notices folder is missing.
                    }
                    else {
                        try
                        {
                            Directory.GetFiles(SoundFileFolder, "*.wav"); // check that we have the proper privileges to open it.
                        }
                        catch (Exception) {
                            SoundFileFolder = "";
                        }
                    }
                    // This keeps a reference into xmlDoc rather than a copy.
                    reportTemplatesElement = XmlHelper.SelectSingleNode(xp, "ReportTemplates"); // Get a refernce to the part fo the document where report templates are stored. 
                    // Assigned to the field, not through the property, so loading does not trigger
                    // the property's immediate write back to the file.
                    lastActiveProtocol = new Guid(XmlHelper.SelectSingleNode(xp, "LastActiveProtocol").InnerText);
                    if (XmlHelper.SelectSingleNode(xp, "ShowSkullSetUpGuide") != null)
                    {
                        // bool.Parse accepts "True" as well as "true", which matters because
                        // SaveSettings writes this value with its default capitalisation.
                        ShowSkullSetUpGuide = bool.Parse(XmlHelper.SelectSingleNode(xp, "ShowSkullSetUpGuide").InnerText);
                    }

                    // These names round-trip with the ToString calls in SaveSettings. Parsing is
                    // case-sensitive, so hand-edited text must match the enum names exactly.
                    ReferenceCoupler = (InputTransducer)Enum.Parse(typeof(InputTransducer), XmlHelper.SelectSingleNode(xp, "ReferenceCoupler").InnerText);
                    ReferenceMicrophone = (InputTransducer)Enum.Parse(typeof(InputTransducer), XmlHelper.SelectSingleNode(xp, "ReferenceMicrophone").InnerText);
                    OutputTransducer = (OutputTransducer)Enum.Parse(typeof(OutputTransducer), XmlHelper.SelectSingleNode(xp, "OutputTransducer").InnerText);

                    XmlNodeList custombatteries = XmlHelper.SelectNodes(xp, "CustomBatteries/CustomBattery");
                    // Clearing first means repeated loads do not pile up duplicate batteries, and
                    // the same list instance is refilled.
                    userDefinedBatteries.Clear();
                    foreach (XmlNode xn in custombatteries)
                    {
                        XmlElement xe = (XmlElement)xn;
                        BatterySimulatorType t = default(BatterySimulatorType);
                        t.Type = BatterySimulatorTypes.Custom;
                        // XmlConvert is culture-invariant, which matches the XmlConvert.ToString
                        // calls used when saving.
                        t.Impedance = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xe, "BatteryImpedance").InnerText);
                        t.Voltage = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xe, "BatteryVoltage").InnerText);
                        t.Text = XmlHelper.SelectSingleNode(xe, "BatteryText").InnerText;
                        userDefinedBatteries.Add(t);
                    }

                    // Not read from the file. With installPath "D:\\Suite\\Hit" it becomes
                    // "D:\\Suite\\Hit\\..\\Common\\REMSoundfiles", which the file system resolves
                    // to D:\\Suite\\Common\\REMSoundfiles.
                    iCRAFileFolder = applicationRootPath + "\\..\\Common\\REMSoundfiles";
                    if (XmlHelper.SelectSingleNode(xp, "ShowAdvancedGridlines") != null)
                    {
                        // XmlConvert.ToBoolean takes only lowercase "true" or "false", or "1" or
                        // "0". That is why SaveSettings lowercases this value.
                        showAdvancedGridlines = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xp, "ShowAdvancedGridlines").InnerText); ;
                    }
                    if (XmlHelper.SelectSingleNode(xp, "CurveLabelsMovable") != null)
                    {
                        curveLabelsMovable = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xp, "CurveLabelsMovable").InnerText); ;
                    }
                    if (XmlHelper.SelectSingleNode(xp, "IconState") != null)
                    {
                        // Stored as an integer. The cast does not check that the number names a
                        // defined IconItems member.
                        iconState = (IconItems)XmlConvert.ToInt32(XmlHelper.SelectSingleNode(xp, "IconState").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xp, "RunAsDualScreen") != null)
                    {
                        runAsDualScreen = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xp, "RunAsDualScreen").InnerText); ;
                    }
                }
            }
            catch (FileNotFoundException) // SelectSingleNode
            {
                throw;
            }


            return true;
        }

        public void SaveSettings()
        {

            // The suite flag is written before the user file is reloaded. The LoadSuiteSettings
            // call inside that reload then reads back the value just saved.
            SaveSetHITasSelectedModule();

            // The document is reread from disk rather than kept from LoadSettings. Elements not
            // rewritten here, such as RunAsDualScreen, are saved unchanged.
            XmlDocument xmlDoc = LoadHITSettingsFile();
            // Load settings from XML file 
            try
            {
                XmlElement xpr = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/HITSettings/Settings");
                if (xpr != null)
                {

                    // Each required element is rebuilt with the current value and put in place of
                    // the old one. ReplaceChild keeps it at the old element's position, which
                    // preserves the order the schema checks on the next load.
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "WarbleModulationFrequency", XmlConvert.ToString(ModulationRate)),
                       XmlHelper.SelectSingleNode(xpr, "WarbleModulationFrequency"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "WarbleFrequencyDeviation", XmlConvert.ToString(FrequencyDeviation)),
                       XmlHelper.SelectSingleNode(xpr, "WarbleFrequencyDeviation"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "NumberOfFFTMeasurements", (NumberOfFFTs).ToString()),
                       XmlHelper.SelectSingleNode(xpr, "NumberOfFFTMeasurements"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "NumberOfNoiseFFTMeasurements", (NumberOfFFTsForNoise).ToString()),
                       XmlHelper.SelectSingleNode(xpr, "NumberOfNoiseFFTMeasurements"));
                    // Lowercased so that bool.Parse on load and XmlConvert-style readers both
                    // accept it.
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "ShowNoiseWarning", (ShowNoiseWarning).ToString().ToLower()),
                       XmlHelper.SelectSingleNode(xpr, "ShowNoiseWarning"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "ShowLimitWarning", (ShowLimitWarning).ToString().ToLower()),
                       XmlHelper.SelectSingleNode(xpr, "ShowLimitWarning"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "Autocolor", Autocolor.ToString().ToLower()),
                       XmlHelper.SelectSingleNode(xpr, "Autocolor"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "LongTermAveragingTime", (LongTermAveragingTime).ToString().ToLower()),
                       XmlHelper.SelectSingleNode(xpr, "LongTermAveragingTime"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "LastActiveProtocol", LastActiveProtocol.ToString()),
                       XmlHelper.SelectSingleNode(xpr, "LastActiveProtocol"));
                    // When the element is absent, it is inserted right after LastActiveProtocol so
                    // that it has a fixed place. Its capitalised "True" or "False" is accepted by
                    // bool.Parse on load.
                    if (XmlHelper.SelectSingleNode(xpr, "ShowSkullSetUpGuide") == null)
                    {
                        xpr.InsertAfter(XmlHelper.AddElement(xpr, "ShowSkullSetUpGuide", showSkullSetUpGuide.ToString()),
                        XmlHelper.SelectSingleNode(xpr, "LastActiveProtocol"));
                    }
                    else
                    {
                        xpr.ReplaceChild(XmlHelper.AddElement(xpr, "ShowSkullSetUpGuide", showSkullSetUpGuide.ToString()),
                           XmlHelper.SelectSingleNode(xpr, "ShowSkullSetUpGuide"));
                    }
                    // The same check as on load, so an unusable folder is saved as an empty
                    // string.
                    if (!Directory.Exists(SoundFileFolder))
                    {
                        SoundFileFolder = ""; // So that user notices folder is missing.
                    }
                    else
                    {
                        try
                        {
                            Directory.GetFiles(SoundFileFolder, "*.wav"); // check that we have the proper privileges to open it.
                        }
                        catch (Exception)
                        {
                            SoundFileFolder = "";
                        }
                    }
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "SoundFileFolder", SoundFileFolder),
                       XmlHelper.SelectSingleNode(xpr, "SoundFileFolder"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "OutputTransducer", OutputTransducer.ToString()),
                       XmlHelper.SelectSingleNode(xpr, "OutputTransducer"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "ReferenceCoupler", ReferenceCoupler.ToString()),
                       XmlHelper.SelectSingleNode(xpr, "ReferenceCoupler"));
                    xpr.ReplaceChild(XmlHelper.AddElement(xpr, "ReferenceMicrophone", ReferenceMicrophone.ToString()),
                       XmlHelper.SelectSingleNode(xpr, "ReferenceMicrophone"));
                    if (XmlHelper.SelectSingleNode(xpr, "ShowAdvancedGridlines ") == null)
                    {
                        // When absent, this is inserted after ReferenceMicrophone. The next two
                        // blocks chain after it: CurveLabelsMovable goes after
                        // ShowAdvancedGridlines, and IconState after CurveLabelsMovable. The order
                        // of these three blocks therefore matters.
                        xpr.InsertAfter(XmlHelper.AddElement(xpr, "ShowAdvancedGridlines", showAdvancedGridlines.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xpr, "ReferenceMicrophone"));
                    }
                    else
                    {
                        xpr.ReplaceChild(XmlHelper.AddElement(xpr, "ShowAdvancedGridlines", showAdvancedGridlines.ToString().ToLower()),
                           XmlHelper.SelectSingleNode(xpr, "ShowAdvancedGridlines"));
                    }
                    if (XmlHelper.SelectSingleNode(xpr, "CurveLabelsMovable ") == null)
                    {
                        xpr.InsertAfter(XmlHelper.AddElement(xpr, "CurveLabelsMovable", curveLabelsMovable.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xpr, "ShowAdvancedGridlines"));
                    }
                    else
                    {
                        xpr.ReplaceChild(XmlHelper.AddElement(xpr, "CurveLabelsMovable", curveLabelsMovable.ToString().ToLower()),
                           XmlHelper.SelectSingleNode(xpr, "CurveLabelsMovable"));
                    }
                    if (XmlHelper.SelectSingleNode(xpr, "IconState ") == null)
                    {
                        // Written as the enum's integer value, matching XmlConvert.ToInt32 on
                        // load.
                        xpr.InsertAfter(XmlHelper.AddElement(xpr, "IconState", ((int)iconState).ToString()),
                        XmlHelper.SelectSingleNode(xpr, "CurveLabelsMovable"));
                    }
                    else
                    {
                        xpr.ReplaceChild(XmlHelper.AddElement(xpr, "IconState", ((int)iconState).ToString()),
                           XmlHelper.SelectSingleNode(xpr, "IconState"));
                    }
                    // The whole CustomBatteries element is replaced by a new one filled from the
                    // list. Removed batteries disappear, the file follows the list order, and an
                    // empty list leaves an empty element.
                    XmlElement XmlBatteries = XmlHelper.SelectSingleNode(xpr, "CustomBatteries");
                    XmlElement newElement = XmlHelper.AddElement(xpr, "CustomBatteries");
                    xpr.ReplaceChild(newElement, XmlBatteries);
                    foreach (BatterySimulatorType t in CustomBatteries)
                    {
                        XmlElement XmlTemp = XmlHelper.AddElement(newElement, "CustomBattery");
                        XmlHelper.AddElement(XmlTemp, "BatteryText", t.Text);
                        XmlHelper.AddElement(XmlTemp, "BatteryImpedance", XmlConvert.ToString(t.Impedance));
                        XmlHelper.AddElement(XmlTemp, "BatteryVoltage", XmlConvert.ToString(t.Voltage));
                    }
                    // Because we may store the report templates in a separate document we need too import the node.
                    // http://stackoverflow.com/questions/464841/net-xmlelement-is-of-the-wrong-type-error
                    {
                        // ImportNode makes a deep copy owned by xmlDoc. ReplaceChild refuses a
                        // node from another document, and reportTemplatesElement belongs to the
                        // document loaded earlier or one supplied by a caller.
                        XmlNode oldnode = xpr.ReplaceChild(xmlDoc.ImportNode(reportTemplatesElement, true), XmlHelper.SelectSingleNode(xpr, "ReportTemplates"));
                    }
                }
                
            }
            catch (FileNotFoundException) // SelectSingleNode
            {
                throw;
            }
            try
            {
                SaveHITSettingsFile(xmlDoc);
            }
            catch (IOException) // SaveHITSettingsFile
            {
                throw;
            }
        }

        private void SaveSetHITasSelectedModule()
        {
            try
            {
                // Only an existing SuiteSettings.xml is updated. If the file is missing, the flag
                // is not saved anywhere.
                if (File.Exists(applicationRootPath + "\\SuiteSettings.xml"))
                {
                    XmlDocument suiteSettings = new XmlDocument();
                    suiteSettings.XmlResolver = null;
                    suiteSettings.Load(applicationRootPath + "\\SuiteSettings.xml");
                    XmlElement xer = XmlHelper.SelectSingleNode(suiteSettings.DocumentElement, "HITmoduleAsSelectedViaIMC");
                    // The element is added when absent, and otherwise replaced with one holding
                    // the lowercase value. Either way the document has a single current value,
                    // which Convert.ToBoolean reads on load.
                    if (xer == null)
                    {
                        XmlHelper.AddElement(suiteSettings.DocumentElement, "HITmoduleAsSelectedViaIMC", setHITasSelectedModuleViaIMC.ToString().ToLower());

                    }
                    else
                    {
                        XmlElement xe = XmlHelper.AddElement(suiteSettings.DocumentElement, "HITmoduleAsSelectedViaIMC", setHITasSelectedModuleViaIMC.ToString().ToLower());
                        suiteSettings.DocumentElement.ReplaceChild(xe, xer);

                    }
                    suiteSettings.Save(applicationRootPath + "\\SuiteSettings.xml");
                }
            }
            catch (IOException e)
            {
                // Both handlers rethrow a plain Exception carrying only the message, so callers
                // cannot tell an IOException apart from other failures.
                throw new Exception(e.Message);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        public bool GetShowAdvancedSettings()
        {
            // Returns false only for the US region, including Undefined among the true cases. It
            // reflects selectedRegion as of the last suite-file read.
            if (this.selectedRegion == RegionCode.US)
            {
                return false;
            }
            return true;

        }



    }

}
