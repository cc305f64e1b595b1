/*
 * Three jump strategy choices, with None at zero as the default.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum JumpStrategy : int
	{
		None = 0,
		Butterfly = 1,
		Bottom = 2
	}
}
