using System;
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
        /// Class for holding module data.
        /// </summary>
        public class Module
        {
			/// <summary>
			/// Gets or sets the Version.
			/// </summary>
			[XmlAttribute("Version")]
			public string Version { get; set; }

			/// <summary>
			/// Initializes a new instance of the <see cref="Module"/> class.
			/// </summary>
			public Module()
			{
				// Placeholder values until real module data is set or loaded from XML.
				Version = "Y.yy.y";
				Value = "GRAPE";
			}

            /// <summary>
            /// Gets or sets the Value.
            /// </summary>
            [XmlText]
			public string Value { get; set; }
		}
    }
}
