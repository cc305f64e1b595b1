/*
 * Declares the settings and events of a wide band reflex measurement. ReflexType and StartStopMode
 * resolve to the enums in this WBT namespace. SignalType and OutputType resolve to the impedance
 * enums, because the WBT namespace declares no types by those names.
 */
namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The acoustic reflex measured by the change of wide band absorbance.
    /// </summary>
    public interface IWideBandReflexMeasurement : IMeasurement
    {
        ReflexType ReflexType { get; set; }

        SignalType SignalType { get; set; }

        StartStopMode StartMode { get; set; }

        StartStopMode StopMode { get; set; }

        OutputType Output { get; set; }

        int StimulusFrequency { get; set; }

        int StartLevel { get; set; }

        int MaxLevel { get; set; }

        int LevelStep { get; set; }

        double Pressure { get; set; }

        event NewWideBandReflexMeasurement NewMeasurement;

        event NewWideBandRefelxSignal NewMeasuredSignal;

        /// <summary>
        /// NewReflexStart uses the same ReflexStartDelegate (level, pressure) as the decay, latency
        /// and reflex measurements.
        /// </summary>
        event ReflexStartDelegate NewReflexStart;

        event EndOfSubReflexDelegate EndOfSubReflex;

        Age ClientAge { get; set; }

        bool AutoStart { get; set; }
    }
}
