using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// A reflex threshold found by a reflex test: the level (dB) at which the stimulus on the
    /// output of the ear gave a reflex, and how it was searched. The decay and latency tests start
    /// at a level found this way.
    /// </summary>
    public class DetectedReflexInfo
    {
        public EarSide EarSide { get; set; }
        public Output Output { get; set; }
        public Stimulus Stimulus { get; set; }
        public TestStopCriteria TestStopCriteria { get; set; }
        public int IncreaseLevel { get; set; }
        public int StartLevel { get; set; }
        public int DetectedReflexLevel { get; set; }

        /// <summary>
        /// True when this is a reflex of the same ear, output and stimulus; only one is kept per
        /// combination.
        /// </summary>
        public bool HasDetectedReflex(EarSide earSide, Output output, Stimulus stimulus, TestStopCriteria testStopCriteria, int increaseLevel, int startLevel)
        {
            return EarSide == earSide && Output == output && Stimulus == stimulus;
        }

        /// <summary>
        /// True when every value, the search included, is the same.
        /// </summary>
        public bool IsEqual(EarSide earSide, Output output, Stimulus stimulus, TestStopCriteria testStopCriteria, int increaseLevel, int startLevel)
        {
            return EarSide == earSide && Output == output && Stimulus == stimulus &&
                   TestStopCriteria == testStopCriteria && IncreaseLevel == increaseLevel && StartLevel == startLevel;
        }

        /// <summary>
        /// True when the level can serve a test of the ear, output and stimulus.
        /// </summary>
        public bool CanUseDetectedReflex(EarSide earSide, Output output, Stimulus stimulus, TestStopCriteria testStopCriteria, int increaseLevel, int startLevel)
        {
            return EarSide == earSide && Output == output && Stimulus == stimulus;
        }
    }
}
