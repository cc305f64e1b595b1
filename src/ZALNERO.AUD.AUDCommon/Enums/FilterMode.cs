/*
 * Selects one of three filter modes, stored as values 0 to 2.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum FilterMode : int
	{
		Linear = 0,
		FF_Equiv = 1,
		Non_Linear = 2
	}
}
