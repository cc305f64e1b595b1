/*
 * Declares the spectrum callback; IInputCalibration documents one row per input.
 */
namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    public delegate void NewFftDelegate(double[][] measuredLevels);
}
