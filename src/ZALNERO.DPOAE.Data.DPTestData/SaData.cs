using System;
using System.IO;
using System.Xml.Serialization;
using ZALNERO.DPOAE.Data.DPSettings;
using ZenveNo.XmlTools;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <SUMMARY>
    /// Data class for Small adivce.
    /// </SUMMARY>
    [Serializable]
	[XmlRoot("SaData", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class SaData
    {
        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
        [XmlAttribute("Version")]
        public string Version { get; set; }

		/// <summary>
		/// XmlElement defines the class as the root element for this xml file. 
		/// Could also be used as ElementName for the variable.
		/// </summary>
		[XmlElement("ClientInfo")]
		public ClientInfo ClientInfo { get; set; }


		/// <summary>
		/// XmlElement defines the class as the root element for this xml file.
		/// Could also be used as ElementName for the variable.
		/// </summary>
		[XmlElement("Session")]
		public Session Session { get; set; }

		/// <summary>
		/// Specifies the schema adherred to 
		/// </summary>
		[XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
		public string XsiSchemaLocation = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab DPOAEData.xsd";

        /// <summary>
        /// Initializes a new instance of the <see cref="SaData"/> class.
        /// Empty Constructor used by serializer.
        /// </summary>
        public SaData()
        {
            // The serializer calls this constructor too, so a file without a Version attribute
            // loads as "1.4".
            Version = "1.4";
        }

        /// <summary>
        /// Saves to file.
        /// </summary>
        /// <param name="filename">File to save to.</param>
        public void Save(string filename)
        {
			// ModuleDataPath is joined to the name by plain string concatenation, so it needs its
			// trailing separator.
			var fileinfo = new FileInfo(DpSettingsDefaultValues.ModuleDataPath + "DPOAEData.xsd");

			// Validation runs before the file is opened, so an invalid object causes no file to be
			// written, provided the validator throws on failure.
			XmlValidator.ValidateFragment(this, fileinfo.FullName);

            var serializer = new XmlSerializer(GetType());

            using (System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(filename, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
