namespace ZALNERO.AUD.AUDCommon.Enums
{
	using System;

	/// <summary>
	/// The kinds of tests a printed audiogram element shows; several can be combined.
	/// </summary>
	[Flags]
	public enum AUDTestType : int
	{
		/// <summary>
		/// Flags: each type is a single bit and None clears all.
		/// </summary>
		None = 0,
		Pure = 1,
		HighFrequency = 2,
		EHF = 4,
		SpeechIntelligibility = 8
	}
}
