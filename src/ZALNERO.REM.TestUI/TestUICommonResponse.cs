using ZenveNo.IaGraph;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// A printed response or gain curve (REUR, REOR, REIG, REOG, REUG, REAG and the other
    /// curve tests): the one curve, numbered in print order.
    /// </summary>
    public class TestUICommonResponse : TestUI
    {
        public TestUICommonResponse(ZALNERO.REM.TestData.TestData testdata, Curve curve, int printorder, bool printSPL, bool printGain)
            : base(testdata, curve)
        {
            this.printSPL = printSPL;
            this.printGain = printGain;
            InitializePrintCurve(printorder);
        }
    }
}
