/*
 * Builds and prints two charts for the combined response/gain/input-output test type. Each Print
 * call first reads the matching tests from the sessions, which also sets the curve print state,
 * the gain-or-SPL choice and the level range. It then rebuilds both charts with those values, adds
 * one curve per shown test and renders the charts side by side into the print rectangle. The
 * charts, coordinate systems and test UI list are fields shared between these steps and replaced
 * on every print, so the steps must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using REMCommon;
using ZALNERO.REM.REMTestUIPrint.Properties;
using ZALNERO.REM.TestData;
using ZALNERO.REM.TestUI;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Prints the combined response/gain/input-output tests: the response (REAR, in dB SPL) or,
    /// when the test prints its gains only, the insertion gain (REIG) over frequency in the left
    /// chart, and the output over the input level (I/O) in the right chart. Which curves the test
    /// prints comes from its curve print state.
    /// </summary>
    public class PrintUIResponseGainIOGraph : PrintElementBase, IPrintable
    {
        /// <summary>
        /// These names are matched in the PrintType setter, and each entry of the type collection
        /// is created with one of them.
        /// </summary>
        private const string defaultType = "ResponseGainIO";
        private const string printBorder = "Border";
        private const string printElementName = "Graph";
        private const string rotateText = "Rotate";
        private const string gridLines = "Gridlines";

        /// <summary>
        /// Holds the curve objects of the current print. It is cleared whenever the charts are
        /// rebuilt, because its items refer to curves on the old charts.
        /// </summary>
        private readonly List<TestUI.TestUI> testUI = new List<TestUI.TestUI>();
        private Chart chartResponseGain;
        private Chart chartInputOutput;
        private CoordinateSystem coordinateSystemResponseGain;
        private CoordinateSystem coordinateSystemInputOutput;
        /// <summary>
        /// Set from the first combined test set found. If no such set exists it keeps its earlier
        /// value, which starts as Undef.
        /// </summary>
        private ResponseGainInputOutputCurveState curveState = ResponseGainInputOutputCurveState.Undef;
        /// <summary>
        /// True only when the SPL response is not printed but a gain curve is. It selects REIG
        /// curves and the gain unit on the left chart.
        /// </summary>
        private bool showGain;
        /// <summary>
        /// The level range shared by the Y axes of both charts. It starts at the defaults for the
        /// combined test type and is replaced by the chart intensities of the first combined test
        /// set.
        /// </summary>
        private int minYValue = (int)YaxisDefines.DefaultMinValue(REMTestType.ResponseGainInputOutput);
        private int maxYValue = (int)YaxisDefines.DefaultMaxValue(REMTestType.ResponseGainInputOutput);

        public PrintUIResponseGainIOGraph()
        {
            PrintName = printElementName;
            PrintDisplayName = Resources.ResponseGainIOGraph;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Resources.ResponseGainIOGraph, true),
                new PageElementType(rotateText, Resources.Rotate, false),
                new PageElementType(printBorder, Resources.Border, false),
                new PageElementType(gridLines, Resources.ToggleGridlines, false));
            ElementSettings.TestTypes = REMTestType.ResponseGainInputOutput;
            // Assigning base.PrintType skips the new setter below, which would run a toggle
            // action; the first entry is the default type.
            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIResponseGainIOGraph(IEnumerable<ISession> currentSessions)
            : this()
        {
            PopulateSessions(currentSessions);
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            // The setter never stores value: it only runs the action matching the name, and the
            // getter keeps returning the base value. Null, the default type and unknown names do
            // nothing.
            set
            {
                if (value == null)
                {
                    return;
                }
                switch (value.Name)
                {
                    case rotateText:
                        RotateElement();
                        break;
                    case printBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    // The charts are rebuilt on every Print, so the new gridline setting shows on
                    // the next print.
                    case gridLines:
                        ElementSettings.GridLines = !ElementSettings.GridLines;
                        SetData();
                        break;
                }
            }
        }

        /// <summary>
        /// Draws both charts side by side (the frequency chart the wider); in design mode, or
        /// without curves, the empty charts.
        /// </summary>
        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            if (InvokeRequired)
            {
                // Marshals the call onto the control's thread and returns, so the rest of the
                // method only runs on that thread.
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // PopulateTestData must run before BuildCharts, which reads showGain and the Y range
            // it sets. In design mode the values from the previous print, or the defaults, are
            // used.
            if (!designMode)
            {
                PopulateTestData();
            }
            BuildCharts();
            // Curves are added only after BuildCharts, because BuildCharts disposes the old charts
            // and clears testUI.
            if (!designMode)
            {
                PopulateTestUI();
            }

            // The left chart takes three fifths of the width by integer division and the right one
            // takes the rest, so the two cover the whole width: a width of 501 gives 300 and 201.
            Rectangle left = new Rectangle(rect.X, rect.Y, rect.Width * 3 / 5, rect.Height);
            Rectangle right = new Rectangle(left.Right, rect.Y, rect.Width - left.Width, rect.Height);
            // Each chart is sized to its own rectangle before it is updated and rendered into that
            // rectangle.
            chartResponseGain.Size = left.Size;
            chartInputOutput.Size = right.Size;
            chartResponseGain.UpdateUi();
            chartInputOutput.UpdateUi();
            chartResponseGain.RenderForPrint(content, left);
            chartInputOutput.RenderForPrint(content, right);

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// The curves of the combined tests of the chosen ear; the curve print state and chart
        /// range come from the first combined test found.
        /// </summary>
        private void PopulateTestData()
        {
            // The list is cleared before the null check, so without sessions no curves are
            // printed.
            TestDataList.Clear();
            if (SessionDataList == null)
            {
                return;
            }
            // Only the first combined test set sets the state and the range. Later sets add their
            // tests but don't change either.
            bool first = true;
            foreach (SessionData session in SessionDataList)
            {
                foreach (TestDataSet testSet in session.TestDataSets)
                {
                    if (testSet.TestType != REMTestType.ResponseGainInputOutput)
                    {
                        continue;
                    }
                    if (first)
                    {
                        curveState = testSet.CurvePrintState;
                        minYValue = testSet.MinimumChartIntensity;
                        maxYValue = testSet.MaximumChartIntensity;
                        first = false;
                    }
                    foreach (ZALNERO.REM.TestData.TestData test in testSet.Tests)
                    {
                        // Both keeps tests of either ear, and any other setting keeps only an
                        // exact match.
                        if (ElementSettings.EarSide == EarSide.Both || ElementSettings.EarSide == test.EarSide)
                        {
                            TestDataList.Add(test);
                        }
                    }
                }
            }
            // For example, ShowResponseGain alone gives true, while ShowResponseSPL together with
            // ShowInsertionGain gives false because the SPL bit takes precedence.
            showGain = (curveState & ResponseGainInputOutputCurveState.ShowResponseSPL) == 0 &&
                       (curveState & (ResponseGainInputOutputCurveState.ShowResponseGain | ResponseGainInputOutputCurveState.ShowInsertionGain)) != 0;
        }

        /// <summary>
        /// One numbered curve per shown test: the responses (or the insertion gains) in the left
        /// chart, the input/output curves in the right one when their output is printed.
        /// </summary>
        private void PopulateTestUI()
        {
            // printorder counts only the curves actually added, so the numbers run 1, 2, 3 across
            // both charts with no gaps for skipped tests.
            int printorder = 0;
            foreach (ZALNERO.REM.TestData.TestData test in TestDataList)
            {
                if (test.HideCurve)
                {
                    continue;
                }
                REMTestType type = test.Settings.TestType;
                // An input/output test whose output is not printed falls through to the next
                // check, which accepts only REAR or REIG, so it gets no curve.
                if (type == REMTestType.InputOutput && (curveState & ResponseGainInputOutputCurveState.ShowInputOutSPL) != 0)
                {
                    printorder++;
                    testUI.Add(new TestUIInputOutPut(test, NewCurve(chartInputOutput, coordinateSystemInputOutput), printorder, true, false));
                }
                else if ((type == REMTestType.REAR && !showGain) || (type == REMTestType.REIG && showGain))
                {
                    // REAR curves print when the SPL response is chosen and REIG curves when gains
                    // are chosen, so the two kinds never appear together.
                    printorder++;
                    testUI.Add(new TestUICommonResponse(test, NewCurve(chartResponseGain, coordinateSystemResponseGain), printorder, false, false));
                }
            }
        }

        private static LineCurve NewCurve(Chart chart, CoordinateSystem coordinateSystem)
        {
            // The coordinate system is assigned before the curve is added to the chart.
            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = coordinateSystem;
            chart.AddCurve(curve);
            return curve;
        }

        /// <summary>
        /// The two charts with their axes: frequency (100 Hz to 12 kHz) against dB SPL or dB gain,
        /// and input level (40 to 100 dB SPL) against output level.
        /// </summary>
        private void BuildCharts()
        {
            // The previous charts are disposed and their curve list is cleared before new ones are
            // made, so each print starts from empty charts.
            DisposeCharts();
            testUI.Clear();
            chartResponseGain = NewChart(Resources.ResponseGainIO);
            chartInputOutput = NewChart(REMCommon.Properties.Resource.textInput + "/" + REMCommon.Properties.Resource.textOutput);

            coordinateSystemResponseGain = chartResponseGain.NewCoordinateSystem();
            Axis xAxis = coordinateSystemResponseGain.XAxis;
            xAxis.Min = 100;
            xAxis.Max = 12000;
            // The data stays in Hz while the unit text reads kHz. The custom labels do the
            // conversion, so 125 shows as .125 and 8000 as 8.
            xAxis.SetUnits("kHz", 1);
            xAxis.Logarithmic = true;
            xAxis.LabelFormat = "0";
            xAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            // Grid lines go on the same octave points as the labels. The first argument of
            // AddGridLines is 2 with gridlines switched on and 1 otherwise.
            double[] octaves = { 125, 250, 500, 1000, 2000, 4000, 8000 };
            string[] labels = { ".125", ".25", ".5", "1", "2", "4", "8" };
            for (int i = 0; i < octaves.Length; i++)
            {
                xAxis.AddCustomLabel(octaves[i], labels[i]);
            }
            xAxis.AddGridLines(ElementSettings.GridLines ? 2 : 1, LineStyle.Continuous, Color.DarkGray, octaves);
            // The left Y axis shows the dB gain unit when gains are printed and dB SPL otherwise.
            // Both charts use the same level range.
            SetLevelAxis(coordinateSystemResponseGain.YAxis, showGain ? REMCommon.Properties.Resource.textDB_Gain : REMCommon.Properties.Resource.textDBSPL);

            coordinateSystemInputOutput = chartInputOutput.NewCoordinateSystem();
            Axis xInput = coordinateSystemInputOutput.XAxis;
            // The input level axis is linear from 40 to 100 dB, labelled and gridded every 10 dB.
            xInput.Min = 40;
            xInput.Max = 100;
            xInput.SetUnits(REMCommon.Properties.Resource.textDB_SPL_In, 1);
            xInput.Logarithmic = false;
            xInput.LabelFormat = "0";
            xInput.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            double[] inputs = { 40, 50, 60, 70, 80, 90, 100 };
            xInput.AddMultipleLabels(1, inputs);
            xInput.AddGridLines(ElementSettings.GridLines ? 2 : 1, LineStyle.Continuous, Color.DarkGray, inputs);
            SetLevelAxis(coordinateSystemInputOutput.YAxis, REMCommon.Properties.Resource.textDB_SPL_Out);
        }

        private void SetLevelAxis(Axis yAxis, string units)
        {
            yAxis.LabelFormat = "0";
            yAxis.SetUnits(units, 1);
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            // Min and Max are put in order, so a range stored high-to-low still works: 120 and 40
            // give an axis from 40 to 120.
            yAxis.Min = Math.Min(minYValue, maxYValue);
            yAxis.Max = Math.Max(minYValue, maxYValue);
            yAxis.Logarithmic = false;
            yAxis.SetAutoGrid(11, LineStyle.Continuous, ElementSettings.GridLines ? 2 : 1, Color.DarkGray);
            // The labels come from the axis bounds just set, so Min and Max must be assigned
            // before this line.
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(yAxis.Min, yAxis.Max));
        }

        /// <summary>
        /// Both charts are created with the same appearance, and only the title differs.
        /// </summary>
        private static Chart NewChart(string title)
        {
            Chart chart = new Chart();
            chart.BackColor = Color.White;
            chart.CurvesInFront = false;
            chart.ShowCoordinateSystems = true;
            chart.TitleText = title;
            chart.TitleTextColor = Color.Black;
            return chart;
        }

        private void DisposeCharts()
        {
            // The null checks cover a dispose or rebuild before any chart exists, such as on the
            // first print.
            if (chartResponseGain != null)
            {
                chartResponseGain.Dispose();
            }
            if (chartInputOutput != null)
            {
                chartInputOutput.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The charts are released only on an explicit dispose, and the base class is disposed
            // in both cases.
            if (disposing)
            {
                DisposeCharts();
                testUI.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
