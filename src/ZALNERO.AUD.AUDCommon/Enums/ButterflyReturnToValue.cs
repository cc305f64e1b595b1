namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// The level a butterfly jump returns to; stored in the tone settings by name.
	/// </summary>
	public enum ButterflyReturnToValue : int
	{
		/// <summary>
		/// None is 0 and is the default for an unset field.
		/// </summary>
		None = 0
	}
}
