using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// The noise curve of the equivalent input noise test.
    /// </summary>
    public class TestUIEquivalentNoise : TestUI
    {
        public TestUIEquivalentNoise(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
        }
    }
}
