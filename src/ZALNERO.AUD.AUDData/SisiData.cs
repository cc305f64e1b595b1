/*
 * Holds one SISI measurement: the ear side, the test frequency and the number of responses. It
 * round-trips through a SISI element with EarSide, Frequency and NumResponses children, and it can
 * be copied as a writable clone.
 */
using System;
using System.Xml;
using System.Globalization;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// The read-only flag comes from TestData through the constructor. CloneAsWritable clears it on
    /// a copy.
    /// </summary>
    public class SisiData : TestData, ICloneable
    {
        public SisiData(bool ReadOnly)
            : base(ReadOnly)
        { }

        #region GeneralProperties

        /// <summary>
        /// Ear side if either Right or Left
        /// </summary>
        private EarSide earSide;
        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        private int frequency;
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        /// <summary>
        /// Number of responses in the SISI test
        /// </summary>
        private int result;
        public int Result
        {
            get { return result; }
            set { result = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Load data from an XmlDocument. 
        /// </summary>
        /// <param name="measuredDataElement"></param>
        public override void LoadData(XmlElement measuredDataElement)
        {
            // The ear side is parsed by enum name, matching the name SaveData writes with
            // ToString. A missing child element or a non-integer value throws.
            this.EarSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "SISI/EarSide").InnerText);
            this.Frequency = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SISI/Frequency").InnerText);
            this.Result = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SISI/NumResponses").InnerText);
        }

        /// <summary>
        /// Save data to the measuredDataElements child node.
        /// </summary>
        /// <param name="measuredElement"></param>
        /// <returns></returns>
        public override XmlElement SaveData(XmlElement measuredElement)
        {
            CultureInfo ci = new CultureInfo("en-us");

            XmlElement element = XmlHelper.AddElement(measuredElement, "SISI");
            XmlHelper.AddElement(element, "EarSide", this.EarSide.ToString());
            XmlHelper.AddElement(element, "Frequency", this.Frequency.ToString() );
            XmlHelper.AddElement(element, "NumResponses", this.Result.ToString());

            // Returns the parent element passed in, not the new SISI child.
            return measuredElement;
        }

        public override ZenveNo.AudiogramSuiteAndModuleInterface.TestType TestType
        {
            get { return ZenveNo.AudiogramSuiteAndModuleInterface.TestType.SISI; }
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. Since the fields declared here are value
            // types, changing the clone does not touch the original.
            return this.MemberwiseClone() as SisiData;
        }

        internal SisiData CloneAsWritable()
        {
            SisiData clone = (SisiData)this.Clone();
            // Only the copy becomes writable. The original keeps its read-only state.
            clone.readOnly = false;
            return clone;
        }
        #endregion
    }
}
