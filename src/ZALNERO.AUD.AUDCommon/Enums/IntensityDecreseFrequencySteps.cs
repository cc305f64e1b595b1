/*
 * Step sizes; each value equals its named number, Off being 0.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum IntensityDecreseFrequencySteps : int
	{
		Off = 0, 
		Five=5,
		Ten=10,
		Fifteen=15,
		Twenty=20,
		TwentyFive=25,
		Thirty=30,
		ThirtyFive=35,
		Fourty=40
	}
}
