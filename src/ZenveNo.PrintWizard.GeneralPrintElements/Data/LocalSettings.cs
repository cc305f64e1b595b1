/*
 * Holds one element's own choice of which clinic and client fields to show and in what order. It
 * is used when UseGlobalSettings is false and is written to XML under the element names given by
 * the attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    [XmlRoot("LocalSettings")]
    public class LocalSettings
    {
        [XmlArray("SelectedClinicFields"), XmlArrayItem("SelectedClinicField")]
        public List<string> SelectedClinicFields { get; set; }
        [XmlArray("SelectedClientFields"), XmlArrayItem("SelectedClientField")]
        public List<string> SelectedClientFields { get; set; }
        [XmlArray("SortedClinicFields"), XmlArrayItem("SortedClinicField")]
        public List<string> SortedClinicFields { get; set; }
        [XmlArray("SortedClientFields"), XmlArrayItem("SortedClientField")]
        public List<string> SortedClientFields { get; set; }

        /// <summary>
        /// Starts every list empty rather than null, so callers can Add right away.
        /// </summary>
        public LocalSettings()
        {
            SelectedClinicFields = new List<string>();
            SelectedClientFields = new List<string>();
            SortedClinicFields = new List<string>();
            SortedClientFields = new List<string>();
        }
    }
}
