using System;

namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// Which curves of the combined response/gain/input-output test are printed: SPL and gain of
    /// the foreground (right) and background (left) curves. Stored in the setup as its number.
    /// </summary>
    [Flags]
    public enum ResponseGainInputOutputCurveState
    {
        None = 0,
        fgSPL = 0x1,
        fgGain = 0x2,
        bg1SPL = 0x4,
        bg1Gain = 0x8,
        RESPONSE_AND_INPUT_OUTPUT = fgSPL | fgGain | bg1SPL | bg1Gain
    }
}
