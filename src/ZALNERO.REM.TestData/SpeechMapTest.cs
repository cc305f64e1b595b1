/*
 * Represents one speech-mapping measurement curve and reads and writes it as XML. Output points
 * live in the inherited measurement list, and input (reference) and gain points live in this
 * class's own lists. A PercentileAnalysisData object holds percentile curves for both the
 * measurement and the reference side. The HideCurve, CurveColor and SmoothingIndex setters copy
 * each value into that object so the two stay in step. SaveData writes a Measured element, then
 * adds Calculated sections via SaveCalculatedData and then the percentile data; LoadData reads
 * that layout back, routing points by XYDataOrigin, while LoadCalculatedData routes one Calculated
 * section by its DataOrigin.
 */
using System;
using System.Drawing;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.Logic.Tools;
using ZenveNo.XmlTools;
using ZALNERO.REM.SettingsData;
using REMCommon;
using REMCommon.Properties;
using System.Collections.Generic;

namespace ZALNERO.REM.TestData
{
   public class SpeechMapTest : TestData
    {
        
        
        /// <summary>
        /// Created once in the constructor and never replaced, so the setters below can push
        /// display settings into it at any time after construction.
        /// </summary>
        private readonly PercentileAnalysisData percentileAnalysisData;
        /// <summary>
        /// Label position for the input curve. It is filled from LabelCoordinates under an Input
        /// origin in both LoadData and LoadCalculatedData, and SaveCalculatedData writes it back.
        /// The output curve's label uses the inherited labelCoordinates instead.
        /// </summary>
        private XYPoint labelReferenceCoordinates;
        private double siiValueUnAided;
        private double siiValueAided;
        private double rmsValue;
        private bool hideCurve;
        /// <summary>
        /// Input points; when filled through AddPoint they stay index-aligned with the inherited
        /// measurement list. LoadData and LoadCalculatedData append to it when the origin is Input.
        /// </summary>
        protected IList<XYPoint> listReferanceData = new List<XYPoint>();
        /// <summary>
        /// Gain points. In this class only a GainValue section in LoadCalculatedData or the
        /// GainData setter fills it, and SaveCalculatedData does not write it.
        /// </summary>
        protected IList<XYPoint> listGain = new List<XYPoint>();

      

        public SpeechMapTest(TestSetup setup, EarSide side, int inputLevel, bool readOnly)
            : base(setup, side, inputLevel, readOnly)
        {
            // The cast requires the setup to be a TestSetupSpeechMap; any other setup type throws
            // InvalidCastException. The initial display values are the fields as they stand when
            // this body runs, which is after the base constructor.
            percentileAnalysisData = new PercentileAnalysisData(((TestSetupSpeechMap)setup).PercentileAnalysisSettings)
            {
                HideCurve = hideCurve,
                CurveColor = curveColor,
                SmoothingIndex = smoothingIndex
            };
        }

        /// <summary>
        /// Returns the single instance built in the constructor, so callers see the values the
        /// setters have pushed into it.
        /// </summary>
        public PercentileAnalysisData PercentileAnalysisData
        {
            get { return percentileAnalysisData; }
        }

        public double SIIValueUnAided
        {
            get { return siiValueUnAided; }
            set { siiValueUnAided = value; }
        }

        public double SIIValueAided
        {
            get { return siiValueAided; }
            set { siiValueAided = value; }
        }

        /// <summary>
        /// Saved next to the SII values; LoadData leaves it unchanged when its element is missing.
        /// </summary>
        public bool UsedForSII
        { get; set; }

        public double RMSValue
        {
            get { return rmsValue; }
            set { rmsValue = value; }
        }

        public XYPoint LabelReferenceCoordinates
        {
            get { return labelReferenceCoordinates; }
            set { labelReferenceCoordinates = value; }
        }


        public XYPoint LabelGainCoordinates
        { get; set; }

        public bool HidePeaksValeys
        { get; set; }

        public override bool HideCurve
        {
            get { return hideCurve; }
            set
            {
                hideCurve = value;
                // Mirrors the flag into the percentile data so both objects carry the same value.
                percentileAnalysisData.HideCurve = value;
            }
        }

        public override int CurveColor
        {
            get { return curveColor; }
            set
            {
                curveColor = value;
                // Mirrors the color into the percentile data, as HideCurve does.
                percentileAnalysisData.CurveColor = value;
            }
        }

        /// <summary>
        /// Get / Set Gain measurement data.
        /// </summary>
        public IList<XYPoint> GainData
        {
            get { return listGain; }
            set { listGain = value; }
        }

        /// <summary>
        /// Get / Set Input  measurement data.
        /// </summary>
        public IList<XYPoint> ReferenceData
        {
            get { return listReferanceData; }
            set { listReferanceData = value; }
        }

        public override int SmoothingIndex
        {
            get { return base.SmoothingIndex; }
            set
            {
                base.SmoothingIndex = value;
                // The base keeps its own value and the percentile data gets a copy; assigning only
                // one of them would let them drift apart.
                percentileAnalysisData.SmoothingIndex = value;
            }
        }

        /// <summary>
        /// Add Point for Input and Gain
        /// </summary>
        /// <param name="refPoint"></param>
        /// <param name="measPoint"></param>
        public void AddPoint(XYPoint refPoint, XYPoint measPoint)
        {
           // Both lists grow together, so a reference point and its measured point share one
           // index; adding to only one list breaks that pairing.
           listMeasurementData.Add(measPoint);
           listReferanceData.Add(refPoint);

        }
        /// <summary>
        /// Create new MeasurementGroup
        /// </summary>
        /// <returns></returns>
        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.SpeechMap;
        }

        /// <summary>
        /// Loading Calculated data from XML usefull for Percentile
        /// </summary>
        /// <param name="calculatedDataElement"></param>
        protected override void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            // Fixed en-US culture, so numbers are read with a period as the decimal point on any
            // machine. This matches how SaveCalculatedData writes them.
            var culturePer = new System.Globalization.CultureInfo("en-us");
            IList<XYPoint> lstXYCoordinates = null;
            XmlNodeList nodeList = null;
            // Without a DataOrigin element, neither the target list nor nodeList is set, and the
            // check below returns early.
            if (XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin") != null)
            {
                var dataOrigin = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;
                nodeList = XmlHelper.SelectNodes(calculatedDataElement, "XYData");
                if (dataOrigin == "GainValue")
                {
                    lstXYCoordinates = listGain;
                }
                if (dataOrigin == "Input")
                {
                    lstXYCoordinates = listReferanceData;
                }
                // Each percentile or min/max section gets a fresh list. The list is handed to
                // DataMeasurement before the loop below appends points to that same list object.
                // For example, a MinimumValue section with three XYData points yields one list of
                // three points.
                if (dataOrigin == "PercentileAnalysis1" || dataOrigin == "PercentileAnalysis2"
                    || dataOrigin == "PercentileAnalysis3" || dataOrigin == "PercentileAnalysis4" || dataOrigin == "PercentileAnalysis5"
                    || dataOrigin == "MinimumValue" || dataOrigin == "MaximumValue")
                {
                    List<XYPoint> measCurve = new List<XYPoint>();
                    lstXYCoordinates = measCurve;

                    this.percentileAnalysisData.DataMeasurement.AddSinglePercentileCurve(measCurve);
                }
                // Same handling as the measurement branch, except the new list goes to the
                // reference side of the percentile data.
                if (dataOrigin == "PercentileRefAnalysis1" || dataOrigin == "PercentileRefAnalysis2"
                    || dataOrigin == "PercentileRefAnalysis3" || dataOrigin == "PercentileRefAnalysis4" || dataOrigin == "PercentileRefAnalysis5"
                    || dataOrigin == "MinimumRefValue" || dataOrigin == "MaximumRefValue")
                {
                  List<XYPoint> refCurve = new List<XYPoint>();
                  lstXYCoordinates = refCurve;

                                    this.percentileAnalysisData.DataReference.AddSinglePercentileCurve(refCurve);
                }
                // Input is matched twice: once above to pick the reference list, and here to read
                // the label position that SaveCalculatedData writes inside the Input section.
                if (dataOrigin == "Input" && XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
                {
                    XmlElement labelCoordinates = XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");
                    XYPoint coordinates = new XYPoint();
                    coordinates.X = double.Parse(XmlHelper.SelectSingleNode(labelCoordinates, "X").InnerText, culturePer);
                    coordinates.Y = double.Parse(XmlHelper.SelectSingleNode(labelCoordinates, "Y").InnerText, culturePer);
                    labelReferenceCoordinates = coordinates;
                }
            }
            // An unrecognised DataOrigin leaves the target null, so the method returns without
            // reading points and without calling RemoveEmptyData.
            if (lstXYCoordinates == null || nodeList == null) return;

            foreach (XmlElement XYData in nodeList)
            {
                XYPoint maxll = new XYPoint();
                maxll.X = double.Parse(XmlHelper.SelectSingleNode(XYData, "X").InnerText, culturePer);
                maxll.Y = double.Parse(XmlHelper.SelectSingleNode(XYData, "Y").InnerText, culturePer);
                // Points are appended rather than replacing content, so loading into a list that
                // already holds data extends it.
                lstXYCoordinates.Add(maxll);

            }

            // Runs on both percentile sides after every section that was read, not only on the
            // side just filled.
            this.percentileAnalysisData.DataMeasurement.RemoveEmptyData();
            this.percentileAnalysisData.DataReference.RemoveEmptyData();

        }

        ///<summary>
        ///  Saveing Calculated data to xml
        ///</summary>
        public XmlElement SaveCalculatedData(XmlElement measuredDataElement)
        {
            var culturePer = new System.Globalization.CultureInfo("en-us");

            XmlElement calculatedDataElement;            

            // Writes three Calculated sections in order: MinimumValue with no points, then Input
            // with the label position and every reference point, then MinimumRefValue with no
            // points. On reload through LoadCalculatedData, each of the two bare sections produces
            // an empty list that is handed to the percentile data before RemoveEmptyData runs.
            calculatedDataElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
            XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "MinimumValue");
            calculatedDataElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
            XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "Input");
         
            IList<XYPoint> lstXYCoordinates = listReferanceData;

            XmlElement LabelCoordinates = XmlHelper.AddElement(calculatedDataElement, "LabelCoordinates");
            // en-US formatting here pairs with the en-US parsing in LoadCalculatedData; for
            // example, 2.5 is written as 2.5 on any machine.
            XmlHelper.AddElement(LabelCoordinates, "X", labelReferenceCoordinates.X.ToString(culturePer));
            XmlHelper.AddElement(LabelCoordinates, "Y", labelReferenceCoordinates.Y.ToString(culturePer));

            foreach (XYPoint listCoordinates in lstXYCoordinates)
            {
                XmlElement XYDataElement = XmlHelper.AddElement(calculatedDataElement, "XYData");
                XmlHelper.AddElement(XYDataElement, "X", listCoordinates.X.ToString(culturePer));
                XmlHelper.AddElement(XYDataElement, "Y", listCoordinates.Y.ToString(culturePer));
            }


            calculatedDataElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
            XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "MinimumRefValue");
                      
            // Returns the element it was given, not any of the new Calculated sections.
            return measuredDataElement;
        }

        /// <summary>
        /// Save the data specific to speech-mapping.
        /// </summary>
        /// <param name="root">The XML node where data resides.</param>
        /// <returns>The XML node.</returns>
        public override XmlElement SaveData(XmlElement root)
        {
            XmlElement measuredDataElement, XYDataElement;

            // Everything goes under one Measured element whose XYDataOrigin is always Output.
            // LoadData therefore routes these XYData points to the inherited measurement list and
            // the label to labelCoordinates.
            measuredDataElement = XmlHelper.AddElement(root, "Measured");
            XmlHelper.AddElement(measuredDataElement, "XYDataOrigin", "Output");
            XmlHelper.AddElement(measuredDataElement, "InputLevel", InputLevel.ToString());
            XmlHelper.AddElement(measuredDataElement, "CurveColor", CurveColor.ToString());
            XmlHelper.AddElement(measuredDataElement, "StimulusType", StimulusType.ToString());
            XmlHelper.AddElement(measuredDataElement, "EarSide", EarSide.ToString());
            // Written as lowercase true/false; LoadData reads it back with bool.Parse.
            XmlHelper.AddElement(measuredDataElement, "UsingCoupler", UsingCoupler.ToString().ToLower());
            XmlHelper.AddElement(measuredDataElement, "CouplerType", CouplerType.ToString());
            XmlHelper.AddElement(measuredDataElement, "CurveComment", CurveComment);
            XmlHelper.AddElement(measuredDataElement, "RecordedMethod", CurveRecordedMethod.ToString());
            XmlHelper.AddElement(measuredDataElement, "FFTStep", XmlConvert.ToString(FFTStep));
            XmlHelper.AddElement(measuredDataElement, "FFTCorrectionLevel", XmlConvert.ToString(FFTCorrectionLevel));
            XmlHelper.AddElement(measuredDataElement, "HideCurve", HideCurve.ToString().ToLower());
            // The value written here comes from the test setup, while LoadData applies it through
            // this object's SmoothingIndex setter.
            XmlHelper.AddElement(measuredDataElement, "SmoothingIndex", testSetup.SmoothingIndex.ToString().ToLower());
            XmlHelper.AddElement(measuredDataElement, "FMMode", FMMode.ToString());
            XmlHelper.AddElement(measuredDataElement, "SIIValueUnAided", XmlConvert.ToString(siiValueUnAided));
            XmlHelper.AddElement(measuredDataElement, "SIIValueAided", XmlConvert.ToString(siiValueAided));
            XmlHelper.AddElement(measuredDataElement, "UsedForSII", XmlConvert.ToString(UsedForSII));
            // RMSValue is written with XmlConvert like the fields around it. LoadData also accepts
            // older files that stored it in the saving machine's culture.
            XmlHelper.AddElement(measuredDataElement, "RMSValue", XmlConvert.ToString(rmsValue));

            #region Label Coordinate

            XmlElement LabelCoordinates = XmlHelper.AddElement(measuredDataElement, "LabelCoordinates");
            XmlHelper.AddElement(LabelCoordinates, "X", XmlConvert.ToString(labelCoordinates.X));
            XmlHelper.AddElement(LabelCoordinates, "Y", XmlConvert.ToString(labelCoordinates.Y));

            #endregion

            foreach (XYPoint XYData in MeasurementData)
            {
                XYDataElement = XmlHelper.AddElement(measuredDataElement, "XYData");
                XmlHelper.AddElement(XYDataElement, "X", XmlConvert.ToString(XYData.X));
                XmlHelper.AddElement(XYDataElement, "Y", XmlConvert.ToString(XYData.Y));
            }

            // Calculated sections come after the output points, and the percentile data gets its
            // own child element last.
            SaveCalculatedData(measuredDataElement);

            XmlElement PercentileAnalysisDataElement = XmlHelper.AddElement(measuredDataElement, "PercentileAnalysisData");
            percentileAnalysisData.SaveData(PercentileAnalysisDataElement);
                     
           

            // Returns the root passed in, not the new Measured element.
            return root;
        }

        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {

            // XYDataOrigin, UsingCoupler, CouplerType, CurveComment, RecordedMethod, FFTStep and
            // FFTCorrectionLevel are read without a presence check, so each must exist. The
            // remaining elements are optional and leave the current value when absent.
            string xyDataOrigin = XmlHelper.SelectSingleNode(measuredDataElement, "XYDataOrigin").InnerText;

            if (XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor") != null)
            {
                // Assigned through the property so the color also reaches the percentile data;
                // HideCurve and SmoothingIndex below work the same way.
                CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);
            }

            UsingCoupler = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "UsingCoupler").InnerText);
            string couplerTypeText = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
            // Written to the field directly, so no property logic runs; the same is true for
            // stimulusType and fftCorrectionLevel below.
            couplerType = ((CouplerType)Enum.Parse(typeof(CouplerType), couplerTypeText));
            CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
            CurveRecordedMethod = (RecordedMethod)Enum.Parse(typeof(RecordedMethod), XmlHelper.SelectSingleNode(measuredDataElement, "RecordedMethod").InnerText);
            // The current stimulus type is passed as the default value for ReadValue.
            string readInStimulusValue = XmlHelper.ReadValue(measuredDataElement, "StimulusType", stimulusType.ToString());
            stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), readInStimulusValue);
            FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
            fftCorrectionLevel = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTCorrectionLevel").InnerText);

            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null)
            {
                HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
            }

            if (XmlHelper.SelectSingleNode(measuredDataElement, "SmoothingIndex") != null)
            {
                SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SmoothingIndex").InnerText);
            }

            if (XmlHelper.SelectSingleNode(measuredDataElement, "FMMode") != null)
            {
                string fmModeString = XmlHelper.ReadValue(measuredDataElement, "FMMode", fmMode.ToString());
                FMMode = (REMCommon.FMMode)Enum.Parse(typeof(REMCommon.FMMode), fmModeString);
            }

            if (XmlHelper.SelectSingleNode(measuredDataElement, "SIIValueUnAided") != null)
            {
                siiValueUnAided = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "SIIValueUnAided").InnerText);
            }
            
            if (XmlHelper.SelectSingleNode(measuredDataElement, "SIIValueAided") != null)
            {
                siiValueAided = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "SIIValueAided").InnerText);
            }
            
            if (XmlHelper.SelectSingleNode(measuredDataElement, "UsedForSII") != null)
            {
                UsedForSII = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(measuredDataElement, "UsedForSII").InnerText);
            }

            if (XmlHelper.SelectSingleNode(measuredDataElement, "RMSValue") != null)
            {
                string rmsText = XmlHelper.SelectSingleNode(measuredDataElement, "RMSValue").InnerText;
                // Invariant parsing is tried first. For example, "1.5" parses directly to 1.5.
                // "1,5" fails because NumberStyles.Float allows no group separator, so it goes to
                // the current-culture parse, which gives 1.5 under a comma-decimal culture.
                if (!Double.TryParse(rmsText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rmsValue))
                {
                    rmsValue = Double.Parse(rmsText);
                }
            }

            
            XmlNodeList nodeList = XmlHelper.SelectNodes(measuredDataElement, "XYData");
            IList<XYPoint> lstXYCoordinates = null;
            // Only Output and Input choose a target list. Any other origin leaves lstXYCoordinates
            // null, so such an element must contain no XYData, or the Add in the loop below
            // throws.
            switch (xyDataOrigin)
            {
                case "Output":
                    // Output label coordinates go to the inherited labelCoordinates and Input ones
                    // to labelReferenceCoordinates; each axis is optional on its own.
                    if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
                    {
                        labelCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
                    {
                        labelCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
                    }
                    lstXYCoordinates = listMeasurementData;
                    break;
                case "Input":
                    if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
                    {
                        labelReferenceCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
                    {
                        labelReferenceCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
                    }
                    lstXYCoordinates = listReferanceData;
                    break;
            }

            foreach (XmlElement XYData in nodeList)
            {
                XYPoint maxll = new XYPoint();

                // Invariant parsing here matches the XmlConvert output of SaveData, unlike the
                // en-US parsing used for Calculated sections.
                maxll.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(XYData, "X").InnerText);
                maxll.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(XYData, "Y").InnerText);
                lstXYCoordinates.Add(maxll);
            }

            // Calculated sections are loaded after the measured points are already in their lists.
            LoadAllCalculatedData(measuredDataElement);

            // Files without a PercentileAnalysisData element leave the percentile data's own
            // stored values untouched.
            if (XmlHelper.SelectSingleNode(measuredDataElement, "PercentileAnalysisData") != null)
            {
                XmlElement PercntileAnalysisElement = XmlHelper.SelectSingleNode(measuredDataElement, "PercentileAnalysisData");
                percentileAnalysisData.LoadData(PercntileAnalysisElement);
            }

            

        }

        /// <summary>
        /// Every label Add is followed by exactly one value Add, so labels[i] and values[i] always
        /// describe the same row.
        /// </summary>
        public override void GetCurveInformation(List<string> labels, List<string> values)
        {
            var mode = REMUtility.RecordingMethodsToString(testSetup.RecordingMethod);

            labels.Add(Resource.textRecordedMethod);
            // FFT shows the mode name alone; any other method shows the sweep text, the mode and
            // the octave text joined by spaces.
            if (testSetup.RecordingMethod == RecordingMethod.FFT)
            {
                values.Add(mode);
            }
            else
            {
                values.Add(Resource.textSweep + " " + mode + " " + Resource.textOctaveShort);
            }

            labels.Add(Resource.textInputLevel);
            // With FM mode off, the row is the input level followed by the dB SPL text, e.g. 65
            // and that unit; with FM mode on, it is the FM mode's own text.
            if (!fmMode.Enabled())
            {
                values.Add(InputLevel + " " + Resource.textDBSPL);
            }
            else
            {
                values.Add(fmMode.AsText());
            }

            labels.Add(Resource.textStimulus);
            values.Add(StimulusTypeDictionary.GetStimulusTypeText(StimulusType));

            labels.Add(Resource.textMeasuredIn);

            // Real-ear curves show the real-ear text; every other coupler type shows the generic
            // coupler text.
            if (couplerType == CouplerType.Coupler_RealEar)
            {
                values.Add(Resource.CouplerType_Coupler_RealEar);
            }
            else
            {
                values.Add(Resource.textCoupler);
            }

            // The coupler-type row exists only for coupler measurements, so real-ear curves
            // produce one row fewer.
            if (couplerType != CouplerType.Coupler_RealEar)
            {
                labels.Add(Resource.textCouplerType);
                EnumWrapper<CouplerType>.SetResourceManager(Resource.ResourceManager);
                values.Add(new EnumWrapper<CouplerType>(couplerType).ToString());
            }

            labels.Add(Resource.textCurveType);
            // The curve type comes from the recordedMethod field, while the first row uses the
            // test setup's recording method.
            values.Add(REMUtility.CurveRecordedMethodToString(recordedMethod));

            labels.Add(Resource.textSmoothingIndex);
            values.Add(testSetup.SmoothingIndex.ToString());


            // Dynamic compression ratio rows built from the percentile settings are appended last.
            GetCurveInformationDynamicCompressionRatio(labels, values , percentileAnalysisData.PercentileAnalysisSettings, false);
        }

        public override void GetCurveInformationForPrint(REMPrintTable printInfo, out List<string> labels, out List<string> values)
        {
            // Passes the percentile data's dynamic compression ratio to the base overload, which
            // fills the print labels and values.
            base.GetCurveInformationForPrint(printInfo, out labels, out values , percentileAnalysisData.DataDynamicCompressionRatio);
            TestData.Compare(printInfo, REMPrintTable.DynamicCompressionRatioPercentiles);
        }
    }
}
