using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// The delay of the hearing aid over frequency.
    /// </summary>
    public class TestUIDelay : TestUI
    {
        public TestUIDelay(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
        }
    }
}
