/*
 * Declares the callback that IElectrodeImpedanceTest raises with three impedance readings.
 */
namespace ZenveNo.GeneralHardware.ABRIS.Calibration
{
    public delegate void NewImpedanceMeasuredDelegate(double impedance1, double impedance2, double impedance3);
}
