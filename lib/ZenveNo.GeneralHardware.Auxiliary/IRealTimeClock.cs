using System;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The device's clock.
    /// </summary>
    public interface IRealTimeClock
    {
        DateTime DateTime { get; set; }
    }
}
