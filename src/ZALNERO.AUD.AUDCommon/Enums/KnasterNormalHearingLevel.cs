/*
 * Knaster normal hearing levels 50 to 80 dB, stored as ordinals 0 to 6.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum KnasterNormalHearingLevel : int
	{
		Fifty_dB = 0,
		FiftyFive_dB = 1,
		Sixty_dB = 2,
		SixtyFive_dB = 3,
		Seventy_dB = 4,
		SeventyFive_dB = 5,
		Eighty_dB = 6
	}
}
