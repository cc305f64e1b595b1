/*
 * One row of norm values for a category at a given F2 and DP frequency: the mean for each ear and
 * overall, the standard deviation and six percentiles, all serialized as attributes of a DataLine
 * element. ToString and ToStringArray output the same eleven values in the same order and leave
 * out Category, MeanR and MeanL.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPNormData
{
    [Serializable()]
    [XmlRoot("DataLine")]
    public class DPNormDataLine : IDPNormDataLine
    {
        [XmlAttribute]
        [Description("Norm category")]
        public NormCategory Category { get; set; }
        [XmlAttribute("F2")]
        public int F2 { get; set; }
        /// <summary>
        /// The attribute is named DP in the XML even though the property is DPHz.
        /// </summary>
        [XmlAttribute("DP")]
        public int DPHz { get; set; }
        [XmlAttribute]
        public double MeanR { get; set; }
        [XmlAttribute]
        public double MeanL { get; set; }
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

        /// <summary>
        /// Zero values and NormCategory.None become the result for any attribute missing from a
        /// loaded DataLine.
        /// </summary>
        public DPNormDataLine()
        {
            Category = NormCategory.None;
            F2 = 0;
            P1 = 0.0;
            P5 = 0.0;
            P10 = 0.0;
            P50 = 0.0;
            P90 = 0.0;
            P95 = 0.0;
            P99 = 0.0;
            Mean = MeanL =MeanR= 0.0;
            DPHz = 0;
            Stdv = 0.0;
        }

        /// <summary>
        /// Joins the values with pipes and formats the doubles with the current culture; for
        /// example F2 2000, DPHz 1641 and Mean 5.5 start "2000|1641|5.5" where the decimal
        /// separator is a dot.
        /// </summary>
        public override string ToString()
        {
            return F2 + "|" + DPHz + "|" + Mean + "|" + Stdv
                + "|" + P50
                + "|" + P1 + "|" + P5 + "|" + P10 + "|"
                + P99 + "|" + P95 + "|" + P90;
        }

        /// <summary>
        /// The index order matches ToString: frequencies, then Mean and Stdv, then P50, then the
        /// low percentiles rising and the high percentiles falling.
        /// </summary>
        public string[] ToStringArray()
        {
            string[] array = new string[11];
            array[0] = F2.ToString();
            array[1] = DPHz.ToString();
            array[2] = Mean.ToString();
            array[3] = Stdv.ToString();
            array[4] = P50.ToString();
            array[5] = P1.ToString();
            array[6] = P5.ToString();
            array[7] = P10.ToString();
            array[8] = P99.ToString();
            array[9] = P95.ToString();
            array[10] = P90.ToString();
            return array;
        }
    }
}
