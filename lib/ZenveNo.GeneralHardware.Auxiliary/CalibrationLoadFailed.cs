using System;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The units whose calibration data could not be loaded.
    /// </summary>
    [Flags]
    public enum CalibrationLoadFailed
    {
    }
}
