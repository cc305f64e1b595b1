/*
 * Holds one measured distortion-product point as plain values: the two primary tones F1 and F2
 * with their levels L1 and L2, the resulting DP frequency and level, the noise floor, and whether
 * a DP was found. Each property is written to XML under an element of the same name, and Clone
 * gives an independent copy.
 */
using System;
using System.Xml.Serialization;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Object containing all the data needed to create a test point
    /// </summary>
    [Serializable]
    public class TestPoint : ICloneable
    {
        /// <summary>
        /// Clone returns a TestPoint; every field listed here is copied by value.
        /// </summary>
        [XmlElement("DPFound")]
        public bool DPFound
        {
            get;
            set;
        }

        [XmlElement("DpFrequency")]
        public double DpFrequency
        {
            get;
            set;
        }

        [XmlElement("DpLevel")]
        public double DpLevel
        {
            get;
            set;
        }

        [XmlElement("F1")]
        public double F1
        {
            get;
            set;
        }

        [XmlElement("F2")]
        public double F2
        {
            get;
            set;
        }

        [XmlElement("L1")]
        public double L1
        {
            get;
            set;
        }

        [XmlElement("L2")]
        public double L2
        {
            get;
            set;
        }

        [XmlElement("Noise")]
        public double Noise
        {
            get;
            set;
        }

        public object Clone()
        {
            // The copy is built one property at a time, so a property added to the class must also
            // be added here, or clones will carry its default value.
            return new TestPoint()
            {
                DPFound = DPFound,
                DpFrequency = DpFrequency,
                DpLevel = DpLevel,
                F1 = F1,
                F2 = F2,
                L1 = L1,
                L2 = L2,
                Noise = Noise
            };
        }
    }
}
