namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// How masking is handled; StateNormal means the mode follows the masking help and auto
	/// masking switches.
	/// </summary>
	public enum MaskingOverrideType : int
	{
		StateNormal = 0,
		ManualMasking = 1,
		HelpMasking = 2,
		AutomaticInsertEarPhonesMasking = 3
	}
}
