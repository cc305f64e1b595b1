/*
 * Small enums for measurement options and probe state. ProbeStatus is a flag set in which several
 * conditions combine; its Error value is zero, meaning no bit is set, so
 * HasFlag(ProbeStatus.Error) returns true for every value. The option enums use single bit values
 * such as 0x0002, 0x0004 and 0x0008, but PressureAdjust and SearchReflexWithoutErrorEvent both use
 * 0x0004.
 */
using System;

namespace ZALNERO.Titan.Common.TitanHardware {
  /// <summary>
  /// Enum determine: Is data transfer enable on the DSP
  /// </summary>
  internal enum StartMode {
    Auto    = 0x0000,
    Manual  = 0x0001
  }

  /// <summary>
  /// Flags telling how the reflex detection should be handly
  /// </summary>
  internal enum UseIntegrationInReflexDetection {
    ReflexBox   = 0x0000,
    ReflexArea  = 0x0002
  }

  [Flags]
  internal enum PumpActiveBetweenReflexes {
    NoPressureAdjust = 0x0000,
    PressureAdjust   = 0x0004
  }
  
  internal enum PressureDriftCompensation {
    None      = 0x0000,
    Pressure  = 0x0001,
    Drift     = 0x0002
  }

  [Flags]
  internal enum ReflexTypeEx {
    SearchReflexWithoutErrorEvent   = 0x0004,
    SearchReflexWithErrorEvent      = 0x0008
  }

  [Flags]
  internal enum ProbeStatus {
    Error           = 0x0000, 
    Blocked         = 0x0001, 
    InEar           = 0x0002, 
    Seal            = 0x0004, 
    Ready           = 0x0008,
    Pumpleaking     = 0x0010, 
    EarWax          = 0x0020, 
    TestEnd         = 0x0040, 
    Testing         = 0x0080, 
    PostVerifyInEar = 0x0100,
                             
    Noisy                   = 0x0200, 
    StimulusLevelExceeded   = 0x0400,
  }
}
