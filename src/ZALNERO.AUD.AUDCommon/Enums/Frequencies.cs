namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// Represents the displayed freqauencies compared to the valid test frequencies
	/// </summary>
	public enum Frequencies : int
	{
		/// <summary>
		/// Zero selects the displayed set, so an unset value picks displayed rather than valid test
		/// frequencies.
		/// </summary>
		DisplayedFrequencies = 0,
		ValidTestFrequencies = 1
	}
}
