/*
 * Builds an immutable IThresholdInfo descriptor from a measurement and one of its points, or from
 * explicit values. Each constructor fills only some of the fields, and the rest keep the
 * Undefined, None or false defaults declared below. The tone constructor holds the most logic: it
 * picks the masked or unmasked status, can invert the masked flag for BSA, and derives IsBSAMasked
 * by comparing the point's two intensities. The read-only properties return the stored fields, and
 * no member changes them after construction.
 */
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.ThresholdInformation
{
    public class ThresholdInformation:ZenveNo.GeneralSuiteAndModuleInterface.IThresholdInfo
    {
        /// <summary>
        /// These defaults are what callers see for any field a constructor skips. For example, the
        /// SubMeasurementTypes constructors leave IsMasked false and IsAided Undefined.
        /// </summary>
        TestType testtype = TestType.Undefined;
        EarSide earside = EarSide.Undefined;
        ConductionTypes conduction = ConductionTypes.None;
        SpeechMeasurementTypes speechmeasurementtype = SpeechMeasurementTypes.Undefined;
        SubMeasurementTypes subMeasurementType = SubMeasurementTypes.Undefined;
        THCondidtion conditionAided = THCondidtion.Undefined;
        ThresholdStatus thresholdStatus = ThresholdStatus.Undefined;
        bool masked = false;
        bool maskedBSA = false;
        
        /// <summary>
        /// Sets the test to MLD, both ears and air conduction. The status stays Undefined and the
        /// speech type stays Undefined.
        /// </summary>
        public ThresholdInformation(MLDData mldData)
        {
            testtype = TestType.MLD;
            earside = EarSide.Both;
            conduction = ConductionTypes.AC;
        }
        /// <summary>
        /// The heard status comes from the speech point, while the masked flag comes from the
        /// caller and is not read from the data.
        /// </summary>
        public ThresholdInformation(SpeechData td, SpeechPoint tp, bool bMasked)
        {
            testtype = td.TestType;
            earside = td.EarSide;
            conduction = td.Conduction;
            speechmeasurementtype = td.Measurementtype;
            // An Undefined speech measurement type is reported as WR1, so callers never see
            // Undefined from this constructor.
            if (speechmeasurementtype == SpeechMeasurementTypes.Undefined)
            {
                speechmeasurementtype = SpeechMeasurementTypes.WR1;
            }
            subMeasurementType = td.SubMeasurementType;
            conditionAided = td.THCondition;
            thresholdStatus = tp.Status;
            masked = bMasked;
        }
        /// <summary>
        /// Passes false for useBSA, so the BSA branch never runs and IsBSAMasked ends up false.
        /// </summary>
        public ThresholdInformation(ToneData td, TonePoint tp, bool bMasked)
            :this (td, tp, bMasked, false)
        {}
        public ThresholdInformation(ToneData td, TonePoint tp, bool bMasked, bool useBSA)
        {
            testtype = td.TestType;
            earside = td.Earside;
            conduction = td.Conduction;
            // Bone conduction turns off BSA handling whatever the caller passed. For BC data the
            // masked flag is therefore never inverted, and IsBSAMasked is false.
            if (conduction == ConductionTypes.BC)
	        {
                if (useBSA)
                {
                    useBSA = false;
                }
	        }

            subMeasurementType = td.SubMeasurementtype;
            conditionAided = td.THCondition;
            masked = bMasked;
            // The status is read while masked still equals bMasked. If the BSA step below then
            // inverts masked, HeardStatus still reflects the masking the caller asked for.
            thresholdStatus = masked ? tp.MaskedThresholdStatus : tp.UmaskedThresholdStatus;

            //to get the Opposit side BSA threshold....
            if (useBSA)
            {
                // Both alternatives require HasMaskedThreshold, so the test reduces to that one
                // property. For example, with bMasked false and a masked threshold present,
                // IsMasked becomes true while HeardStatus remains the unmasked status.
                if ( tp.HasMaskedThreshold && tp.HasUnmaskedThreshold || 
                    tp.HasMaskedThreshold && !tp.HasUnmaskedThreshold)
                {
                    masked = !masked;
                }
            }


            // This is true only when BSA is still enabled and the unmasked intensity equals the
            // masked threshold intensity. With 40 and 40 it is true; with 40 and 55 it is false.
            maskedBSA = (tp.UnmaskedIntensity != tp.MaskedThersholdIntensity
                                       ? false : useBSA);
        }



         

        /// <summary>
        /// Conduction is always BC. The ear side is derived from where the tone was heard, not
        /// taken from the WeberData.
        /// </summary>
        public ThresholdInformation(WeberData weberData, WeberPoint weberPoint)
        {
            testtype = weberData.TestType;
            // Every status except HeardLeft maps to the right ear; a status with no case leaves the
            // ear as Undefined.
            switch (weberPoint.Status)
            {
                case ThresholdStatus.HeardRight:
                    earside = EarSide.Right;
                    break;
                case ThresholdStatus.HeardCenter:
                    earside = EarSide.Right;
                    thresholdStatus = ThresholdStatus.HeardCenter;
                    break;
                case ThresholdStatus.NotHeard:
                    earside = EarSide.Right;
                    break;
                case ThresholdStatus.NoReaction:
                    earside = EarSide.Right;
                    break;
                case ThresholdStatus.HeardLeft:
                    earside = EarSide.Left;
                    break;
            }
            // This overwrites the status set in the HeardCenter case, so the stored status is
            // always the point's own status.
            thresholdStatus = weberPoint.Status;
            conduction = ConductionTypes.BC;
        }
        /// <summary>
        /// for undefined type or conduction => ConductionType.AC
        /// </summary>
        public ThresholdInformation(SubMeasurementTypes subMeasurementType, EarSide earSide, TestType testType)
        {
            testtype = testType;
            earside = earSide;
            this.subMeasurementType = subMeasurementType;
            conduction = ConductionTypes.AC;
            thresholdStatus = ThresholdStatus.Undefined;
        }
        /// <summary>
        /// Same as the constructor above, except that the conduction comes from the caller instead
        /// of being fixed to AC.
        /// </summary>
        public ThresholdInformation(SubMeasurementTypes subMeasurementType, EarSide earSide, TestType testType, ConductionTypes conductionType)
            
        {
            testtype = testType;
            earside = earSide;
            this.subMeasurementType = subMeasurementType;
            conduction = conductionType;
            thresholdStatus = ThresholdStatus.Undefined;
        }
        /// <summary>
        /// Apart from the measurement-based constructors, this is the only one that sets the status
        /// and masked flag explicitly. The speech type and aided condition keep their defaults.
        /// </summary>
        public ThresholdInformation(SubMeasurementTypes subMeasurementType, EarSide earSide, TestType testType,
                                ConductionTypes conductionType, ThresholdStatus thresholdStatus, bool bMasked)
        {
            testtype = testType;
            earside = earSide;
            this.subMeasurementType = subMeasurementType;
            conduction = conductionType;
            this.thresholdStatus = thresholdStatus;
            masked = bMasked;
        }
        /// <summary>
        /// Conduction is fixed to AC and the status is left Undefined.
        /// </summary>
        public ThresholdInformation(SpeechMeasurementTypes speechMeasurementType, SubMeasurementTypes subMeasurementType, EarSide earSide, TestType testType)
        {
            testtype = testType;
            earside = earSide;
            speechmeasurementtype = speechMeasurementType;
            this.subMeasurementType = subMeasurementType;
            conduction = ConductionTypes.AC;
            thresholdStatus = ThresholdStatus.Undefined;
        }
        #region IThresholdInfo Members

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
            get { return speechmeasurementtype; }
        }
        public SubMeasurementTypes SubMeasurementType
        {
            get { return subMeasurementType; }
        }
        /// <summary>
        /// Despite the name, this returns the aided condition enum rather than a bool.
        /// </summary>
        public THCondidtion IsAided
        {
            get { return conditionAided; }
        }
        public ThresholdStatus HeardStatus
        {
            get { return thresholdStatus; }
        }

        /// <summary>
        /// For tone data with BSA enabled this can differ from the bMasked argument, because the
        /// constructor may have inverted it.
        /// </summary>
        public bool IsMasked
        {
            get { return masked; }
        }
        public bool IsBSAMasked
        {
            get { return maskedBSA; }
        }
        #endregion
    }

}
