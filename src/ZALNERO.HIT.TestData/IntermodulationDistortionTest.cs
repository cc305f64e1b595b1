/*
 * Holds one intermodulation distortion result: a stimulus frequency and three distortion
 * percentages for total, second and third order. AddPoint or LoadData fill them in; until then the
 * distortion values stay at -1, which FormatDistotion prints as a dash, and a frequency of 0
 * prints as a dash in GetCurveInformation. ReReadSettings takes the frequency and input level from
 * the test setup. SaveData writes the shared settings through AddDataSettings followed by a
 * DistortionPoint element, which LoadData reads back when it is present.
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
    /// Class for the Distortion test
    /// </summary>
	public class IntermodulationDistortionTest : TestData
    {
        #region private storage
        private int frequency;                    // Stimulus frequency in Hertz
        /// <summary>
        /// -1 marks a value not yet measured; FormatDistotion prints any negative value as "- %".
        /// </summary>
        private double distortionTotal = -1;     // Distortion total spectrum
        private double distortion2 = -1;          // Distortion 2. harmonic
        private double distortion3 = -1;          // Distortion 3. harmonic
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs storage of DistortionTest data.
        /// </summary>
        /// <param name="setup"> Testsetup to use</param>
        /// <param name="side"> <see cref="EarSide"/></param>
        /// <param name="inputLevel"> Input level in dBSPL</param>
        /// <param name = "battery">Battery </param>
        public IntermodulationDistortionTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
            : base(setup, side, inputLevel, battery, readOnly)
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Stores the values of a measured distortion point
        /// <param name="point"></param>
        /// </summary>
        public void AddPoint(DistortionPoint point)
        {
            // Each call overwrites the stored values, so only the last point is kept. The cast
            // truncates toward zero, e.g. 999.9 becomes 999.
            frequency = (int) point.Frequency;
            DistortionTotal = point.DistortionTotal;
            Distortion2 = point.Distortion2;
            Distortion3 = point.Distortion3;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Total distortion in %
        /// </summary>
        public double DistortionTotal
        {
            get { return distortionTotal; }
            set { distortionTotal = value; }
        }
        /// <summary>
        /// Distortion of 2. order in %
        /// </summary>
        public double Distortion2
        {
            get { return distortion2; }
            set { distortion2 = value; }
        }
        /// <summary>
        /// Distortion of 3. order in %
        /// </summary>
        public double Distortion3
        {
            get { return distortion3; }
            set { distortion3 = value; }
        }
        /// <summary>
        /// The stimulus frequency in Hertz
        /// </summary>
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
        #endregion

        #region interface methods
        /// <summary>
        /// Get measurement for the curve
        /// </summary>
        /// <param name="printInfo"></param>
        /// <param name="labels"></param>
        /// <param name="values"></param>
        public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            if (Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Resource.textInputLevel);
                values.Add(this.InputLevel.ToString() + " " + Resource.textDB);
            }
            if (Compare(printInfo, HITPrintTable.Frequency))
            {
                labels.Add(Resource.textFrequency);
                // A frequency of 0, as set by ReReadSettings when the setup has no frequency
                // limits, is shown as a dash.
                if (frequency == 0)
                    values.Add("- " + Resource.textHz);
                else
                    values.Add(this.frequency.ToString() + " " + Resource.textHz);
            }
            // The three distortion rows are always added together, each formatted by
            // FormatDistotion.
            if (Compare(printInfo, HITPrintTable.Distortion))
            {
                labels.Add(Resource.textThdAll);
                values.Add(FormatDistotion(distortionTotal));
                labels.Add(Resource.textThd2nd);
                values.Add(FormatDistotion(distortion2));
                labels.Add(Resource.textThd3rd);
                values.Add(FormatDistotion(distortion3));
            }
              

            base.GetCurveInformation(printInfo, labels, values); 
        }
        /// <summary>
        /// Formats the value with two decimals in the current culture, e.g. 0.456 gives "0.46 %";
        /// any negative value, such as the initial -1, gives "- %".
        /// </summary>
        private string FormatDistotion(double distotion)
        {
            if (distotion < 0.0)
                return "- %";
            return distotion.ToString("F2")+ " %";
        }
        /// <summary>
        /// Update the settings from the test setup
        /// </summary>
        /// <param name="testSetup"></param>
        public override void ReReadSettings(TestSetup testSetup)
        {
            base.ReReadSettings(testSetup);

            // The cast throws InvalidCastException for any other setup type. Only the first
            // frequency limit is used, and an empty list yields 0.
            TestSetupIntermodulationDistortion setup = (TestSetupIntermodulationDistortion)testSetup;
            if (setup.FrequencyLimits.Count == 0)
                this.frequency = 0;
            else
                this.frequency = setup.FrequencyLimits[0].Frequency;
            InputLevel = setup.InputLevel;
        }
        /// <summary>
        /// Returns the description for the curve(exluding name of patient,clinic and time of test
        /// </summary>
        public override string CurveDescription
        {
            get
            {
                string TextTestName = Resource.textTestName + ": " + Settings.TestName;
                string TextLevel;
                // The level line depends on the output type. dB SPL shows InputLevel directly;
                // mA/m divides it by ten and shows one decimal, e.g. 315 gives "31.5"; any other
                // type shows only the textTmfs text with no level.
                if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
                    TextLevel = Resource.textInputLevel + ": " + InputLevel + " " + Resource.textDB;
                else if (Settings.SignalOutput == SignalOutputTypes.mAm)
                {
                    double level = InputLevel / 10.0;
                    TextLevel = Resource.textInputLevel + ": " + level.ToString("F1") + " " + Resource.textMilliAmperePrMeter;
                }
                else
                    TextLevel = Resource.textTmfs;
                // Unlike GetCurveInformation, this line prints a frequency of 0 as "0" rather than
                // a dash.
                string TextFrequency = Resource.textFrequency + ": " + this.frequency.ToString() + " " + Resource.textHz;
                string TextCurveComment = Resource.textCurveComment + ": \n" + CurveComment;

                return TextTestName + "\n" + TextLevel + "\n" + TextFrequency + "\n" + TextCurveComment;
            }
        }

        /// <summary>
        /// Reads the distortion test data from the measured data element
        /// </summary>
        /// <param name="measuredDataElement"></param>
        /// <param name="recordingMethod"></param>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            // Reads the same shared settings, under the same element names, as
            // InputOutputTest.LoadData, but without frequency, resolution, sweep speed and
            // HideGainCurve.
            EarSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "EarSide").InnerText);
            BatterySimulatorType bt = new BatterySimulatorType();
            bt.Type = (BatterySimulatorTypes)Enum.Parse(typeof(BatterySimulatorTypes), XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryType").InnerText);
            // The custom battery fields are under Battery, where AddDataSettings writes them.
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
            // ReadValue is given the current stimulus type as its default.
            string stimulusTypeString = XmlHelper.ReadValue(measuredDataElement, "StimulusType", stimulusType.ToString());
            stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), stimulusTypeString);
            FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
            CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);
            string couplerTypeString = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
            couplerType = (CouplerType)Enum.Parse(typeof(CouplerType), couplerTypeString);
            CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null)
                HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);

            XYPoint tempPoint = new XYPoint();
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
                tempPoint.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
                tempPoint.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
            LabelCoordinates = tempPoint;

            // DistortionPoint is optional: without it, the frequency and distortion values keep
            // whatever they held before, such as -1 and the frequency from the setup.
            XmlElement el = XmlHelper.SelectSingleNode(measuredDataElement, "DistortionPoint");
            if (el != null)
            {
                // The frequency is written by SaveData with ToString and read back with int.Parse,
                // while the distortion values use XmlConvert in both directions.
                Frequency = int.Parse(XmlHelper.SelectSingleNode(el, "Frequency").InnerText);
                DistortionTotal = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "DistortionTotal").InnerText);
                Distortion2 = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "Distortion2").InnerText);
                Distortion3 = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "Distortion3").InnerText);
            }
        }
        /// <summary>
        /// Writes the settings and the distortion point of the test into the given element.
        /// </summary>
        /// <returns></returns>
        public override XmlElement SaveData(XmlElement root)
        {
            // AddDataSettings writes the shared settings; only the DistortionPoint element below
            // is specific to this test.
            AddDataSettings(root);

            // The element is always written, even while the values are still -1, and LoadData then
            // restores those -1 values unchanged.
            XmlElement distElement = XmlHelper.AddElement(root, "DistortionPoint");
            XmlHelper.AddElement(distElement, "Frequency", frequency.ToString());
            XmlHelper.AddElement(distElement, "DistortionTotal", XmlConvert.ToString(DistortionTotal));
            XmlHelper.AddElement(distElement, "Distortion2", XmlConvert.ToString(Distortion2));
            XmlHelper.AddElement(distElement, "Distortion3", XmlConvert.ToString(Distortion3));
            
            return root;
        }
        #endregion

    }
}
