/*
 * A changeable IThresholdInfo: the constructor stores every value it is given, and each interface
 * property reads or overwrites exactly one backing field with no checks. A caller can therefore
 * build one threshold description and change any part of it later.
 */
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDTestUIPrint.Data
{
	internal class ThresHoldInfo : ZenveNo.GeneralSuiteAndModuleInterface.IThresholdInfo
    {
        private TestType testType;
		private EarSide earSide;
        private ConductionTypes conductionType;
		private SubMeasurementTypes measurement;
        private SpeechMeasurementTypes speechmeasurementtype;
        private THCondidtion isAided;
		private ThresholdStatus thresholdStatus;
		private bool isMasked;
        private bool asBSA;
        
		#region Constructor

        /// <summary>
        /// Each argument goes into exactly one field. asBSA, measurement and speechmeasurementtype
        /// share their field names, so they are assigned through this.
        /// </summary>
        public ThresHoldInfo(TestType type, EarSide side, ConductionTypes conduction, SubMeasurementTypes measurement, SpeechMeasurementTypes speechmeasurementtype, THCondidtion aided, ThresholdStatus status, bool masked, bool asBSA)
		{
			testType = type;
			earSide = side;
			conductionType = conduction;
			isAided = aided;
			thresholdStatus = status;
			isMasked = masked;
		    this.asBSA = asBSA;
			this.measurement = measurement;
		    this.speechmeasurementtype = speechmeasurementtype;
		}

		#endregion

		#region IThresholdInfo Members

		public TestType TestType
		{
			get {
				return testType;
			}
			set { testType = value; }
		}

		public EarSide EarSide
		{
			get {
				return earSide;
			}
			set { earSide = value; }
		}

		public ConductionTypes Conduction
		{
			get {
				return conductionType;
			}
			set { conductionType = value; }
		}

		public SubMeasurementTypes SubMeasurementType
		{
			get {
				return measurement;
			}
			set { measurement = value; }
		}

        public SpeechMeasurementTypes SpeechMeasurementType
        {
            get {
                return speechmeasurementtype;
            }
            set { speechmeasurementtype = value; }
        }

		public THCondidtion IsAided
		{
			get {
				return isAided;
			}
			set { isAided = value; }
		}

		/// <summary>
		/// Exposes the status passed to the constructor, which is stored in the field
		/// thresholdStatus under a different name.
		/// </summary>
		public ThresholdStatus HeardStatus
		{
			get {
				return thresholdStatus;
			}
			set { thresholdStatus = value; }
		}

		public bool IsMasked
		{
			get {
				return isMasked;
			}
			set { isMasked = value; }
		}

		/// <summary>
		/// Kept apart from IsMasked; the two flags are set and read independently of each other.
		/// </summary>
		public bool IsBSAMasked
		{
			get {
				return asBSA;
			}
			set { asBSA = value; }
		}

		#endregion
	}
}
