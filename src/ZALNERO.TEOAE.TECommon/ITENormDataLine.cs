using System;
using System.Xml.Serialization;
using ZALNERO.TEOAE.TECommon;
using System.ComponentModel;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Interface to deal with the normal data for a given
    /// center frequency.
    /// </summary>
    public interface ITENormDataLine
    {
        /// <summary>
        /// TEOAE normal data has 3 populations:  Male, Female, and Newborn
        /// </summary>
        [XmlAttribute, Description("Norm category")]
        NormCategory Category { get; set; }

        /// <summary>Center frequency of the normative data (Hz).</summary>
        [XmlAttribute("CF")]
        int CF { get; set; }

        /// <summary>Mean normal response (dB).</summary>
        [XmlAttribute]
        double Mean { get; set; }

        /// <summary>Standard deviation (dB).</summary>
        [XmlAttribute]
        double Stdv { get; set; }

        /// <summary>50% (median) probability of response value (dB).</summary>
        [XmlAttribute]
        double P50 { get; set; }

        /// <summary>1% probability of response value (dB).</summary>
        [XmlAttribute]
        double P1 { get; set; }

        /// <summary>5% probability of response value (dB).</summary>
        [XmlAttribute]
        double P5 { get; set; }

        /// <summary>10% probability of response value (dB).</summary>
        [XmlAttribute]
        double P10 { get; set; }

        /// <summary>99% probability of response value (dB).</summary>
        [XmlAttribute]
        double P99 { get; set; }

        /// <summary>95% probability of response value (dB).</summary>
        [XmlAttribute]
        double P95 { get; set; }

        /// <summary>90% probability of response value (dB).</summary>
        [XmlAttribute]
        double P90 { get; set; }

        /// <summary>ToString() implmentation that will allow this
        /// object to be displayed in the debugger diagnostics.
        /// </summary>
        /// <returns>String describing this object.</returns>
        string ToString();

        /// <summary>Convert this data to an array of strings.</summary>
        string[] ToStringArray();
    }
}
