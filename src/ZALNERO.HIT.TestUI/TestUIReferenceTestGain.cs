using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// The reference and actual levels of the reference test gain.
    /// </summary>
    public class TestUIReferenceTestGain : TestUI
    {
        public TestUIReferenceTestGain(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
        }
    }
}
