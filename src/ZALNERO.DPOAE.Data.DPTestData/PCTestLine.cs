using System.Collections.Generic;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZenveNo.GeneralSuiteAndModuleInterface;

using System.Xml.Serialization;


namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The point list is written through MeasurementDataXY as plain points.
    /// MeasurementDataSerialized is a separate string with no link to those points.
    /// </summary>
    public class PCTestLine : TestLine
    {
        /// <summary>
        /// Gets or sets the plot data points.
        /// </summary>
        [XmlElement("MeasurementDataXY")]
        public new List<XYPoint> MeasurementData
        {
            get { return base.MeasurementData; }
            // The setter discards what it is given. The XML serializer fills a list property by
            // adding items through the getter, so loaded points still end up in the base list.
            set { }
        }

        /// <summary>
        /// Gets or sets the MeasurementData.
        /// </summary>
        [XmlElement("MeasurementData")]
        public string MeasurementDataSerialized { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PCTestLine"/> class.
        /// </summary>
        public PCTestLine() : base() { }
    }
}
