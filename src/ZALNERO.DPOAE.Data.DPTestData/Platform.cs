using System.Xml;
using System.Xml.Serialization;
using ZenveNo.DatabaseInterface;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <SUMMARY>
    /// Summary description for Session.
    /// </SUMMARY>
    public partial class Session
    {
		/// <summary>
		/// Class for holding hardware platform data.
		/// </summary>
		public class Platform
		{
			/// <summary>
			/// Gets or sets the FirmwareVersion.
			/// </summary>
			[XmlAttribute("FirmwareVersion")]
			public string FirmwareVersion { get; set; }
			
			/// <summary>
			/// Initializes a new instance of the <see cref="Platform"/> class.
			/// </summary>
			public Platform()
			{
				// Placeholder values until real platform data is set or loaded from XML.
				FirmwareVersion = "X.x";
				Value = "Scallop";
			}

			/// <summary>
			/// Gets or sets the Value.
			/// </summary>
            [XmlText]
			public string Value { get; set; }
		}
    }
}
