/*
 * Prints two charts side by side: a response/gain chart over a logarithmic frequency axis and an
 * input/output chart over a linear input-level axis. Sessions are handed in at construction. On
 * the first non-design print, PopulateTestData picks the matching tests and their SPL/gain flags
 * into parallel lists, and PopulateTestUI turns each test into a curve item on the chart for its
 * type. InitializeCoordinates rebuilds both coordinate systems from the shared y range, units and
 * grid-line setting, so it has to run before shading and curves are attached to them. Print then
 * sizes the control to the target rectangle and renders each chart into the Graphics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZALNERO.HIT.TestData;
using ZALNERO.HIT.TestUI;

namespace ZALNERO.HIT.HITTestUIPrint
{
    /// <summary>
    /// Print element that includes the chart drawing
    /// </summary>
    public class PrintUIResponseGainIOGraph : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Names of the page element types offered for this element. The PrintType setter switches
        /// on these names, and the default type has no case there, so choosing it changes nothing.
        /// </summary>
        private const string defaultType = "ResponseGainIO";
        private const string printBorder = "Border";
        private const string printElementName = "Graph";
        private const string rotateText = "Rotate";
        private const string gridLines = "Gridlines";
        /// <summary>
        /// Curve items built by PopulateTestUI. ClearTestUi walks this list to take their curves
        /// off both charts before a rebuild.
        /// </summary>
        private readonly List<TestUI.TestUI> testUI = new List<TestUI.TestUI>();
        /// <summary>
        /// Maps each test type to a localized display text. It is filled once by InitDictionary
        /// from the parameterless constructor.
        /// </summary>
        private readonly Dictionary<HITTestTypes, string> tagTestTypeDictionary = new Dictionary<HITTestTypes, string>();
        /// <summary>
        /// White filled bands, one per chart. InitializeGraph recreates them and adds them with
        /// index -5.
        /// </summary>
        private FilledCurve curveShading;
        private FilledCurve curveShading2;
        private CoordinateSystem coordinateSystemInputOutput;
        private CoordinateSystem coordinateSystemResponseGain;
        /// <summary>
        /// Coordinate systems that carry at least one test curve. PopulateTestUI adds to it without
        /// duplicates, and ClearTestUi empties it.
        /// </summary>
        private List<CoordinateSystem> usedCoord = new List<CoordinateSystem>();
        /// <summary>
        /// Y range shared by both charts. It starts at 0..110 and is replaced by the chart
        /// intensity limits of the first response or input/output test seen in PopulateTestData.
        /// </summary>
        private int minResponseYCoordinateValue = 0;
        private int maxResponseYCoordinateValue = 110;
        /// <summary>
        /// Y-axis unit texts, chosen from each test's coupler type. The last test scanned in
        /// PopulateTestData decides them for the whole print.
        /// </summary>
        private string responseYAxisUnits;
        private string gainYAxisUnits;
        private IContainer components;
        private HITChart chartResponseGain;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private HITChart chartInputOutput;

        /// <summary>
        /// Passed only to response-curve items in CreateNewTestUIItem, and disposed in Dispose.
        /// </summary>
        private readonly FilledCurveExtendedManager filledCurveManager = new FilledCurveExtendedManager();

        /// <summary>
        /// Registers the page element types and the default settings (ResponseGainInputOutput
        /// tests, both ears). It creates no charts; the session overload does that.
        /// </summary>
        public PrintUIResponseGainIOGraph()
        {
            InitDictionary();

            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.ResponseGainIOGraph;
            base.SetPrintTypes =
                new PageElementTypeCollection(new[]
                                                                {
                                                                    new PageElementType(defaultType, Properties.Resources.ResponseGainIO, true),
                                                                    new PageElementType(rotateText, Properties.Resources.Rotate),
                                                                    new PageElementType(printBorder, Properties.Resources.ToggleBorder),
                                                                    new PageElementType(gridLines, Properties.Resources.ToggleGridlines)
                                                                });
            // Assigning through base picks the first entry, defaultType, without running this
            // class's PrintType setter, which would treat the value as a command.
            base.PrintType = GetPrintTypes[0];
            this.ElementSettings.TestTypes = HITTestTypes.ResponseGainInputOutput;
            this.ElementSettings.EarSide = EarSide.Both;
        }

        /// <summary>
        /// The order matters: the charts must exist before InitializeCoordinates touches them, and
        /// the unit fields must hold values before the axes read them.
        /// </summary>
        public PrintUIResponseGainIOGraph(IEnumerable<ISession> currentSessions) : this()
        {
            InitializeComponent();

            responseYAxisUnits = Resource.textDBSPL;
            gainYAxisUnits = Resource.textDbGain;

            PopulateSessions(currentSessions);
            InitializeCoordinates();
        }

        /// <summary>
        /// Hides the base property. Assigning the current string returns at once; any other value
        /// reloads through GetData and rebuilds the coordinate systems from the current element
        /// settings.
        /// </summary>
        public new string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }
            set
            {
                if (value == PrintSettings) return;
                base.PrintSettings = value;
                GetData();
                InitializeCoordinates();
            }
        }

        /// <summary>
        /// The setter never stores the value. Each choice acts as a command on ElementSettings, and
        /// null or the default type does nothing.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // check for null
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case rotateText:
                            // Rotation steps 0, 90, 180, 270 and then wraps: 270 + 90 = 360, which
                            // is reset to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                        case printBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case gridLines:
                            ElementSettings.GridLines = !ElementSettings.GridLines;
                            // Grid lines change the x labels and the grid spacing of both axes, so
                            // the coordinate systems are rebuilt before SetData.
                            InitializeCoordinates();
                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for printing. Design mode draws empty charts with generic titles. Otherwise
        /// the first call loads the tests and builds the curves, later calls reuse them, and if no
        /// test matches it falls back to the design-mode drawing. The border is drawn last over the
        /// rotated rectangle.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI-thread call has drawn into the Graphics. The return
                // keeps this thread from drawing a second time.
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            // Anti-aliasing for both text and chart lines in the printed output.
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            // get the bounding rectangle of the control
            var rect = Rectangle.Truncate(controlRef.PrintBounds);

            // rotate the graphics as needed (translate and rotate) 
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // Design mode never loads test data and draws placeholder titles only.
            if (designMode)
            {
                PrintForDesignMode(content, rect);
            }
            // for non-design mode
            else if (TestDataList.Count <= 0)
            {
                // populate the test data
                PopulateTestData();

                // check that test data got populated
                if (TestDataList.Count <= 0)
                {
                    PrintForDesignMode(content, rect);
                }
                else
                {
                    // PopulateTestData has just rebuilt the coordinate systems with the tests' y
                    // range and units, so the shading is created against those new systems before
                    // the curves are added.
                    InitializeGraph();
                    chartResponseGain.TitleText = TestDataList[0].Settings.TestName;
                    PopulateTestUI();
                    Print(content, rect);
                }
            }
            else
            {
                // Tests were already loaded by an earlier call, so the existing curve items are
                // rendered as they are.
                Print(content, rect);
            }

            // draw the border as needed
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// Splits the control between the two charts so that their aspect-locked plot areas share
        /// one height. It is skipped while hidden or before the coordinate systems exist. Both
        /// charts start at half the width; for example, 547 wide gives 273 each.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (!Visible || coordinateSystemInputOutput == null || coordinateSystemResponseGain == null)
                return;

            // Layout is suspended so the table does not re-layout between the two chart size
            // assignments.
            tableLayoutPanel1.SuspendLayout();
            var size1 = this.Size;
            size1.Width /= 2;
            var size2 = size1;
            
            // The first pass measures the chart margins at half width each. Its result feeds the
            // second pass, because the margins come from the chart size passed in.
            CalculateChartSizes(ref size1, ref size2);

            // run calc sizes a second time to make sure everything fits to the best possible resolution
            CalculateChartSizes(ref size1, ref size2);

            chartResponseGain.Size = size1;
            chartInputOutput.Size = size2;           
            tableLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// Asks each chart for its coordinate space at the given size and shares the spare width by
        /// the inverse aspect ratios. Example: Width 600, Height 350, spaces 200x300 and 200x280,
        /// both ratios 1. Then bestHeight = (600-400)/2 + 300 = 400, which is above 350, so
        /// testWidth = 350 - 300 = 50. Both widths become 250 and both heights 350, and the shorter
        /// chart's height then drops by 20 to 330.
        /// </summary>
        private void CalculateChartSizes(ref Size size1, ref Size size2)
        {
            // get the coordinate spaces for both the charts
            var coordRect = new Rectangle(new Point(0, 0), size1);
            var coordSpace1 = chartResponseGain.CalculateCoordinateSpace(coordRect);
            coordRect = new Rectangle(new Point(0, 0), size2);
            var coordSpace2 = chartInputOutput.CalculateCoordinateSpace(coordRect);

            double width1 = coordSpace1.Width;
            double width2 = coordSpace2.Width;
            double height1 = coordSpace1.Height;
            double height2 = coordSpace2.Height;
            double widthSum = width1 + width2;
            double smallerHeight = Math.Min(height1, height2);
            double largerHeight = Math.Max(height1, height2);
            // The inverse aspect ratio gives the width each chart gains per unit of extra height.
            double wRatio1 = 1d / coordinateSystemResponseGain.AspectRatio;
            double wRatio2 = 1d / coordinateSystemInputOutput.AspectRatio;
            double wRatioSum = wRatio1 + wRatio2;
            
            // Max height of the bigger one
            // If the bigger one is the smaller in the end its not optimal
            var bestHeight = (Width - widthSum) / wRatioSum + largerHeight; // re-check for every iteration!
            double testWidth;
            
            // Height-limited: the extra size is whatever height is left above the taller chart's
            // space.
            if (bestHeight > Height)
            {
                // easy case, we already take up the maximum height
                testWidth = Height - largerHeight;
                bestHeight = Height;
            }
            else
            {
                // calculate how much space we have on the width and determine the size of the charts from that
                testWidth = (Width - widthSum) / wRatioSum;
                bestHeight+=20;
            }

            size1.Width = (int)(width1 + wRatio1 * testWidth);
            size2.Width = (int)(width2 + wRatio2 * testWidth);
            size1.Height = (int)bestHeight;
            size2.Height = (int)bestHeight;

            // correct the height of the shorter chart to be a few pixels shorter to allow it being centered
            if (height1 > height2)
            {
                // Convert.ToInt32 rounds to the nearest integer and sends halves to even, so a
                // 12.5 difference subtracts 12.
                size2.Height -=  System.Convert.ToInt32(height1 - height2);
            }
            else
            {
                size1.Height -= System.Convert.ToInt32(height2 - height1);
            }
        }



        /// <summary>
        /// Draws the charts with only their shading bands and fixed titles. It is used in design
        /// mode and when no test matches.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            InitializeGraph();

            chartResponseGain.TitleText = Resource.textResponseGainForDualScreen;
            chartInputOutput.TitleText = Resource.textInputOutputForDualScreen;
            
            Print(content, rect);
        }

        /// <summary>
        /// Walks sessions, then data sets whose type includes ResponseGainInputOutput, then tests.
        /// Each kept test is appended to TestDataList, PrintSPL and PrintGain together;
        /// PopulateTestUI reads the flag lists with the same counter. It returns without change
        /// when SessionDataList is null.
        /// </summary>
        private void PopulateTestData()
        {
             if (SessionDataList == null)
            {
                return;
            }

            bool init = false;
            // None means no print state has been taken yet. A data set whose CurvePrintState is
            // itself None leaves it None, so the next response or input/output test tries again.
            var backgroundStates = ResponseGainInputOutputCurveState.None;
            bool printSpl = true;
            bool printGain = true;
            bool bg1SPL = true;
            bool bg1Gain = true;

            // Only TestDataList is cleared here.
            TestDataList.Clear();

            // Loop to get actual tests
            foreach (var sessionData in SessionDataList)
            {
                foreach (var testDataSet in sessionData.TestDataSets)
                {
                    if ((testDataSet.TestType & HITTestTypes.ResponseGainInputOutput) !=
                        0) // check for desired test type
                    {
                        foreach (var singleTest in testDataSet.Tests)
                        {
                            #region Check Yaxis Units type

                            // Skull-simulator couplers switch both units to the force-based texts;
                            // every other coupler uses the SPL and gain texts.
                            if ((singleTest.Settings.Coupler == CouplerType.Coupler_Skull_simulator) ||
                                (singleTest.Settings.Coupler == CouplerType.Coupler_Skull_simulator_On_The_Head))
                            {
                                responseYAxisUnits = Resource.textDByN;
                                gainYAxisUnits = Resource.textDBGain_N_PA;

                            }
                            else
                            {
                                responseYAxisUnits = Resource.textDBSPL;
                                gainYAxisUnits = Resource.textDbGain;
                            }

                            #endregion Check Yaxis Units type

                            if (backgroundStates == ResponseGainInputOutputCurveState.None)
                            {
                                if ((singleTest.Settings.TestType == HITTestTypes.ResponseCurve) ||
                                    (singleTest.Settings.TestType == HITTestTypes.InputOutput))
                                {
                                    backgroundStates = testDataSet.CurvePrintState;
                                    // Each flag missing from the print state turns its print flag
                                    // off for the whole print. With all four flags set, every test
                                    // prints both SPL and gain.
                                    if ((backgroundStates & ResponseGainInputOutputCurveState.bg1Gain) <= 0)
                                        bg1Gain = false;
                                    if ((backgroundStates & ResponseGainInputOutputCurveState.bg1SPL) <= 0)
                                        bg1SPL = false;
                                    if ((backgroundStates & ResponseGainInputOutputCurveState.fgSPL) <= 0)
                                        printSpl = false;
                                    if ((backgroundStates & ResponseGainInputOutputCurveState.fgGain) <= 0)
                                        printGain = false;
                                }
                            }

                            bool printSplBool = false;
                            bool printGainBool = false;

                            #region set default chart intensity

                            // Input/output tests use the bg1 flags; every other type uses the fg
                            // flags.
                            if (singleTest.Settings.TestType == HITTestTypes.InputOutput)
                            {
                                printSplBool = bg1SPL;
                                printGainBool = bg1Gain;
                            }
                            else
                            {
                                printSplBool = printSpl;
                                printGainBool = printGain;
                            }

                            // Only the first response or input/output test sets the y range. For
                            // example, limits 20 and 130 from that data set replace the default
                            // 0..110 for both charts.
                            if (!init)
                            {
                                if ((singleTest.Settings.TestType == HITTestTypes.ResponseCurve) ||
                                    (singleTest.Settings.TestType == HITTestTypes.InputOutput))
                                {
                                    minResponseYCoordinateValue = testDataSet.MinimumChartIntensity;
                                    maxResponseYCoordinateValue = testDataSet.MaximumChartIntensity;
                                    init = true;
                                }

                            }

                            #endregion

                            // With EarSide.Both every test is kept; otherwise only tests for the
                            // selected ear are kept.
                            if (base.ElementSettings.EarSide == EarSide.Both)
                            {
                                TestDataList.Add(singleTest);
                                PrintSPL.Add(printSplBool);
                                PrintGain.Add(printGainBool);
                            }
                            else if (base.ElementSettings.EarSide == singleTest.EarSide)
                            {
                                TestDataList.Add(singleTest);
                                PrintSPL.Add(printSplBool);
                                PrintGain.Add(printGainBool);
                            }
                        }
                    }
                }
            }

            // Rebuilds the axes so the new units and y range reach both charts.
            InitializeCoordinates();
        }

        /// <summary>
        /// This method is used to construct the Test UI Items according to the type of test.
        /// </summary>
        private void PopulateTestUI()
        {
            // Rebuilds every curve item from TestDataList. The first response or gain test sets
            // the response chart's y units, gain units when its PrintGain flag is set, and the
            // first input/output test does the same for the right chart. Types other than
            // response, gain and input/output get no item, yet count still advances so the flag
            // lists stay in step.
            ClearTestUi();

            int count = 0;
            bool setResponseGainAxis = false;
            bool setInputOutputAxis = false;

            foreach (var outputf in TestDataList)
            {
                // Units are set only once per chart, from the first test that fits, whatever its
                // position in the list.
                if (setResponseGainAxis == false)
                {
                    // hack to get the proper units for GainCurve when the first test is not a GC
                    if ((outputf.Settings.TestType == HITTestTypes.ResponseCurve) ||
                        (outputf.Settings.TestType == HITTestTypes.GainCurve))
                    {
                        if (PrintGain[count])
                            coordinateSystemResponseGain.YAxis.SetUnits(gainYAxisUnits, 1);
                        else
                            coordinateSystemResponseGain.YAxis.SetUnits(responseYAxisUnits, 1);

                        chartResponseGain.UpdateUi();

                        setResponseGainAxis = true;
                    }
                }

                if (setInputOutputAxis == false)
                {
                    if (outputf.Settings.TestType == HITTestTypes.InputOutput)
                    {
                        if (PrintGain[count])
                            coordinateSystemInputOutput.YAxis.SetUnits(gainYAxisUnits, 1);
                        else
                            coordinateSystemInputOutput.YAxis.SetUnits(responseYAxisUnits, 1);

                        chartInputOutput.UpdateUi();
                        setInputOutputAxis = true;
                    }
                }




                if ((outputf.Settings.TestType == HITTestTypes.ResponseCurve) ||
                    (outputf.Settings.TestType == HITTestTypes.GainCurve))
                {
                    // Response and gain curves both go on the response/gain coordinate system,
                    // because GetGraphCoordinate is asked for ResponseCurve here.
                    var curve1 = chartResponseGain.NewCurve<LineCurve>();
                    curve1.CoordinateSystem = GetGraphCoordinate(HITTestTypes.ResponseCurve);

                    if (!usedCoord.Contains(curve1.CoordinateSystem))
                    {
                        usedCoord.Add(curve1.CoordinateSystem);
                    }

                    chartResponseGain.AddCurve(curve1);

                    testUI.Add(CreateNewTestUIItem(outputf, PrintSPL[count], PrintGain[count]));
                }
                else if (outputf.Settings.TestType == HITTestTypes.InputOutput)
                {
                    // Input/output tests get their line curve on the right-hand chart and its
                    // coordinate system.
                    var curve1 = chartInputOutput.NewCurve<LineCurve>();
                    curve1.CoordinateSystem = GetGraphCoordinate(HITTestTypes.InputOutput);

                    if (!usedCoord.Contains(curve1.CoordinateSystem))
                    {
                        usedCoord.Add(curve1.CoordinateSystem);
                    }

                    chartInputOutput.AddCurve(curve1);

                    testUI.Add(CreateNewTestUIItem(outputf, PrintSPL[count], PrintGain[count]));
                }

                // Both charts are refreshed after every test, including tests that added nothing.
                chartResponseGain.UpdateUi();
                chartInputOutput.UpdateUi();
                count++;
            }
        }

        /// <summary>
        /// Picks the item class by test type. Only response-type and input/output items get the
        /// SPL/gain flags; gain items are built without movable labels. Unknown types fall back to
        /// TestUICommon on the response chart, and input/output items get null instead of the
        /// filled-curve manager.
        /// </summary>
        private TestUI.TestUI CreateNewTestUIItem(TestData.TestData data, bool printspl, bool printgain)
        {
            TestUI.TestUI result;

            switch (data.Settings.TestType)
            {
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.OSPL90:
                case HITTestTypes.CoilResponseCurve:
                case HITTestTypes.CoilFullOnGain:
                    {
                        result = new TestUIResponseCurve(data, GetGraphCoordinate(data.Settings.TestType), chartResponseGain, filledCurveManager);
                        result.MakeCurveLabelsMovable(true);
                        ((TestUIResponseCurve)result).SetPrintState(printspl, printgain);
                        break;
                    }
                case HITTestTypes.GainCurve:
                case HITTestTypes.FullOnGain:
                    {
                        result = new TestUIGainCurve(data, GetGraphCoordinate(data.Settings.TestType), chartResponseGain);
                        break;
                    }
                case HITTestTypes.InputOutput:
                    {
                        result = new TestUIInputOutput(data, GetGraphCoordinate(data.Settings.TestType), chartInputOutput, null);
                        result.MakeCurveLabelsMovable(true);
                        ((TestUIInputOutput)result).SetPrintState(printspl, printgain);
                        break;
                    }
                default:
                    {
                        result = new TestUICommon(data, GetGraphCoordinate(data.Settings.TestType),chartResponseGain);
                        result.MakeCurveLabelsMovable(true);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Unlocks both systems and then locks only the one for the given type: 1000:1000 for
        /// input/output, 1:50 for every other type.
        /// </summary>
        private void LockUnLockAspectRatio(HITTestTypes testType)
        {
            coordinateSystemInputOutput.UnlockAxesAspectRatio();
            coordinateSystemResponseGain.UnlockAxesAspectRatio();

            switch (testType)
            {
                case HITTestTypes.InputOutput:
                    coordinateSystemInputOutput.LockAxesAspectRatio(1000, 1000);
                    break;
                default:
                    coordinateSystemResponseGain.LockAxesAspectRatio(1, 50);
                    break;
            }
        }

        /// <summary>
        /// Resets usedCoord and takes every item's extra curves and test curve off the charts. Each
        /// removal is sent to both charts rather than only to the chart the item was built on.
        /// </summary>
        private void ClearTestUi()
        {
            usedCoord.Clear();

            foreach (var item in testUI)
            {
                for (int i = 0; i < item.GetAdditionalCurves().Length; i++)
                    {
                        chartResponseGain.RemoveCurve(item.GetAdditionalCurves()[i]);
                        chartInputOutput.RemoveCurve(item.GetAdditionalCurves()[i]);
                    }
                chartResponseGain.RemoveCurve(item.TestCurve);
                chartInputOutput.RemoveCurve(item.TestCurve);
            }

            testUI.Clear();
        }

        /// <summary>
        /// Creates new coordinate systems on both charts each time it is called and configures all
        /// four axes. Both y axes share the y range and the response units. Shading and curves made
        /// earlier still point at the previous systems, so InitializeGraph and PopulateTestUI must
        /// follow it.
        /// </summary>
        private void InitializeCoordinates()
        {
            chartInputOutput.ShowExtraGridLines = ElementSettings.GridLines;
            chartResponseGain.ShowExtraGridLines = ElementSettings.GridLines;

            coordinateSystemResponseGain = chartResponseGain.NewCoordinateSystem();
            // Response/gain is locked at 1:50 and input/output at 100:100. CalculateChartSizes
            // reads the resulting AspectRatio values.
            coordinateSystemResponseGain.LockAxesAspectRatio(1, 50d);
            // Create the coordinate system
            coordinateSystemInputOutput = chartInputOutput.NewCoordinateSystem();
            coordinateSystemInputOutput.LockAxesAspectRatio(100, 100d);

            var xAxis = coordinateSystemResponseGain.XAxis;
            // The frequency axis runs from 100 Hz to 12 kHz on a log scale, with labels in kHz:
            // the value 1600 is shown as "1.6".
            xAxis.Min = 100;
            xAxis.Max = 12000;
            xAxis.SetUnits(Resource.textKiloHz, 1);
            xAxis.Logarithmic = true;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;
            xAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            // Grid-line mode labels 0.2 to 10 kHz and adds extra lines at 1.6 and 2.5 kHz on top
            // of an auto grid. Otherwise it uses octave labels and lines from 125 Hz up.
            if (ElementSettings.GridLines)
            {
                xAxis.AddCustomLabel(0.2 * 1000, ".2");
                xAxis.AddCustomLabel(0.5 * 1000, ".5");
                xAxis.AddCustomLabel(1 * 1000, "1");
                xAxis.AddCustomLabel(1.6 * 1000, "1.6");
                xAxis.AddCustomLabel(2.5 * 1000, "2.5");
                xAxis.AddCustomLabel(4 * 1000, "4");
                xAxis.AddCustomLabel(8 * 1000, "8");
                xAxis.AddCustomLabel(10 * 1000, "10");

                xAxis.AddGridLines(2.0f, LineStyle.Continuous, Color.DarkGray, new double[] { 1600, 2500 });
                xAxis.SetAutoGrid(10, LineStyle.Continuous, 2.0f, Color.DarkGray);
            }
            else
            {
                xAxis.AddCustomLabel(0.125 * 1000, ".125");
                xAxis.AddCustomLabel(0.25 * 1000, ".25");
                xAxis.AddCustomLabel(0.5 * 1000, ".5");
                xAxis.AddCustomLabel(1 * 1000, "1");
                xAxis.AddCustomLabel(2 * 1000, "2");
                xAxis.AddCustomLabel(4 * 1000, "4");
                xAxis.AddCustomLabel(8 * 1000, "8");
                xAxis.AddCustomLabel(10 * 1000, "10");

                xAxis.AddGridLines(LineStyle.Continuous, Color.DarkGray,
                    new double[] { 0.125 * 1000, 0.25 * 1000, 0.5 * 1000, 1 * 1000, 2 * 1000, 4 * 1000, 8 * 1000, 10 * 1000 });
            }

            var yAxis = coordinateSystemResponseGain.YAxis;
            yAxis.LabelFormat = "0";

            yAxis.SetUnits(responseYAxisUnits, 1);
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;            

            // The y range comes from the first matching test, or stays 0..110 when none has been
            // read.
            yAxis.Min = minResponseYCoordinateValue;
            yAxis.Max = maxResponseYCoordinateValue;
            yAxis.Logarithmic = false;

            // Grid-line mode adds a second auto grid at line width 1.0 over the width 2.0 one.
            // Without it there is a single auto grid at width 1.0.
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(11, LineStyle.Continuous, 2.0f, Color.DarkGray);
                yAxis.SetAutoGrid(55, LineStyle.Continuous, 1.0f, Color.DarkGray);
            }
            else
            {
                yAxis.SetAutoGrid(11, LineStyle.Continuous, 1.0f, Color.DarkGray);
            }
            // Y labels come from YaxisDefines for the response-curve type over the current min and
            // max.
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.ResponseCurve, yAxis.Min, yAxis.Max));



            var xAxisInOut = coordinateSystemInputOutput.XAxis;
            // The input-level axis runs linearly from 35 to 100 and is labelled every 10 from 40.
            xAxisInOut.Min = 35;
            xAxisInOut.Max = 100;
            xAxisInOut.SetUnits(ZALNERO.HIT.HITCommon.Properties.Resource.textDB_In, 1);
            xAxisInOut.Logarithmic = false;
            xAxisInOut.LabelFormat = "0";
            xAxisInOut.OrderIndex = -1;
            xAxisInOut.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            xAxisInOut.AddCustomLabel(40, "40");
            xAxisInOut.AddCustomLabel(50, "50");
            xAxisInOut.AddCustomLabel(60, "60");
            xAxisInOut.AddCustomLabel(70, "70");
            xAxisInOut.AddCustomLabel(80, "80");
            xAxisInOut.AddCustomLabel(90, "90");
            xAxisInOut.AddCustomLabel(100, "100");

            // Grid-line mode draws thick lines every 10 and thin lines every 2 between them,
            // skipping the multiples of 10: 36, 38, 42 and so on up to 98.
            if (ElementSettings.GridLines)
            {
                xAxisInOut.AddGridLines(2.0f, LineStyle.Continuous, Color.DarkGray, new double[] { 40, 50, 60, 70, 80, 90, 100 });
                xAxisInOut.AddGridLines(1.0f, LineStyle.Continuous, Color.DarkGray, new double[] { 36, 38, 42, 44, 46, 48, 52, 54, 56, 58, 62, 64, 66, 68 });
                xAxisInOut.AddGridLines(1.0f, LineStyle.Continuous, Color.DarkGray, new double[] { 72, 74, 76, 78, 82, 84, 86, 88, 92, 94, 96, 98 });
            }
            else
            {
                xAxisInOut.AddGridLines(LineStyle.Continuous, Color.DarkGray, new double[] { 40, 50, 60, 70, 80, 90, 100 });
            }



            var yAxisInOut = coordinateSystemInputOutput.YAxis;
            yAxisInOut.LabelFormat = "0";
            yAxisInOut.SetUnits(responseYAxisUnits, 1);
            yAxisInOut.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;            
            yAxisInOut.Min = minResponseYCoordinateValue;
            yAxisInOut.Max = maxResponseYCoordinateValue;
            yAxisInOut.Logarithmic = false;
            // Grid lines are cleared before the auto grid is set.
            yAxisInOut.ClearGridLines();

            if (ElementSettings.GridLines)
            {
                yAxisInOut.SetAutoGrid(11, LineStyle.Continuous, 2.0f, Color.DarkGray);
                yAxisInOut.SetAutoGrid(55, LineStyle.Continuous, 1.0f, Color.DarkGray);
            }
            else
            {
                yAxisInOut.SetAutoGrid(11, LineStyle.Continuous, 1.0f, Color.DarkGray);
            }

            // The input/output y axis is drawn on the right side of its chart.
            yAxisInOut.AxisPlacement = Placement.Right;

            yAxisInOut.AddMultipleLabels(1, YaxisDefines.GetRange(HITTestTypes.ResponseCurve, yAxisInOut.Min, yAxisInOut.Max));


        }

        /// <summary>
        /// Replaces both shading bands. The old ones are removed first so repeated prints do not
        /// stack bands. Each band's coordinate system is set before its values are computed,
        /// because those methods read the axis limits.
        /// </summary>
        private void InitializeGraph()
        {
            if (curveShading != null)
            {
                chartResponseGain.RemoveCurve(curveShading);
            }
            if (curveShading2 != null)
            {
                chartInputOutput.RemoveCurve(curveShading2);
            }

            curveShading = chartResponseGain.NewCurve<FilledCurve>();
            curveShading2 = chartInputOutput.NewCurve<FilledCurve>();

            curveShading.CoordinateSystem = GetGraphCoordinate(HITTestTypes.ResponseCurve);

            SetCurveShadingValues();

            curveShading.Color2 = Color.White;
            curveShading.Color = Color.White;
            chartResponseGain.AddCurve(-5, curveShading);

            curveShading2.CoordinateSystem = GetGraphCoordinate(HITTestTypes.InputOutput);

            SetCurveShading2Values();

            curveShading2.Color2 = Color.White;
            curveShading2.Color = Color.White;
            chartInputOutput.AddCurve(-5, curveShading2);
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this must run only once per instance, as it
        /// does from the parameterless constructor.
        /// </summary>
        private  void InitDictionary()
        {
            this.tagTestTypeDictionary.Add(HITTestTypes.Undefined,Resource.textUndefined);
            this.tagTestTypeDictionary.Add(HITTestTypes.AttackRecoveryTime,Resource.textTestAttackRecoveryTime);        
            this.tagTestTypeDictionary.Add(HITTestTypes.BatteryCurrentDrain,Resource.textTestBatteryDrain);
            this.tagTestTypeDictionary.Add(HITTestTypes.Directionality,Resource.textTestDirectionality);
            this.tagTestTypeDictionary.Add(HITTestTypes.EquivalentInputNoise,Resource.textTestEquivalentInputNoise);
            this.tagTestTypeDictionary.Add(HITTestTypes.GainCurve,Resource.textTestGainCurve);
            this.tagTestTypeDictionary.Add(HITTestTypes.HarmonicDistortion,Resource.textTestHarmonicDistortion);
            this.tagTestTypeDictionary.Add(HITTestTypes.InputOutput,Resource.textTestInputOutput);
            this.tagTestTypeDictionary.Add(HITTestTypes.IntermodulationDistortion,Resource.textTestIntermodulationDistortion);
            this.tagTestTypeDictionary.Add(HITTestTypes.Pause,Resource.textTestPause);
            this.tagTestTypeDictionary.Add(HITTestTypes.ReferenceTestGain,Resource.textTestReferenceTestGain);
            this.tagTestTypeDictionary.Add(HITTestTypes.ResponseCurve,Resource.textTestResponseCurve);
            this.tagTestTypeDictionary.Add(HITTestTypes.SingleFrequency,Resource.textTestSingleFrequency);
            this.tagTestTypeDictionary.Add(HITTestTypes.ResponseGainInputOutput,Resource.textResponseGainInputOutput);
            this.tagTestTypeDictionary.Add(HITTestTypes.FullOnGain,Resource.textFullOnGain);
            this.tagTestTypeDictionary.Add(HITTestTypes.CoilFullOnGain,Resource.textCoilFullOnGain);
            this.tagTestTypeDictionary.Add(HITTestTypes.CoilHarmonicDistortion,Resource.textCoilHarmonicDistortion);
            this.tagTestTypeDictionary.Add(HITTestTypes.OSPL90,Resource.textOSPL90);
            this.tagTestTypeDictionary.Add(HITTestTypes.CoilResponseCurve,Resource.textCoilResponseCurve);
            this.tagTestTypeDictionary.Add(HITTestTypes.Delay, Resource.textDelayCurve);
        }

        /// <summary>
        /// Builds the response band from the axis limits: DataList holds the bottom edge and
        /// DataList2 the top. For x 100..12000 and y 0..110 that gives (100,0),(12000,0) and
        /// (100,110),(12000,110). The else branch overwrites indices 0 and 1, so it expects at
        /// least two points.
        /// </summary>
        private void SetCurveShadingValues()
        {
            var dataY1 = curveShading.CoordinateSystem.YAxis.Max;
            var dataY2 = curveShading.CoordinateSystem.YAxis.Min;
            var dataXMin = curveShading.CoordinateSystem.XAxis.Min;
            var dataXMax = curveShading.CoordinateSystem.XAxis.Max;

            if (curveShading.DataList == null || curveShading.DataList.Count <= 0)
            {
               
               // Add datapoints to define curve 1 for primary line
                    curveShading.DataList.Add(new XYPoint(dataXMin, dataY2));
                    curveShading.DataList.Add(new XYPoint(dataXMax, dataY2));
            
               // Add datapoints to define curve 2 for third line
                    curveShading.DataList2.Add(new XYPoint(dataXMin, dataY1));
                    curveShading.DataList2.Add(new XYPoint(dataXMax, dataY1));
            }
            else
            {
                   // Add datapoints to define curve 1 for primary line

                    curveShading.DataList[0] = new XYPoint(dataXMin, dataY2);
                    curveShading.DataList[1] = new XYPoint(dataXMax, dataY2);
                    // Add datapoints to define curve 2 for third line

                    curveShading.DataList2[0] = new XYPoint(dataXMin, dataY1);
                    curveShading.DataList2[1] = new XYPoint(dataXMax, dataY1);
            }
        }

        /// <summary>
        /// Same band for the input/output chart; with x 35..100 and y 0..110 it gives
        /// (35,0),(100,0) and (35,110),(100,110).
        /// </summary>
        private void SetCurveShading2Values()
        {
            var dataY1 = curveShading2.CoordinateSystem.YAxis.Max;
            var dataY2 = curveShading2.CoordinateSystem.YAxis.Min;
            var dataXMin = curveShading2.CoordinateSystem.XAxis.Min;
            var dataXMax = curveShading2.CoordinateSystem.XAxis.Max;

            if (curveShading2.DataList == null || curveShading2.DataList.Count <= 0)
            {

                // Add datapoints to define curveShading2 1 for primary line
                curveShading2.DataList.Add(new XYPoint(dataXMin, dataY2));
                curveShading2.DataList.Add(new XYPoint(dataXMax, dataY2));

                // Add datapoints to define curveShading2 2 for third line
                curveShading2.DataList2.Add(new XYPoint(dataXMin, dataY1));
                curveShading2.DataList2.Add(new XYPoint(dataXMax, dataY1));
            }
            else
            {
                // Add datapoints to define curveShading2 1 for primary line

                curveShading2.DataList[0] = new XYPoint(dataXMin, dataY2);
                curveShading2.DataList[1] = new XYPoint(dataXMax, dataY2);
                // Add datapoints to define curveShading2 2 for third line

                curveShading2.DataList2[0] = new XYPoint(dataXMin, dataY1);
                curveShading2.DataList2[1] = new XYPoint(dataXMax, dataY1);
            }
        }

        /// <summary>
        /// Only InputOutput maps to the right-hand system. Gain curves and every other type,
        /// including unknown ones, get the response/gain system.
        /// </summary>
        private CoordinateSystem GetGraphCoordinate(HITTestTypes testtype)
    {
            switch (testtype)
            {
                case HITTestTypes.InputOutput:
                    return coordinateSystemInputOutput;
                default:
                    return coordinateSystemResponseGain;
            }
        }

        /// <summary>
        /// Sizes the control to the target rectangle, which can run OnSizeChanged and resize the
        /// charts. It then renders the response chart at the rectangle's origin and the
        /// input/output chart 5 pixels to its right, using the charts' sizes after layout. The
        /// titles are always reset to the dual-screen texts.
        /// </summary>
        public void Print(Graphics content, Rectangle rect)
        {
            Size = rect.Size;
            
            chartResponseGain.TitleText = Resource.textResponseGainForDualScreen;
            chartInputOutput.TitleText = Resource.textInputOutputForDualScreen;
            
            chartResponseGain.UpdateUi();
            chartInputOutput.UpdateUi();
            
            var rect1 = new Rectangle(rect.Location, chartResponseGain.Size);
            chartResponseGain.RenderForPrint(content, rect1);

            var pOutput = new Point(rect.Location.X + chartResponseGain.Size.Width + 5, rect.Location.Y);
            var rectOutput = new Rectangle(pOutput, chartInputOutput.Size);
            chartInputOutput.RenderForPrint(content, rectOutput);

        }

        #region Dispose Methods

        /// <summary>
        /// Disposes of the class elements in a safe manner.
        /// </summary>
        /// <param name="disposing">If the object is disposing or not</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, if one was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (chartResponseGain != null)
                    chartResponseGain.Dispose();

                if (filledCurveManager != null)
                    filledCurveManager.Dispose();

                // dispose of the shading curves
                if (curveShading != null)
                {
                    curveShading.CoordinateSystem = null;
                    curveShading.Dispose();
                }

                if (curveShading2 != null)
                {
                    curveShading2.CoordinateSystem = null;
                    curveShading2.Dispose();
                }

                // get rid of the objects
                coordinateSystemResponseGain = null;
                coordinateSystemInputOutput = null;
                usedCoord = null;

                // remove test UI
                if (testUI != null)
                {
                    testUI.Clear();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Designer layout: a one-row, two-column table fills the control, with the response chart
        /// on the left showing an input-level scroll bar and the input/output chart on the right
        /// without one. The 272 and 273 widths are starting values that OnSizeChanged replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.chartResponseGain = new HITChart();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.chartInputOutput = new HITChart();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartResponseGain
            // 
            this.chartResponseGain.BackColor = Color.White;
            this.chartResponseGain.CurvesInFront = false;
            this.chartResponseGain.ForceGdiDrawing = false;
            this.chartResponseGain.InputlevelValue = 70;
            this.chartResponseGain.Location = new Point(0, 0);
            this.chartResponseGain.LockMarkerToMouse = null;
            this.chartResponseGain.Margin = new Padding(0);
            this.chartResponseGain.Name = "chartResponseGain";
            this.chartResponseGain.ScrollBarInputLevelVisible = true;
            this.chartResponseGain.ShowCoordinateSystems = true;
            this.chartResponseGain.Size = new Size(272, 410);
            this.chartResponseGain.TabIndex = 0;
            this.chartResponseGain.TitleText = "Chart title";
            this.chartResponseGain.TitleTextColor = Color.Black;
            this.chartResponseGain.UpDownButtonVisible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.chartResponseGain, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chartInputOutput, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(547, 412);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // chartInputOutput
            // 
            this.chartInputOutput.BackColor = Color.White;
            this.chartInputOutput.CurvesInFront = false;
            this.chartInputOutput.ForceGdiDrawing = false;
            this.chartInputOutput.InputlevelValue = 70;
            this.chartInputOutput.Location = new Point(272, 0);
            this.chartInputOutput.LockMarkerToMouse = null;
            this.chartInputOutput.Margin = new Padding(0);
            this.chartInputOutput.Name = "chartInputOutput";
            this.chartInputOutput.ScrollBarInputLevelVisible = false;
            this.chartInputOutput.ShowCoordinateSystems = true;
            this.chartInputOutput.Size = new Size(273, 410);
            this.chartInputOutput.TabIndex = 1;
            this.chartInputOutput.TitleText = "Chart title";
            this.chartInputOutput.TitleTextColor = Color.Black;
            this.chartInputOutput.UpDownButtonVisible = false;
            // 
            // PrintUIResponseGainIOGraph
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PrintUIResponseGainIOGraph";
            this.Size = new Size(547, 412);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
