/*
 * Holds the Weber test options and a keyboard settings object built for TestType.Weber.
 * LoadSettings reads each option from a named child of the given parent element and then hands
 * that parent to the keyboard settings. GetSettingsAsXml writes the same names and appends the
 * keyboard settings after them, so its output can be read back by LoadSettings. Clone copies the
 * options and gives the copy its own keyboard settings.
 */
using System;
using System.Linq;
using ZALNERO.AUD.SettingsData;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using System.Diagnostics.CodeAnalysis;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Weber setup class;
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class WeberSetup : ICloneable
    {
        //members
        private bool setMultiFrequenciesAsDefaultEnabled;
        /// <summary>
        /// The constructor does not set this, so it holds the enum value zero until LoadSettings or
        /// the property assigns it.
        /// </summary>
        private MultiFrequencyResolution multifrequencyResolution;
        private bool talkBack;
        private int defaultTalkBackLevel;
        /// <summary>
        /// Like the monitor flags below, this starts at zero or false, and only LoadSettings or the
        /// setters change it.
        /// </summary>
        private int monitorIndexLevel;
        private bool monitorChannel1;
        private bool monitorChannel2;

        /// <summary>
        /// LoadSettings and GetSettingsAsXml pass this the same parent element, and Clone gives the
        /// copy a separate clone of it.
        /// </summary>
        private AudiometerKeyboardSettings audiometerKeyboardSettings;

        /// <summary>
        /// talkBack and its level get the values they would have anyway; the keyboard settings are
        /// created here so that LoadSettings has an object to load into.
        /// </summary>
        public WeberSetup()
        {
            talkBack = false;
            defaultTalkBackLevel = 0;
            audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.Weber);
        }

        /// <summary>
        /// Set multi frequencies as default enabled
        /// </summary>
        public bool SetMultiFrequenciesAsDefaultEnabled
        {
            get { return setMultiFrequenciesAsDefaultEnabled; }
            set { setMultiFrequenciesAsDefaultEnabled = value; }
        }
        /// <summary>
        /// Talk back property
        /// </summary>
        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }
        /// <summary>
        /// Default talk back level property
        /// </summary>
        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }
        /// <summary>
        /// Multifrequency resolution property
        /// </summary>
        public MultiFrequencyResolution MultifrequencyResolution
        {
            get { return multifrequencyResolution; }
            set { multifrequencyResolution = value; }
        }
        /// <summary>
        /// Monitor index level property
        /// </summary>
        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }
        /// <summary>
        /// Monitor channel 1
        /// </summary>
        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }
        /// <summary>
        /// Monitor channel 2
        /// </summary>
        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        /// <summary>
        /// Return the Audiometer keyboard setting;
        /// </summary>
        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }

        /// <summary>
        /// Load the setting from XmlElement
        /// </summary>
        /// <param name="parent">parent setting element of the factory settings</param>
        public void LoadSettings(XmlElement parent)
        {
            // Each value is parsed and stored at once. A bad value (bool.Parse accepts only true
            // or false in any case, and int.Parse throws on non-integers or overflow) throws after
            // the earlier properties have already changed.
            SetMultiFrequenciesAsDefaultEnabled = bool.Parse(XmlHelper.SelectSingleNode(parent, "SetMultiFrequenciesAsDefaultEnabled").InnerText);
            // ignoreCase is false, so the text must match a member name exactly as ToString writes
            // it in GetSettingsAsXml; a numeric string is also accepted.
            MultifrequencyResolution = (MultiFrequencyResolution)Enum.Parse(typeof(MultiFrequencyResolution), XmlHelper.SelectSingleNode(parent, "MultiFrequencyResolution").InnerText, false);
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);

            audiometerKeyboardSettings.Load(parent);
        }

        /// <summary>
        /// Appends children to the caller's element and returns that same element; no new element
        /// is created.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Booleans are written in lowercase, and bool.Parse in LoadSettings reads them back
            // regardless of case.
            XmlHelper.AddElement(parent, "SetMultiFrequenciesAsDefaultEnabled", SetMultiFrequenciesAsDefaultEnabled.ToString().ToLower());
            XmlHelper.AddElement(parent, "MultiFrequencyResolution", MultifrequencyResolution.ToString());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());
            audiometerKeyboardSettings.Save(parent);
            return parent;
        }

        #region ICLone interface
        public object Clone()
        {
            WeberSetup clone = this.MemberwiseClone() as WeberSetup;
            // MemberwiseClone shares the keyboard settings reference, so it is replaced with a
            // separate clone to keep changes on the copy from reaching the original.
            clone.audiometerKeyboardSettings = this.audiometerKeyboardSettings.Clone() as AudiometerKeyboardSettings;
            return clone;
        }
        #endregion
    }

}
