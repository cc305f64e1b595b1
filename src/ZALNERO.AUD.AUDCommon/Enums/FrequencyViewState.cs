/*
 * Frequency view states; Unknown at zero is what an unset field holds.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum FrequencyViewState : int
	{
		Unknown = 0,
		Normal = 1,
		HighFrequency = 2,
		HighFrequencyZoom = 3
	}
}
