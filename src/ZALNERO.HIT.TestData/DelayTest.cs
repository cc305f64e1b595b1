using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZALNERO.HIT.SettingsData;

namespace ZALNERO.HIT.TestData
{
	/// <summary>
	/// Handles the measured data for a Delay test.
	/// </summary>
	public class DelayTest : TestData
	{

		#region Private Members

		/// <summary>
		/// The gain at 2 kHz.
		/// </summary>
		private double gain; 

		/// <summary>
		/// Outputlevel.
		/// </summary>
		private int outPut; 

		/// <summary>
		/// ReferenceFrequencies.
		/// </summary>
		private ReferenceFrequency referenceFrequencies; 

		/// <summary>
		/// The average delay.
		/// </summary>
		private double averageDelay;

		/// <summary>
		/// Curve marker position.
		/// </summary>
		private XYPoint curveMarkerPos = new XYPoint(double.MinValue, double.MinValue); 

		#endregion


		#region Constructor

		/// <summary>
		/// Constructs an instance of the DelayTest class.
		/// </summary>
		public DelayTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
			: base(setup, side, inputLevel, battery, readOnly)
		{}

		#endregion


		#region Public Members

		/// <summary>
		/// Sets the OutputLevel of the measured data. This property is used
		/// if the test is delay at saturation or peak/saturation. It has no effect with
		/// a delay test.
		/// </summary>
		public int OutputLevel
		{
			set { outPut= value; }
		}
		
		/// <summary>
		/// Gets or sets the curve marker position for the position
		/// of the peak.
		/// </summary>
		public XYPoint CurveMarkerPosition
		{
			get { return curveMarkerPos; }
			set { curveMarkerPos = value; }
		}

		/// <summary>
		/// Gets the average delay at 1, 1.6 and 2.5 kHz.
		/// </summary>
		public double AverageDelay
		{
			get { return averageDelay; }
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
				level = this.InputLevel + " " + Resource.textMilliAmperePrMeter;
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

			if (this.listMeasurementData.Count > 0)
			{
				// The average is recomputed here so that it reflects the points as they are now.
				this.CalculateAverageDelay();
				labels.Add(Resource.textAverageDelay);
				values.Add(this.averageDelay.ToString("F1") + " " + Resource.textMilliSecond);
			}

			// The result is discarded, so this call has no effect on labels or values.
			HITUtility.RecordingMethodsToString(testSetup.RecordingMethod); 
			
			base.GetCurveInformation(printInfo, labels, values);
		}

		/// <summary>
		/// Re-reads test settings from a proptocol.
		/// </summary>
		/// <param name="testSetup">The test setup.</param>
		public override void ReReadSettings(TestSetup testSetup)
		{
			base.ReReadSettings(testSetup);
			this.InputLevel = ((TestSetupDelay)testSetup).InputLevel;
		}

		/// <summary>
		/// Gets the handle string.
		/// </summary>
		/// <value>The handle string.</value>
		public override string CurveHandleString
		{
			get
			{
				// Once a print order has been assigned, it replaces the input-level text as the
				// curve handle.
				if (printOrder != -1)
				{
					return printOrder.ToString();
				}

				return Resource.textInput + ": " + this.InputLevel.ToString() + " " + Resource.textDB + "\n";
			}
		}

		/// <summary>
		/// Adds the point.
		/// </summary>
		/// <param name="point">The point.</param>
		public override void AddPoint(XYPoint point)
		{
			base.AddPoint(point);
			// Every added point refreshes AverageDelay, so it is always current for the points so
			// far.
			this.CalculateAverageDelay();
		}


		#endregion


		#region Private Members

		/// <summary>
		/// Calculates the average delay.
		/// </summary>
		private void CalculateAverageDelay()
		{
			// The average is over the three target frequencies 1000, 1600 and 2500 Hz; each target
			// that the curve crosses adds the Y of whichever neighbouring point lies nearer to it.
			double delay = 0;
			double cnt = 0;
			if (this.listMeasurementData.Count > 0)
			{
				XYPoint first = this.listMeasurementData[0];
				foreach (XYPoint data in this.listMeasurementData)
				{
					// Only a pair of consecutive points that strictly brackets the target counts,
					// so a point lying exactly on 1000 Hz is never picked. The test also assumes
					// the points rise in frequency.
					if ((data.X > 1000) && (first.X < 1000))
					{
						// On a tie the earlier point wins. Example: points at 900 and 1100 Hz with
						// delays 4 and 6 give 4, while 950 and 1100 give 4 as well, since 50 < 100
						// favours the earlier point.
						if ((data.X - 1000) < (1000 - first.X))
						{
							delay += data.Y;
						}
						else
						{
							delay += first.Y;
						}
						cnt++;
					}
					if ((data.X > 1600) && (first.X < 1600))
					{
						if ((data.X - 1600) < (1600 - first.X))
						{
							delay += data.Y;
						}
						else
						{
							delay += first.Y;
						}
						cnt++;
					}
					if ((data.X > 2500) && (first.X < 2500))
					{
						if ((data.X - 2500) < (2500 - first.X))
						{
							delay += data.Y;
						}
						else
						{
							delay += first.Y;
						}
						cnt++;
					}
					// The current point becomes the lower neighbour for the next pair.
					first = data;
				}
				// -1 marks a curve that crosses none of the targets. With an empty list,
				// averageDelay is left unchanged.
				if (cnt > 0)
				{
					averageDelay = delay / cnt;
				}
				else
				{
					averageDelay = -1;
				}
			}
		}
		#endregion
	}
}
