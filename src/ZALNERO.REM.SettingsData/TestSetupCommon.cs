/*
 * Holds the settings that several REM test types share, and moves them to and from XML. The
 * constructor sets per-type defaults: the input level, the print template and the gain view. It
 * also hooks the nested percentile settings, so that any change raised by them marks the setup as
 * temporary. This class's property setters raise PropertyChanged only when a value really changes,
 * so LoadSettings, which assigns through them, notifies only for the values a file alters.
 * GetSettingsAsXml writes the layout that LoadSettings reads back, and some elements appear only
 * for SpeechMapping, DynamicRange or types other than ManufacturerComparison. Clone gives the copy
 * its own percentile settings and its own subscription.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.XmlTools;
using REMCommon;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// Extends TestSetup and writes several of its fields directly rather than through properties,
    /// among them recordingMethod, printTemplateID, viewAsGain, testType and fmMode.
    /// </summary>
    public class TestSetupCommon : TestSetup
    {
        #region Private fields

        private bool showInstructions;
        private List<int> inputLevel = new List<int>();
        /// <summary>
        /// These defaults hold only until LoadSettings reads StartFrequency and StopFrequency, both
        /// of which it requires.
        /// </summary>
        private int startFreq = 200;
        private int stopFreq = 8000;
        private bool displayRange;
        /// <summary>
        /// hideTarget and hideMPO are saved and loaded only for DynamicRange setups.
        /// </summary>
        private bool hideTarget;
        private bool hideMPO;
        /// <summary>
        /// Starts as an empty string, not null, and the setter compares by string value, so
        /// assigning an empty name to a new setup raises no event.
        /// </summary>
        private string soundFileName = "";
        private bool showPredictedCurve;

        /// <summary>
        /// Created here and replaced only in Clone. The property has no setter, so callers change
        /// this object in place, and the constructor's subscription turns those changes into
        /// TemporaryMode.
        /// </summary>
        private PercentileAnalysisSettings percentileAnalysisSettings = new PercentileAnalysisSettings();

        #endregion
        #region Constructor

        public TestSetupCommon(REMTestType type) : base(type)
        {
            // Subscribes first, so any PropertyChanged raised by the nested settings from here on
            // sets TemporaryMode through PercentileAnalysisSettingsPropertyChanged.
            percentileAnalysisSettings.PropertyChanged +=
                PercentileAnalysisSettingsPropertyChanged;

            // Starts from the default sweep resolution held in the base class's static
            // generalSettings. A loaded file overrides it through the required RecordingMethod
            // element.
            recordingMethod = TestSetup.generalSettings.DefaultSweepResolution;

            testType = type;
            // ManufacturerComparison starts at 65 and every other type at 70. The list always holds
            // exactly one level after construction.
            if (type == REMTestType.ManufacturerComparison)
            {
                inputLevel.Add(65);
            }
            else
            {
                inputLevel.Add(70);
            }

            // Each listed type gets a fixed print template identifier. Unlisted types,
            // ManufacturerComparison among them, get an empty one.
            switch (type)
            {
                case REMTestType.SpeechMapping:
                    printTemplateID = "bca4dba8-c92c-41b6-861d-0bd43c85fcbb";
                    break;
                case REMTestType.SpeechMappingAndREAR:
                    printTemplateID = "04eb84c9-b0b4-4afd-b82a-4e7b81adf563";
                    // SpeechMappingAndREAR is the only type that starts in gain view. A ViewAsGain
                    // element in a loaded file still overwrites it.
                    viewAsGain = true;
                    break;
                case REMTestType.DynamicRange:
                    printTemplateID = "184e295a-e3a0-4419-9abf-61a291223d54";
                    break;
                case REMTestType.REAR:
                    printTemplateID = "5149e784-06dd-45d1-8b79-684604dcd849";
                    break;
                case REMTestType.BFTS:
                    printTemplateID = "4477cf55-2432-4594-9502-4f9e5e375346";
                    break;
                case REMTestType.SpeechIntelligibilityIndex:
                    printTemplateID = "871e5831-8936-46c4-9dc8-263fcebc287d";
                    break;
                case REMTestType.BisgaardComparison:
                    printTemplateID = "44bab4c0-abac-4e23-9548-02d16b1a59b6";
                    break;
                default:
                    printTemplateID = "";
                    break;
            }

        }
        #endregion

        #region Public properties

        /// <summary>
        /// Only SpeechMapping setups save and load this flag. For other types it is neither read
        /// nor written.
        /// </summary>
        public bool ShowPredictedCurve
        {
            get { return showPredictedCurve; }
            set
            {
                // Like every setter in this class, returns early on an unchanged value, so
                // PropertyChanged fires only for real changes.
                if (value.Equals(showPredictedCurve))
                {
                    return;
                }
                showPredictedCurve = value;
                OnPropertyChanged("ShowPredictedCurve");
            }
        }

        /// <summary>
        /// The getter hands out the live list, so adding to it or editing it in place raises no
        /// PropertyChanged. Assign a whole new list to notify.
        /// </summary>
        public List<int> InputLevel
        {
            get { return inputLevel; }
            set
            {
                // Compares element by element in order. [70] against [70] returns without an
                // event, while [70] against [65] or against [65, 70] stores the new list and
                // notifies. A null value fails at value.Count before any comparison.
                bool same = inputLevel.Count == value.Count;
                if (same)
                {
                    for (int i = 0; i < inputLevel.Count; i++)
                    {
                        if (inputLevel[i] != value[i])
                        {
                            same = false;
                        }
                    }
                }
                if (same)
                {
                    return;
                }
                // Keeps the caller's list object itself, so later changes the caller makes to that
                // list show up here.
                inputLevel = value;
                OnPropertyChanged("InputLevel");
            }
        }

        /// <summary>
        /// Nothing here checks StartFreq against StopFreq, so a start above the stop is stored as
        /// given.
        /// </summary>
        public  int StartFreq
        {
            get { return startFreq; }
            set
            {
                if (value == startFreq)
                {
                    return;
                }
                startFreq = value;
                OnPropertyChanged("StartFreq");
            }
        }

        public int StopFreq
        {
            get { return stopFreq; }
            set
            {
                if (value == stopFreq)
                {
                    return;
                }
                stopFreq = value;
                OnPropertyChanged("StopFreq");
            }
        }

        public bool ShowInstructions
        {
            get { return showInstructions; }
            set
            {
                if (value.Equals(showInstructions))
                {
                    return;
                }
                showInstructions = value;
                OnPropertyChanged("ShowInstructions");
            }
        }

        /// <summary>
        /// Overrides the base property but stores into the base field recordingMethod, which the
        /// constructor seeds.
        /// </summary>
        public override RecordingMethod RecordingMethod
        {
            get { return recordingMethod; }
            set
            {
                if (value == recordingMethod)
                {
                    return;
                }
                recordingMethod = value;
                OnPropertyChanged("RecordingMethod");
            }
        }

        public bool HideTarget
        {
            get { return hideTarget; }
            set
            {
                if (value.Equals(hideTarget))
                {
                    return;
                }
                hideTarget = value;
                OnPropertyChanged("HideTarget");
            }
        }

        public bool HideMPO
        {
            get { return hideMPO; }
            set
            {
                if (value.Equals(hideMPO))
                {
                    return;
                }
                hideMPO = value;
                OnPropertyChanged("HideMPO");
            }
        }

        /// <summary>
        /// Read-only, so the subscribed instance cannot be swapped from outside. Only Clone assigns
        /// a new one, and it subscribes that one too.
        /// </summary>
        public PercentileAnalysisSettings PercentileAnalysisSettings
        {
            get { return percentileAnalysisSettings; }
        }

        public override bool AllowCombinedScreenMode
        {
            // ManufacturerComparison is the only type here that cannot use combined screen mode. Load
            // and save skip CombinedScreenIndex for it to match.
            get { return testType != REMTestType.ManufacturerComparison; }
        }

        /// <summary>
        /// LoadSettings requires a StimulusSoundFileName element, though its text may be empty.
        /// </summary>
        public override string SoundFileName
        {
            get
            {
                return soundFileName;
            }
            set
            {
                if (value == soundFileName)
                {
                    return;
                }
                soundFileName = value;
                OnPropertyChanged("SoundFileName");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reads one test type's element in the form GetSettingsAsXml writes it. Required elements
        /// are read straight through InnerText, so a missing one throws. Optional ones are checked
        /// for null first and keep their current value when absent.
        /// </summary>
        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            // An exception from any step reaches the caller unchanged, and values assigned before
            // the failing step stay assigned.
            try
            {
                // parent is the type element. From parent/Settings/TypeSettings/DynamicRange,
                // three steps up reach the element that holds Settings, and ns:TestName is its
                // child, the element GetSettingsAsXml adds when includeNameTag is true. A missing
                // TestName leaves parentNode null, and the next line throws.
                XmlNode parentNode = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                TestName = parentNode.InnerText;
                ColorLeft = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
                ColorRight = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
                // The element is named Continuos on both load and save. Changing only one side
                // stops existing files from reading.
                Continuous = bool.Parse(XmlHelper.SelectSingleNode(parent, "Continuos").InnerText);
                Preconditioning = int.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText);
                StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType),
                                                        XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);

                if (testType == REMTestType.SpeechMapping)
                {
                    ShowPredictedCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowPredictedCurve").InnerText);
                }

                // CombinedScreenIndex is optional on load even for the types that always write it,
                // so a file without it keeps the current index.
                if (testType != REMTestType.ManufacturerComparison
                    && XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex") != null)
                {
                    CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                }

                // Only DynamicRange reads these display and percentile options, mirroring the
                // DynamicRange block in GetSettingsAsXml.
                if (testType == REMTestType.DynamicRange)
                {
                    // GetSettingsAsXml never writes DisplayRange. It is read only when a file
                    // already has it, and its value goes into ShowPeaksAndValleys.
                    if (XmlHelper.SelectSingleNode(parent, "DisplayRange") != null)
                    {
                        percentileAnalysisSettings.ShowPeaksAndValleys
                            = bool.Parse(XmlHelper.SelectSingleNode(parent, "DisplayRange").InnerText);
                    }

                    HideTarget = bool.Parse(XmlHelper.ReadValue(parent, "HideTarget", "false"));
                    HideMPO = bool.Parse(XmlHelper.ReadValue(parent, "HideMPO", "false"));
                    ShowSpeechBanana = bool.Parse(XmlHelper.ReadValue(parent, "ShowSpeechBanana", "false"));
                    if (XmlHelper.SelectSingleNode(parent, "FMMode") != null)
                    {
                        // FMMode is read only when the element exists. The current fmMode's name
                        // is passed as the fallback text.
                        String fmModeName = XmlHelper.ReadValue(parent, "FMMode", fmMode.ToString());
                        FMMode = (FMMode)Enum.Parse(typeof(FMMode), fmModeName);
                    }
                    // Two layouts are accepted: a PercentileAnalysis element with one child per
                    // percentile, or a PercentileAnalysisSettings element handed whole to
                    // LoadFromXML. GetSettingsAsXml writes only the second, so a file loaded in
                    // the first layout is saved back in the second.
                    if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysis") != null)
                    {
                        // Old storing method
                        if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysisFromFullMeasurement") != null)
                        {
                            percentileAnalysisSettings.AnalyseFullMeasurement = bool.Parse(
                            XmlHelper.ReadValue(parent,
                                                "PercentileAnalysisFromFullMeasurement",
                                                "false"));
                        }
                        // Every child element counts, whatever its name. An empty
                        // PercentileAnalysis element gives an empty percentile list.
                        System.Xml.XmlNodeList percentileNodes = XmlHelper.SelectNodes(parent, "PercentileAnalysis/*");
                        List<int> percentileList = new List<int>();
                        foreach (XmlElement node in percentileNodes)
                        {
                            percentileList.Add(int.Parse(node.InnerText));
                        }
                        percentileAnalysisSettings.Percentiles = percentileList;
                    }
                    else
                    {
                        // New storing method
                        XmlElement node = XmlHelper.SelectSingleNode(parent, "PercentileAnalysisSettings");
                        // When neither layout is present, the percentile settings keep what they
                        // held before the load.
                        if (node != null)
                        {
                            percentileAnalysisSettings.LoadFromXML(node);    
                        }
                        
                    }
                }


                // ManufacturerComparison keeps its constructor level of 65 even if the file lists input
                // levels. For other types, an empty InputLevel node gives an empty list.
                if (testType != REMTestType.ManufacturerComparison)
                {
                    // Child elements of any name count, in document order, so the Level elements
                    // written on save are read back as they were listed.
                    System.Xml.XmlNodeList inputLevelNodes = XmlHelper.SelectNodes(parent, "InputLevel/*");
                    List<int> inputLevelList = new List<int>();
                    foreach (XmlElement node in inputLevelNodes)
                    {
                        inputLevelList.Add(int.Parse(node.InnerText));
                    }
                    // Assigned through the setter, so a file with the same levels in the same
                    // order raises no InputLevel change.
                    InputLevel = inputLevelList;
                }
                ShowInstructions = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowInstructions").InnerText);
                RecordingMethod =
                    (RecordingMethod)Enum.Parse(typeof(RecordingMethod),
                                                XmlHelper.SelectSingleNode(parent, "RecordingMethod").InnerText);
                StartFreq = int.Parse(XmlHelper.SelectSingleNode(parent, "StartFrequency").InnerText);
                StopFreq = int.Parse(XmlHelper.SelectSingleNode(parent, "StopFrequency").InnerText);
                SoundFileName =XmlHelper.SelectSingleNode(parent, "StimulusSoundFileName").InnerText;
                SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);
                if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                {
                    MinimumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                {
                    MaximumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity") != null)
                {
                    MinimumResponseChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity") != null)
                {
                    MaximumResponseChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity") != null)
                {
                    MinimumGainChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity") != null)
                {
                    MaximumGainChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity").InnerText);
                }
                // A missing ViewAsGain element is what marks a file as the old protocol, and
                // viewAsGain then keeps its constructor value. The field is set directly, so no
                // property notification comes from it.
                if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null)
                {
                    viewAsGain = bool.Parse(XmlHelper.SelectSingleNode(parent, "ViewAsGain").InnerText);
                }
                else
                {
                    OldProtocol = true;
                }
                // MeasurementTime is required and read last, so a file that lacks it fails only
                // after every other setting has been applied.
                MeasurementTime = int.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);

            }
            catch (Exception)
            {
                throw;
            }

            
        }
        /// <summary>
        /// Builds parent/[TestName]/Settings/TypeSettings/&lt;TestType&gt;, fills the type element,
        /// and returns parent itself rather than the new Settings node. Booleans are written in
        /// lowercase, and bool.Parse on load accepts them without regard to case.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }

            XmlElement settingsNode = XmlHelper.AddElement(parent, "Settings");
            XmlElement typeSettingsNode = XmlHelper.AddElement(settingsNode, "TypeSettings");

            // By type
            XmlElement testTypeNode = XmlHelper.AddElement(typeSettingsNode, TestType.ToString());

            // The type element above is named from TestType.ToString(), so renaming an enum member
            // changes the element name that new files are written under.
            XmlHelper.AddElement(testTypeNode, "ColorRight", ColorRight.ToString());
            XmlHelper.AddElement(testTypeNode, "ColorLeft", ColorLeft.ToString());
            XmlHelper.AddElement(testTypeNode, "Continuos", Continuous.ToString().ToLower());
            XmlHelper.AddElement(testTypeNode, "Preconditioning", Preconditioning.ToString());
            XmlHelper.AddElement(testTypeNode, "StimulusType", StimulusType.ToString());
            XmlHelper.AddElement(testTypeNode, "SweepDelay", SweepDelay.ToString());
            XmlHelper.AddElement(testTypeNode, "SmoothingIndex", SmoothingIndex.ToString());
            XmlHelper.AddElement(testTypeNode, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MinimumResponseChartIntensity", MinimumResponseChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MaximumResponseChartIntensity", MaximumResponseChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MinimumGainChartIntensity", MinimumGainChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MaximumGainChartIntensity", MaximumGainChartIntensity.ToString());
            // ViewAsGain is always written, so a file saved here never sets OldProtocol when it is
            // loaded back.
            XmlHelper.AddElement(testTypeNode, "ViewAsGain", viewAsGain.ToString().ToLower());

            // Each level becomes a Level child, in list order. An empty list writes an empty
            // InputLevel element, which loads back as an empty list for every type except
            // ManufacturerComparison.
            XmlElement inputLevelNode = XmlHelper.AddElement(testTypeNode, "InputLevel");
            foreach (int t in InputLevel)
            {
                XmlHelper.AddElement(inputLevelNode, "Level", t.ToString());
            }
            XmlHelper.AddElement(testTypeNode, "ShowInstructions", ShowInstructions.ToString().ToLower());
            XmlHelper.AddElement(testTypeNode, "RecordingMethod", RecordingMethod.ToString());
            XmlHelper.AddElement(testTypeNode, "StartFrequency", StartFreq.ToString());
            XmlHelper.AddElement(testTypeNode, "StopFrequency", StopFreq.ToString());
            XmlHelper.AddElement(testTypeNode, "StimulusSoundFileName", SoundFileName);
            XmlHelper.AddElement(testTypeNode, "MeasurementTime", MeasurementTime.ToString());
            // Written only for SpeechMapping, the single type whose load reads ShowPredictedCurve.
            if (testType == REMTestType.SpeechMapping)
            {
                XmlHelper.AddElement(testTypeNode, "ShowPredictedCurve",
                ShowPredictedCurve.ToString().ToLower());

            }

            

            if (testType != REMTestType.ManufacturerComparison)
            {
                XmlHelper.AddElement(testTypeNode, "CombinedScreenIndex", CombinedScreenIndex.ToString());
            }

            if (testType == REMTestType.DynamicRange )
            {

                // Writes the fields directly and always uses the PercentileAnalysisSettings
                // layout. It never produces DisplayRange or the older PercentileAnalysis list.
                XmlHelper.AddElement(testTypeNode, "HideTarget", hideTarget.ToString().ToLower());
                XmlHelper.AddElement(testTypeNode, "HideMPO", hideMPO.ToString().ToLower());
                XmlHelper.AddElement(testTypeNode, "ShowSpeechBanana", showSpeechBanana.ToString().ToLower());
                XmlHelper.AddElement(testTypeNode, "FMMode", FMMode.ToString());

                
                XmlElement peaksAndValleys =
                    XmlHelper.AddElement(testTypeNode, "PercentileAnalysisSettings");
                percentileAnalysisSettings.GetAsXML(peaksAndValleys);

            }
            return parent ;
        }

        /// <summary>
        /// The copy gets its own clone of the percentile settings and subscribes its own handler to
        /// it. Edits to the copy's percentile settings then set TemporaryMode on the copy, not on
        /// the original.
        /// </summary>
        public override object Clone()
        {
            TestSetupCommon result = (TestSetupCommon)base.Clone();
            result.percentileAnalysisSettings = (PercentileAnalysisSettings)PercentileAnalysisSettings.Clone();
            result.percentileAnalysisSettings.PropertyChanged +=
                result.PercentileAnalysisSettingsPropertyChanged;
            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reacts to a property change of any name and only ever sets TemporaryMode to true.
        /// Nothing in this class sets it back to false.
        /// </summary>
        private void PercentileAnalysisSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TemporaryMode = true;
        }
        #endregion
    }
}
