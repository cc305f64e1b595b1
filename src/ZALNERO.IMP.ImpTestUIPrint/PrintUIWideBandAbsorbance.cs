/*
 * Draws one wide band absorbance test as a single curve. The constructor collects the sessions'
 * absorbance tests through the base class, and Draw picks the test by index and the chosen ear's
 * curve, then renders the chart into the print bounds.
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
    /// Print element for a wide band absorbance test: the measured absorbance over frequency of
    /// the chosen ear.
    /// </summary>
    public class PrintUIWideBandAbsorbance : PrintUIWideBandBase
    {
        public PrintUIWideBandAbsorbance()
            : base("WideBandAbsorbance", Properties.Resources.Wba)
        {
        }

        public PrintUIWideBandAbsorbance(IEnumerable<ISession> sessions)
            : this()
        {
            PopulateSessions(sessions, TestType.WideBandAbsorbance);
        }

        protected override void Draw(Graphics content, Rectangle rect)
        {
            CoordinateSystem coordinateSystem;
            // The using block disposes the chart once it has been rendered.
            using (Chart chart = NewAbsorbanceChart(Properties.Resources.Wba, out coordinateSystem))
            {
                WideBandAbsorbanceTestData data = SelectedTestData as WideBandAbsorbanceTestData;
                // Without a matching test or data for that ear, no curve is added and the chart is
                // still rendered with only its axes.
                WideBandAbsorbanceTestDataLine line = data != null ? data.GetWideBandTestDataLineEarSide(ElementSettings.EarSide) : null;
                if (line != null && line.WBAResultData != null)
                    AddLine(chart, coordinateSystem, line.WBAResultData.DataList, EarColor);
                Render(chart, content, rect);
            }
        }
    }
}
