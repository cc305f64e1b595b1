using System;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Bits combine; All equals DPIO | DPGram | ProbeCheck.
    /// </summary>
    [Flags]
    public enum TestType
    {
        Undefined = 0x0,
        DPIO = 0x1,
        DPGram = 0x2,
        ProbeCheck = 0x4,
        All = 7,
    }
    /// <summary>
    /// Flags, so a status can be Completed together with Passed or Referred.
    /// </summary>
    [Flags]
    public enum TestStatus
    {
        None = 0,
        /// <summary>
        /// STOP CONDITION: Yes
        /// </summary>
        Completed = 0x1,
        /// <summary>
        /// STOP CONDITION: No
        /// </summary>
        Interrupted = 0x2,
        /// <summary>
        /// STOP CONDITION: Yes or No
        /// </summary>
        Passed = 0x4,
        /// <summary>
        /// STOP CONDITION: Yes or No
        /// Normative DP separation (level)
        /// </summary>
        Referred = 0x8,
        /// <summary>
        /// Written in decimal but is bit 0x10, clear of the other flags.
        /// </summary>
        Error = 16,
    }
}
