using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// A test drawn as its measured curve only.
    /// </summary>
    public class TestUICommon : TestUI
    {
        public TestUICommon(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
        }
    }
}
