/*
 * Holds the channel, talkback, monitoring and keyboard settings for the SISI test, and moves them
 * to and from child elements of a caller-supplied XML element. The constructor creates the
 * keyboard settings object, which LoadSettings and GetSettingsAsXml then use without a null check.
 * LoadSettings reads the keyboard settings first and then the remaining values. GetSettingsAsXml
 * writes the same element names in reverse, with the keyboard settings last. Clone copies the
 * simple fields and gives the copy a separately cloned keyboard settings object.
 */
using System;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Xml;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Class that holds SISI specific settings
    /// </summary>
    public class SISISetup : ICloneable
    {
        #region Fields
        /// <summary>
        /// Until LoadSettings or a setter runs, the four channel fields hold their enum's zero
        /// value, because the constructor never assigns them.
        /// </summary>
        private ZALNERO.AUD.AUDCommon.Enums.InputChannel inputChannel1;
        private OutputChannel outputChannel1;
        private ZALNERO.AUD.AUDCommon.Enums.InputChannel inputChannel2;
        private OutputChannel outputChannel2;

        private bool talkBack;
        private int defaultTalkBackLevel;

        /// <summary>
        /// The monitoring fields keep the defaults 0 and false until loaded or set.
        /// </summary>
        private int monitorIndexLevel;
        private bool monitorChannel1;
        private bool monitorChannel2;

        private ZALNERO.AUD.SettingsData.KeyboardHandling.AudiometerKeyboardSettings audiometerKeyboardSettings;
        #endregion

        /// <summary>
        /// Defaults constructor
        /// </summary>
        public SISISetup()
        {
            // These assignments only restate the field defaults, so a fresh instance has talkback
            // off at level 0.
            talkBack = false;

            defaultTalkBackLevel = 0;

            // Creating the keyboard settings here lets LoadSettings call Load on them at once. If
            // a caller later sets the property to null, LoadSettings, GetSettingsAsXml and Clone
            // will all throw NullReferenceException.
            AudiometerKeyboardSettings = new KeyboardHandling.AudiometerKeyboardSettings(TestType.SISI);
        }

        #region Interface
        /// <summary>
        /// Gets or sets the initial input channel
        /// </summary>
        public ZALNERO.AUD.AUDCommon.Enums.InputChannel InputChannel1
        {
            get { return inputChannel1; }
            set { inputChannel1 = value; }
        }

        /// <summary>
        /// Gets or sets the initial output channel
        /// </summary>
        public OutputChannel OutputChannel1
        {
            get { return outputChannel1; }
            set { outputChannel1= value; }
        }

        /// <summary>
        /// Gets or sets the initial output channel
        /// </summary>
        public OutputChannel OutputChannel2
        {
            get { return outputChannel2; }
            set { outputChannel2 = value; }
        }

        /// <summary>
        /// Gets or sets the initial input channel
        /// </summary>
        public ZALNERO.AUD.AUDCommon.Enums.InputChannel InputChannel2
        {
            get { return inputChannel2; }
            set { inputChannel2 = value; }
        }

        /// <summary>
        /// Gets or sets whether talkback is on
        /// </summary>
        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack= value; }
        }

        /// <summary>
        /// Gets or sets the default talkback level
        /// </summary>
        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }

        /// <summary>
        /// Gets or sets the level for monitoring
        /// </summary>
        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }

        /// <summary>
        /// Gets or sets whether to monitor channel 1
        /// </summary>
        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }

        /// <summary>
        /// Gets or sets whether to monitor channel 2
        /// </summary>
        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        /// <summary>
        /// Gets or sets the keyboard settings
        /// </summary>
        public ZALNERO.AUD.SettingsData.KeyboardHandling.AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }
        #endregion

        #region SettingsXML
        /// <summary>
        /// Loads the settings from the given xml element
        /// </summary>
        public void LoadSettings(XmlElement parent)
        {
            // The keyboard settings are read from the same parent element as the other values.
            audiometerKeyboardSettings.Load(parent);
            
            // Enum.Parse is told not to ignore case, so the text must match a member name exactly
            // as ToString writes it. If this element is missing, the helper returns null and
            // reading InnerText throws, because only the second input channel is optional.
            InputChannel1 = (ZALNERO.AUD.AUDCommon.Enums.InputChannel)Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.InputChannel), XmlHelper.SelectSingleNode(parent, "DefaultInputChannel1").InnerText, false);

            // This is the only optional element. Files without it load with the second input
            // channel set to NB.
            if (XmlHelper.SelectSingleNode(parent, "DefaultInputChannel2") != null)
            {
                InputChannel2 = (ZALNERO.AUD.AUDCommon.Enums.InputChannel)Enum.Parse(typeof(ZALNERO.AUD.AUDCommon.Enums.InputChannel), XmlHelper.SelectSingleNode(parent, "DefaultInputChannel2").InnerText, false);
            }
            else
                InputChannel2 = ZALNERO.AUD.AUDCommon.Enums.InputChannel.NB;

            // Both output channels are required and parsed case-sensitively, the same way as the
            // first input channel.
            OutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "DefaultOutputChannel1").InnerText, false);

            OutputChannel2 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "DefaultOutputChannel2").InnerText, false);

            // bool.Parse accepts true or false in any letter case, so the lowercase text from
            // GetSettingsAsXml reads back. Any other text throws FormatException.
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);

            // int.Parse throws FormatException on non-numeric text and OverflowException on values
            // beyond Int32, such as 3000000000.
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
        }      

        /// <summary>
        /// Gets the XML for the settings
        /// </summary>
        /// <param name="parent">parent element</param>
        /// <returns>XML element containing the settings</returns>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Each element name matches the one LoadSettings looks up, so saving and then loading
            // restores the same values. An enum writes its member name, for example NB.
            XmlHelper.AddElement(parent, "DefaultInputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "DefaultInputChannel2", InputChannel2.ToString());
            XmlHelper.AddElement(parent, "DefaultOutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "DefaultOutputChannel2", OutputChannel2.ToString());
            // Booleans are lowercased, so True is written as true, while the integers keep plain
            // ToString text.
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());

            // The keyboard settings are saved after the other values, although LoadSettings reads
            // them first.
            AudiometerKeyboardSettings.Save(parent);
            // The method returns the same element it was given, now filled with the settings,
            // rather than a new one.
            return parent;
        }
        #endregion
                
        #region ICloneable Members
        /// <summary>
        /// Clone-implementation
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies the enums, bools and ints by value, but copies the keyboard
            // settings only as a reference to the same object.
            SISISetup cl = this.MemberwiseClone() as SISISetup;
            // Replacing that shared reference with the object's own Clone result means the copy's
            // keyboard settings are a separate object, so changing the copy does not change the
            // original's keyboard object.
            cl.audiometerKeyboardSettings = (ZALNERO.AUD.SettingsData.KeyboardHandling.AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();
            return cl;
        }
        #endregion
    }

    
}
