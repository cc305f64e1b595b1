/*
 * Holds the tone-test settings of an audiometer setup and moves them to and from XML. The
 * constructor fills in defaults, including two identical lists of 18 frequency values.
 * LoadSettings then overwrites the values from child elements of a given parent, and
 * GetSettingsAsXml writes them back as child elements, using matching tag names. Two encodings
 * must mirror each other: the inverted HideUnselectedFrequencies flag and one MaskingTypes element
 * per masking flag. Nested setup objects for speech banana, classification areas, phoneme overlay,
 * interaural attenuation and keyboard handling load and save themselves against the same parent.
 * Clone produces a copy whose lists and nested setups are separate from the original.
 */
using ZenveNo.XmlTools;
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
namespace ZALNERO.AUD.SettingsData {
    /// <summary>
    /// Implements ICloneable through Clone below, which returns object, so callers cast the result
    /// back to ToneSetup.
    /// </summary>
    public class ToneSetup : System.ICloneable {

        /// <summary>
        /// Signature for NotifyShowOnlyMaskedThresholdsChange handlers; it carries no arguments, so
        /// a handler reads the new value back from ShowOnlyMaskedThresholdsToggel.
        /// </summary>
        public delegate void ChangedDelegate();

        #region Fields

        /// <summary>
        /// The constructor assigns these channel defaults again, so its values are the ones a new
        /// instance ends up with; change both places together to keep them consistent.
        /// </summary>
        OutputChannel outputChannel1 = OutputChannel.Right;
        OutputChannel outputChannel2 = OutputChannel.Left;

        InputChannel inputChannel1 = InputChannel.Tone;
        InputChannel inputChannel2 = InputChannel.NB;

        /// <summary>
        /// Only channel 1 has a pulse type; channel 2 has a presentation state but no pulse
        /// setting.
        /// </summary>
        PresentationState presentationStateChannel1 = PresentationState.Manual;
        PulseType pulseTypeChannel1 = PulseType.Continuous;

        PresentationState presentationStateChannel2 = PresentationState.Manual;

        /// <summary>
        /// Defaults to true and, unlike most flags, keeps its current value when LoadSettings finds
        /// no ShowMaskingIconsInSidePanel tag.
        /// </summary>
        bool showMaskingIconsInSidePanel = true;

        /// <summary>
        /// Enum fields without initializers start at the enum's zero value until LoadSettings
        /// parses them by name.
        /// </summary>
        JumpStrategy jumpStrategy;

        ButterflyReturnToValue butterflyReturnToValue;

        IntensityDecreseFrequencySteps intensityDecreseFrequencySteps;

        SubMeasurementTypes measurementTypes;

        /// <summary>
        /// Plain integers with no range check here; LoadSettings reads them with int.Parse, so a
        /// non-numeric tag throws FormatException.
        /// </summary>
        int monitorIndexLevel = 0;


        int defaultTalkBackLevel = 0;

        int warbleFrequency = 1;

        bool talkBack = false;

        /// <summary>
        /// No initializer, so both start false until LoadSettings reads MonitorChannel1 and
        /// MonitorChannel2.
        /// </summary>
        bool monitorChannel1;
        bool monitorChannel2;

        bool aided = false;
        bool synchrone = false;
        bool binaural = false;
        bool storeMaskedThresholdsInSeperateCurve = false;
        bool storeMaskingInformationOnScreen = false;

        bool showCh1andCh2InSingleAudiogram = false;
        bool showMaskingCursor = false;
        bool swapIntensityKeysOnPCKeyboard = false;
        bool swapArrowsOnIntensityButtons = false;
        bool showHearingLossndexOnAudiogram = false;
        bool showFletcherIndex = false;
        bool hideUnselectedFrequencies = false;


        bool ignoreMouseOverTouchSwitch = false;
        bool jumpToOneKHzByOutputChange = false;

        /// <summary>
        /// Both lists start with the same 18 values in the constructor but are separate instances,
        /// so changing one leaves the other alone; LoadSettings clears and refills them in place.
        /// </summary>
        List<int> toneAudiometriHLMCL;
        List<int> toneAudiometriUCL;

        /// <summary>
        /// Starts empty and is filled only from FletcherFrequencies/Frequency tags.
        /// </summary>
        List<int> fletcherFrequencies;

        int pTAAddition;

        /// <summary>
        /// Treated as a flag set: LoadSettings ORs together one value per MaskingTypes element, and
        /// GetSettingsAsXml writes one element per set flag.
        /// </summary>
        Masking maskingTypes;

        /// <summary>
        /// Both flags are loaded from the same tag, but only the Toggel one raises a change event
        /// when set through its property.
        /// </summary>
        bool showOnlyMaskedThresholds;
        bool showOnlyMaskedThresholdsToggel;

        /// <summary>
        /// Created with a null element so each nested setup exists before LoadSettings runs;
        /// LoadSettings replaces the speech banana, classification, overlay and interaural objects
        /// with new instances rather than updating them.
        /// </summary>
        SpeechBananaSetup speechBananaData = new SpeechBananaSetup((XmlElement)null);
        ClassificationSetup classificationData = new ClassificationSetup((XmlElement)null);
        PhonemesSoundOverlaySetup phonemesSoundOverlayData = new PhonemesSoundOverlaySetup((XmlElement)null);
        InterauralAttenuationSetup interauralAttenuationData = new InterauralAttenuationSetup();

        /// <summary>
        /// Created in the constructor for TestType.Tone and reused by LoadSettings, which calls
        /// Load on this same instance instead of replacing it.
        /// </summary>
        AudiometerKeyboardSettings audiometerKeyboardSettings;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Fills the defaults for a fresh setup: two lists of the same 18 frequency values from 125
        /// to 20000 in ascending order and an empty Fletcher list. Channel 1 is Right/Tone and
        /// channel 2 is Left/NB, with manual presentation, continuous pulses, no masking and a
        /// keyboard setup for tone tests.
        /// </summary>
        public ToneSetup() {
            toneAudiometriHLMCL = new List<int>();
            toneAudiometriHLMCL.Add(125);
            toneAudiometriHLMCL.Add(250);
            toneAudiometriHLMCL.Add(500);
            toneAudiometriHLMCL.Add(750);
            toneAudiometriHLMCL.Add(1000);
            toneAudiometriHLMCL.Add(1500);
            toneAudiometriHLMCL.Add(2000);

            toneAudiometriHLMCL.Add(3000);
            toneAudiometriHLMCL.Add(4000);
            toneAudiometriHLMCL.Add(6000);
            toneAudiometriHLMCL.Add(8000);

            toneAudiometriHLMCL.Add(9000);
            toneAudiometriHLMCL.Add(10000);
            toneAudiometriHLMCL.Add(11200);
            toneAudiometriHLMCL.Add(14000);

            toneAudiometriHLMCL.Add(16000);
            toneAudiometriHLMCL.Add(18000);
            toneAudiometriHLMCL.Add(20000);

            toneAudiometriUCL = new List<int>();
            toneAudiometriUCL.Add(125);
            toneAudiometriUCL.Add(250);
            toneAudiometriUCL.Add(500);
            toneAudiometriUCL.Add(750);
            toneAudiometriUCL.Add(1000);
            toneAudiometriUCL.Add(1500);
            toneAudiometriUCL.Add(2000);

            toneAudiometriUCL.Add(3000);
            toneAudiometriUCL.Add(4000);
            toneAudiometriUCL.Add(6000);
            toneAudiometriUCL.Add(8000);

            toneAudiometriUCL.Add(9000);
            toneAudiometriUCL.Add(10000);
            toneAudiometriUCL.Add(11200);
            toneAudiometriUCL.Add(14000);

            toneAudiometriUCL.Add(16000);
            toneAudiometriUCL.Add(18000);
            toneAudiometriUCL.Add(20000);


            fletcherFrequencies = new List<int>();

            outputChannel1 = OutputChannel.Right;
            outputChannel2 = OutputChannel.Left;

            // Goes through the property while the neighbouring lines set fields directly; the
            // setter only stores the value, so the effect is the same.
            InputChannel1 = InputChannel.Tone;
            inputChannel2 = InputChannel.NB;

            presentationStateChannel1 = PresentationState.Manual;
            pulseTypeChannel1 = PulseType.Continuous;

            talkBack = false;
            defaultTalkBackLevel = 0;
            warbleFrequency = 1;

            maskingTypes = Masking.None;

            audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.Tone);
            // Replaces the instance created by the field initializer with another default one.
            interauralAttenuationData = new InterauralAttenuationSetup();
        }

        #endregion Constructors

        #region Properties

        public PhonemesSoundOverlaySetup PhonemesSoundOverlay { get { return phonemesSoundOverlayData; } set { phonemesSoundOverlayData = value; } }

        public InterauralAttenuationSetup InterauralAttenuationData { get { return interauralAttenuationData; } set { interauralAttenuationData = value; } }

        public bool ShowOnlyMaskedThresholds {
            get { return showOnlyMaskedThresholds; }
            set { showOnlyMaskedThresholds = value; }
        }

        /// <summary>
        /// Setting this raises NotifyShowOnlyMaskedThresholdsChange on every assignment, even when
        /// the value is unchanged; the null check covers the case with no subscribers.
        /// </summary>
        public bool ShowOnlyMaskedThresholdsToggel {
            get { return showOnlyMaskedThresholdsToggel; }
            set {
                showOnlyMaskedThresholdsToggel = value;
                if (NotifyShowOnlyMaskedThresholdsChange != null)
                    NotifyShowOnlyMaskedThresholdsChange();
            }
        }

        public SpeechBananaSetup SpeechBananaData { get { return speechBananaData; } set { speechBananaData = value; } }

        /// <summary>
        /// The property name differs from its field; it exposes classificationData, which
        /// LoadSettings builds from the ClassificationsAreas child element.
        /// </summary>
        public ClassificationSetup ClassificationsAreasList { get { return classificationData; } set { classificationData = value; } }


        public int WarbleFrequency {
            get { return warbleFrequency; }
            set { warbleFrequency = value; }
        }

        public ButterflyReturnToValue ButterflyReturnToValue {
            get { return butterflyReturnToValue; }
            set { butterflyReturnToValue = value; }
        }



        public OutputChannel OutputChannel1 {
            get { return outputChannel1; }
            set { outputChannel1 = value; }
        }

        public OutputChannel OutputChannel2 {
            get { return outputChannel2; }
            set { outputChannel2 = value; }
        }

        public InputChannel InputChannel1 {
            get { return inputChannel1; }
            set { inputChannel1 = value; }
        }

        public InputChannel InputChannel2 {
            get { return inputChannel2; }
            set { inputChannel2 = value; }
        }

        public PresentationState PresentationStateChannel1 {
            get { return presentationStateChannel1; }
            set { presentationStateChannel1 = value; }
        }

        public PresentationState PresentationStateChannel2 {
            get { return presentationStateChannel2; }
            set { presentationStateChannel2 = value; }
        }

        public PulseType PulseTypeChannel1 {
            get { return pulseTypeChannel1; }
            set { pulseTypeChannel1 = value; }
        }

        public bool MonitorChannel1 {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }

        public bool MonitorChannel2 {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        public int MonitorIndexLevel {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }

        public bool TalkBack {
            get { return talkBack; }
            set { talkBack = value; }
        }

        public int DefaultTalkBackLevel {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }

        public bool Synchrone {
            get { return synchrone; }
            set { synchrone = value; }
        }

        public bool Aided {
            get { return aided; }
            set { aided = value; }
        }

        public bool Binaural {
            get { return binaural; }
            set { binaural = value; }
        }

        public SubMeasurementTypes MeasurementTypes {
            get { return measurementTypes; }
            set { measurementTypes = value; }
        }

        public bool ShowMaskingIconsInSidePanel {
            get { return showMaskingIconsInSidePanel; }
            set { showMaskingIconsInSidePanel = value; }
        }

        public bool IgnoreMouseOverTouchSwitch {
            get { return ignoreMouseOverTouchSwitch; }
            set { ignoreMouseOverTouchSwitch = value; }
        }


        public bool JumpToOneKHzByOutputChange {
            get { return jumpToOneKHzByOutputChange; }
            set { jumpToOneKHzByOutputChange = value; }
        }

        public JumpStrategy JumpStrategy {
            get { return jumpStrategy; }
            set { jumpStrategy = value; }
        }

        public int PTAAddition {
            get { return pTAAddition; }
            set { pTAAddition = value; }
        }

        public IntensityDecreseFrequencySteps IntensityDecreseFrequencySteps {
            get { return intensityDecreseFrequencySteps; }
            set { intensityDecreseFrequencySteps = value; }
        }

        public bool StoreMaskedThresholdsInSeperateCurve {
            get { return storeMaskedThresholdsInSeperateCurve; }
            set { storeMaskedThresholdsInSeperateCurve = value; }
        }

        public bool StoreMaskingInformationOnScreen {
            get { return storeMaskingInformationOnScreen; }
            set { storeMaskingInformationOnScreen = value; }
        }

        /// <summary>
        /// Auto-property that defaults to false; LoadSettings overwrites it only when a
        /// SwitchOffMaskingAtStore tag is present.
        /// </summary>
        public bool SwitchOffMaskingAtStore { get; set; }

        public Masking MaskingTypes {
            get { return maskingTypes; }
            set { maskingTypes = value; }
        }

        public bool ShowCh1andCh2InSingleAudiogram {
            get { return showCh1andCh2InSingleAudiogram; }
            set { showCh1andCh2InSingleAudiogram = value; }
        }

        public bool ShowMaskingCursor {
            get { return showMaskingCursor; }
            set { showMaskingCursor = value; }
        }

        public bool SwapIntensityKeysOnPCKeyboard {
            get { return swapIntensityKeysOnPCKeyboard; }
            set { swapIntensityKeysOnPCKeyboard = value; }
        }

        public bool SwapArrowsOnIntensityButtons {
            get { return swapArrowsOnIntensityButtons; }
            set { swapArrowsOnIntensityButtons = value; }
        }

        /// <summary>
        /// Named differently from its backing field; in XML it is stored under
        /// ShowHearingLossndexOnAudiogram, and LoadSettings and GetSettingsAsXml must keep using
        /// that same tag.
        /// </summary>
        public bool ShowCPTAMAindexOnAudiogram {
            get { return showHearingLossndexOnAudiogram; }
            set { showHearingLossndexOnAudiogram = value; }
        }

        public bool ShowFletcherIndexOnAudiogram {
            get { return showFletcherIndex; }
            set { showFletcherIndex = value; }
        }

        public ZALNERO.AUD.SettingsData.KeyboardHandling.AudiometerKeyboardSettings AudiometerKeyboardSetup {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }

        public bool HideUnselectedFrequencies {
            get { return hideUnselectedFrequencies; }
            set { hideUnselectedFrequencies = value; }
        }

        /// <summary>
        /// The setter takes the caller's list without copying, so later changes to that list show
        /// up here; Clone copies the contents instead.
        /// </summary>
        public List<int> ToneAudiometriHLMCL {
            get { return toneAudiometriHLMCL; }
            set { toneAudiometriHLMCL = value; }
        }

        public List<int> ToneAudiometriUCL {
            get { return toneAudiometriUCL; }
            set { toneAudiometriUCL = value; }
        }

        public List<int> FletcherFrequencies {
            get { return fletcherFrequencies; }
            set { fletcherFrequencies = value; }
        }

        /// <summary>
        /// The getter reports true when there is no speech banana data at all, while the setter
        /// writes straight through to speechBananaData and so needs that object to exist.
        /// </summary>
        public bool ShowSpeechBanana { get { return speechBananaData == null || SpeechBananaData.ShowSpeechBanana; } set { speechBananaData.ShowSpeechBanana = value; } }

        public bool ShowSpeechBananaGUI { get { return speechBananaData == null || SpeechBananaData.ShowSpeechBananaGUI; } set { speechBananaData.ShowSpeechBananaGUI = value; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads every setting from child elements of parent, mostly through the public setters.
        /// Tags read without a prior null check are treated as required, and their text must parse:
        /// Enum.Parse takes enum names, bool.Parse takes true or false in any letter case, and
        /// int.Parse takes integers. A parse failure partway through leaves the values assigned
        /// before it in place. Synchrone, showOnlyMaskedThresholds, SwitchOffMaskingAtStore,
        /// ShowMaskingIconsInSidePanel and InterauralAttenuationSetupData are checked first, so XML
        /// lacking them still loads.
        /// </summary>
        public void LoadSettings(XmlElement parent) {
            OutputChannel1 = (ZALNERO.AUD.AUDCommon.Enums.OutputChannel)System.Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel1").InnerText);
            OutputChannel2 = (ZALNERO.AUD.AUDCommon.Enums.OutputChannel)System.Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel2").InnerText);

            InputChannel1 = (ZALNERO.AUD.AUDCommon.Enums.InputChannel)System.Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel1").InnerText);
            InputChannel2 = (ZALNERO.AUD.AUDCommon.Enums.InputChannel)System.Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel2").InnerText);

            PresentationStateChannel1 = (ZALNERO.AUD.AUDCommon.Enums.PresentationState)System.Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel1").InnerText);
            PresentationStateChannel2 = (ZALNERO.AUD.AUDCommon.Enums.PresentationState)System.Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel2").InnerText);

            PulseTypeChannel1 = (PulseType)System.Enum.Parse(typeof(PulseType), XmlHelper.SelectSingleNode(parent, "PulseTypeChannel1").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);

            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            // A missing Synchrone tag sets the value to false rather than keeping the current one.
            if (XmlHelper.SelectSingleNode(parent, "Synchrone") != null) {
                Synchrone = bool.Parse(XmlHelper.SelectSingleNode(parent, "Synchrone").InnerText);
            } else {
                Synchrone = false;
            }

            Aided = bool.Parse(XmlHelper.SelectSingleNode(parent, "Aided").InnerText);
            Binaural = bool.Parse(XmlHelper.SelectSingleNode(parent, "Binaural").InnerText);

            MeasurementTypes = (SubMeasurementTypes)System.Enum.Parse(typeof(SubMeasurementTypes), XmlHelper.SelectSingleNode(parent, "MeasurementTypes").InnerText);

            IgnoreMouseOverTouchSwitch = bool.Parse(XmlHelper.SelectSingleNode(parent, "IgnoreMouseOverTouchSwitch").InnerText);
            JumpToOneKHzByOutputChange = bool.Parse(XmlHelper.SelectSingleNode(parent, "JumpToOneKHzByOutputChange").InnerText);

            JumpStrategy = (JumpStrategy)System.Enum.Parse(typeof(JumpStrategy), XmlHelper.SelectSingleNode(parent, "JumpStrategy").InnerText);

            WarbleFrequency = int.Parse(XmlHelper.SelectSingleNode(parent, "WarbleFrequency").InnerText);

            IntensityDecreseFrequencySteps = (IntensityDecreseFrequencySteps)System.Enum.Parse(typeof(IntensityDecreseFrequencySteps), XmlHelper.SelectSingleNode(parent, "IntensityDecreseFrequencySteps").InnerText);

            StoreMaskedThresholdsInSeperateCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "StoreMaskedThresholdsInSeperateCurve").InnerText);

            // MaskingTypes appears once per active flag, and each element's text is parsed and
            // ORed in. For example, elements TotalNoiseMasking and SpeechMasking give
            // TotalNoiseMasking | SpeechMasking, and no elements give Masking.None. Because the
            // result is assigned to the field at the end, it replaces the old flags rather than
            // adding to them.
            XmlNodeList maskingTypesNodes = XmlHelper.SelectNodes(parent, "MaskingTypes");
            Masking maskingTypesTemp = Masking.None;
            foreach (XmlElement node in maskingTypesNodes)
                maskingTypesTemp |= (Masking)System.Enum.Parse(typeof(Masking), node.InnerText);
            maskingTypes = maskingTypesTemp;

            StoreMaskingInformationOnScreen = bool.Parse(XmlHelper.SelectSingleNode(parent, "StoreMaskingInformationOnScreen").InnerText);

            ShowCh1andCh2InSingleAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowCh1andCh2InSingleAudiogram").InnerText);
            ShowMaskingCursor = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowMaskingCursor").InnerText);
            SwapIntensityKeysOnPCKeyboard = bool.Parse(XmlHelper.SelectSingleNode(parent, "SwapIntensityKeysOnPCKeyboard").InnerText);
            SwapArrowsOnIntensityButtons = bool.Parse(XmlHelper.SelectSingleNode(parent, "SwapArrowsOnIntensityButtons").InnerText);
            ShowCPTAMAindexOnAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowHearingLossndexOnAudiogram").InnerText);
            ShowFletcherIndexOnAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowFletcherIndexOnAudiogram").InnerText);

            // Negated on read because GetSettingsAsXml writes the inverted value: a stored false
            // becomes true here.
            HideUnselectedFrequencies = !bool.Parse(XmlHelper.SelectSingleNode(parent, "HideUnselectedFrequencies").InnerText);
            ButterflyReturnToValue = (ButterflyReturnToValue)System.Enum.Parse(typeof(ButterflyReturnToValue), XmlHelper.SelectSingleNode(parent, "ButterflyReturnToValue").InnerText);

            PTAAddition = int.Parse(XmlHelper.SelectSingleNode(parent, "PTAAddition").InnerText);

            // The list is cleared before refilling, so when the ToneAudiometriHLMCL tag is missing
            // it ends up empty rather than holding the constructor defaults; values are appended
            // in document order.
            toneAudiometriHLMCL.Clear();
            foreach (XmlNode node in XmlHelper.SelectNodes(parent, "ToneAudiometriHLMCL/Frequency"))
                toneAudiometriHLMCL.Add(int.Parse(node.InnerText));

            toneAudiometriUCL.Clear();
            foreach (XmlNode node in XmlHelper.SelectNodes(parent, "ToneAudiometriUCL/Frequency"))
                toneAudiometriUCL.Add(int.Parse(node.InnerText));

            fletcherFrequencies.Clear();
            foreach (XmlNode node in XmlHelper.SelectNodes(parent, "FletcherFrequencies/Frequency"))
                fletcherFrequencies.Add(int.Parse(node.InnerText));

            // Speech banana data is built from parent itself, while the classification and overlay
            // setups are given their own child elements.
            SpeechBananaData = new SpeechBananaSetup(parent);
            classificationData = new ClassificationSetup(XmlHelper.SelectSingleNode(parent, "ClassificationsAreas"));
            // Assigns both fields directly, so the change event of ShowOnlyMaskedThresholdsToggel
            // is not raised during loading; a missing tag sets both to false.
            showOnlyMaskedThresholds = showOnlyMaskedThresholdsToggel = XmlHelper.SelectSingleNode(parent, "showOnlyMaskedThresholds") != null ? Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "showOnlyMaskedThresholds").InnerText) : false;
            phonemesSoundOverlayData = new PhonemesSoundOverlaySetup(XmlHelper.SelectSingleNode(parent, "PhonemesSoundOverlay"));
            // Loads into the existing keyboard setup that the constructor created.
            audiometerKeyboardSettings.Load(parent);
            // These two flags keep their current values when their tags are absent.
            if (XmlHelper.SelectSingleNode(parent, "SwitchOffMaskingAtStore") != null)
                SwitchOffMaskingAtStore = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "SwitchOffMaskingAtStore").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "ShowMaskingIconsInSidePanel") != null)
                showMaskingIconsInSidePanel = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "ShowMaskingIconsInSidePanel").InnerText);
            // Builds the interaural setup in a local and assigns it at the end; without the
            // InterauralAttenuationSetupData tag the result is a fresh default, not the previous
            // data.
            InterauralAttenuationSetup tempSetting = new InterauralAttenuationSetup();
            if (XmlHelper.SelectSingleNode(parent, "InterauralAttenuationSetupData") != null) { tempSetting.LoadSettings(XmlHelper.SelectSingleNode(parent, "InterauralAttenuationSetupData")); }
            interauralAttenuationData = tempSetting;
        }


        public void LoadSpeechBananCurve(XmlNodeList curveNodes, ref XYPoint[] curve) {

            int counter = 0;

            if (curveNodes != null && curveNodes.Count > 0) {

                curve = new XYPoint[curveNodes.Count];

                foreach (XmlElement xmlCurvePoint in curveNodes) {
                    curve[counter] = new XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlCurvePoint, "X").InnerText), XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlCurvePoint, "Y").InnerText));
                    counter++;
                }
            }
        }


        /// <summary>
        /// Appends all settings as child elements of parent and returns that same parent, in a
        /// layout LoadSettings reads back: bools lower case, enums by name, integers via ToString.
        /// Missing classification, phoneme overlay and interaural objects are replaced on this
        /// instance by defaults before saving, so the call can change this object; missing speech
        /// banana data is skipped.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent, bool includeImages, Protocol overrideProtocol) {
            XmlHelper.AddElement(parent, "OutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "OutputChannel2", OutputChannel2.ToString());

            XmlHelper.AddElement(parent, "InputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "InputChannel2", InputChannel2.ToString());

            XmlHelper.AddElement(parent, "PresentationStateChannel1", PresentationStateChannel1.ToString());
            XmlHelper.AddElement(parent, "PresentationStateChannel2", PresentationStateChannel2.ToString());

            XmlHelper.AddElement(parent, "PulseTypeChannel1", PulseTypeChannel1.ToString());

            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "Synchrone", Synchrone.ToString().ToLower());

            XmlHelper.AddElement(parent, "Aided", Aided.ToString().ToLower());
            XmlHelper.AddElement(parent, "Binaural", Binaural.ToString().ToLower());

            XmlHelper.AddElement(parent, "MeasurementTypes", MeasurementTypes.ToString());

            XmlHelper.AddElement(parent, "IgnoreMouseOverTouchSwitch", IgnoreMouseOverTouchSwitch.ToString().ToLower());
            XmlHelper.AddElement(parent, "JumpToOneKHzByOutputChange", JumpToOneKHzByOutputChange.ToString().ToLower());

            XmlHelper.AddElement(parent, "JumpStrategy", JumpStrategy.ToString());

            XmlHelper.AddElement(parent, "WarbleFrequency", WarbleFrequency.ToString());

            XmlHelper.AddElement(parent, "IntensityDecreseFrequencySteps", IntensityDecreseFrequencySteps.ToString());

            XmlHelper.AddElement(parent, "StoreMaskedThresholdsInSeperateCurve", StoreMaskedThresholdsInSeperateCurve.ToString().ToLower());
            XmlHelper.AddElement(parent, "StoreMaskingInformationOnScreen", StoreMaskingInformationOnScreen.ToString().ToLower());

            // Writes one MaskingTypes element for each of these four flags that is set, in this
            // fixed order, and LoadSettings ORs them back. For example, PureToneMasking |
            // SpeechMasking produces two elements.
            if ((maskingTypes & Masking.TotalNoiseMasking) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.TotalNoiseMasking.ToString());
            if ((maskingTypes & Masking.PureToneMasking) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.PureToneMasking.ToString());
            if ((maskingTypes & Masking.InterauralIntensityDifferenceMasking) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.InterauralIntensityDifferenceMasking.ToString());
            if ((maskingTypes & Masking.SpeechMasking) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.SpeechMasking.ToString());

            XmlHelper.AddElement(parent, "ShowMaskingCursor", ShowMaskingCursor.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowCh1andCh2InSingleAudiogram", ShowCh1andCh2InSingleAudiogram.ToString().ToLower());
            XmlHelper.AddElement(parent, "SwapIntensityKeysOnPCKeyboard", SwapIntensityKeysOnPCKeyboard.ToString().ToLower());
            XmlHelper.AddElement(parent, "SwapArrowsOnIntensityButtons", SwapArrowsOnIntensityButtons.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowHearingLossndexOnAudiogram", ShowCPTAMAindexOnAudiogram.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowFletcherIndexOnAudiogram", ShowFletcherIndexOnAudiogram.ToString().ToLower());

            // Written inverted; LoadSettings negates it again, so a round trip keeps the value.
            XmlHelper.AddElement(parent, "HideUnselectedFrequencies", (!HideUnselectedFrequencies).ToString().ToLower());

            XmlHelper.AddElement(parent, "ButterflyReturnToValue", ButterflyReturnToValue.ToString());

            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());

            XmlHelper.AddElement(parent, "PTAAddition", PTAAddition.ToString());

            // Each list becomes a wrapper element with one Frequency child per value in list
            // order, matching the paths LoadSettings selects.
            XmlElement xmlToneAudiometry1 = XmlHelper.AddElement(parent, "ToneAudiometriHLMCL");
            foreach (int f in toneAudiometriHLMCL)
                XmlHelper.AddElement(xmlToneAudiometry1, "Frequency", f.ToString());

            XmlElement xmlToneAudiometry2 = XmlHelper.AddElement(parent, "ToneAudiometriUCL");
            foreach (int f in toneAudiometriUCL)
                XmlHelper.AddElement(xmlToneAudiometry2, "Frequency", f.ToString());

            XmlElement xmlFletcherFrequencies = XmlHelper.AddElement(parent, "FletcherFrequencies");
            foreach (int f in FletcherFrequencies)
                XmlHelper.AddElement(xmlFletcherFrequencies, "Frequency", f.ToString());

            if (SpeechBananaData != null)
                SpeechBananaData.SaveToXML(parent);

            if (classificationData == null)
                classificationData = new ClassificationSetup((XmlElement)null);
            classificationData.SaveDataXML(parent);

            XmlHelper.AddElement(parent, "showOnlyMaskedThresholds", ShowOnlyMaskedThresholds.ToString().ToLower());
            // With an override protocol, the phoneme overlay from that protocol's tone settings is
            // written instead of this instance's own; if that overlay is null, a default one is
            // written without being stored back.
            if (overrideProtocol == null) {
                if (phonemesSoundOverlayData == null)
                    phonemesSoundOverlayData = new PhonemesSoundOverlaySetup((XmlElement)null);
                phonemesSoundOverlayData.SaveDataXML(parent, true);
            } else {
                PhonemesSoundOverlaySetup overlay =overrideProtocol.ToneSettings.PhonemesSoundOverlay==null?new PhonemesSoundOverlaySetup((XmlElement)null): overrideProtocol.ToneSettings.PhonemesSoundOverlay;
                overlay.SaveDataXML(parent, true);
            }


            // Needs audiometerKeyboardSettings to be set, because unlike the setups above it is
            // not replaced when null.
            audiometerKeyboardSettings.Save(parent);

            XmlHelper.AddElement(parent, "SwitchOffMaskingAtStore", SwitchOffMaskingAtStore.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowMaskingIconsInSidePanel", showMaskingIconsInSidePanel.ToString().ToLower());
            if (interauralAttenuationData == null) { interauralAttenuationData = new InterauralAttenuationSetup(); }
            // InterauralAttenuationSetupData is the child element LoadSettings looks for.
            interauralAttenuationData.GetSettingsAsXml(XmlHelper.AddElement(parent, "InterauralAttenuationSetupData"));
            return parent;
        }

        /// <summary>
        /// Raised only by the ShowOnlyMaskedThresholdsToggel setter.
        /// </summary>
        public event ChangedDelegate NotifyShowOnlyMaskedThresholdsChange;

        /// <summary>
        /// MemberwiseClone copies every field, including the event's handler list, so the copy
        /// notifies the same subscribers. The three frequency lists are then rebuilt element by
        /// element, and each nested setup is cloned through its own Clone, so the copy can be
        /// edited without touching the original. Each nested setup must be non-null here, since
        /// Clone is called on it directly.
        /// </summary>
        public object Clone() {
            ToneSetup ret = MemberwiseClone() as ToneSetup;
            // create new lists !
            ret.toneAudiometriHLMCL = new List<int>();
            foreach (int tone in toneAudiometriHLMCL)
                ret.toneAudiometriHLMCL.Add(tone);
            ret.toneAudiometriUCL = new List<int>();
            foreach (int tone in toneAudiometriUCL)
                ret.toneAudiometriUCL.Add(tone);
            ret.fletcherFrequencies = new List<int>();
            foreach (int tone in fletcherFrequencies)
                ret.fletcherFrequencies.Add(tone);
            ret.speechBananaData = speechBananaData.Clone();
            ret.classificationData = classificationData.Clone();
            ret.phonemesSoundOverlayData = phonemesSoundOverlayData.Clone();
            ret.InterauralAttenuationData = (InterauralAttenuationSetup)interauralAttenuationData.Clone();
            ret.audiometerKeyboardSettings = (AudiometerKeyboardSettings)audiometerKeyboardSettings.Clone();
            return ret;
        }
        #endregion Methods
    }
}
