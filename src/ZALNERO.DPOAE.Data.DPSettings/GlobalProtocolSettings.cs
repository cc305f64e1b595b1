/*
 * Holds settings shared by all protocols for XML storage: report templates, a protection flag, two
 * side panel positions, the id of the last selected protocol and the Guids of hidden protocols.
 * The constructor leaves both lists empty rather than null, the id empty and both positions zero.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    //http://msdn.microsoft.com/de-de/library/ya5y69ds(v=vs.80).aspx#Y688
    [Serializable]
    public class GlobalProtocolSettings
    {
        private int sidePanelPosition;
        private int sidePanelExpandPosition;

        /// <summary>
        /// Written as a ReportTemplates element with one Template child per entry.
        /// </summary>
        [XmlArrayItem("Template")]
        [XmlArray("ReportTemplates")]
        public List<ReportTemplate> ReportTemplates { get; set; }
        public bool ProtectSettings { get; set; }

        [XmlElement("SidePanelPosition")]
        public int SidePanelPosition
        {
            get
            {
                return sidePanelPosition;
            }
            set
            {
                sidePanelPosition = value;
            }
        }

        [XmlElement("SidePanelExpandPosition")]
        public int SidePanelExpandPosition
        {
            get
            {
                return sidePanelExpandPosition;
            }
            set
            {
                sidePanelExpandPosition = value;
            }
        }

        /// <summary>
        /// Stored under the element name LastActiveProtocol.
        /// </summary>
        [XmlElement("LastActiveProtocol")]
        public string IdOfLastSelectedProtocol { get; set; }

        /// <summary>
        /// Stored as a HiddenProtocols element with one Guid child per hidden protocol id.
        /// </summary>
        [XmlArray("HiddenProtocols")]
        [XmlArrayItem("Guid")]
        public List<string> HiddenProtocols { get; set; }

        public GlobalProtocolSettings()
        {
            IdOfLastSelectedProtocol = String.Empty;
            this.ReportTemplates = new List<ReportTemplate>();
            this.HiddenProtocols = new List<string>();
            this.SidePanelPosition = 0;
            this.SidePanelExpandPosition = 0;
        }
    }
}
