using System;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPTestData
{
	/// <SUMMARY>
	/// Class for holding all relevant measurement data. 
	/// Contains Settings. Measured and Calculated data.
	/// </SUMMARY>
    public class RecordedData
    {
		/// <summary>
		/// Gets or sets the settings.
		/// </summary>
		[XmlElement("Settings")]
		public ZALNERO.DPOAE.Data.DPSettings.CommonSettings Settings { get; set; }

		/// <summary>
		/// Gets or sets the measured.
		/// </summary>
		[XmlElement("Measured")]
		public MeasuredData Measured { get; set; }

		/// <summary>
		/// Gets or sets the calculated.
		/// </summary>
		[XmlElement("Calculated")]
		public CalculatedData Calculated { get; set; }

        /// <summary>
        /// Gets or sets the private measurement data.
        /// </summary>
        [XmlElement("PrivateData")]
        public PrivateData PrivateData
        {
            get
            {
                // A new wrapper is built on every read; it shares the point lists of the current
                // test lines.
                return new PrivateData(Measured.TestLines);
            }

            set
            {
                int i = 0;

                // Points are matched to lines by position. If the counts differ, the loaded points
                // are dropped silently.
                if (value.Measurements.Count != Measured.TestLines.Count)
                {
                    return;
                }

                foreach (var measurement in value.Measurements)
                {
                    // The serializer has to fill Measured.TestLines before this setter runs;
                    // RecordedData declares Measured before PrivateData, and the elements are read
                    // in document order.
                    Measured.TestLines[i++].MeasurementData = measurement.MeasurementData;
                }
            }
        }

		/// <summary>
		/// Saves the specified filename.
		/// </summary>
		/// <param name="filename">The filename.</param>
		public void Save(string filename)
        {
            var serializer = new XmlSerializer(GetType());
            using (System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(filename, System.Text.Encoding.UTF8))
			{
				serializer.Serialize(writer, this);
			}
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="RecordedData"/> class.
		/// </summary>
		public RecordedData()
		{
			// Measured must exist before PrivateData is read or set, since both accessors reach
			// through it.
			Measured = new MeasuredData();

			Settings = new ZALNERO.DPOAE.Data.DPSettings.CommonSettings();
			Calculated = new CalculatedData();
		}
	}
}
