/*
 * Stores a pause step in a protocol: a comment text, a media file path and the inherited AutoRun
 * flag, read from and written to the Text, MediaFile and AutoRun elements under the test's type
 * element. It opts out of combined-screen mode and reports a fixed single-frequency start level of
 * 70.
 */
using System;
using System.Xml;

using ZALNERO.HIT.HITCommon;
using ZenveNo.XmlTools;

namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupPause : TestSetup
    {
        #region fields

        private string comment;
        private string mediaPath;

        #endregion

        #region constructors

        public TestSetupPause(HITTestTypes type, ProtocolType protocolType)
            :base(type, protocolType)
        {
            comment = "";
            mediaPath = "";
        }

        #endregion

        #region properties

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public override bool CombinedScreenModeEnabled
        {
            get
            {
                return false;
            }
        }
        
        #endregion
        #region methods

        

        /// <summary>
        /// loads the test setups from xml
        /// </summary>
        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                //get test name node
                XmlNode testNameNode = parent.SelectSingleNode(@"../../../ns:TestName", XmlHelper.NsManager);
                // No base settings are read here; the name sits three levels above the type
                // element, so an absent TestName makes testNameNode null and throws.
                TestName = testNameNode.InnerText;

                // comment text
                Comment = XmlHelper.SelectSingleNode(parent, "Text").InnerText;

                //media path
                MediaPath = XmlHelper.SelectSingleNode(parent, "MediaFile").InnerText;

                 // All three elements must exist, and AutoRun must be text bool.Parse accepts.
                 AutoRun = bool.Parse(XmlHelper.SelectSingleNode(parent, "AutoRun").InnerText);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Converts the protocol setup object in to settings element
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {

            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }


            XmlElement settings = XmlHelper.AddElement(parent, "Settings");
            XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");

            XmlElement testSetup = XmlHelper.AddElement(typeSettings, TestType.ToString());
            // Writes exactly the three elements LoadSettings reads, with no base settings and
            // AutoRun lowercased.
            XmlHelper.AddElement(testSetup, "AutoRun", AutoRun.ToString().ToLower());
            XmlHelper.AddElement(testSetup, "Text", Comment);
            XmlHelper.AddElement(testSetup, "MediaFile", MediaPath);
            
            return parent;
        }
        #endregion

        #region overrides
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

        public object Clone()
        {
            // A shallow copy leaves the two own fields, both strings, independent once either copy
            // assigns a new value.
            return MemberwiseClone() as TestSetupPause;
        }

        /// <summary>
        /// Override SingleFrequencyStartLevel for Save Listener.
        /// </summary>
        public override int SingleFrequencyStartLevel
        {
            get
            {
                return 70;
            }
        }

        #endregion
    }
}
