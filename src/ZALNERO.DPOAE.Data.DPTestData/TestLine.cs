using System.Collections.Generic;
using System.Xml.Serialization;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The test line.
    /// </summary>
    [XmlRoot("TestLine")]
    [XmlInclude(typeof(DPTestLine))]
    [XmlInclude(typeof(PCTestLine))]
    public abstract class TestLine
	{
	    /// <summary>
        /// Gets or sets the plot data points.
        /// </summary>
        [XmlIgnore]
        public List<XYPoint> MeasurementData { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="TestLine"/> class.
		/// </summary>
		protected TestLine()
		{
			// This list is marked XmlIgnore here, so the XML serializer never writes it for a base
			// TestLine.
			MeasurementData = new List<XYPoint>();
		}
	}
}
