/*
 * Bit-flag categories that can be combined; General, being zero, sets no bit.
 */
using System;

namespace ZenveNo.PrintWizard
{
  [Flags]
  public enum Category
  {
    General = 0,
    AUD = 1,
    IMP = 2,
    TEOAE = 4,
    DPOAE = 8,
    HIT = 16,
    REM = 32,
    VNG = 64,
    WBR = 128,
    ABRIS = 256,
    VO = 512
  }
}
