/*
 * Plots fixed reference spectra onto a chart as point curves, each with a coloured legend point
 * and label, choosing between two curve sets by overlay type. The percentile table feeds both the
 * plotted curves and a deviation check. When a percentile data source is supplied, Attach also
 * places three staggered rows of text markers, one per table frequency plus an average. Each time
 * the source raises its change event, these markers show how far the measured values differ from
 * the table. The markers exist only after Attach has run, so earlier change events have nothing to
 * write into.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.HitRemCommon.PercentileAnalysis.UI
{
	public class PercentileAnalysisStandardLTASSOverlay
	{
		/// <summary>
		/// Selects the curve set Attach draws: LTASS draws the four percentile-table curves plus
		/// optional deviation markers, and FM draws the fmChest, fmBoom, istsLoud and ists lists.
		/// </summary>
		public enum OverlayType { LTASS, FM };
		readonly OverlayType type;

		readonly Dictionary<Chart, List<PointsCurve>> dictionaryChartCurve = new Dictionary<Chart, List<PointsCurve>>();

		/// <summary>
		/// Column 0 is the frequency and columns 1 to 4 feed p99, p65, p30 and ltass in that order.
		/// UpdateTextMarkers depends on this row order and on columns 1 to 3 as its expected
		/// values.
		/// </summary>
		readonly double[][] percentileMatrix = new double[][]
               { 
                      //LTASS
                      new [] { 250,   68.8, 	47.9, 	34.7,   55.9 }, 
                      new [] { 315,   65.7, 	48.2, 	37.7,   53.1 }, 
                      new [] { 400,   66.5, 	55.3, 	40.6,   56.7 }, 
                      new [] { 500,   67.5, 	53.4, 	42.7,   56.7 }, 
                      new [] { 630,   67.4, 	52.6, 	37.2,   55.4 }, 
                      new [] { 800,   64.4, 	47.6, 	32.6,   53 }, 
                      new [] { 1000,  60.3, 	43.7, 	30.9,   49.3 }, 
                      new [] { 1250,  59.1, 	41.8, 	29.9,   47.3 }, 
                      new [] { 1600,  58.1, 	42.8, 	29.7,   46.7 }, 
                      new [] { 2000,  55.8, 	40.6, 	28.4,   43.8 }, 
                      new [] { 2500,  53.9, 	39.5, 	29.6,   42.3 }, 
                      new [] { 3150,  54,     38.6, 	28.3,   41.7 }, 
                      new [] { 4000,  51.6, 	37,     27.7,   40.3 }, 
                      new [] { 5000,  51.1, 	35.5, 	24.2,   39.6 }, 
                      new [] { 6300,  53.2, 	30.9, 	20.8,   40.2 }, 
                      new [] { 8000,  51.5,	33.5, 	23.3,   39.9 }, 
                      new [] { 10000, 50.1, 	36,     26.1,   40 }
               };

		/// <summary>
		/// Copy of column 0, in table order, used as marker x positions and dictionary keys. Its
		/// first entry, 250, is the anchor searched for in measured data.
		/// </summary>
		readonly double[] frequencies;

		/// <summary>
		/// Filled by the constructor from the table. CreateCurve later appends a legend point to
		/// whichever of these lists it plots.
		/// </summary>
		readonly List<XYPoint> p30 = new List<XYPoint>();
		readonly List<XYPoint> p65 = new List<XYPoint>();
		readonly List<XYPoint> p99 = new List<XYPoint>();
		readonly List<XYPoint> ltass = new List<XYPoint>();

//*************** FM

		readonly List<XYPoint> fmChestV = new List<XYPoint>()
		{
			new XYPoint( 200,	66 ),
			new XYPoint( 250,	69 ),
			new XYPoint( 315,	70.4 ),
			new XYPoint( 400,	70.7 ),
			new XYPoint( 500,	70.6 ),
			new XYPoint( 630,	77.4 ),
			new XYPoint( 800,	80.1 ),
			new XYPoint( 1000,	76.4 ),
			new XYPoint( 1250,	70 ),
			new XYPoint( 1600,	69.5 ),
			new XYPoint( 2000,	69.5 ),
			new XYPoint( 2500,	65.9 ),
			new XYPoint( 3150,	57.1 ),
			new XYPoint( 4000,	52.8 ),
			new XYPoint( 5000,	52.7 ),
			new XYPoint( 6300,	52.7 ),
			new XYPoint( 8000,	51.4 )
		};

		readonly List<XYPoint> fmBoomV = new List<XYPoint>()
		{
			new XYPoint( 200,   76.2 ),
			new XYPoint( 250,	79.2 ),
			new XYPoint( 315,	79.8 ),
			new XYPoint( 400,	80.2 ),
			new XYPoint( 500,	82.7 ),
			new XYPoint( 630,	85.5 ),
			new XYPoint( 800,	85.8 ),
			new XYPoint( 1000,	82.7 ),
			new XYPoint( 1250,	81.6 ),
			new XYPoint( 1600,	81.3 ),
			new XYPoint( 2000,	77.9 ),
			new XYPoint( 2500,	74.7 ),
			new XYPoint( 3150,	73.1 ),
			new XYPoint( 4000,	70 ),
			new XYPoint( 5000,	68.1 ),
			new XYPoint( 6300,	67.5 ),
			new XYPoint( 8000,	66.2 )
		};

		readonly List<XYPoint> fmChest = new List<XYPoint>()
		{
			new XYPoint( 200,	68.8 ),
			new XYPoint( 250,	68.4 ),
			new XYPoint( 315,	58.2 ),
			new XYPoint( 400,	60 ),
			new XYPoint( 500,	70.8 ),
			new XYPoint( 630,	77 ),
			new XYPoint( 800,	80.3 ),
			new XYPoint( 1000,	75.9 ),
			new XYPoint( 1250,	71.8 ),
			new XYPoint( 1600,	72.1 ),
			new XYPoint( 2000,	66.8 ),
			new XYPoint( 2500,	61.4 ),
			new XYPoint( 3150,	58.7 ),
			new XYPoint( 4000,	55 ),
			new XYPoint( 5000,	56.7 ),
			new XYPoint( 6300,	58.3 ),
			new XYPoint( 8000,	57.2 )
		};

		readonly List<XYPoint> fmBoom = new List<XYPoint>()
		{
			new XYPoint( 200,	79 ),
			new XYPoint( 250,	78.6 ),
			new XYPoint( 315,	67.6 ),
			new XYPoint( 400,	69.5 ),
			new XYPoint( 500,	82.9 ),
			new XYPoint( 630,	85.1 ),
			new XYPoint( 800,	86 ),
			new XYPoint( 1000,	82.2 ),
			new XYPoint( 1250,	83.4 ),
			new XYPoint( 1600,	83.9 ),
			new XYPoint( 2000,	78.8 ),
			new XYPoint( 2500,	75.1 ),
			new XYPoint( 3150,	74.7 ),
			new XYPoint( 4000,	72.2 ),
			new XYPoint( 5000,	72.1 ),
			new XYPoint( 6300,	73.1 ),
			new XYPoint( 8000,	72 )
		};

		/// <summary>
		/// Plotted only by the FM overlay.
		/// </summary>
		List<XYPoint> istsLoud = new List<XYPoint>()
		{
			new XYPoint(200, 57.6),
			new XYPoint(250, 59.7),
			new XYPoint(315, 51.2),
			new XYPoint(400, 52.8),
			new XYPoint(500, 65.3),
			new XYPoint(630, 68.4),
			new XYPoint(800, 68.3),
			new XYPoint(1000, 64.5),
			new XYPoint(1250, 64.6),
			new XYPoint(1600, 65.5),
			new XYPoint(2000, 62),
			new XYPoint(2500, 58),
			new XYPoint(3150, 58.8),
			new XYPoint(4000, 56.4),
			new XYPoint(5000, 53.5),
			new XYPoint(6300, 51.1),
			new XYPoint(8000, 48.9)
		};

		List<XYPoint> ists = new List<XYPoint>()
		{
			new XYPoint(200, 57),
			new XYPoint(250, 57),
			new XYPoint(315, 53.8),
			new XYPoint(400, 57.4),
			new XYPoint(500, 57.4),
			new XYPoint(630, 56.4),
			new XYPoint(800, 53.7),
			new XYPoint(1000, 50),
			new XYPoint(1250, 48),
			new XYPoint(1600, 47.4),
			new XYPoint(2000, 44.9),
			new XYPoint(2500, 42.8),
			new XYPoint(3150, 42.7),
			new XYPoint(4000, 41),
			new XYPoint(5000, 40.3),
			new XYPoint(6300, 41.3),
			new XYPoint(8000, 40.4)
		};

		/// <summary>
		/// Indexed by colorIndex, which advances once per CreateCurve, so the n-th curve of an
		/// Attach gets the n-th colour.
		/// </summary>
		List<Color> colors = new List<Color>() { Color.Red, Color.Blue, Color.Black, Color.Green, Color.DarkBlue };
		/// <summary>
		/// Keyed by table frequency, plus the key 20000 for the average marker.
		/// </summary>
		readonly Dictionary<double, TextMarker> dicFrequencyTextMarker30 = new Dictionary<double, TextMarker>();
		readonly Dictionary<double, TextMarker> dicFrequencyTextMarker65 = new Dictionary<double, TextMarker>();
		readonly Dictionary<double, TextMarker> dicFrequencyTextMarker99 = new Dictionary<double, TextMarker>();

		public PercentileAnalysisStandardLTASSOverlay() : this(OverlayType.LTASS) { }

		public PercentileAnalysisStandardLTASSOverlay(OverlayType type)
		{
			this.type = type;
			// Stays 0, so the plotted points equal the table values.
			double deltaYValue = 0;
			frequencies = new double[percentileMatrix.Length];

			for (int n = 0; n < percentileMatrix.Length; n++)
			{
				double frequency = percentileMatrix[n][0];
				frequencies[n] = frequency;
				this.p99.Add(new XYPoint(frequency, percentileMatrix[n][1] + deltaYValue));
				this.p65.Add(new XYPoint(frequency, percentileMatrix[n][2] + deltaYValue));
				this.p30.Add(new XYPoint(frequency, percentileMatrix[n][3] + deltaYValue));
				this.ltass.Add(new XYPoint(frequency, percentileMatrix[n][4] + deltaYValue));
			}
		}

		readonly PercentileAnalysisDataSingle percentileAnalysisData;
		/// <summary>
		/// Chains to the parameterless constructor, so this overlay is always LTASS. The event is
		/// wired at once, but its handler only changes text on markers that Attach has created.
		/// </summary>
		public PercentileAnalysisStandardLTASSOverlay(PercentileAnalysisDataSingle percentileAnalysisData) : this()
		{
			this.percentileAnalysisData = percentileAnalysisData;
			percentileAnalysisData.PercentileAnalysisDataChanged += PercentileAnalysisDataPercentileAnalysisDataChanged;
		}

		public void Attach(Chart chart, CoordinateSystem coordinateSystem)
		{
			colorIndex = 0;
			if (type == OverlayType.LTASS)
			{
				CreateCurve(chart, coordinateSystem, p30, PointType.FilledSquare, "30 percent");
				CreateCurve(chart, coordinateSystem, p65, PointType.FilledTriangleUp, "65 percent");
				CreateCurve(chart, coordinateSystem, p99, PointType.FilledTriangleDown, "99 percent");
				CreateCurve(chart, coordinateSystem, ltass, PointType.FilledCircle, "LTASS");
				// Deviation markers need a data source to compare against, so plain overlays get
				// curves only.
				if (percentileAnalysisData != null)
				{
					// The rows sit at y 100, 120 and 140 for the 30, 65 and 99 percent
					// comparisons.
					CreateTextMarkerCurve(chart, coordinateSystem, 100, dicFrequencyTextMarker30);
					CreateTextMarkerCurve(chart, coordinateSystem, 120, dicFrequencyTextMarker65);
					CreateTextMarkerCurve(chart, coordinateSystem, 140, dicFrequencyTextMarker99);
				}

			}
			else
			{
				CreateCurve(chart, coordinateSystem, fmChest, PointType.FilledSquare, "FM Chest");
				CreateCurve(chart, coordinateSystem, fmBoom, PointType.FilledTriangleDown, "FM Boom");
				CreateCurve(chart, coordinateSystem, istsLoud, PointType.FilledCircle, "ISTS + Loud");
				CreateCurve(chart, coordinateSystem, ists, PointType.FilledSquare, "ISTS");
			}
		}

		public void Dettach(Chart chart)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Places one marker per table frequency and then an average marker, filling the dictionary
		/// that UpdateTextMarkers writes to.
		/// </summary>
		void CreateTextMarkerCurve(Chart chart, CoordinateSystem coordinateSystem, double yPos, Dictionary<double, TextMarker> dictionary)
		{
			double deltaMarker = -5;
			for (int n = 0; n < frequencies.Length; n++)
			{
				TextMarker marker = CreateTextMarker(chart, coordinateSystem, frequencies[n], yPos + deltaMarker);
				chart.AddMarker(marker);
				dictionary.Add(frequencies[n], marker);

				deltaMarker += 5;
				// The offset cycles -5, 0, +5 so neighbouring labels alternate heights: with yPos
				// 100, 250 Hz sits at 95, 315 at 100, 400 at 105 and 500 back at 95.
				if(deltaMarker > 5)
				{
					deltaMarker = -5;
				}
			}

			// The average sits at x 110 under key 20000, a key no table frequency uses.
			// Dictionary.Add throws on an existing key, so these markers can be created only once
			// per instance.
			TextMarker textMarker = CreateTextMarker(chart, coordinateSystem, 110, yPos);
			chart.AddMarker(textMarker);
			dictionary.Add(20000, textMarker);

			// Fills the new markers straight away from the data already present instead of waiting
			// for the next change event.
			PercentileAnalysisDataPercentileAnalysisDataChanged();
		}
		
		/// <summary>
		/// New markers show "0.0" in black until the first update replaces them.
		/// </summary>
		static TextMarker CreateTextMarker(Chart chart, CoordinateSystem coordinateSystem, double xPos, double yPos)
		{
			return CreateTextMarker(chart, coordinateSystem, xPos, yPos, "0.0", Color.Black);
		}

		static TextMarker CreateTextMarker(Chart chart, CoordinateSystem coordinateSystem, double xPos, double yPos, string text, Color textColor)
		{
			TextMarker textMarker = chart.NewTextMarker(false, false, ContentAlignment.MiddleCenter);
			textMarker.CoordinateSystem = coordinateSystem;
			textMarker.Font = new Font("Tahoma", 8, FontStyle.Regular);
			textMarker.TextColor = textColor;
			textMarker.TextBoxStyle = TextBoxStyle.Fill;
			textMarker.Position = new XYPoint(xPos, yPos);
			textMarker.Text = text;
			return textMarker;
		}

		int colorIndex;
		/// <summary>
		/// Adds one point curve, records it per chart, then appends a legend point and a coloured
		/// name label.
		/// </summary>
		void CreateCurve(Chart chart, CoordinateSystem coordinateSystem, List<XYPoint> data, PointType pointType, string name)
		{
			PointsCurve pointsCurveLTASS = chart.NewCurve<PointsCurve>();
			// The curve takes the passed list itself, so the legend point added below becomes part
			// of that field list.
			pointsCurveLTASS.DataList = data;
			pointsCurveLTASS.CoordinateSystem = coordinateSystem;
			pointsCurveLTASS.PointType = pointType;
			pointsCurveLTASS.PointSize = 3;
			pointsCurveLTASS.Color = colors[colorIndex];
			chart.AddCurve(1000, pointsCurveLTASS);

			List<PointsCurve> list;
			if (dictionaryChartCurve.ContainsKey(chart))
			{
				list = dictionaryChartCurve[chart];
			}
			else
			{
				list = new List<PointsCurve>();
				dictionaryChartCurve.Add(chart, list);
			}

			list.Add(pointsCurveLTASS);

			double x, y;
			x = 200;
			// The legend points stack upward: for the four curves of one Attach they land at y
			// 100, 105, 110 and 115 at x 200, with names at x 250.
			y = 100 + colorIndex * 5;

			pointsCurveLTASS.DataList.Add(new XYPoint(x, y));

			chart.AddMarker(CreateTextMarker(chart, coordinateSystem, x + 50, y, name, colors[colorIndex]));

			// colorIndex is reset at the start of each Attach, so it stays within the five entries
			// in colors.
			colorIndex++;
		}

		/// <summary>
		/// List 0 is compared against column 3 (30 percent), list 1 against column 2 (65 percent)
		/// and list 2 against column 1 (99 percent).
		/// </summary>
		void PercentileAnalysisDataPercentileAnalysisDataChanged()
		{
			UpdateTextMarkers((List<XYPoint>)percentileAnalysisData.PercentileAnalysisList[0], dicFrequencyTextMarker30, 3);
			UpdateTextMarkers((List<XYPoint>)percentileAnalysisData.PercentileAnalysisList[1], dicFrequencyTextMarker65, 2);
			UpdateTextMarkers((List<XYPoint>)percentileAnalysisData.PercentileAnalysisList[2], dicFrequencyTextMarker99, 1);
		}

		/// <summary>
		/// Finds where the measured data reaches the first table frequency, then walks both in
		/// step. It writes each difference into that frequency's marker and the rounded average
		/// into the 20000 marker.
		/// </summary>
		void UpdateTextMarkers(List<XYPoint> foundData, Dictionary<double, TextMarker> dictionary, int expectedValuesColumn)
		{
			// Empty data leaves every marker with its previous text and colour.
			if (foundData.Count == 0)
			{
				return;
			}

			// If no point has X equal to 250, index stays 0 and the walk starts at the first
			// measured point.
			int index = 0;
			for (int n = 0; n < foundData.Count; n++)
			{
				if(foundData[n].X == frequencies[0])
				{
					index = n;
					break;
				}
			}

			int howMuch = frequencies.Length;
			double sum = 0;
			for (int n = 0; n < frequencies.Length; n++)
			{
				if(n + index < foundData.Count)
				{
					double expectedFrequencyFreq = frequencies[n];
					XYPoint pointFromExpected = foundData[n + index];
					// Frequencies must match exactly. A point with another X is skipped, its
					// marker keeps its old text and nothing is added to the sum.
					if (pointFromExpected.X == expectedFrequencyFreq)
					{
						double expectedValue = percentileMatrix[n][expectedValuesColumn];
						double found = pointFromExpected.Y;

						var difference = found - expectedValue;
						// Rounded to two decimals, halves away from zero, before summing, so the
						// average is built from the displayed values.
						difference = Math.Round(difference, 2, MidpointRounding.AwayFromZero);
						sum += difference;
						if (dictionary.ContainsKey(expectedFrequencyFreq))
						{
							TextMarker textMarker = dictionary[expectedFrequencyFreq];
							textMarker.Text = difference.ToString();
							// More than 3 dB off either way is red, otherwise zero or above is
							// blue and below zero is green. For example, 42.5 against 43.7 at 1000
							// Hz gives -1.2, shown green.
							if(difference > 3 || difference < -3)
							{
								textMarker.TextColor = Color.Red;
							}
							else if(difference >= 0)
							{
								textMarker.TextColor = Color.Blue;
							}
							else
							{
								textMarker.TextColor = Color.Green;
							}
						}
					}
				}
			}
			
			// Always divides by all 17 table frequencies, even when some were skipped. A sum of
			// 8.5 over ten matched points therefore shows 0.5.
			double average = Math.Round(sum / howMuch, 2, MidpointRounding.AwayFromZero);
			TextMarker textMarkerAvg;
			if (dictionary.TryGetValue(20000, out textMarkerAvg))
			{
				textMarkerAvg.Text = average.ToString();
			}
		}
	}
}
