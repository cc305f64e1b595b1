using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// A pause in a protocol: a media file (picture, sound or video) and a comment shown to the user.
    /// ETF tests use the same settings for their instructions between the steps.
    /// </summary>
    public class PauseSettings : TestSettings
    {
        public PauseSettings()
        {
            testtype = TestType.Pause;
        }

        public string MediaPath { get; set; } = "";

        public string Comment { get; set; } = "";

        /// <summary>
        /// Writes the values into an element of their own, as the ETF settings keep their
        /// instructions.
        /// </summary>
        internal void SaveValues(XmlElement node)
        {
            SaveTypeSettings(node);
        }

        internal void LoadValues(XmlElement node)
        {
            if (node != null)
                LoadTypeSettings(node);
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "MediaPath", MediaPath);
            Write(typeNode, "Comment", Comment);
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            MediaPath = XmlHelper.ReadValue(typeNode, "MediaPath", MediaPath);
            Comment = XmlHelper.ReadValue(typeNode, "Comment", Comment);
        }
    }
}
