using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// An item from a norm data set
    /// </summary>
    public interface IDPNormDataLine
    {
        /// <summary>
        /// Norm category
        /// </summary>
        [Description("Norm category")]
        [XmlAttribute]
        NormCategory Category { get; set; }

        /// <summary>
        /// F2 Frequency
        /// </summary>
        [XmlAttribute("F2")]
        int F2 { get; set; }

        /// <summary>
        /// Difference product frequency
        /// </summary>
        [XmlAttribute("DP")]
        int DPHz { get; set; }

        /// <summary>
        /// Mean of left and right (For DP-gram only)
        /// </summary>
        [XmlAttribute]
        double MeanR { get; set; }

        /// <summary>
        /// Mean difference between right mean and left mean 
        /// </summary>
        [XmlAttribute]
        double MeanL { get; set; }
        
        /// <summary>
        /// Mean
        /// </summary>
        [XmlAttribute]
        double Mean { get; set; }

        /// <summary>
        /// Standard deviation
        /// </summary>
        [XmlAttribute]
        double Stdv { get; set; }

        /// <summary>
        /// Middle value (Not used)
        /// </summary>
        [XmlAttribute]
        double P50
        {
            // Kept for serialization even though unused, so existing norm files still load.
            get;
            set;
        }

        /// <summary>
        /// 1th percentile
        /// </summary>
        [XmlAttribute]
        double P1 { get; set; }

        /// <summary>
        /// 5th percentile
        /// </summary>
        [XmlAttribute]
        double P5 { get; set; }

        /// <summary>
        /// 10th percentile
        /// </summary>
        [XmlAttribute]
        double P10 { get; set; }

        /// <summary>
        /// 99th percentile
        /// </summary>
        [XmlAttribute]
        double P99 { get; set; }

        /// <summary>
        /// 95th percentile
        /// </summary>
        [XmlAttribute]
        double P95 { get; set; }

        /// <summary>
        /// 90th percentile
        /// </summary>
        [XmlAttribute]
        double P90 { get; set; }

        /// <summary>
        /// Get the name of the norm data collection in a human readable format
        /// </summary>
        /// <returns></returns>
        new string ToString();

        /// <summary>
        /// Get the items as a string array
        /// </summary>
        /// <returns></returns>
        string[] ToStringArray();
    }
}
