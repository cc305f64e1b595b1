/*
 * Octave-fraction resolutions, finest first; ordinal 0 is 1/24 octave, 4 is 1/2.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum MultiFrequencyResolution : int
	{ 
		Octave_1_24=0,
		Octave_1_12=1,
		Octave_1_6=2,
		Octave_1_3=3,
		Octave_1_2=4
	}
}
