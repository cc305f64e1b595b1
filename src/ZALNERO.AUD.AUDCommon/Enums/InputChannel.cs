namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// Shows the avalibel signal sources. For example Tone, Noise, Multitalker etc
	/// </summary>
	public enum InputChannel : int
	{
		/// <summary>
		/// Undefined is -1 while Tone is 0, so a default-initialised field reads as Tone, not
		/// Undefined.
		/// </summary>
		Undefined = -1,
		Tone = 0,
		Wable_tone = 1,
		NB = 2,
		WN = 3,
		TEN_Noise = 4,
		Mic1 = 5,
		Mic2 = 6,
		CD1 = 7,
		CD2 = 8,
		SN = 9,
		Wavefile = 10,
		Wavefile1 = 11,
		Wavefile2 = 12,
		KnasterNoise = 13,
		Mic3 = 14,
		PediatricNoise = 15,
		MonitorOnlyCD1 = 16
	}
}
