using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The measured data.
    /// </summary>
    [Serializable]
    public class MeasuredData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasuredData"/> class.
        /// </summary>
        public MeasuredData()
        {
            TestLines = new List<DPTestLine>();
            // Duration is stored in XML as an ISO 8601 string through DurationString; a zero span
            // writes as "PT0S".
            Duration = new TimeSpan(0);

			// DateTime.MinValue means no time stamp has been recorded.
			TimeStamp = DateTime.MinValue;
        }

        /// <summary>
        /// Gets or sets Earside.
        /// </summary>
        [XmlElement("Earside")]
        public EarSide Earside { get; set; }

        /// <summary>
        /// Gets or sets TestType.
        /// </summary>
        [XmlElement("TestType")]
        public TestType TestType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Readonly.
        /// </summary>
        [XmlElement("Readonly")]
        public bool Readonly { get; set; }

        /// <summary>
        /// Gets or sets the PeakPressure.
        /// </summary>
        [XmlElement("PeakPressure")]
        public int PeakPressure { get; set; }

        /// <summary>
        /// Gets or sets the TestStatus.
        /// </summary>
        [XmlElement("TestStatus")]
        public int TestStatus { get; set; }

        /// <summary>
		/// Gets the TestLines.
        /// </summary>
        [XmlArrayItem("TestLine")]
        [XmlArray("TestLines")]
        public List<DPTestLine> TestLines { get; set; }

        /// <summary>
        /// Gets or sets the TimeStamp.
        /// </summary>
        [XmlElement("TimeStamp")]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the DurationString.
        /// </summary>
        [XmlElement("Duration")]
        public string DurationString
        {
            get { return XmlConvert.ToString(this.Duration); }
            // XmlConvert.ToTimeSpan throws on text that is not a valid duration, so a malformed
            // Duration element fails the whole load.
            set { this.Duration = XmlConvert.ToTimeSpan(value); }
        }

        /// <summary>
        /// Gets or sets the Duration.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration { get; set; }
        
        /// <summary>
        /// The save.
        /// </summary>
        /// <param name="filename">
        /// The filename.
        /// </param>
        public void Save(string filename)
        {
            var serializer = new XmlSerializer(GetType());
            // Creates or overwrites the file, written as UTF-8.
            using (XmlWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
