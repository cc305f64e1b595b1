namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// Unique message id:s for messages transmitted in the system
	/// </summary>
	public enum MessageId : int
	{
		/// <summary>
		/// Undefined is 0 and marks an unset message.
		/// </summary>
		Undefined = 0,
		TenNotAvailebel = 1,
		NoDataAvailebel = 2
	}
}
