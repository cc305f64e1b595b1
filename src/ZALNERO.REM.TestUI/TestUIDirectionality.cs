using System.Collections.Generic;
using ZenveNo.IaGraph;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// A printed directionality test: the difference curve, numbered in print order, with the
    /// front and back speaker curves.
    /// </summary>
    public class TestUIDirectionality : TestUI
    {
        private readonly List<Curve> additionalCurves = new List<Curve>();

        public TestUIDirectionality(ZALNERO.REM.TestData.TestData testdata, Curve curve, int printorder)
            : base(testdata, curve)
        {
            InitializePrintCurve(printorder);
            DirectionalityTest directionality = (DirectionalityTest)testdata;
            additionalCurves.Add(AddLineCurve(directionality.MeasurementDataFront, REMCommon.Properties.Resource.textFrontShort));
            additionalCurves.Add(AddLineCurve(directionality.MeasurementDataBack, REMCommon.Properties.Resource.textBackShort));
        }

        public override Curve[] GetAdditionalCurves()
        {
            return additionalCurves.ToArray();
        }
    }
}
