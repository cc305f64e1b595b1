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
	/// Handles the measured data for a Directionality test.
	/// </summary>
	public class DirectionalityTest : TestData
	{
		#region Private Members
		/// <summary>
		/// Measured data in the left ear.
		/// </summary>
		private System.Collections.Generic.IList<XYPoint> leftMeasurements = new List<XYPoint>();
		
		/// <summary>
		/// Measured data in the right ear.
		/// </summary>
		private System.Collections.Generic.IList<XYPoint> rightMeasurements = new List<XYPoint>();
		
		/// <summary>
		/// Maximum difference between the measured data in the left and right ear.
		/// </summary>
		private XYPoint maxDifference = new XYPoint(0, 0);

		#endregion

		#region Constructor
		/// <summary>
		/// Constructs an instance of the DirectionalityTest class.
		/// </summary>
		public DirectionalityTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
			: base(setup, side, inputLevel, battery, readOnly)
		{
		}

		#endregion

		#region Public Members
		/// <summary>
		/// Gets if the measured data should be shown as a response curve or not.
		/// </summary>
		public bool ShowResponseCurve
		{
			get { return ((TestSetupCommon)this.testSetup).ShowAsResponseCurve; }
		}

		/// <summary>
		/// Gets the maximum difference level between the measured data
		/// in the left and right ear.
		/// </summary>
		public XYPoint MaxDifference
		{
			get { return maxDifference; }
            set { maxDifference = value; }
		}

		/// <summary>
		/// Gets the measured data in the left ear.
		/// </summary>
		public System.Collections.Generic.IList<XYPoint> LeftMeasurements
		{
			get { return leftMeasurements; }
            set { leftMeasurements = value; }
		}

		/// <summary>
		/// Gets the measured data in the right ear.
		/// </summary>
		public System.Collections.Generic.IList<XYPoint> RightMeasurements
		{
			get { return rightMeasurements; }
            set { rightMeasurements = value; }
		}



		/// <summary>
		/// Calculates the directional difference from the measurements so far and 
		/// adds the calculated difference measurements points to the list.
		/// </summary>
		/// <remarks>
		/// If the number of measurements differs between the ears, no difference measurements will be made.
		/// </remarks>
		public void CalculateDifferences()
		{
			// Ears are paired by index, so unequal counts would misalign frequencies. In that case
			// the previous difference curve is left untouched.
			if (rightMeasurements.Count != leftMeasurements.Count)
			{ return; }

			// The difference curve is rebuilt from scratch on each call.
			this.MeasurementData.Clear();

			for (int i = 0; i < leftMeasurements.Count; i++)
			{
				// A positive value means the right ear is louder. X comes from the left curve, so
				// both ears are assumed to share the same frequency grid.
				double difference = rightMeasurements[i].Y - leftMeasurements[i].Y;
				this.MeasurementData.Add(new XYPoint(leftMeasurements[i].X, difference));
				// maxDifference is not reset here, so an earlier larger value can survive.
				// GetCurveInformation recomputes it through FindMaxDifference.
				if (Math.Abs(difference) > Math.Abs(maxDifference.Y))
				{
					maxDifference = new XYPoint(leftMeasurements[i].X, difference);
				}
			}
		}

		/// <summary>
		/// Adds a new measurement point to the left ear or right ear.
		/// </summary>
		public void AddPoint(XYPoint point, EarSide side)
		{ 
			// Read-only tests, for example ones loaded from a past session, reject new points.
			if (readOnly)
			{
				throw new InvalidOperationException("Only the actual session can change protocol setup."); 
			}
			if (side == EarSide.Right)
			{
				this.rightMeasurements.Add(point);
			}
			else
			{
				this.leftMeasurements.Add(point);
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
			// The maximum is refreshed from the current difference curve before printing, rather
			// than relying on a stored value.
			FindMaxDifference();

			if (Compare(printInfo, HITPrintTable.InputLevel))
			{
				labels.Add(Resource.textInputLevel);
				values.Add(this.InputLevel + " " + Resource.textDB);
			}
			if (Compare(printInfo, HITPrintTable.MaxDifferenceLevel))
			{
				// With these coupler types the difference is printed in dB, and with any other
				// coupler in dB SPL.
				if (testSetup.Coupler == CouplerType.Coupler_2ccIEC126 
                    ||
                    testSetup.Coupler == CouplerType.Coupler_1_2cc)
				{
					labels.Add(Resource.textMaxDifferenceLevel);
					// A difference of exactly zero prints as "-", whether it was never computed or
					// genuinely zero.
					if (maxDifference.Y == 0)
					{
						values.Add("- " + Resource.textDB);
					}
					else
					{
						values.Add(this.maxDifference.Y.ToString("F1") + " " + Resource.textDB);
					}
				}
				else
				{
					labels.Add(Resource.textMaxDifferenceLevel);
					if (maxDifference.Y == 0)
					{
						values.Add("- " + Resource.textDBSPL);
					}
					else
					{
						values.Add(this.maxDifference.Y.ToString("F1") + " " + Resource.textDBSPL);
					}
				}
			}
			if (Compare(printInfo, HITPrintTable.MaxDifferenceGain))
			{
				labels.Add(Resource.textMaxDifferenceFrequency);
				// An X of 0 or below means no point had a nonzero difference.
				if (maxDifference.X <= 0)
				{
					values.Add("- " + Resource.textHz);
				}
				else
				{
					values.Add(this.maxDifference.X + " " + Resource.textHz);
				}
			}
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
			base.GetCurveInformation(printInfo, labels, values);
		}


		/// <summary>
		/// Loads measured data for the device from the XML struct.
		/// </summary>
		/// <param name="measuredDataElement">The measured data XmlElement.</param>
		public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
		{
			base.LoadData(measuredDataElement, recordingMethod);

			// The left and right curves are stored as separate DirectionalMeasurement elements
			// distinguished by their Side attribute; SaveData writes the same shape.
			XmlNodeList dataNodes = XmlHelper.SelectNodes(measuredDataElement, "DirectionalMeasurement[@Side='Left']/XYData");
			this.ReadDataCurve(dataNodes, this.leftMeasurements);

			dataNodes = XmlHelper.SelectNodes(measuredDataElement, "DirectionalMeasurement[@Side='Right']/XYData");
			this.ReadDataCurve(dataNodes, this.rightMeasurements);

			// calculate the data points.
			if (this.leftMeasurements.Count > 0)
			{
				this.CalculateDifferences();
			}
		}

		/// <summary>
		/// Saves measured data for the device into the XML struct.
		/// </summary>
		/// <param name="root">The test's root XmlElement.</param>
		public override XmlElement SaveData(XmlElement root)
		{
			this.AddDataSettings(root);
			XmlElement measurement = XmlHelper.AddElement(root, "DirectionalMeasurement");
			measurement.SetAttribute("Side", "Left");
			WriteDataCurve(measurement, leftMeasurements);

			measurement = XmlHelper.AddElement(root, "DirectionalMeasurement");
			measurement.SetAttribute("Side", "Right");
			WriteDataCurve(measurement, rightMeasurements);

		    // The computed difference curve is saved as well, tagged with DataOrigin
		    // DirectionalDifference. LoadData does not read it back but recalculates it instead.
		    XmlElement calculated = XmlHelper.AddElement(root, "Calculated");
            XmlHelper.AddElement(calculated, "DataOrigin", "DirectionalDifference");
            WriteDataCurve(calculated, this.MeasurementData);
 
			return root;
		}
		#endregion

		#region Private Members

		/// <summary>
		/// Finds the max difference.
		/// </summary>
		private void FindMaxDifference()
		{
			// Starting at (0,0) means the first nonzero difference is needed to replace it. An
			// all-zero curve leaves (0,0), which prints as "-".
			this.maxDifference = new XYPoint(0, 0);
			foreach (XYPoint data in this.MeasurementData)
			{
                if (Math.Abs(data.Y) > Math.Abs(maxDifference.Y))
				{
					this.maxDifference = new XYPoint(data.X, data.Y);
				}
			}
		}
		#endregion
	}
}
