/*
 * Holds one response-curve measurement and the results derived from it: a gain curve, measured and
 * reference percentile-analysis curves, a reference level with the MASL and etls values based on
 * it, and the lower and upper band-edge frequencies. Points enter through AddPoint, which can feed
 * the base measurement list, the gain list or both. CalculateReferenceLevels writes the reference
 * fields that GetCurveInformation reads, and GetCurveInformation runs it itself before it builds
 * its label and value rows. LoadData and SaveData persist the base data plus a
 * PercentileAnalysisData element, while LoadCalculatedData and SaveCalculatedData handle the
 * separate Calculated elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Xml.Serialization;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.SettingsData;
using ZenveNo.HitRemCommon.PercentileAnalysis;

namespace ZALNERO.HIT.TestData
{
    using Properties = ZALNERO.HIT.HITCommon.Properties;

    /// <summary>
    /// Adds gain, percentile and reference-level state on top of the measured curve that TestData
    /// keeps in MeasurementData.
    /// </summary>
    public class ResponseCurveTest : TestData
    {
        // Fields
        private IList<XYPoint> listAverageMax = new List<XYPoint>();
        private IList<XYPoint> listAverageMin = new List<XYPoint>();
        private XYPoint maxResponse;
        private double gain;
        /// <summary>
        /// Gain per frequency, stored as measured level minus input level; filled by AddPoint or by
        /// LoadCalculatedData from a GainValues element, and written back by SaveCalculatedData
        /// only when it holds at least one point.
        /// </summary>
        private List<XYPoint> gainValues = new List<XYPoint>();
        /// <summary>
        /// Band-edge results of CalculateReferenceLevels; 100 and 10000 Hz stand until a point
        /// passes the 20 dB test, and later runs only overwrite them, never reset them.
        /// </summary>
        private int lowerFrequency = 100;
        private int higherFrequency = 10000;
        /// <summary>
        /// NaN after CalculateReferenceLevels when no reference could be formed, and
        /// GetCurveInformation prints a dash for NaN.
        /// </summary>
        private double referenceLevel;
        private double referenceLevelMasl;
        /// <summary>
        /// double.MinValue marks etls as not computed; it is set only for CoilFullOnGain, and only
        /// once referenceTestGain has been supplied.
        /// </summary>
        private double etls = double.MinValue;
        /// <summary>
        /// Stays at double.MinValue until ReferenceTestGain is set, and while it does the etls
        /// calculation is skipped.
        /// </summary>
        private double referenceTestGain = double.MinValue;
        private XYPoint labelGainCoordinates;
        protected IList<XYPoint>[] listPercentileAnalyse = new IList<XYPoint>[5];
        protected IList<XYPoint> listAverageRefMax = new List<XYPoint>();
        protected IList<XYPoint> listAverageRefMin = new List<XYPoint>();
        protected IList<XYPoint>[] listPercentileRefAnalyse = new IList<XYPoint>[5];

        /// <summary>
        /// Holds the measurement and reference percentile curves; it is built once from the setup's
        /// percentile settings and filled by LoadData or LoadCalculatedData.
        /// </summary>
        private readonly PercentileAnalysisData percentileAnalysisData;

        // Constructrors
        public ResponseCurveTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
            : base(setup, side, inputLevel, battery, readOnly)
        {
            // The setup must be a TestSetupCommon, otherwise this cast throws InvalidCastException
            // during construction.
            percentileAnalysisData = new PercentileAnalysisData(((TestSetupCommon)setup).PercentileAnalysisSettings);
        }

        // Properties
        public PercentileAnalysisData PercentileAnalysisData { get { return percentileAnalysisData; } }

        public XYPoint LabelGainCoordinates
        {
            get
            {
                return labelGainCoordinates;
            }
            set
            {
                labelGainCoordinates = value;
            }
        }

        public XYPoint MaxResponse
        {
            get
            {
                return this.maxResponse;
            }
            set
            {
                this.maxResponse = value;
            }
        }

        public double GainLevel
        {
            set
            {
                this.gain = value;
            }
            get
            {
                return this.gain;
            }
        }

        public List<XYPoint> GainValues
        {
            get { return gainValues; }
            set { gainValues = value; }
        }

        public int LowerFrequency
        {
            get { return this.lowerFrequency; }
        }

        /// <summary>
        /// Write-only; it must be set before CalculateReferenceLevels runs for the etls value to be
        /// computed.
        /// </summary>
        public double ReferenceTestGain
        {
            set { referenceTestGain = value; }
        }

        public int HigherFrequency
        {
            get { return this.higherFrequency; }
        }

        public IList<XYPoint> AverageMaxData
        {
            get { return listAverageMax; }
            set { listAverageMax = value; }
        }

        public IList<XYPoint> AverageMinData
        {
            get { return listAverageMin; }
            set { listAverageMin = value; }
        }

        public IList<XYPoint> AverageMaxRefData
        {
            get { return listAverageRefMax; }
            set { listAverageRefMax = value; }
        }

        public IList<XYPoint> AverageMinRefData
        {
            get { return listAverageRefMin; }
            set { listAverageRefMin = value; }
        }

        /// <summary>
        /// Reads one Calculated element and appends to the existing lists without clearing them, so
        /// repeated calls accumulate. The DataOrigin text picks the target: GainValues points go to
        /// gainValues, each percentile or min/max origin gets a new curve registered with the
        /// measurement or reference side of percentileAnalysisData, and any other origin falls
        /// through to listAverageMax.
        /// </summary>
        public void LoadCalculatedData(XmlElement calculatedDataElement)
        {
            try
            {
                string origin = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;
                XmlNodeList curveDataNodeList = XmlHelper.SelectNodes(calculatedDataElement, "XYData");

                if (origin == "GainValues")
                {
                    // LabelCoordinates is optional; its X and Y are parsed with the current
                    // culture, which is also the culture SaveCalculatedData uses when it writes
                    // them with ToString().
                    if (XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates") != null)
                    {
                        XmlElement labelGain = XmlHelper.SelectSingleNode(calculatedDataElement, "LabelCoordinates");
                        XYPoint labelGainPoint = new XYPoint();
                        labelGainPoint.X = double.Parse(XmlHelper.SelectSingleNode(labelGain, "X").InnerText);
                        labelGainPoint.Y = double.Parse(XmlHelper.SelectSingleNode(labelGain, "Y").InnerText);
                        labelGainCoordinates = labelGainPoint;
                    }
                    foreach (XmlElement node in curveDataNodeList)
                    {
                        XYPoint point = new XYPoint();
                        // XmlConvert reads the culture-independent text that SaveCalculatedData
                        // writes with XmlConvert.ToString.
                        point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText);
                        point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText);
                        gainValues.Add(point);
                    }
                }

                // Curve points are parsed with en-us, so a decimal point is read the same way on
                // any machine culture.
                CultureInfo ci = new CultureInfo("en-us");
                // Default target for every origin not matched below, GainValues included, so the
                // XYData points of a GainValues element are also added here.
                IList<XYPoint> list = this.listAverageMax;

                if (origin == "PercentileAnalysis1" || origin == "PercentileAnalysis2" || origin == "PercentileAnalysis3" || origin == "PercentileAnalysis4" || origin == "PercentileAnalysis5" ||
                    origin == "MinimumValue" || origin == "MaximumValue")
                {
                    // A fresh list for each element, so every percentile origin becomes its own
                    // curve; list is pointed at it so the loop below fills it.
                    List<XYPoint> percentileCurve = new List<XYPoint>();
                    list = percentileCurve;
                    percentileAnalysisData.DataMeasurement.AddSinglePercentileCurve(percentileCurve);
                }

                // Reference percentile curves are added to DataReference.
                if (origin == "PercentileRefAnalysis1" || origin == "PercentileRefAnalysis2" || origin == "PercentileRefAnalysis3" || origin == "PercentileRefAnalysis4" || origin == "PercentileRefAnalysis5" ||
                    origin == "MinimumRefValue" || origin == "MaximumRefValue")
                {
                    List<XYPoint> percentileRefCurve = new List<XYPoint>();
                    list = percentileRefCurve;
                    percentileAnalysisData.DataReference.AddSinglePercentileCurve(percentileRefCurve);
                }

                foreach (XmlElement node in curveDataNodeList)
                {
                    XYPoint point = new XYPoint();
                    point.X = double.Parse(XmlHelper.SelectSingleNode(node, "X").InnerText, ci);
                    point.Y = double.Parse(XmlHelper.SelectSingleNode(node, "Y").InnerText, ci);
                    list.Add(point);
                }

                // Both sides are pruned after every element, whatever its origin.
                percentileAnalysisData.DataReference.RemoveEmptyData();
                percentileAnalysisData.DataMeasurement.RemoveEmptyData();
            }
            catch (NullReferenceException)
            {
            } //some files does not have calculated data. Catch error and move to next step
        }

        /// <summary>
        /// Writes a Calculated element under measuredDataElement holding the label coordinates and
        /// gain curve, and returns the parent rather than the new element; with no gain values the
        /// Calculated element stays empty.
        /// </summary>
        public XmlElement SaveCalculatedData(XmlElement measuredDataElement)
        {
            CultureInfo ci = new CultureInfo("en-us");
            XmlElement calculatedDataElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
            if (gainValues.Count > 0)
            {
                XmlHelper.AddElement(calculatedDataElement, "DataOrigin", "GainValues");
                XmlElement labelGain = XmlHelper.AddElement(calculatedDataElement, "LabelCoordinates");
                XmlHelper.AddElement(labelGain, "X", labelGainCoordinates.X.ToString());
                XmlHelper.AddElement(labelGain, "Y", labelGainCoordinates.Y.ToString());
                foreach (XYPoint point in gainValues)
                {
                    XmlElement curveData = XmlHelper.AddElement(calculatedDataElement, "XYData");
                    XmlHelper.AddElement(curveData, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(curveData, "Y", XmlConvert.ToString(point.Y));
                }
            }
            return measuredDataElement;
        }

        /// <summary>
        /// Loads the base data first, then the optional PercentileAnalysisData child; when that
        /// child is absent, percentileAnalysisData keeps whatever it held before.
        /// </summary>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            base.LoadData(measuredDataElement, recordingMethod);

            if (XmlHelper.SelectSingleNode(measuredDataElement, "PercentileAnalysisData") != null)
            {
                var xmlElement = XmlHelper.SelectSingleNode(measuredDataElement, "PercentileAnalysisData");
                this.percentileAnalysisData.LoadData(xmlElement);
            }
        }

        /// <summary>
        /// Always writes a PercentileAnalysisData element, even when its curves are empty.
        /// </summary>
        public override XmlElement SaveData(XmlElement root)
        {
            base.SaveData(root);

            var xmlElement = XmlHelper.AddElement(root, "PercentileAnalysisData");
            this.percentileAnalysisData.SaveData(xmlElement);

            return root;
        }

        public double ReferenceLevel
        {
            get { return this.referenceLevel; }
        }


        /// <summary>
        /// Highest Y in MeasurementData. Because the search starts from double.MinValue, an empty
        /// list returns double.MinValue, and the strict comparison keeps the first of several equal
        /// maxima.
        /// </summary>
        public double MaxLevel
        {
            get
            {
                XYPoint maxPoint = new XYPoint(double.MinValue, double.MinValue);

                foreach (XYPoint point in this.MeasurementData)
                {
                    if (point.Y > maxPoint.Y)
                    {
                        maxPoint = point;
                    }
                }
                return maxPoint.Y;
            }
        }

        /// <summary>
        /// Resets referenceLevel and referenceLevelMasl to NaN, derives them from MeasurementData
        /// according to the reference type, then moves the band edges. With ReferenceFrequency the
        /// level is the Y of the point whose X equals the first reference frequency exactly. With
        /// HFA or SPA it is the mean of the points whose truncated X is in the frequency list, used
        /// only when exactly three points match.
        /// </summary>
        public void CalculateReferenceLevels()
        {
            referenceLevel = double.NaN;
            referenceLevelMasl = double.NaN;

            if (((TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
            {
                foreach (XYPoint point in MeasurementData)
                {
                    // The match is an exact double comparison: a point at 999.9 Hz does not count
                    // for a 1000 Hz reference, and the level then stays NaN.
                    if (point.X == ((TestSetupCommon)Settings).ReferenceFrequencies.Frequency[0])
                    {
                        referenceLevel = point.Y;
                        if (this.Settings.TestType == HITTestTypes.CoilResponseCurve)
                        {
                            if (this.Settings.ProtocolType == ProtocolType.IEC1983 || this.Settings.ProtocolType == ProtocolType.IEC805_Ed_2)
                            {
                                // MASL is the reference level less 20 dB at input level 100 and
                                // less 30 dB otherwise; for example, a 95 dB reference at level
                                // 100 gives 75 dB.
                                if (InputLevel == 100)
                                {
                                    referenceLevelMasl = point.Y - 20;
                                }
                                else
                                {
                                    referenceLevelMasl = point.Y - 30;
                                }
                            }
                        }
                        if (this.Settings.TestType == HITTestTypes.CoilFullOnGain)
                        {
                            if (referenceTestGain != double.MinValue)
                            {
                                // etls is the level minus (reference-test gain + 60); a level of
                                // 110 dB with a gain of 40 dB gives 110 - 100 = 10 dB.
                                etls = point.Y - (referenceTestGain + 60);
                            }
                        }
                    }
                }
            }
            else if (((TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency || ((TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.SpaFrequencies)
            {
                double sum = 0;
                int numFreqFound = 0;
                foreach (XYPoint point in this.MeasurementData)
                {
                    // The (int) cast truncates, so 1000.7 matches 1000, and a frequency that
                    // appears twice in MeasurementData is counted twice.
                    if (((TestSetupCommon)Settings).ReferenceFrequencies.Frequency.Contains((int)point.X))
                    {
                        sum += point.Y;
                        numFreqFound += 1;
                    }
                }

                // Any count other than three leaves referenceLevel at NaN; for levels of 100, 104
                // and 102 dB the sum 306 divided by 3 gives 102 dB.
                if (numFreqFound == 3)
                {
                    sum = sum / 3;
                    referenceLevel = sum;
                }

                // This branch runs whether or not a level was found, and NaN minus 20 or 30 stays
                // NaN.
                if (this.Settings.TestType == HITTestTypes.CoilResponseCurve)
                {
                    if (this.Settings.ProtocolType == ProtocolType.IEC1983 || this.Settings.ProtocolType == ProtocolType.IEC805_Ed_2)
                    {
                        if (InputLevel == 100)
                        {
                            referenceLevelMasl = referenceLevel - 20;
                        }
                        else
                        {
                            referenceLevelMasl = referenceLevel - 30;
                        }
                    }
                }
                if (this.Settings.TestType == HITTestTypes.CoilFullOnGain)
                {
                    if (referenceTestGain != double.MinValue)
                    {
                        etls = referenceLevel - (referenceTestGain + 60);
                    }
                }
            }


            // Band edges are measured from the first reference frequency. Below it, the last point
            // more than 20 dB under the reference sets lowerFrequency; above it, the last point
            // less than 20 dB under the reference sets higherFrequency. With a 100 dB reference at
            // 1000 Hz, a 200 Hz point at 75 dB sets 200 and a 4000 Hz point at 90 dB sets 4000. A
            // NaN reference fails every comparison, so both edges keep their prior values.
            if (((TestSetupCommon)Settings).ReferenceFrequencies.Frequency.Count > 0)
            {
                foreach (XYPoint point in MeasurementData)
                {
                    if ((referenceLevel - point.Y) > 20 && point.X < ((TestSetupCommon)Settings).ReferenceFrequencies.Frequency[0])
                    {
                        lowerFrequency = (int)point.X;
                    }

                    if ((referenceLevel - point.Y) < 20 && point.X > ((TestSetupCommon)Settings).ReferenceFrequencies.Frequency[0])
                    {
                        higherFrequency = (int)point.X;
                    }
                }
            }
        }


        /// <summary>
        /// Appends rows to the paired labels and values lists for the table items selected in
        /// printInfo, then lets the base class append its own rows. Each block adds labels and
        /// values in equal numbers, so the two lists stay aligned by index.
        /// CalculateReferenceLevels runs first, so the reference, MASL, etls and band-edge rows
        /// reflect the current MeasurementData.
        /// </summary>
        public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            bool isBoneConduction = Settings.Coupler == CouplerType.Coupler_Skull_simulator || Settings.Coupler == CouplerType.Coupler_Skull_simulator_On_The_Head ;

            string inputLevelText;
            if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
            {
                inputLevelText = InputLevel + " " + Properties.Resource.textDB;
            }
            else if (Settings.SignalOutput == SignalOutputTypes.mAm)
            {
                // For mA/m the input level is held in tenths, so 316 prints as 31.6.
                inputLevelText = (this.InputLevel / 10d).ToString("F1") + " " + Properties.Resource.textMilliAmperePrMeter;
            }
            else
            {
                inputLevelText = Properties.Resource.textTmfs;
            }

            if (Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Properties.Resource.textInputLevel);
                values.Add(inputLevelText);
            }

            if (Compare(printInfo, HITPrintTable.Frequency))
            {
                labels.Add(Properties.Resource.textFrequency);
                if (this.stimulusType == StimulusType.RandomNoise || this.stimulusType == StimulusType.Chirp)
                {
                    values.Add(string.Empty);
                }
                else
                {
                    values.Add(string.Empty);
                }
            }

            CalculateReferenceLevels();
            // This is the same maximum search as MaxLevel, but it keeps the whole point so both
            // its frequency and its level can be printed; a double.MinValue result means there was
            // no data and prints a dash.
            var max = new XYPoint(double.MinValue, double.MinValue);
            foreach (XYPoint point in MeasurementData)
            {
                if (point.Y > max.Y)
                {
                    max = point;
                }
            }

            if (Compare(printInfo, HITPrintTable.MaxGainFrequency))
            {
                if (Settings.TestType != HITTestTypes.OSPL90)
                {
                    if (isBoneConduction)
                    {
                        labels.Add(Properties.Resource.textMaxDBµNFrequency);
                    }
                    else
                    {
                        labels.Add(Properties.Resource.textMaxFrequencySPL);
                    }
                }
                else
                {
                    if (isBoneConduction)
                    {
                        labels.Add(Properties.Resource.textMaxOSPL90Frequency);
                    }
                    else
                    {
                        labels.Add(Properties.Resource.textMaxOSPL90Frequency);
                    }
                }

                if (max.X == double.MinValue)
                {
                    values.Add("- " + Properties.Resource.textHz);
                }
                else
                {
                    values.Add(max.X + " " + Properties.Resource.textHz);
                }
            }

            if (Compare(printInfo, HITPrintTable.MaxGain))
            {
                if (Settings.TestType != HITTestTypes.OSPL90)
                {
                    if (isBoneConduction)
                    {
                        labels.Add(Properties.Resource.textMaxLevelDBµN);
                    }
                    else
                    {
                        labels.Add(Properties.Resource.textMaxLevelSPL);
                    }
                }
                else
                {
                    if (isBoneConduction)
                    {
                        labels.Add(Properties.Resource.textMaxOSPL90Level);
                    }
                    else
                    {
                        labels.Add(Properties.Resource.textMaxOSPL90Level);
                    }
                }

                if(max.Y == double.MinValue)
                {
                    values.Add("- " + Properties.Resource.textDB);
                }
                else
                {
                    values.Add(max.Y.ToString("F2") + " " + Properties.Resource.textDB);
                }
            }

            // Two labels are added, then two values; Frequency[0] is read without a check, so the
            // list must hold at least one entry for any reference type other than NoReference.
            if (Compare(printInfo, HITPrintTable.RefFrequency) && ((TestSetupCommon)Settings).ReferenceFrequencies.RefType != ReferenceFrequencyType.NoReference)
            {
                if (((TestSetupCommon)this.testSetup).ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency)
                {
                    labels.Add(Properties.Resource.textHfaFrequency);
                    labels.Add(Properties.Resource.textHfaLevel);
                }
                else if (((TestSetupCommon)this.testSetup).ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
                {
                    labels.Add(Properties.Resource.textReferenceFrequency);
                    labels.Add(Properties.Resource.textReferenceLevel);
                }
                else
                {
                    labels.Add(Properties.Resource.textSpaFrequency);
                    labels.Add(Properties.Resource.textSpaLevel);
                }

                // The frequencies are joined with commas, so 1000, 1600 and 2500 print as "1000,
                // 1600, 2500 Hz".
                string frequencyTest = ((TestSetupCommon)this.testSetup).ReferenceFrequencies.Frequency[0].ToString();

                if (((TestSetupCommon)this.testSetup).ReferenceFrequencies.Frequency.Count > 1)
                {
                    for (int i = 1; i < ((TestSetupCommon)this.testSetup).ReferenceFrequencies.Frequency.Count; i++)
                    {
                        frequencyTest += ", ";
                        frequencyTest += ((TestSetupCommon)this.testSetup).ReferenceFrequencies.Frequency[i].ToString();
                    }
                }

                values.Add(frequencyTest + " " + Properties.Resource.textHz);
                if (double.IsNaN(referenceLevel))
                {
                    values.Add("- " + Properties.Resource.textDB);
                }
                else
                {
                    values.Add(referenceLevel.ToString("F1") + " " + Properties.Resource.textDB);
                }
            }

            {
                TestSetupCommon spid = Settings as TestSetupCommon;

                // The as-cast yields null for other setup types, which skips these rows.
                if (spid != null && spid.HasHFAOrPeakLimits)
                {
                    labels.Add("HFA min / max");
                    values.Add(spid.HFAMin + " / " + spid.HFAMax);
                    labels.Add("Peak min/max");
                    values.Add(spid.PeakMin + " / " + spid.PeakMax);
                }
            }

            if (Settings.TestType == HITTestTypes.CoilResponseCurve)
            {
                if (Settings.ProtocolType == ProtocolType.IEC1983 || Settings.ProtocolType == ProtocolType.IEC805_Ed_2)
                {
                    labels.Add(Properties.Resource.textMaslLevel);
                    if (double.IsNaN(referenceLevelMasl))
                    {
                        values.Add("- " + Properties.Resource.textDB);
                    }
                    else
                    {
                        values.Add(referenceLevelMasl.ToString("F1") + " " + Properties.Resource.textDB);
                    }
                }
            }

            if (Settings.TestType == HITTestTypes.CoilFullOnGain)
            {
                if (Settings.ProtocolType == ProtocolType.IEC805_Ed_2)
                {
                    labels.Add(Properties.Resource.textEtls);

                    // The same etls value is printed under a different label for each protocol;
                    // double.MinValue means it was not computed and prints a plain dash.
                    if (etls != double.MinValue)
                    {
                        values.Add(etls.ToString("F1") + " " + Properties.Resource.textDB);
                    }
                    else
                    {
                        values.Add("-");
                    }
                }
                else if (Settings.ProtocolType == ProtocolType.IEC60318_1_Ed_1)
                {
                    labels.Add(Properties.Resource.textSts);

                    if (etls != double.MinValue)
                    {
                        values.Add(etls.ToString("F1") + " " + Properties.Resource.textDB);
                    }
                    else
                    {
                        values.Add("-");
                    }
                }
                else if (Settings.ProtocolType == ProtocolType.ANSI_S3_21_2004)
                {
                    labels.Add(Properties.Resource.textRsets);

                    if (etls != double.MinValue)
                    {
                        values.Add(etls.ToString("F1") + " " + Properties.Resource.textDB);
                    }
                    else
                    {
                        values.Add("-");
                    }
                }
            }

            // Band edges are not printed at input level 90 or under the MANUFACTURING protocol;
            // edges at or below 200 Hz and at or above 5000 Hz print as fixed range texts instead
            // of numbers.
            if (InputLevel != 90)
            {
                if (Settings.ProtocolType != ProtocolType.MANUFACTURING && Compare(printInfo, HITPrintTable.Frequency))
                {
                    labels.Add(Properties.Resource.textLowerFrequency);
                    if (lowerFrequency <= 200)
                    {
                        values.Add(Properties.Resource.textSmallerThan200Hz);
                    }
                    else
                    {
                        values.Add(lowerFrequency + Properties.Resource.textHz);
                    }

                    labels.Add(Properties.Resource.textHigherFrequency);
                    if (higherFrequency >= 5000)
                    {
                        values.Add(Properties.Resource.textLargerThan5000Hz);
                    }
                    else
                    {
                        values.Add(higherFrequency + Properties.Resource.textHz);
                    }
                }
            }

            if (Compare(printInfo, HITPrintTable.CurveType))
            {
                string methodText = HITUtility.RecordingMethodsToString(testSetup.RecordingMethod);
                labels.Add(Properties.Resource.textCurveType);

                // Sweeps print the recording method with the octave suffix; non-sweep FFT
                // recordings print the method name alone, and other non-sweep methods get an FFT
                // prefix and the octave suffix.
                if (HITUtility.RecordingType(testSetup.StimulusType) == RecordingType.Sweep)
                {
                    values.Add(Properties.Resource.textSweep + " " + methodText + " " + Properties.Resource.textOctaveShort);
                }
                else
                {
                    if (testSetup.RecordingMethod == RecordingMethod.FFT)
                    {
                        values.Add(methodText);
                    }
                    else
                    {
                        values.Add(Properties.Resource.textFFT + " " + methodText + " " + Properties.Resource.textOctaveShort);
                    }
                }
            }

            base.GetCurveInformation(printInfo, labels, values);
        }

        /// <summary>
        /// addspl stores the raw point in the base measurement, and addgain stores point.Y minus
        /// inputlevel, so 95 dB at 1000 Hz with an input of 60 adds a gain of 35 dB at 1000 Hz.
        /// Both flags may be set for the same point.
        /// </summary>
        public void AddPoint(XYPoint point, int inputlevel, bool addgain, bool addspl)
        {
            if (addspl)
            {
                base.AddPoint(point);
            }

            if (addgain)
            {
                this.gainValues.Add(new XYPoint(point.X, point.Y - inputlevel));
            }
        }
    }
}
