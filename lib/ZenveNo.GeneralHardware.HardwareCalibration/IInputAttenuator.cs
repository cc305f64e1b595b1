/*
 * Controls for one input attenuator. Input, Damping and MeasureFft can be written but not read
 * back, and MaximumDamping gives the upper bound.
 */
using ZenveNo.GeneralHardware.Audiometer;

namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// One input attenuator.
    /// </summary>
    public interface IInputAttenuator
    {
        DirectInputTransducer Input { set; }

        double Damping { set; }

        double MaximumDamping { get; }

        bool MeasureFft { set; }

        event VuMeterDelegate VuMeterData;
    }
}
