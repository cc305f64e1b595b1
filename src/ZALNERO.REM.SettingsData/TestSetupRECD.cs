using System;
using System.Linq;


using ZenveNo.XmlTools;
using System.Xml;
using System.Xml.XPath;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// Class regarding Settings used for RECD.
    /// </summary>
    public class TestSetupRECD: TestSetup
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Type of test</param>
        public TestSetupRECD(REMCommon.REMTestType type): 
            base(type)
        {
            // Start from the general sweep resolution. The StimulusType setter on the next line
            // then replaces it with a method derived from the stimulus, so the value left after
            // construction depends on Chirp.
            recordingMethod = generalSettings.MaximumSweepResolution;
            this.StimulusType = REMCommon.StimulusType.Chirp;
            // Fixed print template identifier for this test type. It is kept as a literal, so
            // layout changes need a matching template.
            printTemplateID = "7efa9c2a-7ab8-4cdf-bcc2-ecd6f6621849";
            // Set through the field because the ViewAsGain setter discards every value.
            viewAsGain = true;
        }

        /// <summary>
        /// Hold current value for show predicted curve flag.
        /// </summary>
        private bool showPredictedCurve;
            /// <summary>
        /// Gets or sets showPredictedCurve flag.
        /// </summary>
        public bool ShowPredictedCurve
        {
            get
            {
                return showPredictedCurve;
            }
            set
            {
                // Returning early on an equal value means bound views are notified only on a real
                // change, and never twice for the same value.
                if (showPredictedCurve == value) return;
                showPredictedCurve = value;
                OnPropertyChanged("ShowPredictedCurve");
            }
        }
        /// <summary>
        /// Hold current value for use hide test's using predicted curve flag.
        /// </summary>
        private bool useDefaultPredictedCurveAndHideTest;
        /// <summary>
        /// Gets or sets useDefaultPredictedCurveAndHideTest flag.
        /// </summary>
        public bool UseDefaultPredictedCurveAndHideTest
        {
            get
            {
                return useDefaultPredictedCurveAndHideTest;
            }
            set
            {
                if (useDefaultPredictedCurveAndHideTest == value) return;
                useDefaultPredictedCurveAndHideTest = value;
                OnPropertyChanged("UseDefaultPredictedCurveAndHideTest");
            }
        }

        /// <summary>
        /// Hold current value for input level.
        /// </summary>
        private int inputLevel = 70;
        /// <summary>
        /// Gets or sets inputLevel
        /// </summary>
        public int InputLevel
        {
            get
            {
                return inputLevel;
            }
            set
            {
                if (inputLevel == value) return;
                inputLevel = value;
                OnPropertyChanged("InputLevel");
            }
        }
        /// <summary>
        /// Hold currently used coupler type.
        /// </summary>
        private REMCommon.CouplerType couplerUsed = REMCommon.CouplerType.Coupler_2ccIEC126;
        /// <summary>
        /// Gets or sets couplerUsed
        /// </summary>
        public REMCommon.CouplerType CouplerUsed
        {
            get
            {
                return couplerUsed;
            }
            set
            {
                if (couplerUsed == value) return;
                couplerUsed = value;
                OnPropertyChanged("CouplerUsed");
            }
        }

        /// <summary>
        /// Hold current value for use prerecorded coupler response flag.
        /// </summary>
        private bool usePrerecordedCouplerCurve = true;
        /// <summary>
        /// Gets or sets usePrerecordedCouplerCurve
        /// </summary>
        public bool UsePrerecordedCouplerCurve
        {
            get
            {
                return usePrerecordedCouplerCurve;
            }
            set
            {
                if (usePrerecordedCouplerCurve == value) return;
                usePrerecordedCouplerCurve = value;
                OnPropertyChanged("UsePrerecordedCouplerCurve");
            }
        }

        /// <summary>
        /// Hold current value for use SPL probe flag.
        /// </summary>
        private bool useSPLProbe = false;
        /// <summary>
        /// Gets or sets useSPLProbe
        /// </summary>
        public bool UseSPLProbe
        {
            get
            {
                return useSPLProbe;
            }
            set
            {
                if (useSPLProbe == value) return;
                useSPLProbe = value;
                OnPropertyChanged("UseSPLProbe");
            }
        }

        /// <summary>
        /// Hold current value for use RECD for both ear flag.
        /// </summary>
        private bool useRECDForBothEars = true;
        /// <summary>
        /// Gets or sets useRECDForBothEars
        /// </summary>
        public bool UseRECDForBothEars
        {
            get
            {
                return useRECDForBothEars;
            }
            set
            {
                // Stored and saved only; nothing in this class reads it.
                if (useRECDForBothEars == value) return;
                useRECDForBothEars = value;
                OnPropertyChanged("UseRECDForBothEars");
            }
        }

        #region RecdTestSettings
        /// <summary>
        /// Gets recordingMethod.
        /// </summary>
        public override REMCommon.RecordingMethod RecordingMethod
        {
            // Read-only here. Writes go through the base RecordingMethod, which both the
            // StimulusType setter and LoadSettings assign.
            get
            {
                return recordingMethod;
            }
        }

        /// <summary>
        /// Gets or sets viewAsGain flag.
        /// </summary>
         public override bool ViewAsGain
         {
             get
             {
                 return viewAsGain;
             }
             // Assignments are ignored, so bindings cannot switch this test out of gain view. Only
             // the constructor and LoadSettings change the field.
             set
             {
                 //Force it to remain as RECD
             }
         }

        /// <summary>
        /// Hold current value for start frequency for sweep.
        /// </summary>
        private int startFreq = 200;
        /// <summary>
        /// Gets startFreq     
        /// </summary>
        public int StartFreq
        {
            // The sweep range is fixed at 200 to 8000 with no setter, and it is neither loaded nor
            // saved.
            get
            {
                return startFreq;
            }
        }


        /// <summary>
        /// Hold current value for stop frequency for sweep.
        /// </summary>
        private int stopFreq = 8000;
        /// <summary>
        /// Gets stopFreq    
        /// </summary>
        public int StopFreq
        {
            get
            {
                return stopFreq;
            }
        }

        /// <summary>
        /// Hold current value for use latest recd value.
        /// </summary>
        private bool useLatestRecd = false;
        /// <summary>
        /// Gets or sets useLatestRecd.
        /// </summary>
        public bool UseLatestRecd
        {
            get
            {
                return useLatestRecd;
            }
            set
            {
                if (useLatestRecd == value) return;
                useLatestRecd = value;
                OnPropertyChanged("UseLatestRecd");
            }
        }

        /// <summary>
        /// Gets or sets stimulus type.
        /// </summary>
        /// <remarks>In case of REC recording method is set automatically.</remarks>
        public override REMCommon.StimulusType StimulusType
        {
            get
            {
                return base.StimulusType;
            }
            set
            {
                // Store the stimulus before deriving the recording method, so the base class
                // already holds the new type.
                base.StimulusType = value;
                // Stimuli analysed as a spectrum (the chirp, noises) force FFT. Swept tones fall back to the general
                // maximum sweep resolution.
                if (REMCommon.REMUtility.RecordingType(value) == REMCommon.RecordingType.FFT)
                {
                    RecordingMethod = REMCommon.RecordingMethod.FFT;
                }
                else
                {
                    RecordingMethod = generalSettings.MaximumSweepResolution;
                }
            }
        }


        /// <summary>
        /// Loads recording settings from xml element.
        /// </summary>
        /// <param name="parent">XmlElement to load data from.</param>
        /// <param name="isImport">Specify whether data are imported.</param>
        public override void LoadSettings(System.Xml.XmlElement parent, bool isImport)
        {
            try
            {
                // The test name lives three levels above the settings element. If that element is
                // absent, tName is null and the next line throws.
                XmlNode tName = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                TestName = tName.InnerText;

                // Elements read without a null check are required. A missing one throws a
                // NullReferenceException, and bad text throws from Parse. Properties assigned
                // before the failure keep their new values.
                ColorLeft = Int32.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
                ColorRight = Int32.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
                // The key is spelled "Continuos" and must match the spelling GetSettingsAsXml
                // writes.
                Continuous = bool.Parse(XmlHelper.SelectSingleNode(parent, "Continuos").InnerText);
                Preconditioning = Int32.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText);
                // Must stay before RecordingMethod is loaded. This setter overwrites
                // RecordingMethod, and loading it later restores the saved value.
                StimulusType = (REMCommon.StimulusType)Enum.Parse(typeof(REMCommon.StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                
                SweepDelay = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);

                SmoothingIndex = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);
                // The chart limits, ViewAsGain and UseLatestRECD are optional. When one is
                // missing, the current value stays.
                if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                {
                    MinimumChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                {
                    MaximumChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity") != null)
                {
                    MinimumResponseChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity") != null)
                {
                    MaximumResponseChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity") != null)
                {
                    MinimumGainChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity") != null)
                {
                    MaximumGainChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null)
                {
                    // Fields are written directly, so no change notification is raised for these
                    // two.
                    viewAsGain = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ViewAsGain").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "UseLatestRECD") !=  null)
                {
                    useLatestRecd = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "UseLatestRECD").InnerText);
                }
                InputLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "InputLevel").InnerText);
                // Loaded after StimulusType so the saved method wins over the one derived from the
                // stimulus.
                RecordingMethod = (REMCommon.RecordingMethod)Enum.Parse(typeof(REMCommon.RecordingMethod), XmlHelper.SelectSingleNode(parent, "RecordingMethod").InnerText);
                // The key "UsePrerecordedCouplerCourve" is spelled this way in both load and save.
                UsePrerecordedCouplerCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "UsePrerecordedCouplerCourve").InnerText);
                UseRECDForBothEars = bool.Parse(XmlHelper.SelectSingleNode(parent, "UseRECDForBothEars").InnerText);
                UseSPLProbe = bool.Parse(XmlHelper.SelectSingleNode(parent, "UseInsituSPLprobe").InnerText);
                try
                {
                    // A missing element or an unknown enum name falls back to the 2cc coupler
                    // instead of aborting the load.
                    CouplerUsed = (REMCommon.CouplerType)Enum.Parse(typeof(REMCommon.CouplerType), XmlHelper.SelectSingleNode(parent, "Coupler").InnerText);
                }
                catch
                {
                    CouplerUsed = REMCommon.CouplerType.Coupler_2ccIEC126;   // leave the default
                }
                ShowPredictedCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowPredictedCurve").InnerText);
                // Optional. When absent, the current value stays.
                if (XmlHelper.SelectSingleNode(parent, "UseDefaultPredictedCurveAndHideTest") != null)
                {
                    UseDefaultPredictedCurveAndHideTest = bool.Parse(XmlHelper.SelectSingleNode(parent, "UseDefaultPredictedCurveAndHideTest").InnerText);
                }
                MeasurementTime = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets    current settings as xmlElement.
        /// </summary>
        /// <param name="parent">Parent element for new data.</param>
        /// <param name="includeNameTag">Boolen value specifying whether to add the test name tag.</param>
        /// <param name="isExport">Specify whether data should be exported.</param>
        /// <returns>The parent element.</returns>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // The name tag is written beside Settings, which is where LoadSettings looks three
            // levels up from the type element.
            if (includeNameTag) XmlHelper.AddElement(parent, "TestName", TestName);

            XmlElement Settings = XmlHelper.AddElement(parent, "Settings");
            XmlElement TypeSettings = XmlHelper.AddElement(Settings, "TypeSettings");
            // The element is named after TestType. LoadSettings receives this element as its
            // parent.
            XmlElement test = XmlHelper.AddElement(TypeSettings, TestType.ToString());

            XmlHelper.AddElement(test, "ColorRight", ColorRight.ToString());
            XmlHelper.AddElement(test, "ColorLeft", ColorLeft.ToString());
            // Booleans are written lowercase ("true"/"false"). bool.Parse accepts either case on
            // load.
            XmlHelper.AddElement(test, "Continuos", Continuous.ToString().ToLower());
            XmlHelper.AddElement(test, "Preconditioning", Preconditioning.ToString());
            XmlHelper.AddElement(test, "StimulusType", StimulusType.ToString());
            XmlHelper.AddElement(test, "SweepDelay", SweepDelay.ToString());
            XmlHelper.AddElement(test, "SmoothingIndex", SmoothingIndex.ToString());

            XmlHelper.AddElement(test, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(test, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            XmlHelper.AddElement(test, "MinimumResponseChartIntensity", MinimumResponseChartIntensity.ToString());
            XmlHelper.AddElement(test, "MaximumResponseChartIntensity", MaximumResponseChartIntensity.ToString());
            XmlHelper.AddElement(test, "MinimumGainChartIntensity", MinimumGainChartIntensity.ToString());
            XmlHelper.AddElement(test, "MaximumGainChartIntensity", MaximumGainChartIntensity.ToString());
            XmlHelper.AddElement(test, "ViewAsGain",viewAsGain.ToString().ToLower());
            XmlHelper.AddElement(test, "UseLatestRECD", useLatestRecd.ToString().ToLower());
    
            XmlHelper.AddElement(test, "InputLevel", InputLevel.ToString());
            XmlHelper.AddElement(test, "RecordingMethod", RecordingMethod.ToString());
            XmlHelper.AddElement(test, "UsePrerecordedCouplerCourve", UsePrerecordedCouplerCurve.ToString().ToLower());
            XmlHelper.AddElement(test, "UseRECDForBothEars", UseRECDForBothEars.ToString().ToLower());
            XmlHelper.AddElement(test, "UseInsituSPLprobe", UseSPLProbe.ToString().ToLower());
            XmlHelper.AddElement(test, "Coupler", CouplerUsed.ToString());
            XmlHelper.AddElement(test, "ShowPredictedCurve", ShowPredictedCurve.ToString().ToLower());
            XmlHelper.AddElement(test, "UseDefaultPredictedCurveAndHideTest", UseDefaultPredictedCurveAndHideTest.ToString().ToLower());
            // Written for every save.
            XmlHelper.AddElement(test, "CombinedScreenIndex", CombinedScreenIndex.ToString());
            XmlHelper.AddElement(test, "MeasurementTime", MeasurementTime.ToString());
            return parent;
        }
        #endregion

        /// <summary>
        /// Indicates whether plugin supports combined screen mode.
        /// </summary>
        public override bool AllowCombinedScreenMode
        {
            // Always false. This test never takes part in combined screen mode.
            get { return false; }
        }
    }


}
