/*
 * Draws one chart with an example absorbance curve for each value of WBAExampleCondition, then the
 * measured curve of the chosen ear from the test picked by index. The constructor collects
 * absorbance tests through the base class, and the example points and colours come from the
 * WBAExampleDataHolder instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Print element with the example absorbance curves of typical middle ear conditions, each in
    /// its colour, over the measured absorbance of the chosen ear.
    /// </summary>
    public class PrintUIWideBandAbsorbanceExamples : PrintUIWideBandBase
    {
        public PrintUIWideBandAbsorbanceExamples()
            : base("WideBandAbsorbanceExamples", Properties.Resources.WbaExamples)
        {
        }

        public PrintUIWideBandAbsorbanceExamples(IEnumerable<ISession> sessions)
            : this()
        {
            PopulateSessions(sessions, TestType.WideBandAbsorbance);
        }

        protected override void Draw(Graphics content, Rectangle rect)
        {
            CoordinateSystem coordinateSystem;
            using (Chart chart = NewAbsorbanceChart(Properties.Resources.WbaExamples, out coordinateSystem))
            {
                WBAExampleDataHolder examples = WBAExampleDataHolder.Instance();
                // Enum.GetValues yields the conditions in ascending value order, and a condition
                // with no example points adds no curve.
                foreach (WBAExampleCondition condition in Enum.GetValues(typeof(WBAExampleCondition)))
                {
                    List<XYPoint> points = examples.GetExampleData(condition);
                    // Example curves are narrowed to width 1 so they stay thinner than the
                    // measured curve, which keeps AddLine's width 2.
                    if (points.Count > 0)
                        AddLine(chart, coordinateSystem, points, examples.ExampleColor(condition)).LineWidth = 1;
                }
                // The measured curve is added after the examples, and without test data for the
                // ear only the examples appear.
                WideBandAbsorbanceTestData data = SelectedTestData as WideBandAbsorbanceTestData;
                WideBandAbsorbanceTestDataLine line = data != null ? data.GetWideBandTestDataLineEarSide(ElementSettings.EarSide) : null;
                if (line != null && line.WBAResultData != null)
                    AddLine(chart, coordinateSystem, line.WBAResultData.DataList, EarColor);
                Render(chart, content, rect);
            }
        }
    }
}
