/*
 * A WinForms user control that draws the level values of one selected frequency as bars in a
 * single chart. Setting PercentileAnalysisData rescales the y axis from both reference and
 * measurement raw data and redraws, while Frequency, ShowRawData and ShowReference redraw only
 * when their value actually changes. Each redraw clears every curve, picks reference or
 * measurement data, then plots either raw values against time in seconds or ordered values against
 * rank. In ordered mode the bars at percentile indexes turn red and get a horizontal line and a
 * text label. The constructor must build the chart in InitializeComponent before InitializeChart
 * configures it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZenveNo.HitRemCommon.PercentileAnalysis.UI
{
    /// <summary>
    /// user control showing a bar diagram of the raw data
    /// </summary>
    public class PercentileAnalysisRawDataUserControl : UserControl
    {
        #region Fields

        private PercentileAnalysisData percentileAnalysisData;
        private CoordinateSystem coordinateSystem;
        private BarCurve barCurve;
        private BarCurve barCurveMarked;
        /// <summary>
        /// Five line curves are created once in InitializeChart and reused on every redraw;
        /// AddPercentileIndicator picks one by the marked bar's position among the marked bars.
        /// </summary>
        private readonly LineCurve[] lineCurvePercentileIndicators = new LineCurve[5];
        private TextCurve textCurvePercentileIndicators;
        /// <summary>
        /// -1 means no frequency is selected; UpdateChart leaves the chart empty while it stays -1.
        /// </summary>
        private int selectedFrequency = -1;
        private bool showRawData;
        private bool showReference;
        private IContainer components;
        private Chart chart;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PercentileAnalysisRawDataUserControl()
        {
            // These styles make the control paint double-buffered in one pass and repaint on every
            // resize, so redraws don't flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);

            // The chart is created inside InitializeComponent, so InitializeChart has to run after
            // it.
            InitializeComponent();
            InitializeChart();
        }

        #endregion

        #region Properties

        /// <summary>
        /// property that sets or returns the Measurement 
        /// </summary>
        public PercentileAnalysisData PercentileAnalysisData
        {
            get { return percentileAnalysisData; }
            set
            {
                percentileAnalysisData = value;
                // The y range is recomputed only here, so it stays fixed while the user switches
                // frequency, raw/ordered view or reference/measurement.
                UpdateYaxisMaxMin();
                UpdateChart();
            }
        }

        /// <summary>
        /// property that sets or returns the selected frequency index (first frequency is index 0)
        /// </summary>
        public int Frequency
        {
            get { return selectedFrequency; }
            set
            {
                // Returning early skips a full chart rebuild when the value is unchanged.
                if (selectedFrequency == value)
                {
                    return;
                }
                selectedFrequency = value;
                UpdateChart();
            }
        }

        /// <summary>
        /// property that sets or returns a value indicating whether the user control shows the ordered or raw data
        /// </summary>
        public bool ShowRawData
        {
            get { return showRawData; }
            set
            {
                if (showRawData == value)
                {
                    return;
                }
                showRawData = value;
                UpdateChart();
            }
        }

        /// <summary>
        /// property that sets or returns a value indicating whether reference or measurement values are shown
        /// </summary>
        public bool ShowReference
        {
            get { return showReference; }
            set
            {
                if (showReference == value)
                {
                    return;
                }
                showReference = value;
                UpdateChart();
            }
        }

        #endregion

        /// <summary>
        /// Determines the max and min values of the y Axis from the data provided and adds labels and grid lines.
        /// </summary>
        private void UpdateYaxisMaxMin()
        {
            if (percentileAnalysisData == null)
            {
                return;
            }
            // Max starts at 0, so empty or all-negative data still yields an axis maximum of 10.
            double max = 0;
            // Both reference and measurement are scanned so that the two views share one y scale.
            List<PercentileAnalysisDataSingle> dataList = new List<PercentileAnalysisDataSingle> { percentileAnalysisData.DataReference, percentileAnalysisData.DataMeasurement };
            foreach (PercentileAnalysisDataSingle data in dataList)
            {
                foreach (double[] rawDataOfEar in data.RawData)
                {
                    foreach (double value in rawDataOfEar)
                    {
                        if (value > max)
                        {
                            max = value;
                        }
                    }
                }
            }

            // This rounds the peak to the nearest ten and adds ten of headroom. For a peak of
            // 73.4: 7.34 rounds to 7, giving 70 and then 80. For 76: 7.6 rounds to 8, giving 90.
            max /= 10;
            max = Math.Round(max);
            max *= 10;
            max += 10;
            coordinateSystem.YAxis.Max = max;

            // One label and one grid line are placed every 10 from 0 up to and including the new
            // maximum.
            coordinateSystem.YAxis.ClearLabels();
            for (int i = 0; i <= max; i += 10)
            {
                coordinateSystem.YAxis.AddCustomLabel(i, i.ToString());
                coordinateSystem.YAxis.AddGridLines(LineStyle.Continuous, new double[] { i });
            }
        }

        //adds the curves to the chart
        private void InitializeChart()
        {
            // The x range set here is only a placeholder; UpdateChart replaces it on every redraw.
            coordinateSystem = chart.NewCoordinateSystem();
            chart.ShowCoordinateSystems = true;
            coordinateSystem.UnlockAxesAspectRatio();
            Axis xAxis = coordinateSystem.XAxis;
            xAxis.TextPlacement = Placement.Right;
            xAxis.Min = -1;
            xAxis.Max = 20;
            xAxis.LabelFormat = "0";

            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Left;
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            yAxis.UnitTextCorner = UnitTextCorner.BottomRight;

            yAxis.Min = 0;
            yAxis.Max = 120;
            coordinateSystem.YAxis.SetUnits(Resource.textdBSPL, 1);
            coordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystem.YAxis.LabelFormat = "0";

            // Data is still null during construction, so this call returns at once and the fixed
            // maximum of 120 stays until data is assigned.
            UpdateYaxisMaxMin();

            // Each bar curve pairs a base point in DataList with a top point in DataList2.
            // Unmarked bars go to the black curve and percentile bars to the red one.
            barCurve = chart.NewCurve<BarCurve>();
            barCurve.CoordinateSystem = coordinateSystem;
            barCurve.Color = Color.Black;
            barCurve.BarWidth = 1;
            chart.AddCurve(barCurve);

            barCurveMarked = chart.NewCurve<BarCurve>();
            barCurveMarked.CoordinateSystem = coordinateSystem;
            barCurveMarked.Color = Color.Red;
            barCurveMarked.BarWidth = 1;
            chart.AddCurve(barCurveMarked);

            for (int i = 0; i < lineCurvePercentileIndicators.Length; i++)
            {
                lineCurvePercentileIndicators[i] = chart.NewCurve<LineCurve>();
                lineCurvePercentileIndicators[i].CoordinateSystem = coordinateSystem;
                lineCurvePercentileIndicators[i].Color = Color.Red;
                lineCurvePercentileIndicators[i].LineWidth = 1;
                chart.AddCurve(lineCurvePercentileIndicators[i]);
            }

            // A single text curve holds all percentile labels. Its points and TextLabels are kept
            // in step, one label per point.
            textCurvePercentileIndicators = chart.NewCurve<TextCurve>();
            textCurvePercentileIndicators.CoordinateSystem = coordinateSystem;
            textCurvePercentileIndicators.Color = Color.Red;
            textCurvePercentileIndicators.TextAlignment = ContentAlignment.BottomLeft;
            textCurvePercentileIndicators.TextBoxStyle = TextBoxStyle.NoBox;
            chart.AddCurve(textCurvePercentileIndicators);
        }

        //delets curves and adds data to the curves corresponding the selected frequency
        private void UpdateChart()
        {
            // Everything is cleared before the early returns, so null data or no selected
            // frequency leaves an empty chart rather than stale bars.
            barCurve.DataList.Clear();
            barCurve.DataList2.Clear();
            barCurveMarked.DataList.Clear();
            barCurveMarked.DataList2.Clear();
            for (int i = 0; i < lineCurvePercentileIndicators.Length; i++)
            {
                lineCurvePercentileIndicators[i].DataList.Clear();
            }
            textCurvePercentileIndicators.DataList.Clear();
            textCurvePercentileIndicators.TextLabels.Clear();
            if (percentileAnalysisData == null)
            {
                return;
            }
            if (selectedFrequency == -1)
            {
                return;
            }
            PercentileAnalysisDataSingle percentileAnalysisDataSingle;
            if (showReference)
            {
                percentileAnalysisDataSingle = percentileAnalysisData.DataReference;
            }
            else
            {
                percentileAnalysisDataSingle = percentileAnalysisData.DataMeasurement;
            }
            double[] data;
            if (showRawData)
            {
                data = percentileAnalysisDataSingle.GetRawData(selectedFrequency);
            }
            else
            {
                data = percentileAnalysisDataSingle.GetOrderedData(selectedFrequency);
            }

            List<int> percentileIndexList = new List<int>();
            // Each XYPoint pairs a frequency index in X with a sample index in Y. Only the indexes
            // belonging to the selected frequency are collected as the bars to mark.
            List<XYPoint>[] list = (List<XYPoint>[])percentileAnalysisDataSingle.PercentileAnalysisListIndexes;
            foreach (List<XYPoint> xyPoints in list)
            {
                foreach (XYPoint xyPoint in xyPoints)
                {
                    if (xyPoint.X == selectedFrequency)
                    {
                        percentileIndexList.Add((int) xyPoint.Y);
                    }
                }
            }

            // The step is divided by 1000 in CalculateTimeForMeasurement to give seconds.
            double step = percentileAnalysisDataSingle.RawDataTimeStep;
            if (showRawData)
            {
                coordinateSystem.XAxis.Min = 0;
                // In raw mode the axis ends at the time of the last sample. In ordered mode it
                // ends at the sample count, because ranks run from 1 to Length.
                coordinateSystem.XAxis.Max = CalculateTimeForMeasurement(data.Length, step);
            }
            else
            {
                coordinateSystem.XAxis.Min = 0;
                coordinateSystem.XAxis.Max = data.Length;
            }
            coordinateSystem.XAxis.ClearLabels();
            if (showRawData)
            {
                Axis axis = coordinateSystem.XAxis;
                // The axis end is rounded away from zero, and tick spacing is chosen from it: 10
                // from 30 up, 5 from 15, 1 from 8, otherwise 0.5. For an end of 12.625 s, max
                // becomes 13 and ticks fall at 0 through 12.
                int max = (int) Math.Round(axis.Max, MidpointRounding.AwayFromZero);
                List<double> positions = new List<double>();
                if (max >= 30)
                {
                    for (int i = 0; i < max; i += 10)
                    {
                        positions.Add(i);
                    }
                }
                else if (max >= 15)
                {
                    for (int i = 0; i < max; i += 5)
                    {
                        positions.Add(i);
                    }
                }
                else if (max >= 8)
                {
                    for (int i = 0; i < max; i++)
                    {
                        positions.Add(i);
                    }
                }
                else
                {
                    for (double i = 0; i < max; i += 0.5)
                    {
                        positions.Add(i);
                    }
                }
                foreach (double position in positions)
                {
                    axis.AddCustomLabel(position, position.ToString());
                }
                // A final label sits at the exact axis end and shows the rounded maximum followed
                // by the time unit text, for example "13" plus that text at 12.625.
                axis.AddCustomLabel(coordinateSystem.XAxis.Max, max + " " + Resource.textTime);
                axis.LabelFormat = "0";                
            }
            chart.UpdateUi();

            List<XYPoint> sortedData = new List<XYPoint>();
            for (int i = 0; i < data.Length; i++)
            {
                // Marking is decided by sample index in both modes. AddBarAtLocation only colours
                // marked bars red when ordered data is shown.
                bool mark = percentileIndexList.Contains(i);
                double pos;
                if (showRawData)
                {
                    // Raw bars sit at the end time of each sample: index 0 with a step of 125
                    // lands at 0.125 s.
                    pos = CalculateTimeForMeasurement(i, step);
                }
                else
                {
                    // Ordered bars use 1-based rank as x, so the first bar stands clear of the
                    // axis origin at 0.
                    pos = (i + 1);
                }
                AddBarAtLocation(pos, data[i], mark);
                if (mark)
                {
                    sortedData.Add(new XYPoint(pos, data[i]));
                }
            }
            // Indicators are drawn in ordered mode only. sortedData holds the marked bars in
            // ascending x order, so the nth marked bar is given the nth line curve.
            if (!showRawData)
            {
                int index = 0;
                foreach (XYPoint xyPoint in sortedData)
                {
                    AddPercentileIndicator(xyPoint, index);
                    index++;
                }
            }
        }

        //calculates the seconds of the current measurement since measurements begin
        private double CalculateTimeForMeasurement(int index, double timeStep)
        {
            // The time counts the end of the sample, not its start. For example, index 99 with a
            // 125 ms step gives (12375 + 125) / 1000 = 12.5 s.
            return ((index * timeStep) + timeStep) / 1000;
        }

        //adds horizontal lines left of a plotted percentile and a text label
        private void AddPercentileIndicator(XYPoint xyPoint, int index)
        {
            // The line runs from the left edge of the x axis to the top of the bar, at the bar's
            // height.
            XYPoint xyPoint2 = new XYPoint(coordinateSystem.XAxis.Min, xyPoint.Y);
            lineCurvePercentileIndicators[index].DataList.Add(xyPoint2);
            lineCurvePercentileIndicators[index].DataList.Add(xyPoint);
            // The label is anchored at x = 0 on the bar's height and drawn bottom-left aligned, so
            // it sits just above the line.
            textCurvePercentileIndicators.DataList.Add(new XYPoint(0, xyPoint.Y));
            // The label count so far equals the index of this marked bar, because UpdateChart
            // cleared the labels. So the nth marked bar is labelled with the nth configured
            // percentile.
            int percentile = percentileAnalysisData.PercentileAnalysisSettings.Percentiles[textCurvePercentileIndicators.TextLabels.Count];
            textCurvePercentileIndicators.TextLabels.Add(percentile + Resource.textPercent + " " + Resource.textPercentile);
        }

        //adds a bar to the given XYPoint. The bars are added to the barCurve or to the barCurveMarked depending on the parameter mark.
        private void AddBarAtLocation(double xPos, double intensity, bool mark)
        {
            // A bar spans from the y-axis minimum up to the value, given as a base point and a top
            // point.
            XYPoint xyPoint = new XYPoint(xPos, coordinateSystem.YAxis.Min);
            XYPoint xyPoint2 = new XYPoint(xPos, intensity);
            if (mark && !showRawData)
            {
                barCurveMarked.DataList.Add(xyPoint);
                barCurveMarked.DataList2.Add(xyPoint2);
            }
            else
            {
                barCurve.DataList.Add(xyPoint);
                barCurve.DataList2.Add(xyPoint2);
            }
        }

        /// <summary>
        /// method that sets the title of the chart
        /// </summary>
        /// <param name="title">the title of the chart</param>
        public void SetTitle(string title)
        {
            // The Hz unit text is appended to the given title. The null check covers calls made
            // before InitializeComponent has created the chart.
            if (chart != null)
            {
                chart.TitleText = title + " " + Resource.textHz;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed when called from Dispose(); the base class
            // always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the chart is built and its resources applied, then resumed
        /// once it is added to the control. AutoScaleMode is None, so the chart is not rescaled for
        /// font or DPI.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PercentileAnalysisRawDataUserControl));
            chart = new Chart();
            SuspendLayout();

            chart.BackColor = Color.White;
            chart.CurvesInFront = false;
            chart.CustomMargin = new Padding(-1);
            resources.ApplyResources(chart, "chart");
            chart.ForceGdiDrawing = false;
            chart.LockMarkerToMouse = null;
            chart.Name = "chart";
            chart.ShowCoordinateSystems = true;
            chart.TitleText = "";
            chart.TitleTextColor = Color.Black;
            chart.TitleTextFont = new Font("Microsoft Sans Serif", 14F);

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.None;
            BackColor = SystemColors.Window;
            Controls.Add(chart);
            Name = "PercentileAnalysisRawDataUserControl";
            ResumeLayout(false);
        }
    }
}
