/*
 * Holds the settings of a speech test (output and input channel routing, presentation and pulse
 * modes, on/off flags, input and monitor levels, word-count options, result captions and comments,
 * four lists of selected stimuli, four norm curves and a keyboard-settings object) and moves them
 * to and from XML. LoadSettings reads each value from a named child of a given element, and
 * GetSettingsAsXml writes the same names back. Norm curves share one four-slot array that the Load
 * methods, SetNormValue, GetNormValues and SetNormValues all address through the same mapping from
 * norm type and syllable count to slot. GetNormValueAt50Procent reads a curve through
 * GetNormValues and interpolates the X where Y crosses 50. Clone gives a copy whose stimulus lists
 * and keyboard settings are separate objects.
 */
using System;
using System.Collections.Generic;
using ZALNERO.AUD.AUDCommon.Enums;
using XmlHelper = ZenveNo.XmlTools.XmlHelper;
using System.Xml;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Every property is a plain pass-through to its backing field with no range or null checks, so
    /// the only checking of values happens in LoadSettings, through the parse calls it uses.
    /// </summary>
    public class SpeechSetup
        : ICloneable
    {
        /// <summary>
        /// The stimulus lists must exist before LoadSettings, which appends to them. Captions and
        /// Show flags get their defaults from the field initializers.
        /// </summary>
        public SpeechSetup()
        {
            // Each test slot gets its own list object, so the four selections can change
            // independently; Clone also gives the copy four new lists.
            selectedSpeechStimulusSDS1 = new List<WaveSpeechStimulusType>();
            selectedSpeechStimulusSDS2 = new List<WaveSpeechStimulusType>();
            selectedSpeechStimulusSDS3 = new List<WaveSpeechStimulusType>();
            selectedSpeechStimulusSRT  = new List<WaveSpeechStimulusType>();

            //defaults
            outputChannel1 = OutputChannel.AudiometricHeadPhones;
            // Fields not set here, such as presentationStateChannel2, masking, the monitor flags
            // and the input levels, keep the language defaults: false, 0 or the enum member whose
            // value is 0.
            outputChannel2 = OutputChannel.Insert_Mask;
            // Goes through the property while the other defaults set fields; the setter only
            // assigns the field.
            InputChannel1 = InputChannel.Mic1;
            // Channel 2 defaults to a different input than channel 1, as set on the line above.
            inputChannel2 = InputChannel.SN;
            // This value is set only here and through its property; neither LoadSettings nor
            // GetSettingsAsXml reads or writes it, so it is not kept in the XML.
            speechSubMeasurementTypes = SubMeasurementTypes.HL;
            speechMeasurementTypes = SpeechMeasurementTypes.WR1;
            presentationStateChannel1 = PresentationState.Manual;
            pulseTypeChannel1 = PulseType.Continuous;
            // Empty comments keep a fresh object savable, because GetSettingsAsXml calls ToString
            // on each comment.
            commentSDS1 = "";
            commentSDS2 = "";
            commentSDS3 = "";
            // These three assignments give the same values the fields would already have by
            // default.
            talkBack = false;
            defaultTalkBackLevel = 0;
            allwaysShowWavefilePresentation = false;

            // Keyboard settings
            audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.Speech);
        }

        #region Properties

        /// <summary>
        /// The value is written as the enum member name and read back with Enum.Parse under the
        /// element name OutputChannel1.
        /// </summary>
        public OutputChannel OutputChannel1
        {
            get
            {
                return outputChannel1;
            }
            set
            {
                outputChannel1 = value;
            }
        }

        public OutputChannel OutputChannel2
        {
            get
            {
                return outputChannel2;
            }
            set
            {
                outputChannel2 = value;
            }
        }

        /// <summary>
        /// The setter accepts any member, including MonitorOnlyCD1; only LoadSettings maps that
        /// member to a CD input after it is read.
        /// </summary>
        public InputChannel InputChannel1
        {
            get
            {
                return inputChannel1;
            }
            set
            {
                inputChannel1 = value;
            }
        }

        public InputChannel InputChannel2
        {
            get
            {
                return inputChannel2;
            }
            set
            {
                inputChannel2 = value;
            }
        }

        /// <summary>
        /// Saved as lower-case "true" or "false" under the element name Masking.
        /// </summary>
        public bool Masking
        {
            get
            {
                return masking;
            }
            set
            {
                masking = value;
            }
        }

        public PresentationState PresentationStateChannel1
        {
            get
            {
                return presentationStateChannel1;
            }
            set
            {
                presentationStateChannel1 = value;
            }
        }

        public PresentationState PresentationStateChannel2
        {
            get
            {
                return presentationStateChannel2;
            }
            set
            {
                presentationStateChannel2 = value;
            }
        }

        public PulseType PulseTypeChannel1
        {
            get
            {
                return pulseTypeChannel1;
            }
            set
            {
                pulseTypeChannel1 = value;
            }
        }

        public bool MonitorChannel1
        {
            get
            {
                return monitorChannel1;
            }
            set
            {
                monitorChannel1 = value;
            }
        }

        public bool MonitorChannel2
        {
            get
            {
                return monitorChannel2;
            }
            set
            {
                monitorChannel2 = value;
            }
        }

        /// <summary>
        /// Any int is accepted and written as decimal text; LoadSettings reads it with Int32.Parse,
        /// so the value must fit in an int.
        /// </summary>
        public int MonitorIndexLevel
        {
            get
            {
                return monitorIndexLevel;
            }
            set
            {
                monitorIndexLevel = value;
            }
        }

        public bool TalkBack
        {
            get
            {
                return talkBack;
            }
            set
            {
                talkBack = value;
            }
        }

        /// <summary>
        /// Starts at 0 from the constructor; LoadSettings requires the DefaultTalkBackLevel element
        /// and fails if it is missing.
        /// </summary>
        public int DefaultTalkBackLevel
        {
            get
            {
                return defaultTalkBackLevel;
            }
            set
            {
                defaultTalkBackLevel = value;
            }
        }


        public bool Synchrone
        {
            get
            {
                return synchrone;
            }
            set
            {
                synchrone = value;
            }
        }

        public bool Aided
        {
            get
            {
                return aided;
            }
            set
            {
                aided = value;
            }
        }

        public bool Binaural
        {
            get
            {
                return binaural;
            }
            set
            {
                binaural = value;
            }
        }

        /// <summary>
        /// Because the XML methods skip this value, it keeps whatever the object already held when
        /// LoadSettings runs, HL for a new object.
        /// </summary>
        public SubMeasurementTypes SpeechSubMeasurementTypes
        {
            get
            {
                return speechSubMeasurementTypes;
            }
            set
            {
                speechSubMeasurementTypes = value;
            }
        }

        /// <summary>
        /// Saved and loaded by member name; unlike the sub-measurement type above, this one does
        /// round-trip through the XML.
        /// </summary>
        public SpeechMeasurementTypes SpeechMeasurementTypes
        {
            get
            {
                return speechMeasurementTypes;
            }
            set
            {
                speechMeasurementTypes = value;
            }
        }

        /// <summary>
        /// The four input levels are separate ints with no shared range rule here; each is saved
        /// under its own name, equal to the property name.
        /// </summary>
        public int InputLevelMic1
        {
            get
            {
                return inputLevelMic1;
            }
            set
            {
                inputLevelMic1 = value;
            }
        }

        public int InputLevelMic2
        {
            get
            {
                return inputLevelMic2;
            }
            set
            {
                inputLevelMic2 = value;
            }
        }

        public int InputLevelCD1
        {
            get
            {
                return inputLevelCD1;
            }
            set
            {
                inputLevelCD1 = value;
            }
        }

        public int InputLevelCD2
        {
            get
            {
                return inputLevelCD2;
            }
            set
            {
                inputLevelCD2 = value;
            }
        }

        public bool IgnoreMouseOverTouchSwitch
        {
            get
            {
                return ignoreMouseOverTouchSwitch;
            }
            set
            {
                ignoreMouseOverTouchSwitch = value;
            }
        }

        public bool IncorrectButtonDeactivated
        {
            get
            {
                return incorrectButtonDeactivated;
            }
            set
            {
                incorrectButtonDeactivated = value;
            }
        }

        public bool ResetSpeechScoreOnIntensityChange
        {
            get
            {
                return resetSpeechScoreOnIntensityChange;
            }
            set
            {
                resetSpeechScoreOnIntensityChange = value;
            }
        }

        /// <summary>
        /// Saved under the same name as the property, lower-cased.
        /// </summary>
        public bool ResetScoreOnHLtoUCLChange
        {
            get
            {
                return resetScoreOnHLtoUCLChange;
            }
            set
            {
                resetScoreOnHLtoUCLChange = value;
            }
        }

        public bool PhonemScoreScheme
        {
            get
            {
                return phonemScoreScheme;
            }
            set
            {
                phonemScoreScheme = value;
            }
        }

        public bool FirstWordForFamiliarization
        {
            get
            {
                return firstWordForFamiliarization;
            }
            set
            {
                firstWordForFamiliarization = value;
            }
        }

        /// <summary>
        /// Stored as FirstWordForFamiliarizationNumber in XML.
        /// </summary>
        public int NumberOfWordsUsedForFamiliarization
        {
            get
            {
                return firstWordForFamiliarizationNumber;
            }
            set
            {
                firstWordForFamiliarizationNumber = value;
            }
        }

        /// <summary>
        /// Stored under the NumberOfWords element and required when loading; a missing or
        /// non-numeric value makes LoadSettings throw.
        /// </summary>
        public int NumberOfWords
        {
            get
            {
                return numberOfWords;
            }
            set
            {
                numberOfWords = value;
            }
        }

        public bool ShowSRTonSpeechAudiogram
        {
            get
            {
                return showSRTonSpeechAudiogram;
            }
            set
            {
                showSRTonSpeechAudiogram = value;
            }
        }

        /// <summary>
        /// In the XML this value goes under PrintSRTonSpeechAudiogram, not SpeechTableMode.
        /// </summary>
        public bool SpeechTableMode
        {
            get
            {
                return speechTableMode;
            }
            set
            {
                speechTableMode = value;
            }
        }

        /// <summary>
        /// The WR comments are kept as CommentSDS1 to CommentSDS3 in XML.
        /// </summary>
        public string CommentWR1
        {
            get
            {
                return commentSDS1;
            }
            set
            {
                commentSDS1 = value;
            }
        }

        /// <summary>
        /// Backed by commentSDS2; LoadSettings leaves it unchanged when CommentSDS2 is absent.
        /// </summary>
        public string CommentWR2
        {
            get
            {
                return commentSDS2;
            }
            set
            {
                commentSDS2 = value;
            }
        }

        public string CommentWR3
        {
            get
            {
                return commentSDS3;
            }
            set
            {
                commentSDS3 = value;
            }
        }

        /// <summary>
        /// Backed by WR1Text, whose field initializer gives "WR1". The setter accepts null or
        /// empty; LoadSettings restores "WR1" only when the element is missing.
        /// </summary>
        public string TextWR1
        {
            get { return WR1Text; }
            set { WR1Text = value; }
        }

        public string TextWR2
        {
            get { return WR2Text; }
            set { WR2Text = value; }
        }

        public string TextWR3
        {
            get { return WR3Text; }
            set { WR3Text = value; }
        }

        /// <summary>
        /// Unlike the WR captions, an empty SRTText element loads as "SRT". The setter itself
        /// stores "" as given.
        /// </summary>
        public string TextSRT
        {
            get { return SRTText; }
            set { SRTText = value; }
        }

        /// <summary>
        /// Backed by WR1Show, which starts as true. It is written as "True" or "False", without
        /// lower-casing.
        /// </summary>
        public bool ShowWR1
        {
            get { return WR1Show; }
            set { WR1Show = value; }
        }

        public bool ShowWR2
        {
            get { return WR2Show; }
            set { WR2Show = value; }
        }

        public bool ShowWR3
        {
            get { return WR3Show; }
            set { WR3Show = value; }
        }

        public bool ShowSRT
        {
            get { return SRTShow; }
            set { SRTShow = value; }
        }

        /// <summary>
        /// The setter stores the caller's list object itself, so the caller and this setup share
        /// it. A null list makes LoadSettings, GetSettingsAsXml and Clone throw when they add to it
        /// or iterate it.
        /// </summary>
        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSDS1
        {
            get
            {
                return selectedSpeechStimulusSDS1;
            }
            set
            {
                selectedSpeechStimulusSDS1 = value;
            }
        }

        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSDS2
        {
            get
            {
                return selectedSpeechStimulusSDS2;
            }
            set
            {
                selectedSpeechStimulusSDS2 = value;
            }
        }

        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSDS3
        {
            get
            {
                return selectedSpeechStimulusSDS3;
            }
            set
            {
                selectedSpeechStimulusSDS3 = value;
            }
        }

        /// <summary>
        /// Same sharing rule as the other stimulus lists; the XML element name
        /// SelectedSpeechStimulusSRT is repeated once per entry.
        /// </summary>
        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSRT
        {
            get
            {
                return selectedSpeechStimulusSRT;
            }
            set
            {
                selectedSpeechStimulusSRT = value;
            }
        }

        public bool AllwaysShowWavefilePresentation
        {
            get
            {
                return allwaysShowWavefilePresentation;
            }
            set
            {
                allwaysShowWavefilePresentation = value;
            }
        }

        /// <summary>
        /// The setter stores the given object itself. LoadSettings, GetSettingsAsXml and Clone each
        /// call a method on it, so it must not be null.
        /// </summary>
        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get
            {
                return audiometerKeyboardSettings;
            }
            set
            {
                audiometerKeyboardSettings = value;
            }
        }

        #region Test preferences
        /// <summary>
        /// Saved under JumpToNextWordlistOnStore. When that element is missing, LoadSettings sets
        /// true.
        /// </summary>
        public bool JumpToNextWordlistOnStore
        {
            get
            {
                return jumpToNextWordlistOnStore;
            }
            set
            {
                jumpToNextWordlistOnStore = value;
            }
        }

        /// <summary>
        /// Saved lower-cased; LoadSettings parses it with XmlConvert.ToBoolean, and a missing
        /// element reads as false.
        /// </summary>
        public bool StopWhenNumberOfWordsIsReached
        {
            get
            {
                return stopWhenNumberOfWordsIsReached;
            }
            set
            {
                stopWhenNumberOfWordsIsReached = value;
            }
        }
        #endregion  // Test preferences

        #endregion  // Properties

        #region Loading and saving file methods

        /// <summary>
        /// Loads every setting from the children of parent. Most elements are required: a missing
        /// one fails on .InnerText, and bad text makes Enum.Parse, Boolean.Parse or Int32.Parse
        /// throw, leaving the object partly loaded. Only the elements checked for null have
        /// fallbacks.
        /// </summary>
        public virtual void LoadSettings(XmlElement parent)
        {
            // Enum.Parse is called with ignoreCase false, so the text must match a member name
            // exactly as ToString wrote it. Numeric text such as "1" also parses, even when no
            // member has that value.
            OutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel1").InnerText, false);
            OutputChannel2 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel2").InnerText, false);

            // Assigned through the properties so that the remapping check below reads the values
            // just parsed.
            InputChannel1 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel1").InnerText, false);
            InputChannel2 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel2").InnerText, false);

            // A stored MonitorOnlyCD1 value is mapped onto the CD input of each channel, so
            // channel 2 gets CD2 and not CD1.
            if (InputChannel1 == InputChannel.MonitorOnlyCD1)
                InputChannel1 = InputChannel.CD1;
            if (InputChannel2 == InputChannel.MonitorOnlyCD1)
                InputChannel2 = InputChannel.CD2;

            // Both presentation states are required here, although the constructor sets a default
            // only for channel 1.
            PresentationStateChannel1 = (PresentationState)Enum.Parse(typeof(PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel1").InnerText, false);
            PresentationStateChannel2 = (PresentationState)Enum.Parse(typeof(PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel2").InnerText, false);
            // Boolean.Parse ignores case and surrounding white space, so both "true" and "True"
            // load; any other text, or empty text, throws FormatException.
            Masking = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Masking").InnerText);

            // Required element; a missing TalkBack makes LoadSettings stop here, with the channel
            // settings above already replaced.
            TalkBack = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);

            // Files without Synchrone load as false instead of throwing.
            if (XmlHelper.SelectSingleNode(parent, "Synchrone") != null)
            Synchrone = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Synchrone").InnerText);
            else
            Synchrone = false;

            // Aided and Binaural have no fallback, unlike Synchrone just above.
            Aided = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Aided").InnerText);
            Binaural = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Binaural").InnerText);

            // Only SpeechMeasurementTypes is loaded here; the sub-measurement type stays as it
            // was.
            SpeechMeasurementTypes = (SpeechMeasurementTypes)Enum.Parse(typeof(SpeechMeasurementTypes), XmlHelper.SelectSingleNode(parent, "SpeechMeasurementTypes").InnerText, false);
            // Channel 2 has no pulse type, so only one element is read.
            PulseTypeChannel1 = (PulseType)Enum.Parse(typeof(PulseType), XmlHelper.SelectSingleNode(parent, "PulseTypeChannel1").InnerText, false);
            // These four flags are required and parsed strictly with Boolean.Parse.
            IgnoreMouseOverTouchSwitch = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "IgnoreMouseOverTouchSwitch").InnerText);
            IncorrectButtonDeactivated = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "IncorrectButtonDeactivated").InnerText);
            ResetSpeechScoreOnIntensityChange = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ResetSpeechScoreOnIntensityChange").InnerText);
            ResetScoreOnHLtoUCLChange = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ResetScoreOnHLtoUCLChange").InnerText);

            // A missing element means true, matching the field default; XmlConvert and
            // Boolean.Parse both accept the lower-case text that is written.
            XmlElement jumpToNextWordlistOnStoreNode = XmlHelper.SelectSingleNode(parent, "JumpToNextWordlistOnStore");
            // For example, text "false" gives false and a missing element gives true, without
            // Boolean.Parse being called.
            jumpToNextWordlistOnStore = (jumpToNextWordlistOnStoreNode == null) || Boolean.Parse(jumpToNextWordlistOnStoreNode.InnerText);// default true
            // Required; a file without PhonemScoreScheme throws after all the values above are
            // already set.
            PhonemScoreScheme = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "PhonemScoreScheme").InnerText);
            FirstWordForFamiliarization = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "FirstWordForFamiliarization").InnerText);
            // Int32.Parse throws FormatException for empty or non-numeric text and
            // OverflowException for values outside the int range.
            NumberOfWordsUsedForFamiliarization = Int32.Parse(XmlHelper.SelectSingleNode(parent, "FirstWordForFamiliarizationNumber").InnerText);
            // No lower or upper bound is applied; zero or negative counts load as given.
            NumberOfWords = Int32.Parse(XmlHelper.SelectSingleNode(parent, "NumberOfWords").InnerText);

            // A missing element means false, matching the field default.
            XmlElement stopWhenNumberOfWordsIsReachedNode = XmlHelper.SelectSingleNode(parent, "StopWhenNumberOfWordsIsReached");
            // XmlConvert.ToBoolean follows the XML schema forms, so "1" and "0" are accepted as
            // well as "true" and "false".
            stopWhenNumberOfWordsIsReached = (stopWhenNumberOfWordsIsReachedNode != null) && XmlConvert.ToBoolean(stopWhenNumberOfWordsIsReachedNode.InnerText); //default false
            // Required element, parsed the same strict way as the flags above.
            ShowSRTonSpeechAudiogram = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ShowSRTonSpeechAudiogram").InnerText);
            // SpeechTableMode is kept under the element name PrintSRTonSpeechAudiogram; renaming
            // either side would break reading existing files.
            SpeechTableMode = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "PrintSRTonSpeechAudiogram").InnerText);
            // The talk-back level and the four input levels are all required ints with no
            // fallback.
            DefaultTalkBackLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            InputLevelMic1 = Int32.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelMic1").InnerText);
            InputLevelMic2 = Int32.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelMic2").InnerText);
            InputLevelCD1 = Int32.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelCD1").InnerText);
            // InputLevelCD2 is the last of the input levels; all four must be present or loading
            // stops partway.
            InputLevelCD2 = Int32.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelCD2").InnerText);
            // Reads FirstWordForFamiliarizationNumber a second time with the same result.
            NumberOfWordsUsedForFamiliarization = Int32.Parse(XmlHelper.SelectSingleNode(parent, "FirstWordForFamiliarizationNumber").InnerText);
            // Comments keep the constructor's empty string when the element is absent.
            if (XmlHelper.SelectSingleNode(parent, "CommentSDS1") != null)
                CommentWR1 = XmlHelper.SelectSingleNode(parent, "CommentSDS1").InnerText;
            // Each comment is checked and read on its own, so any of the three can be absent.
            if (XmlHelper.SelectSingleNode(parent, "CommentSDS2") != null)
                CommentWR2 = XmlHelper.SelectSingleNode(parent, "CommentSDS2").InnerText;
            if (XmlHelper.SelectSingleNode(parent, "CommentSDS3") != null)
                CommentWR3 = XmlHelper.SelectSingleNode(parent, "CommentSDS3").InnerText;

            // Missing captions fall back to the default texts. Only SRTText is also reset when it
            // is present but empty; an empty WR caption stays empty.
            WR1Text = XmlHelper.SelectSingleNode(parent, "WR1Text") != null ? XmlHelper.SelectSingleNode(parent, "WR1Text").InnerText : "WR1";
            // The fallback text is the same as the field initializer, so a fresh object and a file
            // without WR2Text give the same caption.
            WR2Text = XmlHelper.SelectSingleNode(parent, "WR2Text") != null ? XmlHelper.SelectSingleNode(parent, "WR2Text").InnerText : "WR2";
            WR3Text = XmlHelper.SelectSingleNode(parent, "WR3Text") != null ? XmlHelper.SelectSingleNode(parent, "WR3Text").InnerText : "WR3";
            SRTText = XmlHelper.SelectSingleNode(parent, "SRTText") != null ? XmlHelper.SelectSingleNode(parent, "SRTText").InnerText : "SRT";
            if (SRTText == "") SRTText = "SRT";
            // Show flags stay at their field default of true when the element is absent. They are
            // saved without ToLower, so Convert.ToBoolean is relied on to accept "True".
            if (XmlHelper.SelectSingleNode(parent, "WR1Show") != null)
                WR1Show = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "WR1Show").InnerText);
            // Convert.ToBoolean on a string parses the way Boolean.Parse does, so text other than
            // true or false, in any case, throws.
            if (XmlHelper.SelectSingleNode(parent, "WR2Show") != null)
                WR2Show = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "WR2Show").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "WR3Show") != null)
                WR3Show = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "WR3Show").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "SRTShow") != null)
                SRTShow = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "SRTShow").InnerText);

            // These monitor values are required again, so a file that has every optional element
            // but lacks MonitorChannel1 still fails here.
            MonitorChannel1 = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            // Read as an int with no range check.
            MonitorIndexLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
            // Last required scalar value; the norm curves, stimulus lists and keyboard settings
            // below load only after it parses.
            AllwaysShowWavefilePresentation = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "AllwaysShowWavefilePresentation").InnerText);

            // A curve group absent from the file leaves that slot as it was, since the Load
            // methods skip an empty node list.
            XmlNodeList normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/PhoneMultiCurve/XYData");
            // The PhoneMultiCurve group goes to slot 0. Each call selects only the XYData children
            // of one named group.
            LoadNormCurvePhoneMultiSyllabic(normCurveNodes);

            // PhoneSingleCurve goes to slot 1.
            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/PhoneSingleCurve/XYData");
            LoadNormCurvePhoneSingleSyllabic(normCurveNodes);

            // FFMultiCurve goes to slot 2.
            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/FFMultiCurve/XYData");
            LoadNormCurveFFMultiSyllabic(normCurveNodes);

            // FFSingleCurve goes to slot 3. The four groups load separately, so a file may hold
            // any subset of them.
            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/FFSingleCurve/XYData");
            LoadNormCurveFFSingleSyllabic(normCurveNodes);

            // Stimuli are appended to the lists, not replacing them, so loading into an object
            // that already holds entries adds duplicates. Each stimulus is its own repeated
            // element directly under parent.
            XmlNodeList nodes = XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSDS1");
            // With no matching elements the loop runs zero times and the list keeps its earlier
            // entries.
            foreach (XmlNode node in nodes)
            {
                // A bad name throws partway through, leaving the entries before it already added
                // to the list.
                SelectedSpeechStimulusSDS1.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), node.InnerText, false));
            }

            // The same append-and-parse loop, for the second list.
            nodes = XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSDS2");
            foreach (XmlNode node in nodes)
            {
                SelectedSpeechStimulusSDS2.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), node.InnerText, false));
            }

            // The same loop, for the third list.
            nodes = XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSDS3");
            foreach (XmlNode node in nodes)
            {
                SelectedSpeechStimulusSDS3.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), node.InnerText, false));
            }

            // The SRT list uses the same loop; its element name is the one GetSettingsAsXml writes
            // for it.
            nodes = XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSRT");
            foreach (XmlNode node in nodes)
            {
                SelectedSpeechStimulusSRT.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), node.InnerText, false));
            }

            // Keyboard settings are read from the same parent element, so their element names must
            // not clash with the ones above.
            audiometerKeyboardSettings.Load(parent);
        }

        /// <summary>
        /// Adds all settings as children of parent and returns parent. The element names and text
        /// forms must stay readable by LoadSettings. Booleans are lower-cased apart from the Show
        /// flags.
        /// </summary>
        public virtual XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // ====================================== ADD ALL ELEMENTS FOR EACH PROPERTY ===============================
            XmlHelper.AddElement(parent, "OutputChannel1", OutputChannel1.ToString());
            // LoadSettings looks each value up by name, so the order of these writes can change
            // without breaking loading.
            XmlHelper.AddElement(parent, "OutputChannel2", OutputChannel2.ToString());
            XmlHelper.AddElement(parent, "InputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "InputChannel2", InputChannel2.ToString());
            // bool.ToString gives "True" or "False"; ToLower turns that into "true" or "false".
            XmlHelper.AddElement(parent, "Masking", Masking.ToString().ToLower());
            XmlHelper.AddElement(parent, "PresentationStateChannel1", PresentationStateChannel1.ToString());
            XmlHelper.AddElement(parent, "PresentationStateChannel2", PresentationStateChannel2.ToString());
            XmlHelper.AddElement(parent, "PulseTypeChannel1", PulseTypeChannel1.ToString());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            // Written as plain decimal text, and read back with Int32.Parse.
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "Synchrone", Synchrone.ToString().ToLower());
            XmlHelper.AddElement(parent, "Aided", Aided.ToString().ToLower());
            XmlHelper.AddElement(parent, "Binaural", Binaural.ToString().ToLower());
            XmlHelper.AddElement(parent, "SpeechMeasurementTypes", SpeechMeasurementTypes.ToString());
            XmlHelper.AddElement(parent, "InputLevelMic1", InputLevelMic1.ToString());
            XmlHelper.AddElement(parent, "InputLevelMic2", InputLevelMic2.ToString());
            XmlHelper.AddElement(parent, "InputLevelCD1", InputLevelCD1.ToString());
            XmlHelper.AddElement(parent, "InputLevelCD2", InputLevelCD2.ToString());
            XmlHelper.AddElement(parent, "IgnoreMouseOverTouchSwitch", IgnoreMouseOverTouchSwitch.ToString().ToLower());
            XmlHelper.AddElement(parent, "IncorrectButtonDeactivated", IncorrectButtonDeactivated.ToString().ToLower());
            XmlHelper.AddElement(parent, "ResetSpeechScoreOnIntensityChange", ResetSpeechScoreOnIntensityChange.ToString().ToLower());
            XmlHelper.AddElement(parent, "ResetScoreOnHLtoUCLChange", ResetScoreOnHLtoUCLChange.ToString().ToLower());
            // Writes the field directly; the property has the same value.
            XmlHelper.AddElement(parent, "JumpToNextWordlistOnStore", jumpToNextWordlistOnStore.ToString().ToLower());
            XmlHelper.AddElement(parent, "PhonemScoreScheme", PhonemScoreScheme.ToString().ToLower());
            XmlHelper.AddElement(parent, "FirstWordForFamiliarization", FirstWordForFamiliarization.ToString().ToLower());
            // Saved under FirstWordForFamiliarizationNumber, the name LoadSettings reads, not
            // under the property name.
            XmlHelper.AddElement(parent, "FirstWordForFamiliarizationNumber", NumberOfWordsUsedForFamiliarization.ToString());
            XmlHelper.AddElement(parent, "NumberOfWords", NumberOfWords.ToString());
            XmlHelper.AddElement(parent, "StopWhenNumberOfWordsIsReached", stopWhenNumberOfWordsIsReached.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowSRTonSpeechAudiogram", ShowSRTonSpeechAudiogram.ToString().ToLower());
            XmlHelper.AddElement(parent, "PrintSRTonSpeechAudiogram", SpeechTableMode.ToString().ToLower());
            // A null comment or caption throws on ToString here; the constructor and LoadSettings
            // keep them non-null.
            XmlHelper.AddElement(parent, "CommentSDS1", CommentWR1.ToString());
            // The comment text is written as is; XmlHelper.AddElement is relied on for any
            // escaping of special characters.
            XmlHelper.AddElement(parent, "CommentSDS2", CommentWR2.ToString());
            XmlHelper.AddElement(parent, "CommentSDS3", CommentWR3.ToString());
            XmlHelper.AddElement(parent, "WR1Text", WR1Text.ToString());
            XmlHelper.AddElement(parent, "WR2Text", WR2Text.ToString());
            XmlHelper.AddElement(parent, "WR3Text", WR3Text.ToString());
            XmlHelper.AddElement(parent, "SRTText", SRTText.ToString());
            // Show flags keep the capitalised "True" and "False" text, which LoadSettings accepts
            // through Convert.ToBoolean.
            XmlHelper.AddElement(parent, "WR1Show", WR1Show.ToString());
            XmlHelper.AddElement(parent, "WR2Show", WR2Show.ToString());
            XmlHelper.AddElement(parent, "WR3Show", WR3Show.ToString());
            XmlHelper.AddElement(parent, "SRTShow", SRTShow.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            // Written as decimal text, the same form as the other levels.
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());
            XmlHelper.AddElement(parent, "AllwaysShowWavefilePresentation", AllwaysShowWavefilePresentation.ToString().ToLower());

            // Norm curves
            XmlElement normCurveNode = XmlHelper.AddElement(parent, "NormCurves");

            // A null slot and an empty array both write no PhoneMultiCurve group. The NormCurves
            // element itself is always added, even when all four slots are empty.
            if (normCurve[0] != null && normCurve[0].Length > 0)
            {
                XmlElement phoneMulti = XmlHelper.AddElement(normCurveNode, "PhoneMultiCurve");

                // One XYData element per point, in array order; the Load methods put them back at
                // the same positions.
                foreach (XYPoint point in normCurve[0])
                {
                    // Each point gets its own XYData element holding an X and a Y child, the two
                    // names the Load methods look up.
                    XmlElement node = XmlHelper.AddElement(phoneMulti, "XYData");
                    
                    // XmlConvert writes the culture-invariant number form that the Load methods
                    // read back.
                    XmlHelper.AddElement(node, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(node, "Y", XmlConvert.ToString(point.Y));
                }
            }

            // Slot 1 becomes PhoneSingleCurve, the group LoadSettings passes to
            // LoadNormCurvePhoneSingleSyllabic.
            if (normCurve[1] != null && normCurve[1].Length > 0)
            {
                XmlElement phoneSingle = XmlHelper.AddElement(normCurveNode, "PhoneSingleCurve");

                foreach (XYPoint point in normCurve[1])
                {
                    XmlElement node = XmlHelper.AddElement(phoneSingle, "XYData");

                    XmlHelper.AddElement(node, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(node, "Y", XmlConvert.ToString(point.Y));
                }
            }

            // Slot 2 becomes FFMultiCurve.
            if (normCurve[2] != null && normCurve[2].Length > 0)
            {
                XmlElement ffMulti = XmlHelper.AddElement(normCurveNode, "FFMultiCurve");

                foreach (XYPoint point in normCurve[2])
                {
                    XmlElement node = XmlHelper.AddElement(ffMulti, "XYData");

                    XmlHelper.AddElement(node, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(node, "Y", XmlConvert.ToString(point.Y));
                }
            }

            // Slot 3 becomes FFSingleCurve; the four blocks differ only in slot number and group
            // name.
            if (normCurve[3] != null && normCurve[3].Length > 0)
            {
                XmlElement ffSingle = XmlHelper.AddElement(normCurveNode, "FFSingleCurve");

                foreach (XYPoint point in normCurve[3])
                {
                    XmlElement node = XmlHelper.AddElement(ffSingle, "XYData");

                    XmlHelper.AddElement(node, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(node, "Y", XmlConvert.ToString(point.Y));
                }
            }

            // Each stimulus becomes its own repeated element directly under parent, in list order,
            // which LoadSettings reads back with SelectNodes.
            foreach (WaveSpeechStimulusType type in SelectedSpeechStimulusSDS1)
            {
                // An empty list writes nothing, and loading that back leaves the target list as it
                // was.
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSDS1", type.ToString());
            }

            foreach (WaveSpeechStimulusType type in SelectedSpeechStimulusSDS2)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSDS2", type.ToString());
            }

            foreach (WaveSpeechStimulusType type in SelectedSpeechStimulusSDS3)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSDS3", type.ToString());
            }

            foreach (WaveSpeechStimulusType type in SelectedSpeechStimulusSRT)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSRT", type.ToString());
            }

            // Keyboard settings go into the same parent after everything above, so their names
            // share one space with these elements.
            audiometerKeyboardSettings.Save(parent);

            // The element passed in is returned, with the new children added to it.
            return parent;
        }

        /// <summary>
        /// Fills slot 3, the freefield monosyllabic curve, from XYData elements. The other three
        /// Load methods do the same for slots 2, 1 and 0.
        /// </summary>
        public void LoadNormCurveFFSingleSyllabic(XmlNodeList normCurveNodes)
        {
            // With no XYData nodes the slot keeps its current curve and is not cleared, so a
            // second load over the same object leaves an old curve in place.
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                // The slot is sized to the node count before SetNormValue fills it by position,
                // which keeps the points in file order.
                normCurve[3] = new XYPoint[normCurveNodes.Count];
                // Position counter; it equals the node's place in the list, so point k of the file
                // lands at index k.
                int index = 0;

                foreach (XmlElement node in normCurveNodes)
                {
                    // A missing X or Y child or non-numeric text throws. XmlConvert reads the
                    // culture-invariant form that GetSettingsAsXml writes.
                    SetNormValue(index, NormType.FF, WaveSpeechSyllabicTypes.Single, new XYPoint
                                                                                  (XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText),
                                                                                   XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText)));
                    // After the loop, index equals the array length, so every element of the new
                    // array has been set.
                    index++;
                }
            }
        }

        /// <summary>
        /// Fills slot 2, the freefield multisyllabic curve, the same way as the method above.
        /// </summary>
        public void LoadNormCurveFFMultiSyllabic(XmlNodeList normCurveNodes)
        {
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                // A new array replaces the old one, so a clone that shared the previous array
                // keeps the old points.
                normCurve[2] = new XYPoint[normCurveNodes.Count];
                int index = 0;

                foreach (XmlElement node in normCurveNodes)
                {
                    // A missing X or Y child, or text XmlConvert cannot read, throws here. The
                    // slot then holds a partly filled array of the new size.
                    SetNormValue(index, NormType.FF, WaveSpeechSyllabicTypes.Multi, new XYPoint
                                                                                  (XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText),
                                                                                   XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText)));
                    index++;
                }
            }
        }

        /// <summary>
        /// Fills slot 1, the phonemic monosyllabic curve.
        /// </summary>
        public void LoadNormCurvePhoneSingleSyllabic(XmlNodeList normCurveNodes)
        {
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                // Sized from the node count, so, for example, three XYData nodes give a
                // three-point curve.
                normCurve[1] = new XYPoint[normCurveNodes.Count];
                int index = 0;

                foreach (XmlElement node in normCurveNodes)
                {
                    SetNormValue(index, NormType.Phone, WaveSpeechSyllabicTypes.Single, new XYPoint
                                                                                  (XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText),
                                                                                   XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText)));
                    index++;
                }
            }
        }

        /// <summary>
        /// Fills slot 0, the phonemic multisyllabic curve.
        /// </summary>
        public void LoadNormCurvePhoneMultiSyllabic(XmlNodeList normCurveNodes)
        {
            // Starts at 0 and counts up once per node, as in the other three Load methods.
            int index = 0;
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                // Slot 0 is also where SetNormValue writes for any type pair it does not list.
                normCurve[0] = new XYPoint[normCurveNodes.Count];

                foreach (XmlElement node in normCurveNodes)
                {
                    SetNormValue(index, NormType.Phone, WaveSpeechSyllabicTypes.Multi, new XYPoint
                                                                                  (XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText),
                                                                                   XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText)));
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes one point into a slot that the calling Load method must already have sized; an
        /// index past that length throws.
        /// </summary>
        private void SetNormValue(int index, NormType normtype, WaveSpeechSyllabicTypes syllabictype, XYPoint value)
        {
            // A pair not listed below falls through to slot 0, the phonemic multisyllabic curve.
            // GetNormValues and SetNormValues map pairs the same way, and the slot numbers must
            // match the order of the normCurve comment and of the NormCurves names in
            // GetSettingsAsXml.
            int indexType = 0;

            // Example: Phone with Single gives slot 1, so index 2 writes normCurve[1][2].
            if (normtype == NormType.Phone && syllabictype == WaveSpeechSyllabicTypes.Multi)
                indexType = 0;
            else if (normtype == NormType.Phone && syllabictype == WaveSpeechSyllabicTypes.Single)
                indexType = 1;
            else if (normtype == NormType.FF && syllabictype == WaveSpeechSyllabicTypes.Multi)
                indexType = 2;
            else if (normtype == NormType.FF && syllabictype == WaveSpeechSyllabicTypes.Single)
                indexType = 3;

            // If the target slot is still null, this throws NullReferenceException; the Load
            // methods always allocate the slot first.
            normCurve[indexType][index] = value;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes by the caller alter this setup.
        /// The result is null for a slot never loaded or set.
        /// </summary>
        public XYPoint[] GetNormValues(NormType normtype, WaveSpeechSyllabicTypes syllabictype)
        {
            // Same mapping as SetNormValue; a pair not listed here reads slot 0.
            int indexType = 0;

            if (normtype == NormType.Phone && syllabictype == WaveSpeechSyllabicTypes.Multi)
                indexType = 0;
            else if (normtype == NormType.Phone && syllabictype == WaveSpeechSyllabicTypes.Single)
                indexType = 1;
            else if (normtype == NormType.FF && syllabictype == WaveSpeechSyllabicTypes.Multi)
                indexType = 2;
            else if (normtype == NormType.FF && syllabictype == WaveSpeechSyllabicTypes.Single)
                indexType = 3;

            // Returns whatever SetNormValues or a Load method last stored in the slot.
            return normCurve[indexType];
        }

        /// <summary>
        /// Get an interpolated value of the norm at 50% points
        /// </summary>
        /// <param name="normtype">normType</param>
        /// <param name="syllabictype">syllabicType</param>
        /// <returns>The interpolated value at 50% words</returns>
        public double GetNormValueAt50Procent(NormType normtype, WaveSpeechSyllabicTypes syllabictype)
        {
            // XYPoint.MinValue acts as "not found": each of the three points counts as set only
            // once its Y is no longer double.MinValue.
            XYPoint valueBefore50 = XYPoint.MinValue;
            // Becomes the first point above 50 that follows a point below 50.
            XYPoint valueAfter50 = XYPoint.MinValue;
            // Holds a point whose Y is exactly 50; if it is set, its X is returned without
            // interpolation.
            XYPoint key = XYPoint.MinValue;
            // Reads the slot through the shared mapping, so any pair not listed uses the phonemic
            // multisyllabic curve.
            XYPoint[] values = GetNormValues(normtype, syllabictype);

            // A slot never loaded or set holds null, so callers must treat double.MinValue as "no
            // norm value".
            if (values == null)
                return double.MinValue;

            // The scan expects the points ordered by rising Y. It keeps the last point below 50
            // and stops at the first point above 50 that follows one; an exact 50 wins over
            // interpolation. Example: (20,40) and (30,60) give 20 + (50-40)*((30-20)/(60-40)) =
            // 25.
            foreach (XYPoint value in values)
            {
                // An exact 50 is found only if it comes before the loop breaks on an upper
                // neighbour. Example: (10,30), (20,50), (30,70) returns 20.
                if (value.Y == 50) key = value;
                // A point above 50 before any point below 50 is skipped, so a curve that starts
                // above 50 never gets an upper neighbour and yields double.MinValue.
                if (valueBefore50.Y != double.MinValue && value.Y > 50)
                {
                    // Points after the break are never looked at.
                    valueAfter50 = value;
                    // Stopping here keeps valueBefore50 as the last point below 50 that comes
                    // before this one.
                    break;
                }
                // A later point below 50 replaces an earlier one. If every point is below 50, no
                // upper point is found and the method returns double.MinValue.
                if (value.Y < 50) valueBefore50 = value;
            }

            //Interpolate of the presented points
            if (key.Y != double.MinValue)
                return key.X;
            else if (valueBefore50.Y == double.MinValue || valueAfter50.Y == double.MinValue)
                return double.MinValue;
            else return valueBefore50.X + (50d - valueBefore50.Y) * ((valueAfter50.X - valueBefore50.X) / (valueAfter50.Y - valueBefore50.Y));
        }

        /// <summary>
        /// Stores the caller's array itself, null included. A null slot is then skipped by
        /// GetSettingsAsXml and gives double.MinValue from GetNormValueAt50Procent.
        /// </summary>
        public void SetNormValues(NormType normtype, WaveSpeechSyllabicTypes syllabictype, XYPoint[] values)
        {
            int indexType = 0;

            if (normtype == NormType.Phone && syllabictype == WaveSpeechSyllabicTypes.Multi)
                indexType = 0;
            else if (normtype == NormType.Phone && syllabictype == WaveSpeechSyllabicTypes.Single)
                indexType = 1;
            else if (normtype == NormType.FF && syllabictype == WaveSpeechSyllabicTypes.Multi)
                indexType = 2;
            else if (normtype == NormType.FF && syllabictype == WaveSpeechSyllabicTypes.Single)
                indexType = 3;

            // The slot is replaced, not filled, so a clone that shared the old array keeps it.
            normCurve[indexType] = values;
        }
        /// <summary>
        /// Deep-copies the stimulus lists and keyboard settings so the copy can be edited alone.
        /// The outer normCurve array is copied, but the clone and the original share the curve
        /// arrays until one side calls SetNormValues or a Load method.
        /// </summary>
        public object Clone()
        {
            // this one is for deepcopy
            SpeechSetup result = MemberwiseClone() as SpeechSetup;

            // A new list per slot; the enum entries are value types, so adding them copies the
            // values.
            result.selectedSpeechStimulusSDS1 = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType type in selectedSpeechStimulusSDS1)
                result.selectedSpeechStimulusSDS1.Add(type);

            result.selectedSpeechStimulusSDS2 = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType type in selectedSpeechStimulusSDS2)
                result.selectedSpeechStimulusSDS2.Add(type);

            result.selectedSpeechStimulusSDS3 = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType type in selectedSpeechStimulusSDS3)
                result.selectedSpeechStimulusSDS3.Add(type);

            result.selectedSpeechStimulusSRT = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType type in selectedSpeechStimulusSRT)
                result.selectedSpeechStimulusSRT.Add(type);

            // Array.Clone copies only the four slot references, not the point arrays they point
            // to.
            result.normCurve = (XYPoint[][])normCurve.Clone();

            // The copy gets its own keyboard-settings object from that object's Clone, so
            // replacing it on one side does not replace it on the other.
            result.audiometerKeyboardSettings = (AudiometerKeyboardSettings)audiometerKeyboardSettings.Clone();

            // Every other field was copied by MemberwiseClone; value types and strings need
            // nothing more.
            return result;
        }

        #endregion

        #region Data Attributes & Settings

        private OutputChannel outputChannel1;
        private OutputChannel outputChannel2;
        private InputChannel inputChannel1;
        private InputChannel inputChannel2;
        private PresentationState presentationStateChannel1;
        private PresentationState presentationStateChannel2;
        private PulseType pulseTypeChannel1;
        /// <summary>
        /// Set by the constructor and the property only; it is not part of the XML.
        /// </summary>
        private SubMeasurementTypes speechSubMeasurementTypes;
        private SpeechMeasurementTypes speechMeasurementTypes;
        private bool masking;
        private bool talkBack;
        private bool aided;
        private bool synchrone;
        private bool binaural;
        private bool ignoreMouseOverTouchSwitch;
        private bool incorrectButtonDeactivated;
        private bool resetSpeechScoreOnIntensityChange;
        private bool resetScoreOnHLtoUCLChange;
        private bool phonemScoreScheme;
        private bool firstWordForFamiliarization;
        private bool showSRTonSpeechAudiogram;
        private bool speechTableMode;
        private int defaultTalkBackLevel;
        private int inputLevelMic1;
        private int inputLevelMic2;
        private int inputLevelCD1;
        private int inputLevelCD2;
        /// <summary>
        /// Backs NumberOfWordsUsedForFamiliarization and is stored under
        /// FirstWordForFamiliarizationNumber.
        /// </summary>
        private int firstWordForFamiliarizationNumber;
        private int numberOfWords;

        #region Test preferences
        /// <summary>
        /// LoadSettings uses the same default when the element is missing.
        /// </summary>
        private bool jumpToNextWordlistOnStore = true;    // default true
        /// <summary>
        /// Also the value LoadSettings gives when StopWhenNumberOfWordsIsReached is missing,
        /// through the null check before XmlConvert.
        /// </summary>
        private bool stopWhenNumberOfWordsIsReached;    // default false
        #endregion  // Test preferences

        /// <summary>
        /// Backs CommentWR1; the constructor sets it to "" and LoadSettings overwrites it only when
        /// CommentSDS1 is present.
        /// </summary>
        private string commentSDS1;
        private string commentSDS2;
        private string commentSDS3;

        /// <summary>
        /// Caption fields get their defaults here, not in the constructor, and LoadSettings uses
        /// the same texts as fallbacks.
        /// </summary>
        private String WR1Text = "WR1";
        private String WR2Text = "WR2";
        private String WR3Text = "WR3";
        private String SRTText = "SRT";
        /// <summary>
        /// Start as true and stay true when the Show elements are absent from a loaded file.
        /// </summary>
        private bool WR1Show = true;
        private bool WR2Show = true;
        private bool WR3Show = true;
        private bool SRTShow = true;

        // list for the stimuli selected for this test
        private List<WaveSpeechStimulusType> selectedSpeechStimulusSDS1;
        /// <summary>
        /// Each stimulus list is created in the constructor and replaced with a fresh copy in
        /// Clone.
        /// </summary>
        private List<WaveSpeechStimulusType> selectedSpeechStimulusSDS2;
        private List<WaveSpeechStimulusType> selectedSpeechStimulusSDS3;
        private List<WaveSpeechStimulusType> selectedSpeechStimulusSRT;

        // array for normcurves
        // 0 -> fonemic norm multisyllabic
        // 1 -> fonemic norm monosyllabic
        // 2 -> freefield norm multisyllabic
        // 3 -> freefield norm monosyllabic
        private XYPoint[][] normCurve = new XYPoint[4][];

        /// <summary>
        /// The monitor level and flags are left at their defaults by the constructor and are
        /// required by LoadSettings.
        /// </summary>
        private int monitorIndexLevel;
        private bool monitorChannel1;
        private bool monitorChannel2;

        /// <summary>
        /// Set to false in the constructor; loaded and saved under the same spelling as the field
        /// name.
        /// </summary>
        private bool allwaysShowWavefilePresentation;

        /// <summary>
        /// Created in the constructor for the speech test type; LoadSettings, GetSettingsAsXml and
        /// Clone each call through it.
        /// </summary>
        private AudiometerKeyboardSettings audiometerKeyboardSettings;

        #endregion  // Data Attributes & Settings
    }
}
