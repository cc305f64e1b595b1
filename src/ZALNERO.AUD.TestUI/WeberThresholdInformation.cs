/*
 * Turns one Weber test point into a read-only IThresholdInfo for symbol lookup and reporting. The
 * constructor takes the test type from the WeberData, fixes conduction to AC and sub-measurement
 * to HL, and maps the point's status to ear side, aided condition and reported status. Every
 * property only returns these stored values or constants: the speech measurement type is always
 * Undefined and both masking flags are always false.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZALNERO.AUD.AUDData;


namespace ZALNERO.AUD.TestUI
{
    public class WeberThresholdInformation : IThresholdInfo
    {
        /// <summary>
        /// Has no initializer, so when the point's status matches none of the switch cases it stays
        /// at the enum's zero value.
        /// </summary>
        EarSide earside;
        /// <summary>
        /// These defaults are what the properties report for any field the constructor does not
        /// assign.
        /// </summary>
        TestType testtype = TestType.Undefined;
        ConductionTypes conduction = ConductionTypes.None;
        SubMeasurementTypes measurement = SubMeasurementTypes.Undefined;
        THCondidtion conditionAided = THCondidtion.Undefined;
        ThresholdStatus status = ThresholdStatus.Undefined;

        public WeberThresholdInformation(WeberData td, WeberPoint tp)
        {
            // Both arguments are dereferenced, so neither may be null.
            testtype = td.TestType;
            conduction = ConductionTypes.AC;
            measurement = SubMeasurementTypes.HL;

            // Each of the five handled statuses sets the ear side to Both and the condition to
            // Unaided; any other status leaves the ear side at its zero value and the condition
            // and status Undefined.
            switch (tp.Status)
            {
                case ThresholdStatus.HeardCenter:
                        earside = EarSide.Both;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.HeardCenter;
                        break;
                case ThresholdStatus.HeardLeft:
                        earside = EarSide.Both;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.HeardLeft;
                        break;
                case ThresholdStatus.HeardRight:
                        earside = EarSide.Both;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.HeardRight;
                        break;
                case ThresholdStatus.NoReaction:
                        earside = EarSide.Both;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.NoReaction;
                        break;
                case ThresholdStatus.NotHeard:
                        earside = EarSide.Both;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.Heard;
                        break;
            }
        }

        public TestType TestType
        {
            get { return testtype; }
        }

        public EarSide EarSide
        {
            get { return earside; }
        }

        public ConductionTypes Conduction
        {
            get { return conduction; }
        }

        public SpeechMeasurementTypes SpeechMeasurementType
        {
            get { return SpeechMeasurementTypes.Undefined; }
        }

        public SubMeasurementTypes SubMeasurementType
        {
            get { return measurement; }
        }

        /// <summary>
        /// Reports Unaided for the five handled statuses and Undefined for any other.
        /// </summary>
        public THCondidtion IsAided
        {
            get { return conditionAided; }
        }

        public ThresholdStatus HeardStatus
        {
            get { return status; }
        }

        public bool IsMasked
        {
            get { return false; }
        }

        public bool IsBSAMasked
        {
            get { return false; }
        }
    }
}
