namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// How the device shows a reflex curve.
    /// </summary>
    public interface IReflexDisplay
    {
        double MaxScale { get; set; }

        bool DisplayPositive { get; set; }
    }
}
