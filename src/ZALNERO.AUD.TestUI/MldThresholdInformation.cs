using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.TestUI
{
	/// <summary>
	/// A fixed description of an MLD threshold: both ears, BC, unaided, heard, masked and
	/// BSA-masked, HL. The speech type is Undefined, and the properties have no setters, so
	/// it cannot change.
	/// </summary>
	public class MldThresholdInformation : ZenveNo.GeneralSuiteAndModuleInterface.IThresholdInfo
    {
		#region IThresholdInfo Members

		public TestType TestType
		{
			get { return TestType.MLD; }
		}

		public EarSide EarSide
		{
			get { return EarSide.Both; }
		}

		public ConductionTypes Conduction
		{
			get { return ConductionTypes.BC; }
		}

		public THCondidtion IsAided
		{
			get { return THCondidtion.Unaided; }
		}

		public ThresholdStatus HeardStatus
		{
			get { return ThresholdStatus.Heard; }
		}

		public bool IsMasked
		{
			get { return true; }
		}

        public bool IsBSAMasked
        {
            get { return true; }
        }

        public SpeechMeasurementTypes SpeechMeasurementType {
            get { return SpeechMeasurementTypes.Undefined; }
        }

		public SubMeasurementTypes SubMeasurementType
		{
			get { return SubMeasurementTypes.HL; }
		}

		#endregion
	}
}
