/*
 * Offers load, XML output and clone members like the multifrequency setup but holds no settings:
 * LoadSettings reads nothing, and GetSettingsAsXml returns the parent unchanged.
 */
using System;
using System.Xml;

namespace ZALNERO.AUD.SettingsData
{
    public class HighfrequencySetup : ICloneable
    {
        public HighfrequencySetup()
        {
        }



        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone() as HighfrequencySetup;
        }

        #endregion

        public void LoadSettings(System.Xml.XmlElement parent)
        {
        }

        public XmlElement GetSettingsAsXml(System.Xml.XmlElement parent)
        {       
            return parent;
        }


    }
}
