using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenveNo.Logic.Tools;
using System.IO.Compression;
using System.Text;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The private data.
    /// </summary>
    [Serializable]
    public class PrivateData
    {
        /// <summary>
        /// Gets Measurements.
        /// </summary>
        [XmlArrayItem("TestLine")]
        [XmlArray("TestLines")]
        public List<Measurement> Measurements { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrivateData"/> class.
        /// </summary>
        /// <param name="testLines">
        /// The test lines.
        /// </param>
        public PrivateData(IEnumerable<DPTestLine> testLines)
            : this()
        {
            foreach (var testLine in testLines)
            {
                // Each Measurement holds a reference to its line's point list, not a copy.
                Measurements.Add(new Measurement(testLine));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrivateData"/> class.
        /// </summary>
        public PrivateData()
        {
            Measurements = new List<Measurement>();
        }

        /// <summary>
        /// 	<para>The measurement.</para>
        /// </summary>
        public class Measurement
        {
            private List<XYPoint> listMeasurementData;

            /// <summary>
            /// Initializes a new instance of the <see cref="Measurement"/> class.
            /// </summary>
            /// <param name="line">
            /// The line.
            /// </param>
            public Measurement(DPTestLine line)
                : this()
            {
                // The list is shared with the line, so a later change to the line also shows in
                // what gets serialized.
                MeasurementData = line.MeasurementData;
            }

            /// <summary>
            /// Should not be used, serializer doesn't set a value
            /// </summary>
            public Measurement()
            {

            }

            /// <summary>
            /// Gets or sets the MeasurementData.
            /// </summary>
            [XmlIgnore]
            public List<XYPoint> MeasurementData
            {
                get { return listMeasurementData; }
                private set { listMeasurementData = value; }
            }

            /// <summary>
            /// Gets or sets the MeasurementData.
            /// </summary>
            [XmlElement("MeasurementData")]
            public string MeasurementDataSerialized
            {
                get
                {
                    // Throws if the list is null, as it is in a Measurement built by the
                    // parameterless constructor whose data was never loaded.
                    var serializer = new XmlSerializer(listMeasurementData.GetType());

                    var stringWriter = new StringWriter();

                    using (XmlTextWriter writer = new XmlTextWriter(stringWriter))
                    {
                        serializer.Serialize(writer, listMeasurementData);
                        writer.Flush();
                    }

                    // make it as compact as we can.. 
                    return Compress(stringWriter.ToString());
                }

                set
                {
                    // Unwrap the compact gzip string
                    string strData = Decompress(value);

                    // The points are stored as gzip-compressed XML, then base64 text, so the
                    // payload is plain text inside the outer file.
                    listMeasurementData = Serializer<List<XYPoint>>.LoadFromString(strData, true);
                }
            }

            private static string Compress(string text)
            {
                // convert the string to binary
                byte[] buffer = Encoding.UTF8.GetBytes(text);
                MemoryStream ms = new MemoryStream();

                // put the compressor on top of the memory stream
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    // write to the compressor zip 
                    zip.Write(buffer, 0, buffer.Length);
                    zip.Close();
                }

                // ToArray copies the whole buffer whatever Position is, so this reset does not
                // change the result.
                ms.Position = 0;

                // return the resulting base64 produced string
                // Convert taken aways the xml legal binary properities.
                return Convert.ToBase64String(ms.ToArray());
            }

            private static string Decompress(string text)
            {
                // The somewhat odd operation of the gzip. 
                // Convert the base64 string into a plain string
                byte[] buffer = Convert.FromBase64String(text);

                MemoryStream ms = new MemoryStream(buffer);

                // put the decompressor on top of the memory stream
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // load string with decompressed contents (also GZipStream has no reader)
                    using (StreamReader reader = new StreamReader(zip))
                    {
                        string resultStr = reader.ReadToEnd();
                        zip.Close();

                        // return decompressed data as string
                        return resultStr;
                    }
                }
            }
        }
    }
}
