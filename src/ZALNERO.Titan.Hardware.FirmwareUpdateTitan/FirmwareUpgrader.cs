/*
 * Loads the MCU image and the DSP images for one hardware major version from FirmwareReader into a
 * device's upgrade objects, and builds a combined version for the file firmware. The constructor
 * fixes the major and minor numbers from the hardware version. LoadFirmware then runs ReadCode,
 * but only for a detected device. ReadCode throws FirmwareVersionNotFoundException when no MCU
 * image exists. CheckFirmwareVersion turns that exception, or an undetected device, into false.
 */
namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan
{
  using System;
  using System.IO;
  using System.Linq;
  using ZenveNo.FirmwareUpdate.Interfaces;
  using ZenveNo.FirmwareUpdate.Titan;
  
  public class FirmwareUpgrader
  {
    private readonly int majorVersion;
    private readonly int mcuMinorVersion;

    public FirmwareUpgrader(Version currentHardwareVersion)
    {
      majorVersion = currentHardwareVersion.Major;
      // A major number of 0 is looked up as major version 1.
      if (majorVersion == 0)
      {
        majorVersion = 1;
      }//end if
      mcuMinorVersion = currentHardwareVersion.Minor;
    }

    public FirmwareUpgrader(TitanHardware currentHardware)
      : this(currentHardware.HardwareFirmwareVersion)
    {
      LoadFirmware(currentHardware);
    }

    public static bool CheckFirmwareVersion(TitanHardware currentHardware)
    {      
      try
      {
        // The constructor has already loaded firmware, so a null version means the device was not
        // detected.
        return new FirmwareUpgrader(currentHardware).FileFirmwareVersion != null;
      }
      catch (FirmwareVersionNotFoundException)
      {
        return false;
      }//end try
    }

    public Version FileFirmwareVersion { get; private set; }

    public void LoadFirmware(TitanHardware currentHardware)
    {
      if (!currentHardware.Detected)
      {
        return;
      }
      FileFirmwareVersion = ReadCode(currentHardware);
    }

    private Version ReadCode(TitanHardware currentHardware)
    {
      var version = ReadCode(currentHardware.McuUpgrade, currentHardware.DspUpgrade);
      // The hardware refreshes its file version numbers, so this must run after the loads.
      currentHardware.UpdateFileVersionNumbers();
      return version;
    }

    private Version ReadCode(IFirmwareUpgrade mcuUpgrade, IFirmwareUpgrade[] dspUpgrades)
    {
      byte[] mcuData = FirmwareReader.ReadMcuFirmware(majorVersion, mcuMinorVersion);

      if (mcuData == null)
      {
        throw new FirmwareVersionNotFoundException("Firmware not found for major hardware version: " + majorVersion);
      }//end if      

      mcuUpgrade.Load(new MemoryStream(mcuData), null);

      // The DSP version starts at (major, 0) and keeps the highest version found across the
      // images.
      var dspMinorVersion = new Version(majorVersion, 0);

      foreach (var dspData in FirmwareReader.ReadDspFirmwares(majorVersion))
      {
        DspCodeType codeType;
        var stream = new MemoryStream(dspData);
        Version version = DspCodeUpgrade.FindDspVersion(stream, out codeType);
        if (version > dspMinorVersion)
        {
          dspMinorVersion = version;
        }
        // An image whose code type matches no DspCodeUpgrade still counts toward the version but
        // is not loaded.
        var upgrader = dspUpgrades.OfType<DspCodeUpgrade>().FirstOrDefault(codeUpgrader => codeUpgrader.DspCodeType == codeType);
        if (upgrader != null)
        {
          upgrader.Load(stream, null);
        }
      }
      Version mcu = mcuUpgrade.FileFirmwareVersion;
      // Example: major 2, MCU 2.5.x.3 and highest DSP 2.7.4 give Max(4, 3) = 4, so the result is
      // 2.5.7.4.
      return new Version(majorVersion, mcu.Minor, dspMinorVersion.Minor, Math.Max(dspMinorVersion.Build, mcu.Build));
    }

    public Version GetFileFirmwareVersion()
    {
      // Passes a fresh MCU upgrader and no DSP targets, so a device's upgraders are never loaded.
      return ReadCode(new McuCodeUpgrade(null), new IFirmwareUpgrade[0]);
    }
  }
}
