using System;

namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// Each test is one bit, so a set of tests fits in one value (print elements select several).
    /// The element names of saved protocols and sessions are these member names.
    /// </summary>
    [Flags]
    public enum HITTestTypes
    {
        Undefined = 0,
        ResponseCurve = 0x01,
        GainCurve = 0x02,
        HarmonicDistortion = 0x04,
        IntermodulationDistortion = 0x08,
        InputOutput = 0x10,
        AttackRecoveryTime = 0x20,
        BatteryCurrentDrain = 0x40,
        EquivalentInputNoise = 0x80,
        ReferenceTestGain = 0x100,
        Directionality = 0x200,
        Pause = 0x400,
        SingleFrequency = 0x800,
        ResponseGainInputOutput = 0x1000,
        InputOutputGain = 0x2000,
        OSPL90 = 0x4000,
        FullOnGain = 0x8000,
        CoilFullOnGain = 0x10000,
        CoilResponseCurve = 0x20000,
        CoilHarmonicDistortion = 0x40000,
        Delay = 0x80000
    }
}
