/*
 * MHA level options stored as ordinals 0 to 4; Lin at zero is default.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum MHALevels : int
	{ 
		Lin=0,
		Minus6=1,
		Minus12=2,
		Minus18=3,
        MinusHFE=4
	}
}
