/*
 * Prints three tympanograms of the selected wide band tympanometry run in equal columns: 226 Hz
 * compliance, 1000 Hz compliance and averaged absorbance. Each column has its own y range, unit
 * and result set. Each column is drawn by one call that builds a chart with a fixed pressure axis
 * and renders it above a strip of labels. The labels show ear canal volume, peak pressure,
 * compliance and gradient.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ZenveNo.DatabaseInterface;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Print element for a wide band tympanometry test: three tympanograms side by side (226 Hz,
    /// 1000 Hz and the absorbance averaged over 226 to 2000 Hz) for the chosen ear, each with its
    /// ear canal volume, peak pressure, compliance and gradient below it.
    /// </summary>
    public class PrintUIWideBandTympTripleTymp : PrintUIWideBandBase
    {
        public PrintUIWideBandTympTripleTymp()
            : base("WideBandTympTripleTymp", Properties.Resources.WbtTymp)
        {
        }

        public PrintUIWideBandTympTripleTymp(IEnumerable<ISession> sessions)
            : this()
        {
            PopulateSessions(sessions, TestType.WideBandTympanometry);
        }

        protected override void Draw(Graphics content, Rectangle rect)
        {
            WideBandTympTestDataMatrix run = SelectedTympRun;
            // Integer division leaves any remainder unused at the right edge: a width of 301 gives
            // three columns of 100, and the last pixel column stays blank.
            int width = rect.Width / 3;
            // Each panel gets a y range matched to its quantity: 0 to 3 ml at 226 Hz, 0 to 6 mmho
            // at 1000 Hz and 0 to 1 for absorbance. Without a run, every curve and result passed
            // in is null, so the panels render empty.
            DrawTymp(content, new Rectangle(rect.X, rect.Y, width, rect.Height), "226 " + Properties.Resources.Hz,
                Properties.Resources.Ml, 0, 3, run != null ? run.Compliance226Hz : null, run, run != null ? run.WbtValues226Hz : null);
            DrawTymp(content, new Rectangle(rect.X + width, rect.Y, width, rect.Height), "1000 " + Properties.Resources.Hz,
                Properties.Resources.Mmho, 0, 6, run != null ? run.Compliance1000Hz : null, run, run != null ? run.WbtValues1000Hz : null);
            DrawTymp(content, new Rectangle(rect.X + 2 * width, rect.Y, width, rect.Height), Properties.Resources.Absorbance,
                Properties.Resources.Abs, 0, 1, run != null ? run.Absorbance226_2k : null, run, run != null ? run.WbtValuesAdult : null);
        }

        /// <summary>
        /// Both the chart and the label strip are created and disposed per call, so nothing is
        /// carried from one panel to the next.
        /// </summary>
        private void DrawTymp(Graphics content, Rectangle rect, string title, string unit, double min, double max,
            List<double> values, WideBandTympTestDataMatrix run, WideBandTympTestResult result)
        {
            using (PrintUIWBTympLabels labels = new PrintUIWBTympLabels())
            using (Chart chart = new Chart())
            {
                chart.TitleText = title;
                CoordinateSystem coordinateSystem = chart.NewCoordinateSystem();
                Axis xAxis = coordinateSystem.XAxis;
                xAxis.ClearLabels();
                // The pressure axis is the same for all three panels, from -600 to 300 daPa with
                // labels every 300, so the curves line up across columns.
                xAxis.Min = -600;
                xAxis.Max = 300;
                xAxis.SetUnits(Properties.Resources.DaPa, 1);
                xAxis.AddCustomLabel(-600, "-600");
                xAxis.AddCustomLabel(-300, "-300");
                xAxis.AddCustomLabel(0, "0");
                xAxis.AddCustomLabel(300, "300");
                xAxis.SetAutoGrid(-600, 300, 3, LineStyle.Dashed);
                Axis yAxis = coordinateSystem.YAxis;
                yAxis.ClearLabels();
                yAxis.Min = min;
                yAxis.Max = max;
                yAxis.SetUnits(unit, 1);
                yAxis.AddLabels(min, max, 2);
                // The curve pairs run.Pressures with the panel's values point by point, and is
                // drawn only when both the run and the values exist.
                if (run != null && values != null)
                    AddLine(chart, coordinateSystem, Points(run.Pressures, values), EarColor);

                labels.Width = rect.Width;
                // The chart gets the rectangle's height less the label strip, so the strip fits
                // below it inside the same rectangle.
                int chartHeight = rect.Height - labels.Height;
                Render(chart, content, new Rectangle(rect.X, rect.Y, rect.Width, chartHeight));

                // Draw passes a null result whenever the run is null, so run is set whenever this
                // block runs. The volume comes from the run and is the same in all three panels,
                // while the compliance unit follows the panel.
                if (result != null)
                {
                    labels.VolumeValue = run.EarVolume.ToString("0.00", CultureInfo.CurrentCulture);
                    labels.VolumeUnit = Properties.Resources.Ml;
                    // The format "0" rounds to a whole number in the current culture, so a peak of
                    // -12.6 prints as -13; volume and compliance keep two decimals.
                    labels.PressureValue = result.TympPeakPressure.ToString("0", CultureInfo.CurrentCulture);
                    labels.PressureUnit = Properties.Resources.DaPa;
                    labels.ComplianceValue = result.Compliance.ToString("0.00", CultureInfo.CurrentCulture);
                    labels.ComplianceUnit = unit;
                    labels.GradientValue = result.PressureGradient.ToString("0", CultureInfo.CurrentCulture);
                    labels.GradientUnit = Properties.Resources.DaPa;
                }
                // The strip is drawn even without a result, so its layout stays in place when
                // there are no values.
                labels.DrawLabels(content, new Rectangle(rect.X, rect.Y + chartHeight, rect.Width, labels.Height));
            }
        }
    }
}
