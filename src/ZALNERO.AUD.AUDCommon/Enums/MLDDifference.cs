/*
 * Two MLD difference choices with implicit values 0 and 1 in declaration order.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum MLDDifference : int
	{
		S0_N_pi,
		S0_S_pi
	}
}
