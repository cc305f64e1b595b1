using System;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The kind of a band set as flags: a band item may carry several (for example every kind but
    /// USER). A test's settings name the method its bands were made with; -1 (every flag) is the
    /// value of settings whose method is not known.
    /// </summary>
    [Flags]
    public enum BandInformation
    {
        /// <summary>The standard centre frequency bands.</summary>
        CENTER = 0x1,

        /// <summary>Bands the user typed in.</summary>
        USER = 0x2,

        /// <summary>Half octave bands.</summary>
        HALFOCTAVE = 0x4,

        /// <summary>Third octave bands.</summary>
        THIRDOCTAVE = 0x8
    }
}
