/*
 * Holds four introduction-guidance tabs, each an image file name, a text and a show flag, plus a
 * startup flag taken from user settings. The constructor makes sure the image folder exists. Reset
 * restores tab defaults from embedded resources and user settings and writes the default images
 * into that folder. LoadFromXML and SaveToXML move the tabs to and from a GuidanceSettings element
 * with IntroGuidance1 to IntroGuidance4 children. The arrays are indexed by tab number minus one,
 * while Reset numbers tabs from one and uses zero for all of them.
 */
using System;
using System.Drawing;
using System.IO;
using ZALNERO.ABRIS.ABRISCommon;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.ABRIS.ABRISTestData.Properties;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// class containing application settings
    /// </summary>
    public class GuidanceSettings : XMLInterface
    {
        /// <summary>
        /// Set only by Reset with index 0, from the ShowAtStartup user setting; it is neither
        /// loaded from nor saved to XML.
        /// </summary>
        public bool factory_showGuidance;//startup
        /// <summary>
        /// File names only; Reset joins them to ABRISConstants.ImagePath when writing the default
        /// images.
        /// </summary>
        public string[] introImagePath = new string[4]; //one for each intro tab
        public string[] introImageText = new string[4]; //one for each intro tab
        public bool[] introImageShow = new bool[4]; //one for each intro tab

        /// <summary>
        /// Runs for every instance, including the one GeneralSettings creates in its field
        /// initializer, so building settings creates the folder when it is missing.
        /// </summary>
        public GuidanceSettings() 
        {
            if (!Directory.Exists(ABRISConstants.ImagePath))
            {
                Directory.CreateDirectory(ABRISConstants.ImagePath);
            }
        }

        /// <summary>
        /// True when at least one tab is flagged to show; all four false gives false.
        /// </summary>
        public bool GuidanceIsAvailable
        {
            get
            {
                if (introImageShow[0] || introImageShow[1] || introImageShow[2] || introImageShow[3])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// index 0 resets all four tabs, 1 to 4 reset only the tab at index minus one, and any
        /// other value changes nothing. pic restores the file name and writes the resource image to
        /// ImagePath plus that name, and txt restores the default text. Show flags and
        /// factory_showGuidance are restored from user settings only for index 0. Example: Reset(3,
        /// true, false) sets introImagePath[2] to PCBaby.png, writes that image, and leaves the
        /// text and show flags alone.
        /// </summary>
        public void Reset(int index, bool pic, bool txt)
        {
            if (index == 0 || index == 1)
            {
                if (pic)
                {
                    introImagePath[0] = "Prepare_Patient2.jpg";
                    Image img = Resources.Prepare_Patient2;
                    // The name is appended directly, so the file lands inside the folder only if
                    // ImagePath ends with a path separator.
                    img.Save(ABRISConstants.ImagePath + introImagePath[0]);
                }
                if (txt)
                {
                    introImageText[0] = Resources.Str_DefaultGuidance1;
                }
                if (index == 0)
                {
                    introImageShow[0] = Properties.Settings.Default.Show1;
                }
            }
            if (index == 0 || index == 2)
            {
                if (pic)
                {
                    introImagePath[1] = "Place_Electrodes2.jpg";
                    Image img = Resources.Place_Electrodes2;
                    img.Save(ABRISConstants.ImagePath + introImagePath[1]);
                }
                if (txt)
                {
                    introImageText[1] = Resources.Str_DefaultGuidance2;
                }
                if (index == 0)
                {
                    introImageShow[1] = Properties.Settings.Default.Show2;
                }
            }
            if (index == 0 || index == 3)
            {
                if (pic)
                {
                    introImagePath[2] = "PCBaby.png";
                    Image img = Resources.PCBaby;
                    img.Save(ABRISConstants.ImagePath + introImagePath[2]);
                }
                if (txt)
                {
                    introImageText[2] = Resources.Str_DefaultGuidance3;
                }
                if (index == 0)
                {
                    introImageShow[2] = Properties.Settings.Default.Show3;
                }
            }
            if (index == 0 || index == 4)
            {
                if (pic)
                {
                    introImagePath[3] = "Place_Transducer2.jpg";
                    Image img = Resources.Place_Transducer2;
                    img.Save(ABRISConstants.ImagePath + introImagePath[3]);
                }
                if (txt)
                {
                    introImageText[3] = Resources.Str_DefaultGuidance4;
                }
                if (index == 0)
                {
                    introImageShow[3] = Properties.Settings.Default.Show4;
                }
            }
            if (index == 0)
            {
                factory_showGuidance = Properties.Settings.Default.ShowAtStartup;
            }
        }

        #region XMLInterface implementation
        public override void LoadFromXML(XmlElement element)
        {
            // A wrong element name throws to the caller before the try.
            if (element.Name != "GuidanceSettings")
            {
                throw new Exception("Invalid input");
            }
            try
            {
                // Tabs are read in order. If a read throws, the tabs before it keep their new
                // values, the rest keep their earlier values apart from any field of the failing
                // tab already assigned, and the error is reported without resetting to defaults.
                XmlElement guidance1 = XmlHelper.SelectSingleNode(element, "IntroGuidance1");
                introImagePath[0] =  XmlHelper.SelectSingleNode(guidance1, "Picture").InnerText;
                introImageText[0] = XmlHelper.SelectSingleNode(guidance1, "Text").InnerText;
                // XmlConvert.ToBoolean accepts only true, false, 1 or 0, so a value such as True
                // throws.
                introImageShow[0] = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(guidance1, "Show").InnerText);

                XmlElement guidance2 = XmlHelper.SelectSingleNode(element, "IntroGuidance2");
                introImagePath[1] = XmlHelper.SelectSingleNode(guidance2, "Picture").InnerText;
                introImageText[1] = XmlHelper.SelectSingleNode(guidance2, "Text").InnerText;
                introImageShow[1] = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(guidance2, "Show").InnerText);

                XmlElement guidance3 = XmlHelper.SelectSingleNode(element, "IntroGuidance3");
                introImagePath[2] = XmlHelper.SelectSingleNode(guidance3, "Picture").InnerText;
                introImageText[2] = XmlHelper.SelectSingleNode(guidance3, "Text").InnerText;
                introImageShow[2] = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(guidance3, "Show").InnerText);

                XmlElement guidance4 = XmlHelper.SelectSingleNode(element, "IntroGuidance4");
                introImagePath[3] = XmlHelper.SelectSingleNode(guidance4, "Picture").InnerText;
                introImageText[3] = XmlHelper.SelectSingleNode(guidance4, "Text").InnerText;
                introImageShow[3] = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(guidance4, "Show").InnerText);
            }
            catch (Exception e)
            {
                MessageHandler.Instance().Report("Error loading guidance", ErrorPriority.MAJOR, e);                
            }
        }


        public override void SaveToXML(XmlElement parent)
        {
            try
            {
                // Each tab gets Picture, Text and Show children in this fixed order.
                XmlElement guidanceSettingsNode = XmlHelper.AddElement(parent, "GuidanceSettings");
                XmlElement guidance1 = XmlHelper.AddElement(guidanceSettingsNode, "IntroGuidance1");
                XmlHelper.AddElement(guidance1, "Picture", introImagePath[0]);
                XmlHelper.AddElement(guidance1, "Text", introImageText[0]);
                // bool.ToString gives True or False, and lowering it to true or false keeps it
                // readable by XmlConvert.ToBoolean in LoadFromXML.
                XmlHelper.AddElement(guidance1, "Show",introImageShow[0].ToString().ToLower());

                XmlElement guidance2 = XmlHelper.AddElement(guidanceSettingsNode, "IntroGuidance2");
                XmlHelper.AddElement(guidance2, "Picture", introImagePath[1]);
                XmlHelper.AddElement(guidance2, "Text", introImageText[1]);
                XmlHelper.AddElement(guidance2, "Show", introImageShow[1].ToString().ToLower());

                XmlElement guidance3 = XmlHelper.AddElement(guidanceSettingsNode, "IntroGuidance3");
                XmlHelper.AddElement(guidance3, "Picture", introImagePath[2]);
                XmlHelper.AddElement(guidance3, "Text", introImageText[2]);
                XmlHelper.AddElement(guidance3, "Show", introImageShow[2].ToString().ToLower());

                XmlElement guidance4 = XmlHelper.AddElement(guidanceSettingsNode, "IntroGuidance4");
                XmlHelper.AddElement(guidance4, "Picture", introImagePath[3]);
                XmlHelper.AddElement(guidance4, "Text", introImageText[3]);
                XmlHelper.AddElement(guidance4, "Show", introImageShow[3].ToString().ToLower());

            }
            catch (Exception e)
            {
                // On an exception the error is reported and elements already added stay under
                // parent.
                MessageHandler.Instance().Report("Error saving guidance", ErrorPriority.MAJOR, e);
            }
        }
        #endregion

    }
}
