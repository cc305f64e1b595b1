namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Programs the id of a transducer cable.
    /// </summary>
    public interface IUniqueIdProgrammer
    {
        void ProgramCable(OutputTransducer output);
    }
}
