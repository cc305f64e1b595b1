namespace ZALNERO.AUD.AUDCommon.Enums
{
	using System;
	
	/// <summary>
	/// Selects what kinds of Masking that shall ba used
	/// </summary>
	[Flags]
	public enum Masking : int 
	{
		/// <summary>
		/// Flags: each kind is a single bit, so kinds combine with OR; AC | BC is 3 and None clears
		/// all.
		/// </summary>
		None = 0,
		AC = 1,
		BC = 2,
		FF = 4,
        IP = 8,
		TotalNoiseMasking = 16,
		PureToneMasking = 32,
		InterauralIntensityDifferenceMasking = 64,
		SpeechMasking = 128
	}
}
