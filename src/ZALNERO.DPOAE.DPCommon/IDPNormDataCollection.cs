using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Container for a norm data set with meta information
    /// </summary>
    public interface IDPNormDataCollection
    {
        /// <summary>
        /// Name of the norm data set
        /// </summary>
        [XmlElement("Name")]
        string Name { get; set; }

        /// <summary>
        /// Version number of the norm data set
        /// </summary>
        [XmlAttribute("Version")]
        string Version { get; set; }

        /// <summary>
        /// GUID
        /// </summary>
        [XmlAttribute("Guid")]
        string Guid { get; set; }

        /// <summary>
        /// Start age (Days)
        /// </summary>
        [Description("Age in days")]
        [XmlAttribute]
        int AgeStart { get; set; }

        /// <summary>
        /// End age (Days)
        /// </summary>
        [Description("Age in days")]
        [XmlAttribute]
        int AgeEnd { get; set; }

        /// <summary>
        /// Age interval (Days)
        /// </summary>
        [Description("Age interval in days")]
        [XmlIgnore]
        int AgeInterval
        {
            // Read-only and not serialized, so it is derived from other members rather than
            // stored.
            get;
        }

        /// <summary>
        /// Relation between F1 and F2 (DP-gram only)
        /// </summary>
        [Description("Relation between F1 and F2")]
        [XmlAttribute]
        double F1F2Relation { get; set; }

        /// <summary>
        /// Level 1
        /// </summary>
        [XmlAttribute]
        [Description("Level 1")]
        int L1 { get; set; }

        /// <summary>
        /// Level 2
        /// </summary>
        [Description("Level 2")]
        [XmlAttribute]
        int L2 { get; set; }

        /// <summary>
        /// Absoulte file path of the normative database
        /// </summary>
        [XmlElement("FilePath")]
        string FilePath { get; set; }

        /// <summary>
        /// Readonly file which cannot be overwritten
        /// </summary>
        [XmlAttribute("Readonly")]
        bool Readonly { get; set; }

        /// <summary>
        /// Select item by norm version
        /// </summary>
        /// <returns></returns>
        new string ToString();

        /// <summary>
        /// Get the items as formattable strings
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        IEnumerable<string[]> GetItemsAsStringArray(NormCategory category);

        /// <summary>
        /// Get the items as enumerable
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        IEnumerable<IDPNormDataLine> GetItems(NormCategory category);

        /// <summary>
        /// Save same file
        /// </summary>
        void Save();

        /// <summary>
        /// File to be saved
        /// </summary>
        /// <param name="filename">Absolute file path</param>
        void Save(string filename);

        /// <summary>
        /// Return the amount of lines existing for the specific norm set
        /// </summary>
        /// <returns></returns>
        int GetCount();
    }
}
