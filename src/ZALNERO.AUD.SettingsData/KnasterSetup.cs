/*
 * Holds the settings for a Knaster test and moves them to and from XML. LoadSettings reads one
 * child element per setting from the given parent, and GetSettingsAsXml writes the same element
 * names back. Each then hands that same parent to the nested AudiometerKeyboardSettings, so the
 * keyboard data sits beside the other elements. The four input levels and
 * PresentationStateChannel2 are not part of that XML, so they are kept only in memory and through
 * Clone. Clone copies every field and gives the copy its own keyboard settings object.
 */
using System;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Xml;

namespace ZALNERO.AUD.SettingsData
{
    public class KnasterSetup:ICloneable
    {
        /// <summary>
        /// Enum fields without an initializer start at their enum's zero value; only the output
        /// channel gets an explicit default of Right.
        /// </summary>
        InputChannel knasterInputChannel1;
        OutputChannel knasterOutputChannel1 = OutputChannel.Right;

        KnasterLevels knasterLevelChannel1HighPass;
        KnasterLevels knasterLevelChannel1LowPass;

        KnasterNormalHearingLevel knasterNormalHearingLevel;

        private bool talkBack;
        /// <summary>
        /// Levels are plain ints with no range check anywhere in this class, on load or on set.
        /// </summary>
        private int defaultTalkBackLevel;
        private int defaultWavefileLevel;
        private int monitorIndexLevel;

        private bool monitorChannel1;
        private bool monitorChannel2;

        private string waveFileLocation;

        int inputLevelMic1;
        int inputLevelMic2;
        int inputLevelCD1;
        int inputLevelCD2;

        /// <summary>
        /// Must stay non-null, because LoadSettings, GetSettingsAsXml and Clone all dereference it
        /// without a check.
        /// </summary>
        private AudiometerKeyboardSettings audiometerKeyboardSettings;

        PresentationState presentationStateChannel2;

        public KnasterSetup()
        {
            talkBack = false;
            defaultTalkBackLevel = 0;
            defaultWavefileLevel = 0;
            // Created up front so LoadSettings, GetSettingsAsXml and Clone have an object to call;
            // it is tied to TestType.Knaster.
            AudiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.Knaster);
        }

        public int InputLevelMic1
        {
            get { return inputLevelMic1; }
            set { inputLevelMic1 = value; }
        }
        public int InputLevelMic2
        {
            get { return inputLevelMic2; }
            set { inputLevelMic2 = value; }
        }
        public int InputLevelCD1
        {
            get { return inputLevelCD1; }
            set { inputLevelCD1 = value; }
        }
        public int InputLevelCD2
        {
            get { return inputLevelCD2; }
            set { inputLevelCD2 = value; }
        }

        /// <summary>
        /// Backed by the field defaultWavefileLevel and persisted as the WavefileLevel element.
        /// </summary>
        public int WaveFileLevel
        {
            get { return defaultWavefileLevel; }
            set { defaultWavefileLevel = value; }
        }

        public string WaveFileLocation
        {
            get { return waveFileLocation; }
            set { waveFileLocation = value; }
        }

        public InputChannel InputChannel1
        {
            get { return knasterInputChannel1; }
            set { knasterInputChannel1 = value; }
        }

        public OutputChannel OutputChannel1
        {
            get { return knasterOutputChannel1; }
            set { knasterOutputChannel1 = value; }
        }

        public KnasterNormalHearingLevel NormalHearingLevel
        {
            get { return knasterNormalHearingLevel; }
            set { knasterNormalHearingLevel = value; }
        }

        public KnasterLevels KnasterLevelChannel1HighPass
        {
            get { return knasterLevelChannel1HighPass; }
            set { knasterLevelChannel1HighPass = value; }
        }

        public KnasterLevels KnasterLevelChannel1LowPass
        {
            get { return knasterLevelChannel1LowPass; }
            set { knasterLevelChannel1LowPass = value; }
        }

        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }

        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }

        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }

        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        public PresentationState PresentationStateChannel2
        {
            get { return presentationStateChannel2; }
            set { presentationStateChannel2 = value; }
        }

        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }

        /// <summary>
        /// Each element is read with no null check, so every name below must be present under
        /// parent. Enum.Parse, bool.Parse and int.Parse throw on text they cannot convert. The
        /// setters run in this order, so a failure partway leaves the earlier properties already
        /// changed.
        /// </summary>
        public void LoadSettings(XmlElement parent)
        {
            OutputChannel1 = (OutputChannel)System.Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "KnasterOutputChannel1").InnerText);
            InputChannel1 = (InputChannel)System.Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "KnasterInputChannel1").InnerText);

            KnasterLevelChannel1HighPass = (KnasterLevels)System.Enum.Parse(typeof(KnasterLevels), XmlHelper.SelectSingleNode(parent, "KnasterLevelChannel1HighPass").InnerText);
            KnasterLevelChannel1LowPass = (KnasterLevels)System.Enum.Parse(typeof(KnasterLevels), XmlHelper.SelectSingleNode(parent, "KnasterLevelChannel1LowPass").InnerText);

            NormalHearingLevel = (KnasterNormalHearingLevel)System.Enum.Parse(typeof(KnasterNormalHearingLevel), XmlHelper.SelectSingleNode(parent, "KnasterNormalHearingLevel").InnerText);

            // bool.Parse ignores case, so the lower-case text written by GetSettingsAsXml reads
            // back, as would True or FALSE.
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
    
            // These element names spell Wavefile with a lower-case f and must match the names
            // GetSettingsAsXml writes.
            WaveFileLocation = XmlHelper.SelectSingleNode(parent, "WavefileLocation").InnerText;
            WaveFileLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "WavefileLevel").InnerText);

            // Keyboard settings read from the same parent element, after all the scalar settings
            // have been applied.
            audiometerKeyboardSettings.Load(parent);
        }


        /// <summary>
        /// Returns the same parent it was given, after adding the elements LoadSettings expects to
        /// find.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "KnasterOutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "KnasterInputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "KnasterLevelChannel1HighPass", KnasterLevelChannel1HighPass.ToString());
            XmlHelper.AddElement(parent, "KnasterLevelChannel1LowPass", KnasterLevelChannel1LowPass.ToString());
            XmlHelper.AddElement(parent, "KnasterNormalHearingLevel", knasterNormalHearingLevel.ToString());

            // Booleans are written lower-case, for example true rather than True.
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());

            XmlHelper.AddElement(parent, "WavefileLocation", WaveFileLocation);
            XmlHelper.AddElement(parent, "WavefileLevel", WaveFileLevel.ToString());
            
            // Keyboard settings are written into parent last, in the same position LoadSettings
            // reads them.
            audiometerKeyboardSettings.Save(parent);

            return parent;
        }


        /// <summary>
        /// MemberwiseClone copies every field; enums, ints, bools and the immutable string need
        /// nothing more. The keyboard settings reference is replaced with the result of its own
        /// Clone, so the copy does not share this reference.
        /// </summary>
        public object Clone()
        {
            var clone = MemberwiseClone() as KnasterSetup;
            clone.audiometerKeyboardSettings = (AudiometerKeyboardSettings)audiometerKeyboardSettings.Clone();
            return clone;
        }
    }
}
