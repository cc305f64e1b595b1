/*
 * Holds a pause test's settings, a comment text and a media file path that both start empty, and
 * writes them to XML and reads them back. GetSettingsAsXml nests them under
 * Settings/TypeSettings/<test type>. LoadSettings is handed that type element, so its path climbs
 * three levels to reach the TestName written beside Settings.
 */
using ZenveNo.XmlTools;
using REMCommon;
using System;
using System.Xml;

namespace ZALNERO.REM.SettingsData
{
    public class TestSetupPause: TestSetup
    {
        private string comment;
        private string mediaPath;
       
        public TestSetupPause(REMTestType type)
            : base(type)
        {
            comment = "";
            mediaPath = "";
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public override bool AllowCombinedScreenMode
        {
            get
            {
                return false;
            }
        }

        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            try
            {
                // A TestName must be present there, and GetSettingsAsXml writes it only when
                // includeNameTag is true; without it, result is null and reading InnerText throws.
                XmlNode result = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                TestName = result.InnerText;

                Comment = XmlHelper.SelectSingleNode(parent, "Text").InnerText;
                MediaPath = XmlHelper.SelectSingleNode(parent, "MediaFile").InnerText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }

            XmlElement tagSettings = XmlHelper.AddElement(parent, "Settings");
            XmlElement tagTypeSettings = XmlHelper.AddElement(tagSettings, "TypeSettings");
            // The element is named after TestType, and LoadSettings expects to be given this
            // element, with Text and MediaFile as its direct children.
            XmlElement tagType = XmlHelper.AddElement(tagTypeSettings, this.TestType.ToString());

            XmlHelper.AddElement(tagType, "Text", Comment);
            XmlHelper.AddElement(tagType, "MediaFile", MediaPath);

            return parent;
        }

        public override string MediaPath
        {
            get
            {
                return mediaPath;
            }
            set
            {
                mediaPath = value;
            }
        }
    }
}
