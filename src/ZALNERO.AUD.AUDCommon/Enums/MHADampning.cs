/*
 * MHADampning options from None to Twentyfour, stored as ordinals 0 to 4.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum MHADampning : int
	{ 
		None=0,
		Six=1,
		Twelve=2,
		Eighteen=3,
		Twentyfour=4,
	}
}
