/*
 * Builds a printable tympanogram element from stored impedance sessions, drawing compliance
 * curves, an ear-channel volume bar and an optional normative box on a chart, with a row of value
 * labels beneath. The session constructor loads every tympanometry test into a list, then builds
 * the chart for the test chosen by a 1-based index and ear side from the element settings.
 * InitializeChart resets the shared maxYvalue field, the curve builders raise it to the largest
 * plotted value, and ResizeGraph then uses it to scale the Y axes. The PrintType setter changes
 * settings through dialogs, and the Print methods rebuild the chart when those settings no longer
 * match it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.IMP.ImpTestUIPrint.Properties;
using ZALNERO.IMP.ImpTestUIPrint.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.XmlTools;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Component responsible for printing a tympanograme.
    /// </summary>
    public class PrintUITymp : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Names of the page element types; the PrintType setter switches on these same strings to
        /// decide which action to run.
        /// </summary>
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "Tymp";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        private const string selectGraphs = "SelectGraphs";
        private const string setZoomfactor = "SetZoomFactor";
        /// <summary>
        /// Chart holding every curve; it is created only by the session constructor, so a
        /// parameterless instance has no chart.
        /// </summary>
        private Chart chart;
        /// <summary>
        /// Shared coordinate system for the tympanogram curves and the normative box; the volume
        /// bar gets a separate one.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        private Curve volCurve;
        private Curve tympCurve;
        private LineCurve normativeBox;
        private List<TympanometryTestData> testDataList;
        private TympanometryTestData testData;
        private PrintUITympLabels tympLables;
        private bool showCompensated;
        /// <summary>
        /// Ear side and test index the chart was last built for; the Print methods compare them
        /// with the current settings to decide whether to rebuild.
        /// </summary>
        private EarSide chartEarSide;
        private int chartTestDataIndex;
        /// <summary>
        /// Set when the shown curves or the zoom factor change in design mode, and cleared once the
        /// design-mode print has rebuilt the chart.
        /// </summary>
        private bool showenGraphsChanged;
        /// <summary>
        /// Largest Y value among the curves plotted so far, reset to 0 by InitializeChart; auto
        /// zoom in ResizeGraph compares it with the default axis height.
        /// </summary>
        private double maxYvalue;
        /// <summary>
        /// Zoom multiplier stored with the test data line, used only by the Screen zoom factor.
        /// </summary>
        private double screenZoomFactor;
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUITymp"/> class.
        /// </summary>
        public PrintUITymp()
        {
            // The first entry of the type collection is the default one, and it becomes the
            // starting PrintType.
            this.PrintName = printElementName;
            this.PrintDisplayName = Properties.Resources.Tymp;
            this.SetPrintTypes = new PageElementTypeCollection(new[] {
                new PageElementType(defaultType, Properties.Resources.Tymp, true),
                new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
                new PageElementType(selectIndex, Properties.Resources.SelectIndex, false),
                new PageElementType(selectGraphs, Properties.Resources.SelectGraphs, false),
                new PageElementType(setZoomfactor, Properties.Resources.SetZoomFactor, false),
                new PageElementType(border, Properties.Resources.ToggleBorder, false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false) });

            base.PrintType = this.GetPrintTypes[0];
            testDataList = new List<TympanometryTestData>();
            this.Dock = DockStyle.Fill;
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUITymp"/> class.
        /// </summary>
        /// <param name="sessions">The sessions to get data from.</param>
        public PrintUITymp(System.Collections.Generic.IEnumerable<ISession> sessions)
            : this()
        {
            // Sessions are loaded before the chart is built because InitializeChart reads
            // testDataList, and Resize is subscribed last so ResizeGraph never runs before the
            // chart and coordinate systems exist.
            this.PopulateSessions(sessions);
            this.InitializeComponent();
            this.Resize += new EventHandler(this.ResizeGraph);
        }

        /// <summary>
        /// Initializes the graph component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            tympLables = new PrintUITympLabels();
            tympLables.Dock = DockStyle.Bottom;
            tympLables.VolumeUnit = Properties.Resources.Ml;
            tympLables.PressureUnit = Properties.Resources.DaPa;

            this.Controls.Add(tympLables);

            this.chart = new Chart();
            this.Controls.Add(this.chart);
            this.InitializeChart();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Rebuilds the chart from scratch for the current ear side and index: it clears all
        /// curves, sets up axes and units, fills the labels, adds the selected curves and the
        /// volume bar, and finishes with ResizeGraph so the Y scaling uses the maxYvalue gathered
        /// while the curves were created.
        /// </summary>
        private void InitializeChart()
        {
            // Reset first so the auto zoom in ResizeGraph sees only the curves built in this pass.
            maxYvalue = 0.0;
            chart.ClearAll();
            chartEarSide = ElementSettings.EarSide;
            chartTestDataIndex = ElementSettings.Index;
            showCompensated = true;
            // The tympanogram curves and the normative box share one coordinate system, while the
            // volume bar gets its own so its right-hand axis can be labelled on its own.
            volCurve = chart.NewCurve<BarCurve>();
            tympCurve = chart.NewCurve<LineCurve>();
            normativeBox = chart.NewCurve<LineCurve>();
            normativeBox.LineStyle = LineStyle.Dotted;
            coordinateSystem = chart.NewCoordinateSystem();
            tympCurve.CoordinateSystem = coordinateSystem;
            volCurve.CoordinateSystem = chart.NewCoordinateSystem();
            normativeBox.CoordinateSystem = coordinateSystem;
            // chart
            this.chart.BackColor = System.Drawing.Color.Transparent;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "Tymp Chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.TabIndex = 0;
            this.chart.Dock = DockStyle.Top;
            this.chart.CurvesInFront = true;
            this.chart.TitleTextColor = System.Drawing.Color.Black;

            Axis xAxis = coordinateSystem.XAxis;
            // The X range runs past the last label at 300 up to 450 daPa; the volume bar is placed
            // at x = 350 inside that extra span.
            xAxis.Min = -600;
            xAxis.Max = 450;
            xAxis.SetUnits(Properties.Resources.DaPa, 1);
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.AddCustomLabel(-600, "-600");
            xAxis.AddCustomLabel(-300, "-300");
            xAxis.AddCustomLabel(300, "300");
            xAxis.SetAutoGrid(-600.0, 300, 3, LineStyle.Dashed);
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = Placement.Bottom;
            xAxis.FloatingAxisLocation = 0.0;
            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Left;
            yAxis.TextPlacementSide = Placement.Left;
            yAxis.LabelFormat = "0";
            yAxis.AxisPlacement = Placement.Left;
            yAxis.FloatingAxisLocation = 0.0;
            yAxis.SetUnits("ml", 1);

            ((BarCurve)volCurve).BarWidth = 10;
            // Right ear curves are drawn red and left ear curves blue, here and in each curve
            // builder.
            if (ElementSettings.EarSide == EarSide.Right)
            {
                volCurve.Color = System.Drawing.Color.Red;
            }
            else
            {
                volCurve.Color = System.Drawing.Color.Blue;
            }
            volCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.Ml, 1);
            // The xAxis variable is reused to hold the volume system's Y axis, which is placed on
            // the right; ResizeGraph later replaces its labels using a count capped at 3.
            xAxis = volCurve.CoordinateSystem.YAxis;
            xAxis.TextPlacement = Placement.Right;
            xAxis.TextPlacementSide = Placement.Right;
            xAxis.LabelFormat = "0";
            xAxis.SetUnits("ml", 1);
            xAxis.AxisPlacement = Placement.Right;
            xAxis.AddLabels(0, 3, 3);
            // The volume system's X axis is given the same -600 to 450 range so the bar lines up
            // with the tympanogram.
            xAxis = volCurve.CoordinateSystem.XAxis;
            xAxis.Min = -600.0;
            xAxis.Max = 450.0;
            xAxis.AxisPlacement = Placement.Bottom;

            TympanometrySettings tympSettings;
            TympanometryTestDataLine testDataLine;

            // ElementSettings.Index is 1-based: index 2 selects testDataList[1]; when the index is
            // past the end of the list, an empty data line and default 226 Hz settings are used
            // instead.
            if (chartTestDataIndex <= testDataList.Count)
            {
                this.testData = testDataList[chartTestDataIndex - 1];
                testDataLine = (TympanometryTestDataLine)testData.GetTestDataLineEarSide(ElementSettings.EarSide);
                // A test without data for the chosen ear still gets an empty line tagged with that
                // ear side, so the labels and title can be built; screenZoomFactor is only taken
                // from a line that exists.
                if (testDataLine == null)
                {
                    testDataLine = new TympanometryTestDataLine();
                    testDataLine.earSide = ElementSettings.EarSide;
                }
                else
                {
                    screenZoomFactor = testDataLine.ZoomFactor;
                }
                tympSettings = (TympanometrySettings)testData.GetTestSettings();
            }
            else
            {
                testDataLine = new TympanometryTestDataLine();
                testDataLine.earSide = ElementSettings.EarSide;
                tympSettings = new TympanometrySettings();
                tympSettings.ProbeToneFrequency = 226;
                screenZoomFactor = 1.0;
            }
            // The title joins the resource strings, e.g. a 226 Hz right-ear test gives the Tymp
            // text, "226", the Hz text and the Right text separated by spaces.
            if (testDataLine.earSide == EarSide.Right)
            {
                chart.TitleText = Resources.Tymp + " " + tympSettings.ProbeToneFrequency.ToString() + " " + Resources.Hz + " " + Resources.Right;
            }
            else
            {
                chart.TitleText = Resources.Tymp + " " + tympSettings.ProbeToneFrequency.ToString() + " " + Resources.Hz + " " + Resources.Left;
            }
            // At a 226 Hz probe tone the compliance is shown in ml; any other frequency uses mmho.
            // The gradient label uses the same unit for a volume gradient and daPa otherwise.
            if (tympSettings.ProbeToneFrequency == 226)
            {
                coordinateSystem.YAxis.SetUnits(Properties.Resources.Ml, 1);
                tympLables.ComplianceUnit = Properties.Resources.Ml;

                if (tympSettings.Gradient == Gradient.Volume)
                {
                    tympLables.GradientUnit = Properties.Resources.Ml;
                }
                else
                {
                    tympLables.GradientUnit = Properties.Resources.DaPa;
                }
            }
            else
            {
                coordinateSystem.YAxis.SetUnits(Properties.Resources.Mmho, 1);
                tympLables.ComplianceUnit = Properties.Resources.Mmho;

                if (tympSettings.Gradient == Gradient.Volume)
                {
                    tympLables.GradientUnit = Properties.Resources.Mmho;
                }
                else
                {
                    tympLables.GradientUnit = Properties.Resources.DaPa;
                }
            }

            // Ear-channel volume is always shown with two decimals, e.g. 1.2 becomes "1.20".
            tympLables.VolumeValue = testDataLine.EarChannelVolume.ToString("0.00");

            // A NaN value or a value equal to 32700.0 is shown as "-" instead of a number;
            // pressure is rounded to whole daPa and compliance to two decimals.
            if (!double.IsNaN(testDataLine.PeakPressure) && testDataLine.PeakPressure != 32700.0)
            {
                tympLables.PressureValue = testDataLine.PeakPressure.ToString("0");
            }
            else
            {
                tympLables.PressureValue = "-";
            }

            if (!double.IsNaN(testDataLine.PeakCompliance) && testDataLine.PeakCompliance != 32700.0)
            {
                tympLables.ComplianceValue = testDataLine.PeakCompliance.ToString("0.00");
            }
            else
            {
                tympLables.ComplianceValue = "-";
            }

            // Only VolumeGradient is tested here; when it passes, the settings' gradient choice
            // picks whether the volume gradient (two decimals) or the pressure gradient (whole
            // number) is shown.
            if (!double.IsNaN(testDataLine.VolumeGradient) && testDataLine.VolumeGradient != 32700.0)
            {
                if (tympSettings.Gradient == Gradient.Volume)
                {
                    tympLables.GradientValue = testDataLine.VolumeGradient.ToString("0.00");
                }
                else
                {
                    tympLables.GradientValue = testDataLine.PressureGradient.ToString("0");
                }
            }
            else
            {
                tympLables.GradientValue = "-";
            }

            // Each of the Y, G and B curves is added only when its flag in the element settings is
            // set; building a curve also raises maxYvalue.
            if (ElementSettings.ShowY)
            {
                chart.AddCurve(100.0, CreateCurveY(testDataLine));
            }

            if (ElementSettings.ShowG)
            {
                chart.AddCurve(101.0, CreateCurveG(testDataLine));
            }

            if (ElementSettings.ShowB)
            {
                chart.AddCurve(102.0, CreateCurveB(testDataLine));
            }
            // The volume bar is one point at x = 350 whose height is the ear-channel volume.
            volCurve.DataList.Add(new XYPoint(350.0, testDataLine.EarChannelVolume));

            chart.AddCurve(75.0, volCurve);

            // The normative box is drawn only when the settings enable it and the probe tone is
            // 226 Hz; its five points trace the rectangle and return to the first corner to close
            // it.
            if (tympSettings.NormativeBoxVisable && tympSettings.ProbeToneFrequency == 226)
            {
                normativeBox.DataList.Clear();
                normativeBox.DataList.Add(new XYPoint(tympSettings.NormativeBoxMinPRessure, tympSettings.NormativeBoxMaxVolume));
                normativeBox.DataList.Add(new XYPoint(tympSettings.NormativeBoxMaxPressure, tympSettings.NormativeBoxMaxVolume));
                normativeBox.DataList.Add(new XYPoint(tympSettings.NormativeBoxMaxPressure, tympSettings.NormativeBoxMinVolume));
                normativeBox.DataList.Add(new XYPoint(tympSettings.NormativeBoxMinPRessure, tympSettings.NormativeBoxMinVolume));
                normativeBox.DataList.Add(new XYPoint(tympSettings.NormativeBoxMinPRessure, tympSettings.NormativeBoxMaxVolume));
                chart.AddCurve(50, normativeBox);
            }
            // Scales the Y axes now that maxYvalue holds the largest plotted value.
            ResizeGraph(null, null);
        }
        /// <summary>
        /// Reads every test of each IMP session, parses its stream as XML and keeps only tests
        /// whose settings contain a Tympanometry node, appending them to testDataList in session
        /// and test order.
        /// </summary>
        private void PopulateSessions(System.Collections.Generic.IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    if (session.Module == ModuleId.IMP)
                    {
                        XmlDocument mergedElement = new XmlDocument();
                        // A null resolver keeps the XML loader from fetching any external
                        // resources the document refers to.
                        mergedElement.XmlResolver = null;
                        foreach (ITest test in session.Tests)
                        {
                            StreamReader dataStream = new StreamReader(test.Data);
                            // Rewinding the stream before reading makes ReadToEnd return the whole
                            // document even if the stream was read before.
                            test.Data.Position = 0;
                            string content = dataStream.ReadToEnd();
                            // One XmlDocument is reused; each LoadXml call replaces its contents
                            // with the current test.
                            mergedElement.LoadXml(content);
                            XmlElement dataElement = mergedElement.DocumentElement;
                            if (XmlHelper.SelectSingleNode(dataElement, "Settings/TypeSettings/Tympanometry") != null)
                            {
                                Populate(dataElement);
                            }
                        }
                    }
                }
            }

            // Picks the current test with the same 1-based index rule that InitializeChart uses.
            if (ElementSettings.Index <= testDataList.Count)
            {
                testData = testDataList[ElementSettings.Index - 1];
            }
        }
        /// <summary>
        /// Parses one test element into a TympanometryTestData and appends it; a null element adds
        /// nothing.
        /// </summary>
        private void Populate(XmlElement dataElement)
        {
            if (dataElement != null)
            {
                TympanometryTestData tympTestData = new TympanometryTestData();
                tympTestData.LoadFromXML(dataElement);
                testDataList.Add(tympTestData);
            }
        }

        /// <summary>
        /// Sizes the chart and sets both Y axes so the vertical scale follows the control's aspect
        /// ratio and the zoom setting.
        /// </summary>
        private void ResizeGraph(object sender, EventArgs e)
        {
            this.SuspendLayout();
            Size size = this.Size;

            //Resize and reposition the control.
            if (this.Height > 41)
                size.Height -= 40;
            // Above 41 pixels of height, the chart is 40 pixels shorter than the control, leaving
            // room for the labels docked at the bottom.
            this.chart.Size = size;

            //Get the height of the tymp graph.
            int width = this.Width;
            int height = this.Height - 35;
            double maxYValue;
            switch (ElementSettings.ZoomFactor)
            {
                case ZoomFactor.Undefined:
                case ZoomFactor.None: //Calculate the height of the compliance curve.
                    // Default axis height: e.g. a 380 x 300 control gives height 265, so (265 -
                    // 30) / ((380 - 30) / 3.5) = 235 / 100 = 2.35.
                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5)));
                    break;
                case ZoomFactor.Auto:

                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5)));

                    // Auto zoom compares the largest plotted value with the default height d:
                    // below d/2 the axis is halved, above 2d it is quadrupled, above d it is
                    // doubled, otherwise it stays d. With d = 2.35 and a peak of 3.0, the axis
                    // becomes 4.7.
                    if (this.maxYvalue < 0.5 * maxYValue)
                    {
                        maxYValue = maxYValue * 0.5;
                    }
                    else
                        if (this.maxYvalue > 2 * maxYValue)
                        {
                            maxYValue = maxYValue * 4;
                        }
                        else
                            if (this.maxYvalue > maxYValue)
                            {
                                maxYValue = maxYValue * 2;
                            }
                    break;
                case ZoomFactor.Screen:
                    // Screen zoom multiplies the default height by the factor stored with the test
                    // data line.
                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5))) * screenZoomFactor;
                    break;
                case ZoomFactor.Fixed0_5:
                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5))) * 0.5;
                    break;
                case ZoomFactor.Fixed2:
                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5))) * 2.0;
                    break;
                case ZoomFactor.Fixed4:
                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5))) * 4.0;
                    break;
                default:
                    maxYValue = ((height - 30) / ((width - 30.0) * (1.0 / 3.5)));
                    break;
            }
            // The axis top is capped at 20; the bottom sits 15% of the top below zero, e.g. a top
            // of 2.35 gives -0.3525.
            if (maxYValue > 20) maxYValue = 20;
            double yAxisMin = -maxYValue * 0.15;
            // Labels and grid lines are placed at whole numbers, so the count is the truncated
            // top, e.g. 2 for 2.35 and 0 for any top below 1.
            int gridAndlabelcount = (int)maxYValue;
            // A top of exactly 0 becomes 0.1 so the axis keeps a non-empty range; the minimum was
            // already computed as 0 in that case.
            if (maxYValue == 0) maxYValue = 0.1;
            Axis axis = coordinateSystem.YAxis; //Set the axis and the grid.
            axis.Max = maxYValue;
            axis.Min = yAxisMin;
            axis.ClearLabels();
            axis.AddLabels(0, gridAndlabelcount, gridAndlabelcount);

            axis.SetAutoGrid(0, gridAndlabelcount, gridAndlabelcount, LineStyle.Dashed);
            // The volume axis gets the same range but at most 3 labels.
            gridAndlabelcount = Math.Min(gridAndlabelcount, 3);
            axis = volCurve.CoordinateSystem.YAxis;
            axis.Max = maxYValue;
            axis.Min = yAxisMin;
            axis.ClearLabels();
            axis.AddLabels(0, gridAndlabelcount, gridAndlabelcount);
            this.ResumeLayout();
        }

        /// <summary>
        /// Creates the curve Y.
        /// </summary>
        /// <param name="testDataLine">The test data line.</param>
        /// <returns>The result curve.</returns>
        private LineCurve CreateCurveY(TympanometryTestDataLine testDataLine)
        {
            // Builds the admittance magnitude curve; when compensated, each point is lowered by
            // the ear-channel volume scaled by probe frequency / 226, e.g. volume 1.0 at 678 Hz
            // subtracts 3.0.
            LineCurve curve = chart.NewCurve<LineCurve>();
            List<XYPoint> newDataList = new List<XYPoint>();
            ResultData resultData = testDataLine.ResultData;
            double compensationY = testDataLine.EarChannelVolume * (testDataLine.ProbeFrequcncy / 226.0);
            for (int index = 0; index < resultData.DataList.Count; index++)
            {
                if (showCompensated)
                {
                    double newXYvalue = resultData.GetY(index) - compensationY;
                    newDataList.Add(new XYPoint(resultData.GetX(index), newXYvalue));
                    // Every plotted value raises maxYvalue, which auto zoom in ResizeGraph reads.
                    maxYvalue = Math.Max(maxYvalue, newXYvalue);
                }
                else
                {
                    newDataList.Add(new XYPoint(resultData.GetX(index), resultData.GetY(index)));
                    maxYvalue = Math.Max(maxYvalue, resultData.GetY(index));
                }
            }

            curve.DataList = newDataList;
            curve.CoordinateSystem = this.coordinateSystem;
            if (ElementSettings.EarSide == EarSide.Right)
            {
                curve.Color = Color.Red;
            }
            else
            {
                curve.Color = Color.Blue;
            }
            return curve;
        }

        /// <summary>
        /// Creates the curve G.
        /// </summary>
        /// <param name="testDataLine">The test data line.</param>
        /// <returns>The result curve.</returns>
        private LineCurve CreateCurveG(TympanometryTestDataLine testDataLine)
        {
            // Builds the dotted conductance curve: the magnitude, optionally compensated as in
            // CreateCurveY, times the cosine of the phase.
            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.LineStyle = LineStyle.Dotted;

            List<XYPoint> dataList = new List<XYPoint>();
            ResultData resData = testDataLine.ResultData;

            double offSetY = testDataLine.EarChannelVolume * (testDataLine.ProbeFrequcncy / 226.0);
            for (int i = 0; i < resData.DataList.Count; i++)
            {
                if (showCompensated)
                {
                    // The constant is pi / 180 and turns the phase from degrees into radians; e.g.
                    // magnitude 1.0 at 60 degrees gives 0.5.
                    double newXYValue = (resData.GetY(i) - offSetY) * Math.Cos(resData.GetPhase(i) * 0.01745329251994330);
                    dataList.Add(new XYPoint(resData.GetX(i), newXYValue));
                    maxYvalue = Math.Max(maxYvalue, newXYValue);
                }
                else
                {
                    double newXYValue = resData.GetY(i) * Math.Cos(resData.GetPhase(i) * 0.01745329251994330);
                    dataList.Add(new XYPoint(resData.GetX(i), newXYValue));
                    maxYvalue = Math.Max(maxYvalue, newXYValue);
                }
            }
            curve.DataList = dataList;
            curve.CoordinateSystem = this.coordinateSystem;
            if (ElementSettings.EarSide == EarSide.Right)
            {
                curve.Color = Color.Red;
            }
            else
            {
                curve.Color = Color.Blue;
            }
            return curve;
        }

        /// <summary>
        /// Creates the curve B.
        /// </summary>
        /// <param name="testDataLine">The test data line.</param>
        /// <returns>The result curve.</returns>
        private LineCurve CreateCurveB(TympanometryTestDataLine testDataLine)
        {
            // Builds the dashed susceptance curve the same way as CreateCurveG but with the sine
            // of the phase, e.g. magnitude 1.0 at 60 degrees gives about 0.866.
            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.LineStyle = LineStyle.Dashed;
            List<XYPoint> dataList = new List<XYPoint>();
            ResultData resData = testDataLine.ResultData;
            double offSetY = testDataLine.EarChannelVolume * (testDataLine.ProbeFrequcncy / 226.0);
            for (int i = 0; i < resData.DataList.Count; i++)
            {
                if (showCompensated)
                {
                    double newXYValue = (resData.GetY(i) - offSetY) * Math.Sin(resData.GetPhase(i) * 0.01745329251994330);
                    dataList.Add(new XYPoint(resData.GetX(i), newXYValue));
                    maxYvalue = Math.Max(maxYvalue, newXYValue);
                }
                else
                {
                    double newXYValue = resData.GetY(i) * Math.Sin(resData.GetPhase(i) * 0.01745329251994330);
                    dataList.Add(new XYPoint(resData.GetX(i), newXYValue));
                    maxYvalue = Math.Max(maxYvalue, newXYValue);
                }
            }

            curve.DataList = dataList;
            curve.CoordinateSystem = this.coordinateSystem;
            if (ElementSettings.EarSide == EarSide.Right)
            {
                curve.Color = Color.Red;
            }
            else
            {
                curve.Color = Color.Blue;
            }
            return curve;
        }

        /// <summary>
        /// Draws the chart and labels for a real print into rect.
        /// </summary>
        private void Print(Graphics content, Rectangle rect)
        {
            // Setting Size raises Resize, whose handler sizes the chart, so the chart size read
            // for subRect follows the print rectangle.
            this.Size = new Size(rect.Width, rect.Height);
            // Create the graph rectangle from the provided rect
            var subRect = new Rectangle(rect.Location, this.chart.Size);
            // The chart is rebuilt when the ear side differs from the one it was built for or when
            // any nonzero index is set.
            if ((chartEarSide != ElementSettings.EarSide) || (ElementSettings.Index != 0))
            {
                InitializeChart();
            }

            // The chart draws at the top of the rectangle, and the labels are given the whole
            // rectangle to draw in.
            this.chart.RenderForPrint(content, subRect);
            this.tympLables.DrawLabels(content, rect);
        }

        /// <summary>
        /// Design-mode drawing; it rebuilds only when the ear side, index or shown graphs changed
        /// since the last build.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            // Controls[0] is the labels control, since InitializeComponent adds it before the
            // chart.
            this.Controls[0].Invalidate(true);
            // Create the graph rectangle from the provided rect
            this.Size = new Size(rect.Width, rect.Height);
            var subRect = new Rectangle(rect.Location, this.chart.Size);
            if ((chartEarSide != ElementSettings.EarSide) || (ElementSettings.Index != chartTestDataIndex) || showenGraphsChanged)
            {
                this.InitializeChart();
                // The flag is cleared only after the rebuild so a single change causes a single
                // rebuild.
                showenGraphsChanged = false;
            }
            this.chart.RenderForPrint(content, subRect);
            this.tympLables.DrawLabels(content, rect);
        }

        /// <summary>
        /// Used when designing the print document. Returns and updates the print alternatives.
        /// </summary>
        public new PageElementType PrintType
        {
            // Reading returns the base type; only the setter has side effects.
            get
            {
                return base.PrintType;
            }

            set
            {
                // Setting a type runs its action at once; a null value does nothing, and the
                // default type changes nothing.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case defaultType:
                            break;

                        case selectEarSide:
                            this.DisplayEarSideSelector();
                            break;

                        case selectIndex:
                            this.DisplayIndexSelector();
                            break;

                        case selectGraphs:
                            // The graph selector is filled with the current flags, and the
                            // settings change only when the dialog closes with OK.
                            YBGGraphSelector displayGraphs = new YBGGraphSelector();
                            displayGraphs.ShowY = ElementSettings.ShowY;
                            displayGraphs.ShowB = ElementSettings.ShowB;
                            displayGraphs.ShowG = ElementSettings.ShowG;

                            if (displayGraphs.ShowDialog(this) == DialogResult.OK)
                            {
                                ElementSettings.ShowY = displayGraphs.ShowY;
                                ElementSettings.ShowB = displayGraphs.ShowB;
                                ElementSettings.ShowG = displayGraphs.ShowG;
                                this.SetData();
                                // Marks the chart stale so the next design-mode print rebuilds it
                                // with the new curve set.
                                showenGraphsChanged = true;
                            }

                            break;
                        case setZoomfactor:
                            this.DisplaySetZoomFactor();
                            // The flag is set whatever the zoom dialog returned, so the next
                            // design-mode print rebuilds the chart.
                            showenGraphsChanged = true;
                            break;
                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            this.SetData();
                            break;

                        case rotateText:
                            // Rotation steps through 0, 90, 180 and 270 degrees and wraps back to
                            // 0 once it reaches 360.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            this.SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the tympanometry
        /// </summary>
        /// <param name="content">Graphics to print.</param>
        /// <param name="controlRef">A control ref.</param>
        /// <param name="designMode">True is in design mode.</param>
        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Calls from another thread are marshalled to the control's thread and the method
            // returns, so drawing only happens on the thread that owns the control.
            if (this.InvokeRequired)
            {
                this.Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
                return;
            }
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // Shapes.Rotate receives rect by reference, so the rectangle used for drawing below
            // reflects the rotation.
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);  // Rotate depending on the ElementSettings.Rotation value
            // Design mode uses the lighter rebuild check; printing uses the stricter one.
            if (designMode)
                this.PrintForDesignMode(content, rect);
            else
                this.Print(content, rect);


            // Draw the border
            if (ElementSettings.Border)
                PrintElementBase.DrawBorder(content, rect);
        }

        /// <summary>
        /// Disposes the chart and clears the field so a second Dispose call does not touch it
        /// again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (chart != null)
            {
                chart.Dispose();
                chart = null;
            }
            base.Dispose(disposing);
        }
    }
}
