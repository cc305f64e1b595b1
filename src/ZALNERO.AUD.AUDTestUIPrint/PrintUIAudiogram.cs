/*
 * Prints an audiogram element: hearing level in dB HL plotted against frequency on a logarithmic
 * axis, with optional right and left masking tables, their header labels, and PTA and CPT-AMA
 * index text above the chart. Changing PrintSettings or choosing the "SelectType" action refills
 * TestDataListX from the sessions, rebuilds the coordinate system in InitializeCoordinates and
 * refreshes the masking tables. At print time the target rectangle is rotated, InitializeGraph
 * adds a white background curve and the title, and Print(Graphics, Rectangle) rebuilds the tone
 * and Weber drawing objects, lays out chart and tables, then renders chart, tables, indexes,
 * labels and the top and right border. InitializeCoordinates must run before InitializeGraph and
 * PopulateTestUI, because both use the coordinateSystem it creates. The most recent session is
 * drawn in color and supplies the index values; older sessions are added without color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDTestUIPrint;
using ZALNERO.AUD.AUDUIControls;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.TestUI;
using ZALNERO.AUD.AUDUIControls.Components;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using AudUIControls = ZALNERO.AUD.AUDUIControls;

namespace ZALNERO.AUD.AUDTestUIPrint
{
	public partial class PrintUIAudiogram : PrintElementBase, IPrintable
	{
        /// <summary>
        /// Drawing objects for the tone tests in TestDataListX; PopulateTestUI clears and refills
        /// both lists, and UpdateCurves refreshes them.
        /// </summary>
        internal System.Collections.Generic.List<ToneUILogic> toneUILogicList = new System.Collections.Generic.List<ToneUILogic>();
        internal System.Collections.Generic.List<WeberUILogic> weberUILogicList = new System.Collections.Generic.List<WeberUILogic>();

		#region Static

		/// <summary>
		/// Used as PrintName in the constructor.
		/// </summary>
		private const string printElementName = "Audiogram";
		/// <summary>
		/// These names match the PageElementType entries built in the constructor and are compared
		/// with value.Name in the PrintType setter, so renaming one side alone disables that
		/// action.
		/// </summary>
		private const string selectTypes = "SelectType";
		private const string rotateText = "Rotate";
		private const string border = "Border";
		private const string defaultType = "default";

		#endregion


		#region Class Members

		/// <summary>
		/// Replaced on every InitializeCoordinates call; the previous instance is detached first.
		/// </summary>
		private AudUIControls.ToneOverlays overlays;
		private AUDChart chart;
		/// <summary>
		/// Created anew by InitializeCoordinates; it is null until that has run, and
		/// InitializeGraph, SetCurveShadingValues and PopulateTestUI all read it.
		/// </summary>
		private CoordinateSystem coordinateSystem;
		/// <summary>
		/// White fill spanning the full axis range, recreated by InitializeGraph on every print.
		/// </summary>
		private FilledCurve curveShading;
		/// <summary>
		/// Filled by GetFrequencies; supplies the X axis labels and vertical grid lines.
		/// </summary>
		protected double[] frequenciesDisplay;
		protected double[] frequenciesValidForTest;
		/// <summary>
		/// double.MinValue marks "no value"; PopulatePTA and PopulateCPTAMA print a dash instead of
		/// a number for it.
		/// </summary>
		protected double numLeftPTA = double.MinValue;
		protected double numRightPTA = double.MinValue;
		protected double numLeftCPTAMA = double.MinValue;
		protected double numRightCPTAMA = double.MinValue;

		/// <summary>
		/// The top frequency of the audiogram.
		/// </summary>
		protected double maxFrequency;

		/// <summary>
		/// The bottom frequency of the audiogram
		/// </summary>
		protected double minFrequency;

		#endregion

        /// <summary>
        /// Speech banana fill between the top and bottom banana curves; removed and rebuilt by
        /// InitializeCoordinates.
        /// </summary>
        protected FilledCurve CurveBananaShading{ get; set; }

		#region Construction

		public PrintUIAudiogram()
		{
			InitializeComponent();

			// The default entry is the one created with true; base.PrintType is then set to the
			// first entry of the collection.
			PrintName = printElementName;
			PrintDisplayName = AUDTestUIPrint.Properties.Resources.AUDGraph;
			SetPrintTypes = new PageElementTypeCollection(
					new[]{
                          new PageElementType(defaultType, AUDTestUIPrint.Properties.Resources.AUDGraph, true), 
                          new PageElementType(selectTypes, AUDTestUIPrint.Properties.Resources.SelectType), 
                          new PageElementType(border, AUDTestUIPrint.Properties.Resources.ToggleBorder), 
                          new PageElementType(rotateText, AUDTestUIPrint.Properties.Resources.Rotate)
                         }
                    );
			base.PrintType = GetPrintTypes[0];
			// Starts with the Pure test type; the HighFrequency and SpeechIntelligibility flags in
			// TestTypes change axes, frequency lists and masking table views elsewhere.
			base.ElementSettings.TestTypes = AUDTestType.Pure;
			// Sets table visibility and masking flags from the current ElementSettings; the tables
			// get a ToneDataSet only once SessionDataList has entries.
			UpdateMaskingTables();
		}

        public PrintUIAudiogram(IEnumerable<ISession> currentSessions) : this()
        {
            // Sessions are loaded before the coordinates are built, so audProtocol is available to
            // InitializeCoordinates below.
            this.PopulateSessions(currentSessions);
            this.InitializeCoordinates();

            // Without a protocol the chart keeps the designer values, which leave both indexes
            // off.
            if (audProtocol != null && this.chart != null)
            {
                this.chart.ShowCPTAMA = audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram;
                this.chart.ShowFletcher = audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram;
            }
            UpdateMaskingTables();
        }


		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets print settings.
		/// </summary>
		/// <value>The print settings.</value>
		public new string PrintSettings
		{
			get
			{
				return base.PrintSettings;
			}
			set
			{
				// GetData runs only when the settings text actually changes, but test data,
				// coordinates and masking tables are rebuilt on every assignment, even with the
				// same value.
				if( value != base.PrintSettings )
				{
					base.PrintSettings = value;
					GetData();
				}
				PopulateTestData(SessionDataList);
				InitializeCoordinates();
                UpdateMaskingTables();
			}
		}

		/// <summary>
		/// Gets or sets print type.
		/// </summary>
		/// <value>The print type.</value>
		public new PageElementType PrintType
		{
			get
			{
				return base.PrintType;
			}
			// The value is never stored in base.PrintType; each name works as a command, and any
			// other name, including the default type, does nothing.
			set
			{
				if( value != null )
				{
					switch( value.Name )
					{
						case selectTypes:
							DisplayTypeSelector();
							PopulateTestData(SessionDataList);
							InitializeCoordinates();
                            UpdateMaskingTables();
							break;
						case border:
							// Flips the border flag and saves it with SetData; Print draws the
							// border when the flag is set.
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;
						case rotateText:
							// Rotation steps through 0, 90, 180 and 270 and then wraps back to 0.
							ElementSettings.Rotation += 90;
							if( ElementSettings.Rotation >= 360 )
							{
								ElementSettings.Rotation = 0;
							}
							SetData();
							break;
					}
				}
			}
		}

		#endregion

        /////////////////////////
        //
        // Interface Overrides
        // 
        /////////////////////////

		#region Print Methods

		/// <summary>
		/// Displays requested data at specified bounds on the Graphics Object.
		/// </summary>
		/// <param name="content">Graphics Object</param>
		/// <param name="controlRef">Control to paint</param>
		public void Print( Graphics content, IControl controlRef, bool designMode )
		{
			// Drawing touches the chart and table controls, so a call from another thread is
			// re-sent to the control's thread and this call returns.
			if( InvokeRequired )
			{
				Invoke( new PrintDelegate( Print ), content, controlRef, designMode );
				return;
			}

            content.SmoothingMode = SmoothingMode.AntiAlias;
            // PrintBounds is a floating-point rectangle; Truncate drops the fractions so the
            // layout works in whole pixels.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

			// rect is passed by ref so the rotation helper can change the rectangle used by all
			// drawing below.
			Shapes.Rotate( content, ref rect, ElementSettings.Rotation );

			// Initialize so that proper brushes are available for Graph.
			InitializeGraph();

			// The designer path skips rebuilding the test drawing objects and lays out the chart
			// differently; see PrintForDesigMode.
			if( designMode )
				PrintForDesigMode( content, rect );
			else
				Print( content, rect );

			// The border is drawn after the content, so it lies on top of it.
			if( ElementSettings.Border )
				DrawBorder( content, rect );
		}

		/// <summary>
		/// Fills frequencylist and the min and max bounds, and returns true, when the list is not
		/// empty; when it is empty all three ref arguments are left unchanged and false is
		/// returned. The protocol list is used when HideUnselectedFrequencies is set or valid test
		/// frequencies are asked for; otherwise a fixed list is used. Example: normal mode, HL list
		/// {250, 1000, 4000, 10000}: 250, 1000 and 4000 are taken, the loop stops at 10000, 1000 is
		/// added again, giving {250, 1000, 1000, 4000}, min 250 and max 4000.
		/// </summary>
		public bool GetFrequencies(Frequencies listType, Protocol setup, ref double[] frequencylist, ref double maxFrequencyParam, ref double minFrequencyParam)
		{
			Protocol p = setup ?? new Protocol();
			
			// Despite its name, pure is true when TestTypes contains HighFrequency.
			bool pure = Convert.ToBoolean(base.ElementSettings.TestTypes & AUDTestType.HighFrequency);
			bool speech = Convert.ToBoolean(base.ElementSettings.TestTypes & AUDTestType.SpeechIntelligibility);
			bool expandedHF = p.ToneSettings.HideUnselectedFrequencies;

			// The UCL list is used when the measurement type is UCL; otherwise the HL/MCL list is
			// used.
			List<int> frequencies = p.ToneSettings.MeasurementTypes == SubMeasurementTypes.UCL ? p.ToneSettings.ToneAudiometriUCL : p.ToneSettings.ToneAudiometriHLMCL;

			List<double> frequencyList = new List<double>();
			if (expandedHF || listType == Frequencies.ValidTestFrequencies)
			{
				 // HL and HL+MICL
				foreach (int f in frequencies)
				{
					if (pure)
					{
						if (f >= 8000)		// We only want the high end frequencies.
							frequencyList.Add(f);
					}
					else if (speech)
						frequencyList.Add(f);
					else
					{
						// break, not continue: every entry after the first one above 8000 is
						// skipped, whatever its value.
						if (f > 8000)
							break;
						frequencyList.Add(f);
					}
				}
				// 1000 (or 12500 in high-frequency mode) is added even when already present, so
				// the list can hold a duplicate; the sort puts it in order for the min and max
				// read below.
				if( !pure )
					frequencyList.Add(1000);
				else
					frequencyList.Add(12500);

				frequencyList.Sort();
			}
			else if( pure )
			{
				// Fixed lists are already ascending, so the first and last entries are the bounds
				// without sorting.
				frequencyList.Add(8000);
				frequencyList.Add(9000);
				frequencyList.Add(10000);
				frequencyList.Add(11200);
				frequencyList.Add(12500);			
				frequencyList.Add(14000);	
				frequencyList.Add(16000);
				frequencyList.Add(18000);
				frequencyList.Add(20000);
			}
			else
			{
				frequencyList.Add(125);
				frequencyList.Add(250);
				frequencyList.Add(500);
				frequencyList.Add(750);
				frequencyList.Add(1000);
				frequencyList.Add(1500);
				frequencyList.Add(2000);
				frequencyList.Add(3000);
				frequencyList.Add(4000);
				frequencyList.Add(6000);
				frequencyList.Add(8000);
				// Speech intelligibility extends the standard range up to 20000 on the same chart.
				if (speech)
				{
					frequencyList.Add(9000);
					frequencyList.Add(10000);
					frequencyList.Add(11200);
					frequencyList.Add(12500);
					frequencyList.Add(14000);	
					frequencyList.Add(16000);
					frequencyList.Add(18000);
					frequencyList.Add(20000);
				}
			}

			if (frequencyList.Count > 0)
			{
				minFrequencyParam = frequencyList[0];
				maxFrequencyParam = frequencyList[frequencyList.Count-1];
				frequencylist = frequencyList.ToArray();
				return true;
			}
			
			return false;
		}

        /// <summary>
        /// Turns a frequency in Hz into its kHz label text, after casting to int, so 11200.0 gives
        /// "11.2"; any frequency not listed gets an empty label.
        /// </summary>
        protected static string GetFrequencyLabel(double frequency)
        {
            switch ((int)frequency)
            {
                case 125:
                    return ".125";
                case 250:
                    return ".25";
                case 500:
                    return ".5";
                case 750:
                    return ".75";
                case 1000:
                    return "1";
                case 1500:
                    return "1.5";
                case 2000:
                    return "2";
                case 3000:
                    return "3";
                case 4000:
                    return "4";
                case 6000:
                    return "6";
                case 8000:
                    return "8";
                case 9000:
                    return "9 ";
                case 10000:
                    return "10";
                case 11200:
                    return "11.2";
                case 12500:
                    return "12.5";
                case 14000:
                    return "14";
                case 16000:
                    return "16";
                case 18000:
                    return "18";
                case 20000:
                    return "20";
            }
            return "";
        }

        /// <summary>
        /// dpi is the printer's horizontal resolution, passed to each tone drawing object.
        /// </summary>
        private void PopulateTestUI(int dpi)
        {
            // The lists and their markers are cleared first so each call to Print starts from the
            // current test data.
            foreach (ToneUILogic tone in toneUILogicList)
                tone.ClearAll();
            foreach (WeberUILogic weber in weberUILogicList)
                weber.ClearAll();
            toneUILogicList.Clear();
            weberUILogicList.Clear();
            // The bool of each entry selects color drawing; PopulateTestData sets it only for the
            // most recent session. Entries that are neither tone nor Weber data get no drawing
            // object.
            foreach (KeyValuePair<TestData, bool> KVP in TestDataListX)
            {
                TestData data = KVP.Key;
                bool inColor = KVP.Value;

                if (data.TestType == TestType.Tone)
                {
                    // A default protocol is used when none is loaded, as elsewhere in this class.
                    ToneUILogic thisTone = ToneUILogicCreator.Create((ToneData)data, coordinateSystem, chart, inColor, (this.audProtocol ?? new Protocol()).CommonSettings.UseBSASymbols, dpi, ElementSettings.OffSetBC);
                    // Applies the print setting that limits tone markers to masked thresholds.
                    thisTone.PrintSettingShowOnlyThresholdMarkers = base.ElementSettings.ShowMaskedThresholdsOnly;
                    toneUILogicList.Add( thisTone );
                }
                else if (data.TestType == TestType.Weber)
                {
                    WeberUILogic thisWeber = new WeberUILogic((WeberData)data, coordinateSystem, chart, inColor);
                    weberUILogicList.Add(thisWeber);
                }
            }

        }

        /// <summary>
        /// Print calls this after PopulateTestUI and UpdatePositionsAndSizes, so the curves are
        /// recomputed against the chart's final size.
        /// </summary>
        private void UpdateCurves()
        {
            foreach (ToneUILogic tone in toneUILogicList)
            {
                tone.OnDataChanged();
            }
            foreach (WeberUILogic weber in weberUILogicList)
            {
                weber.OnDataChanged();
            }

        }

        #endregion

		#region Helper Methods

		/// <summary>
		/// Sets the coordinate system for the chart so that the x values list is actual frequency values and y values is hear loss from 0 to 120.
		/// </summary>
		protected void InitializeCoordinates()
		{
			// A default Protocol stands in when none is loaded, so the settings below are always
			// available.
			Protocol p = audProtocol ?? new Protocol();
			
			// Each call builds a new coordinate system; the background and banana curves made
			// later take this one.
			coordinateSystem = chart.NewCoordinateSystem();

			// The return value is ignored: with an empty list the previous frequenciesDisplay and
			// bounds stay in place.
			GetFrequencies(Frequencies.DisplayedFrequencies, p, ref frequenciesDisplay, ref maxFrequency, ref minFrequency);

			coordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
			
			int min = (int)minFrequency;
			int max = (int)maxFrequency;

			// Pads both ends so the outermost markers are not on the plot edge. Example: standard
			// list 125 to 8000 gives 110 and 9090; high-frequency list 8000 to 20000 gives 7800
			// and 20512.
			GetMinMax(ref min, ref max);

			coordinateSystem.XAxis.Min = min;
			coordinateSystem.XAxis.Max = max;
			coordinateSystem.XAxis.SetUnits(ZALNERO.AUD.AUDCommon.Resource.textKHz, 1);
			coordinateSystem.XAxis.Logarithmic = true;
			coordinateSystem.XAxis.LabelFormat = "0";

			for (int i = 0; i < frequenciesDisplay.GetLength(0); i++)
			{
				coordinateSystem.XAxis.AddCustomLabel(frequenciesDisplay[i], GetFrequencyLabel(frequenciesDisplay[i]), 4);
			}

			coordinateSystem.XAxis.AddGridLines(LineStyle.Continuous, Color.DarkGray, frequenciesDisplay);
			coordinateSystem.XAxis.OrderIndex = -1;

			coordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
			coordinateSystem.YAxis.Min = 124.0;
			// Max is the top of the plot, so dB HL grows downward from -12 to 124; high-frequency
			// mode raises the top to -22 to make room for the extra -20 label and grid line.
			coordinateSystem.YAxis.Max = Convert.ToBoolean(base.ElementSettings.TestTypes & AUDTestType.HighFrequency) ? -22.0 : -12.0 ;

			coordinateSystem.YAxis.SetUnits( ZALNERO.AUD.AUDCommon.Resource.textdB_HL, 1 );
			coordinateSystem.YAxis.Logarithmic = false;
			coordinateSystem.YAxis.LabelFormat = "0";
			if( Convert.ToBoolean( base.ElementSettings.TestTypes & AUDTestType.HighFrequency ) )
				coordinateSystem.YAxis.AddCustomLabel( -20.0, "-20", 4 );
			coordinateSystem.YAxis.AddCustomLabel( -10.0, "-10", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 0.0, "0", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 10.0, "10", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 20.0, "20", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 30.0, "30", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 40.0, "40", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 50.0, "50", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 60.0, "60", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 70.0, "70", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 80.0, "80", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 90.0, "90", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 100.0, "100", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 110.0, "110", 4 );
			coordinateSystem.YAxis.AddCustomLabel( 120.0, "120", 4 );
			if( Convert.ToBoolean( base.ElementSettings.TestTypes & AUDTestType.HighFrequency ) )
				coordinateSystem.YAxis.AddGridLines( LineStyle.Continuous, Color.DarkGray, new double[] {  -20.0, -10.0, 0.0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 90, 100, 110, 120 } );
			else
				coordinateSystem.YAxis.AddGridLines( LineStyle.Continuous, Color.DarkGray, new double[] { -10.0, 0.0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 90, 100, 110, 120 } );

			// .30103 is log10(2), one octave on the logarithmic X axis, paired with 20 dB on the Y
			// axis; high-frequency mode does not lock the aspect ratio.
			if( !Convert.ToBoolean( base.ElementSettings.TestTypes & AUDTestType.HighFrequency ) )
				coordinateSystem.LockAxesAspectRatio( .30103, 20 );

			// Old overlays are detached before new ones are built against the new coordinate
			// system.
			if( overlays != null )
				overlays.DetachAll();

            overlays = new AudUIControls.ToneOverlays(chart, p.ToneSettings, coordinateSystem);
            // The classification overlay setting is applied only outside high-frequency mode.
            if (!Convert.ToBoolean(base.ElementSettings.TestTypes & AUDTestType.HighFrequency))
				overlays.ShowClassificationOverlay = ElementSettings.ShowClassificationAreas;
			
            overlays.SetPhonemesFontSizeForPrint(ElementSettings.PhonemesFontSize);
			overlays.ShowPhonemesOverlay = ElementSettings.ShowPhonemes;
			overlays.ShowSoundOverlay = ElementSettings.ShowSoundExamples;

            /////////////////////////////////////
            //
            // Speech Banana Shading
            //

            if (CurveBananaShading != null)
            {
                // The old banana curve is taken off the chart before the property is cleared, so
                // rebuilding does not leave a second fill behind.
                chart.RemoveCurve(CurveBananaShading);
                CurveBananaShading = null;
            }

            // GetSpeechBananaTop returns null when ShowSpeechBanana is off, so this condition also
            // applies that setting.
            if (!Convert.ToBoolean(base.ElementSettings.TestTypes & AUDTestType.HighFrequency) && GetSpeechBananaTop() != null)
            {
                InterpolationSpeechBanana sb1 = new InterpolationSpeechBanana(GetSpeechBananaTop());
                InterpolationSpeechBanana sb2 = new InterpolationSpeechBanana(GetSpeechBananaBottom());
                CurveBananaShading = chart.NewCurve<FilledCurve>();
                CurveBananaShading.CoordinateSystem = coordinateSystem;
                CurveBananaShading.DataList = sb1.Curve;
                CurveBananaShading.DataList2 = sb2.Curve;
                // Alpha 80 of 255 keeps the fill translucent, so grid lines and markers show
                // through; the color follows the ear side, with gray for any other side.
                if (ElementSettings.EarSide.Equals(EarSide.Right))
                {
                    CurveBananaShading.Color = Color.FromArgb(80, Colors.LightRed);
                    CurveBananaShading.Color2 = Color.FromArgb(80, Colors.LightRed);
                }
                else if (ElementSettings.EarSide.Equals(EarSide.Left))
                {
                    CurveBananaShading.Color = Color.FromArgb(80, Colors.LightBlue);
                    CurveBananaShading.Color2 = Color.FromArgb(80, Colors.LightBlue);
                }
                else
                {
                    CurveBananaShading.Color = Color.FromArgb(80, Color.LightGray  );
                    CurveBananaShading.Color2 = Color.FromArgb(80, Color.LightGray  );
                }
                chart.AddCurve(-3.0, CurveBananaShading);
            }

		}

        /// <summary>
        /// DataList runs along the YAxis.Min value and DataList2 along YAxis.Max, both across the
        /// full X range, so the fill between them covers the whole plot area.
        /// </summary>
        private void SetCurveShadingValues()
        {
            curveShading.DataList.Add(new XYPoint(coordinateSystem.XAxis.Min, coordinateSystem.YAxis.Min));
            curveShading.DataList.Add(new XYPoint(coordinateSystem.XAxis.Max, coordinateSystem.YAxis.Min));
            curveShading.DataList2.Add(new XYPoint(coordinateSystem.XAxis.Min, coordinateSystem.YAxis.Max));
            curveShading.DataList2.Add(new XYPoint(coordinateSystem.XAxis.Max, coordinateSystem.YAxis.Max));
        }

		/// <summary>
		/// Used so that proper colors are in place when an external program builds a graph and shows it.
		/// </summary>
		protected void InitializeGraph()
		{

			// The previous background curve is removed first so repeated prints keep only one.
			if (curveShading != null)
			{
				chart.RemoveCurve(curveShading);
				curveShading = null;
			}

			curveShading = chart.NewCurve<FilledCurve>();
            // Depends on coordinateSystem from InitializeCoordinates; SetCurveShadingValues reads
            // its axis bounds.
            curveShading.CoordinateSystem = coordinateSystem;
            SetCurveShadingValues();
			curveShading.Color2 = Color.White;
			curveShading.Color = Color.White;
            chart.AddCurve(-5.0, curveShading);

			// An empty header means the title is built from the ear side; any other header text is
			// used as is.
			if (ElementSettings.Header == string.Empty)
			{
				if (ElementSettings.EarSide.Equals(EarSide.Left))
				{
					if( chart != null )
						chart.TitleText = AUDTestUIPrint.Properties.Resources.LeftFF2;
				}
				else if (ElementSettings.EarSide.Equals(EarSide.Right))
				{
					if( chart != null )
						chart.TitleText = AUDTestUIPrint.Properties.Resources.RightFF1;
				}
				else if (ElementSettings.EarSide.Equals(EarSide.Both))
				{
					if( chart != null )
						chart.TitleText = AUDTestUIPrint.Properties.Resources.RightFF1 + " - " + AUDTestUIPrint.Properties.Resources.LeftFF2;
				}
				else
				{
					if( chart != null )
						chart.TitleText = "";
				}
			}
			else
			{
				if( chart != null )
					chart.TitleText = ElementSettings.Header;
			}

			// Masking tables are refreshed on every print as well, so they follow the current
			// ElementSettings.
			UpdateMaskingTables();
		}

        /// <summary>
        /// Returns null when the banana is turned off; otherwise the protocol's top curve, or the
        /// default curve when the protocol has none.
        /// </summary>
        private IList<XYPoint> GetSpeechBananaTop()
		{
			Protocol p = audProtocol ?? new Protocol();

			if (!ElementSettings.ShowSpeechBanana)
				return null;
			if( p.ToneSettings.SpeechBananaData != null && p.ToneSettings.SpeechBananaData.GetSpeechBananaValuesTop != null )
				return p.ToneSettings.SpeechBananaData.GetSpeechBananaValuesTop;
			else
				return SpeechBananaSetup.GetSpeechBananaValuesTopDefault();
		}

        /// <summary>
        /// Same rule as GetSpeechBananaTop, for the lower edge.
        /// </summary>
        private IList<XYPoint> GetSpeechBananaBottom()
		{
			Protocol p = audProtocol ?? new Protocol();

			if (!ElementSettings.ShowSpeechBanana)
				return null;
			if( p.ToneSettings.SpeechBananaData != null && p.ToneSettings.SpeechBananaData.GetSpeechBananaValuesBottom != null )
				return p.ToneSettings.SpeechBananaData.GetSpeechBananaValuesBottom;
			else
				return SpeechBananaSetup.GetSpeechBananaValuesBottomDefault();
		}

        /// <summary>
        /// Scales the bounds outward; each max factor is the reciprocal of its min factor (1/.975
        /// and 1/.88). The int casts truncate, e.g. 8000 × 1.13636... = 9090.9 becomes 9090.
        /// </summary>
        private void GetMinMax(ref int min, ref int max)
		{
			// extra space
			int minCopy = min;
			int maxCopy = max;
			if( Convert.ToBoolean( base.ElementSettings.TestTypes & AUDTestType.HighFrequency ) )
			{
				min = (int)(minCopy * .975);
				max = (int)(maxCopy * 1.0256410256410258);
			}
			else
			{
				min = (int)(minCopy * .88);
				max = (int)(maxCopy * 1.1363636363636365);
			}
		}

		#endregion

        /// <summary>
        /// Draws the top and right chart edges again in 1-pixel black after everything else, in
        /// screen coordinates from the first coordinate system.
        /// </summary>
        private void RepairGraphBorders(Graphics content)
        {
            if (content == null || chart == null || chart.CoordinateSystems[0] == null) return;

            // Border
            CoordinateSystem coords = chart.CoordinateSystems[0];
            Point ul = coords.ToScreen(new XYPoint(coords.XAxis.Min, coords.YAxis.Max));
            Point ur = coords.ToScreen(new XYPoint(coords.XAxis.Max, coords.YAxis.Max));
            Point lr = coords.ToScreen(new XYPoint(coords.XAxis.Max, coords.YAxis.Min));
            content.DrawLine(new Pen(Color.Black, 1), ul, ur);
            content.DrawLine(new Pen(Color.Black, 1), ur, lr);
        }

        /// <summary>
        /// Draws CPT-AMA index text for the visible ear sides above the top axis: left ear in blue
        /// at the right edge, right ear in red at the left edge.
        /// </summary>
        private void PopulateCPTAMA(Graphics content)
        {
            CoordinateSystem coords = chart.CoordinateSystems[0];

            // If this is set...we are looking at frequencies without the HF.
            if (coords.XAxis.Min < 100.0)
                return;
            string strRight = numRightCPTAMA != double.MinValue ? string.Format("CPT-AMA:{0:N0} %", Math.Round(numRightCPTAMA, 0)) : "CPT:- %";
            string strLeft = numLeftCPTAMA != double.MinValue ? string.Format("CPT-AMA:{0:N0} %", Math.Round(numLeftCPTAMA, 0)) : "CPT:- %";

            Font ind = new Font("Tahoma", 12, GraphicsUnit.Pixel);
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // The XOR toggles NoClip instead of setting it; GenericTypographic carries NoClip, so
            // this turns clipping on for the 20-pixel-high rectangles below.
            sf.FormatFlags ^= StringFormatFlags.NoClip;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // (X,Y) = (1X, Y) + (Y Top of Axis) = Top of Left Axis
            Point origLeft = coords.ToScreen(new XYPoint(coords.XAxis.Min, coords.YAxis.Max - 1));
            // (X,Y) = (2X, Y) + (Y Top of Axis) = Top of Right Axis
            Point origRight = coords.ToScreen(new XYPoint(coords.XAxis.Max, coords.YAxis.Max - 1));

            SizeF pixelsLeft = content.MeasureString(strLeft, ind);

            // offset our location up by the height of the current font
            if (audProtocol != null && !audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                origLeft.Offset(0, -(int)ind.GetHeight() + 2);
            }
            else
            {
                origLeft.Offset(0, -(int)(ind.GetHeight() * 2) + 2);
            }

            SizeF pixelsRight = content.MeasureString(strRight, ind);

            // offset our location up by the height of the current font AND the width of the left hand string
            if (audProtocol != null && !audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                // Moving left by the left-ear text width makes that text end at the right axis
                // edge.
                origRight.Offset(-(int)pixelsLeft.Width, -(int)ind.GetHeight() + 2);
            }
            else
            {
                origRight.Offset(-(int)pixelsLeft.Width, -(int)(ind.GetHeight() * 2) + 2);
            }


            // Both strings use origRight.Y; the vertical offsets of origLeft and origRight are
            // equal, so either would give the same row.
            if (ElementSettings.EarSide == EarSide.Both)
            {
                sf.Alignment = StringAlignment.Near;
                content.DrawString(strLeft, ind, Brushes.Blue, new Rectangle(origRight.X, origRight.Y, (int)pixelsLeft.Width, 20), sf);
                sf.Alignment = StringAlignment.Far;
                content.DrawString(strRight, ind, Brushes.Red, new Rectangle(origLeft.X, origRight.Y, (int)pixelsRight.Width, 20), sf);
            }
            else if( ElementSettings.EarSide == EarSide.Left )
            {
                sf.Alignment = StringAlignment.Near;
                content.DrawString(strLeft, ind, Brushes.Blue, new Rectangle(origRight.X, origRight.Y, (int)pixelsLeft.Width, 20), sf);
            }
            else if (ElementSettings.EarSide == EarSide.Right)
            {
                sf.Alignment = StringAlignment.Far;
                content.DrawString(strRight, ind, Brushes.Red, new Rectangle(origLeft.X, origRight.Y, (int)pixelsRight.Width, 20), sf);
            }
        }

        /// <summary>
        /// Draws the PTA index the same way as PopulateCPTAMA, always one font height above the top
        /// axis, so CPT-AMA text sits above it when both are shown.
        /// </summary>
        private void PopulatePTA(Graphics content)
        {
            CoordinateSystem coords = chart.CoordinateSystems[0];

            // If this is set...we are looking at frequencies without the HF.
            if (coords.XAxis.Min < 100.0)
                return;
            string strRight = numRightPTA != double.MinValue ? string.Format("PTA:{0:N0} dB", Math.Round(numRightPTA, 0)) : "PTA:- dB";
            string strLeft = numLeftPTA != double.MinValue ? string.Format("PTA:{0:N0} dB", Math.Round(numLeftPTA, 0)) : "PTA:- dB";

            Font ind = new Font("Tahoma", 12, GraphicsUnit.Pixel);
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            sf.FormatFlags ^= StringFormatFlags.NoClip;
            sf.LineAlignment = StringAlignment.Center;

            // (X,Y) = (1X, Y) + (Y Top of Axis) = Top of Left Axis
            Point origLeft = coords.ToScreen(new XYPoint(coords.XAxis.Min, coords.YAxis.Max - 1));
            // (X,Y) = (2X, Y) + (Y Top of Axis) = Top of Right Axis
            Point origRight = coords.ToScreen(new XYPoint(coords.XAxis.Max, coords.YAxis.Max - 1));

            SizeF pixelsRight = content.MeasureString(strRight, ind);

            // offset our location up by the height of the current font
            origLeft.Offset(0, -(int)ind.GetHeight());

            SizeF pixelsLeft = content.MeasureString(strLeft, ind);

            // offset our location up by the height of the current font AND the width of the left hand string
            origRight.Offset(-(int)pixelsLeft.Width, -(int)ind.GetHeight());


            if (ElementSettings.EarSide == EarSide.Both)
            {
                sf.Alignment = StringAlignment.Near;
                content.DrawString(strLeft, ind, Brushes.Blue, new Rectangle(origRight.X, origRight.Y, (int)pixelsLeft.Width, 20), sf);
                sf.Alignment = StringAlignment.Far;
                content.DrawString(strRight, ind, Brushes.Red, new Rectangle(origLeft.X, origRight.Y, (int)pixelsRight.Width, 20), sf);
            }
            else if (ElementSettings.EarSide == EarSide.Left)
            {
                sf.Alignment = StringAlignment.Near;
                content.DrawString(strLeft, ind, Brushes.Blue, new Rectangle(origRight.X, origRight.Y, (int)pixelsLeft.Width, 20), sf);
            }
            else if (ElementSettings.EarSide == EarSide.Right)
            {
                sf.Alignment = StringAlignment.Far;
                content.DrawString(strRight, ind, Brushes.Red, new Rectangle(origLeft.X, origRight.Y, (int)pixelsRight.Width, 20), sf);
            }
        }

        /// <summary>
        /// Returns double.MinValue when a loaded protocol turns the Fletcher index off; with no
        /// protocol loaded the value is still computed. The Fletcher frequencies come from the
        /// session's own protocol and are written into its ToneDataSet before the PTA is read.
        /// </summary>
        public double GetPTAFletcherIndex(Session data, EarSide earSide)
        {
            if (audProtocol != null && !audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
                return double.MinValue;
            data.TestDataSet.ToneDataSet.SetFletcherFrequencies = data.Protocol.ToneSettings.FletcherFrequencies;
            return data.TestDataSet.ToneDataSet.GetPTAValue( earSide );
        }

        /// <summary>
        /// Unlike the PTA, this returns a value only when a protocol is loaded and its CPT-AMA
        /// setting is on; with no protocol it returns double.MinValue.
        /// </summary>
        public double GetCPTAMAIndex(Session data, EarSide earSide)
        {
            if (audProtocol != null && audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram)
                return data.TestDataSet.ToneDataSet.GetCPTValue(earSide);

            return double.MinValue;
        }

        private void UpdateMaskingTables()
        {
            // A table and its header label are shown only when masking tables are on and the
            // element's ear side covers that ear.
            toneMaskingTableRight.Visible = toneMaskingTableRightHeaderLabel.Visible = ElementSettings.ShowMaskingTable && (ElementSettings.EarSide == EarSide.Right || ElementSettings.EarSide == EarSide.Both);
            toneMaskingTableLeft.Visible = toneMaskingTableLeftHeaderLabel.Visible = ElementSettings.ShowMaskingTable && (ElementSettings.EarSide == EarSide.Left || ElementSettings.EarSide == EarSide.Both);

            AudUIControls.Components.ToneMaskingTable tableRight = toneMaskingTableRight;
            AudUIControls.Components.ToneMaskingTable tableLeft = toneMaskingTableLeft;
            // Both tables show the same masking kinds, combined as flags from the four settings.
            tableRight.ShownMasking = tableLeft.ShownMasking = (ElementSettings.ShowACMaskingTable ? Masking.AC : 0) |
                                                     (ElementSettings.ShowBCMaskingTable ? Masking.BC : 0) |
                                                     (ElementSettings.ShowFFMaskingTable ? Masking.FF : 0) |
                                                     (ElementSettings.ShowIPMaskingTable ? Masking.IP : 0);

            // SpeechIntelligibility is checked first, so when both flags are set the view is
            // Normal.
            if (Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.SpeechIntelligibility))
                toneMaskingTableRight.FrequencyViewState = toneMaskingTableLeft.FrequencyViewState =
                    FrequencyViewState.Normal;
            else if (Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.HighFrequency))
                toneMaskingTableRight.FrequencyViewState = toneMaskingTableLeft.FrequencyViewState =
                    FrequencyViewState.HighFrequency;
            else
                toneMaskingTableRight.FrequencyViewState = toneMaskingTableLeft.FrequencyViewState =
                    FrequencyViewState.Normal;

            // Both tables share the first session's ToneDataSet; their EarSide decides which ear
            // each one shows.
            toneMaskingTableLeft.EarSide = EarSide.Left;
            toneMaskingTableRight.EarSide = EarSide.Right;
            if (SessionDataList.Count > 0)
                toneMaskingTableRight.ToneDataSet = toneMaskingTableLeft.ToneDataSet =
                                                    SessionDataList[0].TestDataSet.ToneDataSet;
        }

        /// <summary>
        /// Places the chart at the top, 10 pixels down, then stacks the right-ear label and table,
        /// then the left-ear label and table, each table centered on the element's center line.
        /// </summary>
        private void UpdatePositionsAndSizes()
        {
            toneMaskingTableRightHeaderLabel.Width = toneMaskingTableLeftHeaderLabel.Width = this.Width;

            int centerline = this.Location.X + this.Width / 2;
            int leftLocation = centerline - chart.Width / 2;

            // 20 pixels are reserved, then each visible table and its label are subtracted; the
            // chart gets the rest but is never taller than it is wide. Example: 495×454 with no
            // tables gives 434 available and a 495×434 chart.
            int availableHeight = this.Height - 20;

            if (toneMaskingTableRight.Visible)
                availableHeight -= toneMaskingTableRight.Height + toneMaskingTableRightHeaderLabel.Height;
            if (toneMaskingTableLeft.Visible)
                availableHeight -= toneMaskingTableLeft.Height + toneMaskingTableLeftHeaderLabel.Height;
            chart.Size = new Size(this.Width, Math.Min(this.Width, availableHeight));
            toneMaskingTableRight.Width = this.Width;
            toneMaskingTableLeft.Width = this.Width;

            chart.Location = new Point(leftLocation, 10);
            int maskingTop = chart.Location.Y + chart.Height;

            if (toneMaskingTableRight.Visible)
            {
                toneMaskingTableRightHeaderLabel.Location = new Point(0, maskingTop);
                maskingTop += toneMaskingTableRightHeaderLabel.Height;
                toneMaskingTableRight.Location = new Point(centerline - toneMaskingTableRight.Width / 2, maskingTop);
                // The next block starts just below the right table, so the left table follows it
                // when both are visible.
                maskingTop = toneMaskingTableRight.Location.Y + toneMaskingTableRight.Height;
                toneMaskingTableRightHeaderLabel.Text = AUDTestUIPrint.Properties.Resources.textMaskingTableHeaderRight;
            }
            if (toneMaskingTableLeft.Visible)
            {
                toneMaskingTableLeftHeaderLabel.Location = new Point(0, maskingTop);
                maskingTop += toneMaskingTableLeftHeaderLabel.Height;
                toneMaskingTableLeft.Location = new Point(centerline - toneMaskingTableLeft.Width / 2, maskingTop);
                toneMaskingTableLeftHeaderLabel.Text = AUDTestUIPrint.Properties.Resources.textMaskingTableHeaderLeft;
            }
        }

        /// <summary>
        /// Header labels are drawn by hand: their positions are moved by this element's Location
        /// and the print rectangle's origin to reach page coordinates, and hidden labels are
        /// skipped.
        /// </summary>
        private void RenderHeaderLabels(Graphics content, Rectangle rect)
        {
            List<ZenveNo.UI.Label> labels = new List<ZenveNo.UI.Label> { toneMaskingTableRightHeaderLabel, toneMaskingTableLeftHeaderLabel };
            foreach (ZenveNo.UI.Label headerLabel in labels)
            {
                if (!headerLabel.Visible) continue;

                Point loc = headerLabel.Location;
                loc.Offset(Location);
                loc.Offset(rect.Location);
                Shapes.DrawText(content, new Rectangle(loc, headerLabel.Size), headerLabel.Text, headerLabel.Font,
                                    headerLabel.TextAlign, headerLabel.ForeColor);
            }
        }

		/// <summary>
		/// Intended to print graph, top actual results list, bottom results list
		/// with the intention of getting the whole thing on only one page.
		/// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            // Rebuilds the drawing objects from TestDataListX at the printer's resolution before
            // layout and rendering.
            PopulateTestUI((int)content.DpiX);

			// The size is set before layout so UpdatePositionsAndSizes works from the print
			// rectangle's dimensions.
			this.Size = new Size(rect.Width, rect.Height);
			UpdatePositionsAndSizes();
			UpdateCurves();

            // The chart rectangle starts at the print rectangle's origin and uses the chart size
            // from the layout step.
            Rectangle chartRect = new Rectangle(rect.X, rect.Y, chart.ClientRectangle.Width, chart.ClientRectangle.Height);

			chart.RenderForPrint( content, chartRect );
			chart.RenderForPrint(content, chartRect);
            // The chart's label positions, taken with the print X offset, go to both tables before
            // they render so their columns follow the chart.
            Dictionary<int,int> labelpos = chart.GetNewPositions(rect.X);
			toneMaskingTableLeft.updateLablePositions(labelpos);
			toneMaskingTableRight.updateLablePositions(labelpos);
			if( toneMaskingTableRight.Visible )
				toneMaskingTableRight.Render( content, rect );
			if( toneMaskingTableLeft.Visible )
				toneMaskingTableLeft.Render( content, rect );
			// Index text is drawn only when a protocol is loaded and the matching setting is on.
			if( audProtocol != null && audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram )
			{
				PopulatePTA( content );
			}
            if (audProtocol != null && audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram)
            {
                PopulateCPTAMA(content);
            }

			// Header Labels rendered last for size reasons
			RenderHeaderLabels( content, rect );

            this.RepairGraphBorders(content);
		}

		/// <summary>
		/// This modified version of print is used in the PrintDesigner.  It gets
		/// around a few bugs that the other graph renderer has, and a few other
		/// problems such as text resizing and the like.
		/// </summary>
		private void PrintForDesigMode( Graphics content, Rectangle rect )
		{
			// Update size according to dimensions.
			UpdatePositionsAndSizes();
			this.Size = new Size(rect.Width, rect.Height);

			// Renders into the chart's own client rectangle rather than offset by rect, and does
			// not rebuild the tone and Weber drawing objects, so it shows whatever PopulateTestUI
			// last produced.
			chart.RenderForPrint( content, chart.ClientRectangle );
			// Called without an X offset, unlike Print, since the chart here is not moved to
			// rect's origin.
			Dictionary<int,int> labelpos = chart.GetNewPositions();
			// Update positions before call to Render
			toneMaskingTableLeft.updateLablePositions(labelpos);
			toneMaskingTableRight.updateLablePositions(labelpos);
			if( toneMaskingTableRight.Visible )
				toneMaskingTableRight.Render( content, rect );
			if( toneMaskingTableLeft.Visible )
				toneMaskingTableLeft.Render( content, rect );
			if( audProtocol != null && audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram )
			{
				PopulatePTA( content );
			}

            if (audProtocol != null && audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram)
            {
                PopulateCPTAMA(content);
            }

			// Header Labels rendered last for size reasons
			RenderHeaderLabels( content, rect );

            this.RepairGraphBorders(content);
		}

        protected void PopulateTestData( IEnumerable<Session> session )
		{
			// A null sequence returns before clearing, so TestDataListX keeps its previous
			// contents.
			if( session == null ) return;
			TestDataListX.Clear();
            Session mostRecent = GetMostRecent(session);
            System.Diagnostics.Trace.WriteLine("Sessions to print:");
            // Older sessions go in first without color; the most recent one is added last, in
            // color, after the loop.
            foreach (Session i in session)
            {
                bool inColor = (mostRecent == i) ? true : false;
                if( !inColor )
				    PopulateTestData( i, false );
			}
            // PopulateTestData(Session, bool) returns at once for a null session, so this is safe
            // when the sequence is empty.
            PopulateTestData(mostRecent, true);
            // The PTA and CPT-AMA indexes come from the most recent session only. With no session
            // (mostRecent null) there is no index: double.MinValue, which prints as a dash.
            numRightPTA = mostRecent != null ? GetPTAFletcherIndex(mostRecent, EarSide.Right) : double.MinValue;
            numLeftPTA = mostRecent != null ? GetPTAFletcherIndex(mostRecent, EarSide.Left) : double.MinValue;

            numRightCPTAMA = mostRecent != null ? GetCPTAMAIndex(mostRecent, EarSide.Right) : double.MinValue;
            numLeftCPTAMA = mostRecent != null ? GetCPTAMAIndex(mostRecent, EarSide.Left) : double.MinValue;
		}

        /// <summary>
        /// Adds a session's tone and Weber data with the given color flag, filtered by ear side.
        /// Example: an element set to Left takes Left and Both data and skips Right; an element set
        /// to Both takes everything.
        /// </summary>
        private void PopulateTestData(Session s, bool inColor)
        {
            if (s == null) return;
            foreach (ToneData d in s.TestDataSet.ToneDataSet)
            {
                if (ElementSettings.EarSide == EarSide.Both)
                    TestDataListX.Add(d, inColor);
                else if (ElementSettings.EarSide == d.Earside || d.Earside == EarSide.Both)
                    TestDataListX.Add(d, inColor);
            }

            // Weber data uses the same ear filter as tone data.
            foreach (WeberData d in s.TestDataSet.WeberDataSet)
            {
                if (ElementSettings.EarSide == EarSide.Both)
                    TestDataListX.Add(d, inColor);
                else if (ElementSettings.EarSide == d.Earside || d.Earside == EarSide.Both)
                    TestDataListX.Add(d, inColor);
            }
        }
    }
}
