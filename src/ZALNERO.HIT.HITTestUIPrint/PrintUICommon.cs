/*
 * Renders HIT test results as a chart for the print wizard. On the first real print it gathers the
 * chosen curves from the sessions, sizes a set of coordinate systems from their chart intensity
 * ranges, builds one chart curve and one TestUI item per curve, and renders the chart into the
 * page bounds. Settings changes arrive either as serialized XML through PrintSettings or as
 * commands through PrintType, and both can rebuild the coordinate systems. The coordinate-system
 * fields are shared by PopulateTestData, InitializeCoordinates, LockUnLockAspectRatio and
 * PopulateTestUI, so InitializeCoordinates has to run before the others read them. Design mode,
 * and a print with no matching curves, draw only an empty titled frame.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.HIT.HITCommon.Properties;
using ZenveNo.DatabaseInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITTestUIPrint.Properties;
using ZALNERO.HIT.HITTestUIPrint.UI;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.TestData;
using ZALNERO.HIT.TestUI;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.HIT.HITTestUIPrint
{
	public partial class PrintUICommon : PrintElementBase, ZenveNo.PrintWizard.IPrintable, IDisposable
	{
		#region Private Member Variables
		/// <summary>
		/// White filled curve that spans the whole plot area of one coordinate system.
		/// InitializeGraph replaces it on each call, and Dispose detaches and releases it.
		/// </summary>
		private FilledCurve curveShading;
		/// <summary>
		/// Chart that every curve, coordinate system and the shading belong to. Both Print
		/// overloads render it into the page.
		/// </summary>
		private HITChart chart;
		/// <summary>
		/// One TestUI item per curve built by PopulateTestUI, in TestDataList order. ClearTestUi
		/// reads each item's curves to take them off the chart again before it empties this list.
		/// </summary>
		private readonly List<TestUI.TestUI> testUI = new List<TestUI.TestUI>();

		/// <summary>
		/// Names of the page element types. The PrintType setter compares the incoming type's Name
		/// against these constants, so each must stay distinct and match the entries registered in
		/// the constructor.
		/// </summary>
		private const string defaultType = "HIT Graph";
		private const string printBorder = "Border";
		private const string printElementName = "Graph";
		private const string rotateText = "Rotate";
		private const string selectTypes = "SelectTypes";
		private const string gridLines = "GridLines";

		/// <summary>
		/// One coordinate system per display kind. InitializeCoordinates replaces every one of them
		/// on each call. Several of them share axis objects, so a change to a shared axis shows on
		/// every system that holds it.
		/// </summary>
		private CoordinateSystem coordinateSystemResponse;
		private CoordinateSystem coordinateSystemGain;
		private CoordinateSystem coordinateSystemDistortion;
		private CoordinateSystem coordinateSystemInputOutput;
        private CoordinateSystem coordinateSystemBattery;
		private CoordinateSystem coordinateSystemAttackRecovery;
		private CoordinateSystem coordinateSystemInputNoise;
		private CoordinateSystem coordinateSystemDirectionalityResponse;
		private CoordinateSystem coordinateSystemDirectionalityGain;
		private CoordinateSystem coordinateSystemInputOutputGain;
		private CoordinateSystem coordinateSystemIntermodulationDistortion;
        private CoordinateSystem coordinateSystemDelay;
		
		/// <summary>
		/// Distinct coordinate systems used by the current curves, in the order in which each first
		/// appears. Print moves the Y axis of the second entry to the right.
		/// </summary>
		private List<CoordinateSystem> usedCoord = new List<CoordinateSystem>();
        /// <summary>
        /// Chart titles for single test types, filled once by InitDictionary. PrintForDesignMode
        /// looks a title up here when at most one type is selected.
        /// </summary>
        private readonly Dictionary<HITTestTypes, string> tagTestTypeDictionary = new Dictionary<HITTestTypes, string>();

        /// <summary>
        /// Y ranges per coordinate system. All minimums start at 0. PopulateTestData overwrites
        /// them from the first matching data set of each group, and InitializeCoordinates then
        /// copies them onto the axes.
        /// </summary>
        private int minCoordinateSystemResponseValue;
        private int minCoordinateSystemGainValue;
        private int minCoordinateSystemDistortionValue;
        private int minCoordinateSystemInputOutputValue;
        private int minCoordinateSystemBatteryValue;
        private int minCoordinateSystemAttackRecoveryValue;
        private int minCoordinateSystemInputNoiseValue;
        private int minCoordinateSystemDirectionalityResponseValue;
        private int minCoordinateSystemDirectionalityGainValue;
        private int minCoordinateSystemInputOutputGainValue;
        private int minCoordinateSystemIntermodulationDistortionValue;
        /// <summary>
        /// Maximums start at 110 for level scales and at 11 for distortion and battery.
        /// InitializeCoordinates raises a response or attack/recovery maximum of 0 to 150 and
        /// writes that back here.
        /// </summary>
        private int maxCoordinateSystemResponseValue = 110;
        private int maxCoordinateSystemGainValue = 110;
        private int maxCoordinateSystemDistortionValue = 11;
        private int maxCoordinateSystemInputOutputValue = 110;
        private int maxCoordinateSystemBatteryValue = 11;
        private int maxCoordinateSystemAttackRecoveryValue = 110;
        private int maxCoordinateSystemInputNoiseValue = 110;
        private int maxCoordinateSystemDirectionalityResponseValue = 110;
        private int maxCoordinateSystemDirectionalityGainValue = 110;
        private int maxCoordinateSystemInputOutputGainValue = 110;
        private int maxCoordinateSystemIntermodulationDistortionValue = 11;
        /// <summary>
        /// int.MaxValue marks that no attack/recovery time scale has been read. Any other value
        /// makes InitializeCoordinates rebuild that X axis through
        /// SetupAttackRecoveryCoordinateSystem.
        /// </summary>
        private int timeScale = int.MaxValue;
        /// <summary>
        /// Passed only to the response-type TestUI items in CreateNewTestUIItem, all of which share
        /// it. It is disposed together with this element.
        /// </summary>
        private readonly FilledCurveExtendedManager filledCurveManager = new FilledCurveExtendedManager();
        /// <summary>
        /// Unit texts for the level and gain Y axes. The session constructor sets the defaults, and
        /// PopulateTestData switches them by coupler type, with the last test read deciding.
        /// </summary>
        private string responseYAxisUnits;
        private string gainYAxisUnits;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintUICommon"/> class.
		/// </summary>
		public PrintUICommon()
		{
            // Filled here once per instance. A second call would throw, because Dictionary.Add
            // rejects the duplicate keys.
            InitDictionary();
			PrintName = printElementName;
			PrintDisplayName = Resources.HITGraph;
			// Five entries. The first stands for the element itself. The other four act as
			// commands that the PrintType setter runs when one of them is assigned.
			SetPrintTypes = new ZenveNo.PrintWizard.PageElementTypeCollection(new[]
				{	new ZenveNo.PrintWizard.PageElementType(defaultType,Resources.HITGraph, true),
					new ZenveNo.PrintWizard.PageElementType(selectTypes, Resources.SelectTypes, false),
					new ZenveNo.PrintWizard.PageElementType(rotateText, Resources.Rotate, false),
                    new ZenveNo.PrintWizard.PageElementType(printBorder, Resources.ToggleBorder, false),
                    new ZenveNo.PrintWizard.PageElementType(gridLines, Resources.ToggleGridlines, false)});

			// Set through base because this class's PrintType setter stores nothing; it only runs
			// the command named by the value.
			base.PrintType = GetPrintTypes[0];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintUICommon"/> class.
		/// </summary>
		/// <param name="currentSessions">The current sessions.</param>
		public PrintUICommon(IEnumerable<ISession> currentSessions)
			: this()
		{
			// The session constructor chains to the parameterless one first, so names, print types
			// and the title dictionary already exist when the chart is set up.
			InitializeComponent();

            // Default unit texts. They must be set before InitializeCoordinates below, which
            // copies them onto the level and gain Y axes.
            responseYAxisUnits = ZALNERO.HIT.HITCommon.Properties.Resource.textDBSPL;
            gainYAxisUnits = ZALNERO.HIT.HITCommon.Properties.Resource.textDbGain;

			// Keeps only the HIT sessions. Their curves are not read here but on the first
			// non-design print.
			PopulateSessions(currentSessions);
			
            // Builds the coordinate systems with the default ranges, for example 0 to 110 for
            // levels, because no data set has been read yet.
            InitializeCoordinates();
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the print settings serialized data.
		/// </summary>
		/// <value>The print settings.</value>
		public new string PrintSettings
		{
			get { return base.PrintSettings; }
			set
			{
				// The comparison is made before the base setter stores the new string. That setter
				// already deserializes it through GetData.
				if (value != base.PrintSettings)
				{
					base.PrintSettings = value;
					// Settings are read again, then the coordinate systems are rebuilt, so a
					// changed grid-line flag or other axis setting takes effect at once.
					GetData();
					InitializeCoordinates();
				}
			}
		}

        /// <summary>
        /// Gets or sets the type of the print.
        /// </summary>
        /// <value>The type of the print.</value>
		public new ZenveNo.PrintWizard.PageElementType PrintType
		{
			get { return base.PrintType; }
			set
			{
				// Each named type acts as a command on ElementSettings. base.PrintType is never
				// changed, and the default type or an unknown name does nothing.
				if (value != null)
				{
					switch (value.Name)
					{
						case selectTypes:
							// The dialog stores the settings itself through SetData when the user
							// confirms, so the setter returns here without further work.
							DisplayCurveSelector();
							return;
						case rotateText:
							// Steps through 0, 90, 180 and 270, then wraps: 270 + 90 = 360, which
							// becomes 0.
							ElementSettings.Rotation += 90;
							if (ElementSettings.Rotation >= 360)
								ElementSettings.Rotation = 0;
							// SetData writes the change back into PrintSettings, so it is kept in
							// the serialized page.
							SetData();
							break;
						case printBorder:
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;
						case gridLines:
							// Grid lines are built into the axes, so the coordinate systems are
							// rebuilt before the settings are stored.
							ElementSettings.GridLines = !ElementSettings.GridLines;
                            InitializeCoordinates();
							SetData();
							break;
					}
				}
			}
		}
		#endregion
		#region Print Methods
        /// <summary>
        /// Delegate method that is called to print a Graph
        /// </summary>
        /// <param name="content"></param>
        /// <param name="controlRef"></param>
        /// <param name="designMode"></param>
        public void Print(Graphics content, ZenveNo.PrintWizard.IControl controlRef, bool designMode)
        {
            // Print may be called off the UI thread. The call is then re-sent through Invoke with
            // the same arguments, so the chart is touched on the control's own thread.
            if(this.InvokeRequired)
            {
                this.Invoke(new PrintDelegate(Print), new object[] {content, controlRef, designMode});
            }
            else
            {
                // Anti-aliased text and lines for the printed page.
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;

                // Truncate drops the fractions of the float bounds. For example, a width of 300.8
                // becomes 300.
                Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

                // rect is passed by ref, so the rotation can hand back bounds that fit the turned
                // drawing. Everything below, the border included, draws into that rect.
                Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

                if(designMode)
                {
                    // The designer shows an empty frame titled from the selected types, without
                    // reading any session data.
                    PrintForDesignMode(content, rect);
                }
                else if (TestDataList.Count <= 0)
                {
                    // Curves are gathered only while TestDataList is empty. After the first print
                    // that finds data, later prints skip straight to the render below, so sessions
                    // or selections changed after that point are not picked up here.
                    PopulateTestData(SessionDataList);
                    if (TestDataList.Count <= 0)
                    {
                        // No stored curve matches the selected test types and ear side, so the
                        // empty frame is printed as in design mode.
                        PrintForDesignMode(content, rect);
                    }
                    else
                    {
                        // The first curve decides which coordinate system keeps a locked aspect
                        // ratio and which one the white shading covers.
                        LockUnLockAspectRatio(TestDataList[0].Settings.TestType);
                        InitializeGraph(TestDataList[0].Settings.TestType);

                        // NumberOfTestTypes counts the selected flags. Two or more give the
                        // combined-view title; one gives the first curve's own test name.
                        chart.TitleText = (NumberOfTestTypes(ElementSettings.TestTypes) > 1 )
                                              ? Resources.CombinedView
                                              : TestDataList[0].Settings.TestName;

                        // A non-empty override replaces either title. The base constructor sets it
                        // to an empty string.
                        if (ElementSettings.HeaderOverideText != String.Empty)
                        {
                            chart.TitleText = ElementSettings.HeaderOverideText;
                        }

                        // Creates one chart curve and one TestUI item per gathered curve, and
                        // refills usedCoord.
                        PopulateTestUI();

                        // With two scales in use, for example a response curve followed by a gain
                        // curve, usedCoord holds [response, gain] and the gain Y axis moves to the
                        // right. Only the second entry is moved.
                        if (usedCoord.Count > 1)
                        {
                            usedCoord[1].YAxis.AxisPlacement = Placement.Right;
                        }

                        Print(content, rect);
                    }
                }
                else
                {
                    // Later prints reuse the chart as it was built the first time.
                    Print(content, rect);
                }

                // Drawn last, so the border lies on top of the chart.
                if (ElementSettings.Border)
                    PrintElementBase.DrawBorder(content, rect);
            }
        }

		/// <summary>
		/// Prints for design mode.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="rect">The rect.</param>
		private void PrintForDesignMode(Graphics content, Rectangle rect)
		{
			// The selected flags are passed as one value. A combination matches no single case in
			// GetGraphCoordinate and falls back to the response system.
			InitializeGraph(ElementSettings.TestTypes);

			// With one flag the title comes from tagTestTypeDictionary. With no flag, the
			// Undefined value, it gives the Undefined text.
			chart.TitleText = (NumberOfTestTypes(ElementSettings.TestTypes) > 1)
							  ? Resources.CombinedView
							  : tagTestTypeDictionary[ElementSettings.TestTypes];

            if (ElementSettings.HeaderOverideText != String.Empty)
            {
                chart.TitleText = ElementSettings.HeaderOverideText;
            }
			Print(content, rect);
		}

		/// <summary>
		/// Numbers of test types.
		/// </summary>
		/// <param name="testtype">The testtype.</param>
		/// <returns></returns>
		private static int NumberOfTestTypes(HITTestTypes testtype)
		{
			// Counts the set bits of the flags value by testing the lowest bit and shifting right.
			// For example, 11 (binary 1011) gives 1 + 1 + 0 + 1 = 3.
			int counter = 0;

			for (int mask = (int)testtype; mask != 0; mask >>= 1)
			{
				if ((mask & 1) != 0)
					counter++;
			}

			return counter;
		}

		/// <summary>
		/// Populates the test data.
		/// </summary>
		/// <param name="session">The session.</param>
		private void PopulateTestData(IEnumerable<SessionData> session)
		{
			// A null list, as when PopulateSessions has not run, leaves TestDataList and the
			// ranges as they are.
			if (session == null)
				return;

            // Group flags. Each range group takes its limits from the first matching test only,
            // across all sessions, because the flags are not reset per session.
            bool frequencyTest = false;
            bool gainTest = false;
            bool intermodulationTest = false;
            bool batteryCurrentTest = false;
            bool distortionTest = false;        
			
			// Cleared so that a repeat call does not add the same curves twice.
			TestDataList.Clear();

            // Find last session
		    SessionData lastSession = null;
		    // Finds the session with the latest CreateDateTime. On equal times the earlier one in
		    // the list is kept, because the comparison is strict.
		    foreach (SessionData data in session)
		    {
		        if (lastSession == null)
		        {
                    lastSession = data;
		        }
		        else
                {
                    if (lastSession.CreateDateTime < data.CreateDateTime)
                    {
                        lastSession = data;
                    }
                }
		    }


			foreach (SessionData data in session)
			{
                foreach (TestDataSet dataset in data.TestDataSets)
				{
					// Skips data sets whose type shares no flag with the selection. Undefined
					// serves as the empty flag value here.
					if ((dataset.TestType & ElementSettings.TestTypes ) == HITTestTypes.Undefined)
						continue;

					foreach (TestData.TestData t in dataset.Tests)
					{
                        // Skull simulator couplers switch to the force-based unit texts. Every
                        // test overwrites both texts, so the last test read decides the labels for
                        // all curves.
                        if (t.Settings.Coupler == CouplerType.Coupler_Skull_simulator || t.Settings.Coupler == CouplerType.Coupler_Skull_simulator_On_The_Head)
                        {
                            responseYAxisUnits = ZALNERO.HIT.HITCommon.Properties.Resource.textDByN;
                            gainYAxisUnits = ZALNERO.HIT.HITCommon.Properties.Resource.textDBGain_N_PA;
                        }
                        else
                        {
                            responseYAxisUnits = ZALNERO.HIT.HITCommon.Properties.Resource.textDBSPL;
                            gainYAxisUnits = ZALNERO.HIT.HITCommon.Properties.Resource.textDbGain;
                        }
                        
                        if(!frequencyTest)
						{
                            // Response-group types fix the response, input/output, input/output
                            // gain and attack/recovery ranges together. The input/output gain
                            // range is the intensity range shifted down by 50: 40 to 130 gives -10
                            // to 80.
                            if (t.Settings.TestType == HITTestTypes.ResponseCurve ||
                                t.Settings.TestType == HITTestTypes.AttackRecoveryTime || t.Settings.TestType == HITTestTypes.CoilFullOnGain || t.Settings.TestType == HITTestTypes.CoilResponseCurve ||
                                t.Settings.TestType == HITTestTypes.OSPL90 || t.Settings.TestType == HITTestTypes.SingleFrequency || t.Settings.TestType == HITTestTypes.InputOutput)
							{
                                minCoordinateSystemResponseValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemResponseValue = dataset.MaximumChartIntensity;
                                minCoordinateSystemInputOutputValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemInputOutputValue = dataset.MaximumChartIntensity;
                                minCoordinateSystemInputOutputGainValue = dataset.MinimumChartIntensity - 50;
                                maxCoordinateSystemInputOutputGainValue = dataset.MaximumChartIntensity - 50;
                                minCoordinateSystemAttackRecoveryValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemAttackRecoveryValue = dataset.MaximumChartIntensity;

                                if(t.Settings.TestType == HITTestTypes.AttackRecoveryTime)
                                {
                                    // The time scale is read only when the first response-group
                                    // test is an attack/recovery test. The cast throws
                                    // InvalidCastException if its settings are of another type.
                                    timeScale = ((TestSetupAttactRecoveryTime) t.Settings).TimeScale;
                                }
                                frequencyTest = true;
							}
						}
                        
                        if (!gainTest)
						{
                            // Gain-group types fix the gain and input noise ranges from the same
                            // data set.
                            if (t.Settings.TestType == HITTestTypes.GainCurve ||
                              t.Settings.TestType == HITTestTypes.ReferenceTestGain || t.Settings.TestType == HITTestTypes.FullOnGain ||
                              t.Settings.TestType == HITTestTypes.EquivalentInputNoise)
							{
                                minCoordinateSystemGainValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemGainValue = dataset.MaximumChartIntensity;
                                minCoordinateSystemInputNoiseValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemInputNoiseValue = dataset.MaximumChartIntensity;
                                gainTest = true;
							}
						}

                        if (!distortionTest)
                        {
                            // The distortion, battery and intermodulation groups each fix only
                            // their own range, again from the first matching test.
                            if (t.Settings.TestType == HITTestTypes.HarmonicDistortion || t.Settings.TestType == HITTestTypes.CoilHarmonicDistortion)
                            {
                                minCoordinateSystemDistortionValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemDistortionValue = dataset.MaximumChartIntensity;
                                distortionTest = true;
                            }
                        }

                        if (!batteryCurrentTest)
                        {
                            if (t.Settings.TestType == HITTestTypes.BatteryCurrentDrain)
                            {
                                minCoordinateSystemBatteryValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemBatteryValue = dataset.MaximumChartIntensity;
                                batteryCurrentTest = true;
                            }
                        }

                        if (!intermodulationTest)
                        {
                            if (t.Settings.TestType == HITTestTypes.IntermodulationDistortion)
                            {
                                minCoordinateSystemIntermodulationDistortionValue = dataset.MinimumChartIntensity;
                                maxCoordinateSystemIntermodulationDistortionValue = dataset.MaximumChartIntensity;
                                intermodulationTest = true;
                            }
                        }
                        
                        // An Undefined or Both ear side takes every curve. Otherwise only curves
                        // whose EarSide equals the selected side are kept.
                        if (ElementSettings.EarSide == EarSide.Undefined || ElementSettings.EarSide == EarSide.Both)
                        {
                            // Curves from any session other than the latest are flagged to be
                            // drawn as overlays. The flag is written onto the curve object itself.
                            if (lastSession != data )
                            {
                                t.ColorAsOverlay = true;
                            }
                            else
                            {
                                t.ColorAsOverlay = false;                                
                            }
                            TestDataList.Add(t);
                        }
						else if (ElementSettings.EarSide == t.EarSide)
						{
                            if (lastSession != data)
                            {
                                t.ColorAsOverlay = true;
                            }
                            else
                            {
                                t.ColorAsOverlay = false;  
                            }
                            
                            TestDataList.Add(t);
						}
					}
				}

                // Runs once per session inside the loop, so the coordinate systems are rebuilt
                // with the ranges gathered so far. The last call uses the ranges from all
                // sessions.
                InitializeCoordinates();
			}
		}

        private void PopulateTestUI()
        {
            // Removes the curves of the previous build and empties usedCoord before new ones are
            // made.
            ClearTestUi();

            foreach (TestData.TestData test in TestDataList)
            {
                // Each curve is created, given the coordinate system for its test type, and only
                // then added to the chart.
                LineCurve curve = chart.NewCurve<LineCurve>();

                curve.CoordinateSystem = GetGraphCoordinate(test.Settings.TestType);

                // Contains keeps usedCoord free of duplicates, so its order is the order in which
                // each scale first appears.
                if (!usedCoord.Contains(curve.CoordinateSystem))
                {
                    usedCoord.Add(curve.CoordinateSystem);
                }

                chart.AddCurve(curve);
                // The TestUI item receives the test data and the chart. ClearTestUi later uses its
                // TestCurve and additional curves to take them off again.
                testUI.Add(CreateNewTestUIItem(test));

                // Limit curves are drawn only when ShowLimits is on and the settings derive from
                // TestSetupCommon, which carries LowerLimits and UpperLimits.
                if (ElementSettings.ShowLimits && test.Settings is ZALNERO.HIT.SettingsData.TestSetupCommon)
                {
                    CreateLimits(chart, curve.CoordinateSystem, (ZALNERO.HIT.SettingsData.TestSetupCommon)test.Settings);
                }

                // The chart is updated after each curve is added.
                chart.UpdateUi();
            }
        }

        private void CreateLimits(HITChart hitChart, CoordinateSystem coordinateSystem, ZALNERO.HIT.SettingsData.TestSetupCommon settings)
        {
            // Each limit dictionary becomes a polyline, with the key as X and the value as Y. For
            // example, {500: 90, 1000: 95} gives points (500, 90) and (1000, 95), joined in the
            // dictionary's enumeration order.
            List<XYPoint> listLower = ConvertToListXY(settings.LowerLimits);
            List<XYPoint> listUpper = ConvertToListXY(settings.UpperLimits);

            // Lower and upper limits become two separate black curves on the same coordinate
            // system as the test curve.
            CreateLimitCurve(hitChart, coordinateSystem, listLower);

            CreateLimitCurve(hitChart, coordinateSystem, listUpper);
        }

        /// <summary>
        /// Converts to [0] = XAxis, [1] = YAxis
        /// </summary>
        /// <param name="lowerLimits"></param>
        /// <returns></returns>
        private List<XYPoint> ConvertToListXY(Dictionary<int, double> lowerLimits)
        {
            List<XYPoint> returnList = new List<XYPoint>();
            // Used for both limit sets despite the parameter name. An empty dictionary gives an
            // empty list and so a curve with no points.
            foreach (KeyValuePair<Int32, double> keyValuePair in lowerLimits)
            {
                returnList.Add( new XYPoint(keyValuePair.Key, keyValuePair.Value) );
            }

            return returnList;
        }

        private static void CreateLimitCurve(HITChart hitChart, CoordinateSystem coordinateSystem, List<XYPoint> listLower)
        {
            // Limit curves are drawn black, 1.5 wide, on the coordinate system they are given.
            LineCurve limitCurveLower = hitChart.NewCurve<LineCurve>();
            limitCurveLower.CoordinateSystem = coordinateSystem;
            limitCurveLower.DataList = listLower;
            limitCurveLower.Color = Color.Black;
            limitCurveLower.LineWidth = 1.5f;

            hitChart.AddCurve(limitCurveLower);
        }

        /// <summary>
        /// Creates the new test UI item.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private TestUI.TestUI CreateNewTestUIItem(TestData.TestData data)
        {
            TestUI.TestUI testuiTemp;
            // Picks the TestUI class that draws each test type. Most cases take the coordinate
            // system from GetGraphCoordinate, so a curve and its TestUI item share one scale.
            switch (data.Settings.TestType)
            {
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.CoilFullOnGain:
                case HITTestTypes.OSPL90:
                case HITTestTypes.CoilResponseCurve:
                    // Only the response-type items take filledCurveManager, and all of them share
                    // it.
                    testuiTemp = new TestUIResponseCurve(data,
                                                         GetGraphCoordinate(data.Settings.TestType), chart,
                                                         filledCurveManager);
                    break;
                case HITTestTypes.GainCurve:
                    // this includes the Gain 90dB Test too
                case HITTestTypes.FullOnGain:
                    // this includes the FullOn Gain test as well
                    testuiTemp = new TestUIGainCurve(data,
                                                     GetGraphCoordinate(data.Settings.TestType), chart);
                    break;
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.CoilHarmonicDistortion:
                    testuiTemp = new TestUIHarmonicDistortion(data,
                                                              GetGraphCoordinate(data.Settings.TestType), chart);
                    break;
                case HITTestTypes.IntermodulationDistortion:
                    testuiTemp = new TestUIIntermodulationDistortion(data,
                                                                     GetGraphCoordinate(data.Settings.TestType),
                                                                     chart);
                    break;
                case HITTestTypes.InputOutput:
                    // Input/output items plot on the input/output system: its X axis runs from 35
                    // to 100, and its Y axis is the response axis.
                    testuiTemp = new TestUIInputOutput(data,
                                                       GetGraphCoordinate(data.Settings.TestType),
                                                       chart, null);
                    break;
                case HITTestTypes.AttackRecoveryTime:
                    testuiTemp = new TestUIAttackRecoveryTime(data,
                                                              GetGraphCoordinate(data.Settings.TestType),
                                                              chart);
                    break;

                case HITTestTypes.BatteryCurrentDrain:
                    testuiTemp = new TestUIBatteryCurrentDrain(data,
                                                               GetGraphCoordinate(data.Settings.TestType),
                                                               chart);
                    break;
                case HITTestTypes.EquivalentInputNoise:
                    testuiTemp = new TestUIEquivalentNoise(data,
                                                           GetGraphCoordinate(data.Settings.TestType), chart);
                    break;
                case HITTestTypes.ReferenceTestGain:
                    testuiTemp = new TestUIReferenceTestGain(data,
                                                             GetGraphCoordinate(data.Settings.TestType), chart);
                    break;
                case HITTestTypes.Directionality:
                    // Directionality uses two systems: a fixed -20 to 90 overlay on the right,
                    // plus the main response or gain system, chosen by ShowAsResponseCurve. The
                    // cast throws InvalidCastException if the settings are not TestSetupCommon.
                    if (((TestSetupCommon) data.Settings).ShowAsResponseCurve)
                    {
                        testuiTemp = new TestUIDirectionality(data,
                                                              coordinateSystemDirectionalityResponse,
                                                              coordinateSystemResponse, chart);
                    }
                    else
                    {
                        testuiTemp = new TestUIDirectionality(data,
                                                              coordinateSystemDirectionalityGain, coordinateSystemGain,
                                                              chart);
                    }

                    break;

                case HITTestTypes.SingleFrequency:
                    // Passes the response system directly, the same one GetGraphCoordinate returns
                    // for this type.
                    testuiTemp = new TestUISingleFrequency(data,
                                                           coordinateSystemResponse, chart);
                    break;
                
                case HITTestTypes.Delay:
                    // Passes the delay system directly, the same one GetGraphCoordinate returns
                    // for Delay.
                    testuiTemp = new TestUIDelay(data,
                                                  coordinateSystemDelay, chart);
                    break;

                default:
                    // Any other type, for example Pause, gets the generic item on the response
                    // system, which is GetGraphCoordinate's default.
                    testuiTemp = new TestUICommon(data,
                                                  GetGraphCoordinate(data.Settings.TestType), chart);
                    break;
            }

            return testuiTemp;
        }

        /// <summary>
        /// Changes the coordinate system depending on test type
        /// </summary>
        /// <param name="testType">Test Type</param>
        private void LockUnLockAspectRatio(HITTestTypes testType)
        {
            //unlock the aspect ratio for all coordinate systems.
            coordinateSystemResponse.UnlockAxesAspectRatio();
            // Every system except attack/recovery is unlocked first, so only the one chosen below
            // stays locked. Attack/recovery is never locked in this class.
            coordinateSystemGain.UnlockAxesAspectRatio();
            coordinateSystemDistortion.UnlockAxesAspectRatio();
            coordinateSystemIntermodulationDistortion.UnlockAxesAspectRatio();
            coordinateSystemInputOutput.UnlockAxesAspectRatio();
            coordinateSystemBattery.UnlockAxesAspectRatio();
            coordinateSystemAttackRecovery.UnlockAxesAspectRatio();
            coordinateSystemInputNoise.UnlockAxesAspectRatio();
            coordinateSystemDirectionalityResponse.UnlockAxesAspectRatio();
            coordinateSystemDirectionalityGain.UnlockAxesAspectRatio();
            coordinateSystemInputOutputGain.UnlockAxesAspectRatio();            
            coordinateSystemDelay.UnlockAxesAspectRatio();

            //lock the aspect ratio for whichever coordinate system currently visible.
            switch (testType)
            {
                // The ratios repeat the ones set in InitializeCoordinates: 1 to 50 for level
                // scales, 1 to 5 for percent and current scales, 1 to 10 for delay. Types without
                // their own case, such as Directionality or Pause, lock the response system.
                case HITTestTypes.BatteryCurrentDrain:
                    coordinateSystemBattery.LockAxesAspectRatio(1, 5);
                    break;
                case HITTestTypes.EquivalentInputNoise:
                    coordinateSystemInputNoise.LockAxesAspectRatio(1, 50);
                    break;
                case HITTestTypes.GainCurve:
                case HITTestTypes.FullOnGain:
                case HITTestTypes.ReferenceTestGain:
                    coordinateSystemGain.LockAxesAspectRatio(1, 50);
                    break;
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.CoilHarmonicDistortion:
                    coordinateSystemDistortion.LockAxesAspectRatio(1, 5);
                    break;
                case HITTestTypes.InputOutput:
                    coordinateSystemInputOutput.LockAxesAspectRatio(1000, 1000);
                    break;
                case HITTestTypes.IntermodulationDistortion:
                    coordinateSystemIntermodulationDistortion.LockAxesAspectRatio(1, 5);
                    break;
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.CoilResponseCurve:                
                case HITTestTypes.SingleFrequency:
                case HITTestTypes.OSPL90:
                    // This includes the FullOn Response Curve and the OSPL 90 Curve as well
                    coordinateSystemResponse.LockAxesAspectRatio(1, 50);
                    break;
                case HITTestTypes.Delay:
                    coordinateSystemDelay.LockAxesAspectRatio(1, 10);
                    break;

                default :
                    coordinateSystemResponse.LockAxesAspectRatio(1, 50);
                    break;
            }
        }

        /// <summary>
        /// Displays the curve selector.
        /// </summary>
        private void DisplayCurveSelector()
        {
            // Unlike the base DisplayTypeSelector, this dialog also edits ShowLimits and the
            // header override text, and it is shown without an owner window.
            GraphType form = new GraphType(true, true);

            form.TestTypes = ElementSettings.TestTypes;
            form.EarSide = ElementSettings.EarSide;
            form.ShowLimits = ElementSettings.ShowLimits;
            form.HeaderOverideText = ElementSettings.HeaderOverideText;

            if (form.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.TestTypes = form.TestTypes;
                ElementSettings.EarSide = form.EarSide;

                ElementSettings.ShowLimits = form.ShowLimits;
                ElementSettings.HeaderOverideText = form.HeaderOverideText;

                // On cancel nothing changes. On OK, SetData serializes the new choice. Curves
                // already gathered stay as they are, because Print reads sessions only while
                // TestDataList is empty.
                SetData();
            }
        }

        private void ClearTestUi()
        {
            // usedCoord is emptied here because PopulateTestUI refills it from the new curves.
            usedCoord.Clear();
            foreach (TestUI.TestUI uibase in testUI)
            {
                // The additional curves and the main TestCurve of each item are taken off the
                // chart before testUI is emptied, so a rebuild does not stack old curves on new
                // ones.
                for (int i = 0; i < uibase.GetAdditionalCurves().Length; i++)
                {
                    chart.RemoveCurve(uibase.GetAdditionalCurves()[i]);
                }

                chart.RemoveCurve(uibase.TestCurve);
            }

            testUI.Clear();
        }

        /// <summary>
        /// Initializes the coordinate systems.
        /// </summary>
        private void InitializeCoordinates()
        {
            //====================================================================
            //  Fixed Coordinate System used for Freq Response displays
            //====================================================================
            chart.ShowExtraGridLines = ElementSettings.GridLines;
            // Each call creates new coordinate systems on the chart and overwrites the fields.
            // Curves built earlier keep the systems they were given, so PopulateTestUI has to run
            // after the last call.
            coordinateSystemResponse = chart.NewCoordinateSystem();
            coordinateSystemResponse.LockAxesAspectRatio(1, 50);
            coordinateSystemResponse.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemResponse.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Lets set up the X Axis
            Axis xAxis = coordinateSystemResponse.XAxis;
            // Logarithmic frequency axis from 100 to 12000 with kilo units. Labels show the value
            // divided by 1000, so 1600 shows as 1.6.
            xAxis.Min = 100;
            xAxis.Max = 12000;
            xAxis.SetUnits(Resource.textKiloHz, 1);
            xAxis.Logarithmic = true;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;
            xAxis.ClearGridLines();
            // With grid lines: the .2 to 10 labels, heavier lines at 1600 and 2500, and an
            // automatic grid. Without: one line under each label from 125 to 10000.
            if (ElementSettings.GridLines)
            {
                xAxis.AddCustomLabel(200, ".2");
                xAxis.AddCustomLabel(500, ".5");
                xAxis.AddCustomLabel(1000, "1");
                xAxis.AddCustomLabel(1600, "1.6");
                xAxis.AddCustomLabel(2500, "2.5");
                xAxis.AddCustomLabel(4000, "4");
                xAxis.AddCustomLabel(8000, "8");
                xAxis.AddCustomLabel(10000, "10");

                xAxis.AddGridLines(2, LineStyle.Dashed, Color.DarkGray, new double[] { 1600, 2500 });

                xAxis.SetAutoGrid(10, LineStyle.Dashed, 2, Color.DarkGray);

            }
            else
            {
                xAxis.AddCustomLabel(125, ".125");
                xAxis.AddCustomLabel(250, ".25");
                xAxis.AddCustomLabel(500, ".5");
                xAxis.AddCustomLabel(1000, "1");
                xAxis.AddCustomLabel(2000, "2");
                xAxis.AddCustomLabel(4000, "4");
                xAxis.AddCustomLabel(8000, "8");
                xAxis.AddCustomLabel(10000, "10");

                xAxis.AddGridLines(1, LineStyle.Dashed, Color.DarkGray, new double[] { 125, 250, 500, 1000, 2000, 4000, 8000, 10000 });
            }


            //Now lets set up the Y Axis initial properties        
            Axis yAxis = coordinateSystemResponse.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(responseYAxisUnits, 1);
            yAxis.Min = minCoordinateSystemResponseValue;
            // A maximum of 0 comes from a blank chart setting. 150 is used instead and written
            // back into the field, so later calls keep it.
            if (maxCoordinateSystemResponseValue == 0)
                maxCoordinateSystemResponseValue = 150; // this takes care of the case where the Max for the resp or gain chart is blank. This was the case for the Left Directionality chart
            yAxis.Max = maxCoordinateSystemResponseValue;
            yAxis.Logarithmic = false;
            // The grid-line setting raises the width of the 11 grid to 2 and adds a second
            // SetAutoGrid call with 55 at width 1. The other Y axes follow the same pattern.
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }

            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.ResponseCurve, yAxis.Min, yAxis.Max));

            //====================================================================
            //  Fixed Coordinate System used for Gain displays
            //====================================================================

            coordinateSystemGain = chart.NewCoordinateSystem();
            coordinateSystemGain.LockAxesAspectRatio(1, 50);
            // The gain system reuses the response X axis object, so both share its range, labels
            // and grid.
            coordinateSystemGain.XAxis = coordinateSystemResponse.XAxis;
            coordinateSystemGain.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemGain.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemGain.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(gainYAxisUnits, 1);
            // The gain range comes from PopulateTestData and stays 0 to 110 until a gain-group
            // data set is read.
            yAxis.Min = minCoordinateSystemGainValue;
            yAxis.Max = maxCoordinateSystemGainValue;
            yAxis.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }

            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.GainCurve, yAxis.Min, yAxis.Max));

            //====================================================================
            //  Fixed Coordinate System used for Harmonic Distortion displays
            //====================================================================

            coordinateSystemDistortion = chart.NewCoordinateSystem();
            coordinateSystemDistortion.LockAxesAspectRatio(1, 5);
            // Percent THD scale on the shared frequency axis, 0 to 11 until a distortion data set
            // gives a range.
            coordinateSystemDistortion.XAxis = coordinateSystemResponse.XAxis;
            coordinateSystemDistortion.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemDistortion.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemDistortion.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(Resource.textPercentTHD, 1);
            yAxis.Min = minCoordinateSystemDistortionValue;
            yAxis.Max = maxCoordinateSystemDistortionValue;
            yAxis.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }
            
            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.HarmonicDistortion, yAxis.Min, yAxis.Max));

            //====================================================================
            //  Fixed Coordinate System used IMD displays
            //====================================================================

            coordinateSystemIntermodulationDistortion = chart.NewCoordinateSystem();
            coordinateSystemIntermodulationDistortion.LockAxesAspectRatio(1, 5);
            // Percent IMD scale on the shared frequency axis, 0 to 11 until an intermodulation
            // data set gives a range.
            coordinateSystemIntermodulationDistortion.XAxis = coordinateSystemResponse.XAxis;
            coordinateSystemIntermodulationDistortion.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemIntermodulationDistortion.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemIntermodulationDistortion.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(Resource.textPercentIMD, 1);
            yAxis.Min = minCoordinateSystemIntermodulationDistortionValue;
            yAxis.Max = maxCoordinateSystemIntermodulationDistortionValue;
            yAxis.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }

            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.IntermodulationDistortion, yAxis.Min, yAxis.Max));

            //======================================================================
            //  Fixed Coordinate System used for Directionality Response displays
            //======================================================================

            coordinateSystemDirectionalityResponse = chart.NewCoordinateSystem();
            coordinateSystemDirectionalityResponse.LockAxesAspectRatio(1, 50);
            coordinateSystemDirectionalityResponse.XAxis = coordinateSystemResponse.XAxis;
            coordinateSystemDirectionalityResponse.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemDirectionalityResponse.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemDirectionalityResponse.YAxis;
            // Directionality overlays keep a fixed -20 to 90 scale on the right, whatever the
            // data. The top value 90 gets an empty label, so it carries no text.
            yAxis.Min = -20;
            yAxis.Max = 90;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(responseYAxisUnits, 1);
            yAxis.Logarithmic = false;

            // We always fix the axis as this primary purpose is to cover up the unwanted portions of the main plot
            yAxis.AddCustomLabel(-20, "-20");
            yAxis.AddCustomLabel(-10, "-10");
            yAxis.AddCustomLabel(0, "0");
            yAxis.AddCustomLabel(10, "10");
            yAxis.AddCustomLabel(20, "20");
            yAxis.AddCustomLabel(90, "");

            yAxis.AxisPlacement = Placement.Right;

            //======================================================================
            //  Fixed Coordinate System used for Directionality Gain displays
            //======================================================================

            coordinateSystemDirectionalityGain = chart.NewCoordinateSystem();
            coordinateSystemDirectionalityGain.LockAxesAspectRatio(1, 50);
            // Takes the gain X axis, which is the same object as the response X axis.
            coordinateSystemDirectionalityGain.XAxis = coordinateSystemGain.XAxis;
            coordinateSystemDirectionalityGain.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemDirectionalityGain.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemDirectionalityGain.YAxis;
            yAxis.Min = -20;
            yAxis.Max = 90;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(responseYAxisUnits, 1);
            yAxis.Logarithmic = false;

            // We always fix the axis as this primary purpose is to cover up the unwanted portions of the main plot
            yAxis.AddCustomLabel(-20, "-20");
            yAxis.AddCustomLabel(-10, "-10");
            yAxis.AddCustomLabel(0, "0");
            yAxis.AddCustomLabel(10, "10");
            yAxis.AddCustomLabel(20, "20");
            yAxis.AddCustomLabel(90, "");

            yAxis.AxisPlacement = Placement.Right;

            //====================================================================
            //  Fixed Coordinate System used for Attack Recovery displays
            //====================================================================

            coordinateSystemAttackRecovery = chart.NewCoordinateSystem();
            // Attack/recovery gets its own linear time axis from -1 to 310 ms, with labels every
            // 50 from 0 to 300.
            coordinateSystemAttackRecovery.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemAttackRecovery.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Setup new XAxis
            xAxis = coordinateSystemAttackRecovery.XAxis;

            xAxis.Min = -1;
            xAxis.Max = 310;
            xAxis.SetUnits(Resource.textMilliSecond, 1);
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;

            xAxis.AddCustomLabel(0, "0");
            xAxis.AddCustomLabel(50, "50");
            xAxis.AddCustomLabel(100, "100");
            xAxis.AddCustomLabel(150, "150");
            xAxis.AddCustomLabel(200, "200");
            xAxis.AddCustomLabel(250, "250");
            xAxis.AddCustomLabel(300, "300");

            if (ElementSettings.GridLines)
            {
                xAxis.AddGridLines(2, LineStyle.Dashed, Color.DarkGray, new double[] { 0, 50, 100, 150, 200, 250, 300 });
                xAxis.SetAutoGrid(0, 300, 30, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                xAxis.AddGridLines(LineStyle.Dashed, Color.DarkGray, new double[] { 0, 50, 100, 150, 200, 250, 300 });
            }
            
            // A time scale read from an attack/recovery test replaces this default axis, its
            // labels and its grid lines.
            if( timeScale != Int32.MaxValue )
            {
                SetupAttackRecoveryCoordinateSystem(timeScale);
            }

            //Now lets set up the Y Axis
            yAxis = coordinateSystemAttackRecovery.YAxis;
            // As for the response scale, a blank maximum of 0 becomes 150 and is kept in the
            // field.
            if (maxCoordinateSystemAttackRecoveryValue == 0)
                maxCoordinateSystemAttackRecoveryValue = 150; // this takes care of the case where the Max for the resp or gain chart is blank. This was the case for the Left Directionality chart
            yAxis.Min = minCoordinateSystemAttackRecoveryValue;
            yAxis.Max = maxCoordinateSystemAttackRecoveryValue;
            yAxis.SetUnits(responseYAxisUnits, 1);

            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }

            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.AttackRecoveryTime, yAxis.Min, yAxis.Max));

            //====================================================================
            //  Fixed Coordinate System used for Battery CurrentDrain displays
            //====================================================================

            coordinateSystemBattery = chart.NewCoordinateSystem();
            // Battery current in mA against the shared frequency axis, 0 to 11 until a battery
            // data set gives a range.
            coordinateSystemBattery.LockAxesAspectRatio(1, 5);
            coordinateSystemBattery.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemBattery.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemBattery.XAxis = coordinateSystemResponse.XAxis;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemBattery.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(Resource.textMilliAmpere, 1);
            yAxis.Min = minCoordinateSystemBatteryValue;
            yAxis.Max = maxCoordinateSystemBatteryValue;
            yAxis.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }
                
            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.BatteryCurrentDrain, yAxis.Min, yAxis.Max));

            //====================================================================
            //  Fixed Coordinate System used for Input Noise displays
            //====================================================================
            coordinateSystemInputNoise = chart.NewCoordinateSystem();
            coordinateSystemInputNoise.LockAxesAspectRatio(1, 50);
            coordinateSystemInputNoise.XAxis = coordinateSystemGain.XAxis;
            // Input noise shares both axes with the gain system, so it plots on the gain Y range.
            coordinateSystemInputNoise.YAxis = coordinateSystemGain.YAxis;
            coordinateSystemInputNoise.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemInputNoise.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //====================================================================
            //  Fixed Coordinate System used for Input Vs Output displays
            //====================================================================
            coordinateSystemInputOutput = chart.NewCoordinateSystem();
            // The equal arguments 1000 and 1000 lock the input/output plot to the same ratio on
            // both axes.
            coordinateSystemInputOutput.LockAxesAspectRatio(1000, 1000);
            // Output uses the response Y axis. Input has its own X axis from 35 to 100, labelled
            // in input dB SPL.
            coordinateSystemInputOutput.YAxis = coordinateSystemResponse.YAxis;
            coordinateSystemInputOutput.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemInputOutput.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Lets set up the X Axis
            xAxis = coordinateSystemInputOutput.XAxis;
            xAxis.Min = 35;
            xAxis.Max = 100;
            xAxis.SetUnits(Resource.textDBSPL + " - " + Resource.textIn, 1);
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;

            //Setup custom labels
            xAxis.AddCustomLabel(40, "40");
            xAxis.AddCustomLabel(50, "50");
            xAxis.AddCustomLabel(60, "60");
            xAxis.AddCustomLabel(70, "70");
            xAxis.AddCustomLabel(80, "80");
            xAxis.AddCustomLabel(90, "90");
            xAxis.AddCustomLabel(100, "100");

            //Setup gridlines
            if (ElementSettings.GridLines)
            {
                // Grid lines give heavy lines every 10 from 40 to 100 and thin lines every 2
                // between them. Without grid lines only the every-10 lines are drawn.
                xAxis.AddGridLines(2, LineStyle.Dashed, Color.DarkGray, new double[] { 40, 50, 60, 70, 80, 90, 100 });
                xAxis.AddGridLines(1, LineStyle.Dashed, Color.DarkGray, new double[] { 36, 38, 42, 44, 46, 48, 52, 54, 56, 58, 62, 64, 66, 68 });
                xAxis.AddGridLines(1, LineStyle.Dashed, Color.DarkGray, new double[] { 72, 74, 76, 78, 82, 84, 86, 88, 92, 94, 96, 98 });
            }
            else
            {
                xAxis.AddGridLines(LineStyle.Dashed, Color.DarkGray, new double[] { 40, 50, 60, 70, 80, 90, 100 });
            }

            //====================================================================
            //  Fixed Coordinate System used for Input Vs Output Gain displays
            //====================================================================

            coordinateSystemInputOutputGain = chart.NewCoordinateSystem();
            coordinateSystemInputOutputGain.LockAxesAspectRatio(1, 50);
            // Shares the input/output X axis. Its Y range comes from the YaxisDefines defaults for
            // gain curves, and its axis sits on the right.
            coordinateSystemInputOutputGain.XAxis = coordinateSystemInputOutput.XAxis;
            coordinateSystemInputOutputGain.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemInputOutputGain.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemInputOutputGain.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(gainYAxisUnits, 1);
            yAxis.Min = ZALNERO.HIT.HITCommon.YaxisDefines.DefaultMinValue(HITTestTypes.GainCurve);
            yAxis.Max = ZALNERO.HIT.HITCommon.YaxisDefines.DefaultMaxValue(HITTestTypes.GainCurve);
            yAxis.Logarithmic = false;
            
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1, Color.DarkGray);
            }
            
            //This will ensure that the initial intensity and machine matching values are displayed
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.GainCurve, yAxis.Min, yAxis.Max));
            yAxis.AxisPlacement = Placement.Right;

            //====================================================================
            //  Fixed Coordinate System used for Delay displays
            //====================================================================
            coordinateSystemDelay = chart.NewCoordinateSystem();
            coordinateSystemDelay.LockAxesAspectRatio(1,10);
            
            coordinateSystemDelay.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemDelay.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            // Delay in milliseconds against the shared frequency axis, with its range from the
            // YaxisDefines defaults for Delay. The grid calls here pass no colour.
            coordinateSystemDelay.XAxis = coordinateSystemResponse.XAxis;

            //Now lets set up the Y Axis initial properties        
            yAxis = coordinateSystemDelay.YAxis;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(Resource.textMilliSecond, 1);
            yAxis.Min = ZALNERO.HIT.HITCommon.YaxisDefines.DefaultMinValue(HITTestTypes.Delay); 
            yAxis.Max = ZALNERO.HIT.HITCommon.YaxisDefines.DefaultMaxValue(HITTestTypes.Delay);
            yAxis.Logarithmic = false;
             
             yAxis.ClearGridLines();

            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 2);
                yAxis.SetAutoGrid(55, LineStyle.Dashed, 1);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Dashed, 1);
            }

            yAxis.AddLabels(yAxis.Min, yAxis.Max, 11);
        }

        /// <summary>
        /// Setups the attack recovery coordinate system.
        /// </summary>
        /// <param name="timescale">The timescale.</param>
        private void SetupAttackRecoveryCoordinateSystem(int timescale)
        {
            // endTime is at least 200, so a smaller time scale, such as 150, still gets a 200 ms
            // axis.
            double endTime = 200;
            double divisor = 1;
            int gridSize = 100;
            string units = Resource.textMilliSecond;

            if (timescale > endTime)
            {
                endTime = timescale;
            }
            
            // The grid step grows with endTime. From 3000 upward the steps are whole seconds and
            // the unit text switches to seconds.
            if (endTime >= 60000)
            {
                gridSize = 10000;
                units = Resource.textSecond;
            }
            else if (endTime >= 21000)
            {
                gridSize = 5000;
                units = Resource.textSecond;
            }
            else if (endTime >= 11000)
            {
                gridSize = 2000;
                units = Resource.textSecond;
            }
            else if (endTime >= 3000)
            {
                gridSize = 1000;
                units = Resource.textSecond;
            }
            else if (endTime > 1000)
            {
                gridSize = 250;
            }
            else if (endTime >= 600)
            {
                gridSize = 100;
            }
            else
            {
                gridSize = 50;
            }

            // divisor turns millisecond positions into second labels once the step is 1000 or
            // more.
            if (gridSize >= 1000)
            {
                divisor = 1000;
            }

            Axis xAxis = coordinateSystemAttackRecovery.XAxis;
            xAxis.Min = -1d;
            // gridSize / 5 is integer division and adds a fifth of a step of room at the end. For
            // example, 5000 with a step of 1000 gives a maximum of 5200; 200 with a step of 50
            // gives 210.
            xAxis.Max = endTime + gridSize / 5;
            xAxis.SetUnits(units, 1);

            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;

            // One slot per label: endTime / gridSize + 1, rounded up, matching the loop bound
            // below. For 5000 and 1000 that is 6 labels, 0 to 5 s; for 1100 and 250 it is
            // ceil(5.4) = 6 labels, 0 to 1250 ms.
            double[] linelocations = new double[(int)Math.Ceiling(endTime / gridSize + 1)];

            // The default labels and grid lines set by InitializeCoordinates are cleared first.
            xAxis.ClearLabels();
            xAxis.ClearGridLines();

            for (int i = 0; i < (endTime / gridSize) + 1; i++)
            {
                // i * gridSize / divisor is a double and ToInt32 rounds it. With a step of 1000
                // and a divisor of 1000, position 3000 shows as 3.
                xAxis.AddCustomLabel(i * gridSize, System.Convert.ToInt32(i * gridSize / divisor).ToString());

                linelocations[i] = i * gridSize;
            }

            // With grid lines: heavy lines at each label plus an automatic grid of endTime /
            // (gridSize / 5) parts, which is 25 for 5000 and 1000. Without grid lines the cleared
            // axis keeps no grid lines.
            if (ElementSettings.GridLines)
            {
                xAxis.ClearGridLines();
                xAxis.AddGridLines(2, LineStyle.Dashed, Color.DarkGray, linelocations);
                xAxis.SetAutoGrid(0, endTime, (int)( endTime / (gridSize/5)), LineStyle.Dashed, 1);
            }
        }

        /// <summary>
        /// Initializes the graph.
        /// </summary>
        /// <param name="testtype">The testtype.</param>
        private void InitializeGraph(HITTestTypes testtype)
		{
            // Only one shading curve exists at a time; the previous one is taken off the chart
            // before a new one is made.
            if (curveShading != null)
			{
				chart.RemoveCurve(curveShading);
			}

            curveShading = chart.NewCurve<FilledCurve>();
			// Placed on the system for the given type. A combination of flags or an unmapped type
			// gets the response system.
			curveShading.CoordinateSystem = GetGraphCoordinate(testtype);
            
            // Must follow the coordinate system assignment, because the corners are read from that
            // system's axes.
            SetCurveShadingValues();
            
            // Both colours are white, so the shading paints the plot area plain white.
            curveShading.Color2 = Color.White;
            curveShading.Color = Color.White;

			chart.AddCurve(-5, curveShading);
		}
		#endregion


        #region Dictionaries
        private void InitDictionary()
        {
            // Undefined has an entry, so PrintForDesignMode finds a title when no type is
            // selected. Each key may be added only once.
            tagTestTypeDictionary.Add(HITTestTypes.Undefined, Resource.textUndefined);
            tagTestTypeDictionary.Add(HITTestTypes.AttackRecoveryTime,Resource.textTestAttackRecoveryTime);

            tagTestTypeDictionary.Add(HITTestTypes.BatteryCurrentDrain, Resource.textTestBatteryDrain);

            tagTestTypeDictionary.Add(HITTestTypes.Directionality, Resource.textTestDirectionality);

            tagTestTypeDictionary.Add(HITTestTypes.EquivalentInputNoise, Resource.textTestEquivalentInputNoise);

            tagTestTypeDictionary.Add(HITTestTypes.GainCurve, Resource.textTestGainCurve);

            tagTestTypeDictionary.Add(HITTestTypes.HarmonicDistortion, Resource.textTestHarmonicDistortion);

            tagTestTypeDictionary.Add(HITTestTypes.InputOutput, Resource.textTestInputOutput);
            
            tagTestTypeDictionary.Add(HITTestTypes.IntermodulationDistortion, Resource.textTestIntermodulationDistortion);

            tagTestTypeDictionary.Add(HITTestTypes.Pause, Resource.textTestPause);

            tagTestTypeDictionary.Add(HITTestTypes.ReferenceTestGain,Resource.textTestReferenceTestGain);

            tagTestTypeDictionary.Add(HITTestTypes.ResponseCurve,Resource.textTestResponseCurve);

            tagTestTypeDictionary.Add(HITTestTypes.SingleFrequency, Resource.textTestSingleFrequency);

            tagTestTypeDictionary.Add(HITTestTypes.ResponseGainInputOutput,Resource.textResponseGainInputOutput);
            
            tagTestTypeDictionary.Add(HITTestTypes.FullOnGain, Resource.textFullOnGain);

            tagTestTypeDictionary.Add(HITTestTypes.CoilFullOnGain, Resource.textCoilFullOnGain);
            
            tagTestTypeDictionary.Add(HITTestTypes.CoilHarmonicDistortion, Resource.textCoilHarmonicDistortion);

            tagTestTypeDictionary.Add(HITTestTypes.OSPL90, Resource.textOSPL90);

            tagTestTypeDictionary.Add(HITTestTypes.CoilResponseCurve, Resource.textCoilResponseCurve);

            tagTestTypeDictionary.Add(HITTestTypes.Delay, Resource.textDelayCurve);
        }		
		#endregion


		/// <summary>
		/// Sets the curve shading values.
		/// </summary>
		private void SetCurveShadingValues()
		{
			// The shading spans the axis rectangle: DataList is the lower edge at minY and
			// DataList2 the upper edge at maxY. On the response system with 0 to 110, that gives
			// (100, 0)-(12000, 0) and (100, 110)-(12000, 110).
			double maxY = curveShading.CoordinateSystem.YAxis.Max;
			double minY = curveShading.CoordinateSystem.YAxis.Min;
			double minX = curveShading.CoordinateSystem.XAxis.Min;
			double maxX = curveShading.CoordinateSystem.XAxis.Max;

            // A new curve has no points yet, so two are added to each list; otherwise the existing
            // two are replaced in place.
            if (curveShading.DataList == null || curveShading.DataList.Count <= 0)
			{
				curveShading.DataList.Add(new XYPoint(minX, minY));
				curveShading.DataList.Add(new XYPoint(maxX, minY));
				curveShading.DataList2.Add(new XYPoint(minX, maxY));
				curveShading.DataList2.Add(new XYPoint(maxX, maxY));
			}
			else
			{
				curveShading.DataList[0] = new XYPoint(minX, minY);
				curveShading.DataList[1] = new XYPoint(maxX, minY);
				curveShading.DataList2[0] = new XYPoint(minX, maxY);
				curveShading.DataList2[1] = new XYPoint(maxX, maxY);
			}
        }

        /// <summary>
        /// Gets the graph coordinate.
        /// </summary>
        /// <param name="testtype">The testtype.</param>
        /// <returns></returns>
		private CoordinateSystem GetGraphCoordinate(HITTestTypes testtype)
		{
			// Maps a test type to its coordinate system. Directionality, Pause, Undefined and
			// combined flags fall to the response system.
			switch (testtype)
			{
				case HITTestTypes.AttackRecoveryTime:
					return coordinateSystemAttackRecovery;

				case HITTestTypes.BatteryCurrentDrain:
					return coordinateSystemBattery;

				case HITTestTypes.EquivalentInputNoise:
					return coordinateSystemInputNoise;

                case HITTestTypes.GainCurve:
                case HITTestTypes.ReferenceTestGain:
				case HITTestTypes.FullOnGain:
					return coordinateSystemGain;

				case HITTestTypes.HarmonicDistortion:
				case HITTestTypes.CoilHarmonicDistortion:
					return coordinateSystemDistortion;

                case HITTestTypes.InputOutput:
					return coordinateSystemInputOutput;

				case HITTestTypes.IntermodulationDistortion:
					return coordinateSystemIntermodulationDistortion;

				case HITTestTypes.ResponseCurve:
                // CoilFullOnGain plots on the response scale, not the gain scale, matching the
                // TestUIResponseCurve item it gets.
                case HITTestTypes.CoilFullOnGain:
				case HITTestTypes.SingleFrequency:
				case HITTestTypes.CoilResponseCurve:
				case HITTestTypes.OSPL90:
					return coordinateSystemResponse;

                case HITTestTypes.Delay:
                    return coordinateSystemDelay;

				default:
					return coordinateSystemResponse;
			}

		}

		/// <summary>
		/// Print the graph on the Designer page
		/// </summary>
        public void Print(Graphics content, Rectangle rect)
        {
            // The control takes the size of the target rectangle before UpdateUi. The chart is
            // then rendered at its own size, read afterwards, from the rectangle's top-left
            // corner.
            Size = rect.Size;
            chart.UpdateUi();
            Rectangle chartRect = new Rectangle(rect.Location, chart.Size);
            chart.RenderForPrint(content, chartRect);
        }


        /// <summary>
        /// Disposes of this object. Of note, Dispose can be called more than once
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is released only when disposing is true, that is on an explicit Dispose
            // and not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if(disposing)
            {
                if(chart != null)
                    chart.Dispose();
                if(filledCurveManager != null)
                    filledCurveManager.Dispose();
                if (curveShading != null)
                {
                    // The shading curve is detached from its coordinate system before it is
                    // disposed.
                    curveShading.CoordinateSystem = null;
                    curveShading.Dispose();
                }
                // The coordinate systems and usedCoord are only dropped as references here; they
                // are not disposed.
                coordinateSystemAttackRecovery = null;
                coordinateSystemBattery = null;
                coordinateSystemDelay = null;
                coordinateSystemDirectionalityGain = null;
                coordinateSystemDirectionalityResponse = null;
                coordinateSystemDistortion = null;
                coordinateSystemGain = null;
                coordinateSystemInputNoise = null;
                coordinateSystemInputOutput = null;
                coordinateSystemInputOutputGain = null;
                coordinateSystemIntermodulationDistortion = null;
                coordinateSystemResponse = null;
                usedCoord = null;
                if(testUI != null)
                    testUI.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
