/*
 * Flag bits for which curves show; OR them, with Undef meaning none set.
 */
using System;

namespace REMCommon
{
  [Flags]
  public enum ResponseGainInputOutputCurveState
  {
    Undef = 0,
    ShowResponseSPL = 0x1,
    ShowResponseGain = 0x2,
    ShowInputOutSPL = 0x4,
    ShowInputOutGain = 0x8,
    ShowInsertionGain = 0x10
  }
}
