/*
 * Levels from -10 to 70 in fives, each valued as named.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum IntensityLevels : int
	{
		Off = -1000,
		MinusTen=-10,
		MinusFive=-5,
		/// <summary>
		/// An unset field defaults to Zero, not Off.
		/// </summary>
		Zero=0,
		Five=5,
		Ten=10,
		Fifteen=15,
		Twenty=20,
		TwentyFive=25,
		Thirty=30,
		ThirtyFive=35,
		Fourty=40,
		FourtyFive=45,
		Fifty=50,
		FiftyFive=55,
		Sixty=60,
		SixtyFive=65,
		Seventy=70
	}
}
