/*
 * Stores a named test with its common settings and a list of recorded data sets, and converts it
 * to and from XML. Save checks the record against the DPOAEData.xsd schema in the module data path
 * before writing a UTF-8 file. The two Load overloads rebuild a record from an XML string or from
 * a schema-checked file, returning null when there is nothing to read, and GetObjectAsXml returns
 * the serialized form as a string.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Class used to store recorded test data
    /// </summary>
    [XmlType("Test")]
    public class TestRecord
    {
        [XmlElement("TestName")]
        public string TestName { get; set; }
        [XmlElement("Settings")]
        public CommonSettings Settings { get; set; }
        [XmlArray("Data"), XmlArrayItem("RecordedData")]
        public List<RecordedData> Data { get; set; }

        /// <summary>
        /// Both members start non-null, so HasData and serialization work on a new record, where
        /// HasData returns false.
        /// </summary>
        public TestRecord()
        {
            Settings = new CommonSettings();
            Data = new List<RecordedData>();
        }

        /// <summary>
        /// Check whether this data record is used
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public bool HasData(EarSide earSide)
        {
            foreach (RecordedData rd in Data)
            {
                // EarSide.Undefined matches every data set. For example, with a Left set of zero
                // lines and a Right set of three lines, Left gives false, while Right and
                // Undefined give true.
                if (rd.Measured.Earside == earSide || earSide == EarSide.Undefined)
                {
                    //If the measurement contains no data, this dataset is not valid
                    if (rd.Measured.TestLines.Count > 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Save file to disk
        /// </summary>
        /// <param name="filename"></param>
        public void Save(string filename)
        {
            FileInfo fi = new FileInfo(DpSettingsDefaultValues.ModuleDataPath + "DPOAEData.xsd");
            // Validation runs before the writer is opened, so an invalid record throws and no file
            // is created or overwritten.
            if (!ZenveNo.XmlTools.XmlValidator.ValidateFragment(this, fi.FullName))
            {
                throw new System.IO.InvalidDataException("DPOAE TestRecord is not valid.\r\n");
            }
            XmlSerializer serializer = new XmlSerializer(GetType());
            using (XmlWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }

        public static TestRecord Load(string xmlstring)
        {
            // An empty string returns null without reaching the serializer.
            if (xmlstring.Length == 0)
                return null;

            XmlSerializer serializer = new XmlSerializer(typeof(TestRecord));
            TestRecord testRecord;
            using (System.IO.StringReader sr = new System.IO.StringReader(xmlstring))
            {
                // With Namespaces off, elements match by their plain names whatever namespace the
                // text declares. With XmlResolver set to null, no external DTD or entity is
                // fetched.
                XmlSerializer serializer1 = serializer;
                //Ignore namespaces
                XmlTextReader xR = new XmlTextReader(sr)
                {
                    Namespaces = false,
                    XmlResolver = null
                };
                testRecord = (TestRecord)(serializer1.Deserialize(xR));
            }
            return testRecord;
        }

        public static TestRecord Load(string xmlFile, string xmlSchema)
        {
            ZenveNo.XmlTools.XmlValidator xmlValidator = new ZenveNo.XmlTools.XmlValidator(xmlFile, xmlSchema);
            // Null is returned both when the file fails schema validation and when it does not
            // exist, so callers cannot tell these two cases apart.
            if (xmlValidator.Validate())
            {
                if (!File.Exists(xmlFile))
                    return null;
                XmlSerializer serializer = new XmlSerializer(typeof(TestRecord));
                TestRecord testRecord;
                using (XmlReader reader = new XmlTextReader(xmlFile) { XmlResolver = null })
                {
                    testRecord = (TestRecord)serializer.Deserialize(reader);
                }
                return testRecord;
            }
            return null;
        }

        /// <summary>
        /// Returns test record settings as xml string
        /// </summary>
        /// <returns></returns>
        public string GetObjectAsXml()
        {
            XmlSerializer serializer = new XmlSerializer(GetType());
            string output;
            using (MemoryStream memStm = new MemoryStream())
            {
                serializer.Serialize(memStm, this);
                memStm.Flush();
                // The stream is rewound after writing; without this, the reader would start at the
                // end and return an empty string.
                memStm.Position = 0;

                using (StreamReader sr = new StreamReader(memStm, Encoding.UTF8))
                {
                    output = sr.ReadToEnd();
                }
            }
            return output;
        }
    }
}
