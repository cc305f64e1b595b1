namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The setup of the free-field speakers.
    /// </summary>
    public interface IFreeFieldSetup
    {
        FreeFieldConfiguration FreeFieldConfiguration { get; }

        int GetFreeFieldAngle(OutputTransducer output);
    }
}
