namespace ZALNERO.AUD.AUDCommon.Enums
{
	using System;
	
	/// <summary>
	/// Enumerated for indicating response from the test person
	/// </summary>
	[Flags]
	public enum PatientResponse : int
	{
		/// <summary>
		/// Flags: Both equals Left | Right (1 | 2 = 3), so test single sides with HasFlag.
		/// </summary>
		None = 0,
		Left = 1,
		Right = 2,
		Both = 3
	}
}
