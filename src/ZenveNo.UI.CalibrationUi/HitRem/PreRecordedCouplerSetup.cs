/*
 * Prepares a graph for a logarithmic 100 Hz to 10 kHz response against a dB range fixed at
 * construction, drawing the curve in the given colour. SetupGraph keeps the y axis in a field so
 * SetupAfterScroll can rebuild its grid, so SetupAfterScroll must run only after SetupGraph,
 * because the field is null before that. Subclasses pass another range and line count through the
 * protected constructor.
 */
namespace ZenveNo.UI.CalibrationUi.HitRem
{
    using System.Drawing;

    using ZenveNo.IaGraph;

    /// <summary>
    /// Coupler response of one side: 100 Hz to 10 kHz logarithmic against -40 to 40 dB, the curve in
    /// the side's colour.
    /// </summary>
    internal class PreRecordedCouplerSetup : IGraphSetup
    {
        private readonly Color color;
        private readonly double yMin;
        private readonly double yMax;
        private readonly int yLines;
        private Axis yAxis;

        /// <summary>
        /// Example: -40 to 40 dB with 8 lines gives a label and a grid line every 10 dB.
        /// </summary>
        public PreRecordedCouplerSetup(Color color)
            : this(color, -40, 40, 8)
        {
        }

        /// <summary>
        /// The same layout over another level range (dB), with a label and grid line every
        /// (max - min) / lines.
        /// </summary>
        protected PreRecordedCouplerSetup(Color color, double yMin, double yMax, int yLines)
        {
            this.color = color;
            this.yMin = yMin;
            this.yMax = yMax;
            this.yLines = yLines;
        }

        public void SetupGraph(Graph graph)
        {
            var series = graph.LineCurve;
            var chart = graph.Chart;

            series.LineWidth = 1;
            series.Color = color;

            var xAxis = series.CoordinateSystem.XAxis;
            yAxis = series.CoordinateSystem.YAxis;

            xAxis.Min = 100;
            xAxis.Max = 10000;
            xAxis.Logarithmic = true;
            xAxis.AddCustomLabel(100, "100");
            xAxis.AddCustomLabel(1000, "1k");
            xAxis.AddCustomLabel(10000, "10k");
            xAxis.SetAutoGrid(5, LineStyle.Continuous);
            xAxis.SetUnits("Hz", 1);

            yAxis.Min = yMin;
            yAxis.Max = yMax;
            yAxis.AddLabels(yLines);
            yAxis.LabelFormat = "0";
            yAxis.SetUnits("dB", 1);
            yAxis.SetAutoGrid(yLines, LineStyle.Continuous);

            chart.AddCurve(1, series);
        }

        public virtual GraphSetupType SetupType
        {
            get { return GraphSetupType.PreRecordedCoupler; }
        }

        public void SetupAfterScroll()
        {
            // The old grid lines are cleared first, then the auto grid is laid again with the same
            // line count over the scrolled range.
            yAxis.ClearGridLines();
            yAxis.SetAutoGrid(yLines, LineStyle.Continuous);
        }

        public void ShowMaxMinLine(double max, double min, Color color)
        {
        }
    }
}
