/*
 * Holds a visible-speech test, which keeps aided and unaided curves, equalizer and peak-hold
 * curves, and VU and audibility values. SaveData writes four of these curves (unaided max, unaided
 * average, aided max, aided average) as separate "Measured" elements under a root, each tagged
 * with an XYDataOrigin name. LoadData reads back one such element per call and uses that tag to
 * choose which list receives the points. GetXYData builds each element's content, and the loader's
 * switch must match the origin strings the saver writes.
 */
using System;
using System.Collections.Generic;
using ZALNERO.REM.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;
using System.Xml;
using ZenveNo.XmlTools;
using System.Globalization;

namespace ZALNERO.REM.TestData
{
    public class VisibleSpeechTest : TestData
    {
        /// <summary>
        /// Plain values behind the VU and audibility properties; none of the methods shown here
        /// save, load or clear them.
        /// </summary>
        protected double vuValueAided;
        protected double vuValueUnAieded;
        protected double audibilityAided;
        protected double audibilityUnAided;
        protected double audibilityNormal;

        /// <summary>
        /// Each curve starts as an empty list, so SaveData and ClearMeasurementData can use them
        /// without null checks. The setters below replace the list object itself rather than
        /// copying into it.
        /// </summary>
        protected IList<XYPoint> listUnaidedDataMax = new List<XYPoint>();
        protected IList<XYPoint> listUnaidedDataAverage = new List<XYPoint>();
        protected IList<XYPoint> listAidedDataAverage = new List<XYPoint>();
        protected IList<XYPoint> listAidedDataMax = new List<XYPoint>();
        protected IList<XYPoint> listAidedEqualizerData = new List<XYPoint>();
        protected IList<XYPoint> listUnAidedEqualizerData = new List<XYPoint>();
        protected IList<XYPoint> listUnAidedPeakHold = new List<XYPoint>();
        protected IList<XYPoint> listAidedPeakHold = new List<XYPoint>();

        /// <summary>
        /// The test always starts empty; points arrive through the list properties or LoadData.
        /// </summary>
        public VisibleSpeechTest(TestSetup Setup, EarSide Side, bool ReadOnly)
            : base(Setup, Side, 0, ReadOnly)
        {
        }
        /// <summary>
        /// Fills an existing "Measured" element in place and returns that same element. It appends
        /// a settings header only for a non-empty curve, then one XYData child per point in list
        /// order.
        /// </summary>
        private XmlElement GetXYData(XmlElement measuredDataElement, IList<XYPoint> xydataList)
        {
            // A fixed en-US culture makes numbers use a dot as the decimal separator, so 65.5 is
            // written as "65.5" even on a machine whose culture uses commas. LoadData parses with
            // the same culture.
            CultureInfo ci = new CultureInfo("en-us");
            // An empty curve gets no header, so its element holds only the XYDataOrigin child that
            // SaveData added.
            if (xydataList.Count > 0)
            {
                XmlElement inputLevel = XmlHelper.AddElement(measuredDataElement, "InputLevel");
                inputLevel.InnerText = InputLevel.ToString();
                XmlElement stimulusType = XmlHelper.AddElement(measuredDataElement, "StimulusType");
                stimulusType.InnerText = StimulusType.ToString();
                XmlElement earSide = XmlHelper.AddElement(measuredDataElement, "EarSide");
                earSide.InnerText = EarSide.ToString();
                XmlElement usingCoupler = XmlHelper.AddElement(measuredDataElement, "UsingCoupler");
                // The value is lower-cased so it is written as "true" or "false"; bool.Parse in
                // LoadData accepts either case.
                usingCoupler.InnerText = UsingCoupler.ToString().ToLower();
                XmlElement couplerType = XmlHelper.AddElement(measuredDataElement, "CouplerType");
                couplerType.InnerText = CouplerType.ToString();
                XmlElement curveComment = XmlHelper.AddElement(measuredDataElement, "CurveComment");
                XmlHelper.AddElement(measuredDataElement, "RecordedMethod", this.recordedMethod.ToString());
                curveComment.InnerText = CurveComment;

                XmlHelper.AddElement(measuredDataElement, "FFTStep", fftStep.ToString(ci));
                XmlHelper.AddElement(measuredDataElement, "FFTCorrectionLevel", XmlConvert.ToString(FFTCorrectionLevel));
            }
            // A point with X=1000 and Y=65.5 becomes an XYData element containing X "1000" and Y
            // "65.5".
            foreach (XYPoint xydata in xydataList)
            {
                XmlElement xydataElement = XmlHelper.AddElement(measuredDataElement, "XYData");
                XmlHelper.AddElement(xydataElement, "X", xydata.X.ToString(ci));
                XmlHelper.AddElement(xydataElement, "Y", xydata.Y.ToString(ci));
            }
            return measuredDataElement;
        }

        /// <summary>
        /// The peak-hold curves are not written by SaveData, not filled by LoadData, and not
        /// emptied by ClearMeasurementData.
        /// </summary>
        public IList<XYPoint> AidedPeakHold
        {
            get
            {
                return this.listAidedPeakHold;
            }
            set
            {
                this.listAidedPeakHold = value;
            }
        }

        public IList<XYPoint> UnaidedPeakHold
        {
            get
            {
                return this.listUnAidedPeakHold;
            }
            set
            {
                this.listUnAidedPeakHold = value;
            }
        }

        public IList<XYPoint> UnaidedMeasurementDataAverage
        {
            get
            {
                return this.listUnaidedDataAverage;
            }
            set
            {
                this.listUnaidedDataAverage = value;
            }
        }


        public IList<XYPoint> AidedEqualizerData
        {
            get
            {
                return this.listAidedEqualizerData;
            }
            set
            {
                this.listAidedEqualizerData = value;
            }
        }

        public IList<XYPoint> UnAidedEqualizerData
        {
            get
            {
                return this.listUnAidedEqualizerData;
            }
            set
            {
                this.listUnAidedEqualizerData = value;
            }
        }

        public IList<XYPoint> UnaidedMeasurementDataMax
        {
            get
            {
                return this.listUnaidedDataMax;
            }
            set
            {
                this.listUnaidedDataMax = value;
            }
        }

        /// <summary>
        /// The aided curves have no setter, so callers can change their contents but cannot swap in
        /// a different list. LoadData fills them through the private fields.
        /// </summary>
        public IList<XYPoint> AidedMeasurementDataAverage
        {
            get
            {
                return this.listAidedDataAverage;
            }
        }

        public IList<XYPoint> AidedMeasurementDataMax
        {
            get
            {
                return this.listAidedDataMax;
            }
        }

        public double VUValueAided
        {
            get
            {
                return vuValueAided;
            }
            set
            {
                this.vuValueAided = value;
            }
        }

        public double VUValueUnAided
        {
            get
            {
                return this.vuValueUnAieded;
            }
            set
            {
                this.vuValueUnAieded = value;
            }
        }

        public double AudibilityNormal
        {
            get
            {
                return this.audibilityNormal;
            }
            set
            {
                this.audibilityNormal = value;
            }
        }

        public double AudibilityAided
        {
            get
            {
                return this.audibilityAided;
            }
            set
            {
                this.audibilityAided = value;
            }
        }

        public double AudibilityUnAided
        {
            get
            {
                return this.audibilityUnAided;
            }
            set
            {
                this.audibilityUnAided = value;
            }
        }

        #region Overrides
        /// <summary>
        /// Adds nothing to Labels or Values, so this test contributes no curve information.
        /// </summary>
        public override void GetCurveInformation(System.Collections.Generic.List<string> Labels, System.Collections.Generic.List<string> Values)
        {
        }

        /// <summary>
        /// Always reports the VisibleSpeech group, whatever the curves contain.
        /// </summary>
        public override REMCommon.MeasurementGroup TestGroup()
        {
            return MeasurementGroup.VisibleSpeech;
        }

        /// <summary>
        /// The memberwise copy shares the other lists with the original; the measurement and
        /// unaided max lists get their own copies below.
        /// </summary>
        public override object Clone()
        {
            VisibleSpeechTest td = this.MemberwiseClone() as VisibleSpeechTest;
            // Gives the clone its own list, so clearing or adding points on the copy leaves the
            // original's measurement data unchanged. The list is refilled through AddPoint.
            td.listMeasurementData = new List<XYPoint>();
            foreach (XYPoint p in this.listMeasurementData)
            {
                td.AddPoint(p);
            }
            // Gives the clone a separate unaided-max list for the same reason. Its points are
            // added directly, not through AddPoint.
            td.listUnaidedDataMax = new List<XYPoint>();
            foreach (XYPoint p in this.listUnaidedDataMax)
            {
                td.listUnaidedDataMax.Add(p);
            }
            return td;
        }

        /// <summary>
        /// Empties the lists in place, so any caller that passed a list through a setter sees it
        /// emptied too. The two peak-hold lists are left as they are.
        /// </summary>
        public override void ClearMeasurementData()
        {
            listMeasurementData.Clear();
            listUnaidedDataMax.Clear();
            listUnaidedDataAverage.Clear();
            listAidedDataAverage.Clear();
            listAidedDataMax.Clear();
            listAidedEqualizerData.Clear();
            listUnAidedEqualizerData.Clear();

        }
        /// <summary>
        /// Adds four sibling "Measured" elements to root in a fixed order: unaided max, unaided
        /// average, aided max, aided average. Each element is written even when its curve is empty.
        /// The returned value is the root that was passed in.
        /// </summary>
        public override XmlElement SaveData(XmlElement root)
        {
            // The origin tag is added before GetXYData runs, so it comes first among the element's
            // children.
            XmlElement unaidedDataMaxElement = XmlHelper.AddElement(root, "Measured");
            XmlHelper.AddElement(unaidedDataMaxElement, "XYDataOrigin", "UnaidedDataMax");
            unaidedDataMaxElement = GetXYData(unaidedDataMaxElement, this.listUnaidedDataMax);

            XmlElement unaidedDataAverageElement = XmlHelper.AddElement(root, "Measured");
            XmlHelper.AddElement(unaidedDataAverageElement, "XYDataOrigin", "UnaidedDataAverage");
            unaidedDataAverageElement = GetXYData(unaidedDataAverageElement, this.listUnaidedDataAverage);

            XmlElement aidedDataMaxElement = XmlHelper.AddElement(root, "Measured");
            XmlHelper.AddElement(aidedDataMaxElement, "XYDataOrigin", "AidedDataMax");
            aidedDataMaxElement = GetXYData(aidedDataMaxElement, this.listAidedDataMax);

            XmlElement aidedDataAverageElement = XmlHelper.AddElement(root, "Measured");
            XmlHelper.AddElement(aidedDataAverageElement, "XYDataOrigin", "AidedDataAverage");
            aidedDataAverageElement = GetXYData(aidedDataAverageElement, this.listAidedDataAverage);
            return root;
        }

        /// <summary>
        /// Handles a single "Measured" element. A whole saved test needs one call for each of the
        /// four elements.
        /// </summary>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            CultureInfo ci = new CultureInfo("en-us");
            // The settings children are read before the origin is checked; an element saved from
            // an empty list has none of them, so they are skipped there.
            var usingCouplerNode = XmlHelper.SelectSingleNode(measuredDataElement, "UsingCoupler");
            if (usingCouplerNode != null)
            {
                // From the header GetXYData writes, this method reads back UsingCoupler,
                // CurveComment and FFTStep.
                UsingCoupler = bool.Parse(usingCouplerNode.InnerText);
                CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
                fftStep = double.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText, ci);
            }
            XmlNodeList xydataNodeList = XmlHelper.SelectNodes(measuredDataElement, "XYData");
            // Every element written by SaveData carries this tag, including elements saved from
            // empty curves.
            string origin = XmlHelper.SelectSingleNode(measuredDataElement, "XYDataOrigin").InnerText;
            IList<XYPoint> destDataList = null;
            // The case strings are the exact origin names that SaveData writes. Renaming one on
            // either side stops that curve from loading into its list.
            switch (origin)
            {
                case "UnaidedDataMax":
                    destDataList = this.listUnaidedDataMax;
                    break;
                case "UnaidedDataAverage":
                    destDataList = this.listUnaidedDataAverage;
                    break;
                case "AidedDataMax":
                    destDataList = this.listAidedDataMax;
                    break;
                case "AidedDataAverage":
                    destDataList = this.listAidedDataAverage;
                    break;
                default:
                    break;
            }
            // An element saved from an empty curve has no XYData children, so nothing is added for
            // it.
            foreach (XmlElement xydataElement in xydataNodeList)
            {
                XYPoint xydata = new XYPoint();
                xydata.X = double.Parse(XmlHelper.SelectSingleNode(xydataElement, "X").InnerText, ci);
                xydata.Y = double.Parse(XmlHelper.SelectSingleNode(xydataElement, "Y").InnerText, ci);
                // Points are appended in document order, so any points already in the chosen list
                // are kept in front of the loaded ones.
                destDataList.Add(xydata);
            }

            // Runs after the points are added and receives the same element.
            LoadAllCalculatedData(measuredDataElement);

        }
        #endregion
    }

}
