using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// A printed visible speech curve of the aided or the unaided ear: the average level, and as
    /// a filled band from the average up to the maximum when the curve is a filled one. The
    /// stored curves keep no colour of their own: they are drawn in the test's colour of the ear.
    /// </summary>
    public class TestUIVisibleSpeech : TestUI
    {
        private readonly bool unaided;

        public TestUIVisibleSpeech(ZALNERO.REM.TestData.TestData testdata, Curve curve, bool unaided)
            : base(testdata, curve)
        {
            this.unaided = unaided;
            UpdateCurve();
        }

        public override void UpdateCurve()
        {
            VisibleSpeechTest speech = (VisibleSpeechTest)testData;
            Color color = Color.FromArgb(testData.EarSide == EarSide.Right ? testData.Settings.ColorRight : testData.Settings.ColorLeft);
            curve.DataList = unaided ? speech.UnaidedMeasurementDataAverage : speech.AidedMeasurementDataAverage;
            FilledCurve band = curve as FilledCurve;
            if (band != null)
            {
                band.DataList2 = unaided ? speech.UnaidedMeasurementDataMax : speech.AidedMeasurementDataMax;
                band.Color2 = color;
            }
            curve.Color = color;
            curve.Hidden = testData.HideCurve;
            curve.DataChanged();
        }
    }
}
