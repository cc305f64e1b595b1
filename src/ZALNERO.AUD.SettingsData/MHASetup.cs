using System;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.XmlTools;
using System.Xml;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Common settings for the MHA
    /// </summary>
    public class MHASetup : ICloneable
    {

        /// <summary>
        /// Default input channel for Left side
        /// </summary>
        private InputChannel mhaInputChannel1;
        /// <summary>
        /// Default input channel for Right side
        /// </summary>
        private InputChannel mhaInputChannel2;
        /// <summary>
        /// Indicate which the MHA channel input1 is selected (Left, Right or Both)
        /// </summary>
        private OutputChannel mhaOutputChannel1 = OutputChannel.Left;
        /// <summary>
        /// Indicate the level of the output produced by MHA in percentage scale (Off - 0%, Low - 33%, Medium - 66% or High - 100%)
        /// </summary>
        private MHALevels mhaLevelChannel1;
        /// <summary>
        /// Indicate the level of the output produced by MHA in percentage scale (Off - 0%, Low - 33%, Medium - 66% or High - 100%)
        /// </summary>
        private MHALevels mhaLevelChannel2;
        /// <summary>
        /// level of the signal chosen as input from the wave file
        /// </summary>
        private int mhaWaveFileInputLevel;

        /// <summary>
        /// file path of the selected wave file input
        /// </summary>
        private string mhaWaveFileLocation = "";

        /// <summary>
        /// Presentation state for channel 1
        /// </summary>
        private PresentationState presentationStateChannel1 = PresentationState.Manual;

        /// <summary>
        /// Not read by LoadSettings and not written by GetSettingsAsXml, so this only ever keeps
        /// its default value or a value set in code.
        /// </summary>
        public PresentationState PresentationStateChannel1
        {
            get { return presentationStateChannel1; }
            set { presentationStateChannel1 = value; }
        }

        /// <summary>
        /// Presentation state for channel 2
        /// </summary>
        private PresentationState presentationStateChannel2 = PresentationState.Manual;

        /// <summary>
        /// Like channel 1, this is not stored in XML.
        /// </summary>
        public PresentationState PresentationStateChannel2
        {
            get { return presentationStateChannel2; }
            set { presentationStateChannel2 = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public MHASetup()
        {
            talkBack = false;
            defaultTalkBackLevel = 0;
            // Must be created here because LoadSettings and GetSettingsAsXml call it directly.
            this.audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.MHA);
        }

        /// <summary>
        /// level of the signal chosen as input from the wave file
        /// </summary>
        public int MhaWaveFileInputLevel
        {
            get { return mhaWaveFileInputLevel; }
            set { mhaWaveFileInputLevel = value; }
        }

        /// <summary>
        /// file path of the selected wave file input
        /// </summary>
        public string MhaWaveFileLocation
        {
            get { return mhaWaveFileLocation; }
            set { mhaWaveFileLocation = value; }
        }
        /// <summary>
        /// Output Channel
        /// </summary>
        public OutputChannel OutputChannel1
        {
            get
            {
                return mhaOutputChannel1;
            }
            set
            {
                mhaOutputChannel1 = value;
            }
        }
        /// <summary>
        /// Default input channel for Left side
        /// </summary>
        public InputChannel InputChannel1
        {
            get
            {
                return mhaInputChannel1;
            }
            set
            {
                mhaInputChannel1 = value;
            }
        }
        /// <summary>
        /// Default input channel for Right side
        /// </summary>
        public InputChannel InputChannel2
        {
            get
            {
                return mhaInputChannel2;
            }
            set
            {
                mhaInputChannel2 = value;
            }
        }
        /// <summary>
        /// Indicate the level of the output produced by MHA in percentage scale (Off - 0%, Low - 33%, Medium - 66% or High - 100%)
        /// </summary>
        public MHALevels MhaLevelChannel1
        {
            get
            {
                return mhaLevelChannel1;
            }
            set
            {
                mhaLevelChannel1 = value;
            }
        }
        /// <summary>
        /// Indicate the level of the output produced by MHA in percentage scale (Off - 0%, Low - 33%, Medium - 66% or High - 100%)
        /// </summary>
        public MHALevels MhaLevelChannel2
        {
            get
            {
                return mhaLevelChannel2;
            }
            set
            {
                mhaLevelChannel2 = value;
            }
        }
        /// <summary>
        /// Flag to control talkBack
        /// </summary>
        private bool talkBack;

        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        /// <summary>
        /// Talk back default level
        /// </summary>
        private int defaultTalkBackLevel;

        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }
        /// <summary>
        /// Monitor index level
        /// </summary>
        private int monitorIndexLevel;

        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }
        /// <summary>
        /// Monitor enable for channel 1 or left channel
        /// </summary>
        private bool monitorChannel1;

        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }
        /// <summary>
        /// Monitor enable for channel 2 or right channel
        /// </summary>
        private bool monitorChannel2;

        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        /// <summary>
        /// Keyboard actions for this test mode.
        /// </summary>
        private AudiometerKeyboardSettings audiometerKeyboardSettings;

        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }
        /// <summary>
        /// Load settings
        /// </summary> 
        public void LoadSettings(XmlElement parent)
        {
            // Only output channel 1 is stored for MHA. Each element below is required, and a
            // missing or unparsable one throws before later fields are set, which leaves the
            // object partly loaded.
            OutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "MhaOutputChannel1").InnerText);
            InputChannel1 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "MhaInputChannel1").InnerText);
            InputChannel2 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "MhaInputChannel2").InnerText);
            MhaLevelChannel1 = (MHALevels)Enum.Parse(typeof(MHALevels), XmlHelper.SelectSingleNode(parent, "MhaLevelChannel1").InnerText);
            MhaLevelChannel2 = (MHALevels)Enum.Parse(typeof(MHALevels), XmlHelper.SelectSingleNode(parent, "MhaLevelChannel2").InnerText);
            // Elements are read by name, so this order does not have to match the save order.
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);

            MhaWaveFileInputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MhaWaveFileInputLevel").InnerText);
            MhaWaveFileLocation = XmlHelper.SelectSingleNode(parent, "MhaWaveFileLocation").InnerText;

            // Keyboard settings come from the same parent element as the MHA elements.
            audiometerKeyboardSettings.Load(parent);
        }
        /// <summary>
        /// Save settings
        /// </summary> 
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Booleans are written lower case, and enums are written by name for Enum.Parse. The
            // presentation states are not saved.
            XmlHelper.AddElement(parent, "MhaInputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "MhaInputChannel2", InputChannel2.ToString());
            XmlHelper.AddElement(parent, "MhaOutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "MhaLevelChannel1", MhaLevelChannel1.ToString());
            XmlHelper.AddElement(parent, "MhaLevelChannel2", MhaLevelChannel2.ToString());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());
            XmlHelper.AddElement(parent, "MhaWaveFileInputLevel", MhaWaveFileInputLevel.ToString());
            XmlHelper.AddElement(parent, "MhaWaveFileLocation", MhaWaveFileLocation);

            // Appends the keyboard elements beside the MHA elements under one parent.
            audiometerKeyboardSettings.Save(parent);

            return parent;
        }

        


        /// <summary>
        /// Clone object settings
        /// </summary> 
        public object Clone()
        {
            // The shallow copy is enough for value fields and the string. Only the keyboard
            // settings get their own copy, so the two objects do not share it.
            MHASetup auxClone=this.MemberwiseClone() as MHASetup;
            auxClone.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();
            return auxClone;
        }

    }
}
