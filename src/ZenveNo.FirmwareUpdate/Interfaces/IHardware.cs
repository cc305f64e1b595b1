/*
 * A device that is itself an upgrade target and groups MCU and DSP upgrades, hardware information,
 * sending and progress events.
 */
namespace ZenveNo.FirmwareUpdate.Interfaces
{
  using System;
  using System.Collections.Generic;

  public interface IHardware : IFirmwareUpgrade
  {
    Boolean Detected { get; }

    IHardwareInformation HardwareInformation { get; }

    IHardwareInformation OriginalHardwareInformation { get; }

    IFirmwareUpgrade McuUpgrade { get; }

    IFirmwareUpgrade[] DspUpgrade { get; }

    IEnumerable<IFirmwareUpgrade> FirmwareUpgrade { get; }

    void Send();

    event Action<double> ProgressChanged;
  }
}
