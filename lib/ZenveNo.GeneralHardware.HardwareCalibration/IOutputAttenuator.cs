/*
 * Settings for one output attenuator. Every property has only a setter, so current values cannot
 * be read back through this interface, and callers must keep track of what they set.
 */
using ZenveNo.GeneralHardware.Audiometer;

namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// One output attenuator.
    /// </summary>
    public interface IOutputAttenuator
    {
        DirectOutputTransducer Output { set; }

        TestSignal Signal { set; }

        int Frequency { set; }

        int AttenuatorLevel { set; }

        int CalibrationLevel { set; }

        bool ToneSwitch { set; }

        bool Pulse { set; }

        bool ExtentedRange { set; }

        event SoundChangeDelegate SoundChange;
    }
}
