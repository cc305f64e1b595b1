using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// A printed input/output curve (output level over input level), numbered in print order.
    /// </summary>
    public class TestUIInputOutPut : TestUI
    {
        public TestUIInputOutPut(ZALNERO.REM.TestData.TestData testdata, Curve curve, int printorder, bool printSPL, bool printGain)
            : base(testdata, curve)
        {
            this.printSPL = printSPL;
            this.printGain = printGain;
            InitializePrintCurve(printorder);
        }

        /// <summary>
        /// Always the output levels: the axes are input and output level, also in a gain view.
        /// </summary>
        protected override IList<XYPoint> CurveData
        {
            get { return testData.MeasurementData; }
        }
    }
}
