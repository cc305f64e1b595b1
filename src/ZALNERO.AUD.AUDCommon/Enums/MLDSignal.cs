namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// Enumerated for avalibel signals in MLD (masked level difference)
	/// </summary>
	public enum MLDSignal : int
	{
		/// <summary>
		/// Spi_N0 and S0_Npi are implicitly 1 and 2, so reordering renumbers them.
		/// </summary>
		Unknown = -1,
		S0_N0 = 0,
		Spi_N0,
		S0_Npi,
	}
}
