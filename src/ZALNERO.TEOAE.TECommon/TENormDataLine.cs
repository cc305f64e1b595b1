using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// One norm row for a single centre frequency and category; serialized entirely as XML
    /// attributes.
    /// </summary>
    [Serializable()]
    [XmlRoot("DataLine")]
    public class TENormDataLine : ITENormDataLine
    {
        [XmlAttribute]
        [Description("Norm category")]
        public NormCategory Category { get; set; }
        [XmlAttribute("CF")]
        public int CF { get; set; }
        [XmlAttribute]
        public double Mean { get; set; }
        [XmlAttribute]
        public double Stdv { get; set; }
        [XmlAttribute]
        public double P50 { get; set; }
        [XmlAttribute]
        public double P1 { get; set; }
        [XmlAttribute]
        public double P5 { get; set; }
        [XmlAttribute]
        public double P10 { get; set; }
        [XmlAttribute]
        public double P99 { get; set; }
        [XmlAttribute]
        public double P95 { get; set; }
        [XmlAttribute]
        public double P90 { get; set; }

        public override string ToString()
        {
            return CF + "|" + Mean + "|" + Stdv + "|" + P50
                + "|" + P1 + "|" + P5 + "|" + P10 + "|"
                + P99 + "|" + P95 + "|" + P90;
        }

        /// <summary>
        /// Fixed 10 columns in the order CF, Mean, Stdv, P50, P1, P5, P10, P99, P95, P90.
        /// </summary>
        public string[] ToStringArray()
        {
            return new string[]
            {
                CF.ToString(), Mean.ToString(), Stdv.ToString(), P50.ToString(),
                P1.ToString(), P5.ToString(), P10.ToString(),
                P99.ToString(), P95.ToString(), P90.ToString()
            };
        }
    }
}
