using ZenveNo.IaGraph;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.TestData;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// An input/output curve (output over input level) and its gain curve, dashed, in the gain
    /// coordinate system when one is given, else in the same one. The gain curve shows when the
    /// setup shows gain values, or as SetPrintState says.
    /// </summary>
    public class TestUIInputOutput : TestUI
    {
        private readonly LineCurve gainCurve;

        public TestUIInputOutput(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart, CoordinateSystem gainCoordinateSystem)
            : base(testData, coordinateSystem, chart)
        {
            InputOutputTest inputOutputTest = testData as InputOutputTest;
            if (inputOutputTest == null)
            {
                return;
            }

            gainCurve = AddLineCurve(inputOutputTest.GainValues, gainCoordinateSystem ?? coordinateSystem, LineStyle.Dashed,
                                     testData.CurveHandleString, inputOutputTest.LabelGainCoordinates);
            TestSetupInputOutput setup = testData.Settings as TestSetupInputOutput;
            gainCurve.HideLine = testData.HideCurve || testData.HideGainCurve || setup == null || !setup.ShowGainValues;
        }

        /// <summary>
        /// Shows the output curve, the gain curve or both (hidden curves stay hidden).
        /// </summary>
        public void SetPrintState(bool printSpl, bool printGain)
        {
            curve.HideLine = testData.HideCurve || !printSpl;
            if (gainCurve != null)
            {
                gainCurve.HideLine = testData.HideCurve || testData.HideGainCurve || !printGain;
            }
        }
    }
}
