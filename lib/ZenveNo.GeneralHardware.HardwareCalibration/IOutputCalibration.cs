using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// Calibration of the output channels of the device.
    /// </summary>
    public interface IOutputCalibration : IMeasurement
    {
        int ChannelCount { get; }

        int Channel { get; set; }

        int Level { get; set; }

        short Offset { get; set; }

        float Gain { get; set; }

        short Thd { get; set; }
    }
}
