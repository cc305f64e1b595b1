/*
 * Draws, for one chosen frequency, a bar chart of how often each whole-dB level occurs in the
 * reference or the measurement data. Assigning PercentileAnalysisData rebuilds the per-frequency
 * percentage tables for both data sets, then redraws. Changing Frequency or ShowReference only
 * redraws from those tables. Each redraw first rescales the percent axis from every table of both
 * data sets, so switching between reference and measurement keeps the same scale, and then adds
 * one bar per dB bin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZenveNo.HitRemCommon.PercentileAnalysis.UI
{
    public class PercentileAnalysisRawDataUserControlPercentVsdB : UserControl
    {
        #region Attributes
        /// <summary>
        /// Null until assigned; while null, redraws clear the bars and stop, so bins is never read
        /// before InitializeBins has run.
        /// </summary>
        private PercentileAnalysisData percentileAnalysisData;
        private CoordinateSystem coordinateSystem;
        private BarCurve barCurve;
        /// <summary>
        /// Index 0 holds reference data and index 1 holds measurement data; each maps a frequency
        /// to 200 percentages indexed by rounded dB level.
        /// </summary>
        private Dictionary<double, double[]>[] bins;
        /// <summary>
        /// Compared against the double keys of bins through implicit widening, so only exact
        /// whole-number frequencies match.
        /// </summary>
        private int selectedFrequency = 1000;
        private bool showReference;
        private System.ComponentModel.IContainer components;
        private Chart chart;
        #endregion Attributes

        #region Construction

        public PercentileAnalysisRawDataUserControlPercentVsdB()
        {
            // Double buffering with all painting in WM_PAINT reduces flicker, and ResizeRedraw
            // repaints the chart whenever the control is resized.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);

            InitializeComponent();
            // Must follow InitializeComponent, because that call creates the chart this setup
            // uses.
            InitializeChart();
        }

        #endregion Construction

        #region Properties

        public PercentileAnalysisData PercentileAnalysisData
        {
            set
            {
                // Assigning the value already held does nothing, which avoids rebuilding every
                // table.
                if (percentileAnalysisData == value)
                    return;

                percentileAnalysisData = value;
                // The tables are rebuilt before the redraw because UpdateChart reads them.
                InitializeBins();
                UpdateChart();
            }

            get { return percentileAnalysisData; }
        }

        public int Frequency
        {
            set
            {
                if (selectedFrequency == value)
                    return;

                selectedFrequency = value;
                UpdateChart();
            }

            get { return selectedFrequency; }
        }

        public bool ShowReference
        {
            set
            {
                if (showReference == value)
                    return;

                showReference = value;
                UpdateChart();
            }

            get { return showReference; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The two dictionaries are created once and cleared on later calls. A frequency that
        /// appears twice in one list makes Dictionary.Add throw.
        /// </summary>
        private void InitializeBins()
        {
            if (bins == null)
            {
                bins = new Dictionary<double, double[]>[2];
                for (int i = 0; i < bins.Length; i++)
                    bins[i] = new Dictionary<double, double[]>();
            }
            else
                for (int i = 0; i < bins.Length; i++)
                    bins[i].Clear();

            if (percentileAnalysisData == null)
                return;

            List<List<MaxAndMinList>> lists = new List<List<MaxAndMinList>>
            {
                percentileAnalysisData.DataReference.ListMaxMinList,
                percentileAnalysisData.DataMeasurement.ListMaxMinList
            };

            int dataType = 0;
            foreach (List<MaxAndMinList> list in lists)
            {
                foreach (MaxAndMinList maxMinList in list)
                {
                    double frequency = maxMinList.Frequency;
                    double[] values = maxMinList.GetValues();
                    int maxVal = values.Length;
                    double[] newArray = new double[200];
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Banker's rounding puts 62.5 in bin 62 and 63.5 in bin 64; values below 0
                        // or rounding to 200 or more are not counted in any bin.
                        int currentBin = (int)Math.Round(values[i], MidpointRounding.ToEven);
                        if (currentBin >= 0 && currentBin < newArray.Length)
                            newArray[currentBin] += 1;
                    }
                    for( int j = 0; j < newArray.Length; j++)
                        newArray[j] = newArray[j] / maxVal * 100;
                    bins[dataType].Add(frequency, newArray);
                }
                dataType += 1;
            }
        }

        private void InitializeChart()
        {
            coordinateSystem = chart.NewCoordinateSystem();
            chart.ShowCoordinateSystems = true;
            chart.TitleText = "";

            Axis xAxis = coordinateSystem.XAxis;
            xAxis.TextPlacement = Placement.Right;
            xAxis.UnitTextCorner = UnitTextCorner.BottomRight;
            xAxis.Min = 0;
            // The dB axis stays fixed at 0 to 120, with custom labels every 3 dB (0, 3, …, 120).
            xAxis.Max = 120;
            xAxis.SetUnits(Resource.textdBSPL, 1);
            xAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            xAxis.LabelFormat = "0";
            for (int i = (int)xAxis.Min; i <= xAxis.Max; i += 3)
                xAxis.AddCustomLabel(i, i + "");

            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Floating;
            yAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            yAxis.UnitTextCorner = UnitTextCorner.TopLeft;
            yAxis.Min = 0;
            yAxis.Max = 20;
            yAxis.SetUnits(Resource.textPercent, 1);
            yAxis.LabelFormat = "0";

            barCurve = chart.NewCurve<BarCurve>();
            barCurve.CoordinateSystem = coordinateSystem;
            barCurve.Color = Color.Black;
            barCurve.BarWidth = 3;
            chart.AddCurve(barCurve);
        }

        /// <summary>
        /// Only the percent axis is rebuilt here. Its old labels and grid lines are cleared first
        /// so they do not pile up, and then a label and a dotted grid line are added every 2
        /// percent from yMin up to yMax.
        /// </summary>
        private void UpdateCoordinateSystem(double xMin, double xMax, double yMin, double yMax)
        {
            if (percentileAnalysisData == null || coordinateSystem == null)
                return;

            coordinateSystem.YAxis.ClearLabels();
            coordinateSystem.YAxis.ClearGridLines();

            chart.ShowCoordinateSystems = true;
            chart.TitleText = "";

            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Floating;
            yAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            yAxis.UnitTextCorner = UnitTextCorner.TopLeft;
            yAxis.Min = yMin;
            yAxis.Max = yMax;
            yAxis.SetUnits(Resource.textPercent, 1);
            yAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            yAxis.LabelFormat = "0";
            for (int i = (int)Math.Round(yMin); i <= yMax; i += 2)
            {
                yAxis.AddCustomLabel(i, i + "");
                yAxis.AddGridLines(LineStyle.Dotted, new[] { (double)i });
            }
        }

        private void UpdateChart()
        {
            // Both point lists are cleared first, so null data leaves an empty chart.
            barCurve.DataList.Clear();
            barCurve.DataList2.Clear();
            if (percentileAnalysisData == null)
                return;
            double[] percentagesList = new double[0];
            int ind = 0;
            if (!showReference)
                ind = 1;
            // An unknown frequency leaves the array empty, which gives rescaled axes but no bars.
            if (bins[ind].ContainsKey(selectedFrequency))
                percentagesList = bins[ind][selectedFrequency];
            // Runs before the bars are added, because AddBarAtLocation reads the new YAxis.Min as
            // the bar base.
            AutoUpdateCoordinateSystem();
            for (int i = 0; i <= percentagesList.Length; i++)
            {
                if (i<percentagesList.Length)
                    AddBarAtLocation(i, percentagesList[i]);
            }
        }

        /// <summary>
        /// Only positive percentages count, taken from every frequency of both data sets.
        /// </summary>
        private void AutoUpdateCoordinateSystem()
        {
            double xMin = int.MaxValue;
            double xMax = 0;
            double yMax = 0;

            foreach (Dictionary<double, double[]> bin in bins)
            {
                foreach (double[] perList in bin.Values)
                {
                    for (int i = 0; i < perList.Length; i++)
                    {
                        double currPer = perList[i];
                        if (currPer > 0)
                        {
                            if (i < xMin)
                                xMin = i;
                            if (i > xMax)
                                xMax = i;
                            if (currPer > yMax)
                                yMax = currPer;
                        }
                    }
                }
            }
            xMin -= 1;
            xMin /= 10;
            xMin = (int)xMin;
            xMin *= 10;

            xMax += 11;
            xMax /= 10;
            xMax = (int)xMax;
            xMax *= 10;

            // Adds 2 percent of headroom and rounds up to a multiple of 10: a peak of 13.2 gives
            // 15.2, then 1.52, then 2, so the axis tops out at 20. With no positive values, yMax
            // becomes 10.
            yMax += 2;
            yMax /= 10;
            yMax = Math.Ceiling(yMax);
            yMax *= 10;

            UpdateCoordinateSystem(xMin,xMax,0,yMax);
        }

        /// <summary>
        /// Each bar is drawn as a pair of matching points, the base in DataList and the top in
        /// DataList2, both at the bin's dB position.
        /// </summary>
        private void AddBarAtLocation(double xPos, double intensity)
        {
            XYPoint pt1 = new XYPoint(xPos, coordinateSystem.YAxis.Min);
            XYPoint pt2 = new XYPoint(xPos, intensity);
            barCurve.DataList.Add(pt1);
            barCurve.DataList2.Add(pt2);
        }

        public void SetTitle(string title)
        {
            // Appends a space and the Hz unit text to the given title.
            if (chart != null)
                chart.TitleText = title + " " + Resource.textHz;
        }

        #endregion Methods

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container when it exists, then lets the base class
            // dispose the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the chart control, applies its layout resources and adds it as the only child of
        /// this control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PercentileAnalysisRawDataUserControl));
            this.chart = new ZenveNo.IaGraph.Chart();
            this.SuspendLayout();
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.CurvesInFront = false;
            this.chart.CustomMargin = new System.Windows.Forms.Padding(-1);
            resources.ApplyResources(this.chart, "chart");
            this.chart.ForceGdiDrawing = false;
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.TitleText = "";
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            this.chart.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.chart);
            this.Name = "PercentileAnalysisRawDataUserControl";
            this.ResumeLayout(false);
        }
    }
}
