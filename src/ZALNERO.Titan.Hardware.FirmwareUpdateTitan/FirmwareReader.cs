/*
 * Looks up firmware images embedded in the assembly resources, keyed by hardware major version.
 * Only major version 1 has images. For any other version the MCU lookup returns null and the DSP
 * sequence is empty. The DSP images are produced lazily, so each resource is fetched only when the
 * caller advances to it.
 */
using System.Collections.Generic;
using System.Globalization;
using ZALNERO.Titan.Hardware.FirmwareUpdateTitan.Properties;

namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan
{
    static class FirmwareReader
    {
        const int LimitVersion = 2;

        internal static byte[] ReadMcuFirmware(int hardwareMajorVersion, int mcuVersion)
        {
            switch (hardwareMajorVersion)
            {
                case 1:
                    // MCU versions up to LimitVersion (0 to 2) take the resource with the "5"
                    // suffix, and 3 and above take the plain name. A missing resource yields null,
                    // because GetObject returns null and the cast passes it through.
                    return (byte[])Resources.ResourceManager.GetObject("Titan_MCU" + (mcuVersion <= LimitVersion ? "5" : ""), CultureInfo.InvariantCulture);
            }

            return null;
        }

        internal static IEnumerable<byte[]> ReadDspFirmwares(int hardwareMajorVersion)
        {
            switch (hardwareMajorVersion)
            {
                case 1:
                    yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_IMP", CultureInfo.InvariantCulture);
                    yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_CALIB", CultureInfo.InvariantCulture);
                    yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_ABRIS", CultureInfo.InvariantCulture);
                    yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_OAE", CultureInfo.InvariantCulture);
                    yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_TEOAE", CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
}
