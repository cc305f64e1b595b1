/*
 * Integer codes for masking signal types; zero is Off, so unset fields mean no masking.
 */
namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>The various masking signal types.</summary>
    public enum MaskingSignal
    {
        Off              = 0,
		WhiteNoise       = 1,
		PinkNoise        = 2,
		LowBandNoise     = 3,
		HighBandnoise    = 4,
        NBN              = 5
    }
}
