/*
 * Delegate for the IUniqueIdReader plug events, naming the affected output.
 */
namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    public delegate void PlugChangedDelegate(OutputTransducer output);
}
