using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZenveNo.XmlTools
{
    /// <summary>
    /// Validates an XML file, or an object's serialized form, against an XSD schema file.
    /// </summary>
    public class XmlValidator
    {
        private readonly string xmlFile;
        private readonly string schemaFile;
        private readonly ArrayList errors = new ArrayList();

        /// <summary>
        /// A validator of the XML file against the schema file.
        /// </summary>
        public XmlValidator(string xmlFile, string schemaFile)
        {
            this.xmlFile = xmlFile;
            this.schemaFile = schemaFile;
        }

        /// <summary>
        /// Validates the file; the messages of a failed validation are kept for GetErrors.
        /// </summary>
        public bool Validate()
        {
            errors.Clear();
            using (XmlReader reader = XmlReader.Create(File.OpenRead(xmlFile), CreateSettings(schemaFile, errors)))
            {
                while (reader.Read())
                {
                }
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// The messages (strings) of the last validation, in the order they were found.
        /// </summary>
        public ArrayList GetErrors()
        {
            return errors;
        }

        /// <summary>
        /// Serializes the object (XmlSerializer) and validates the result against the schema
        /// file.
        /// </summary>
        public static bool ValidateFragment(object fragment, string schemaFile)
        {
            MemoryStream stream = new MemoryStream();
            new XmlSerializer(fragment.GetType()).Serialize(stream, fragment);
            stream.Position = 0;

            ArrayList fragmentErrors = new ArrayList();
            using (XmlReader reader = XmlReader.Create(stream, CreateSettings(schemaFile, fragmentErrors)))
            {
                while (reader.Read())
                {
                }
            }

            return fragmentErrors.Count == 0;
        }

        private static XmlReaderSettings CreateSettings(string schemaFile, ArrayList errorList)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.CloseInput = true;
            using (XmlReader schemaReader = XmlReader.Create(File.OpenRead(schemaFile), new XmlReaderSettings { CloseInput = true }))
            {
                settings.Schemas.Add(null, schemaReader);
            }

            settings.ValidationEventHandler += delegate(object sender, ValidationEventArgs e)
            {
                errorList.Add(e.Message);
            };
            return settings;
        }
    }
}
