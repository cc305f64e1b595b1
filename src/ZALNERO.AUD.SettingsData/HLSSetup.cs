/*
 * Holds the settings for the HLS test mode and moves them to and from XML. These cover the input
 * channels, the enabled sides, the default output, talk-back, monitor levels, the wave-file input
 * and the text lines shown with the tester. LoadSettings reads each value from a named child of a
 * parent element, and GetSettingsAsXml writes them back under a parent with the same names. Both
 * then hand that same parent to the keyboard settings object built in the constructor, so its
 * elements sit beside the HLS ones. Clone returns a copy that has its own keyboard settings and
 * its own list of text entries.
 */
using System;
using System.Collections.Generic;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.XmlTools;
using System.Drawing;
using System.Globalization;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Common settings for HLS
    /// </summary>
    public class HLSSetup : ICloneable
    {
        /// <summary>
        /// Default input channel for Left side
        /// </summary>
        private InputChannel defaultInputChannel1;
        /// <summary>
        /// Default input channel for Right side
        /// </summary>
        private InputChannel defaultInputChannel2;
        /// <summary>
        /// RightHLS Enable
        /// </summary>
        private bool rightHLSEnabled;
        /// <summary>
        /// LeftHLS Enable
        /// </summary>
        private bool leftHLSEnabled;

        private string splitString = "[*-*-*]";

        /// <summary>
        /// Indicate which the default headphone is selected (Left, Right or Both)
        /// </summary>
        private OutputChannel hlsDefaultHeadset = OutputChannel.HfHlsLeft;
        /// <summary>
        /// Constructor
        /// </summary>
        public HLSSetup()
        {
            // Talk-back starts off at level 0; the other ints and bools keep their type defaults
            // until LoadSettings runs.
            talkBack = false;
            defaultTalkBackLevel = 0;
            // LoadSettings, GetSettingsAsXml and Clone all call into this object without a null
            // check, so it must stay non-null, including when it is replaced through the property
            // setter.
            audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.HLS);
            
        }

        /// <summary>
        /// level of the signal chosen as input from the wave file
        /// </summary>
        private int waveFileInputLevel;
        public int WaveFileInputLevel
        {
            get { return waveFileInputLevel; }
            set { waveFileInputLevel = value; }
        }

        /// <summary>
        /// file path of the selected wave file input
        /// </summary>
        private string waveFileLocation = "";
        public string WaveFileLocation
        {
            get { return waveFileLocation; }
            set { waveFileLocation = value; }
        }

        /// <summary>
        /// Default input channel for Left side
        /// </summary>
        public InputChannel InputChannel1
        {
            get
            {
                return defaultInputChannel1;
            }
            set
            {
                defaultInputChannel1 = value;
            }
        }
        /// <summary>
        /// Default input channel for Right side
        /// </summary>
        public InputChannel InputChannel2
        {
            get
            {
                return defaultInputChannel2;
            }
            set
            {
                defaultInputChannel2 = value;
            }
        }
        /// <summary>
        /// RightHLS Enable
        /// </summary>
        public bool RightHLSEnabled
        {
            get
            {
                return rightHLSEnabled;
            }
            set
            {
                rightHLSEnabled = value;
            }
        }
        /// <summary>
        /// LeftHLS Enable
        /// </summary>
        public bool LeftHLSEnabled
        {
            get
            {
                return leftHLSEnabled;
            }
            set
            {
                leftHLSEnabled = value;
            }
        }
        /// <summary>
        /// Indicate which the default headphone is selected (Left, Right or Both)
        /// </summary>
        public OutputChannel HlsDefaultHeadset
        {
            get
            {
                return hlsDefaultHeadset;
            }
            set
            {
                hlsDefaultHeadset = value;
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
        /// A list of text to be displayed below the HLS tester
        /// </summary>
        private List<TextElement> displayText = new List<TextElement>();

        /// <summary>
        /// Text to be displayed below HLS tester
        /// </summary>
        public List<TextElement> DisplayText
        {
            get { return displayText; }
            // The setter stores the caller's list itself, so both sides share it afterwards.
            // LoadSettings clears and refills the current list in place, so a list passed in here
            // is emptied by the next load.
            set { displayText = value; }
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
            // Every element read here is required. Enum.Parse throws on text that is neither a
            // member name nor a number, and bool.Parse accepts either case, so the lower-case
            // values written by GetSettingsAsXml read back. Each property is set as soon as its
            // value parses, so a failure part way through leaves the earlier fields already
            // updated.
            InputChannel1 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "DefaultInputChannel1").InnerText);
            InputChannel2 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "DefaultInputChannel2").InnerText);
            RightHLSEnabled = bool.Parse(XmlHelper.SelectSingleNode(parent, "RightHLSEnabled").InnerText);
            LeftHLSEnabled = bool.Parse(XmlHelper.SelectSingleNode(parent, "LeftHLSEnabled").InnerText);

            // DefaultOutput wins when present; only when it is absent does the HlsDefaultHeadset
            // element get read and mapped below.
            XmlElement defOutput = XmlHelper.SelectSingleNode(parent, "DefaultOutput");
            if (defOutput == null)
            {
                this.HlsDefaultHeadset = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "HlsDefaultHeadset").InnerText);
                // The switch writes the field directly, which has the same effect as the plain
                // setter. For example, the text "HF_HLS_Sockets" parses to HF_HLS_Sockets and is
                // stored as Both. Any value not named in a case is kept unchanged.
                switch (hlsDefaultHeadset)
                {
                    case OutputChannel.HfHlsLeft:
                        {
                            hlsDefaultHeadset = OutputChannel.Left;
                            break;
                        }
                    case OutputChannel.HfHlsRight:
                        {
                            // The old right equalized earphone becomes the right ear, as the
                            // left one becomes the left ear.
                            hlsDefaultHeadset = OutputChannel.Right;
                            break;
                        }
                    case OutputChannel.HF_HLS_Sockets:
                        {
                            hlsDefaultHeadset = OutputChannel.Both;
                            break;
                        }
                }
            }
            else
            {
                // Text from DefaultOutput is taken as is with no mapping, so an HfHls value found
                // here stays unmapped.
                this.HlsDefaultHeadset = (OutputChannel) Enum.Parse(typeof (OutputChannel), defOutput.InnerText);
            }

            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);

            WaveFileInputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "WaveFileInputLevel").InnerText);
            // The path is stored verbatim; an empty element gives an empty string.
            WaveFileLocation = XmlHelper.SelectSingleNode(parent, "WaveFileLocation").InnerText;

            // The list is cleared before the presence check, so a missing DisplayText element
            // yields an empty list rather than keeping earlier entries. Loading replaces the
            // entries and never appends to them.
            displayText.Clear();
            if (XmlHelper.SelectSingleNode(parent, "DisplayText") != null)
            {
                XmlElement tempDisplayText = XmlHelper.SelectSingleNode(parent, "DisplayText");
                XmlNodeList nList = XmlHelper.SelectNodes(tempDisplayText, "DisplayTextElement");
                foreach (XmlElement childNode in nList)
                {
                    // This local shadows the field of the same name, which is why the Add call
                    // below has to go through this.displayText.
                    TextElement displayText = new TextElement();
                    displayText.Text = XmlHelper.SelectSingleNode(childNode, "Text").InnerText;
                    // XmlConvert parses independently of culture, which matches the
                    // invariant-culture text written on save. Color.FromArgb takes alpha from the
                    // top byte; for example, -16777216 (0xFF000000) gives opaque black.
                    int colorArgb = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(childNode, "Color").InnerText);
                    displayText.Color = Color.FromArgb(colorArgb);
                    this.displayText.Add(displayText);
                }
            }

            // Keyboard settings are read from the same parent element, after all HLS values have
            // been set.
            audiometerKeyboardSettings.Load(parent);
        }
        /// <summary>
        /// Save settings
        /// </summary> 
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "DefaultInputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "DefaultInputChannel2", InputChannel2.ToString());
            // Booleans are lower-cased to "true" or "false"; LoadSettings reads them back with
            // bool.Parse.
            XmlHelper.AddElement(parent, "RightHLSEnabled", RightHLSEnabled.ToString().ToLower());
            XmlHelper.AddElement(parent, "LeftHLSEnabled", LeftHLSEnabled.ToString().ToLower());
            // The headset is always saved as DefaultOutput, so a reload of this output takes the
            // direct branch of LoadSettings and skips the mapping.
            XmlHelper.AddElement(parent, "DefaultOutput", HlsDefaultHeadset.ToString());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());
            XmlHelper.AddElement(parent, "WaveFileInputLevel", WaveFileInputLevel.ToString());
            XmlHelper.AddElement(parent, "WaveFileLocation", WaveFileLocation);

            // The DisplayText container is written even when the list is empty, so a reload finds
            // it and produces an empty list.
            XmlElement tempDisplayText = XmlHelper.AddElement(parent, "DisplayText");
            foreach (TextElement text in this.DisplayText)
            {
                XmlElement displayText = XmlHelper.AddElement(tempDisplayText, "DisplayTextElement");
                XmlHelper.AddElement(displayText, "Text", text.Text);
                // Colours are stored as a signed ARGB integer in invariant culture; for example,
                // opaque red is written as -65536.
                XmlHelper.AddElement(displayText, "Color", text.Color.ToArgb().ToString(CultureInfo.InvariantCulture));
            }

            audiometerKeyboardSettings.Save(parent);

            // The same parent that was passed in is returned, now holding the added children.
            return parent;
        }

         /// <summary>
        /// Clone object settings
        /// </summary> 
        public object Clone()
        {
            // MemberwiseClone copies the value fields and the string references. The keyboard
            // settings and the text list are then replaced so that edits to the clone do not reach
            // this instance.
            HLSSetup auxClone = this.MemberwiseClone() as HLSSetup;
            auxClone.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();

            List<TextElement> auxText = new List<TextElement>();

            foreach (TextElement element in this.DisplayText)
            {
                // Each copy gets only the Color and Text of its source entry, which are the two
                // values that are saved and loaded.
                TextElement aux = new TextElement()
                                      {Color = element.Color, Text = element.Text};
                auxText.Add(aux);
            }
            auxClone.DisplayText = auxText;

            return auxClone;
        }

    }
}
