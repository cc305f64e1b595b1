using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// The battery current over frequency (mA).
    /// </summary>
    public class TestUIBatteryCurrentDrain : TestUI
    {
        public TestUIBatteryCurrentDrain(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
        }
    }
}
