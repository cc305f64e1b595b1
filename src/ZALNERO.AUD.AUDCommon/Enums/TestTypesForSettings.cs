/*
 * Test type codes 1 to 12, with Undefined at zero as the unset default.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum TestTypesForSettings : int
	{
		Undefined = 0,
		Tone = 1,
		Speech = 2,
		MLD = 3,
		Weber = 4,
		SISI = 5,
		HLS = 6,
		MHA = 7,
		Knaster = 8,
		QuickSIN = 9,
		ExtendedRange = 10,
        toneDecay=11,
		HughsonWestlake=12
	}
}
