using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ZenveNo.XmlTools;

namespace ZenveNo.Logic.Tools
{
    /// <summary>
    /// XML serialization (XmlSerializer) of T: the static members read and write any T; a settings
    /// class deriving from Serializer of itself also saves itself to the file it came from,
    /// checks itself against its schema and clones itself.
    /// </summary>
    public class Serializer<T>
    {
        /// <summary>
        /// The file this object was loaded from or last saved to.
        /// </summary>
        [XmlIgnore]
        public string Filename { get; set; }

        /// <summary>
        /// The path of the XSD schema IsValid checks against.
        /// </summary>
        [XmlIgnore]
        public string Schemaname { get; set; }

        /// <summary>
        /// Reads a T from an XML file.
        /// </summary>
        public static T Load(string fileName)
        {
            T result;
            using (Stream stream = File.OpenRead(fileName))
            {
                result = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }

            Serializer<T> serializer = result as Serializer<T>;
            if (serializer != null)
            {
                serializer.Filename = fileName;
            }

            return result;
        }

        /// <summary>
        /// Reads a T from an XML file.
        /// </summary>
        public static T Load(FileInfo file)
        {
            return Load(file.FullName);
        }

        /// <summary>
        /// Reads a T from XML text.
        /// </summary>
        public static T LoadFromString(string xml)
        {
            return LoadFromString(xml, false);
        }

        /// <summary>
        /// Reads a T from XML text; with ignoreNamespaces the elements are read as if they had no
        /// namespace, so the object also reads where a session document (the print wizard's
        /// SaData) carries it in its own namespace. Text is read as characters, so the declared
        /// encoding (utf-8 as GetXml with utf8 writes it, utf-16 as a StringWriter does) does not
        /// matter.
        /// </summary>
        public static T LoadFromString(string xml, bool ignoreNamespaces)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                if (!ignoreNamespaces)
                {
                    return (T)serializer.Deserialize(reader);
                }

                using (NamespaceIgnoringReader xmlReader = new NamespaceIgnoringReader(reader))
                {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }

        /// <summary>
        /// Reports every element in no namespace.
        /// </summary>
        private sealed class NamespaceIgnoringReader : XmlTextReader
        {
            public NamespaceIgnoringReader(TextReader reader)
                : base(reader)
            {
            }

            public override string NamespaceURI
            {
                get { return NodeType == XmlNodeType.Element ? string.Empty : base.NamespaceURI; }
            }
        }

        /// <summary>
        /// The object as XML text.
        /// </summary>
        public static string GetXml(T value)
        {
            return GetXml(value, false);
        }

        /// <summary>
        /// The object as XML text; with utf8 it is written as UTF-8 (declaring encoding="utf-8"),
        /// else as characters (declaring utf-16).
        /// </summary>
        public static string GetXml(T value, bool utf8)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            if (utf8)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                    {
                        serializer.Serialize(writer, value);
                    }

                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }

            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// This object as XML.
        /// </summary>
        public string GetXml()
        {
            return GetXml((T)(object)this);
        }

        /// <summary>
        /// Saves the object to the file it came from.
        /// </summary>
        public void Save()
        {
            Save(Filename);
        }

        /// <summary>
        /// Saves the object to the file, which becomes its Filename.
        /// </summary>
        public void Save(string fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true }))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, this);
            }

            Filename = fileName;
        }

        /// <summary>
        /// True when the object's XML is valid against the schema Schemaname names.
        /// </summary>
        public bool IsValid()
        {
            return XmlValidator.ValidateFragment(this, Schemaname);
        }

        /// <summary>
        /// A deep copy, made through the object's XML; the members the XML leaves out (XmlIgnore:
        /// the file names, a protocol's Temporary and IsNew) take this object's values.
        /// </summary>
        public T Clone()
        {
            T copy = LoadFromString(GetXml((T)(object)this));
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsDefined(typeof(XmlIgnoreAttribute), true))
                {
                    field.SetValue(copy, field.GetValue(this));
                }
            }
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(XmlIgnoreAttribute), true) && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(copy, property.GetValue(this, null), null);
                }
            }

            return copy;
        }
    }
}
