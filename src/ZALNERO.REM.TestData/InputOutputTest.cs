/*
 * Stores one input/output test curve: frequency, resolution and sweep speed, measured points in
 * the base MeasurementData, gain points in listGain, label positions and a REUG value. LoadData
 * and SaveData read and write the measured data as flat child elements of one element.
 * LoadCalculatedData and SaveCalculatedData read and write the gain points under a "Calculated"
 * element. The remaining methods turn the stored state into localized text for curve handles, info
 * panels, tooltips and printed tables. Most of that text depends on whether the stimulus is a
 * tone, because only then is a frequency shown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

using ZALNERO.REM.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using REMCommon;

using System.Xml.Serialization;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// Implements ISupportsGainData through the GainData and LabelGainCoordinates properties, which
    /// are kept apart from the base measured data.
    /// </summary>
    public class InputOutputTest : TestData, ISupportsGainData
    {
        /// <summary>
        /// Frequency, resolution and sweep speed are set by the constructor and overwritten by
        /// LoadData when a stored curve is read.
        /// </summary>
        private int frequency;
        private int resolution;
        private int sweepSpeed;
        /// <summary>
        /// Label position for the gain curve, separate from the base LabelCoordinates. Only
        /// LoadCalculatedData and its setter change it.
        /// </summary>
        private XYPoint labelGainCoordinates;
        /// <summary>
        /// Gain points filled by LoadCalculatedData or through GainData. A non-empty list makes
        /// SaveCalculatedData write output and lets GetCurveHandleString name the gain curve.
        /// </summary>
        protected IList<XYPoint> listGain = new List<XYPoint>();
        /// <summary>
        /// Starts at double.MaxValue and keeps it until LoadData finds a REUGValue element or the
        /// setter runs. SaveData writes it whatever its value.
        /// </summary>
        private double reugValue = double.MaxValue;

        public InputOutputTest(TestSetup setup, EarSide side, int kFrequency, int kResolution, int kSweepSpeed, bool readOnly)
            : base(setup, side, 0, readOnly)
        {
            this.frequency = kFrequency;
            this.resolution = kResolution;
            this.sweepSpeed = kSweepSpeed;
        }

        /// <summary>
        /// Gets or set the REUGValue.
        /// </summary>
        public double REUGValue
        {
            get { return this.reugValue; }
            set { this.reugValue = value; }
        }

        public XYPoint LabelGainCoordinates
        {
            get { return this.labelGainCoordinates; }
            set { this.labelGainCoordinates = value; }
        }

        /// <summary>
        /// The getter returns the list itself, not a copy, so callers can add points. The setter
        /// swaps the list that SaveCalculatedData and the handle methods then read.
        /// </summary>
        public IList<XYPoint> GainData
        {
            get { return this.listGain; }
            set { listGain = value; }
        }

        public int Frequency
        {
            get { return this.frequency; }
        }

        /// <summary>
        /// Does nothing unless DataOrigin is "GainValue". It reads the layout that
        /// SaveCalculatedData writes: an optional LabelCoordinates and any number of XYData points.
        /// </summary>
        protected override void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            // Label coordinates are parsed with the en-us culture so that "." is the decimal
            // separator. This matches the ToString(en-us) in SaveCalculatedData.
            System.Globalization.CultureInfo invarianInfo = new System.Globalization.CultureInfo("en-us");

            String calculationType = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;

            XmlNodeList nodeCalculatedXYpoints = XmlHelper.SelectNodes(calculatedDataElement, "XYData");

            //Load Calculated Gain data
            if (calculationType == "GainValue")
            {
                XmlElement nodeLoadCalculatedGainCoordinates;
                //Load label coordinates for out/in
                if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
                {
                    // If LabelCoordinates is missing, labelGainCoordinates keeps whatever value it
                    // had before.
                    nodeLoadCalculatedGainCoordinates = XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");

                    XYPoint tempPoint = new XYPoint();
                    tempPoint.X = double.Parse(XmlHelper.SelectSingleNode(nodeLoadCalculatedGainCoordinates, "X").InnerText, invarianInfo);
                    tempPoint.Y = double.Parse(XmlHelper.SelectSingleNode(nodeLoadCalculatedGainCoordinates, "Y").InnerText, invarianInfo);
                    this.labelGainCoordinates = tempPoint;
                }
                XYPoint gainData;
                foreach (XmlElement coordinate in nodeCalculatedXYpoints)
                {
                    gainData = new XYPoint();
                    // Points use XmlConvert, which reads the culture-independent XML number form
                    // written by SaveCalculatedData.
                    gainData.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(coordinate, "X").InnerText);
                    gainData.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(coordinate, "Y").InnerText);

                    // Points are appended without clearing listGain first, so points already in
                    // the list stay ahead of the loaded ones.
                    this.listGain.Add(gainData); 
                } 
            }
        }

        /// <summary>
        /// Adds a "Calculated" element under measuredDataElement only when gain points exist. With
        /// an empty listGain the output has no trace of gain data.
        /// </summary>
        public override void SaveCalculatedData(XmlElement measuredDataElement)
        {
           
            if (this.listGain.Count > 0)
            {
                CultureInfo invarianInfo = new CultureInfo("en-us");
                //Record Calculated Data for reference
                XmlElement xmlrecordCalculatedInformation = XmlHelper.AddElement(measuredDataElement, "Calculated");
                XmlHelper.AddElement(xmlrecordCalculatedInformation, "DataOrigin", "GainValue");
                XmlElement xmlrecordCalculatedInformationLabelCenter = XmlHelper.AddElement(xmlrecordCalculatedInformation, "LabelCoordinates");

                // The label coordinates use en-us ToString while the points use XmlConvert. Each
                // form is paired with the matching parse in LoadCalculatedData.
                XmlHelper.AddElement(xmlrecordCalculatedInformationLabelCenter, "X", this.labelGainCoordinates.X.ToString(invarianInfo));
                XmlHelper.AddElement(xmlrecordCalculatedInformationLabelCenter, "Y", this.labelGainCoordinates.Y.ToString(invarianInfo));

                XmlElement xmlCalculatedDataXY;
                foreach (XYPoint point in this.listGain)
                {
                    xmlCalculatedDataXY = XmlHelper.AddElement(xmlrecordCalculatedInformation, "XYData");
                    XmlHelper.AddElement(xmlCalculatedDataXY, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(xmlCalculatedDataXY, "Y", XmlConvert.ToString(point.Y));
                }
            }
        }

        /// <summary>
        /// Restores a curve from the flat elements SaveData writes. It fills the base
        /// MeasurementData and then loads the calculated data. Some elements are optional and are
        /// checked for first; the rest are read without a check.
        /// </summary>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            // CurveColor is optional. When it is absent the value stays as it was, and the zero
            // check further down may replace it.
            if (XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor") != null)
            { 
                this.CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);
            }

            // UsingCoupler, CouplerType, CurveComment and RecordedMethod are read without a
            // presence check. bool.Parse accepts the lowercase "true"/"false" that SaveData
            // writes.
            this.UsingCoupler = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "UsingCoupler").InnerText);

           
            string couplerTypeText = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
          
            // Enum.Parse is case-sensitive here, so the text must match a member name exactly, as
            // the ToString in SaveData produces.
            this.couplerType = (CouplerType)Enum.Parse(typeof(CouplerType),couplerTypeText);

            this.CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;

            this.CurveRecordedMethod = (RecordedMethod)Enum.Parse(typeof(RecordedMethod),
                                        XmlHelper.SelectSingleNode(measuredDataElement, "RecordedMethod").InnerText);

            // ReadValue gets the current stimulus type as its fallback text, so the following
            // Enum.Parse always receives a member name that already exists.
            String stimuliType = XmlHelper.ReadValue(measuredDataElement, "StimulusType", this.stimulusType.ToString());

            this.stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), stimuliType);


            //Load specific for OutInTest
            this.frequency = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "Frequency").InnerText);
            // Frequency, Resolution and SweepSpeed are required and parsed with int.Parse in the
            // current culture. This mirrors the plain ToString used by SaveData.
            this.resolution = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "Resolution").InnerText);
            this.sweepSpeed = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SweepSpeed").InnerText);


            // SmoothingIndex is optional. Note that SaveData writes testSetup.SmoothingIndex
            // rather than this field.
            if (XmlHelper.SelectSingleNode(measuredDataElement, "SmoothingIndex") != null)
            {
                this.smoothingIndex = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SmoothingIndex").InnerText);
            }

            // A stored or default colour of 0 takes the setup's ear colour. For example,
            // EarSide.Right with CurveColor 0 becomes testSetup.ColorRight. Any other ear side
            // keeps 0.
            if (this.CurveColor == 0)
            {
                switch (this.EarSide)
                {
                    case EarSide.Right:
                        this.CurveColor = this.testSetup.ColorRight;
                        break;
                    case EarSide.Left:
                        this.CurveColor = this.testSetup.ColorLeft;
                        break;
                }
            }

            // FFTStep and FFTCorrectionLevel are required and use XmlConvert to match the
            // invariant form SaveData writes.
            this.FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
            this.fftCorrectionLevel = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTCorrectionLevel").InnerText);
            
            
            //Just load this if not null. This maintains backwards compatibility
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null)
            {
                this.HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
            }

            //Just load this if not null. This maintains backwards compatibility
            if(XmlHelper.SelectSingleNode(measuredDataElement, "ShowGainCurve") != null)
            {
                this.ShowCurveAsGain = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "ShowGainCurve").InnerText);
            }

            // Each axis is optional on its own. A missing X or Y stays at the value a new XYPoint
            // has.
            XYPoint tempLabelCoordinate = new XYPoint();

            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
            {
                tempLabelCoordinate.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
            }

            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
            {
                tempLabelCoordinate.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText); ;
            }


            // The measured curve's label goes to the base LabelCoordinates, not to
            // labelGainCoordinates.
            this.LabelCoordinates = tempLabelCoordinate;

            // When REUGValue is absent, reugValue keeps its current value (double.MaxValue on a
            // new object).
            if (XmlHelper.SelectSingleNode(measuredDataElement, "REUGValue") != null)
            {
                this.reugValue = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "REUGValue").InnerText);
            }

            //Load XY points
            XmlNodeList nodeXYPoints = XmlHelper.SelectNodes(measuredDataElement, "XYData");

            XYPoint measurePoint;
            // Measured points are appended to MeasurementData, so any points it already holds are
            // kept in front.
            foreach (XmlElement coordinate in nodeXYPoints)
            {
                measurePoint = new XYPoint();
                measurePoint.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(coordinate, "X").InnerText);
                measurePoint.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(coordinate, "Y").InnerText);

                this.MeasurementData.Add(measurePoint);
            }
            // Calculated data is loaded last, after the measured points are in place.
            this.LoadAllCalculatedData(measuredDataElement);            
        }

        /// <summary>
        /// Writes every field as a direct child of root and returns that same root. Unlike
        /// SaveCalculatedData, it never checks for emptiness.
        /// </summary>
        public override XmlElement SaveData(XmlElement root)
        {
            //Save XYDataOrigin
            XmlHelper.AddElement(root, "XYDataOrigin", "MeasurementData");

            // InputLevel and EarSide are written here, but LoadData does not read them back.
            XmlHelper.AddElement(root, "InputLevel", this.InputLevel.ToString());            
            XmlHelper.AddElement(root, "CurveColor", this.CurveColor.ToString());
            XmlHelper.AddElement(root, "Frequency", this.frequency.ToString());
            XmlHelper.AddElement(root, "Resolution", this.resolution.ToString());
            XmlHelper.AddElement(root, "SweepSpeed", this.sweepSpeed.ToString());
            XmlHelper.AddElement(root, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(root, "EarSide", this.EarSide.ToString());
            // ToLower turns the C# "True"/"False" into the XML boolean form "true"/"false".
            XmlHelper.AddElement(root, "UsingCoupler", this.UsingCoupler.ToString().ToLower());
            XmlHelper.AddElement(root, "CouplerType", this.CouplerType.ToString());
            XmlHelper.AddElement(root, "CurveComment", this.CurveComment);
           
            XmlHelper.AddElement(root, "RecordedMethod", this.CurveRecordedMethod.ToString());
            XmlHelper.AddElement(root, "FFTStep", XmlConvert.ToString(this.FFTStep));
            XmlHelper.AddElement(root, "FFTCorrectionLevel", XmlConvert.ToString(this.FFTCorrectionLevel));
            XmlHelper.AddElement(root, "HideCurve", this.HideCurve.ToString().ToLower());
            XmlHelper.AddElement(root, "ShowGainCurve", this.ShowCurveAsGain.ToString().ToLower());
            // The saved smoothing index comes from the test setup, not from the smoothingIndex
            // field that LoadData fills.
            XmlHelper.AddElement(root, "SmoothingIndex", testSetup.SmoothingIndex.ToString().ToLower());

            XmlElement labelLocation = XmlHelper.AddElement(root, "LabelCoordinates");
            XmlHelper.AddElement(labelLocation, "X", XmlConvert.ToString(this.LabelCoordinates.X));
            XmlHelper.AddElement(labelLocation, "Y", XmlConvert.ToString(this.LabelCoordinates.Y));

            XmlHelper.AddElement(root, "REUGValue", XmlConvert.ToString(this.reugValue));

            //Save XY points
            XmlElement xmlXYPoint;
            foreach (XYPoint point in this.MeasurementData)
            {
                xmlXYPoint = XmlHelper.AddElement(root, "XYData");
                XmlHelper.AddElement(xmlXYPoint, "X", XmlConvert.ToString(point.X));
                XmlHelper.AddElement(xmlXYPoint, "Y", XmlConvert.ToString(point.Y));

            }

            // The caller gets back the same element it passed in, now holding the added children.
            return root;
        }

        /// <summary>
        /// Appends label/value pairs to the two lists in the same order, so index i of labels
        /// describes index i of values. The frequency pair appears only for tone stimuli.
        /// </summary>
        public override void GetCurveInformation(List<string> labels, List<string> values)
        {
           
            labels.Add(REMCommon.Properties.Resource.textResolution);
            values.Add(this.resolution + " " + REMCommon.Properties.Resource.textDBSPL);
           
            labels.Add(REMCommon.Properties.Resource.textSweepSpeed);
            values.Add(this.sweepSpeed + " " + REMCommon.Properties.Resource.textDBSPLs);

            // Only PureTone and WarbleTone show a frequency. For example, 1000 gives "1000 "
            // followed by the Hz resource text.
            if (this.stimulusType == StimulusType.PureTone || this.stimulusType == StimulusType.WarbleTone
                || this.stimulusType == StimulusType.PureTone)
            {
                labels.Add(REMCommon.Properties.Resource.textFrequency);
                values.Add(this.frequency + " " + REMCommon.Properties.Resource.textHz);
            }

           
           
            labels.Add(REMCommon.Properties.Resource.textStimulus);
            values.Add(REMCommon.StimulusTypeDictionary.GetStimulusTypeText(this.stimulusType));

            labels.Add(REMCommon.Properties.Resource.textMeasuredIn);

            // Any coupler type other than Coupler_RealEar is shown with the generic coupler text.
            if (this.couplerType == CouplerType.Coupler_RealEar)
            {
                values.Add(REMCommon.Properties.Resource.CouplerType_Coupler_RealEar);
            }
            else
            {
                values.Add(REMCommon.Properties.Resource.textCoupler);
            }
            labels.Add(REMCommon.Properties.Resource.textSmoothingIndex);
            values.Add(this.smoothingIndex.ToString());
            this.curveComment = CurveComment;       
        }

        /// <summary>
        /// Tells callers this curve belongs to MeasurementGroup.InputOutput.
        /// </summary>
        public  override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.InputOutput;
        }

        /// <summary>
        /// Measured data takes precedence: if MeasurementData has points, the gain list is not
        /// looked at. The result is the frequency with Hz for tone stimuli and the stimulus name
        /// otherwise.
        /// </summary>
        public override string GetCurveHandleString()
        {
            if (this.MeasurementData.Count > 0)
            {
                if (this.stimulusType == StimulusType.PureTone || this.stimulusType == StimulusType.WarbleTone
                        || this.stimulusType == StimulusType.PureTone)
                {
                    return this.frequency.ToString() + " " + REMCommon.Properties.Resource.textHz ;
                }
                return REMCommon.StimulusTypeDictionary.GetStimulusTypeText(stimulusType); 
            }
            if (this.listGain.Count > 0)
            {
                if (this.stimulusType == StimulusType.PureTone || this.stimulusType == StimulusType.WarbleTone
                        || this.stimulusType == StimulusType.PureTone)
                {
                    return this.frequency.ToString() + " " + REMCommon.Properties.Resource.textHz ;
                }
                return REMCommon.StimulusTypeDictionary.GetStimulusTypeText(stimulusType); 
            }
            // With both MeasurementData and listGain empty the handle is an empty string.
            return "";
        }

        /// <summary>
        /// Sets one handle for the measured curve and one for the gain curve, each only when its
        /// list has points. A handle whose list is empty keeps the caller's value.
        /// </summary>
        public void GetCurveHandleString(ref string outputCurve, ref string gainCurve)
        {
            if (this.MeasurementData.Count > 0)
            {
                if (this.stimulusType == StimulusType.PureTone || this.stimulusType == StimulusType.WarbleTone
                        || this.stimulusType == StimulusType.PureTone)
                {
                    
                    // The frequency comes from the setup, not the frequency field. The cast throws
                    // InvalidCastException if testSetup is not a TestSetupInputOutput.
                    outputCurve = ((TestSetupInputOutput)this.testSetup).StimulusFrequencey.ToString() + " " + REMCommon.Properties.Resource.textHz;
                }
                else
                {
                    outputCurve = REMCommon.StimulusTypeDictionary.GetStimulusTypeText(stimulusType);
                }
            }
            if (this.listGain.Count > 0)
            {
                if (this.stimulusType == StimulusType.PureTone || this.stimulusType == StimulusType.WarbleTone
                        || this.stimulusType == StimulusType.PureTone)
                {
                    gainCurve =  ((TestSetupInputOutput)this.testSetup).StimulusFrequencey.ToString() + " " + REMCommon.Properties.Resource.textHz;
                    // The return skips the stimulus-name assignment below, so a tone stimulus
                    // gives gainCurve the frequency text.
                    return;
                }
                gainCurve = REMCommon.StimulusTypeDictionary.GetStimulusTypeText(stimulusType);
               
            }
        }
        /// <summary>
        /// Builds newline-separated tooltip text. The short form has test name, frequency and
        /// comment; the extended form adds resolution, sweep speed, stimulus and measurement place.
        /// </summary>
        public override string GetCurveInformationForToolTip(bool extended)
        {
            
            string information;
            if (extended == false)
            {
                String name = REMCommon.Properties.Resource.textTestName + ": " + this.Settings.TestName;
                String frequency = REMCommon.Properties.Resource.textFrequency + ": " + this.frequency + " " + REMCommon.Properties.Resource.textHz;

                // The comment label ends with a newline, so the comment text starts on its own
                // line.
                String comment = REMCommon.Properties.Resource.textCurveComment + ": \n" + this.CurveComment;
                information = name + "\n" + frequency + "\n" + comment ;
            }
            else
            {
                   
                   String name = REMCommon.Properties.Resource.textResolution + ": " + this.resolution + " " + REMCommon.Properties.Resource.textDBSPL;
                   String sweepSpeed = REMCommon.Properties.Resource.textSweepSpeed + ": " + this.sweepSpeed + " " + REMCommon.Properties.Resource.textDBSPLs;
                   String frequency = REMCommon.Properties.Resource.textFrequency + ": " + this.frequency + " " + REMCommon.Properties.Resource.textHz;
                   // The extended tooltip takes the stimulus from the test setup, while the other
                   // methods use this curve's stimulusType.
                   String inputLevel = REMCommon.Properties.Resource.textStimulus + ": " + StimulusTypeDictionary.GetStimulusTypeText( this.testSetup.StimulusType);
                   String couplerInformation = REMCommon.Properties.Resource.textMeasuredIn + ": ";
                   if(this.couplerType == CouplerType.Coupler_RealEar)
                   {
                       couplerInformation+= REMCommon.Properties.Resource.CouplerType_Coupler_RealEar;
                   }
                   else
                   {
                       couplerInformation += REMCommon.Properties.Resource.textCoupler;
                   }

                   String comment = REMCommon.Properties.Resource.textCurveComment + ": \n" + this.CurveComment;
                   information = name + "\n" + sweepSpeed + "\n" + frequency + "\n" + inputLevel + "\n" + couplerInformation + "\n" + comment;
            }
            

            return information;
        }
        /// <summary>
        /// Builds the print rows as parallel label/value lists and hands them out through the out
        /// parameters once every requested row is in.
        /// </summary>
        public override void GetCurveInformationForPrint(REMCommon.REMPrintTable printInfo, out List<string> labels, out List<string> values)
        {           
           
            List<String> tempLabels = new List<string>();
            List<String> tempValues = new List<string>();

            // The ear-side row is always first, whatever printInfo holds. An ear side other than
            // Left or Right prints the L/R label text as its value.
            tempLabels.Add(Properties.Resources.textL_R);
            switch (this.EarSide)
            {
                case EarSide.Left:
                    tempValues.Add(Properties.Resources.textLeftAcronym);
                    break;
                case EarSide.Right:
                    tempValues.Add(Properties.Resources.textRightAcronym);
                    break;
                default:
                    tempValues.Add(Properties.Resources.textL_R);
                    break;
            }


                
            // Each later row is added only when TestData.Compare reports that printInfo includes
            // that flag. Rows keep the order of these checks.
            if(TestData.Compare(printInfo, REMPrintTable.Name))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textCurveType);
                tempValues.Add(this.Settings.TestName);
            }

            if(TestData.Compare(printInfo, REMPrintTable.SmoothingIndex))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textSmoothingIndex);
                tempValues.Add(this.smoothingIndex.ToString());
            }

            if (TestData.Compare(printInfo, REMPrintTable.Resolution))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textResolution);
                // Resolution comes from Settings cast to TestSetupInputOutput, and the dB text is
                // appended with no space in between.
                tempValues.Add(((TestSetupInputOutput)this.Settings).StimulusResolution + REMCommon.Properties.Resource.textDB);
            }

            if (TestData.Compare(printInfo, REMPrintTable.SweepSpeed))
            {               
                tempLabels.Add(REMCommon.Properties.Resource.textSweepSpeed);
                tempValues.Add(this.sweepSpeed + " " + REMCommon.Properties.Resource.textDBSPLs);
            }

            if (TestData.Compare(printInfo, REMPrintTable.InputLevel))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textInputLevel);
                // The input level row is printed with an empty value.
                tempValues.Add("");
            }

            if (TestData.Compare(printInfo, REMPrintTable.StimulusType))
            {               
                tempLabels.Add(REMCommon.Properties.Resource.textStimulus);
                tempValues.Add(REMCommon.StimulusTypeDictionary.GetStimulusTypeText(this.StimulusType));
            }

            if (TestData.Compare(printInfo, REMPrintTable.Frequency))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textFrequency);
                if (this.stimulusType == StimulusType.PureTone || this.stimulusType == StimulusType.WarbleTone
                        || this.stimulusType == StimulusType.PureTone)
                {
                    // Frequency and Hz are joined with no space. Non-tone stimuli get an empty
                    // value but keep the label.
                    tempValues.Add(this.frequency + REMCommon.Properties.Resource.textHz);
                }
                else
                {
                    tempValues.Add("");
                }
            }

            if (TestData.Compare(printInfo, REMPrintTable.MeasuredIn))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textMeasuredIn);
                if (this.couplerType == CouplerType.Coupler_RealEar)
                {
                    tempValues.Add(REMCommon.Properties.Resource.CouplerType_Coupler_RealEar);
                }
                else
                {
                    tempValues.Add(REMCommon.Properties.Resource.textCoupler);
                }
            }
            if (TestData.Compare(printInfo, REMPrintTable.CouplerType))
            {
                // The coupler type row is left out completely for real-ear measurements, label
                // included.
                if (this.couplerType != CouplerType.Coupler_RealEar)
                {
                    tempLabels.Add(REMCommon.Properties.Resource.textCouplerType);
                    // The resource manager is set on the generic wrapper type before an instance
                    // is created and formatted.
                    ZenveNo.Logic.Tools.EnumWrapper<CouplerType>.SetResourceManager(REMCommon.Properties.Resource.ResourceManager);
                    tempValues.Add(new ZenveNo.Logic.Tools.EnumWrapper<CouplerType>(this.couplerType).ToString());
                }
            }

            if(TestData.Compare(printInfo, REMPrintTable.DynamicCompressionRatioPercentiles)){

                // The compression-ratio rows are appended to the same lists by the base method.
                this.GetCurveInformationDynamicCompressionRatio(tempLabels, tempValues, null, true);
            }

            if (TestData.Compare(printInfo, REMPrintTable.Comments))
            {
                tempLabels.Add(REMCommon.Properties.Resource.textCurveComment);
                tempValues.Add(this.curveComment);
            }


            // The out parameters are assigned only here, after all rows are built.
            labels = tempLabels;
            values = tempValues;

                 
        }


    }
}
