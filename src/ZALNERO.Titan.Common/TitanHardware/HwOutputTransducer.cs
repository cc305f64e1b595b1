using System;

namespace ZALNERO.Titan.Common.TitanHardware {
  /// <summary>
  /// Title hardware output transducer flags
  /// </summary>
  [Flags]
  internal enum HwOutputTransducer {
    /// <summary>
    /// Bit 0x0008 is unused; the headset flags start at 0x0010.
    /// </summary>
    ProbeIpsi     = 0x0001,
    ProbeCh2      = 0x0002,
    ContraPhone   = 0x0004,
    Headset1Left  = 0x0010,
    Headset1Right = 0x0020
  }
}
