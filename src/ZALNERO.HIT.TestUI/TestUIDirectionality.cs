using ZenveNo.IaGraph;
using ZALNERO.HIT.TestData;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// A directionality test: the difference curve in its own coordinate system, and the two
    /// measured curves (dotted and dashed) in the response or gain coordinate system.
    /// </summary>
    public class TestUIDirectionality : TestUI
    {
        public TestUIDirectionality(HitTestData testData, CoordinateSystem differenceCoordinateSystem, CoordinateSystem curvesCoordinateSystem, Chart chart)
            : base(testData, differenceCoordinateSystem, chart)
        {
            DirectionalityTest directionalityTest = testData as DirectionalityTest;
            if (directionalityTest == null)
            {
                return;
            }

            AddLineCurve(directionalityTest.LeftMeasurements, curvesCoordinateSystem, LineStyle.Dotted, null, testData.LabelCoordinates).HideLine = testData.HideCurve;
            AddLineCurve(directionalityTest.RightMeasurements, curvesCoordinateSystem, LineStyle.Dashed, null, testData.LabelCoordinates).HideLine = testData.HideCurve;
        }
    }
}
