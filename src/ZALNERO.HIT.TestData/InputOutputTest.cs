/*
 * Stores one input/output measurement, a curve of output level against input level, and derives a
 * knee point and a gain curve from it. Points arrive through AddPoint, which feeds the inherited
 * MeasurementData and a parallel list of gain values (output minus input). CalculateKneePoint
 * scans MeasurementData for the first input level above a limit where the curve falls below a band
 * built from the recent RMS error. LoadData and SaveData move the measured curve and settings to
 * and from XML, while LoadCalculatedData and SaveCalculatedData carry the gain values in a
 * separate Calculated element. GetCurveInformation recalculates the knee point before reporting
 * it, so printed values follow the current curve.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;

using ZenveNo;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// Class for the data of the Input Output test
    /// </summary>
	public class InputOutputTest : TestData
    {
        #region private storage
        /// <summary>
        /// Holds int.MaxValue after CalculateKneePoint finds no knee point, and reporting code
        /// prints a dash for that value; until the first calculation it is 0.
        /// </summary>
        private int kneePoint;                // Input level in dB when the maximum deviation is exceeded
        private int frequency;                // Stimulus frequency in Hertz
        private int resolution;               // Resolution in number of dB sound pressure level
        private int sweepSpeed;               // Speed of sweep in dB/seconds of sound pressure level
        private XYPoint labelGainCoordinates;  // coordinates to put the curve gain label at
        /// <summary>
        /// Subtracted from the running RMS error to form the band that each point is tested
        /// against.
        /// </summary>
        private double maxDeviation = 2.0;    // in dB
        /// <summary>
        /// Only points whose input level (X) is strictly above this value can become the knee
        /// point.
        /// </summary>
        private double levelLimit = 60.0;     // in dB
        /// <summary>
        /// One entry per point added with gain enabled, holding the input level as X and output
        /// minus input as Y; LoadCalculatedData appends to it rather than replacing it.
        /// </summary>
        private List<XYPoint> gainValues = new List<XYPoint>();

        #endregion

        #region Constructor
        /// <summary>
        /// The constructor for the Input/Output test.
        /// </summary>
        /// <param name="setup"> Test setup to use</param>
        /// <param name="Frequency"> frequency of Humanstimulus</param>
        /// <param name="Resolution"> resolution of Humanstimulus</param>
        /// <param name="SweepSpeed"> sweepspeed of Humanstimulus</param>
        /// <param name="side"> <see cref="EarSide"/></param>
        /// <param name = "battery"> battery </param>
        public InputOutputTest(TestSetup setup, EarSide side, BatterySimulatorType battery, int Frequency, int Resolution, int SweepSpeed, bool readOnly)
            : base(setup, side, 0, battery, readOnly)
        {
            // The base is given 0 as input level; the stimulus is described instead by these three
            // values, which ReReadSettings and LoadData overwrite later.
            this.frequency = Frequency;
            this.resolution = Resolution;
            this.sweepSpeed = SweepSpeed;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Calculate the knee point from the measured data.
        /// </summary>
        public void CalculateKneePoint()
        {
            double value;
            double sqrError = 0.0;
            double thresholdCalc;
            int index = 0;

            // Reset to the no-knee value first, so a curve with no qualifying point reports none
            // rather than the result of an earlier calculation.
            kneePoint = int.MaxValue;

            // loop through all X,Y measurement points
            foreach (ZenveNo.GeneralSuiteAndModuleInterface.XYPoint xyPoint in MeasurementData)
            {
                // index is incremented before use, so inside the loop it is one past the current
                // point's position: MeasurementData[index - 1] is xyPoint and
                // MeasurementData[index] is the point after it.
                index++;
                int obervationWidth;

                // observationWidth is the number of measured points, until they are entered into the average but, not more than five
                if (index < 5)
                    obervationWidth = index;
                else
                    obervationWidth = 5;

                // Reset for each point, so the RMS covers only the window ending at the current
                // point; for example, at index 7 the window is positions 2 to 6.
                sqrError = 0.0;
                // Example of the band: if the window's deviations Y - X are 10, 10 and 10 dB, the
                // RMS is 10 and thresholdCalc is 10 - 2 = 8, so a point qualifies only when its
                // own Y - X is below 8 dB. Because the RMS ignores sign, the band follows the size
                // of the recent deviation.
                for (int i = 0; i < obervationWidth; i++)
                {
                    // calculate the error measured against the ideal line y = x 
                    value = MeasurementData[index - i - 1].Y - MeasurementData[index - i - 1].X;

                    // for the root mean squared calculation
                    sqrError += (value * value);
                }

                // calculate the root mean squared error, and set the threshold above or below the allowed max.
                thresholdCalc = (Math.Sqrt(sqrError / obervationWidth)) - maxDeviation;

                // check if the level limit is exceded, and the threshold that must be exceded before a kneepoint can be calculated
                if (xyPoint.X > levelLimit && xyPoint.Y < xyPoint.X + thresholdCalc)
                {
                    // Reached only for a point above levelLimit whose deviation lies below the
                    // band. If at least six points follow it, the next five must also lie below
                    // the same band; otherwise, near the curve's end, the point is taken directly.
                    // With 20 points and the current point at position 13 (index 14), 19 < 20, so
                    // positions 14 to 18 are checked.
                    if (index + 5 < MeasurementData.Count)
                    {
                        // Check that the next 5 points of the curve all fulfil the condition
                        if ((MeasurementData[index].Y < MeasurementData[index].X + thresholdCalc) &&
                            (MeasurementData[index + 1].Y < MeasurementData[index + 1].X + thresholdCalc) &&
                            (MeasurementData[index + 2].Y < MeasurementData[index + 2].X + thresholdCalc) &&
                            (MeasurementData[index + 3].Y < MeasurementData[index + 3].X + thresholdCalc) &&
                            (MeasurementData[index + 4].Y < MeasurementData[index + 4].X + thresholdCalc))
                        {
                            // Convert.ToInt32 rounds the input level to the nearest integer with
                            // ties to even, e.g. 72.5 becomes 72 and 73.5 becomes 74; the break
                            // keeps the first qualifying point.
                            kneePoint = Convert.ToInt32(xyPoint.X);
                            break;
                        }
                    }
                    else // we have reach the end of the curve, make this the knee point
                    {
                        // Rounded the same way as the knee point taken after the five-point check.
                        kneePoint = Convert.ToInt32(xyPoint.X);
                        break;
                    }
                }
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Position of the gain curve's label, saved and loaded with the gain values in the
        /// Calculated element; the measured curve's own label uses the inherited LabelCoordinates.
        /// </summary>
        public XYPoint LabelGainCoordinates
        {
            get { return labelGainCoordinates; }
            set { labelGainCoordinates = value; }
        }

        /// <summary>
        /// A value set here is replaced the next time CalculateKneePoint runs, which both LoadData
        /// and GetCurveInformation trigger.
        /// </summary>
        public int KneePoint
        {
            get { return kneePoint; }
            set { kneePoint = value; }
        }

        /// <summary>
        /// The setter swaps the list reference, so later AddPoint and LoadCalculatedData calls add
        /// to the new list.
        /// </summary>
        public List<XYPoint> GainValues
        {
            get { return gainValues; }
            set { gainValues = value; }
        }
        #endregion

        #region interface methods
        /// <summary>
        /// Reads the test data from the measured data element
        /// </summary>
        /// <param name="measuredDataElement"></param>
        /// <param name="recordingMethod"></param>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            // Reads back the element names that SaveData writes. Only HideCurve, HideGainCurve and
            // the LabelCoordinates parts are checked for presence before use, and StimulusType is
            // read through ReadValue with the current stimulus type given as the default.
            EarSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "EarSide").InnerText);
            BatterySimulatorType bt = new BatterySimulatorType();
            bt.Type = (BatterySimulatorTypes)Enum.Parse(typeof(BatterySimulatorTypes), XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryType").InnerText);

            // Only a custom battery stores its text, impedance and voltage; any other type is
            // rebuilt from BatterySimulatorList by its type alone, matching SaveData, which writes
            // those three fields only for Custom.
            if (bt.Type == BatterySimulatorTypes.Custom)
            {
                bt.Text = XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryText").InnerText;
                bt.Impedance = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryImpedance").InnerText);
                bt.Voltage = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryVoltage").InnerText);

                BatteryType = bt;
            }
            else
            {
                BatterySimulatorList battLst = new BatterySimulatorList();
                BatteryType = battLst.GetBattery(bt.Type);
            }

            InputLevel = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "InputLevel").InnerText);
            string stimulusTypeString = XmlHelper.ReadValue(measuredDataElement, "StimulusType", stimulusType.ToString());
            stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), stimulusTypeString);
            frequency = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "Frequency").InnerText);
            resolution = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "Resolution").InnerText);
            sweepSpeed = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SweepSpeed").InnerText);
            FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
            CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);
            string couplerTypeString = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
            couplerType = (CouplerType)Enum.Parse(typeof(CouplerType), couplerTypeString);
            CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null)
                HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideGainCurve") != null)
                HideGainCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideGainCurve").InnerText);

            // A missing X or Y leaves that coordinate at the value of a new XYPoint.
            XYPoint tempPoint = new XYPoint();
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
                tempPoint.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
                tempPoint.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
            LabelCoordinates = tempPoint;
            
            // The knee point is not stored in the XML, so it is derived here from the curve just
            // read.
            XmlNodeList xmlNodeList = XmlHelper.SelectNodes(measuredDataElement, "XYData");
            ReadDataCurve(xmlNodeList, MeasurementData);
            CalculateKneePoint();
        }

        /// <summary>
        /// Writes the test data into the given element
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public override XmlElement SaveData(XmlElement root)
        {
            // Writes the elements that LoadData reads, under the same names. Gain values are left
            // to SaveCalculatedData, and the knee point is not written because LoadData
            // recalculates it.
            XmlHelper.AddElement(root, "EarSide", this.EarSide.ToString());
            XmlElement batteryNode = XmlHelper.AddElement(root, "Battery");
            if (this.BatteryType.Type == BatterySimulatorTypes.Custom)
            {
                XmlHelper.AddElement(batteryNode, "BatteryText", this.BatteryType.Text);
                XmlHelper.AddElement(batteryNode, "BatteryImpedance", XmlConvert.ToString(this.BatteryType.Impedance));
                XmlHelper.AddElement(batteryNode, "BatteryVoltage", XmlConvert.ToString(this.BatteryType.Voltage)); 
            }
            XmlHelper.AddElement(batteryNode, "BatteryType", this.BatteryType.Type.ToString());

            XmlHelper.AddElement(root, "InputLevel", this.InputLevel.ToString());
            XmlHelper.AddElement(root, "StimulusType", this.stimulusType.ToString());
            XmlHelper.AddElement(root, "Frequency", this.frequency.ToString());
            XmlHelper.AddElement(root, "Resolution", this.resolution.ToString());
            XmlHelper.AddElement(root, "SweepSpeed", this.sweepSpeed.ToString());
            XmlHelper.AddElement(root, "FFTStep", XmlConvert.ToString(this.FFTStep));
            XmlHelper.AddElement(root, "CurveColor", XmlConvert.ToString(this.CurveColor));
            XmlHelper.AddElement(root, "CouplerType", this.CouplerType.ToString());
            XmlHelper.AddElement(root, "CurveComment", CurveComment);
            // Lowercase "true" or "false" is written; bool.Parse in LoadData accepts it regardless
            // of case.
            XmlHelper.AddElement(root, "HideCurve", HideCurve.ToString().ToLower());
            XmlHelper.AddElement(root, "HideGainCurve", HideGainCurve.ToString().ToLower());
            XmlElement labelCoordinatesElement = XmlHelper.AddElement(root, "LabelCoordinates");
            XmlHelper.AddElement(labelCoordinatesElement, "X", XmlConvert.ToString(LabelCoordinates.X));
            XmlHelper.AddElement(labelCoordinatesElement, "Y", XmlConvert.ToString(LabelCoordinates.Y));
            WriteDataCurve(root, MeasurementData);
            return root;
        }
        /// <summary>
        /// Loads the Calculated subelement of the measure element
        /// </summary>
        /// <param name="calculatedDataElement"></param>
        public void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            // Only a Calculated element whose DataOrigin is "GainValues" is read, and any other
            // origin leaves the object unchanged. Points are appended to gainValues, so loading
            // into an object that already holds gain values keeps the old ones ahead of the new.
            string dataOrigin  = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;

            XmlNodeList histogramEar = XmlHelper.SelectNodes(calculatedDataElement, "XYData");
            if(dataOrigin == "GainValues")
            {
                if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
                {
                    XmlElement el = XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");
                    XYPoint point = new XYPoint();
                    // The label coordinates are parsed with double.Parse, the counterpart of the
                    // ToString used by SaveCalculatedData, while the gain points use XmlConvert in
                    // both directions.
                    point.X = double.Parse(XmlHelper.SelectSingleNode(el, "X").InnerText);
                    point.Y = double.Parse(XmlHelper.SelectSingleNode(el, "Y").InnerText);
                    labelGainCoordinates = point;
                }
                foreach(XmlElement value in histogramEar)
                {
                    XYPoint point = new XYPoint();
                    point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(value, "X").InnerText);
                    point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(value, "Y").InnerText);
                    gainValues.Add(point);
                }
            }
        }
        /// <summary>
        /// Saves the gain values in a Calculated subelement
        /// </summary>
        /// <param name="measuredDataElement"></param>
        /// <returns></returns>
        public XmlElement SaveCalculatedData(XmlElement measuredDataElement)
        {
            // With no gain values nothing is written, not even the label coordinates; the element
            // passed in is returned either way.
            if (gainValues.Count > 0)
            {
                XmlElement calculatedDataNode = XmlHelper.AddElement(measuredDataElement, "Calculated");
                XmlHelper.AddElement(calculatedDataNode, "DataOrigin", "GainValues");
                
                XmlElement elLabel = XmlHelper.AddElement(calculatedDataNode, "LabelCoordinates");
                XmlHelper.AddElement(elLabel, "X", labelGainCoordinates.X.ToString());
                XmlHelper.AddElement(elLabel, "Y", labelGainCoordinates.Y.ToString());

                foreach(XYPoint band in gainValues)
                {
                    XmlElement bandElement = XmlHelper.AddElement(calculatedDataNode, "XYData");
                    XmlHelper.AddElement(bandElement, "X", XmlConvert.ToString(band.X));
                    XmlHelper.AddElement(bandElement, "Y", XmlConvert.ToString(band.Y));
                }   
            }
            return measuredDataElement;
        }
        /// <summary>
        /// Get handle to present the curve
        /// Overrides the function from TestData objekt
        /// </summary>
        public override string CurveHandleString
        {
            get
            {
                // A printOrder other than -1 takes precedence, so the handle becomes that number,
                // e.g. "3".
                if (printOrder != -1)
                    return printOrder.ToString();
                else
                {
                    // For tone stimuli the handle is the frequency followed by the Hz text, e.g.
                    // 1000 gives "1000 " plus Resource.textHz. Noise stimuli get their name, and
                    // any type not listed falls back to the random-noise text.
                    if (stimulusType == StimulusType.WarbleTone || stimulusType == StimulusType.PureTone)
                        return this.frequency.ToString() + " " + Resource.textHz;
                    else if(stimulusType == StimulusType.WNBandLimited)
                        return Resource.textWNBandLimited;
                    else if (stimulusType == StimulusType.PseudoRandomNoise)
                        return Resource.textPseudoRandomNoise;
                    else if (stimulusType == StimulusType.SpeechNoise)
                        return Resource.textSpeechNoise;
                    else if(stimulusType == StimulusType.RandomNoise)
                        return Resource.textRandomNoise;
                    else
                        return Resource.textRandomNoise;
                }
            }
        }
		
        /// <summary>
        /// Collects the labels and values of the curve for printing in dual screen
        /// </summary>
        /// <param name="printInfo"> Print table settings</param>
        /// <param name="labels"> Returned labels</param>
        /// <param name="values"> Returned values</param>
        public override void GetCurveInformationForPrintInDualScreen(HITPrintTable printInfo, out List<string> labels, out List<string> values)
        {

            // Rows come in a fixed order: the curve type (ear side plus test name) first, then the
            // shared rows from GetCurveInformation, then the curve comment last.
            List<string> retLabels = new List<string>();
            List<string> retValues = new List<string>();

            string side;

            // Any ear side other than Left or Right is shown with the combined left/right text.
            switch (earSide)
            {
                case EarSide.Left:
                    side = Resource.textLeft;
                    break;
                case EarSide.Right:
                    side = Resource.textRight;
                    break;
                default:
                    side = Resource.textLeftRight;
                    break;
            }

            if (Compare(printInfo, HITPrintTable.CurveType))
            {
                retLabels.Add(Resource.textCurveType);
                retValues.Add(side + " - " + Settings.TestName);
            }

            GetCurveInformation(printInfo, retLabels, retValues);

            // The out parameters take the same list instances, so the comment row added afterwards
            // lands at the end of the returned lists.
            labels = retLabels;
            values = retValues;

            if (Compare(printInfo, HITPrintTable.CurveComment))
            {
                labels.Add(Resource.textCurveComment);
                values.Add(curveComment);
            }
        }
        /// <summary>
        /// Get measurement for the curve
        /// </summary>
        /// <param name="printInfo"></param>
        /// <param name="labels"></param>
        /// <param name="values"></param>
        public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            // Recomputed from MeasurementData on every call, so the printed knee point reflects
            // any points added since the last load.
            CalculateKneePoint(); // recalculate just as a precaution

            // The input-level row is added with an empty value, so only the label appears in the
            // table.
            if (Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Resource.textInputLevel);
                values.Add("");
            }

            if (Compare(printInfo, HITPrintTable.Frequency))
            {
                labels.Add(Resource.textFrequency);
                // The frequency is shown only for warble and pure tones; other stimuli get the
                // label with an empty value.
                if (stimulusType == StimulusType.WarbleTone || stimulusType == StimulusType.PureTone)
                {
                    values.Add(this.frequency.ToString() + " " + Resource.textHz);
                }
                else
                {
                    values.Add("");
                }
            }

            if (Compare(printInfo, HITPrintTable.KneePoint))
            {

                labels.Add(Resource.textKneePoint);
                // int.MaxValue is the no-knee value from CalculateKneePoint, printed as a dash
                // with the dB SPL unit.
                if (kneePoint == int.MaxValue)
                    values.Add("- " + Resource.textDBSPL);
                else
                    values.Add(kneePoint.ToString() + " " + Resource.textDBSPL);
            }

            if (Compare(printInfo, HITPrintTable.Resolution))
            {
                labels.Add(Resource.textResolution);
                values.Add(resolution.ToString() + " " + Resource.textDBSPL);
            }

            if (Compare(printInfo, HITPrintTable.SweepSpeed))
            {
                labels.Add(Resource.textSweepSpeed);
                values.Add(sweepSpeed.ToString() + " " + Resource.textDbSplSec);
            }

            // The rows specific to this test come first, and the base appends its rows after them.
            base.GetCurveInformation(printInfo, labels, values);

        }
        /// <summary>
        /// Update the settings from the test setup
        /// </summary>
        /// <param name="testSetup"></param>
        public override void ReReadSettings(TestSetup testSetup)
        {
            base.ReReadSettings(testSetup);

            // The cast throws InvalidCastException for any setup that is not a
            // TestSetupInputOutput; by then the base settings have already been updated.
            TestSetupInputOutput setup = (TestSetupInputOutput)testSetup;
            frequency = setup.StimulusFrequency;
            resolution = setup.StimulusResolution;
            sweepSpeed = setup.SweepSpeed;
        }
        /// <summary>
        /// Returns the description for the curve(exluding name of patient,clinic and time of test
        /// </summary>
        public override string CurveDescription
        {
            get
            {
                // Builds three lines: the test name, the curve handle (print order, frequency or
                // stimulus name) and the comment, which starts on its own line after its label.
                string TextTestName = Resource.textTestName + ": " + Settings.TestName;
                string TextCurveHandle = CurveHandleString;
                string TextCurveComment = Resource.textCurveComment + ": \n" + CurveComment;

                return TextTestName + "\n" + TextCurveHandle + "\n" + TextCurveComment;
            }
        }
        /// <summary>
        /// Manage the Addpoint for this test type (Adds gain value for each point)
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(XYPoint point, bool addgain, bool addspl)
        {
            // Either list can be fed alone. addspl passes the raw point to the base AddPoint, and
            // addgain stores the gain point, e.g. (70, 95) gives (70, 25). With both flags false
            // nothing is stored.
            if (addspl)
                base.AddPoint(point);

            if (addgain)
                gainValues.Add(new XYPoint(point.X, point.Y - point.X));
        }

        /// <summary>
        /// Always feeds both the base and the gain list, the same as the two-flag overload with
        /// both flags true.
        /// </summary>
        public override void AddPoint(XYPoint point)
        {
            base.AddPoint(point);
            gainValues.Add(new XYPoint(point.X, point.Y - point.X));
        }
        #endregion
    }
}
