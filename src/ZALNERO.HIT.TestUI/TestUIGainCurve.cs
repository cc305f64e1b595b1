using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// The gain curve (output minus input level over frequency).
    /// </summary>
    public class TestUIGainCurve : TestUI
    {
        public TestUIGainCurve(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
        }
    }
}
