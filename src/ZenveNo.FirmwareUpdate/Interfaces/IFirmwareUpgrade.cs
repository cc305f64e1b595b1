/*
 * Contract for one upgradable firmware part: its versions, naming, changed size and loading an
 * image from a stream.
 */
namespace ZenveNo.FirmwareUpdate.Interfaces
{
  using System;
  using System.IO;

  public interface IFirmwareUpgrade
  {
    Version FileFirmwareVersion { get; }

    Version HardwareFirmwareVersion { get; }

    String FileExtention { get; }

    String Name { get; }

    String VersionFormat { get; }

    Int64 CalculateChangedSize();
    void Load(Stream rawData, Version version);
  }
}
