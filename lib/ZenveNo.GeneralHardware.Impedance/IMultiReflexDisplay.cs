namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// How the device shows several reflex curves.
    /// </summary>
    public interface IMultiReflexDisplay : IReflexDisplay
    {
        bool ShowReflexValue { get; set; }

        bool ReduceNumberOfGraphsPrinted { get; set; }
    }
}
