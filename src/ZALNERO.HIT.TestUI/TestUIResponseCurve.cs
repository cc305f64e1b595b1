using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.HitRemCommon.PercentileAnalysis.UI;
using ZenveNo.IaGraph;
using ZALNERO.HIT.TestData;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// A response curve: the output SPL, its gain (dashed) and, when the measurement was analysed
    /// in percentiles, the percentile band of the measured speech.
    /// </summary>
    public class TestUIResponseCurve : TestUI
    {
        private readonly LineCurve gainCurve;
        private readonly PercentileAnalysisOverlay percentileOverlay;

        public TestUIResponseCurve(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart, FilledCurveExtendedManager filledCurveManager)
            : base(testData, coordinateSystem, chart)
        {
            ResponseCurveTest responseTest = testData as ResponseCurveTest;
            if (responseTest == null)
            {
                return;
            }

            gainCurve = AddLineCurve(responseTest.GainValues, coordinateSystem, LineStyle.Dashed, testData.CurveHandleString, responseTest.LabelGainCoordinates);
            gainCurve.HideLine = testData.HideCurve || testData.HideGainCurve;

            if (HasPercentileCurves(responseTest.PercentileAnalysisData.DataMeasurement))
            {
                // The band is drawn in the curve's colour.
                responseTest.PercentileAnalysisData.CurveColor = testData.CurveColor;
                percentileOverlay = new PercentileAnalysisOverlay(responseTest.PercentileAnalysisData, PercentileAnalysisOverlay.ViewType.Measurement);
                percentileOverlay.SetupForPrint = true;
                percentileOverlay.Attach(chart, coordinateSystem, filledCurveManager);
            }
        }

        /// <summary>
        /// Shows the SPL curve, the gain curve or both (hidden curves stay hidden).
        /// </summary>
        public void SetPrintState(bool printSpl, bool printGain)
        {
            curve.HideLine = testData.HideCurve || !printSpl;
            if (gainCurve != null)
            {
                gainCurve.HideLine = testData.HideCurve || testData.HideGainCurve || !printGain;
            }
        }

        private static bool HasPercentileCurves(PercentileAnalysisDataSingle data)
        {
            foreach (IList<XYPoint> percentileCurve in data.PercentileAnalysisList)
            {
                if (percentileCurve.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
