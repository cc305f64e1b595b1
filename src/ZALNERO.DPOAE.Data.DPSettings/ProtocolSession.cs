/*
 * Pairs a protocol's settings with a Guid and a report text that is stored as base64. The Report
 * property encodes on set and decodes on get, so only ReportBase64 reaches the XML, under a Report
 * element.
 */
using System;
using System.Xml.Serialization;
using ZenveNo.XmlTools;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    [Serializable]
    [XmlType("Settings")]
    public class ProtocolSession
    {
        [XmlElement("Report")] 
        public string ReportBase64;

        public ProtocolSession()
        {
            Report = "";
            Guid = System.Guid.NewGuid().ToString();
            Settings = new GeneralProtocolSettings();
        }

        [XmlIgnore]
        public string Report
        {
            get
            {
                return XmlHelper.Base64Decode(ReportBase64);
            }
            set { ReportBase64 = XmlHelper.base64Encode(value); }
        }

        [XmlElement("Guid")]
        public string Guid { get; set; }

        [XmlElement("Settings")]
        public GeneralProtocolSettings Settings { get; set; }
    }
}
