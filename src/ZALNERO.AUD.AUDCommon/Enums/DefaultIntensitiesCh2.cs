/*
 * Channel-2 default intensity options; stored values are ordinals, not the named levels.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum DefaultIntensitiesCh2 : int
	{
		Off = 0,
		Zero = 1,
		Five = 2,
		Ten = 3
	}
}
