#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.TestUI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;

#endregion

namespace ZALNERO.AUD.AUDTestUIPrint
{
    // ReSharper disable once InconsistentNaming
    public class PrintUIMLD : PrintElementBase, IPrintable
    {
        #region Local variables

        //Element settings
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "MLD";
        private const string rotateText = "Rotate";

        private readonly List<MLDUILogic> mldUILogicList = new List<MLDUILogic>();

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;

        private TestMLDUIControl testMLDUIControl1;
        private TestMLDUIControl testMLDUIControl2;
        private TestMLDUIControl testMLDUIControl3;
        private TestMLDUIControl testMLDUIControl4;

        private CoordinateSystem coordinateSystem;

        private Bitmap renderendImage1;
        private Bitmap renderendImage2;
        private Bitmap renderendImage3;
        private Bitmap renderendImage4;


        #endregion Local variables

        #region Constructors

        /// <summary>
        /// Frequencies start at the protocol defaults. Print replaces them with the frequencies
        /// found in the loaded test data.
        /// </summary>
        public PrintUIMLD()
        {
            InitializeComponent();

            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.MLD;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.MLD, true),
                new PageElementType(border, Properties.Resources.ToggleBorder),
                new PageElementType(rotateText, Properties.Resources.Rotate));
            // This is assigned through base so that the toggle logic in the new PrintType setter
            // is not triggered while constructing.
            base.PrintType = GetPrintTypes[0];

            Protocol protocol = new Protocol();
            testMLDUIControl1.Frequency = protocol.MLDSettings.TestFrequency1;
            testMLDUIControl2.Frequency = protocol.MLDSettings.TestFrequency2;
            testMLDUIControl3.Frequency = protocol.MLDSettings.TestFrequency3;
            testMLDUIControl4.Frequency = protocol.MLDSettings.TestFrequency4;
        }

        /// <summary>
        /// This chains to the parameterless constructor so the four chart controls exist before
        /// InitializeGraphs uses them.
        /// </summary>
        public PrintUIMLD(IEnumerable<ISession> currentSessions)
            : this()
        {
            // Populate the sessions to the class so it can be used by up functions
            PopulateSessions(currentSessions);

            InitializeGraphs();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Get/Set the print type for the current print element
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            // Border and Rotate act as one-shot commands; base.PrintType is never changed here. A
            // null value or any other name is ignored.
            set
            {
                if (value == null)
                {
                    return;
                }
                switch (value.Name)
                {
                    case border:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    case rotateText:
                        // Rotation cycles 0, 90, 180, 270 and then back to 0.
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                        {
                            ElementSettings.Rotation = 0;
                        }
                        SetData();
                        break;
                }
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Print the MLD test graph
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Truncate drops fractions, so 100.7 x 50.9 becomes 100 x 50. Rotate takes rect by
            // ref, and the size below is taken from the rect it returns.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // Resize if needed
            Size = new Size(rect.Width, rect.Height);

            // In design mode the charts are drawn without curves from test data.
            if (designMode)
            {
                Print(content, rect, true);
            }
            else if (TestDataList.Count <= 0)
            {
                // Test data is loaded on the first print only; later prints reuse TestDataList.
                PopulateTestData(SessionDataList);
                if (TestDataList.Count <= 0)
                {
                    Print(content, rect, true);
                }
                else
                {
                    // This rebuilds the shared coordinate system and the white background before
                    // the curves are attached.
                    InitializeGraphs();

                    // These are fallbacks for charts with no record. Frequencies are taken in
                    // record order, so two records at 500 and 1000 give charts at 500, 1000, 4000
                    // and 8000.
                    int frequency1 = 1000;
                    int frequency2 = 2000;
                    int frequency3 = 4000;
                    int frequency4 = 8000;

                    if (TestDataList.Count >= 1)
                    {
                        frequency1 = ((MLDData) TestDataList[0]).Frequency;
                    }
                    if (TestDataList.Count >= 2)
                    {
                        frequency2 = ((MLDData) TestDataList[1]).Frequency;
                    }
                    if (TestDataList.Count >= 3)
                    {
                        frequency3 = ((MLDData) TestDataList[2]).Frequency;
                    }
                    if (TestDataList.Count >= 4)
                    {
                        frequency4 = ((MLDData) TestDataList[3]).Frequency;
                    }

                    int[] freq = {frequency1, frequency2, frequency3, frequency4};


                    // This must run before PopulateTestUI, which assigns records to charts by
                    // comparing against these frequencies.
                    InitializeChartFrequency(freq);

                    PopulateTestUI();

                    // Charts rendered before the data was attached are rendered again.
                    renderendImage1 = null;
                    renderendImage2 = null;
                    renderendImage3 = null;
                    renderendImage4 = null;

                    Print(content, rect, false);
                }                
            }
            else
            {
                Print(content, rect, false);
            }

            // If border is selected then draw a border around the element
            if (ElementSettings.Border)
            {
                // The border is drawn after the charts so it stays on top.
                DrawBorder(content, rect);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIMLD));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.testMLDUIControl1 = new ZALNERO.AUD.TestUI.TestMLDUIControl();
            this.testMLDUIControl2 = new ZALNERO.AUD.TestUI.TestMLDUIControl();
            this.testMLDUIControl3 = new ZALNERO.AUD.TestUI.TestMLDUIControl();
            this.testMLDUIControl4 = new ZALNERO.AUD.TestUI.TestMLDUIControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.testMLDUIControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.testMLDUIControl2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.testMLDUIControl3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.testMLDUIControl4, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // testMLDUIControl1
            // 
            resources.ApplyResources(this.testMLDUIControl1, "testMLDUIControl1");
            this.testMLDUIControl1.Name = "testMLDUIControl1";
            // 
            // testMLDUIControl2
            // 
            resources.ApplyResources(this.testMLDUIControl2, "testMLDUIControl2");
            this.testMLDUIControl2.Name = "testMLDUIControl2";
            // 
            // testMLDUIControl3
            // 
            resources.ApplyResources(this.testMLDUIControl3, "testMLDUIControl3");
            this.testMLDUIControl3.Name = "testMLDUIControl3";
            // 
            // testMLDUIControl4
            // 
            resources.ApplyResources(this.testMLDUIControl4, "testMLDUIControl4");
            this.testMLDUIControl4.Name = "testMLDUIControl4";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PrintUIMLD";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A null sequence leaves TestDataList as it was. Otherwise the list is rebuilt from every
        /// session's MLD records.
        /// </summary>
        private void PopulateTestData(IEnumerable<Session> session)
        {
            if (session == null)
            {
                return;
            }
            TestDataList.Clear();
            foreach (Session s in session)
            {
                foreach (MLDData m in s.TestDataSet.MLDDataSet)
                {
                    TestDataList.Add(m);
                }
            }
        }

        /// <summary>
        /// Each record goes to the chart whose frequency equals its own. If several charts share a
        /// frequency, the later chart wins. A record matching no chart is not added to
        /// mldUILogicList.
        /// </summary>
        private void PopulateTestUI()
        {
            foreach (TestData data in TestDataList)
            {
                MLDUILogic mldUILogic = null;
                if (testMLDUIControl1.Frequency == ((MLDData) data).Frequency)
                {
                    mldUILogic = new MLDUILogic((MLDData) data, coordinateSystem, testMLDUIControl1.MLDChart);
                }
                if (testMLDUIControl2.Frequency == ((MLDData) data).Frequency)
                {
                    mldUILogic = new MLDUILogic((MLDData) data, testMLDUIControl2.MLDChart.CoordinateSystems[0], testMLDUIControl2.MLDChart);
                }
                if (testMLDUIControl3.Frequency == ((MLDData) data).Frequency)
                {
                    mldUILogic = new MLDUILogic((MLDData) data, testMLDUIControl3.MLDChart.CoordinateSystems[0], testMLDUIControl3.MLDChart);
                }
                if (testMLDUIControl4.Frequency == ((MLDData) data).Frequency)
                {
                    mldUILogic = new MLDUILogic((MLDData) data, testMLDUIControl4.MLDChart.CoordinateSystems[0], testMLDUIControl4.MLDChart);
                }
                if (mldUILogic != null)
                {
                    mldUILogicList.Add(mldUILogic);
                }
            }
        }

        private void UpdateCurves()
        {
            foreach (MLDUILogic mldUILogic in mldUILogicList)
            {
                mldUILogic.OnDataChanged();
            }
        }

        /// <summary>
        /// The array needs at least four entries, one per chart, in chart order.
        /// </summary>
        private void InitializeChartFrequency(int[] frequency)
        {
            testMLDUIControl1.Frequency = frequency[0];
            testMLDUIControl2.Frequency = frequency[1];
            testMLDUIControl3.Frequency = frequency[2];
            testMLDUIControl4.Frequency = frequency[3];
        }

        /// <summary>
        /// A chart draws only the curves of its own coordinate systems, so each of the four charts
        /// gets its own coordinate system and background curve, built alike; the first chart's
        /// coordinate system is kept in coordinateSystem.
        /// </summary>
        private void InitializeGraphs()
        {
            coordinateSystem = InitializeGraph(testMLDUIControl1, "chart1");
            InitializeGraph(testMLDUIControl2, "chart2");
            InitializeGraph(testMLDUIControl3, "chart3");
            InitializeGraph(testMLDUIControl4, "chart4");
        }

        private static CoordinateSystem InitializeGraph(TestMLDUIControl control, string chartName)
        {
            // The previous coordinate system and curves are cleared first, so repeated calls
            // don't draw the axes twice.
            control.MLDChart.ClearAll();
            CoordinateSystem coord = control.MLDChart.NewCoordinateSystem();
            CreateCoordinateSystem(coord);

            FilledCurve whiteCurve = control.MLDChart.NewCurve<FilledCurve>();
            whiteCurve.CoordinateSystem = coord;
            // The lower edge runs along YAxis.Min and the upper edge along YAxis.Max across the
            // full X range. The white fill therefore covers the whole plot area.
            whiteCurve.DataList.Add(new XYPoint(coord.XAxis.Min, coord.YAxis.Min));
            whiteCurve.DataList.Add(new XYPoint(coord.XAxis.Max, coord.YAxis.Min));
            whiteCurve.DataList2.Add(new XYPoint(coord.XAxis.Min, coord.YAxis.Max));
            whiteCurve.DataList2.Add(new XYPoint(coord.XAxis.Max, coord.YAxis.Max));
            whiteCurve.Color = Color.White;
            whiteCurve.Color2 = Color.White;

            control.MLDChart.AddCurve(-5, whiteCurve);
            control.MLDChart.ShowCoordinateSystems = true;
            control.MLDChartName = chartName;
            return coord;
        }

        private static void CreateCoordinateSystem(CoordinateSystem coord)
        {
            coord.XAxis.ClearLabels();
            coord.YAxis.ClearLabels();

            //X axis ON labels
            coord.XAxis.Min = 0;
            // The X axis has three columns at 1, 6 and 11, labelled S0, Sπ and Nπ. The range 0..12
            // leaves one unit beyond the outer columns.
            coord.XAxis.Max = 12;
            coord.XAxis.SetUnits("", 1);
            coord.XAxis.Logarithmic = false;
            coord.XAxis.LabelFormat = "0";
            coord.XAxis.UsePadding = false;
            coord.XAxis.AddCustomLabel(1, "S0");
            coord.XAxis.AddCustomLabel(6, "Sπ");
            coord.XAxis.AddCustomLabel(11, "Nπ");
            coord.XAxis.AddGridLines(LineStyle.Continuous, new double[] {1, 6, 11});
            coord.XAxis.OrderIndex = -1;

            //Y axis ON labels
            coord.YAxis.Min = 122;
            // Min is larger than Max here. Labels and grid lines run from -10 to 120 in steps of
            // 10, and the range adds 2 dB past each end label (-12 and 122).
            coord.YAxis.Max = -12;
            coord.YAxis.SetUnits(ZALNERO.AUD.AUDCommon.Resource.textdB, 1);
            coord.YAxis.Logarithmic = false;
            coord.YAxis.LabelFormat = "0";
            coord.YAxis.AddCustomLabel(-10, "-10");
            coord.YAxis.AddCustomLabel(0, "0");
            coord.YAxis.AddCustomLabel(10, "10");
            coord.YAxis.AddCustomLabel(20, "20");
            coord.YAxis.AddCustomLabel(30, "30");
            coord.YAxis.AddCustomLabel(40, "40");
            coord.YAxis.AddCustomLabel(50, "50");
            coord.YAxis.AddCustomLabel(60, "60");
            coord.YAxis.AddCustomLabel(70, "70");
            coord.YAxis.AddCustomLabel(80, "80");
            coord.YAxis.AddCustomLabel(90, "90");
            coord.YAxis.AddCustomLabel(100, "100");
            coord.YAxis.AddCustomLabel(110, "110");
            coord.YAxis.AddCustomLabel(120, "120");
            coord.YAxis.AddGridLines(LineStyle.Continuous, new double[] {-10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120});
        }

        protected void Print(Graphics content, Rectangle rect, bool designMode)
        {
            // Design mode rebuilds empty graphs. Otherwise the existing curves are refreshed from
            // their data.
            if (designMode)
            {
                InitializeGraphs();
            }
            else
            {
                UpdateCurves();
            }

            Rectangle tempRect = rect;
            // Each chart gets a quarter of the width by integer division, so a width of 803 gives
            // 200. A cached bitmap below is re-rendered only when it is null or its size differs
            // from its control's current size.
            tempRect.Width = rect.Width/4;

            // Check if image has been rendered previously, if so then do not to save memory
            if (renderendImage1 == null)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage1 =
                    (Bitmap) testMLDUIControl1.RenderForPrint(tempRect);
            }
            else if (renderendImage1.Height != testMLDUIControl1.Height ||
                     renderendImage1.Width != testMLDUIControl1.Width)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage1 =
                    (Bitmap) testMLDUIControl1.RenderForPrint(tempRect);
            }

            // Check if image has been rendered previously, if so then do not to save memory
            if (renderendImage2 == null)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage2 =
                    (Bitmap) testMLDUIControl2.RenderForPrint(tempRect);
            }
            else if (renderendImage2.Height != testMLDUIControl2.Height ||
                     renderendImage2.Width != testMLDUIControl2.Width)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage2 =
                    (Bitmap) testMLDUIControl2.RenderForPrint(tempRect);
            }


            // Check if image has been rendered previously, if so then do not to save memory
            if (renderendImage3 == null)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage3 =
                    (Bitmap) testMLDUIControl3.RenderForPrint(tempRect);
            }
            else if (renderendImage3.Height != testMLDUIControl3.Height ||
                     renderendImage3.Width != testMLDUIControl3.Width)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage3 =
                    (Bitmap) testMLDUIControl3.RenderForPrint(tempRect);
            }

            // Check if image has been rendered previously, if so then do not to save memory
            if (renderendImage4 == null)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage4 =
                    (Bitmap) testMLDUIControl4.RenderForPrint(tempRect);
            }
            else if (renderendImage4.Height != testMLDUIControl4.Height ||
                     renderendImage4.Width != testMLDUIControl4.Width)
            {
                // Add the rendered chart to memory for scale and rotation but this should be
                // done to handle large image size.
                renderendImage4 =
                    (Bitmap) testMLDUIControl4.RenderForPrint(tempRect);
            }
            // Charts are placed at the rect origin plus each control's X position in the table
            // layout, not at multiples of tempRect.Width.
            Point point = rect.Location;
            content.DrawImage(renderendImage1, point);

            point = rect.Location;
            point.Offset(testMLDUIControl2.Location.X, 0);
            content.DrawImage(renderendImage2, point);

            point = rect.Location;
            point.Offset(testMLDUIControl3.Location.X, 0);
            content.DrawImage(renderendImage3, point);

            point = rect.Location;
            point.Offset(testMLDUIControl4.Location.X, 0);
            content.DrawImage(renderendImage4, point);
        }

        #endregion Private Methods
    }
}
