/*
 * Prints two absorbance charts side by side for the selected wide band tympanometry run. The left
 * chart uses the absorbance at peak pressure and the right chart the absorbance at zero pressure,
 * each plotted over the run's frequencies in the ear colour. Each half builds its own chart,
 * renders it into its rectangle and disposes it before the next is built.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.DatabaseInterface;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Print element for a wide band tympanometry test: absorbance over frequency at the
    /// tympanometric peak pressure and at 0 daPa, side by side, for the chosen ear.
    /// </summary>
    public class PrintUIWideBandTympDualAbsorbance : PrintUIWideBandBase
    {
        public PrintUIWideBandTympDualAbsorbance()
            : base("WideBandTympDualAbsorbance", Properties.Resources.WbtAbs)
        {
        }

        public PrintUIWideBandTympDualAbsorbance(IEnumerable<ISession> sessions)
            : this()
        {
            PopulateSessions(sessions, TestType.WideBandTympanometry);
        }

        protected override void Draw(Graphics content, Rectangle rect)
        {
            WideBandTympTestDataMatrix run = SelectedTympRun;
            Rectangle left = new Rectangle(rect.X, rect.Y, rect.Width / 2, rect.Height);
            // The right half takes whatever the left leaves, so an odd width is fully covered: for
            // a width of 301 the left half is 150 wide and the right half starts 150 in and is 151
            // wide.
            Rectangle right = new Rectangle(rect.X + rect.Width / 2, rect.Y, rect.Width - rect.Width / 2, rect.Height);

            CoordinateSystem coordinateSystem;
            using (Chart chart = NewAbsorbanceChart(Properties.Resources.PeakPressure, out coordinateSystem))
            {
                // Without a selected run the chart is still rendered, with its title but no curve.
                if (run != null)
                    AddLine(chart, coordinateSystem, Points(run.Frequencies, run.AbsorbancePeakPressure), EarColor);
                Render(chart, content, left);
            }
            using (Chart chart = NewAbsorbanceChart(Properties.Resources.AbsorbanceZeroDaPa, out coordinateSystem))
            {
                if (run != null)
                    AddLine(chart, coordinateSystem, Points(run.Frequencies, run.AbsorbanceZeroPressure), EarColor);
                Render(chart, content, right);
            }
        }
    }
}
