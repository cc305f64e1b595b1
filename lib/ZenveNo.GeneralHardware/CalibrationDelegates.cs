/*
 * Delegate types for the two microphone events of ITeoaeCalibration.
 */
namespace ZenveNo.GeneralHardware
{
    public delegate void MichrophoneResultDelegate(double gain);

    public delegate void MichrophoneRangeDelegate(ErrorRange errorRange, double limit);
}
