/*
 * Prepares a graph for a hardware channel's spectrum by setting the line style, both axes and the
 * grid, then adding the curve to the chart; scrolling and limit lines change nothing.
 */
namespace ZenveNo.UI.CalibrationUi
{
    using System.Drawing;

    using ZenveNo.IaGraph;

    /// <summary>
    /// Spectrum of a hardware channel: 100 Hz to 23 kHz logarithmic, 0 to 150 dB, one black line.
    /// </summary>
    internal class HardwareFftSetup : IGraphSetup
    {
        public void SetupGraph(Graph graph)
        {
            LineCurve line = graph.LineCurve;
            Chart chart = graph.Chart;

            line.LineWidth = 1f;
            line.Color = Color.Black;

            Axis xAxis = line.CoordinateSystem.XAxis;
            Axis yAxis = line.CoordinateSystem.YAxis;

            xAxis.Min = 100;
            xAxis.Max = 23000;
            xAxis.Logarithmic = true;
            xAxis.AddCustomLabel(100, "100");
            xAxis.AddCustomLabel(1000, "1k");
            xAxis.AddCustomLabel(10000, "10k");
            xAxis.SetAutoGrid(5, LineStyle.Dotted);
            xAxis.SetUnits("Hz", 1);

            yAxis.Min = 0;
            yAxis.Max = 150;
            // Fifteen labels over 0 to 150 dB give one label per 10 dB, matching the 15 dotted
            // grid lines set below.
            yAxis.AddLabels(15);
            yAxis.LabelFormat = "0";
            yAxis.SetUnits("dB", 1);
            yAxis.SetAutoGrid(15, LineStyle.Dotted);

            chart.AddCurve(-1, line);
        }

        public GraphSetupType SetupType
        {
            get { return GraphSetupType.HardwareFft; }
        }

        /// <summary>
        /// Left empty, so the grid built in SetupGraph stays as it is after a scroll.
        /// </summary>
        public void SetupAfterScroll()
        {
        }

        public void ShowMaxMinLine(double max, double min, Color color)
        {
        }
    }
}
