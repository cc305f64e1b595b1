namespace ZALNERO.AUD.AUDCommon
{
	/// <summary>
	/// The colour a masking level is shown in, telling how well the threshold was masked.
	/// </summary>
	public enum MaskingStatusColor : int
	{
		/// <summary>
		/// Neutral is 0, so a point read without a stored status is shown in the plain colour.
		/// </summary>
		Neutral = 0,
		Green = 1,
		Yellow = 2,
		Red = 3
	}
}
