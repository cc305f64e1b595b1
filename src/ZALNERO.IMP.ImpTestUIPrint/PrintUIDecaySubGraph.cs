/*
 * Builds a printable chart of one reflex decay test line, with a label panel below it. The
 * constructor sets up a time axis in seconds and a volume axis in ml, then plots the result points
 * with X divided by 1000 and colours the curve by ear side. It fills the labels from the same data
 * line. ResizeGraph gives the chart the height the labels leave and runs on every Resize. Draw
 * renders both parts into a Graphics, offset by the given rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	public class PrintUIDecaySubGraph : System.Windows.Forms.UserControl
  {
    private Chart chart;
    private PrintUIDecaySubGraphLabels labels;
    private System.ComponentModel.IContainer components;

		public PrintUIDecaySubGraph(ReflexDecayTestDataLine testDataLine, int testDuration, bool displayAsPositive, bool displayAs0_15)
		{
			InitializeComponent();

			this.chart = new Chart();
			this.chart.Dock = System.Windows.Forms.DockStyle.Top;
			this.chart.BackColor = Color.Transparent;
			this.chart.ShowCoordinateSystems = true;
			this.chart.TabIndex = 0;
			if (testDataLine.earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
				this.chart.TitleText = Properties.Resources.DecayText + " " + Properties.Resources.Right;
			else
				this.chart.TitleText = Properties.Resources.DecayText + " " + Properties.Resources.Left;

			CoordinateSystem cs = chart.NewCoordinateSystem();
			Axis x_axis = cs.XAxis;
			x_axis.Min = 0;
			x_axis.SetUnits(Properties.Resources.Sec, 1);
			x_axis.Logarithmic = false;
			x_axis.LabelFormat = "0";
			x_axis.OrderIndex = -1;
			x_axis.AxisPlacement = Placement.Bottom;
      // In both branches the x axis floats at the same value as y_axis.Min set below: -0.05 when
      // the y axis ascends, or maxY (0.15 or 0.25) when it is inverted.
      if (displayAsPositive)
        x_axis.FloatingAxisLocation = -0.05;
      else
        x_axis.FloatingAxisLocation = displayAs0_15 ? 0.15 : 0.25;
			// Two extra seconds beyond the duration leave a margin after the last label, e.g. 0 to
			// 12 for a 10 s test.
			x_axis.Max = testDuration+2;
			// Any duration other than 10, 15, 20, 25 or 30 gets no x labels or grid.
			switch (testDuration)
			{
				case 10:
					x_axis.AddLabels(0, testDuration, 5);
					x_axis.SetAutoGrid(2, testDuration, 5);
					break;
				case 15:
				case 30:
					x_axis.AddLabels(0, testDuration, 3);
					x_axis.SetAutoGrid(5, testDuration, 5);
					break;
				case 20:
				case 25:
					x_axis.AddLabels(0, testDuration, 5);
					x_axis.SetAutoGrid(5, testDuration, 5);
					break;
			}

			Axis y_axis = cs.YAxis;
      double maxY = 0.25;
      if (displayAs0_15)
        maxY = 0.15;
      if (displayAsPositive)
      {
        y_axis.Min = -0.05;
        y_axis.Max = maxY;
      }
      else
      {
        // Min is larger than Max here, so the axis is inverted rather than ascending.
        y_axis.Min = maxY;
        y_axis.Max = -0.05;
      }

			y_axis.Logarithmic = false;
			y_axis.LabelFormat = "0.0";
			y_axis.SetUnits(Properties.Resources.Ml, 1);
			y_axis.AxisPlacement = Placement.Left;
			y_axis.FloatingAxisLocation = 0;
			y_axis.AddLabels(0, maxY - 0.05, 1);
      // The grid count is truncated. For 0.25, 0.25 / 0.05 gives 5. For 0.15, the double result is
      // just under 3, so the cast yields 2.
      y_axis.SetAutoGrid(0.05, maxY, (int)(maxY / 0.05));
			double[] arr = { 0 };
			y_axis.AddGridLines(LineStyle.Dotted, arr);

			LineCurve decayCurve = chart.NewCurve<LineCurve>();
			decayCurve.CoordinateSystem = cs;
			List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> dataList = new List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint>();
			foreach (ZenveNo.GeneralSuiteAndModuleInterface.XYPoint point in testDataLine.ResultData.DataList)
			{
				ZenveNo.GeneralSuiteAndModuleInterface.XYPoint tmpPoint = point;
				// Dividing by 1000 matches the seconds unit of the x axis, e.g. X = 5000 plots at
				// 5.
				tmpPoint.X = point.X / 1000;
				dataList.Add(tmpPoint);
			}
			decayCurve.DataList = dataList;
			if (testDataLine.earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
				decayCurve.Color = System.Drawing.Color.Red;
			else
				decayCurve.Color = System.Drawing.Color.Blue;

			this.chart.AddCurve(decayCurve);
			this.Controls.Add(this.chart);
			this.labels = new PrintUIDecaySubGraphLabels();
			this.labels.LevelValue = ((ReflexTestDataLine) testDataLine).Level.ToString();
			this.labels.LevelUnit = Properties.Resources.DbHL;
			this.labels.PressureValue = testDataLine.TestPressure.ToString();
			this.labels.PressureUnit = Properties.Resources.DaPa;
			this.labels.StimulusValue = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(((ReflexTestDataLine)testDataLine).Stimulus);
			this.labels.StimulusUnit = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.OutputDictionary.GetOutputText(((ReflexTestDataLine)testDataLine).Output);
			// A decay value of 32700 or more, e.g. 32767, gets an empty label.
			if (testDataLine.DecayValue < 32700)
				this.labels.DecayValue = testDataLine.DecayValue.ToString();
			else
        this.labels.DecayValue = ""; // "" same as not detected
      this.labels.DecayUnit = Properties.Resources.Procent;
			labels.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Controls.Add(this.labels);
			// Sizes the chart once before the Resize handler is attached, so the first layout
			// matches the initial control height.
			ResizeGraph(null, null);
			this.ResumeLayout(false);
			this.Resize += new EventHandler(ResizeGraph);
		}

    /// <summary>
    /// The chart is drawn at its current size from ResizeGraph. The labels get the full rectangle
    /// size from the same origin, so DrawLabels has to place itself within it.
    /// </summary>
    public void Draw(Graphics content, Rectangle rect)
    {
      Point loc = this.Location;
      loc.Offset(rect.Location);
      Rectangle r1 = new Rectangle(loc, this.chart.Size);
      chart.RenderForPrint(content, r1);
      Rectangle r2 = new Rectangle(loc, rect.Size);
      labels.DrawLabels(content, r2);
    }

		private void ResizeGraph(object sender, EventArgs e)
		{
			// If the control is no taller than the labels, the chart keeps its previous height.
			if (Height > labels.Height)
				this.chart.Height = Height - labels.Height;
			this.chart.UpdateUi();
		}

    private void DisposeAllGUIElements()
    {
      // The chart is set to null after disposal, so a repeated call skips it.
      if (this.chart != null)
      {
        this.chart.Dispose();
        this.chart = null;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      DisposeAllGUIElements();
      base.Dispose(disposing);
    }

    #region Component Designer generated code


    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    #endregion
  }
}
