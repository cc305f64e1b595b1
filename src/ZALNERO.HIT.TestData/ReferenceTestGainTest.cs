/*
 * Stores one reference test gain result as two numbers, a target level and an actual level, taken
 * at the first reference frequency of the test setup. The first point added becomes the target and
 * the second becomes the actual level, and LoadData rebuilds both as points at one frequency.
 * SaveData writes them under ReferenceTestGainData, and GetCurveInformation turns them into
 * printed label and value rows. SaveData and GetCurveInformation cast the setup to
 * TestSetupTestGain, so it must be of that type.
 */
using System.Xml;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;

namespace ZALNERO.HIT.TestData
{
	public class ReferenceTestGainTest : TestData
	{
		// Contains score
		private double referenceResponseLevel;
        /// <summary>
        /// Measured level, set from the second point added or loaded from ActualGain.
        /// </summary>
        private double actualResponseLevel;

        public ReferenceTestGainTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly) : base (setup, side, inputLevel, battery, readOnly) { }

        #region Properties

        public double ReferenceLevel
        {
            get { return this.referenceResponseLevel; }
            set { this.referenceResponseLevel = value; }
        }

        public double ActualLevel
        {
            get { return this.actualResponseLevel; }
            set { this.actualResponseLevel = value; }
        }
        #endregion

        /// <summary>
        /// The count is checked before base.AddPoint runs, so 0 means this is the first point and 1
        /// the second. A third or later point only reaches the base list.
        /// </summary>
        public override void AddPoint(XYPoint point)
        {
            // the first measurement indicates the value
            if (this.MeasurementData.Count == 0)
                this.referenceResponseLevel = point.Y;

            if (this.MeasurementData.Count == 1)
                this.actualResponseLevel = point.Y;

            base.AddPoint(point);
        }

        /// <summary>
        /// The base data is loaded first; if the ReferenceTestGainData element is absent, both
        /// levels keep their current values.
        /// </summary>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            base.LoadData(measuredDataElement, recordingMethod);
            XmlElement nodReferenceTestGain = XmlHelper.SelectSingleNode(measuredDataElement, "ReferenceTestGainData");

            if (nodReferenceTestGain != null)
            {
                // Missing elements fall back to 1600 for the frequency and 0 for both levels. Both
                // points use the same frequency, with the target first and the actual second,
                // matching the order AddPoint expects.
                double frequency = XmlConvert.ToDouble(XmlHelper.ReadValue(nodReferenceTestGain, "Frequency", "1600"));
                this.referenceResponseLevel = XmlConvert.ToDouble(XmlHelper.ReadValue(nodReferenceTestGain, "ReferenceGain", "0"));
                this.actualResponseLevel = XmlConvert.ToDouble(XmlHelper.ReadValue(nodReferenceTestGain, "ActualGain", "0"));
               
                this.listMeasurementData.Add(new XYPoint(frequency, this.referenceResponseLevel));  
                this.listMeasurementData.Add(new XYPoint(frequency, this.actualResponseLevel));
            }
        }

        public override XmlElement SaveData(XmlElement root)
        {
            this.AddDataSettings(root);
            
            XmlElement nodReferenceTestGain = XmlHelper.AddElement(root, "ReferenceTestGainData");

            // Only the first reference frequency is stored, so the list must hold at least one
            // entry, otherwise indexing throws.
            int tmpRefFreq = ((TestSetupTestGain)this.testSetup).ReferenceFrequencies.Frequency[0];
            XmlHelper.AddElement(nodReferenceTestGain, "Frequency", XmlConvert.ToString(tmpRefFreq));
        
            XmlHelper.AddElement(nodReferenceTestGain, "ReferenceGain", XmlConvert.ToString(this.referenceResponseLevel));
            XmlHelper.AddElement(nodReferenceTestGain, "ActualGain", XmlConvert.ToString(this.actualResponseLevel));

            return root;
        }
        public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            // For these two coupler types the levels are labelled as gain instead of SPL.
            bool ignoreResults = this.Settings.Coupler == CouplerType.Coupler_EarSimIEC711 || this.Settings.Coupler == CouplerType.Coupler_RealEar;
            if (TestData.Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Resource.textInputLevel);
                values.Add(this.InputLevel + " " + Resource.textDB);
            }
            if (TestData.Compare(printInfo, HITPrintTable.RefFrequency))
            {
                if (((TestSetupTestGain)this.testSetup).ReferenceFrequencies.RefType != ReferenceFrequencyType.NoReference)
                {
                    if (((TestSetupTestGain)this.testSetup).ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency)
                        labels.Add(Resource.textHfaFrequency);
                    else if (((TestSetupTestGain)this.testSetup).ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
                        labels.Add(Resource.textReferenceFrequency);
                    else
                        labels.Add(Resource.textSpaFrequency); //Speech Average Frequency
                    string freqs;
                    int i;
                    // The frequencies are joined with commas; [1000, 1600, 2500] prints as "1000,
                    // 1600, 2500" followed by the Hz unit.
                    int freq = ((TestSetupTestGain)this.testSetup).ReferenceFrequencies.Frequency[0];
                    freqs = freq.ToString();

                    if (((TestSetupTestGain)this.testSetup).ReferenceFrequencies.Frequency.Count > 1)
                    {
                        for (i = 1; i < ((TestSetupTestGain)this.testSetup).ReferenceFrequencies.Frequency.Count; i++)
                        {
                            freqs += ", ";
                            freqs += ((TestSetupTestGain)this.testSetup).ReferenceFrequencies.Frequency[i].ToString();
                        }
                    }
                    values.Add(freqs + " " + Resource.textHz);
                }
            }

            if (TestData.Compare(printInfo, HITPrintTable.GainAtRefFrequency))
            {
                labels.Add(Resource.textReferenceTestGainActual);
                // A level of zero or below prints as "-" with the unit; a positive one prints with
                // one decimal, so 23.46 becomes "23.5".
                if (this.actualResponseLevel <= 0)
                {
                    if (ignoreResults)
                        values.Add("- " + Resource.textDBGain_N_PA);
                    else
                        values.Add("- " + Resource.textDBSPL);
                }
                else
                {
                    if (ignoreResults)
                        values.Add(this.actualResponseLevel.ToString("F1") + " " + Resource.textDBGain_N_PA);
                    else
                        values.Add(this.actualResponseLevel.ToString("F1") + " " + Resource.textDBSPL);
                }

            }

            if (TestData.Compare(printInfo, HITPrintTable.RefTarget))
            {
                labels.Add(Resource.textReferenceTestGainTarget);
                if (this.referenceResponseLevel <= 0)
                {
                    if (ignoreResults)
                        values.Add("- " + Resource.textDBGain_N_PA);
                    else
                        values.Add("- " + Resource.textDBSPL);
                }
                else
                {
                    if (ignoreResults)
                        values.Add(this.referenceResponseLevel.ToString("F1") + " " + Resource.textDBGain_N_PA);
                    else
                        values.Add(this.referenceResponseLevel.ToString("F1") + " " + Resource.textDBSPL);
                }
            }

            base.GetCurveInformation(printInfo, labels, values);
        }



        /// <summary>
        /// Besides the base settings, only the input level is taken from the new setup, which must
        /// be a TestSetupTestGain.
        /// </summary>
        public override void ReReadSettings(TestSetup testSetup)
        {
            base.ReReadSettings(testSetup);
            TestSetupTestGain refSetup = (TestSetupTestGain)testSetup;
            this.InputLevel = refSetup.InputLevel;
        }
	}
}
