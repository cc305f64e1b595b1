using System.Collections.Generic;
using ZenveNo.GeneralHardware.Audiometer;

namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// A monitor output of the device.
    /// </summary>
    public interface IMonitorOutput
    {
        IEnumerable<MonitorOutput> SupportedOutputs { get; }

        MonitorOutput Output { get; set; }

        bool SupportsMonitorRouting { get; }

        MonitorRouting MonitorRouting { get; set; }

        bool SupportsMasterVolume { get; }

        double MasterVolume { get; set; }

        bool SupportsExternalInput { get; }

        /// <summary>
        /// One bit per input that is played on the monitor.
        /// </summary>
        int ExternalInputMask { get; set; }
    }
}
