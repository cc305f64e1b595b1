using System;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Settings shared by all AUD tests of a protocol.
    /// </summary>
    public class CommonSetup : ICloneable
    {
        //members
        private bool useBSASymbols;

        public CommonSetup()
        {
            useBSASymbols = false;
        }

        /// <summary>
        /// Draw thresholds with the BSA symbols (masked and unmasked air conduction at the same
        /// level shown as one symbol)
        /// </summary>
        public bool UseBSASymbols
        {
            get { return useBSASymbols; }
            set { useBSASymbols = value; }
        }

        /// <summary>
        /// Load the setting from XmlElement
        /// </summary>
        /// <param name="parent">parent setting element of the protocol settings</param>
        public void LoadSettings(XmlElement parent)
        {
            // A protocol without common settings keeps the defaults.
            if (parent == null)
                return;
            if (XmlHelper.SelectSingleNode(parent, "UseBSASymbols") != null)
                UseBSASymbols = bool.Parse(XmlHelper.SelectSingleNode(parent, "UseBSASymbols").InnerText);
        }

        /// <summary>
        /// Save the settings below the given element
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "UseBSASymbols", UseBSASymbols.ToString().ToLower());
            return parent;
        }

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone() as CommonSetup;
        }

        #endregion
    }
}
