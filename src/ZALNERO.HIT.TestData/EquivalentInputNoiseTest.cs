using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZALNERO.HIT.SettingsData;

namespace ZALNERO.HIT.TestData
{
	/// <summary>
	/// Handles the measured data for a Equivalent input noise test.
	/// </summary>
	public class EquivalentInputNoiseTest : TestData
	{
		#region Private Members
		/// <summary>
		/// The equivalent noise input (dBSPL).
		/// </summary>
		private double equNoiseInput = -1;

		/// <summary>
		/// The gain at the reference frequency (dB)
		/// </summary>
		private double gain = double.NaN;

		/// <summary>
		/// The type of output of this result.
		/// </summary>
		private EquivalentInputNoiseDisplay displayType = EquivalentInputNoiseDisplay.Figure;
		
		#endregion
		#region Constructor
		/// <summary>
		/// Constructs an instance of the EquivalentInputNoiseTest class.
		/// </summary>
		public EquivalentInputNoiseTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
			: base(setup, side, inputLevel, battery, readOnly)
		{
			// The display type is fixed at construction. A later ReReadSettings does not update
			// it.
			this.displayType = ((TestSetupEquivalentInputNoise)setup).DisplayType;
		}

		#endregion

		#region Public Members
		/// <summary>
		/// Gets or sets the equivalent input noise (dBSPL) at the reference frequency.
		/// </summary>
		public double EQUNoiseInput
		{
			get { return this.equNoiseInput; }
			set { this.equNoiseInput = value; }
		}

		/// <summary>
		/// Gets or sets the gain (dB) at the reference frequency.
		/// </summary>
		public double GainLevel
		{
			get { return this.gain; }
			set { this.gain = value; }
		}

		/// <summary>
		/// Gets the type of display for this equivalent input noise test, either Level or MeasurementUnit.
		/// </summary>
		public EquivalentInputNoiseDisplay DisplayType
		{
			get { return this.displayType; }
		}


		
		/// <summary>
		/// Adds a new measurement point and updates the equivalent input noise and gain.
		/// </summary>
		/// <param name="point">New measurement point.</param>
		public override void AddPoint(XYPoint point)
		{ 
			base.AddPoint(point);
			// The first point stored is the output level at the reference with the input level
			// applied; the gain is that level minus the input level. Each later point is the noise
			// level, and the equivalent input noise is the noise minus the gain. Example: input
			// 60 dB, first point 95 dB, new point 40 dB, giving a gain of 35 and an equivalent
			// noise of 5.
			double noiseLevel = point.Y;
			// For the very first point, levelAtRef equals noiseLevel, so equNoiseInput becomes the
			// input level.
			double levelAtRef = this.MeasurementData[0].Y;
			this.gain = levelAtRef - this.InputLevel;
			this.equNoiseInput = noiseLevel - this.gain;
		}

		/// <summary>
		/// Puts together a list of strings with data information and results needed for printing or saving.
		/// </summary>
		/// <param name="printInfo">Table information to be included.</param>
		/// <param name="labels">The list of labels.</param>
		/// <param name="values">The list of values.</param>
		public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
		{
            TestSetupEquivalentInputNoise setupENT = (TestSetupEquivalentInputNoise)this.testSetup;

			if (Compare(printInfo, HITPrintTable.InputLevel))
			{
				labels.Add(Resource.textInputLevel);
				values.Add(this.InputLevel.ToString() + " " + Resource.textDB);
			}

			// Reference rows are printed only when a reference type is set. Frequency[0] must then
			// exist.
			if (setupENT.ReferenceFrequencies.RefType != ReferenceFrequencyType.NoReference)
			{
				if (Compare(printInfo, HITPrintTable.RefFrequency))
				{
					switch (setupENT.ReferenceFrequencies.RefType)
					{
						case ReferenceFrequencyType.ReferenceFrequency:
							labels.Add(Resource.textReferenceFrequency);
							break;
						case ReferenceFrequencyType.HfaFrequency:
							labels.Add(Resource.textHfaFrequency);
							break;
						case ReferenceFrequencyType.SpaFrequencies:
							labels.Add(Resource.textSpaFrequency);
							break;
						default:
							throw new NotImplementedException("Reference type not implemented.");
					}
					string strFreqArray;
					strFreqArray = setupENT.ReferenceFrequencies.Frequency[0].ToString();
					if (setupENT.ReferenceFrequencies.Frequency.Count > 1)
					{
						for (int i = 1; i < setupENT.ReferenceFrequencies.Frequency.Count; i++)
						{
							strFreqArray += ", ";
							strFreqArray += setupENT.ReferenceFrequencies.Frequency[i].ToString();
						}
					}
					values.Add(strFreqArray + " " + Resource.textHz);
				}

				if (Compare(printInfo, HITPrintTable.GainAtRefFrequency))
				{
					labels.Add(Resource.textGainAtRefFreq);
					// NaN means no point has been added and none has been loaded from XML.
					if (double.IsNaN(gain))
					{
						values.Add("- " + Resource.textDB);
					}
					else
					{
						values.Add(this.gain.ToString("F1") + " " + Resource.textDB);
					}
				}
			}
			if (this.displayType == EquivalentInputNoiseDisplay.Figure)
			{
				if (Compare(printInfo, HITPrintTable.EquivalentInputNoise))
				{
					labels.Add(Resource.textEquivalentInputNoise);
					// -1 is the "no result" marker from the field initialiser. A real result of
					// exactly -1 would also print as "-".
					if (equNoiseInput == -1)
					{
						values.Add("- " + Resource.textDB);
					}
					else
					{
						values.Add(this.equNoiseInput.ToString("F1") + " " + Resource.textDB);
					}
				}
			}
			else
			{
				if (Compare(printInfo, HITPrintTable.CurveType))
				{
					string rec = HITUtility.RecordingMethodsToString(testSetup.RecordingMethod);
					labels.Add(Resource.textCurveType);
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
			}

			base.GetCurveInformation(printInfo, labels, values);
		}

		/// <summary>
		/// Re-reads test settings from a proptocol.
		/// </summary>
        /// <param name="testSetup">The test setup.</param>
		public override void ReReadSettings(TestSetup testSetup)
		{
			base.ReReadSettings(testSetup);
			// Only the first configured input level is used.
			this.InputLevel = (int)((TestSetupEquivalentInputNoise)testSetup).InputLevel[0];
		}

		/// <summary>
		/// Loads measured data for the device from the XML struct.
		/// </summary>
		/// <param name="measuredDataElement">The measured data XmlElement.</param>
        /// <param name="recordingMethod">Specifies how the data is to be recorded.</param>
		public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
		{
			base.LoadData(measuredDataElement, recordingMethod);
			XmlElement data = XmlHelper.SelectSingleNode(measuredDataElement, "EquivalentInputNoiseData");
			if (data != null)
			{
				// Missing values default to 0, not to the NaN and -1 markers, so a loaded test
				// always prints numbers.
				gain =  System.Xml.XmlConvert.ToDouble(XmlHelper.ReadValue(data, "Gain", "0"));
				equNoiseInput = System.Xml.XmlConvert.ToDouble(XmlHelper.ReadValue(data, "EquivalentNoise", "0"));
			}
		}

		/// <summary>
		/// Saves measured data for the device into the XML struct.
		/// </summary>
		/// <param name="root">The test's root XmlElement.</param>
		public override XmlElement SaveData(XmlElement root)
		{
			// The full curve is saved only in MeasurementUnit display. In Level display only the
			// settings and the two scalar results are written.
			if (((TestSetupEquivalentInputNoise)this.Settings).DisplayType == EquivalentInputNoiseDisplay.Curve)
			{
				root = base.SaveData(root);
			}
			else
			{
				this.AddDataSettings(root);
			}

            XmlElement data = XmlHelper.AddElement(root, "EquivalentInputNoiseData");
			XmlHelper.AddElement(data, "Gain", System.Xml.XmlConvert.ToString(gain));
			XmlHelper.AddElement(data, "EquivalentNoise", System.Xml.XmlConvert.ToString(equNoiseInput));

			return root;
		}
		#endregion
	}
}
