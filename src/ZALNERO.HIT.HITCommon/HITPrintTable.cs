/*
 * Defines the column bits of a printed table; callers join columns with bitwise OR and check one
 * by masking its bit, for example LowStimulus | Frequency gives 0x09.
 */
using System;

namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// Columns of the printed tables, one bit each; -1 selects every column.
    /// </summary>
    [Flags]
    public enum HITPrintTable
    {
        /// <summary>
        /// Each member doubles the last, from 0x01 up to SmoothingIndex at 0x2000000, so a new
        /// column takes 0x4000000.
        /// </summary>
        LowStimulus = 0x01,
        HighStimulus = 0x02,
        StimulusType = 0x04,
        Frequency = 0x08,
        SweepSpeed = 0x10,
        CouplerType = 0x20,
        AttackTime = 0x40,
        RecoveryTime = 0x80,
        Battery = 0x100,
        InputLevel = 0x200,
        RefFrequency = 0x400,
        RefCurrent = 0x800,
        MaxDifferenceLevel = 0x1000,
        MaxDifferenceGain = 0x2000,
        GainAtRefFrequency = 0x4000,
        EquivalentInputNoise = 0x8000,
        MaxGain = 0x10000,
        MaxGainFrequency = 0x20000,
        KneePoint = 0x40000,
        Resolution = 0x80000,
        Fundamental = 0x100000,
        RefTarget = 0x200000,
        Distortion = 0x400000,
        CurveType = 0x800000,
        CurveComment = 0x1000000,
        SmoothingIndex = 0x2000000
    }
}
