using System.Collections.Generic;
using ZenveNo.IaGraph;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// A printed RECD: the measured difference, numbered in print order, and the predicted curve
    /// when the test shows it.
    /// </summary>
    public class TestUIRECD : TestUI
    {
        private readonly List<Curve> additionalCurves = new List<Curve>();

        public TestUIRECD(ZALNERO.REM.TestData.TestData testdata, Curve curve, int printorder)
            : base(testdata, curve)
        {
            InitializePrintCurve(printorder);
            RECDTest recd = (RECDTest)testdata;
            if (recd.ShowPredictedCurve && recd.PredictedCurve.Count > 0)
            {
                additionalCurves.Add(AddLineCurve(recd.PredictedCurve, REMCommon.Properties.Resource.textPredicted));
            }
        }

        public override Curve[] GetAdditionalCurves()
        {
            return additionalCurves.ToArray();
        }
    }
}
