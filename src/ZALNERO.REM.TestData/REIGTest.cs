/*
 * Records insertion-gain test data. Each AddPoint call appends two points at the same frequency:
 * one to listReag holding measurement minus reference, and one to listRear holding the measurement
 * itself. A separate gain list and its label position are persisted through "Calculated" XML
 * blocks. SaveCalculatedData writes a "GainValue" block only when gain points exist, and
 * LoadCalculatedData reads that block back. Instances created read-only reject new points.
 */
using System;
using System.Xml;
using REMCommon;
using ZenveNo.FittingPrescription;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.REM.SettingsData;
using System.Collections.Generic;
using ZenveNo.XmlTools;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// A Real Ear Insertion Gain test.
    /// </summary>
    public class REIGTest : TestData, ISupportsGainData
    {
        /// <summary>
        /// Backing field for LabelGainCoordinates; it is saved inside the "GainValue" block and
        /// restored from any LabelCoordinates element found on load.
        /// </summary>
        private XYPoint labelGainCoordinates;
        private bool oldVersion;
        public REIGTest(ZALNERO.REM.SettingsData.TestSetup Setup, EarSide Side, int InputLevel, bool ReadOnly)
            : base(Setup, Side, InputLevel, ReadOnly)
        {
        }

        /// <summary>
        /// listReag and listRear grow together in AddPoint, so the same index refers to the same
        /// frequency in both; listGain is filled only by LoadCalculatedData or by the GainData
        /// setter.
        /// </summary>
        protected IList<XYPoint> listReag = new List<XYPoint>();
        protected IList<XYPoint> listRear = new List<XYPoint>();
        protected IList<XYPoint> listGain = new List<XYPoint>();

        public bool Measured { get; set; }
        /// <summary>
        /// The setters replace the list itself, so later AddPoint calls append to whatever list was
        /// assigned.
        /// </summary>
        public IList<XYPoint> REARData
        {
            get { return this.listRear; }
            set { this.listRear = value; }
        }
        public IList<XYPoint> REAGData
        {
            get { return this.listReag; }
            set { this.listReag = value; }
        }


        /// <summary>
        /// Gets the curve handle text.
        /// </summary>
        /// <returns>The curve handle text.</returns>
        public override string GetCurveHandleString()
        {
            // For the "textResponse" test name the handle joins the input level, the dB text and
            // the test type, so input level 65 gives "65 ", then the dB text, then "-" and the
            // test type.
            if (testSetup.TestName == "textResponse")
            {
                return (inputLevel + " " + REMCommon.Properties.Resource.textDB + "-" + testSetup.TestType);
            }
            else
                return (base.GetCurveHandleString());
        }

        /// <summary>
        /// Returns the test group for this test.
        /// </summary>
        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.Gain;
        }


        /// <summary>
        /// Adds a point to the data.
        /// </summary>
        /// <param name="reference">The reference (early) measurement.</param>
        /// <param name="measurement">The ear (late) measurement.</param>
        public override void AddPoint(XYPoint reference, XYPoint measurement)
        {
            if (readOnly)
                throw new InvalidOperationException("Only the actual session can change protocol setup.");

            // Only the reference X is kept. For example, reference (1000, 60) and measurement
            // (1000, 85) give a listReag point (1000, 25) and a listRear point (1000, 85).
            this.REAGData.Add(new XYPoint(reference.X, measurement.Y - reference.Y));
            this.REARData.Add(new XYPoint(reference.X, measurement.Y));
        }

        /// <summary>
        /// Adds a point to the data.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="reference">The reference (early) measurement.</param>
        /// <param name="measurement">The ear (late) measurement.</param>
        public override void AddPoint(double frequency, double reference, double measurement)
        {
            if (readOnly)
                throw new InvalidOperationException("Only the actual session can change protocol setup.");

            // Same split as the XYPoint overload: frequency 2000 with reference 55 and measurement
            // 70 stores (2000, 15) in listReag and (2000, 70) in listRear.
            this.REAGData.Add(new XYPoint(frequency, measurement - reference));
            this.REARData.Add(new XYPoint(frequency, measurement));
        }

        /// <summary>
        /// Clears all measurement data.
        /// </summary>
        public override void ClearMeasurementData()
        {
            // listGain is not emptied here, so gain points loaded from XML stay after a clear.
            listRear.Clear();
            listReag.Clear();
            listMeasurementData.Clear();
        }

        /// <summary>
        /// Load information about calculated data.
        /// </summary>
        /// <param name="calculatedDataElement">XML describing the calculated 
        /// data.</param>
        protected override void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            string dataOrigin = XmlHelper.SelectSingleNode(calculatedDataElement, 
                "DataOrigin").InnerText;
            XmlNodeList xyDataList = 
                XmlHelper.SelectNodes(calculatedDataElement, "XYData");

            // Only a block whose DataOrigin is "GainValue" contributes points; XYData under any
            // other origin is skipped. Points are appended, so entries already in listGain are
            // kept.
            if (dataOrigin == "GainValue")
            {
                foreach (XmlElement el in xyDataList)
                {
                    XYPoint point = new XYPoint();
                    // XmlConvert parses the culture-independent XML number format, which matches
                    // the XmlConvert.ToString calls in SaveCalculatedData.
                    point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "X")
                        .InnerText);
                    point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "Y")
                        .InnerText);
                    listGain.Add(point);
                }
            }


            // Checked for every Calculated block regardless of origin, so a later block with
            // LabelCoordinates overwrites an earlier one.
            if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") 
                != null)
            {
                XmlElement el = (XmlElement)XmlHelper.SelectSingleNode(calculatedDataElement,
                    "LabelCoordinates");
                XYPoint point = new XYPoint();
                point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "X")
                    .InnerText);
                point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "Y")
                    .InnerText);
                LabelGainCoordinates = point;
            }
        }
    

        /// <summary>
        /// Saves the calculated data.
        /// </summary>
        /// <param name="measuredDataElement">The XML element to which to save the
        /// calculated data.</param>
        public override void SaveCalculatedData(XmlElement measuredDataElement)
        {
            // With no gain points no block is written at all, so LabelGainCoordinates is not saved
            // either.
            if (this.listGain.Count > 0)
            {
                XmlElement calculatedDataElement =
                    XmlHelper.AddElement(measuredDataElement, "Calculated");
                XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "GainValue");
                foreach (XYPoint point in this.listGain)
                {
                    XmlElement pointElement =
                        XmlHelper.AddElement(calculatedDataElement, "XYData");
                    XmlHelper.AddElement(pointElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(pointElement, "Y", XmlConvert.ToString(point.Y));
                }

                // The loader looks up LabelCoordinates by name, so writing it after the XYData
                // elements does not affect reading.
                XmlElement coordinateElement = XmlHelper.AddElement(calculatedDataElement,
                    "LabelCoordinates");
                XmlHelper.AddElement(coordinateElement, "X", XmlConvert.ToString(LabelGainCoordinates.X));
                XmlHelper.AddElement(coordinateElement, "Y", XmlConvert.ToString(LabelGainCoordinates.Y));
            }
        }

        #region ISupportsGainData Members

        /// <summary>
        /// The setter replaces the list, and SaveCalculatedData then writes whatever list is
        /// currently assigned.
        /// </summary>
        public IList<XYPoint> GainData
        {
            get
            {
                return this.listGain;
            }
            set
            {
                this.listGain = value;
            }
        }

        public XYPoint LabelGainCoordinates
        {
            get
            {
                return this.labelGainCoordinates;
            }
            set
            {
                this.labelGainCoordinates = value;
            }
        }

        #endregion
    }
}
