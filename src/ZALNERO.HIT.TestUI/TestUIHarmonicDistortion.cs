/*
 * Marks the harmonic distortion results of one test as single points at the test frequency, each
 * with its own marker shape. The base constructor first draws the measured curve. Each measured
 * value then becomes a one-point curve of its own, in the test's colour and hidden with it.
 */
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.HIT.TestData;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// A harmonic distortion result: the total, 2nd and 3rd harmonic distortion (percent) at the
    /// test frequency as points.
    /// </summary>
    public class TestUIHarmonicDistortion : TestUI
    {
        public TestUIHarmonicDistortion(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
            HarmonicDistortionTest distortionTest = testData as HarmonicDistortionTest;
            // With no positive test frequency there is no x position for the points, so none is
            // added.
            if (distortionTest == null || distortionTest.Frequency <= 0)
            {
                return;
            }

            // Values below zero are "not measured".
            AddMeasured(distortionTest.Frequency, distortionTest.HarmonicDistortion, PointType.FilledCircle);
            AddMeasured(distortionTest.Frequency, distortionTest.HarmonicDistortion_2, PointType.FilledTriangleUp);
            AddMeasured(distortionTest.Frequency, distortionTest.HarmonicDistortion_3, PointType.FilledTriangleDown);
        }

        /// <summary>
        /// A value of zero still counts as measured, so a distortion of 0 gives a point at
        /// (frequency, 0); only negative values are skipped.
        /// </summary>
        private void AddMeasured(double frequency, double distortion, PointType pointType)
        {
            if (distortion >= 0)
            {
                AddPoints(new List<XYPoint> { new XYPoint(frequency, distortion) }, pointType);
            }
        }
    }
}
