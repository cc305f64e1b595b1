/*
 * Combinable PC connection bits; None, zero, means no bit set.
 */
using System;

namespace ZALNERO.Titan.Common.TitanHardware {
  [Flags]
  public enum PcConnectionType {
    None             = 0x00,
    Monitor          = 0x01,
    PcControlled     = 0x02,
    Synchronize      = 0x04
  };
}
