/*
 * Holds a set of norm data lines together with an age range, two levels and an F1/F2 relation, and
 * moves the whole set to and from XML through XmlSerializer. Load reads a file and stores its path
 * in FilePath, so a later parameterless Save writes back to the same file. The two-argument Load
 * runs a schema check first and returns null when the check fails. GetItems and
 * GetItemsAsStringArray filter Items by category lazily and keep list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

using ZenveNo.XmlTools;
using ZALNERO.DPOAE.DPCommon;


namespace ZALNERO.DPOAE.Data.DPNormData
{
    [Serializable()]
    [XmlRoot(ElementName = "Normdata", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class DPNormDataCollection : IDPNormDataCollection
    {
        /// <summary>
        /// Written as xsi:schemaLocation and pairs the root namespace with NormData.xsd, so saved
        /// files name the schema they are meant to match.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string XsiSchemaLocation = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab NormData.xsd";

        [XmlElement("Name")]
        public String Name { get; set; }
        [XmlAttribute("Version")]
        public String Version { get; set; }
        [XmlAttribute("Guid")]
        public String Guid { get; set; }
        [XmlAttribute]
        [Description("Age in days")]
        public int AgeStart { get; set; }
        [Description("Age in days")]
        [XmlAttribute]
        public int AgeEnd { get; set; }
        /// <summary>
        /// Computed and not serialized; with the constructor defaults 0 and 36500 it is 36500, and
        /// it goes negative if AgeEnd is below AgeStart.
        /// </summary>
        [XmlIgnore]
        [Description("Age interval in days")]
        public int AgeInterval { get { return AgeEnd - AgeStart; } }
        [Description("Relation between F1 and F2")]
        [XmlAttribute]
        public double F1F2Relation { get; set; }
        [Description("Level 1")]
        [XmlAttribute]
        public int L1 { get; set; }
        [XmlAttribute]
        [Description("Level 2")]
        public int L2 { get; set; }
        [XmlElement("FilePath")]
        public string FilePath { get; set; }

        /// <summary>
        /// Serialized as a DataLines element that holds one DataLine element per entry, in list
        /// order.
        /// </summary>
        [XmlArray("DataLines"), XmlArrayItem("DataLine", IsNullable = false)]
        public List<DPNormDataLine> Items { get; set; }

        [XmlAttribute("Readonly")]
        public bool Readonly { get; set; }

        /// <summary>
        /// XmlSerializer runs this constructor before it reads, so any attribute missing from a
        /// loaded file keeps the default set here.
        /// </summary>
        public DPNormDataCollection()
        {
            Items = new List<DPNormDataLine>();
            Name = string.Empty;
            Version = new System.Version(1, 0).ToString();
            // Fully qualified because the Guid property's name hides the System.Guid type inside
            // this class.
            Guid = global::System.Guid.NewGuid().ToString();
            AgeStart = 0;
            AgeEnd = (int)36500;
        }

        public override string ToString()
        {
            return Name;
        }

        public IEnumerable<string[]> GetItemsAsStringArray(NormCategory category)
        {
            // Runs only when the caller enumerates, so changing Items during that enumeration
            // makes the list enumerator throw InvalidOperationException.
            foreach (DPNormDataLine line in Items)
            {
                if (line.Category == category)
                    yield return line.ToStringArray();
            }
        }

        public IEnumerable<IDPNormDataLine> GetItems(NormCategory category)
        {
            foreach (DPNormDataLine line in Items)
            {
                if (line.Category == category)
                    yield return line;
            }
        }

        /// <summary>
        /// Needs FilePath to be set, either by Load or by the caller, and replaces any file that
        /// already exists at that path.
        /// </summary>
        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DPNormDataCollection));
            using (XmlWriter writer = new XmlTextWriter(FilePath, Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Leaves FilePath unchanged, so a later Save() still writes to the earlier path.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DPNormDataCollection));
            using (XmlWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }

        public static DPNormDataCollection Load(string xmlFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DPNormDataCollection));
            DPNormDataCollection collection;
            // Setting XmlResolver to null stops the reader from resolving external references
            // while it reads the file.
            using (XmlReader reader = new XmlTextReader(xmlFile) { XmlResolver = null })
            {
                collection = (DPNormDataCollection)serializer.Deserialize(reader);
                // Keeps the source path so that Save() writes back to the file that was loaded.
                collection.FilePath = xmlFile;
            }

            return collection;
        }

        public static DPNormDataCollection Load(string xmlFile, string xmlSchema)
        {
            XmlValidator validator = new XmlValidator(xmlFile, xmlSchema);
            // A failed check returns null instead of throwing; on success the file is read a
            // second time by Load.
            if (!validator.Validate())
                return null;
            return Load(xmlFile);
        }

        public int GetCount()
        {
            return Items.Count;
        }
    }
}
