/*
 * Holds a named, versioned list of norm data lines and moves it to and from XML with
 * XmlSerializer. Load reads a file and records its path in FilePath. The two-argument Load
 * validates the file with XmlValidator before it hands off to Load. GetItems filters the lines by
 * category as the caller enumerates them. Save writes the whole object as UTF-8, including
 * FilePath and the schema location attribute.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ZenveNo.XmlTools;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// A TEOAE norm data set, round-tripped through XmlSerializer; the root element name and
    /// namespace are those of the norm data files and of NormData.xsd.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Normdata", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TENormDataCollection : ITENormDataCollection
    {
        /// <summary>
        /// Being a public field, XmlSerializer writes it as the xsi:schemaLocation attribute of the
        /// root, like the attributed properties.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string XsiSchemaLocation = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab NormData.xsd";

        [XmlElement("Name")]
        public string Name { get; set; }
        [XmlAttribute("Version")]
        public string Version { get; set; }
        [XmlAttribute("Guid")]
        public string Guid { get; set; }
        /// <summary>
        /// Although serialized, this is overwritten by Load with the path actually read, so a
        /// stored value never survives a load.
        /// </summary>
        [XmlElement("FilePath")]
        public string FilePath { get; set; }

        [XmlArray("DataLines"), XmlArrayItem("DataLine", IsNullable = false)]
        public List<TENormDataLine> Items { get; set; }

        /// <summary>
        /// XmlSerializer runs this parameterless constructor before applying values read from a
        /// file, so a file without a Guid attribute still loads with a freshly generated one.
        /// </summary>
        public TENormDataCollection()
        {
            Items = new List<TENormDataLine>();
            Name = string.Empty;
            // System.Version(1, 0) formats as "1.0".
            Version = new System.Version(1, 0).ToString();
            // Fully qualified with global:: because inside this class the name Guid refers to the
            // string property.
            Guid = global::System.Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Iterator method, so nothing is filtered until enumeration; changing Items while
        /// enumerating makes the List enumerator throw.
        /// </summary>
        public IEnumerable<ITENormDataLine> GetItems(NormCategory category)
        {
            foreach (TENormDataLine line in Items)
            {
                if (line.Category == category)
                    yield return line;
            }
        }

        public void Save(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TENormDataCollection));
            // XmlTextWriter creates or overwrites the file at filename, and with default
            // formatting the output is not indented.
            using (XmlWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }

        public static TENormDataCollection Load(string xmlFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TENormDataCollection));
            TENormDataCollection collection;
            // With XmlResolver null the reader does not fetch external resources, such as DTDs,
            // that the file refers to.
            using (XmlReader reader = new XmlTextReader(xmlFile) { XmlResolver = null })
            {
                collection = (TENormDataCollection)serializer.Deserialize(reader);
                collection.FilePath = xmlFile;
            }
            return collection;
        }

        /// <summary>
        /// Returns null instead of throwing when the file fails schema validation.
        /// </summary>
        public static TENormDataCollection Load(string xmlFile, string xmlSchema)
        {
            XmlValidator validator = new XmlValidator(xmlFile, xmlSchema);
            // On success the file is read twice, once here for validation and again by Load.
            if (!validator.Validate())
                return null;
            return Load(xmlFile);
        }
    }
}
