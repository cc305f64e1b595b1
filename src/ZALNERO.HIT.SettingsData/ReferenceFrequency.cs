using System.Collections.Generic;
using ZALNERO.HIT.HITCommon;

namespace ZALNERO.HIT.SettingsData
{
    /// <summary>
    /// The reference frequencies of a test and how the reference level is taken from them. A value
    /// type: a copy shares only the Frequency list.
    /// </summary>
    public struct ReferenceFrequency
    {
        public ReferenceFrequencyType RefType;
        public List<int> Frequency;
    }
}
