using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.REM.SettingsData;
using REMCommon;

namespace ZALNERO.REM.TestData
{
    public class REORTest : TestData, ISupportsGainData
    {
        /// <summary>
        /// Gain points kept as calculated data. LoadCalculatedData appends to this list,
        /// SaveCalculatedData writes it out, and the GainData setter can replace it.
        /// </summary>
        private IList<XYPoint> gainValues = new List<XYPoint>();

        /// <summary>
        /// A REOR test reads as an unaided measurement, so it reports the response group.
        /// </summary>
        public REORTest(TestSetup setup, EarSide side, int inputLevel, bool readOnly)
            : base(setup, side, inputLevel, readOnly)
        { }

        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.Response;
        }

        protected override void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            string dataOrigin = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;
            XmlNodeList nodes = XmlHelper.SelectNodes(calculatedDataElement, "XYData");
            // Points are read only when DataOrigin is "GainValue". Any other origin leaves the
            // list unchanged, but the label coordinates below are still read.
            if (dataOrigin == "GainValue")
            {
                foreach (XmlElement xmlElementMeasuredData in nodes)
                {
                    XYPoint point = new XYPoint();
                    point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlElementMeasuredData, "X").InnerText);
                    point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlElementMeasuredData, "Y").InnerText);
                    gainValues.Add(point);
                }
            }
            // The label element is optional on load. When it is absent, LabelGainCoordinates keeps
            // its previous value.
            if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
            {
                XmlElement labelCoordinatesElement = XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");
                XYPoint labelCoordinates = new XYPoint();
                labelCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(labelCoordinatesElement, "X").InnerText);
                labelCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(labelCoordinatesElement, "Y").InnerText);
                LabelGainCoordinates = labelCoordinates;
            }
        }

        public override void SaveCalculatedData(XmlElement measuredDataElement)
        {
            // With no gain points nothing is written, not even the Calculated element, so a test
            // without gain saves no calculated block.
            if (gainValues.Count > 0)
            {
                XmlElement calculatedDataElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
                XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "GainValue");
                foreach (XYPoint point in gainValues)
                {
                    XmlElement calcDataElement = XmlHelper.AddElement(calculatedDataElement, "XYData");
                    XmlHelper.AddElement(calcDataElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(calcDataElement, "Y", XmlConvert.ToString(point.Y));
                }
                // Label coordinates are written whenever gain points exist, even if they were
                // never set, in which case the default XYPoint is stored.
                XmlElement labelCoordinates = XmlHelper.AddElement(calculatedDataElement, "LabelCoordinates");
                XmlHelper.AddElement(labelCoordinates, "X", XmlConvert.ToString(LabelGainCoordinates.X));
                XmlHelper.AddElement(labelCoordinates, "Y", XmlConvert.ToString(LabelGainCoordinates.Y));
            }
        }

        public IList<XYPoint> GainData
        {
            get
            {
                return gainValues;
            }
            set
            {
                // The setter keeps the caller's list itself, so later edits through either
                // reference are seen by both.
                gainValues = value;
            }
        }

        public XYPoint LabelGainCoordinates { get; set; }
    }
}
