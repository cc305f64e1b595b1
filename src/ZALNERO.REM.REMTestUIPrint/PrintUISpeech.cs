/*
 * Draws a speech chart for a print-wizard page: a logarithmic frequency axis from 115 to 8000 Hz
 * labelled in kHz, against 0 to 130 dB. The session constructor creates the chart control, stores
 * the sessions, builds the coordinate system and then creates the sample bitmap markers bound to
 * it. At print time, Print filters session tests into TestDataList by test-type bit mask and ear
 * side, then adds a transparent shading curve, optional sample markers and one curve per test and
 * aided/unaided choice before rendering. Setting PrintType to a command type opens the settings
 * dialog, rotates the element or toggles its border, and each of these calls SetData. While
 * TestDataList holds items, later Print calls render the chart as it stands without rebuilding it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.IaGraph;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Summary description for PrintUISpeech
    /// </summary>
    public class PrintUISpeech : PrintElementBase, ZenveNo.PrintWizard.IPrintable
    {
        /// <summary>
        /// Names of the page element types. The PrintType setter matches the last three to run a
        /// command; the default name matches no case there.
        /// </summary>
        private const string defaultType = "default";
        private const string selectTypes = "SelectTypes";
        private const string rotateText = "Rotate";
        private const string printBorder = "Border";
        private const string printElementName = "Speech";

        /// <summary>
        /// Holds the bitmaps behind sampleImages, index for index. InitializeSampleImages clears
        /// and refills both lists together.
        /// </summary>
        private readonly List<Bitmap> listBitmaps = new List<Bitmap>();
        protected List<BitmapMarker> sampleImages = new List<BitmapMarker>();
        /// <summary>
        /// Gets one item per call to CreateNewTestUIItem, pairing the test data with the curve made
        /// for it.
        /// </summary>
        private readonly List<TestUI.TestUIVisibleSpeech> testUI = new List<TestUI.TestUIVisibleSpeech>();
        /// <summary>
        /// Set by InitializeCoordinates. It must exist before InitializeSampleImages,
        /// InitializeGraph or CreateNewTestUIItem run, or they assign a null coordinate system.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// Kept so that InitializeGraph can remove the previous shading curve before adding a new
        /// one, leaving a single shading curve on the chart.
        /// </summary>
        private FilledCurve curveShading;

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintUISpeech()
        {
            PrintName = printElementName;
            PrintDisplayName = ZALNERO.REM.REMTestUIPrint.Properties.Resources.REMSpeech;
            // Of the four types offered, only the first is created with a third argument of true.
            SetPrintTypes = new ZenveNo.PrintWizard.PageElementTypeCollection(
                                    new[]
                                        {
                                            new ZenveNo.PrintWizard.PageElementType(defaultType, ZALNERO.REM.REMTestUIPrint.Properties.Resources.REMSpeech, true),
                                            new ZenveNo.PrintWizard.PageElementType(selectTypes, ZALNERO.REM.REMTestUIPrint.Properties.Resources.SelectTypes, false),
                                            new ZenveNo.PrintWizard.PageElementType(rotateText, ZALNERO.REM.REMTestUIPrint.Properties.Resources.Rotate, false),
                                            new ZenveNo.PrintWizard.PageElementType(printBorder, ZALNERO.REM.REMTestUIPrint.Properties.Resources.Border, false),  
                                        }
                                    );
            // Assigning the base property skips the new PrintType setter below, so no command runs
            // during construction.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Constructor for PrintElement
        /// </summary>
        /// <param name="currentSessions"></param>
        public PrintUISpeech(IEnumerable<ZenveNo.DatabaseInterface.ISession> currentSessions)
            : this()
        {
            // Must run first, because it creates the chart that the next calls use.
            InitializeComponent();
            PopulateSessions(currentSessions);
            // Coordinates come before the sample images, because each marker is bound to
            // coordinateSystem when it is created.
            InitializeCoordinates();
            InitializeSampleImages();
        }

        /// <summary>
        /// Initialize Sample Images
        /// </summary>
        private void InitializeSampleImages()
        {
            // Clearing both lists first means a repeat call does not double the markers.
            listBitmaps.Clear();
            sampleImages.Clear();
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.dog));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.tree));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.Plane));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.truck));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.f));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.m));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.s));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.U));
            // Each marker takes the bitmap at the same index and sits at x in Hz and y in dB on
            // the chart's axes; for example, (250, 85) lies on the ".25" label at 85 dB.
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[0], false, false, ContentAlignment.MiddleCenter));
            sampleImages[0].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(250, 85);
            sampleImages[0].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[1], false, false, ContentAlignment.MiddleCenter));
            sampleImages[1].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(1250, 10);
            sampleImages[1].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[2], false, false, ContentAlignment.MiddleCenter));
            sampleImages[2].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(4000, 125);
            sampleImages[2].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[3], false, false, ContentAlignment.MiddleCenter));
            sampleImages[3].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(200, 115);
            sampleImages[3].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[4], false, false, ContentAlignment.MiddleCenter));
            sampleImages[4].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(4490, 31.7);
            sampleImages[4].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[5], false, false, ContentAlignment.MiddleCenter));
            sampleImages[5].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(281, 56);
            sampleImages[5].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[6], false, false, ContentAlignment.MiddleCenter));
            sampleImages[6].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(5000, 32.3);
            sampleImages[6].CoordinateSystem = coordinateSystem;
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[7], false, false, ContentAlignment.MiddleCenter));
            sampleImages[7].Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(354, 65);
            sampleImages[7].CoordinateSystem = coordinateSystem;
        }

        /// <summary>
        /// Populate Test Data
        /// </summary>
        /// <param name="session"></param>
        private void PopulateTestData(IEnumerable<SessionData> session)
        {
            // A null sequence returns before the clear, so TestDataList keeps whatever it held.
            if (session == null)
            {
                return;
            }

            TestDataList.Clear();
            foreach (var sessionData in session)
            {
                foreach (var testDataSet in sessionData.TestDataSets)
                {
                    // TestTypes is used as a bit mask: a data set is kept when its TestType shares
                    // at least one set bit with it. For example, a mask of 0b0110 keeps type
                    // 0b0010 and skips type 0b1000.
                    if ((testDataSet.TestType & ElementSettings.TestTypes) == 0)
                    {
                        continue;
                    }
                    foreach (var data in testDataSet.Tests)
                    {
                        // Both keeps tests from both ears. Any other setting keeps only tests
                        // whose EarSide matches exactly.
                        if (ElementSettings.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both)
                        {
                            TestDataList.Add(data);
                        }
                        else if (ElementSettings.EarSide == data.EarSide)
                        {
                            TestDataList.Add(data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populate Test UI
        /// </summary>
        private void PopulateTestUI()
        {
            // Applies the same ear-side rule as PopulateTestData. Each test yields up to two
            // curves, the aided one first, and none if neither Aided nor UnAided is set.
            foreach (var data in TestDataList)
            {
                if (ElementSettings.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both)
                {
                    if (ElementSettings.Aided)
                    {
                        // The second argument is the unaided flag, so false here creates the aided
                        // curve.
                        CreateNewTestUIItem(data, false);
                    }
                    if (ElementSettings.UnAided)
                    {
                       CreateNewTestUIItem(data, true);
                    }
                }
                else if (ElementSettings.EarSide == data.EarSide)
                {
                    if (ElementSettings.Aided)
                    {
                        CreateNewTestUIItem(data, false);
                    }
                    if (ElementSettings.UnAided)
                    {
                       CreateNewTestUIItem(data, true);
                    }
                }
            }
        }

        /// <summary>
        /// Print for Design Mode
        /// </summary>
        /// <param name="content"></param>
        /// <param name="rect"></param>
        private void PrintForDesigMode(Graphics content, Rectangle rect)
        {
            // Adds a fresh shading curve and sets a fixed title instead of the first test's name,
            // then renders whatever the chart holds.
            InitializeGraph();
            chart.TitleText = ZALNERO.REM.REMTestUIPrint.Properties.Resources.VisibleSpeech;
            // The control is resized to the target rectangle before rendering, so the chart lays
            // out at print size.
            Size = new Size(rect.Width, rect.Height);
            chart.RenderForPrint(content, rect);
        }

        /// <summary>
        /// Print Report Page
        /// </summary>
        /// <param name="content"></param>
        /// <param name="rect"></param>
        private void Print(Graphics content, Rectangle rect)
        {
            Size = new Size(rect.Width, rect.Height);
            // Every call renders, since each call brings a new graphics to draw into.
            chart.RenderForPrint(content, rect);
        }

        /// <summary>
        /// To host Properties UI interface
        /// </summary>
        private void DisplayCurveSelector()
        {
            // The dialog is pre-filled from the current settings. Only on OK are its values,
            // TestTypes included, copied back and SetData called; cancelling leaves the settings
            // unchanged.
            var uiElement = new UI.GraphSpeech();
            uiElement.EarSide = ElementSettings.EarSide;
            uiElement.Aided = ElementSettings.Aided;
            uiElement.UnAided = ElementSettings.UnAided;
            uiElement.Images = ElementSettings.Images;
            if (uiElement.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.TestTypes = uiElement.TestTypes;
                ElementSettings.EarSide = uiElement.EarSide;
                ElementSettings.Aided = uiElement.Aided;
                ElementSettings.UnAided = uiElement.UnAided;
                ElementSettings.Images = uiElement.Images;
                SetData();
            }
        }

        /// <summary>
        /// Initialize Coordinates
        /// </summary>
        private void InitializeCoordinates()
        {
            coordinateSystem = chart.NewCoordinateSystem();

            coordinateSystem.LockAxesAspectRatio(1, 50);

            Axis xA = coordinateSystem.XAxis;
            // The axis starts at 115 rather than 125, so the lowest labelled frequency sits inside
            // the plot rather than on its edge.
            xA.Min = 115;
            xA.Max = 8000;
            xA.SetUnits("kHz", 1);
            xA.Logarithmic = true;
            xA.LabelFormat = "0";
            xA.OrderIndex = -1;
            xA.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            // Labels show kHz text at positions given in Hz; for example, the position 1500 reads
            // "1.5", matching the kHz unit set above.
            xA.AddCustomLabel(125, ".125");
            xA.AddCustomLabel(250, ".25");
            xA.AddCustomLabel(500, ".5");
            xA.AddCustomLabel(750, ".75");
            xA.AddCustomLabel(1000, "1");
            xA.AddCustomLabel(1500, "1.5");
            xA.AddCustomLabel(2000, "2");
            xA.AddCustomLabel(3000, "3");
            xA.AddCustomLabel(4000, "4");
            xA.AddCustomLabel(6000, "6");
            xA.AddCustomLabel(8000, "8");
            // Octave frequencies get one line style, and the in-between frequencies 750 to 6000
            // get another.
            xA.AddGridLines(unchecked((LineStyle)(-1)), new double[] { 125, 250, 500, 1000, 2000, 4000, 8000 });
            xA.AddGridLines((LineStyle)0x0F0F0F0F, new double[] { 750, 1500, 3000, 6000 });

            Axis yA = coordinateSystem.YAxis;
            yA.LabelFormat = "0";
            yA.SetUnits("dB", 1);
            yA.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            yA.Min = 0;
            yA.Max = 130;
            yA.Logarithmic = false;
            // Thirteen grid divisions over 0 to 130 dB give a line every 10 dB, matching the
            // labels added on the next line.
            yA.SetAutoGrid(13, unchecked((LineStyle)(-1)));
            yA.AddMultipleLabels(1, new double[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130 });
        }

        /// <summary>
        /// Initialize Graph
        /// </summary>
        private void InitializeGraph()
        {
            // Removes the previous shading curve so that repeated prints and design renders do not
            // stack shading curves.
            if (curveShading != null)
            {
                chart.RemoveCurve(curveShading);
            }
            curveShading = chart.NewCurve<FilledCurve>();
            curveShading.CoordinateSystem = coordinateSystem;
            // DataList is the lower edge at 0 dB and DataList2 the upper edge at 130 dB, both
            // spanning 100 to 8000 Hz, so the filled area covers the whole plot. Both colors are
            // transparent.
            curveShading.DataList.Add(new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(100, 0));
            curveShading.DataList.Add(new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(8000, 0));
            curveShading.DataList2.Add(new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(100, 130));
            curveShading.DataList2.Add(new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(8000, 130));
            curveShading.Color2 = Color.Transparent;
            curveShading.Color = Color.Transparent;
            chart.AddCurve(-5, curveShading);
        }

        /// <summary>
        /// Create New Test UI Item
        /// </summary>
        /// <param name="data"></param>
        /// <param name="unaided"></param>
        private void CreateNewTestUIItem(TestData.TestData data, bool unaided)
        {
            // Settings must be a TestSetupVisibleSpeech; any other settings type throws
            // InvalidCastException here.
            var testSetup = (SettingsData.TestSetupVisibleSpeech)data.Settings;
            Curve curve = null;

            // Only the +15/-15 range with a line style gets a LineCurve. Every other line or boxes
            // combination gets a FilledCurve.
            if (testSetup.DisplayRange == REMCommon.DisplayRange.Plus15ToMinus15)
            {
                if (testSetup.DisplayStyle == REMCommon.DisplayStyle.LinesAverage || testSetup.DisplayStyle == REMCommon.DisplayStyle.LinesPeak)
                {
                    curve = chart.NewCurve<LineCurve>();
                }
                else if (testSetup.DisplayStyle == REMCommon.DisplayStyle.Boxes)
                {
                    curve = chart.NewCurve<FilledCurve>();
                }
            }
            else if (testSetup.DisplayRange == REMCommon.DisplayRange.None)
            {
                if (testSetup.DisplayStyle == REMCommon.DisplayStyle.LinesAverage || testSetup.DisplayStyle == REMCommon.DisplayStyle.LinesPeak)
                {
                    curve = chart.NewCurve<FilledCurve>();
                }
                else if (testSetup.DisplayStyle == REMCommon.DisplayStyle.Boxes)
                {
                    curve = chart.NewCurve<FilledCurve>();
                }
            }
            else
            {
                if (testSetup.DisplayStyle == REMCommon.DisplayStyle.LinesAverage || testSetup.DisplayStyle == REMCommon.DisplayStyle.LinesPeak)
                {
                    curve = chart.NewCurve<FilledCurve>();
                }
                else if (testSetup.DisplayStyle == REMCommon.DisplayStyle.Boxes)
                {
                    curve = chart.NewCurve<FilledCurve>();
                }
            }
            // curve stays null when DisplayStyle is none of the line styles or Boxes.
            if (curve != null)
            {
                curve.CoordinateSystem = coordinateSystem;
            }
            // The item and the chart entry are created even when no curve was chosen above.
            var testUIItem = new TestUI.TestUIVisibleSpeech(data, curve, unaided);
            testUI.Add(testUIItem);
            chart.AddCurve(curve);
        }

        /// <summary>
        /// Gets/Sets type of print element
        /// </summary>
        public new ZenveNo.PrintWizard.PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // A null value is ignored. The setter never assigns base.PrintType, so the stored
                // type stays the default while the command types only trigger their actions.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectTypes:
                            DisplayCurveSelector();
                            break;
                        case rotateText:
                            // Rotation steps 0, 90, 180, 270 and then wraps back to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                        case printBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Print Element
        /// </summary>
        /// <param name="content"></param>
        /// <param name="controlRef"></param>
        /// <param name="designMode"></param>
        public new void Print(Graphics content, ZenveNo.PrintWizard.IControl controlRef, bool designMode)
        {
            // Chart rendering must happen on the control's own thread. A call from another thread
            // is re-sent through Invoke with the same arguments and then returns.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode } );
                return;
            }
            //Set smoothing modes
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // PrintBounds is truncated to whole pixels. The rectangle is passed by ref to Rotate
            // along with the rotation angle, and whatever Rotate leaves in it is what the chart
            // and border are drawn into.
            var drawLoc = Rectangle.Truncate(controlRef.PrintBounds);
            ZenveNo.UI.Shapes.Rotate(content, ref drawLoc, ElementSettings.Rotation);
            // There are three paths: design mode renders only the empty layout; an empty
            // TestDataList loads and builds the chart; otherwise the chart already built is
            // rendered again.
            if (designMode == true)
            {
                PrintForDesigMode(content, drawLoc);
            }
            else if (TestDataList.Count <= 0)
            {
                // Tests are loaded only when TestDataList is empty. If none pass the filters, the
                // empty design layout is printed instead.
                PopulateTestData(SessionDataList);
                if (TestDataList.Count <= 0)
                {
                    PrintForDesigMode(content, drawLoc);
                }
                else
                {
                    InitializeGraph();
                    if (ElementSettings.Images == true)
                    {
                        foreach (var item in sampleImages)
                        {
                            chart.AddMarker(item);
                        }
                    }
                    // The title comes from the first kept test. TestDataList is known to be
                    // non-empty here.
                    chart.TitleText = TestDataList[0].Settings.TestName;
                    PopulateTestUI();
                    Print(content, drawLoc);
                }
            }
            else
            {
                Print(content, drawLoc);
            }

            // The border is drawn after the chart so that it lies on top, using the same rotated
            // rectangle.
            if (ElementSettings.Border)
            {
                DrawBorder(content, drawLoc);
            }
        }

        #region private variables and methods
        private System.ComponentModel.IContainer components;
        private Chart chart;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it has been set; base.Dispose
            // runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUISpeech));
            this.chart = new Chart();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.CurvesInFront = false;
            resources.ApplyResources(this.chart, "chart");
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.TitleText = "Chart title";
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            // 
            // PrintUISpeech
            // 
            this.Controls.Add(this.chart);
            this.Name = "PrintUISpeech";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
