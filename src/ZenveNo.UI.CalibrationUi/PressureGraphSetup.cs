/*
 * Lays out a Graph for a pressure test: a 0 to 120 s time axis, a -1000 to 1000 daPa pressure
 * axis, two line curves and a faint grey band covering the plot behind them. SetupGraph must run
 * first, since the other methods use the shader curve and graph it stores. SetupAfterScroll
 * relabels the time axis and moves the band to the new visible range, and ShowMaxMinLine adds a
 * dashed pair of limit lines in a chosen colour.
 */
namespace ZenveNo.UI.CalibrationUi
{
    using System;
    using System.Drawing;

    using ZenveNo.IaGraph;
    using ZenveNo.GeneralSuiteAndModuleInterface;

    using ZenveNo.GeneralHardware.HitRem;
    

    internal class PressureGraphSetup : IGraphSetup
    {
        /// <summary>
        /// Starts at -99, just above the band's -100, and rises by two per ShowMaxMinLine call, so
        /// limit lines get keys between the band and the lines at -2 and -1.
        /// </summary>
        private int curveIndex = -99;

        private FilledCurve shaderCurve;
        private Graph graph;

        private LineCurve maxLine;
        private LineCurve minLine;

        public void SetupGraph(Graph graph)
        {

            this.graph = graph;
            LineCurve line = graph.LineCurve;
            LineCurve line2 = graph.LineCurve2;
            Chart chart = graph.Chart;

            line.LineWidth = 1f;
            line2.Color = Color.Red;
            line2.LineWidth = 1f;

            ZenveNo.IaGraph.Axis xAxis = line.CoordinateSystem.XAxis;
            ZenveNo.IaGraph.Axis yAxis = line.CoordinateSystem.YAxis;


            xAxis.Min = 0;
            xAxis.Max = 120;
            xAxis.Logarithmic = false;
            // 0 to 120 with 12 gives a label every 10 s.
            xAxis.AddLabels(0, 120, 12);
            xAxis.SetAutoGrid(12, LineStyle.Dotted);

            xAxis.SetUnits("s", 1);
            xAxis.LabelFormat = "0";

            yAxis.Min = -1000;
            yAxis.Max = 1000;
            yAxis.AddLabels(10);
            yAxis.LabelFormat = "0";
            yAxis.SetUnits("daPa", 1);
            yAxis.SetAutoGrid(10, LineStyle.Dotted);


            this.shaderCurve = chart.NewCurve<FilledCurve>();
            shaderCurve.CoordinateSystem = line.CoordinateSystem;
            // DataList runs along the bottom of the y range and DataList2 along the top, both
            // across the full x range, so the band covers the whole plot.
            shaderCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Min));
            shaderCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Min));
            this.shaderCurve.DataList2.Add(new XYPoint(xAxis.Min, yAxis.Max));
            this.shaderCurve.DataList2.Add(new XYPoint(xAxis.Max, yAxis.Max));
            this.shaderCurve.Color2 = Color.Transparent;


            chart.AddCurve(-100, shaderCurve);
            chart.AddCurve(-2, line2);
            chart.AddCurve(-1, line);
            shaderCurve.Color = Color.FromArgb(30, Color.Gray);
        }


        public GraphSetupType SetupType
        {
            get
            {
                return GraphSetupType.PressureTest;
            }
        }

        /// <summary>
        /// Example: after a scroll to xAxis.Min = 37, startVal is floor(3.7) * 10 + 10 = 40 and
        /// endVal is 150, so labels land on whole tens; with Min exactly 30 the first label is 40,
        /// not 30.
        /// </summary>
        public void SetupAfterScroll()
        {
            ZenveNo.IaGraph.Axis xAxis = shaderCurve.CoordinateSystem.XAxis;

            xAxis.ClearGridLines();
            xAxis.ClearLabels();
            
            var startVal = Math.Floor(xAxis.Min / 10) * 10 + 10;
            var endVal = startVal + 110;

            xAxis.AddLabels(startVal, endVal, 11);
            xAxis.SetAutoGrid(12, LineStyle.Dotted);
            shaderCurve.DataList.Clear();
            // The band is rebuilt over the new x range at the same fixed -1000 and 1000 limits
            // used by SetupGraph.
            shaderCurve.DataList.Add(new XYPoint(xAxis.Min, -1000));
            shaderCurve.DataList.Add(new XYPoint(xAxis.Max, -1000));
            this.shaderCurve.DataList2.Clear();
            this.shaderCurve.DataList2.Add(new XYPoint(xAxis.Min, 1000));
            this.shaderCurve.DataList2.Add(new XYPoint(xAxis.Max, 1000));
        }

        /// <summary>
        /// Each call adds two new curves and overwrites the stored references; earlier limit lines
        /// stay on the chart.
        /// </summary>
        public void ShowMaxMinLine(double max, double min, Color color)
        {
            this.maxLine = graph.Chart.NewCurve<LineCurve>();
            maxLine.LineStyle = LineStyle.Dashed;
            maxLine.Color = color;
            
            // The lines run from 0 to 1200 s whatever the axis shows, so they stay visible while
            // scrolling within that span.
            maxLine.DataList.Add(new XYPoint(0, max));
            maxLine.DataList.Add(new XYPoint(1200, max));
            
            maxLine.CoordinateSystem = graph.LineCurve.CoordinateSystem;
            graph.Chart.AddCurve(curveIndex++, maxLine);

            this.minLine = graph.Chart.NewCurve<LineCurve>();
            minLine.LineStyle = LineStyle.Dashed;
            minLine.Color = color;
            
            minLine.DataList.Add(new XYPoint(0, min));
            minLine.DataList.Add(new XYPoint(1200, min));
            
            minLine.CoordinateSystem = graph.LineCurve.CoordinateSystem;
            graph.Chart.AddCurve(curveIndex++, minLine);
        }
    }
}
