namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// How the device shows a tympanogram.
    /// </summary>
    public interface ITympDisplay
    {
        TympGradientDisplay GradientDisplay { get; set; }

        double NormativBoxXMax { get; set; }

        double NormativBoxXMin { get; set; }

        double NormativBoxYMax { get; set; }

        double NormativBoxYMin { get; set; }
    }
}
