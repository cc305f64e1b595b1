using System.Collections.Generic;
using System.Drawing;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Print element for the absorbance surface of a wide band tympanometry test (absorbance over
    /// frequency and pressure) of the chosen ear. The 3D view is a WPF chart, so the page draws
    /// the surface as absorbance curves over frequency, one per pressure step; seen from the
    /// screen angle every 4th step is drawn, from the isometric angle every step, shaded from
    /// the lowest to the highest pressure.
    /// </summary>
    public class PrintUIWideBandTymp3D : PrintUIWideBandBase
    {
        private const string selectViewAngle = "SelectViewAngle";

        public PrintUIWideBandTymp3D()
            : base("WideBandTymp3D", Properties.Resources.Wbt3d,
                   new PageElementType(selectViewAngle, Properties.Resources.SelectViewAngle, false))
        {
        }

        public PrintUIWideBandTymp3D(IEnumerable<ISession> sessions)
            : this()
        {
            PopulateSessions(sessions, TestType.WideBandTympanometry);
        }

        /// <summary>
        /// The view angle entry switches between the screen and the isometric angle.
        /// </summary>
        protected override bool OnPrintType(string name)
        {
            if (name != selectViewAngle)
                return false;
            ElementSettings.ViewAngle = ElementSettings.ViewAngle == ViewAngle.Isometric ? ViewAngle.Screen : ViewAngle.Isometric;
            SetData();
            return true;
        }

        protected override void Draw(Graphics content, Rectangle rect)
        {
            WideBandTympTestDataMatrix run = SelectedTympRun;
            CoordinateSystem coordinateSystem;
            using (Chart chart = NewAbsorbanceChart(Properties.Resources.Wbt3d, out coordinateSystem))
            {
                if (run != null && run.Absorbances.Count > 0)
                {
                    int step = ElementSettings.ViewAngle == ViewAngle.Isometric ? 1 : 4;
                    int count = run.Absorbances.Count;
                    for (int p = 0; p < count; p += step)
                    {
                        List<XYPoint> points = new List<XYPoint>();
                        for (int f = 0; f < run.Frequencies.Count; f++)
                            points.Add(new XYPoint(run.Frequencies[f], run.Absorbance(p, f)));
                        int shade = count > 1 ? 200 * p / (count - 1) : 0;
                        Color color = Color.FromArgb(255 - shade / 2, EarColor);
                        AddLine(chart, coordinateSystem, points, color).LineWidth = 1;
                    }
                }
                Render(chart, content, rect);
            }
        }
    }
}
