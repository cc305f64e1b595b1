namespace ZALNERO.AUD.AUDCommon
{
	/// <summary>
	/// Colour names for the masking status, as Color.FromName reads them.
	/// </summary>
	public static class MaskingStatusColorExtensions
	{
		/// <summary>
		/// Neutral is drawn black; the other members are colour names themselves.
		/// </summary>
		public static string GetColorName(this MaskingStatusColor status)
		{
			if (status == MaskingStatusColor.Neutral)
				return "Black";
			return status.ToString();
		}
	}
}
