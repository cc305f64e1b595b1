/*
 * Shows up to count FFT level curves on a logarithmic frequency chart and refreshes them as
 * measurements arrive. The step constructor builds one coordinate system and, per curve, a
 * 512-point buffer whose X values start at 0 and grow by step. OnNewMainFftMeasurement writes Y
 * values into those buffers under a lock on the form, and FormClosing nulls the curve array under
 * the same lock, so later measurements are dropped.
 */
using System.Windows.Forms;
using System.Drawing;
using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.UI.CalibrationUi.Test
{
  public partial class FftForm : GradientForm
  {
    private int count = 4;                            // number of transformers
    private Curve[] measuredCurves;                   // the measured curves
    private XYPoint[] xData = new XYPoint[512];       // the x values
    private XYPoint[][] measuredData;                 // measured data
    private System.Drawing.Color[] curveColors = new Color[] 
    { Color.DarkGreen, Color.Blue, Color.DarkRed, Color.Black};     // curve colors

    public FftForm()
    {
      InitializeComponent();
    }

    public FftForm(double step, int count)
      : this()
    {
      // Must be at most 4, because each curve takes its color from curveColors by index.
      this.count = count;
      // the model curves and coordinate system
      CoordinateSystem coordinateSystem1 = chart.NewCoordinateSystem();
      // axis
      coordinateSystem1.XAxis.Min = 100;
      coordinateSystem1.XAxis.Max = 23000;
      coordinateSystem1.XAxis.Logarithmic = true;
      coordinateSystem1.XAxis.AddLabels(5);
      coordinateSystem1.XAxis.SetAutoGrid(5, LineStyle.Dotted);
      //
      coordinateSystem1.YAxis.Min = 0;
      coordinateSystem1.YAxis.Max = 150;
      coordinateSystem1.YAxis.AddLabels(15);
      coordinateSystem1.YAxis.LabelFormat = "0";
      coordinateSystem1.YAxis.SetAutoGrid(15, LineStyle.Dotted);
      // the measurement curves
      measuredCurves = new Curve[count];
      measuredData = new XYPoint[count][];
      for (int i = 0; i < count; i++)
      {
        double x = 0;
        measuredData[i] = new XYPoint[512];
        for (int j = 0; j < 512; j++)
        {
          measuredData[i][j].X = x;
          // With step 50 the X values run 0, 50, ..., 25550 for index 511.
          x += step;
        }
        measuredCurves[i] = chart.NewCurve<LineCurve>();
        measuredCurves[i].CoordinateSystem = coordinateSystem1;
        measuredCurves[i].Color = curveColors[i];
        measuredCurves[i].DataList = measuredData[i];
        chart.AddCurve(measuredCurves[i]);
      }
    }

    #region Measurement interface
    /// <summary>
    /// fft result
    /// </summary>
    /// <param name="measuredLevels">measured levels</param>
    public void OnNewMainFftMeasurement(double[][] measuredLevels)
    {
      lock (this)
      {
        if (measuredCurves != null)  // not closed
        {
          // The loop variable shadows the field, so the bound is this.count; measuredLevels needs
          // that many entries, each non-null one holding at least 512 values.
          for(int count = 0; count < this.count; count++)
          {
            if (measuredLevels[count] == null)
            {
              // A null entry hides that curve with an empty list.
              measuredCurves[count].DataList = new XYPoint[0];
            }
            else
            {
              // Reassigning the buffer restores a curve hidden by an earlier null entry.
              measuredCurves[count].DataList = measuredData[count];
              for(int i = 0; i < 512; i++)
              {
                measuredData[count][i].Y = measuredLevels[count][i];
              }
            }
          }
          chart.UpdateUi();
        }
      }
    }
    #endregion

    private void FftForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      lock (this)
      {
        // Once null, later measurement calls skip every chart update.
        measuredCurves = null;
      }
    }
  }
}
