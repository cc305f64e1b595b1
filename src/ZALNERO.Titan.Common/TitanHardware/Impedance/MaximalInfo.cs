/*
 * Immutable record of the maximum level for one signal type at one frequency, set once in the
 * constructor.
 */
using ZenveNo.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class MaximalInfo : IMaximalInfo
    {
        /// <summary>
        /// Values are stored as given, with no range checks.
        /// </summary>
        public MaximalInfo(SignalType signalType, int frequency, int maxLevel)
        {
            SignalType = signalType;
            Frequency = frequency;
            MaxLevel = maxLevel;
        }

        #region IMaximalInfo Members

        public int Frequency
        {
            get; private set;
        }

        public SignalType SignalType { get; private set; }

        public int MaxLevel { get; private set; }

        #endregion
    }
}
