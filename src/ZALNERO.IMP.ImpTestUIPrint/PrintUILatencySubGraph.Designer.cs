#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable SA1600 // Elements should be documented
#pragma warning disable SA1602 // Enumeration items should be documented

namespace ZALNERO.IMP.ImpTestUIPrint
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ZenveNo.IaGraph;
    using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
    using ZALNERO.Titan.Suite.Impedance.ImpTestData;

    public class PrintUILatencySubGraph : UserControl
    {
        private Chart chart;
        private PrintUILatencySubGraphLabels labels;
        private IContainer components;

        public PrintUILatencySubGraph(ReflexLatencyTestDataLine testDataLine, bool displayAsPositive, bool displayAs0_15)
            : base()
        {
            InitializeComponent();

            //// Chart

            chart = new Chart();
            chart.Dock = DockStyle.Top;
            chart.BackColor = System.Drawing.Color.Transparent;

            chart.ShowCoordinateSystems = true;

            chart.TabIndex = 0;

            if (testDataLine.earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
            {
                chart.TitleText = Properties.Resources.LatencyText + " " + Properties.Resources.Right;
            }
            else
            {
                chart.TitleText = Properties.Resources.LatencyText + " " + Properties.Resources.Left;
            }

            //// Coordinate system

            var cs1 = chart.NewCoordinateSystem();

            var cs1XAxis = cs1.XAxis;
            cs1XAxis.Min = 0;
            cs1XAxis.SetUnits(Properties.Resources.MSeconds, 1);
            cs1XAxis.Logarithmic = false;
            cs1XAxis.LabelFormat = "0";
            cs1XAxis.OrderIndex = -1;
            cs1XAxis.AxisPlacement = Placement.Left;
            if (displayAsPositive)
            {
                cs1XAxis.FloatingAxisLocation = -0.05;
            }
            else
            {
                cs1XAxis.FloatingAxisLocation = displayAs0_15 ? 0.15 : 0.25;
            }

            cs1XAxis.Max = 300;
            cs1XAxis.AddLabels(0, 300, 3);

            // // Grid Line
            var xGridLineStyle = LineStyle.Continuous;

            cs1XAxis.SetAutoGrid(50, 300, 5, xGridLineStyle);

            var cs1YAxis = cs1.YAxis;
            double axisMax = 0.25;
            if (displayAs0_15)
            {
                axisMax = 0.15;
            }

            if (displayAsPositive)
            {
                cs1YAxis.Min = -0.05;
                cs1YAxis.Max = axisMax;
            }
            else
            {
                cs1YAxis.Min = axisMax;
                cs1YAxis.Max = -0.05;
            }

            cs1YAxis.Logarithmic = false;
            cs1YAxis.LabelFormat = "0.0";
            cs1YAxis.SetUnits(Properties.Resources.Ml, 1);
            cs1YAxis.AxisPlacement = Placement.Left;

            // // Grid Line

            cs1YAxis.AddLabels(0, axisMax - .05, 1);
            var yGridLineStyle = LineStyle.Continuous;
            cs1YAxis.SetAutoGrid(0.05, axisMax, (int)(axisMax / .05), yGridLineStyle);

            cs1YAxis.FloatingAxisLocation = 0;
            var gridValues = new Double[] { 0 };
            cs1YAxis.AddGridLines(LineStyle.Dashed, gridValues);

            //// Curve

            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = cs1;
            curve.DataList = testDataLine.ResultData.DataList;
            if (testDataLine.earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
            {
                curve.Color = System.Drawing.Color.Red;
            }
            else
            {
                curve.Color = System.Drawing.Color.Blue;
            }

            chart.AddCurve(curve);

            Controls.Add(chart);

            //// Label Fields

            labels = new PrintUILatencySubGraphLabels();

            labels.LevelValue = ((ReflexTestDataLine)testDataLine).Level.ToString();
            labels.LevelUnit = Properties.Resources.DbHL;

            // 32700 Indikerer dårlig test osv, vi skal sætte den til vores standard, som er bindestreg.
            labels.PressureValue = testDataLine.TestPressure.ToString();
            labels.PressureUnit = Properties.Resources.DaPa;

            labels.StimulusValue = StimulusDictionary.GetStimulusText(((ReflexTestDataLine)testDataLine).Stimulus);
            labels.StimulusUnit = OutputDictionary.GetOutputText(((ReflexTestDataLine)testDataLine).Output);

            labels.DecayValue = testDataLine.LatencyValue.ToString();
            labels.DecayUnit = Properties.Resources.MSeconds;
            labels.Dock = DockStyle.Bottom;
            Controls.Add(labels);

            ResizeGraph(null, null);

            this.ResumeLayout(false);

            //// Events

            Resize += this.ResizeGraph;
        }

        /// <summary>
        /// Paints the UI components in the specified content.
        /// </summary>
        /// <param name="content">
        /// The graphic in which to paints the UI components.
        /// </param>
        /// <param name="rect">
        /// The rectangle which is the bounds where the
        /// component should be painted.
        /// </param>
        public void Draw(System.Drawing.Graphics content, System.Drawing.Rectangle rect)
        {
            // chart
            var p = this.Location;
            p.Offset(rect.Location);
            var chartRect = new System.Drawing.Rectangle(p, chart.Size);
            chart.RenderForPrint(content, chartRect);

            var fullRect = new System.Drawing.Rectangle(p, rect.Size);
            labels.DrawLabels(content, fullRect);
        }

        private void ResizeGraph(object sender, EventArgs e)
        {
            if (Height > labels.Height)
            {
                chart.Height = Height - labels.Height;
            }

            chart.UpdateUi();
        }

        private void DisposeAllGUIElements()
        {
            if (labels != null)
            {
                labels.Dispose();
                labels = null;
            }

            if (chart != null)
            {
                chart.Dispose();
                chart = null;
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintUILatencySubGraph));

            this.SuspendLayout();

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Name = "PrintUILatencySubGraph";

            this.ResumeLayout(false);
        }
    }
}
