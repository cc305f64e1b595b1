/*
 * Holds the QuickSIN test settings on top of the shared speech setup: a flag for a fourth column,
 * plus five caption texts and five colours, with keyboard defaults built for TestType.QuickSIN.
 * LoadSettings reads three groups from one parent element, in order: the keyboard settings, then
 * the shared channel, talk-back and monitor values, then the QuickSIN values. GetSettingsAsXml
 * lets the base class write its part first and then appends the QuickSIN elements to the same
 * parent. The QuickSIN elements are optional on load, so XML saved without them keeps the field
 * values.
 */
using System;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.XmlTools;
using System.Xml;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using System.Drawing;

namespace ZALNERO.AUD.SettingsData
{
    public class QuickSinSetup : SpeechSetup
    {
        private bool showQuickSINCol4 = false;
        public bool QuickSINShowCol4 { get { return showQuickSINCol4; } set { showQuickSINCol4 = value; } }
        /// <summary>
        /// Empty text and Color.Transparent are the values kept when the matching QuickSIN element
        /// is missing from the loaded XML; the same holds for the false column flag above.
        /// </summary>
        private string textTop = "";
        private string text1 = "";
        private string text2 = "";
        private string text3 = "";
        private string text4 = "";
        private Color colorTop = Color.Transparent;
        private Color color1 = Color.Transparent;
        private Color color2 = Color.Transparent;
        private Color color3 = Color.Transparent;
        private Color color4 = Color.Transparent;

        public string TextTop { get { return textTop; } set { textTop = value; } }
        public string Text1 { get { return text1; } set { text1 = value; } }
        public string Text2 { get { return text2; } set { text2 = value; } }
        public string Text3 { get { return text3; } set { text3 = value; } }
        public string Text4 { get { return text4; } set { text4 = value; } }

        public Color ColorTop { get { return colorTop; } set { colorTop = value; } }
        public Color Color1 { get { return color1; } set { color1 = value; } }
        public Color Color2 { get { return color2; } set { color2 = value; } }
        public Color Color3 { get { return color3; } set { color3 = value; } }
        public Color Color4 { get { return color4; } set { color4 = value; } }

        /// <summary>
        /// The keyboard settings must exist before LoadSettings runs, because LoadSettings calls
        /// Load on them first, even before its null check on parent.
        /// </summary>
        public QuickSinSetup()
        {
            //set default values for keyboard
            AudiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.QuickSIN);
        }

        /// <summary>
        /// Reads the shared channel, talk-back and monitor values itself instead of calling the
        /// base LoadSettings.
        /// </summary>
        public override void LoadSettings(XmlElement parent)
        {
            //load Audiometer keyboard settings
            AudiometerKeyboardSettings.Load(parent);

            // A null parent returns right after the keyboard load and leaves every other value as
            // it was.
            if (parent == null) return;
            // Unlike the QuickSIN values below, these are read with no presence check, so each
            // element must exist. Enum.Parse with ignoreCase false needs the exact case of the
            // enum name. Boolean.Parse and Int32.Parse throw on text they cannot read, and values
            // assigned before the failing line stay changed.
            OutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), (XmlHelper.SelectSingleNode(parent, "OutputChannel1").InnerText), false);
            OutputChannel2 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel2").InnerText, false);
            TalkBack = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);

            //load QuickSIN specific configs
            if (XmlHelper.SelectSingleNode(parent, "QuickSINShowCol4") != null) QuickSINShowCol4 = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "QuickSINShowCol4").InnerText);
            // Each optional element is looked up twice, once to test for it and once to read it; a
            // missing one leaves the property unchanged.
            if (XmlHelper.SelectSingleNode(parent, "QuickSINTopText") != null) TextTop = (XmlHelper.SelectSingleNode(parent, "QuickSINTopText").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "QuickSINText1") != null) Text1 = (XmlHelper.SelectSingleNode(parent, "QuickSINText1").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "QuickSINText2") != null) Text2 = (XmlHelper.SelectSingleNode(parent, "QuickSINText2").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "QuickSINText3") != null) Text3 = (XmlHelper.SelectSingleNode(parent, "QuickSINText3").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "QuickSINText4") != null) Text4 = (XmlHelper.SelectSingleNode(parent, "QuickSINText4").InnerText);
            // Colours are stored as the signed 32-bit ARGB integer and read back with
            // Convert.ToInt32, so opaque red (0xFFFF0000) is saved as -65536. The default
            // Color.Transparent is saved as 16777215 and comes back with equal ARGB but not as the
            // named colour, so comparing it with Color.Transparent using == gives false.
            if (XmlHelper.SelectSingleNode(parent, "QuickSINTopColor") != null) ColorTop = Color.FromArgb(Convert.ToInt32(XmlHelper.SelectSingleNode(parent, "QuickSINTopColor").InnerText));
            if (XmlHelper.SelectSingleNode(parent, "QuickSINColor1") != null) Color1 = Color.FromArgb(Convert.ToInt32(XmlHelper.SelectSingleNode(parent, "QuickSINColor1").InnerText));
            if (XmlHelper.SelectSingleNode(parent, "QuickSINColor2") != null) Color2 = Color.FromArgb(Convert.ToInt32(XmlHelper.SelectSingleNode(parent, "QuickSINColor2").InnerText));
            if (XmlHelper.SelectSingleNode(parent, "QuickSINColor3") != null) Color3 = Color.FromArgb(Convert.ToInt32(XmlHelper.SelectSingleNode(parent, "QuickSINColor3").InnerText));
            if (XmlHelper.SelectSingleNode(parent, "QuickSINColor4") != null) Color4 = Color.FromArgb(Convert.ToInt32(XmlHelper.SelectSingleNode(parent, "QuickSINColor4").InnerText));
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // The base call writes into parent first, and no wrapper element is made, so the
            // QuickSIN elements sit beside the base elements where LoadSettings looks for them.
            // The column flag is written as True or False, which Boolean.Parse reads back
            // regardless of case.
            base.GetSettingsAsXml(parent);

            //save QuickSIN specific configs
            XmlHelper.AddElement(parent, "QuickSINShowCol4", showQuickSINCol4.ToString());
            XmlHelper.AddElement(parent, "QuickSINTopText", TextTop.ToString());
            XmlHelper.AddElement(parent, "QuickSINText1", Text1.ToString());
            XmlHelper.AddElement(parent, "QuickSINText2", Text2.ToString());
            XmlHelper.AddElement(parent, "QuickSINText3", Text3.ToString());
            XmlHelper.AddElement(parent, "QuickSINText4", Text4.ToString());
            XmlHelper.AddElement(parent, "QuickSINTopColor", ColorTop.ToArgb().ToString());
            XmlHelper.AddElement(parent, "QuickSINColor1", Color1.ToArgb().ToString());
            XmlHelper.AddElement(parent, "QuickSINColor2", Color2.ToArgb().ToString());
            XmlHelper.AddElement(parent, "QuickSINColor3", Color3.ToArgb().ToString());
            XmlHelper.AddElement(parent, "QuickSINColor4", Color4.ToArgb().ToString());

            // Returns the same element it was given, not a new child.
            return parent;
        }
    }
}
