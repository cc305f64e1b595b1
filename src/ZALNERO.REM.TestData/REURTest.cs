/*
 * Models a test reported in the response group whose editable data is gain, kept apart from the
 * response points in the base measurement list. LoadStandardCurve fills the response points from a
 * standard-curve file, choosing by azimuth angle and age. Gain points travel through the same
 * Calculated/XYData/LabelCoordinates XML shape on save and load. Manual entry works only on gain:
 * SetManualDataGain replaces the gain, empties the response and marks the curve manually entered.
 * After that, GetEditDataGain returns the gain as stored instead of interpolating it. Clone
 * rebuilds both point lists so that a copy can be edited without touching the original.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Xml;
using System.IO;
using ZenveNo.XmlTools;
using ZALNERO.REM.SettingsData;
using REMCommon;
using ZenveNo.FittingPrescription;
using System.Globalization;

namespace ZALNERO.REM.TestData
{
    //Concepts used for curve prediction:
    //prediction method
    //Age
    //HeadOrietation also known as azimuth angle
    //Level

    public class REURTest : TestData, ISupportsGainData
    {
        private Age age;
        /// <summary>
        /// Head orientation for curve prediction starts at AzimuthAngle.Zero until it is set.
        /// </summary>
        private AzimuthAngle headOrienttation = AzimuthAngle.Zero;
        private IList<XYPoint> reurGainValues = new List<XYPoint>();

        public REURTest(TestSetup setup, EarSide side, int inputLevel, bool readOnly)
            : base(setup, side, inputLevel, readOnly)
        { }

        public REMCommon.StandardCurve StandardCurveInformation { get; set; }
        public Age AgeForCurvePrediction
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
            }
        }
        public AzimuthAngle HeadOrientationForCurvePrediction
        {
            get
            {
                return headOrienttation;
            }
            set
            {
                headOrienttation = value;
            }
        }

        public override string GetCurveHandleString()
        {
            // Predicted curves are labelled with the localized "predicted" text. Others use the
            // input level, for example 65 gives "65 " followed by the localized dB text.
            if( recordedMethod == RecordedMethod.Predicted )
                return REMCommon.Properties.Resource.textPredicted;
            return inputLevel.ToString() + " " + REMCommon.Properties.Resource.textDB;
        }

        public override void ClearMeasurementData()
        {
            // Both the response points and the separately held gain points are cleared.
            listMeasurementData.Clear();
            reurGainValues.Clear();
        }



        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.Response;
        }

        public override void LoadStandardCurve(REMCommon.StandardCurve standardCurve)
        {
            string angle;
            XmlDocument document = new XmlDocument();
            // A null resolver stops the loader from fetching external resources, such as DTDs,
            // that the file refers to.
            document.XmlResolver = null;
            try
            {
                document.Load(GeneralSettings.Instance.ApplicationDataPath + "\\Rem\\REURStandardCurves.xml");
                // The azimuth maps to the Angle attribute: Zero to "0", FortyFive to "45", and any
                // other value to "90".
                if (standardCurve.AzimuthAngle == AzimuthAngle.Zero)
                    angle = "0";
                else if (standardCurve.AzimuthAngle == AzimuthAngle.FortyFive)
                    angle = "45";
                else
                    angle = "90";
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            XmlNodeList nodes;
            // Only Age.Adult selects the adult points. Every other age uses the "0-6 months"
            // interval.
            if (standardCurve.Age == Age.Adult)
            {
                nodes = XmlHelper.SelectNodes(document.DocumentElement,
                    "/REURStandardCurves/Standard[@Name='Oticon']/Curve[@Angle='" + angle + "']/Age[@AgeInterval='Adult']/Point");
            }
            else
            {
                nodes = XmlHelper.SelectNodes(document.DocumentElement,
                    "/REURStandardCurves/Standard[@Name='Oticon']/Curve[@Angle='" + angle + "']/Age[@AgeInterval='0-6 months']/Point");
            }
            // A selection that finds no points, whether because of the standard, angle or age,
            // raises an error instead of leaving an empty curve.
            if (nodes.Count == 0)
            {
                throw new ApplicationException("The standard curve was not properly initialized");
            }
            try
            {
                // The standard curve replaces whatever response points the test held.
                listMeasurementData.Clear();
                foreach (XmlElement xmlElementMeasurementData in nodes)
                {
                    string stringX = XmlHelper.SelectSingleNode(xmlElementMeasurementData, "Frequency").InnerText;
                    string stringY = XmlHelper.SelectSingleNode(xmlElementMeasurementData, "Level").InnerText;
                    XYPoint point;
                    point.X = XmlConvert.ToDouble(stringX);
                    // Stored levels are offsets from the input level, for example a stored Level
                    // of 3.5 at input level 65 gives Y = 68.5.
                    point.Y = XmlConvert.ToDouble(stringY) + InputLevel;
                    listMeasurementData.Add(point);
                }
            }
            catch (ApplicationException)
            {
                throw;
            }
        }
        protected override void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            // Parsing with en-us keeps '.' as the decimal separator whatever the machine culture
            // is, which matches the invariant text XmlConvert.ToString writes on save.
            CultureInfo cultureInfo = new CultureInfo("en-us");
            string dataOrigin = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;
            XmlNodeList nodes = XmlHelper.SelectNodes(calculatedDataElement, "XYData");
            // Only "GainValue" data is read, and its points are appended to reurGainValues.
            if (dataOrigin == "GainValue")
            {
                foreach (XmlElement xmlElementMeasuredData in nodes)
                {
                    XYPoint point = new XYPoint();
                    point.X = double.Parse(XmlHelper.SelectSingleNode(xmlElementMeasuredData, "X").InnerText, cultureInfo);
                    point.Y = double.Parse(XmlHelper.SelectSingleNode(xmlElementMeasuredData, "Y").InnerText, cultureInfo);
                    reurGainValues.Add(point);
                }
            }
            if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
            {
                XmlElement labelCoordinatesElement = XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");
                XYPoint labelCoordinates = new XYPoint();
                labelCoordinates.X = double.Parse(XmlHelper.SelectSingleNode(labelCoordinatesElement, "X").InnerText, cultureInfo);
                labelCoordinates.Y = double.Parse(XmlHelper.SelectSingleNode(labelCoordinatesElement, "Y").InnerText, cultureInfo);
                LabelGainCoordinates = labelCoordinates;
            }
        }

        public override void SaveCalculatedData(XmlElement measuredDataElement)
        {
            // With no gain points no Calculated element is written. When points exist, the label
            // coordinates are written too, even if they were never set.
            if (reurGainValues.Count > 0)
            {
                XmlElement calculatedDataElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
                XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "GainValue");
                foreach (XYPoint point in reurGainValues)
                {
                    XmlElement calcDataElement = XmlHelper.AddElement(calculatedDataElement, "XYData");
                    XmlHelper.AddElement(calcDataElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(calcDataElement, "Y", XmlConvert.ToString(point.Y));
                }
                XmlElement labelCoordinates = XmlHelper.AddElement(calculatedDataElement, "LabelCoordinates");
                XmlHelper.AddElement(labelCoordinates, "X", XmlConvert.ToString(LabelGainCoordinates.X));
                XmlHelper.AddElement(labelCoordinates, "Y", XmlConvert.ToString(LabelGainCoordinates.Y));
            }
        }

        public override object Clone()
        {
            // MemberwiseClone copies fields shallowly, so both point lists are rebuilt below to
            // keep the clone's edits off the original. XYPoint is a struct, so each point is
            // copied by value.
            REURTest clonedObject = MemberwiseClone() as REURTest;

            XYPoint[] values = new XYPoint[listMeasurementData.Count];
            listMeasurementData.CopyTo(values, 0);

            clonedObject.listMeasurementData = new List<XYPoint>();

            for (int i = 0; i < values.Length; i++)
            {
                clonedObject.listMeasurementData.Add(values[i]);
            }

            values = new XYPoint[reurGainValues.Count];
            reurGainValues.CopyTo(values, 0);
            clonedObject.reurGainValues = new List<XYPoint>();

            for (int i = 0; i < values.Length; i++)
            {
                clonedObject.reurGainValues.Add(values[i]);
            }
            return clonedObject;
        }

        public IList<XYPoint> GetEditDataGain(int[] intensities)
        {
            // Gain that was predicted or manually entered, or any recording that is not FFT, is
            // returned as stored. Only FFT gain is passed through Interpolate at the requested
            // intensities.
            if (recordedMethod == RecordedMethod.Predicted ||
                recordedMethod == RecordedMethod.ManualyEntered ||
                REMUtility.RecordingType(Settings.StimulusType) != RecordingType.FFT)
                return GainData;
            return Interpolate(GainData, intensities);
        }

        public override IList<XYPoint> GetEditData(int[] intensities)
        {
            // The response of this test cannot be edited by hand. Callers work on the gain through
            // GetEditDataGain and SetManualDataGain.
            throw new Exception("Response cannot be changed manually for REUR");
        }

        public void SetManualDataGain(IList<XYPoint> list)
        {
            // The input is copied first because it may be GainData itself, which the next line
            // clears.
            List<XYPoint> points = new List<XYPoint>(list);
            GainData.Clear();
            foreach (XYPoint point in points)
                GainData.Add(point);
            // The response points are dropped and the method is set to ManualyEntered, so
            // GetEditDataGain then returns the gain exactly as entered.
            MeasurementData.Clear();
            CurveRecordedMethod = RecordedMethod.ManualyEntered;
        }

        public override void SetManualData(IList<XYPoint> list)
        {
            // Only gain can be set by hand, through SetManualDataGain.
            throw new Exception("Response cannot be set manually for REUR");
        }

        public IList<XYPoint> GainData
        {
            get
            {
                return reurGainValues;
            }
            set
            {
                reurGainValues = value;
            }
        }

        public XYPoint LabelGainCoordinates { get; set; }
    }
}
