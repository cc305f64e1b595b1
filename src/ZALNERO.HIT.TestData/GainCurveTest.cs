/*
 * Summarises a measured gain curve held in the inherited MeasurementData list: it finds the
 * highest point, derives a reference level from the points at the setup's reference frequencies,
 * and turns these into label and value rows for printing or saving. GetCurveInformation drives the
 * work, calling CalculateReferenceLevels itself so the printed reference level always reflects the
 * current points. It adds its rows before handing the same two lists to the base class, which
 * appends its own. The setup is cast to TestSetupCommon for the reference and limit data, so that
 * cast fails on any other setup type.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZALNERO.HIT.SettingsData;

namespace ZALNERO.HIT.TestData
{
	/// <summary>
	/// Handles the measured data for a Gain test.
	/// </summary>
	public class GainCurveTest : TestData
	{
        #region Private Members

		/// <summary>
		/// Maximum gain level.
		/// </summary>
		private XYPoint maxGain;

		/// <summary>
		/// Reference level.
		/// </summary>
		private double referenceLevel;


		/// <summary>
		/// The gai at the reference frequency.
		/// </summary>
		private double gain;

        #endregion


		#region Constructor

		/// <summary>
		/// Constructs an instance of the GainTest class.
		/// </summary>
		public GainCurveTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
			: base(setup, side, inputLevel, battery, readOnly)
		{ }

		#endregion

		#region Public Members

		/// <summary>
		/// Gets the maximum gain level.
		/// </summary>
		public XYPoint MaxGain
		{
			get { return maxGain; }
			set { maxGain = value; }
		}

        /// <summary>
        /// Gets or sets the gain at reference frequency.
        /// </summary>
        public double GainLevel
        {
            get { return this.gain; }
            set { this.gain = value; }
        }

        /// <summary>
		/// Gets the reference level. Only valid if reference frequency is set.
		/// </summary>
		public double ReferenceLevel
		{
			get { return referenceLevel; }
		}

        /// <summary>
        /// Gets the maximum coupler or CCE28 level.
        /// </summary>
        public double MaxLevel
        {
            get
            {
                // Starting at double.MinValue lets any real point replace it; with no points the
                // property returns double.MinValue rather than throwing.
                XYPoint max = new XYPoint(double.MinValue, double.MinValue);
                foreach (XYPoint data in this.MeasurementData)
                {
                    if (data.Y > max.Y)
                    {
                        max = data;
                    }
                }
                return max.Y;
            }
        }

        /// <summary>
        /// Calculates the value of the reference point if a reference
        /// frequency is being measured.
        /// </summary>
        public void CalculateReferenceLevels()
        {
            // NaN marks "no reference level", and GetCurveInformation prints a dash for it; it
            // stays NaN when no point matches or the reference type is NoReference.
            referenceLevel = double.NaN;
            if (((TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
            {
                // Only exact equality with the first reference frequency counts, and if several
                // points match, the last one wins.
                foreach (XYPoint data in this.MeasurementData)
                {
                    if (data.X == ((TestSetupCommon)Settings).ReferenceFrequencies.Frequency[0])
                    {
                        referenceLevel = data.Y;
                    }
                }
            }
            else if ((((TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency)
                || (((TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.SpaFrequencies))
            {
                // Sums the points whose frequencies are in the reference list and averages them
                // only when exactly three matched. For example, 90, 93 and 96 dB at 1000, 1600 and
                // 2500 Hz give 93; two or four matches leave the level at NaN.
                double result = 0;
                int j = 0;
                foreach (XYPoint data in this.MeasurementData)
                {
                    // The cast truncates X, so a point at 1600.7 Hz matches a listed 1600.
                    if (((TestSetupCommon)Settings).ReferenceFrequencies.Frequency.Contains((int)data.X))
                    {
                        result += data.Y;
                        j++;
                    }
                }
                if (j == 3)
                {
                    referenceLevel = result / 3;
                }
            }
        }

		/// <summary>
		/// Puts together a list of strings with data information and results needed for printing or saving.
		/// </summary>
		/// <param name="printInfo">Table information to be included.</param>
		/// <param name="labels">The list of labels.</param>
		/// <param name="values">The list of values.</param>
		public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
		{
			string level;
			if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
			{
				level = this.InputLevel + " " + Resource.textDB;
			}
			else if (Settings.SignalOutput == SignalOutputTypes.mAm)
			{
				// In mA/m mode the stored input level is divided by 10 and printed with one
				// decimal, so 315 is shown as 31.5.
				level = ((double)this.InputLevel / 10).ToString("F1")
                        + " " + Resource.textMilliAmperePrMeter;
			}
			else
			{
				level = Resource.textTmfs;
			}

			if (Compare(printInfo, HITPrintTable.InputLevel))
			{
				labels.Add(Resource.textInputLevel);
				values.Add(level);
			}

			// Same scan as MaxLevel but keeps the whole point so the peak frequency can be
			// printed; because the test is strict, a tie keeps the earlier point.
			XYPoint max = new XYPoint(double.MinValue, double.MinValue);
			foreach (XYPoint data in this.MeasurementData)
			{
				if (data.Y > max.Y)
				{
					max = data;
				}
			}

			if (Compare(printInfo, HITPrintTable.MaxGain))
			{
				labels.Add(Resource.textMaxLevelGain);
				// The MinValue start value still being there means no points were measured.
				if (max.Y == double.MinValue)
				{
					values.Add("- " + Resource.textDB);
				}
				else
				{
					values.Add(max.Y.ToString("F2") + " " + Resource.textDB);
				}
			}
			if (Compare(printInfo, HITPrintTable.MaxGainFrequency))
			{
				labels.Add(Resource.textMaxFrequencyGain);
				if (max.X == double.MinValue)
				{
					values.Add("- " + Resource.textHz);
				}
				else
				{
					values.Add(max.X + " " + Resource.textHz);
				}
			}

			// Both labels are added before both values, so the two lists gain two entries each and
			// stay aligned by position.
			if (Compare(printInfo, HITPrintTable.RefFrequency) 
                && (((TestSetupCommon)Settings).ReferenceFrequencies.RefType != ReferenceFrequencyType.NoReference))
			{
				TestSetupCommon setupCommon = (TestSetupCommon)this.testSetup;
				if (setupCommon.ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency)
				{
					labels.Add(Resource.textHfaFrequency);
					labels.Add(Resource.textHfaLevel);
				}
				else if (setupCommon.ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
				{
					labels.Add(Resource.textReferenceFrequency);
					labels.Add(Resource.textReferenceLevel);
				}
				else
				{
					labels.Add(Resource.textSpaFrequency);
					labels.Add(Resource.textSpaLevel);
				}
				// Builds a comma-separated list such as "1000, 1600, 2500"; the first entry is
				// truncated to an integer, the rest are printed as stored.
				int freq = (int)(setupCommon.ReferenceFrequencies.Frequency[0]);
				String refFreq = freq.ToString();
				if (setupCommon.ReferenceFrequencies.Frequency.Count > 1)
				{
					for (int i = 1; i < setupCommon.ReferenceFrequencies.Frequency.Count; i++)
					{
						refFreq += ", ";
						refFreq += setupCommon.ReferenceFrequencies.Frequency[i].ToString();
					}
				}
				CalculateReferenceLevels();
				values.Add(refFreq + " " + Resource.textHz);
				if (double.IsNaN(referenceLevel))
				{
					values.Add("- " + Resource.textDB);
				}
				else
				{
					values.Add(this.referenceLevel.ToString("F1") + " " + Resource.textDB);
				}
			}

			// These limit rows ignore printInfo and use fixed English labels, unlike the
			// resource-based rows around them.
			if (this.Settings is TestSetupCommon)
			{
				TestSetupCommon settingsCommon = this.Settings as TestSetupCommon;
				if (settingsCommon.HasHFAOrPeakLimits)
				{
					labels.Add("HFA min / max");
					values.Add(settingsCommon.HFAMin + " / " + settingsCommon.HFAMax);
					labels.Add("Peak min/max");
					values.Add(settingsCommon.PeakMin + " / " + settingsCommon.PeakMax);
				}
			}
			string rec = HITUtility.RecordingMethodsToString(testSetup.RecordingMethod); 
			if (Compare(printInfo, HITPrintTable.CurveType))
			{
				labels.Add(Resource.textCurveType);
				// Sweep stimuli print "sweep, method, octave"; an FFT method prints the method
				// alone; any other case is printed as an FFT band result.
				if (HITUtility.RecordingType(testSetup.StimulusType) == RecordingType.Sweep)
				{
					values.Add(Resource.textSweep + " " + rec + " " + Resource.textOctaveShort);
				}
				else if (testSetup.RecordingMethod == RecordingMethod.FFT)
				{
					values.Add(rec);
				}
				else
				{
					values.Add(Resource.textFFT + " " + rec + " " + Resource.textOctaveShort);
				}
			}
				
			// The base rows follow the ones added here, so their order in the output is fixed by
			// this call coming last.
			base.GetCurveInformation(printInfo, labels, values);
		}

        #endregion
    }
}
