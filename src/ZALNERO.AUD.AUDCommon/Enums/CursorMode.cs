namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// Enumerated type for expressing mode of the audiometer cursor
	///	Automatic This mode is when the cursor is for determining the threshold automatically.
	///	Manual This mode is when the cursor is for determining the threshold manually.
	///	MouseOperatedTesting This mode is when the cursor is for determining the threshold automatically, but the operator is using the mouse for the determination instead of the response key.
	///	Undefined The cursor mode is undefined, this is used for the formation of the data of the threshold.
	/// </summary>
	public enum CursorMode : int
	{
		/// <summary>
		/// Automatic is 0, so an unset int field defaults to Automatic rather than Undefined, which
		/// is -1.
		/// </summary>
		Automatic = 0,
		Manual = 1,
		MouseOperatedTesting = 2,
		Undefined = -1
	}
}
