namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Reads the ids of the transducer plugs.
    /// </summary>
    public interface IUniqueIdReader
    {
        event PlugChangedDelegate CorrectPlugInserted;

        event PlugChangedDelegate IncorrectPlugInserted;

        event PlugChangedDelegate PlugRemoved;

        PlugState GetState(OutputTransducer output);
    }
}
