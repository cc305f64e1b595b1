/*
 * Prints up to three tympanometry curves of one ETF1 test, picked by ear side and 1-based index,
 * with an optional normative box and peak-pressure labels. PopulateSessions parses the XML of each
 * IMP session test and keeps only ETF1 data in testDataList. InitializeChart rebuilds the chart
 * from ElementSettings and records the ear side and index it used. Print compares these and
 * settingsHasChanged to rebuild only when needed. ResizeGraph derives the y range from the
 * element's aspect ratio, the zoom setting and the maxYvalue collected while curves are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
  public class PrintUIETFNonPerforated : PrintElementBase, IPrintable
  {
    #region private
    /// <summary>
    /// These names are the PageElementType names that the PrintType setter switches on.
    /// </summary>
    private const string border = "Border";
    private const string defaultType = "default";
    private const string printElementName = "ETFNonPerforated";
    private const string rotateText = "Rotate";
    private const string selectEarSide = "SelectEarSide";
    private const string selectIndex = "SelectIndex";
    private const string setZoomFactor = "SetZoomFactor";

    // Components for graph.
    private Chart chart;
    private CoordinateSystem coordinateSystem;
    private Curve tympCurve1, tympCurve2, tympCurve3, normativeBox;
    private PrintUIETFNonPerforatedLabels labels;

    /// <summary>
    /// Tests are kept in load order, and chartTestDataIndex refers to them starting from 1.
    /// </summary>
    private List<ETF1TestData> testDataList;
    private ETF1TestData testData;
    private EarSide chartEarSide;
    /// <summary>
    /// Stores the index used at the last rebuild, so Print can detect a changed selection.
    /// </summary>
    private int chartTestDataIndex;
    /// <summary>
    /// Set by the zoom menu action and cleared by InitializeChart, so one change triggers one
    /// rebuild.
    /// </summary>
    private bool settingsHasChanged;

    /// <summary>
    /// Holds the largest Y of all curves built since the last InitializeChart; only the Auto zoom
    /// case reads it.
    /// </summary>
    private double maxYvalue;
    /// <summary>
    /// Comes from the first data line's ZoomFactor, or 1.0 for an empty chart; only the Screen zoom
    /// case uses it.
    /// </summary>
    private double screenZoomFactor;
    #endregion

    #region Constructors
    public PrintUIETFNonPerforated()
    {
      PrintName = printElementName;
      PrintDisplayName = Properties.Resources.ETFNonPerforated;
      SetPrintTypes = new PageElementTypeCollection(new[] 
      {
        new PageElementType(defaultType, Properties.Resources.Reflex, true),
  			new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
				new PageElementType(selectIndex, Properties.Resources.SelectIndex, false),
        new PageElementType(border, Properties.Resources.ToggleBorder, false),
				new PageElementType(rotateText, Properties.Resources.Rotate, false),
			  new PageElementType(setZoomFactor, Properties.Resources.SetZoomFactor, false),
      });
      // The first entry, the default type, becomes the initial selection.
      base.PrintType = GetPrintTypes[0];

      testDataList = new List<ETF1TestData>();
    }

    public PrintUIETFNonPerforated(IEnumerable<ZenveNo.DatabaseInterface.ISession> sessions)
      : this()
    {
      // Sessions must be loaded before InitializeComponent, because InitializeChart reads
      // testDataList.
      PopulateSessions(sessions);

      InitializeComponent();
      this.Resize += new EventHandler(ResizeGraph);
    }
    #endregion

    #region Initialization
    private void InitializeComponent()
    {
      chart = new Chart();
      chart.Dock = System.Windows.Forms.DockStyle.Top;
      this.Controls.Add(this.chart);

      labels = new PrintUIETFNonPerforatedLabels();
      labels.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.Controls.Add(labels);

      InitializeChart();
      this.ResumeLayout(false);
    }

    private void InitializeChart()
    {
      // Resetting here makes Auto zoom reflect only the curves of this rebuild.
      maxYvalue = 0;
      settingsHasChanged = false;

      this.SuspendLayout();
      // Clearing first removes curves and systems from an earlier rebuild before new ones are
      // created.
      chart.ClearAll();

      chartEarSide = ElementSettings.EarSide;
      chartTestDataIndex = ElementSettings.Index;

      // Create curves.
      tympCurve1 = chart.NewCurve<LineCurve>();
      tympCurve2 = chart.NewCurve<LineCurve>();
      tympCurve3 = chart.NewCurve<LineCurve>();
      normativeBox = chart.NewCurve<LineCurve>();

      // Create coordinate system.
      coordinateSystem = chart.NewCoordinateSystem();
      tympCurve1.CoordinateSystem = coordinateSystem;
      tympCurve2.CoordinateSystem = coordinateSystem;
      tympCurve3.CoordinateSystem = coordinateSystem;
      normativeBox.CoordinateSystem = coordinateSystem;

      // Chart basic properties.
      chart.BackColor = Color.Transparent;
      chart.Location = new System.Drawing.Point(0, 0);
      chart.Name = "Tymp Chart";
      chart.ShowCoordinateSystems = true;
      chart.TabIndex = 0;
      chart.Dock = System.Windows.Forms.DockStyle.Top;
      chart.CurvesInFront = true;
      chart.TitleText = "Chart title";
      chart.TitleTextColor = Color.Black;

      Axis x_axis = coordinateSystem.XAxis;
      x_axis.Min = -600;
      x_axis.Max = 450;
      x_axis.SetUnits("daPa", 1);
      x_axis.Logarithmic = false;
      x_axis.LabelFormat = "0";
      x_axis.AddCustomLabel(-600.0, "-600");
      x_axis.AddCustomLabel(-300.0, "-300");
      x_axis.AddCustomLabel(300.0, "300");
      x_axis.SetAutoGrid(-600, 300, 3, LineStyle.DashDotDotDash);
      x_axis.OrderIndex = -1;
      x_axis.AxisPlacement = Placement.Bottom;
      x_axis.FloatingAxisLocation = 0;

      Axis y_axis = coordinateSystem.YAxis;
      y_axis.TextPlacement = Placement.Floating;
      y_axis.TextPlacementSide = Placement.Floating;
      y_axis.LabelFormat = "0";
      y_axis.AxisPlacement = Placement.Left;
      y_axis.FloatingAxisLocation = 0;
      y_axis.SetUnits(Properties.Resources.Ml, 1);

      TympanometryTestDataLine testDataLine1, testDataLine2, testDataLine3;
      ETF1Settings testSettings;

      // An index past the end, e.g. 3 with two tests, draws default data lines without a normative
      // box. An index equal to Count selects the last test.
      if (chartTestDataIndex > testDataList.Count) // Draw empty chart
      {
        testDataLine1 = new TympanometryTestDataLine();
        testDataLine1.earSide = ElementSettings.EarSide;
        testDataLine2 = new TympanometryTestDataLine();
        testDataLine2.earSide = ElementSettings.EarSide;
        testDataLine3 = new TympanometryTestDataLine();
        testDataLine3.earSide = ElementSettings.EarSide;
        testSettings = new ETF1Settings();
        testSettings.NormativeBoxVisable = false;
        screenZoomFactor = 1.0;
      }
      else
      {
        testData = testDataList[chartTestDataIndex - 1];
        if (ElementSettings.EarSide == EarSide.Right)
        {
          // Reads the first three entries of the chosen ear's list, one for each drawn curve.
          testDataLine1 = testData.RightTympTestDataLineList[0];
          testDataLine2 = testData.RightTympTestDataLineList[1];
          testDataLine3 = testData.RightTympTestDataLineList[2];
        }
        else
        {
          testDataLine1 = testData.LeftTympTestDataLineList[0];
          testDataLine2 = testData.LeftTympTestDataLineList[1];
          testDataLine3 = testData.LeftTympTestDataLineList[2];
        }

        testSettings = (ETF1Settings)testData.GetTestSettings();
        screenZoomFactor = testDataLine1.ZoomFactor;
      }

      if (testDataLine1.earSide == EarSide.Right)
        chart.TitleText = Properties.Resources.ETFNonPerforated + " " + Properties.Resources.Right;
      else
        chart.TitleText = Properties.Resources.ETFNonPerforated + " " + Properties.Resources.Left;

      // The box is added under key 50, and the three curves under 100 to 102.
      chart.AddCurve(100, this.CreateCurveY(testDataLine1, LineStyle.Continuous));
      chart.AddCurve(101, this.CreateCurveY(testDataLine2, LineStyle.Dotted));
      chart.AddCurve(102, this.CreateCurveY(testDataLine3, LineStyle.DashDotDotDash));

      // NaN shows as "-". Invariant culture always writes a period as the decimal separator.
      labels.Curve1Value = double.IsNaN(testDataLine1.PeakPressure) ? "-" : testDataLine1.PeakPressure.ToString(System.Globalization.CultureInfo.InvariantCulture);
      labels.Curve2Value = double.IsNaN(testDataLine2.PeakPressure) ? "-" : testDataLine2.PeakPressure.ToString(System.Globalization.CultureInfo.InvariantCulture);
      labels.Curve3Value = double.IsNaN(testDataLine3.PeakPressure) ? "-" : testDataLine3.PeakPressure.ToString(System.Globalization.CultureInfo.InvariantCulture);

      // The box corners are shifted up by the first line's ear channel volume. The fifth point
      // repeats the first to close the rectangle.
      if (testSettings.NormativeBoxVisable)
      {
        normativeBox.DataList.Clear();
        normativeBox.DataList.Add(new XYPoint(testSettings.NormativeBoxMinPRessure, testSettings.NormativeBoxMaxVolume + testDataLine1.EarChannelVolume));
        normativeBox.DataList.Add(new XYPoint(testSettings.NormativeBoxMaxPressure, testSettings.NormativeBoxMaxVolume + testDataLine1.EarChannelVolume));
        normativeBox.DataList.Add(new XYPoint(testSettings.NormativeBoxMaxPressure, testSettings.NormativeBoxMinVolume + testDataLine1.EarChannelVolume));
        normativeBox.DataList.Add(new XYPoint(testSettings.NormativeBoxMinPRessure, testSettings.NormativeBoxMinVolume + testDataLine1.EarChannelVolume));
        normativeBox.DataList.Add(new XYPoint(testSettings.NormativeBoxMinPRessure, testSettings.NormativeBoxMaxVolume + testDataLine1.EarChannelVolume));
        chart.AddCurve(50, normativeBox);
      }

      // This must run after the curves are built, because Auto zoom needs their maxYvalue.
      this.ResizeGraph(null, null);
      this.ResumeLayout(false);
    }

    private void PopulateSessions(IEnumerable<ZenveNo.DatabaseInterface.ISession> Isessions)
    {
      if (Isessions != null)
      {
        foreach (ZenveNo.DatabaseInterface.ISession session in Isessions)
        {
          if (session.Module == ZenveNo.DatabaseInterface.ModuleId.IMP)
          {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external references such as DTDs.
            doc.XmlResolver = null;
            foreach (ZenveNo.DatabaseInterface.ITest test in session.Tests)
            {
              System.IO.StreamReader stream = new System.IO.StreamReader(test.Data);
              // The position is reset before ReadToEnd so the whole stream is read from its start.
              // The single XmlDocument is reused, and each LoadXml replaces its content.
              test.Data.Position = 0;
              string value = stream.ReadToEnd();
              doc.LoadXml(value);
              XmlElement elem = doc.DocumentElement;
              // Only tests that have an Etf1 settings node are loaded.
              if (ZenveNo.XmlTools.XmlHelper.SelectSingleNode(elem, "Settings/TypeSettings/Etf1") != null)
                Populate(elem);
            }
          }
        }
      }
    }

    private void Populate(XmlElement dataElement)
    {
      if (dataElement != null)
      {
        ETF1TestData testData = new ETF1TestData();
        testData.LoadFromXML(dataElement);
        testDataList.Add(testData);
      }
    }

    private void ResizeGraph(object sender, EventArgs e)
    {
      Size chartSize = this.Size;
      // The chart is 40 px shorter than the element, leaving room for the labels docked below it.
      chartSize.Height -= 40;
      this.chart.Size = chartSize;

      int printAreaWidth = this.Width;
      int printAreaHeight = this.Height - 35;

      double maxVolume;
      switch (ElementSettings.ZoomFactor)
      {
        case ZoomFactor.Undefined:
        case ZoomFactor.None:
          // This keeps a 7:2 width-to-volume ratio. For a 380×235 element, printAreaHeight is 200,
          // so maxVolume = 170 / (350 × 2/7) = 170 / 100 = 1.7.
          maxVolume = (printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0)); // 7:2
          break;

        case ZoomFactor.Auto:
          maxVolume = (printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0)); // 7:2
          // With a base of 1.7: maxYvalue 0.5 gives 0.85. maxYvalue 4 exceeds 3.4 and gives 6.8.
          // maxYvalue 2.5 falls between 1.7 and 3.4 and gives 3.4. The twice-base test must come
          // before the once-base test.
          if (maxYvalue < (0.5 * maxVolume))
            maxVolume = 0.5 * maxVolume;
          else if (maxYvalue > (2.0 * maxVolume))
            maxVolume = 4.0 * maxVolume;
          else if (maxYvalue > maxVolume)
            maxVolume = 2.0 * maxVolume;
          break;

        case ZoomFactor.Screen:
          maxVolume = ((printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0))) * screenZoomFactor; // 7:2
          break;

        case ZoomFactor.Fixed0_5:
          maxVolume = ((printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0))) * 0.5; // 7:2
          break;

        case ZoomFactor.Fixed2:
          maxVolume = ((printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0))) * 2.0; // 7:2
          break;

        case ZoomFactor.Fixed4:
          maxVolume = ((printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0))) * 4.0; // 7:2
          break;

        default:
          maxVolume = (printAreaHeight - 30) / ((printAreaWidth - 30) * (2.0 / 7.0)); // 7:2
          break;
      }

      // This caps the axis at 20 whatever the zoom or aspect ratio.
      if (maxVolume > 20)
        maxVolume = 20;

      // The area below zero is 15% of the maximum, e.g. -0.255 for 1.7.
      double minVolume = -1.0 * maxVolume * 0.15;

      // The value is truncated, so 1.7 gives 1 label. A maximum below 1 gives 0.
      int numberOfLabels = (int)maxVolume;

      Axis y_axis = coordinateSystem.YAxis;
      y_axis.Max = maxVolume;
      y_axis.Min = minVolume;
      y_axis.ClearLabels();
      y_axis.AddLabels(0, numberOfLabels, numberOfLabels);
      y_axis.SetAutoGrid(0, numberOfLabels, numberOfLabels);
    }

    /// <summary>
    /// Each call creates a new curve and raises maxYvalue to the largest Y in it. The colour
    /// follows ElementSettings, not the data line's ear side.
    /// </summary>
    private LineCurve CreateCurveY(TympanometryTestDataLine testDataLine, LineStyle lineStyle)
    {
      LineCurve yCurve = chart.NewCurve<LineCurve>();
      yCurve.LineStyle = lineStyle;
      List<XYPoint> yPoints = new List<XYPoint>();
      ResultData resultData = testDataLine.ResultData;
      for (int i = 0; i < resultData.DataList.Count; i++)
      {
        yPoints.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i)));
        maxYvalue = Math.Max(maxYvalue, resultData.GetY(i));
      }
      yCurve.DataList = yPoints;
      yCurve.CoordinateSystem = coordinateSystem;
      if (ElementSettings.EarSide == EarSide.Right)
        yCurve.Color = Color.Red;
      else
        yCurve.Color = Color.Blue;

      return yCurve;
    }
    #endregion

    #region Public Methods
    void Print(Graphics content, Rectangle rect)
    {
      // Setting Size raises Resize, so ResizeGraph has updated chart.Size before r1 reads it.
      this.Size = new Size(rect.Width, rect.Height);
      Rectangle r1 = new Rectangle(rect.Location, this.chart.Size);
      if (chartEarSide != ElementSettings.EarSide ||
         ElementSettings.Index != chartTestDataIndex ||
         settingsHasChanged)
        this.InitializeChart();

      chart.RenderForPrint(content, r1);

      // The labels use the ear side of the last rebuild, so they match the drawn curves.
      labels.DrawLabels(content, rect, chartEarSide);
    }

    void PrintForDesignMode(Graphics content, Rectangle rect)
    {
      Print(content, rect);
    }

		public new PageElementType PrintType
		{
			get { return base.PrintType; }
			set
			{
        // The default type does nothing. The zoom action only marks a rebuild for the next Print.
        // The border and rotate actions change ElementSettings and call SetData.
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
            case setZoomFactor:
              this.DisplaySetZoomFactor();
              settingsHasChanged = true;
              break;
            case border:
              ElementSettings.Border = !ElementSettings.Border;
              SetData();
              break;
            case rotateText:
              // Rotation cycles through 0, 90, 180 and 270.
              ElementSettings.Rotation += 90;
              if (ElementSettings.Rotation >= 360)
                ElementSettings.Rotation = 0;
              SetData();
              break;
          }
        }
			}
		}

    public void Print(Graphics content, IControl controlRef, bool designMode)
    {
      // Calls from another thread are re-run through Invoke on the control's thread.
      if (this.InvokeRequired)
      {
        this.Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
        return;
      }

      content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
      content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

      // The rectangle is passed by ref, so the rotated bounds are used for both drawing and the
      // border.
      Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

      if (designMode)
        PrintForDesignMode(content, rect);
      else
        Print(content, rect);

      if (ElementSettings.Border)
      {
        DrawBorder(content, rect);
      }
    }
    #endregion
   
    protected override void Dispose(bool disposing)
    {
      // The chart is set to null after disposal, so a second Dispose skips it.
      if (this.chart != null)
      {
        this.chart.Dispose();
        this.chart = null;
      }
      base.Dispose(disposing);
    }
	}
}
