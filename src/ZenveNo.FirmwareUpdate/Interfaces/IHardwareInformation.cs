/*
 * Editable device identity fields, with SupportedChanges given as a HardwareInformationTypes flag
 * set.
 */
namespace ZenveNo.FirmwareUpdate.Interfaces
{
  using System;

  public interface IHardwareInformation
  {
    HardwareInformationTypes SupportedChanges { get; }
    string Manufacturer { get; set; }
    string Product { get; set; }
    Int64 Serial { get; set; }
    ushort Pid { get; set; }
    Version HardwareVersion { get; set; }
  }
}
