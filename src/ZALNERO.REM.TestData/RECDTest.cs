using System;
using System.Xml;
using REMCommon;
using ZenveNo.FittingPrescription;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using ZenveNo.Logic.Tools;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.XmlTools;
using System.Xml.Serialization;


namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// The results of a RECD test.
    /// </summary>
    public class RECDTest : TestData
    {
        /// <summary>
        /// Null until set through AgeForCurvePrediction; nothing in this class assigns it
        /// otherwise.
        /// </summary>
        private Age age;
        /// <summary>
        /// Only the ear list has a setter, so it can be replaced by another list; coupler and
        /// predicted lists keep their instances for the object's lifetime.
        /// </summary>
        protected IList<XYPoint> listEarMeasurementData = new List<XYPoint>();
        protected IList<XYPoint> listCouplerMeasurementData = new List<XYPoint>();
        /// <summary>
        /// Filled only by LoadCalculatedData from a "Predicted" block; ClearMeasurementData does
        /// not empty it, and Clone gives the copy its own list.
        /// </summary>
        protected IList<XYPoint> listPredictedCurve = new List<XYPoint>();
        private bool showPredictedCurve = true;
        private RECDType recdType = RECDType.RECD;
        private CurveTypeFocused curveInFocus = CurveTypeFocused.Measured;

        /// <summary>
        /// Gets/sets age to be used in calculating the predicted curve.
        /// </summary>
        public Age AgeForCurvePrediction
        {
            get { return age; }
            set { age = value; }
        }

        /// <summary>
        /// Name: showPredictedCurve
        /// Desctiption: Boolean that describes whether a predicted curve should be shown
        ///              or not.
        /// </summary>
        public bool ShowPredictedCurve
        {
            get { return (showPredictedCurve); }
            set { showPredictedCurve = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="setup">The setup used to perform the test.</param>
        /// <param name="side">The side of tested ear.</param>
        /// <param name="inputLevel">The level played into the ear in dB SPL.</param>
        /// <param name="readOnly">True if created for viewing test results, false if created
        /// for performing a measurement.</param>
        public RECDTest(ZALNERO.REM.SettingsData.TestSetup setup, EarSide side, int inputLevel, bool readOnly) 
            : base(setup, side, inputLevel, readOnly)
        {
        }

        /// <summary>
        /// Specific to RECD curves.  Indicates which curve is being focused on when 
        /// creating plots and getting curve info.
        /// </summary>
        public CurveTypeFocused CurveInFocus
        {
            get { return curveInFocus; }
            set { curveInFocus = value; }
        }

        /// <summary>
        /// Gets or sets the type of RECD curve being dealt with.
        /// </summary>
        public RECDType RECDType
        {
            get { return recdType; }
            set { recdType = value; }
        }

        #region Helper methods
        /// <summary>
        /// Gets a list of all the information about the test that is shown in the
        /// left side information box of the plot.
        /// </summary>
        /// <param name="labels">List of parameter that should be shown in gray.</param>
        /// <param name="values">List of parameters accompanying the labels that should 
        //  be shown in black.</param>
        public override void GetCurveInformation(List<string> labels, List<string> values)
        {
            // First, all information about the recorded method.
            string sweepRecordingMethod = REMUtility.RecordingMethodsToString(
                testSetup.RecordingMethod);

            labels.Add(REMCommon.Properties.Resource.textCurveType);
            if (REMUtility.RecordingType(testSetup.StimulusType) == RecordingType.Sweep)
            {
                values.Add(REMCommon.Properties.Resource.textSweep + " " +
                    sweepRecordingMethod + " " + REMCommon.Properties.Resource.textOctaveShort);
            }
            else
                if (testSetup.RecordingMethod != RecordingMethod.FFT)
                {
                    values.Add(REMCommon.Properties.Resource.textFFT + " " +
                        sweepRecordingMethod + " " + REMCommon.Properties.Resource.textOctaveShort);
                }
                else
                    values.Add(sweepRecordingMethod);

            // The stimulus used.
            labels.Add(REMCommon.Properties.Resource.textStimulus);
            values.Add(StimulusTypeDictionary.GetStimulusTypeText(stimulusType));

            // Focus dependent on focused curve.
            labels.Add(REMCommon.Properties.Resource.textCoupler);
			// The resource manager is set before any EnumWrapper<CouplerType> text is built, so
			// the coupler name comes from REMCommon resources.
			EnumWrapper<CouplerType>.SetResourceManager(REMCommon.Properties.Resource.ResourceManager);
			// With the RE curve in focus the coupler is always reported as 2cc IEC 126, whatever
			// coupler the setup holds.
			if (curveInFocus == CurveTypeFocused.Ear)
            {
                values.Add(REMCommon.Properties.Resource.CouplerType_Coupler_2ccIEC126);
            }
            else
            {
                // Casts testSetup to TestSetupRECD; a setup of another type makes this throw
                // InvalidCastException.
                values.Add((new EnumWrapper<CouplerType>(((ZALNERO.REM.SettingsData.TestSetupRECD)
                    testSetup).CouplerUsed)).ToString());
            }

            // Focus dependent on focused curve.
            labels.Add(REMCommon.Properties.Resource.textRecordedMethod);
            // The RE curve is always labelled as predicted, even when the test itself was
            // measured.
            if ((curveInFocus == CurveTypeFocused.Ear))
            {
                values.Add(REMUtility.CurveRecordedMethodToString(RecordedMethod.Predicted));
            }
            else
            {
                values.Add(REMUtility.CurveRecordedMethodToString(recordedMethod));
            }

            // Figure out where the measurement comes from.  The two options at this time
            // are either a SPL probe or an insitu measurement.
            if (recordedMethod != RecordedMethod.Predicted)
            {
                labels.Add(REMCommon.Properties.Resource.textMeasuringTransducer);
                // The same TestSetupRECD cast applies here.
                if (((ZALNERO.REM.SettingsData.TestSetupRECD)testSetup).UseSPLProbe)
                {
                    values.Add(REMCommon.Properties.Resource.textSPLProbe);
                }
                else
                    values.Add(REMCommon.Properties.Resource.textInsitu);

            }

            // Assigns the CurveComment property back to its field, so whatever the property getter
            // returns is stored before the caller reads it.
            curveComment = this.CurveComment;
        }


        /// <summary>
        /// Gets a list of all the information about the test that is printed with the
        /// curve.
        /// </summary>
        /// <param name="printInfo">Which information is supposed to be printed.</param>
        /// <param name="labels">List of parameter that should be shown in gray.
        /// <param name="values">List of parameters accompanying the labels that should 
        //  be shown in black.</param>
        public override void GetCurveInformationForPrint(REMPrintTable printInfo, 
            out List<string> labels, out List<string> values, PercentileAnalysisDataDynamicCompressionRatio dataDynamicCompressionRatio)
        {
            List<string> tmpLabel = new List<string>();
            List<string> tmpValue = new List<string>();
            string tmpString;

            // With neither measured nor predicted points, both out lists come back empty rather
            // than null.
            if ((MeasurementData.Count == 0) && (PredictedCurve.Count == 0))
            {
                labels = tmpLabel;
                values = tmpValue;
                return;
            }

            // The ear side pair is always written first, ahead of every optional row picked by
            // printInfo.
            tmpLabel.Add(Properties.Resources.textL_R);
            switch (this.EarSide)
            {
                case EarSide.Left: tmpValue.Add(Properties.Resources.textLeftAcronym);
                    break;
                case EarSide.Right: tmpValue.Add(Properties.Resources.textRightAcronym);
                    break;
                // An unknown side prints the L/R label text itself as its value.
                default: tmpValue.Add(Properties.Resources.textL_R);
                    break;
            }

            if (TestData.Compare(printInfo, REMPrintTable.Name))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textCurveType);
                tmpValue.Add(Settings.TestName);
            }

            if (TestData.Compare(printInfo, REMPrintTable.SmoothingIndex))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textSmoothingIndex);
                tmpValue.Add(smoothingIndex.ToString());
            }

            if (TestData.Compare(printInfo, REMPrintTable.RecordedMethod))
            {
                // Negotiating the standard curves recorded method.               
                tmpLabel.Add(REMCommon.Properties.Resource.textRecordedMethod);
                // No measured points means only a predicted curve can be printed, so the recorded
                // method reads as predicted.
                if (MeasurementData.Count == 0)
                {
                    tmpValue.Add(REMUtility.CurveRecordedMethodToString(RecordedMethod.Predicted));
                }
                else
                {

                    tmpString = REMUtility.RecordingMethodsToString(testSetup.RecordingMethod);
                    // Only standard time recording prints the method name alone; every other
                    // method is worded as a sweep with an octave suffix.
                    if (testSetup.RecordingMethod == RecordingMethod.FFT)
                        tmpValue.Add(tmpString);
                    else
                        tmpValue.Add(REMCommon.Properties.Resource.textSweep + " " +
                            tmpString + " " + REMCommon.Properties.Resource.textOctaveShort);
                }
            }

            if (TestData.Compare(printInfo, REMPrintTable.InputLevel))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textInputLevel);
                tmpValue.Add(InputLevel + " " + REMCommon.Properties.Resource.textDB);
            }

            if (TestData.Compare(printInfo, REMPrintTable.StimulusType))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textStimulus);
                tmpValue.Add(StimulusTypeDictionary.GetStimulusTypeText(stimulusType));
            }

            if (TestData.Compare(printInfo, REMPrintTable.Frequency))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textFrequency);
                // The frequency row is printed with an empty value so its label stays in the
                // table.
                tmpValue.Add("");
            }

            if (TestData.Compare(printInfo, REMPrintTable.MeasuredIn))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textMeasuredIn);
                if (couplerType == CouplerType.Coupler_RealEar)
                {
                    tmpValue.Add(REMCommon.Properties.Resource.CouplerType_Coupler_RealEar);
                }
                else
                    tmpValue.Add(REMCommon.Properties.Resource.textCoupler);
            }

            if (TestData.Compare(printInfo, REMPrintTable.CouplerType))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textCouplerType);
				EnumWrapper<CouplerType>.SetResourceManager(REMCommon.Properties.Resource.ResourceManager);
                tmpValue.Add((new EnumWrapper<CouplerType>(couplerType)).ToString());
            }

            if (TestData.Compare(printInfo, REMPrintTable.CrestFactor))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textCrestFactor);
                // A crest factor is printed only for FFT stimuli; -1 marks a value that was never
                // set and prints blank. For example 3.456 prints as "3.46".
                if ((REMUtility.RecordingType(stimulusType) == RecordingType.FFT) && 
                    (crestFactor != -1d))
                {
                    tmpValue.Add(crestFactor.ToString("0.00"));
                }
                else
                {
                    tmpValue.Add("");
                }
            }

            if (TestData.Compare(printInfo, REMPrintTable.DynamicCompressionRatioPercentiles))
            {
                GetCurveInformationDynamicCompressionRatioForPrint(tmpLabel, tmpValue, dataDynamicCompressionRatio, true);
            }

            if (TestData.Compare(printInfo, REMPrintTable.Comments))
            {
                tmpLabel.Add(REMCommon.Properties.Resource.textCurveComment);
                // Newlines become spaces so the comment fits on one printed row.
                tmpString = curveComment.Replace("\n", " ");
                tmpValue.Add(tmpString);
            }

            labels = tmpLabel;
            values = tmpValue;
        }

        #endregion
        
        /// <summary>
        /// Gets the predicted curve points.
        /// </summary>
        public IList<XYPoint> PredictedCurve
        {
            get { return this.listPredictedCurve; }
        }

        /// <summary>
        /// Gets the points measured in a coupler.
        /// </summary>
        public IList<XYPoint> CouplerMeasurementData
        {
            get { return this.listCouplerMeasurementData; }
        }

        /// <summary>
        /// Gets/sets the points measured in the ear.
        /// </summary>
        public IList<XYPoint> EarMeasurementData
        {
            get { return this.listEarMeasurementData; }
            set { this.listEarMeasurementData = value; }
        }

        /// <summary>
        /// Gets or sets the Standard Curve Information
        /// </summary>
        public StandardCurve StandardCurveInformation { get; set; }

        /// <summary>
        /// Adds a point to the ear measurement data.
        /// </summary>
        /// <param name="point">The point that was measured.</param>
        public void AddEarPoint(XYPoint point)
        {
            // Read-only tests were created for viewing results, so adding points is refused.
            if (ReadOnly) 
                throw new InvalidOperationException("Only the actual session can change protocol setup.");

            this.listEarMeasurementData.Add(point);
        }

        /// <summary>
        /// Adds a point to the coupler measurement data.
        /// </summary>
        /// <param name="point">The point that was measured.</param>
        public void AddCouplerPoint(XYPoint point)
        {
            if (ReadOnly)
                throw new InvalidOperationException("Only the actual session can change protocol setup.");

            this.listCouplerMeasurementData.Add(point);
        }

        /// <summary>
        /// Gets the curve handle for a curve on the main window.
        /// </summary>
        /// <param name="earCurve">Returned string if handle represents a ear curve.</param>
        /// <param name="couplerCurve">Returned string if handle represents a coupler curve</param>
        /// <param name="difCurve">Returned string if handle represents a REG/REG predicted curve.</param>
        public void GetCurveHandleString(ref string earCurve, ref string couplerCurve, ref string difCurve)
        {
            // Each handle string is set only when its curve has data; otherwise the caller's value
            // passes through unchanged.
            if (this.listEarMeasurementData.Count > 0)
            {
                earCurve = REMCommon.Properties.Resource.textEar;
            }

            if (this.listCouplerMeasurementData.Count > 0)
            {
                couplerCurve = REMCommon.Properties.Resource.textCoupler;
            }

            if (this.recordedMethod == RecordedMethod.Predicted)
            {
                difCurve = REMCommon.Properties.Resource.textPredicted;
            }
            else
            {
                // The string "RECD" is not taken from the resources, so it is the same in every
                // language.
                difCurve = "RECD";
            }
        }

        /// <summary>
        /// Get the curve handle text.
        /// </summary>
        /// <returns>The curve handle text.</returns>
        public override string GetCurveHandleString()
        {
            if (this.recordedMethod == RecordedMethod.Predicted)
            {
                return (REMCommon.Properties.Resource.textPredicted);
            }
            else 
                if (this.recordedMethod == RecordedMethod.ManualyEntered)
                {
                    return ("RECD, " + REMCommon.Properties.Resource.textManualyEntered);
                }
                else
                    return ("RECD, " + REMCommon.Properties.Resource.textMeasured);
        }

        /// <summary>
        /// Tells what test group the test belongs to (electroacoustics, room acoustics, 
        /// occlusion, OAE).
        /// </summary>
        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.RECD;
        }

        /// <summary>
        /// Make a copy of the object.
        /// </summary>
        /// <returns>The copy.</returns>
        public override Object Clone()
        {
            // The ear, coupler and predicted lists are rebuilt for the copy; XYPoint is used as a struct
            // elsewhere here, so each point is copied by value.
            RECDTest copy = (RECDTest)base.Clone();
            XYPoint[] tmp = new XYPoint[listEarMeasurementData.Count];
            listEarMeasurementData.CopyTo(tmp, 0);
            copy.listEarMeasurementData = new List<XYPoint>();
            for (int i = 0; i < tmp.Length; i++)
                copy.listEarMeasurementData.Add(tmp[i]);

            tmp = new XYPoint[listCouplerMeasurementData.Count];
            listCouplerMeasurementData.CopyTo(tmp, 0);
            copy.listCouplerMeasurementData = new List<XYPoint>();
            for (int i = 0; i < tmp.Length; i++)
                copy.listCouplerMeasurementData.Add(tmp[i]);

            copy.listPredictedCurve = new List<XYPoint>(listPredictedCurve);

            return copy;
        }

        /// <summary>
        /// Load information about calculated data.
        /// </summary>
        /// <param name="calculatedDataElement">XML describing the calculated 
        /// data.</param>
        protected override void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            // The files are always read and written with en-us number formats, so "1.5" loads the
            // same on a system whose decimal separator is a comma.
            CultureInfo elGR = new CultureInfo("en-us");

            string dataOrigin = XmlHelper.SelectSingleNode(calculatedDataElement, 
                "DataOrigin").InnerText;
            XmlNodeList xyDataList = 
                XmlHelper.SelectNodes(calculatedDataElement, "XYData");
            // A DataOrigin with an unexpected name falls back to the ear list.
            IList<XYPoint> data = this.EarMeasurementData;
            if (dataOrigin == "Ear")
            {
                data = this.EarMeasurementData;
            }

            if (dataOrigin == "Coupler")
            {
                data = this.listCouplerMeasurementData;
            }

            if (dataOrigin == "Predicted")
            {
                data = this.listPredictedCurve;
            }

            // A block without LabelCoordinates leaves labelCoordinates as it was, so the last
            // block that has them wins.
            if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
            {
                XmlElement el = (XmlElement)XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");
                XYPoint point = new XYPoint();
                point.X = Double.Parse(XmlHelper.SelectSingleNode(el, "X").InnerText, elGR);
                point.Y = Double.Parse(XmlHelper.SelectSingleNode(el, "Y").InnerText, elGR);
                labelCoordinates = point;
            }

            foreach (XmlElement el in xyDataList)
            {
                XYPoint point = new XYPoint();
                point.X = Double.Parse(XmlHelper.SelectSingleNode(el, "X").InnerText, elGR);
                point.Y = Double.Parse(XmlHelper.SelectSingleNode(el, "Y").InnerText, elGR);
                // Points are appended, not substituted, so loading into a test that already has
                // data adds to it.
                data.Add(point);
            }
        }

        /// <summary>
        /// Loads the proper standard curve information.
        /// </summary>
        /// <param name="standardCurve">The standard curve being used.</param>
        /// <remarks>This function looks for the standard curves based on the angle
        /// selected and the  standard curve mapping to find the proper file from which
        /// to grab the standard curve data.</remarks>
        public override void LoadStandardCurve(StandardCurve standardCurve)
        {
            string fileAngle;
            XmlDocument standardCurveSource = new XmlDocument();
            // Setting XmlResolver to null stops the document from resolving external entities or a
            // DTD while loading.
            standardCurveSource.XmlResolver = null;
            try
            {
                //Open the standard curve file based on azimuth angle.
                standardCurveSource.Load(ZALNERO.REM.SettingsData.GeneralSettings.Instance.ApplicationDataPath + @"\Rem\RECDStandardCurves.xml");

                //Find out which standard curve needs to be loaded.
                if (standardCurve.AzimuthAngle == AzimuthAngle.Zero)
                {
                    fileAngle = "0";
                }
                else
                {
                    fileAngle = "45";
                }               
            }
            catch (System.IO.FileNotFoundException)
            {
                throw;
            }

            XmlNodeList xyData;
            string resultPath;
            // Every age except Adult uses the 0-6 months curve.
            switch (standardCurve.Age)
            {
                case Age.Adult:
                    resultPath = "/REURStandardCurves/Standard[@Name='Oticon']" +
                        "/Curve[@Angle='" + fileAngle + "']/Age[@AgeInterval='Adult']/Point";
                    break;
                default:
                    resultPath = "/REURStandardCurves/Standard[@Name='Oticon']" +
                        "/Curve[@Angle='" + fileAngle + "']/Age[@AgeInterval='0-6 months']/Point";
                    break;
            }

            xyData = XmlHelper.SelectNodes(standardCurveSource.DocumentElement, resultPath);

            // An empty result means the file has no matching curve, and this is raised before the
            // existing data is cleared, so the old curve is kept.
            if (xyData.Count == 0)
            {
                throw new ApplicationException("The standard curve was not properly initialized. No data found");
            }

            try
            {
                this.listMeasurementData.Clear();
                foreach (XmlElement el in xyData)
                {
                    string x, y;
                    XYPoint point;
                    x = XmlHelper.SelectSingleNode(el, "Frequency").InnerText;
                    y = XmlHelper.SelectSingleNode(el, "Level").InnerText;
                    // XmlConvert reads culture-independent numbers, matching the invariant format
                    // of the reference file.
                    point.X = System.Xml.XmlConvert.ToDouble(x);
                    point.Y = System.Xml.XmlConvert.ToDouble(y);
                    listMeasurementData.Add(point);
                }
            }
            catch (ApplicationException)
            {
                throw;
            }
        }
        /// <summary>
        /// Clears all the measurement data.
        /// </summary>
        public override void ClearMeasurementData()
        {
            // Predicted points are kept; only the measured lists are emptied.
            this.listMeasurementData.Clear();
            this.listEarMeasurementData.Clear();
            this.listCouplerMeasurementData.Clear();
        }

        /// <summary>
        /// Saves the calculated data.
        /// </summary>
        /// <param name="measuredDataElement">The XML element to which to save the
        /// calculated data.</param>
        public override void SaveCalculatedData(System.Xml.XmlElement measuredDataElement)
        {
            CultureInfo elGR = new CultureInfo("en-us");

            XmlElement calculatedDataElement = 
                XmlHelper.AddElement(measuredDataElement, "Calculated");
            // The ear block is written first and is the only one that carries LabelCoordinates, so
            // a reload takes them from here.
            XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "Ear");
            XmlElement coordinateElement = XmlHelper.AddElement(calculatedDataElement, 
                "LabelCoordinates");
            XmlHelper.AddElement(coordinateElement, "X", labelCoordinates.X.ToString(elGR));
            XmlHelper.AddElement(coordinateElement, "Y", labelCoordinates.Y.ToString(elGR));

            foreach (XYPoint point in this.EarMeasurementData)
            {
                XmlElement pointElement = 
                    XmlHelper.AddElement(calculatedDataElement, "XYData");
                XmlHelper.AddElement(pointElement, "X", point.X.ToString(elGR));
                XmlHelper.AddElement(pointElement, "Y", point.Y.ToString(elGR));
            }
            
            // The coupler and predicted blocks are always written, even when empty, and each comes
            // back through LoadCalculatedData by its DataOrigin.
            calculatedDataElement = 
                XmlHelper.AddElement(measuredDataElement, "Calculated");
            XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "Coupler");
            foreach (XYPoint point in this.CouplerMeasurementData)
            {
                XmlElement pointElement = 
                    XmlHelper.AddElement(calculatedDataElement, "XYData");
                XmlHelper.AddElement(pointElement, "X", point.X.ToString(elGR));
                XmlHelper.AddElement(pointElement, "Y", point.Y.ToString(elGR));
            }

            calculatedDataElement = 
                XmlHelper.AddElement(measuredDataElement, "Calculated");
            XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "Predicted");
            foreach (XYPoint point in this.PredictedCurve)
            {
                XmlElement pointElement = 
                    XmlHelper.AddElement(calculatedDataElement, "XYData");
                XmlHelper.AddElement(pointElement, "X", point.X.ToString(elGR));
                XmlHelper.AddElement(pointElement, "Y", point.Y.ToString(elGR));
            }
        }

        /// <summary>
        /// Save data to a XML element.
        /// </summary>
        /// <param name="root">The XML element where the data is saved.</param>
        /// <returns>The XML element.</returns>
        public override XmlElement SaveData(XmlElement root) 
        {
            XmlElement el = base.SaveData(root);

			XmlHelper.AddElement(el, "RECDType", recdType.ToString());

            return el;
        }

        /// <summary>
        /// Load data from a XML element.
        /// </summary>
        /// <param name="root">The XML element from where the data is loaded.</param>
        /// <param name="recordingMethod">The recording method of this test.</param>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            base.LoadData(measuredDataElement, recordingMethod);

			// Files without a RECDType element load as plain RECD; an unknown name makes
			// Enum.Parse throw ArgumentException.
			if (XmlHelper.SelectSingleNode(measuredDataElement, "RECDType") != null)
			{
				this.recdType = (RECDType)Enum.Parse(typeof(RECDType),
					XmlHelper.SelectSingleNode(measuredDataElement, "RECDType").InnerText);
			}
			else
				this.recdType = RECDType.RECD;
        }
    }
}
