namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The highest level the device can play of a signal at a frequency.
    /// </summary>
    public interface IMaximalInfo
    {
        int Frequency { get; }

        SignalType SignalType { get; }

        int MaxLevel { get; }
    }
}
