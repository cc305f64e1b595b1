namespace ZenveNo.UI.CalibrationUi.HitRem
{
    using System.Drawing;

    using ZenveNo.IaGraph;

    /// <summary>
    /// Level measured through a probe tube: 100 Hz to 10 kHz logarithmic against 40 to 130 dB, the
    /// curve in the side's colour.
    /// </summary>
    internal class TubeCalibrationSetup : IGraphSetup
    {
        private readonly Color color;
        private Axis yAxis;

        public TubeCalibrationSetup(Color color)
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

            yAxis.Min = 40;
            yAxis.Max = 130;
            yAxis.AddLabels(9);
            yAxis.LabelFormat = "0";
            yAxis.SetUnits("dB", 1);
            yAxis.SetAutoGrid(9, LineStyle.Continuous);

            chart.AddCurve(1, series);
        }

        public GraphSetupType SetupType
        {
            get { return GraphSetupType.TubeCalibration; }
        }

        public void SetupAfterScroll()
        {
            yAxis.ClearGridLines();
            yAxis.SetAutoGrid(9, LineStyle.Continuous);
        }

        public void ShowMaxMinLine(double max, double min, Color color)
        {
        }
    }
}
