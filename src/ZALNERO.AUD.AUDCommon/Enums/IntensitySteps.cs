/*
 * Intensity step sizes as ordinals 0 to 2, not the dB amounts.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum IntensitySteps : int
	{ 
		One_dB=0,
		Two_dB=1,
		Five_dB=2
	}
}
