/*
 * Draws one attack and recovery recording. The base constructor adds the output-level curve and
 * its label. This constructor then adds the reference and gain curves as further lines in the same
 * colour and coordinate system, skipping either one when it has no points. Both extra curves
 * follow the test's hide flag, and the gain curve also follows the hidden-gain flag.
 */
using ZenveNo.IaGraph;
using ZALNERO.HIT.TestData;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// An attack and recovery recording: the output level over time, and the input (reference,
    /// dotted) and gain (dashed) curves when they were recorded.
    /// </summary>
    public class TestUIAttackRecoveryTime : TestUI
    {
        public TestUIAttackRecoveryTime(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
            : base(testData, coordinateSystem, chart)
        {
            // Data of any other test type keeps only the base curve.
            AttackRecoveryTest attackRecoveryTest = testData as AttackRecoveryTest;
            if (attackRecoveryTest == null)
            {
                return;
            }

            if (attackRecoveryTest.ReferenceMeasurements.Count > 0)
            {
                // The reference line gets its own label text and stored label position; with a
                // stored position of (0,0), ShowLabel puts the label at the last reference point.
                AddLineCurve(attackRecoveryTest.ReferenceMeasurements, coordinateSystem, LineStyle.Dotted,
                             attackRecoveryTest.CurveHandleStringReference, attackRecoveryTest.LabelCoordinatesReference).HideLine = testData.HideCurve;
            }
            if (attackRecoveryTest.GainMeasurements.Count > 0)
            {
                AddLineCurve(attackRecoveryTest.GainMeasurements, coordinateSystem, LineStyle.Dashed,
                             attackRecoveryTest.CurveHandleStringGain, attackRecoveryTest.LabelCoordinatesGain).HideLine = testData.HideCurve || testData.HideGainCurve;
            }
        }
    }
}
