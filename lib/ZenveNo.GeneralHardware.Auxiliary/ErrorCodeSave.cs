using System;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The units whose calibration data could not be saved.
    /// </summary>
    [Flags]
    public enum ErrorCodeSave
    {
        None = 0,
        Probe = 1,
        ShoulderBox = 2,
        Cable = 4,
    }
}
