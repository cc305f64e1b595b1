/*
 * Holds the result of one harmonic distortion measurement at a single frequency and turns it into
 * print rows, curve labels and XML. A measurement arrives through AddPoint, which sets the
 * frequency, the total distortion and the 2nd and 3rd harmonic as percentages. It can also arrive
 * through AddPointdB, which sets the 2nd and 3rd harmonic as whole decibels. The value -1 marks a
 * distortion field that has not been filled, and the formatters print "-" for any negative value.
 * ReReadSettings takes the frequency and input level from the first frequency limit of the setup,
 * and SaveData and LoadData write and read the same DistortionPoint element names, with the two dB
 * elements optional on load.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZenveNo.CommonTools;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// The InputLevel used here is an integer; under mA/m output each text builder divides it by
    /// 10, so a stored 315 shows as 31.5.
    /// </summary>
    public class HarmonicDistortionTest : TestData
    {
        /// <summary>
        /// Zero until set; the print table shows zero as "- Hz".
        /// </summary>
        private int frequency;
        /// <summary>
        /// Percent values start at -1, so FormatDistotion prints "-" until AddPoint or LoadData
        /// fills them.
        /// </summary>
        private double thd = -1;
        private double harmonic_2 = -1;
        private double harmonic_3 = -1;
        /// <summary>
        /// Decibel values also start at -1; GetCurveInformation prints them instead of the percent
        /// values only when both are above -1, so zero counts as measured.
        /// </summary>
        private int harmonic_2_dB = -1;
        private int harmonic_3_dB = -1;

        public HarmonicDistortionTest(TestSetup setup, EarSide side, int inputLevel,
            BatterySimulatorType battery, bool readOnly)
            : base(setup, side, inputLevel, battery, readOnly)
        {
        }

        #region propertys
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public double HarmonicDistortion
        {
            get { return thd; }
            set { thd = value; }
        }

        public double HarmonicDistortion_2
        {
            get { return harmonic_2; }
            set { harmonic_2 = value; }
        }

        public double HarmonicDistortion_3
        {
            get { return harmonic_3; }
            set { harmonic_3 = value; }
        }

        public int HarmonicDistortion_2_dB
        {
            get { return harmonic_2_dB; }
            set { harmonic_2_dB = value; }
        }

        public int HarmonicDistortion_3_dB
        {
            get { return harmonic_3_dB; }
            set { harmonic_3_dB = value; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Overwrites rather than accumulates: the int cast truncates the frequency toward zero, so
        /// 999.9 Hz is stored as 999, and the three distortion values are kept as percentages.
        /// </summary>
        public void AddPoint(DistortionPoint p)
        {
            frequency = (int)p.Frequency;
            thd = p.DistortionTotal;
            harmonic_2 = p.Distortion2;
            harmonic_3 = p.Distortion3;
        }

        /// <summary>
        /// Reads the same Distortion2 and Distortion3 members as AddPoint but stores them as whole
        /// decibels; Convert.ToInt32 rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4, a
        /// value of -0.6 rounds to -1 and then reads as unset, and NaN or out-of-range values throw
        /// OverflowException. Frequency and total distortion are left unchanged.
        /// </summary>
        public void AddPointdB(DistortionPoint p)
        {
            harmonic_2_dB = Convert.ToInt32(p.Distortion2);
            harmonic_3_dB = Convert.ToInt32(p.Distortion3);
        }
        #endregion

        #region Override propertys
        /// <summary>
        /// Gets label over the curve in curve graph
        /// </summary>
        public override string CurveHandleString
        {
            // A print order other than -1 replaces the level text, so curves are labelled by their
            // position; otherwise the label is the input level in the current output unit, or the
            // textTmfs resource for any other output type.
            get
            {
                if (printOrder != -1)
                    return printOrder.ToString();

                string input;
                if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
                {
                    input = InputLevel.ToString() + " " + Resource.textDB;
                }
                else if (Settings.SignalOutput == SignalOutputTypes.mAm)
                {
                    double level = InputLevel / 10.0; // one decimal
                    input = level.ToString("F1") + " " + Resource.textMilliAmperePrMeter;
                }
                else
                {
                    input = Resource.textTmfs;
                }
                return input;
            }
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Builds matching label and value rows, one entry in each list per row, adding only the
        /// groups that Compare selects from printInfo, in the order input level, frequency,
        /// distortion, then the base class rows.
        /// </summary>
        public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            // Unlike CurveHandleString, a zero input level prints as a dash followed by the unit.
            string input;
            if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
            {
                if (InputLevel == 0)
                {
                    input = "- " + Resource.textDB;
                }
                else
                {
                    input = InputLevel.ToString() + " " + Resource.textDB;
                }
            }
            else if (Settings.SignalOutput == SignalOutputTypes.mAm)
            {
                if (InputLevel == 0)
                {
                    input = "- " + Resource.textMilliAmperePrMeter;
                }
                else
                {
                    input = (InputLevel / 10.0).ToString("F1") + " " + Resource.textMilliAmperePrMeter;
                }
            }
            else
            {
                input = Resource.textTmfs;
            }


            if (Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Resource.textInputLevel);
                values.Add(input);
            }

            if (Compare(printInfo, HITPrintTable.Frequency))
            {
                labels.Add(Resource.textFrequency);
                if (frequency == 0)
                {
                    values.Add("- " + Resource.textHz);
                }
                else
                {
                    values.Add(frequency.ToString() + " " + Resource.textHz);
                }
            }

            if (Compare(printInfo, HITPrintTable.Distortion))
            {
                labels.Add(Resource.textThdAll);
                values.Add(FormatDistotion(thd));
                // Both dB values must be set to use them; if only one is, both harmonics fall back
                // to percent, so a 2nd harmonic of 40 dB with a 3rd of -1 prints the percent
                // values.
                if (harmonic_2_dB > -1 && harmonic_3_dB > -1)
                {
                    labels.Add(Resource.textThd2nd);
                    values.Add(FormatDistotiondB(harmonic_2_dB));
                    labels.Add(Resource.textThd3rd);
                    values.Add(FormatDistotiondB(harmonic_3_dB));
                }
                else
                {
                    labels.Add(Resource.textThd2nd);
                    values.Add(FormatDistotion(harmonic_2));
                    labels.Add(Resource.textThd3rd);
                    values.Add(FormatDistotion(harmonic_3));
                }
            }

            base.GetCurveInformation(printInfo, labels, values);
        }

        /// <summary>
        /// Negative input, including the -1 sentinel, prints as a dash; otherwise the integer is
        /// followed by dB.
        /// </summary>
        private string FormatDistotiondB(int distotion)
        {
            if (distotion < 0)
            {
                return "-";
            }
            else
                return distotion.ToString() + " dB";
        }
        /// <summary>
        /// Same rule for percent values with two decimals, so 0.456 prints as 0.46 %; the decimal
        /// separator follows the current culture.
        /// </summary>
        private string FormatDistotion(double distotion)
        {
            if (distotion < 0)
            {
                return "-";
            }
            else
                return distotion.ToString("F2") + " %";
        }

        /// <summary>
        /// Resets the point to the first frequency limit of the setup; the cast throws
        /// InvalidCastException if the setup is not a TestSetupHarmonicDistortion. An empty limit
        /// list sets frequency and input level to zero, which the print table shows as dashes.
        /// </summary>
        public override void ReReadSettings(TestSetup testSetup)
        {
            base.ReReadSettings(testSetup);

            TestSetupHarmonicDistortion setup = (TestSetupHarmonicDistortion)testSetup;
            if (setup.FrequencyLimits.Count == 0)
            {
                this.frequency = 0;
                this.InputLevel = 0;
            }
            else
            {
                this.frequency = setup.FrequencyLimits[0].Frequency;
                // The field is assigned first, so the lookup uses the new frequency.
                this.InputLevel = setup.InputLevel(frequency);
            }
        }
        #endregion

        #region Xml Methods
        public override string CurveDescription
        {
            get
            {
                // Returns four parts joined by newlines: test name, level, frequency and the
                // comment, with the comment text starting on its own line.
                string name = Resource.textTestName + ": " + Settings.TestName;
                string level;

                if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
                {
                    level = Resource.textInputLevel + ": " + InputLevel + " " + Resource.textDB;

                }
                else if (Settings.SignalOutput == SignalOutputTypes.mAm)
                {
                    double inputLevel = InputLevel / 10.0;
                    level = Resource.textInputLevel + ": " + inputLevel.ToString("F1") + " " + Resource.textMilliAmperePrMeter;
                }
                else
                {
                    level = Resource.textTmfs;
                }

                // Here a zero frequency prints as 0 Hz, not as a dash.
                string frequency = Resource.textFrequency + ": " + this.frequency.ToString() + " " + Resource.textHz;                
                string comment = Resource.textCurveComment + ": \n" + CurveComment;

                return name + "\n" + level + "\n" + frequency + "\n" + comment;
            }
        }

        /// <summary>
        /// Only HideCurve, DistortionPoint and the two dB elements are checked for presence before
        /// being read; every other element is read directly. Enum.Parse throws on names that do not
        /// match an enum member exactly.
        /// </summary>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            this.EarSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "EarSide").InnerText);

            BatterySimulatorType battery = new BatterySimulatorType();
            battery.Type = (BatterySimulatorTypes)Enum.Parse(typeof(BatterySimulatorTypes), XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryType").InnerText);
            // Only custom batteries keep their text, impedance and voltage in the file (under
            // Battery, as AddDataSettings writes them); known types are rebuilt from the battery list.
            if (battery.Type == BatterySimulatorTypes.Custom)
            {
                battery.Text = (XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryText").InnerText);
                battery.Impedance = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryImpedance").InnerText);
                battery.Voltage = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryVoltage").InnerText);
                this.BatteryType = battery;
            }
            else
            {
                BatterySimulatorList batteryList = new BatterySimulatorList();
                this.BatteryType = batteryList.GetBattery(battery.Type);
            }

            this.InputLevel = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "InputLevel").InnerText);

            string type = XmlHelper.ReadValue(measuredDataElement, "StimulusType", this.stimulusType.ToString());
            this.stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), type);

            // Doubles go through XmlConvert, which uses the invariant format, matching how
            // SaveData writes them.
            this.FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);

            this.CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);

            string currentCoupler = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
            this.couplerType = (CouplerType)Enum.Parse(typeof(CouplerType), currentCoupler);

            this.CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;

            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve")!= null)
            {
                this.HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
            }

            XmlElement ndp = XmlHelper.SelectSingleNode(measuredDataElement, "DistortionPoint");
            // Without a DistortionPoint element the measured fields keep their current values.
            if (ndp != null)
            {
                Frequency = int.Parse(XmlHelper.SelectSingleNode(ndp, "Frequency").InnerText);
                HarmonicDistortion = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion").InnerText);
                HarmonicDistortion_2 = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion2").InnerText);
                HarmonicDistortion_3 = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion3").InnerText);
                // The dB elements are optional; when absent the dB fields keep their current
                // values, -1 on a new object, so the print table shows percentages.
                if (XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion2_dB") != null)
                {
                    HarmonicDistortion_2_dB = int.Parse(XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion2_dB").InnerText);
                }
                if (XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion3_dB") != null)
                {
                    HarmonicDistortion_3_dB = int.Parse(XmlHelper.SelectSingleNode(ndp, "HarmonicDistortion3_dB").InnerText);
                }
            }
        }

        /// <summary>
        /// Writes the shared settings through AddDataSettings, then one DistortionPoint child with
        /// all six values, including dB values of -1 when none were set. Returns the root passed
        /// in.
        /// </summary>
        public override XmlElement SaveData(XmlElement root)
        {
            AddDataSettings(root);

            XmlElement data = XmlHelper.AddElement(root, "DistortionPoint");

            XmlHelper.AddElement(data, "Frequency", frequency.ToString());
            XmlHelper.AddElement(data, "HarmonicDistortion", XmlConvert.ToString(HarmonicDistortion));
            XmlHelper.AddElement(data, "HarmonicDistortion2", XmlConvert.ToString(HarmonicDistortion_2));
            XmlHelper.AddElement(data, "HarmonicDistortion3", XmlConvert.ToString(HarmonicDistortion_3));
            // Saving -1 keeps the unset meaning after reload, since LoadData stores the parsed
            // value as it is.
            XmlHelper.AddElement(data, "HarmonicDistortion2_dB", XmlConvert.ToString(HarmonicDistortion_2_dB));
            XmlHelper.AddElement(data, "HarmonicDistortion3_dB", XmlConvert.ToString(HarmonicDistortion_3_dB));
            return root;
        }
        #endregion
    }
}
