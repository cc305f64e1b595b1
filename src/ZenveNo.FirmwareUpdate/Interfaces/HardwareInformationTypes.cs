/*
 * Single-bit flags for hardware information fields, combined with bitwise OR.
 */
namespace ZenveNo.FirmwareUpdate.Interfaces
{
  using System;

  [Flags]
  public enum HardwareInformationTypes
  {
    None = 0x00,
    Manufacturer = 0x01,
    Product = 0x02,
    Serial = 0x04,
    PID = 0x08,
    HardwareVersion = 0x10,
  }
}
