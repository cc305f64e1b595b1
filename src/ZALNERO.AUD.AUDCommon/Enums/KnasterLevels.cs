/*
 * Three Knaster level options stored as ordinals; Lin is zero, the default.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum KnasterLevels : int
	{
		Lin = 0,
		Minus12 = 1,
		Minus24 = 2
	}
}
