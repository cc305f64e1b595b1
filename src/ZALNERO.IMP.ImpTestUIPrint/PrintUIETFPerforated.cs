/*
 * Renders one ETF perforated chart as a page element for the print wizard. Built with sessions, it
 * parses each impedance-module test whose XML holds an Etf2 settings node into a TestData list. It
 * then draws a chart for the ear side and 1-based index in ElementSettings, falling back to an
 * empty line with a 300 start pressure and 45 duration when the index is past the list. Print
 * resizes the control to the target rectangle, rebuilds the chart when needed and renders it,
 * after marshalling to the UI thread and applying rotation and an optional border. The PrintType
 * setter works as a set of commands that edit ElementSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    // Class for creating the printing class that is used for the User interface
    // for the ETF perforated report.
    public class PrintUIETFPerforated : PrintElementBase, IPrintable
    {
        // Constants for the type settings.
        private const string border = "Border";

        /// <summary>
        /// These names identify the page element types, and the PrintType setter switches on the
        /// same strings, so the two must stay in step.
        /// </summary>
        private const string defaultType = "default";
        private const string printElementName = "ETFPerforated";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";

        // Variable for telling the printing class whether to select by index.
        private const string selectIndex = "SelectIndex";

        // Chart variables
        private Chart chart;

        /// <summary>
        /// Replaced on each InitializeChart call; only the latest coordinate system and curve are
        /// referenced.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        private LineCurve lineCurve;

        // List of ETF test data.
        private List<TestData> testDataList;

        // Current ETF test data
        private TestData testData;

        // Variables used to set the current state of ETF.
        private EarSide chartEarSide;

        private bool chartInDesignMode;
        /// <summary>
        /// Together with chartEarSide, records the settings the chart was last built from; Print
        /// compares them with ElementSettings to decide whether to rebuild.
        /// </summary>
        private int chartTestDataIndex;
        /// <summary>
        /// Give the Y range and X length of the chart, taken from the selected test's settings or
        /// the 300 and 45 defaults.
        /// </summary>
        private int startPressure;
        private int timeDuration;
        private ETF2TestDataLine testDataLine;

        public PrintUIETFPerforated()
        {
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.ETFPerforated;
            // Five types; the first is selected below as the default, and the rest act as commands
            // through the PrintType setter.
            SetPrintTypes = new PageElementTypeCollection(new[]
                                                          {
                                                              new PageElementType(defaultType, Properties.Resources.Reflex, true),
                                                              new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
                                                              new PageElementType(selectIndex, Properties.Resources.SelectIndex, false),
                                                              new PageElementType(border, Properties.Resources.ToggleBorder, false),
                                                              new PageElementType(rotateText, Properties.Resources.Rotate, false)
                                                          });

            // Assigned through base directly, so the command handling in this class's PrintType
            // setter is not run.
            base.PrintType = GetPrintTypes[0];
            testDataList = new List<TestData>();
        }

        public PrintUIETFPerforated(IEnumerable<ISession> sessions)
            : this()
        {
            // Sessions are loaded before the chart is built because InitializeChart picks its test
            // from testDataList.
            PopulateSessions(sessions);
            InitializeComponent();
            Resize += ResizeGraph;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            chart = new Chart { Dock = DockStyle.Top };
            Controls.Add(chart);
            InitializeChart();

            Resize += ResizeGraph;
            ResumeLayout(false);
        }

        #endregion

        // Used for setting up the chart object for display
        private void InitializeChart()
        {
            try
            {
                // The settings used for this build are recorded so Print can detect a later
                // change.
                chartEarSide = ElementSettings.EarSide;
                chartTestDataIndex = ElementSettings.Index;
                // sets up the yAxis as well as the lines per of the graph.

                if (chartTestDataIndex > testDataList.Count)
                {
                    // An index past the end of the list, which is every index when no test was
                    // loaded, gives an empty data line and default axes.
                    testDataLine = new ETF2TestDataLine();
                    startPressure = 300;
                    timeDuration = 45;
                }
                else
                {
                    // The index is 1-based, so index 1 picks the first loaded test; an index of 0
                    // or below throws here and the empty catch leaves the chart as it was.
                    testData = testDataList[chartTestDataIndex - 1];
                    testDataLine =
                        (ETF2TestDataLine) testData.GetTestDataLineEarSide(ElementSettings.EarSide);
                    var settings = (ETF2Settings) testData.GetTestSettings();
                    startPressure = settings.StartPressure;
                    timeDuration = settings.TestDuration;
                }

                // Layout is suspended while the chart is cleared and rebuilt, and resumed after
                // the final resize.
                SuspendLayout();

                chart.ClearAll();
                chart.BackColor = Color.Transparent;
                chart.ShowCoordinateSystems = true;
                chart.TabIndex = 0;
                if (ElementSettings.EarSide == EarSide.Right)
                {
                    chart.TitleText = Properties.Resources.ETFPerforated + " " + Properties.Resources.Right;
                }
                else
                {
                    chart.TitleText = Properties.Resources.ETFPerforated + " " + Properties.Resources.Left;
                }

                coordinateSystem = chart.NewCoordinateSystem();

                // X-Axis display setup.
                var x = coordinateSystem.XAxis;
                x.Min = 0;
                x.Max = timeDuration;
                x.SetUnits(Properties.Resources.Sec, 1);
                x.Logarithmic = false;
                x.LabelFormat = "0";
                x.OrderIndex = -1;
                x.AxisPlacement = Placement.Bottom;
                x.FloatingAxisLocation = 0;

                // sets the steps for the graph. the minimum amount of steps is 1.
                // the test duration is rounded down to the nearest ten before proceeding.
                int spaces = timeDuration / 10;
                if (spaces == 0)
                {
                    spaces = 1;
                }
                // For a 45 duration, spaces is 4, the second argument 45 / 4 * 4 = 44 and the
                // third 45 / 4 - 1 = 10; a duration under 10 forces spaces to 1, so 5 gives 1, 5
                // and 4.
                x.AddLabels(spaces, timeDuration / spaces * spaces, timeDuration / spaces - 1);
                x.SetAutoGrid(spaces, timeDuration / spaces * spaces, timeDuration / spaces - 1);

                // Y-Axis display setup.
                var y = coordinateSystem.YAxis;
                // The axis reaches 50 past both ends of the pressure range; a start of 300 gives
                // -50 to 350 with labels -50 to 300 and count 300 / 50 + 1 = 7, a start of -300
                // gives -350 to 50 with count 7, and a start of 0 takes the second branch with -50
                // to 50 and count 1.
                if (startPressure > 0)
                {
                    y.Min = -50;
                    y.Max = startPressure + 50;
                    y.AddLabels(-50, startPressure, startPressure / 50 + 1);
                    y.SetAutoGrid(-50, startPressure, startPressure / 50 + 1);
                }
                else // assumes only negative values
                {
                    y.Min = startPressure - 50;
                    y.Max = 50;
                    y.AddLabels(startPressure, 50, (-startPressure) / 50 + 1);
                    y.SetAutoGrid(startPressure, 50, (-startPressure) / 50 + 1);
                }
                y.SetUnits(Properties.Resources.DaPa, 1);
                y.Logarithmic = false;
                y.LabelFormat = "0";
                y.TextPlacement = Placement.Right;
                y.TextPlacementSide = Placement.Right;
                y.AxisPlacement = Placement.Left;
                y.FloatingAxisLocation = 0;

                for (int dataIndex = 0; dataIndex < testDataLine.TubeOpenList.PointList.Count; dataIndex++)
                {
                    XYPoint pt = testDataLine.TubeOpenList.PointList[dataIndex];
                    // checks for the pressures out of range.
                    // sets the value to the min/max a point away from the maximum to ensure that the 
                    // draw shape command doesn't fail because it is exactly at the end of axis.
                    if (pt.X/1000.0 > coordinateSystem.XAxis.Max)
                    {
                        pt.X = coordinateSystem.XAxis.Max - 10;
                    }
                    else if (pt.X/1000.0 < coordinateSystem.XAxis.Min)
                    {
                        pt.X = coordinateSystem.XAxis.Min + 10;
                    }

                    if (pt.Y > coordinateSystem.YAxis.Max)
                    {
                        pt.Y = coordinateSystem.YAxis.Max - 10;
                    }
                    else if (pt.Y < coordinateSystem.YAxis.Min)
                    {
                        pt.Y = coordinateSystem.YAxis.Min + 10;
                    }
                }

                // used for creating and coloring the line curve.
                lineCurve = chart.NewCurve<LineCurve>();
                lineCurve.CoordinateSystem = coordinateSystem;
                // The curve is drawn from the result data list, coloured red for the right ear and
                // blue otherwise.
                lineCurve.DataList = testDataLine.ResultData.DataList;
                if (ElementSettings.EarSide == EarSide.Right)
                {
                    lineCurve.Color = Color.Red;
                }
                else
                {
                    lineCurve.Color = Color.Blue;
                }
                chart.AddCurve(lineCurve);

                // Sizes the chart to the control before layout resumes.
                ResizeGraph(null, null);
                ResumeLayout(false);
            }
            catch
            {
            }
        }

        // populates all of the tests for the ETF report.
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            // A null sequence leaves the list empty, so the chart uses the default axes.
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    // Only impedance-module sessions are read. One XmlDocument serves every test,
                    // and LoadXml replaces its content each time.
                    if (session.Module == ModuleId.IMP)
                    {
                        var xdoc = new XmlDocument();
                        foreach (ITest test in session.Tests)
                        {
                            var reader = new StreamReader(test.Data);
                            // Position is reset before the first read so the whole stream is read
                            // even if it was read before; creating the StreamReader does not read
                            // from it.
                            test.Data.Position = 0;
                            string xml = reader.ReadToEnd();
                            xdoc.LoadXml(xml);
                            XmlElement dataElement = xdoc.DocumentElement;
                            if (XmlHelper.SelectSingleNode(dataElement, "Settings/TypeSettings/Etf2") != null)
                            {
                                // Tests are appended in session order, then test order, which is
                                // the order the 1-based index selects from.
                                Populate(dataElement);
                            }
                        }
                    }
                }
            }
        }

        // used for setting up list of testdata from the input.
        private void Populate(XmlElement dataElement)
        {
            // A null element is ignored and nothing is added.
            if (dataElement != null)
            {
                var testData = new TestData();
                testData.LoadFromXML(dataElement);
                testDataList.Add(testData);
            }
        }

        // used for resizing the graph
        private void ResizeGraph(object sender, EventArgs e)
        {
            // Keeps the chart the same size as the control; Print uses chart.Size for its drawing
            // rectangle.
            chart.Size = Size;
        }

        // prints the graph to the screen.
        private void Print(Graphics content, Rectangle rect)
        {
            // Setting Size raises Resize when it changes, and ResizeGraph then resizes the chart
            // to match, so chart.Size below equals the target size.
            Size = new Size(rect.Width, rect.Height);
            var drawRect = new Rectangle(rect.Location, chart.Size);
            // Rebuilds from ElementSettings when chartInDesignMode is false or the ear side or
            // index differ from those of the last build.
            if ((chartInDesignMode == false || chartEarSide != ElementSettings.EarSide) ||
                chartTestDataIndex != ElementSettings.Index)
                InitializeChart();
            chart.RenderForPrint(content, drawRect);
        }

        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            // Design mode renders the same way as a normal print.
            Print(content, rect);
        }

        #region IPrintable Members

        /// <summary>
        ///     Sets the printembase for what type of printing is being done.
        ///     Used for the default settings for the border, ear side, and index.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                // A null value is ignored; the setter never stores the value in base.PrintType, so
                // each entry acts as a one-off command.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case defaultType:
                            break;
                        case selectEarSide:
                            DisplayEarSideSelector();
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case border:
                            // Each selection flips the border flag, and SetData is called after
                            // the change.
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Rotation steps by 90 and wraps at 360: 0, 90, 180, 270, then back to
                            // 0.
                            ElementSettings.Rotation = ElementSettings.Rotation + 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///     Prints the element into the bounds of the given control.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            if (InvokeRequired)
            {
                // Re-runs the call on the control's thread through Invoke, which blocks until that
                // call finishes.
                Invoke(new PrintDelegate(Print), content, controlRef, designMode);
            }
            else
            {
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;
                // Bounds are truncated to whole units; Shapes.Rotate takes the rectangle by
                // reference and may change it, and both the chart and the border use the result.
                Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
                Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
                if (designMode)
                {
                    PrintForDesignMode(content, rect);
                }
                else
                {
                    Print(content, rect);
                }

                if (ElementSettings.Border)
                {
                    DrawBorder(content, rect);
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (chart != null)
            {
                // Setting the field to null after disposing makes a second Dispose call skip the
                // chart.
                chart.Dispose();
                chart = null;
            }

            base.Dispose(disposing);
        }
    }
}
