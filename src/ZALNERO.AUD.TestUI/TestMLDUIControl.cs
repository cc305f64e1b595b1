/*
 * Shows one MLD chart in a Windows Forms control, with a frequency heading, a result line and blue
 * and red channel titles above it. Callers set it up with InitializeSettings, then
 * UpdateSignalMode and StoreThreshold fill the labels, and the two limit methods replace shaded
 * bands on the chart. Marker and coordinate system calls pass straight through to the chart. Mouse
 * entry, exit and presses on the chart are raised again as this control's own events.
 * RenderForPrint draws the chart and both subtitles into a bitmap and rearranges the layout while
 * doing so.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.AUDData;
using Label = ZenveNo.UI.Label;
using Panel = ZenveNo.UI.Panel;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;


namespace ZALNERO.AUD.TestUI
{
  public class TestMLDUIControl : UserControl
  {
    public TestMLDUIControl() : base()
    {
      InitializeComponent();

      // These give the two limit methods a non-null curve to test on their first call; they are
      // not added to the chart here.
      toneMaxCurve = chart.NewCurve<FilledCurve>();
      noiseMaxCurve = chart.NewCurve<FilledCurve>();

      chart.TitleText = "";

      // The labels start empty and stay so until Frequency, StoreThreshold or UpdateSignalMode
      // fills them.
      SubTitleBig.Text = "";
      SubTitleSmall.Text = "";
      titleLeft.Text = "";
      titleRight.Text = "";
    }

    internal int Frequency
    {
      get { return frequency; }
      set
      {
        // The heading follows the value: 1000 gives "1000 " followed by Resource.textHz.
        frequency = value;
        SubTitleBig.Text = value + " " + Resource.textHz;
      }
    }

    private Label SubTitleBig
    {
      get { return subTitleBig; }
    }

    private Label SubTitleSmall
    {
      get { return subTitleSmall; }
    }

    internal string MLDChartName
    {
      get { return chart.Name; }
      set { chart.Name = value; }
    }

    internal Chart MLDChart
    {
      get { return chart; }
      set { chart = value; }
    }

    internal bool ReadOnly
    {
      get { return readOnly; }
      set { readOnly = value; }
    }


    public bool MarkerExist(Marker marker)
    {
      return chart.MarkerExist(marker);
    }

    public void UpdateUi()
    {
      chart.UpdateUi();
    }

    public void Activate()
    {
      // Activate and Inactivate only show or hide the channel titles, then redraw the chart.
      titleLeft.Visible = true;
      titleRight.Visible = true;
      chart.UpdateUi();
    }

    public void Inactivate()
    {
      titleLeft.Visible = false;
      titleRight.Visible = false;
      chart.UpdateUi();
    }

    public void LockMarkerToMouse(Marker marker)
    {
      MLDChart.LockMarkerToMouse = marker;
    }

    public CoordinateSystem NewCoordinateSystem()
    {
      return chart.NewCoordinateSystem();
    }

    public void SetupCoordinatesystem(CoordinateSystem coord)
    {
      // The new line curve gets no data; it only binds coord to the chart before coordinate
      // systems are switched on.
      LineCurve lc = chart.NewCurve<LineCurve>();
      lc.CoordinateSystem = coord;

      chart.AddCurve(lc);
      chart.ShowCoordinateSystems = true;
    }

    public void SetToneLimitCurve(double upperLimit, CoordinateSystem coordinateSystem)
    {
      // Any earlier band is removed first, so repeated calls leave one tone band on the chart.
      if (chart.CurveExist(toneMaxCurve))
      {
        chart.RemoveCurve(toneMaxCurve);
      }
      toneMaxCurve = chart.NewCurve<FilledCurve>();
      toneMaxCurve.CoordinateSystem = coordinateSystem;

      // The band fills the area between upperLimit and 122 for x from 0 to 12; upperLimit 40
      // shades everything from 40 to 122.
      toneMaxCurve.DataList.Add(new XYPoint(0, upperLimit));
      toneMaxCurve.DataList.Add(new XYPoint(12, upperLimit));
      toneMaxCurve.DataList2.Add(new XYPoint(0, 122));
      toneMaxCurve.DataList2.Add(new XYPoint(12, 122));

      toneMaxCurve.Color = Color.FromArgb(150, Color.Gray);
      toneMaxCurve.Color2 = Color.FromArgb(150, Color.Gray);

      chart.AddCurve(toneMaxCurve);
      chart.UpdateUi();
    }

    public void SetNoiseLimitCurve(double upperLimit, CoordinateSystem coordinateSystem)
    {
      if (chart.CurveExist(noiseMaxCurve))
      {
        chart.RemoveCurve(noiseMaxCurve);
      }
      noiseMaxCurve = chart.NewCurve<FilledCurve>();
      noiseMaxCurve.CoordinateSystem = coordinateSystem;

      noiseMaxCurve.DataList.Add(new XYPoint(0, upperLimit));
      noiseMaxCurve.DataList.Add(new XYPoint(12, upperLimit));
      noiseMaxCurve.DataList2.Add(new XYPoint(0, 122));
      noiseMaxCurve.DataList2.Add(new XYPoint(12, 122));

      // Alpha 50 against the tone band's 150 makes this band lighter, so the two stay
      // distinguishable where they overlap.
      noiseMaxCurve.Color = Color.FromArgb(50, Color.Gray);
      noiseMaxCurve.Color2 = Color.FromArgb(50, Color.Gray);

      chart.AddCurve(noiseMaxCurve);
      chart.UpdateUi();
    }

    public PointMarker CreateMarker()
    {
      // The marker is only created here; it appears on the chart once passed to AddMarker.
      return chart.NewPointMarker(true, true, ContentAlignment.MiddleCenter);
    }

    public void AddMarker(ref PointMarker marker)
    {
      chart.AddMarker(marker);
    }

    public void RemoveMarker(ref PointMarker marker)
    {
      chart.RemoveMarker(marker);
    }

    /// <summary>
    /// Initialize MLD chart
    /// </summary>
    /// <param name="freq">Tested frequency</param>
    /// <param name="mldDiff">MLDDifference</param>
    public void InitializeSettings(int freq, MLDDifference mldDiff)
    {
      // StoreThreshold picks its label format from this value, so this method has to run before
      // it.
      mldDifference = mldDiff;
      Frequency = freq;
      SubTitleBig.Text = frequency + " " + Resource.textHz;
    }

    /// <summary>
    /// Update the channel titles for the signal mode
    /// </summary>
    public void UpdateSignalMode(MLDSignal signalMode)
    {
      // A signal mode without a case leaves both titles as they were.
      switch (signalMode)
      {
        case MLDSignal.S0_N0:
          titleLeft.Text = "L S0-N0";
          titleRight.Text = "R S0-N0";
          break;

        case MLDSignal.Spi_N0:
          titleLeft.Text = "Sπ-N0";
          titleRight.Text = "S0-N0";
          break;

        case MLDSignal.S0_Npi:
          titleLeft.Text = "L S0-N0";
          titleRight.Text = "R S0-Nπ";
          break;
      }
    }

    /// <summary>
    /// Store last threshold result
    /// </summary>
    public void StoreThreshold(double mldDifferenceValue)
    {
      // double.MinValue marks a missing result and is never shown; 7.5 with S0_N_pi gives "S0-Nπ:
      // 7.5" followed by Resource.textdB, and any other MLDDifference leaves the label unchanged.
      if (mldDifferenceValue > double.MinValue)
        switch (mldDifference)
        {
          case MLDDifference.S0_N_pi:
            SubTitleSmall.Text = "S0-Nπ: " + mldDifferenceValue + Resource.textdB;
            break;

          case MLDDifference.S0_S_pi:
            SubTitleSmall.Text = "S0-Sπ: " + mldDifferenceValue + Resource.textdB;
            break;
        }
    }

    /// <summary>
    /// Render chart for printing
    /// </summary>
    public Image RenderForPrint(Rectangle r)
    {
      // The channel titles leave the layout and their row drops to 1 pixel; nothing here restores
      // them, so the control keeps this layout after printing.
      tableLayoutPanel2.Controls.Remove(titleLeft);
      tableLayoutPanel2.Controls.Remove(titleRight);
      tableLayoutPanel2.RowStyles[0].Height = 1f;

      this.Size = new System.Drawing.Size(r.Width, r.Height);
      chart.Size = new Size(r.Width, r.Height);

      Bitmap i = new Bitmap(r.Width, r.Height);
      Graphics g = Graphics.FromImage(i);

      // The chart begins 10 pixels down, and the headings are drawn over it afterwards, centred
      // across the full width at y 0 and y 20.
      chart.RenderForPrint(g, new Rectangle(0, 10, r.Width, r.Height - 10));

      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      g.DrawString(SubTitleBig.Text, new Font("Tahoma", 12, FontStyle.Bold, GraphicsUnit.Pixel), Brushes.Black,
        new RectangleF(0, 0, i.Width, i.Height), sf);
      g.DrawString(SubTitleSmall.Text, new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel), Brushes.Black,
        new RectangleF(0, 20, i.Width, i.Height), sf);

      return i;
    }


    #region private

    private void chart1_MouseEnter(object sender, EventArgs e)
    {
      // Entry raises the event with true and exit with false; nothing is raised while no handler
      // is attached.
      if (null != ChartMouseOverEvent)
      {
        ChartMouseOverEvent(this, true);
      }
    }

    private void chart1_MouseLeave(object sender, EventArgs e)
    {
      if (null != ChartMouseOverEvent)
      {
        ChartMouseOverEvent(this, false);
      }
    }

    private void chart1_MouseDown(object sender, MouseEventArgs e)
    {
      if (null != ChartMouseDownEvent)
      {
        // The press is forwarded without its position or button.
        ChartMouseDownEvent();
      }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// The table has a 20-pixel title row, a 20-pixel heading row, a 16-pixel result row, and a
    /// chart row that takes the rest. The chart and both subtitles span the two columns, with
    /// titleLeft in column 0 and titleRight in column 1.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestMLDUIControl));
      this.tableLayoutPanel2 = new TableLayoutPanel();
      this.titleLeft = new Label();
      this.chart = new Chart();
      this.subTitleBig = new Label();
      this.titleRight = new Label();
      this.subTitleSmall = new Label();
      this.panel2 = new Panel();
      this.tableLayoutPanel2.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this.titleLeft, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.chart, 0, 3);
      this.tableLayoutPanel2.Controls.Add(this.subTitleBig, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.titleRight, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.subTitleSmall, 0, 2);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // titleLeft
      // 
      resources.ApplyResources(this.titleLeft, "titleLeft");
      this.titleLeft.ForeColor = System.Drawing.Color.Blue;
      this.titleLeft.Name = "titleLeft";
      this.titleLeft.PaintType = Label.PaintTypes.Normal;
      this.titleLeft.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // chart
      // 
      resources.ApplyResources(this.chart, "chart");
      this.chart.BackColor = System.Drawing.Color.White;
      this.tableLayoutPanel2.SetColumnSpan(this.chart, 2);
      this.chart.CurvesInFront = false;
      this.chart.LockMarkerToMouse = null;
      this.chart.Name = "chart";
      this.chart.ShowCoordinateSystems = true;
      this.chart.TitleText = "";
      this.chart.TitleTextColor = System.Drawing.Color.Black;
      this.chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseDown);
      this.chart.MouseEnter += new System.EventHandler(this.chart1_MouseEnter);
      this.chart.MouseLeave += new System.EventHandler(this.chart1_MouseLeave);
      // 
      // subTitleBig
      // 
      resources.ApplyResources(this.subTitleBig, "subTitleBig");
      this.tableLayoutPanel2.SetColumnSpan(this.subTitleBig, 2);
      this.subTitleBig.ForeColor = System.Drawing.Color.Black;
      this.subTitleBig.Name = "subTitleBig";
      this.subTitleBig.PaintType = Label.PaintTypes.Normal;
      this.subTitleBig.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // titleRight
      // 
      resources.ApplyResources(this.titleRight, "titleRight");
      this.titleRight.ForeColor = System.Drawing.Color.Red;
      this.titleRight.Name = "titleRight";
      this.titleRight.PaintType = Label.PaintTypes.Normal;
      this.titleRight.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // subTitleSmall
      // 
      resources.ApplyResources(this.subTitleSmall, "subTitleSmall");
      this.tableLayoutPanel2.SetColumnSpan(this.subTitleSmall, 2);
      this.subTitleSmall.ForeColor = System.Drawing.Color.Black;
      this.subTitleSmall.Name = "subTitleSmall";
      this.subTitleSmall.PaintType = Label.PaintTypes.Normal;
      this.subTitleSmall.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.Color.White;
      this.panel2.Controls.Add(this.tableLayoutPanel2);
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.DropShadow = true;
      this.panel2.Name = "panel2";
      this.panel2.RoundCorners = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;
      // 
      // TestMLDUIControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.panel2);
      this.Name = "TestMLDUIControl";
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    public event MLDChartMouseOverDelegate ChartMouseOverEvent;
    public event MLDChartMouseDownDelegate ChartMouseDownEvent;

    /// <summary>
    /// Each field holds whichever band the chart shows at the moment, so the next call can find and
    /// remove it.
    /// </summary>
    private FilledCurve toneMaxCurve;
    private FilledCurve noiseMaxCurve;
    private int frequency;
    private MLDDifference mldDifference;
    private bool readOnly;

    private System.ComponentModel.IContainer components = null;
    private Chart chart;
    private Label subTitleBig;
    private Label titleLeft;
    private TableLayoutPanel tableLayoutPanel2;
    private Label titleRight;
    private Label subTitleSmall;
    private Panel panel2;
  }
}
