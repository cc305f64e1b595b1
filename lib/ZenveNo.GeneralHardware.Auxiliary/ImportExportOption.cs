using System;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Which calibration data an import or export covers.
    /// </summary>
    [Flags]
    public enum ImportExportOption
    {
    }
}
