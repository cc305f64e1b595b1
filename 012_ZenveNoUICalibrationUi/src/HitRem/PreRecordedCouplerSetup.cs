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
        private Axis yAxis;

        public PreRecordedCouplerSetup(Color color)
        {
            this.color = color;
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

            yAxis.Min = -40;
            yAxis.Max = 40;
            yAxis.AddLabels(8);
            yAxis.LabelFormat = "0";
            yAxis.SetUnits("dB", 1);
            yAxis.SetAutoGrid(8, LineStyle.Continuous);

            chart.AddCurve(1, series);
        }

        public GraphSetupType SetupType
        {
            get { return GraphSetupType.PreRecordedCoupler; }
        }

        public void SetupAfterScroll()
        {
            yAxis.ClearGridLines();
            yAxis.SetAutoGrid(8, LineStyle.Continuous);
        }

        public void ShowMaxMinLine(double max, double min, Color color)
        {
        }
    }
}
