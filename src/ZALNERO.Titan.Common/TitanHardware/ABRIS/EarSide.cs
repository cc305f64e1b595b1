using System;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS {
    /// <summary>
    /// Which side should the result be given (i.e side 1 or 2)
    /// </summary>
    [Flags]
    public enum EarSide {
        /// <summary>
        /// Both is Left | Right (0x1 | 0x2 = 0x3), so test sides with HasFlag instead of equality.
        /// </summary>
        Undefined   = 0x0000,
        Left        = 0x0001,
        Right       = 0x0002,
        Both        = 0x0003
    }
}
