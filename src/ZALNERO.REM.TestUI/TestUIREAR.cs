using ZenveNo.IaGraph;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// A printed REAR curve, numbered in print order; it can be shown in dB HL (ShowAsHL).
    /// </summary>
    public class TestUIREAR : TestUI
    {
        /// <param name="filledCurveExtendedManager">The chart's manager of shaded areas; a REAR
        /// curve adds none to it.</param>
        public TestUIREAR(ZALNERO.REM.TestData.TestData testdata, Curve curve, int printorder, bool printSPL, bool printGain, FilledCurveExtendedManager filledCurveExtendedManager)
            : base(testdata, curve)
        {
            this.printSPL = printSPL;
            this.printGain = printGain;
            InitializePrintCurve(printorder);
        }
    }
}
