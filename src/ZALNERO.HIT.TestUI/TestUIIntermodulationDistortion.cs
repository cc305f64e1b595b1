using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.HIT.TestData;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// An intermodulation distortion result: the total distortion (percent) at the test frequency
    /// as a point.
    /// </summary>
    public class TestUIIntermodulationDistortion : TestUI
    {
        public TestUIIntermodulationDistortion(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
            IntermodulationDistortionTest distortionTest = testData as IntermodulationDistortionTest;
            // A negative distortion is "not measured".
            if (distortionTest == null || distortionTest.Frequency <= 0 || distortionTest.DistortionTotal < 0)
            {
                return;
            }

            AddPoints(new List<XYPoint> { new XYPoint(distortionTest.Frequency, distortionTest.DistortionTotal) }, PointType.FilledSquare);
        }
    }
}
