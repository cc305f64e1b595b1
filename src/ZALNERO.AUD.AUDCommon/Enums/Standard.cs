/*
 * Standard choices; Undefined at zero is the value an unset field holds.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum Standard
	{
		Undefined = 0,
		Ansi = 1,
		Ice = 2
	}
}
