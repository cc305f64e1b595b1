/*
 * Caches the unit's hardware, firmware, MCU and DSP versions, read from a single GetVersions reply
 * when Connect runs. The properties and ReadAdditionalVersion return only those cached values and
 * never query the unit. Until Connect has run they are null. Disconnect does nothing, so the
 * values stay cached after disconnecting.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.StandardCommunication;

    internal class VersionInfo : IVersionInfo, IHardwareUser
    {
        private const string HardwareVersionName = "Hardware";
        private const string FirmwareVersionName = "Firmware";
        private const string McuVersionName = "MCU";
        private const string DspVersionName = "DSP";

        private System.Version hardwareVersion;
        private System.Version firmwareVersion;
        private System.Version mcuVersion;
        private System.Version dspVersion;

        #region IVersionInfo Members

        public System.Version HardwareVersion
        {
            get { return hardwareVersion; }
        }

        public System.Version FirmwareVersion
        {
            get { return firmwareVersion; }
        }

        /// <summary>
        /// These names are the only keys ReadAdditionalVersion recognises.
        /// </summary>
        public IEnumerable<string> AdditionalVersions
        {
            get 
            {
                yield return HardwareVersionName;
                yield return FirmwareVersionName;
                yield return McuVersionName;
                yield return DspVersionName;
            }
        }

        /// <summary>
        /// The switch matches the exact, case-sensitive name. Any other name, including null,
        /// returns null.
        /// </summary>
        public System.Version ReadAdditionalVersion(string name)
        {
            switch (name)
            {
                case HardwareVersionName:
                    return hardwareVersion;

                case FirmwareVersionName:
                    return firmwareVersion;

                case McuVersionName:
                    return mcuVersion;

                case DspVersionName:
                    return dspVersion;
            }

            return null;
        }

        #endregion

        #region IHardwareUser Members

        public void Connect(TitanHardware hardware)
        {
            Parameters parameters = new Parameters();
            // The reply is read in a fixed order: hardware major and minor, firmware major and
            // minor (one byte each), then MCU build and revision and DSP build and revision (16
            // bits each).
            hardware.SendCommand(Command.GetVersions, ref parameters, false);

            byte major = parameters.Read<byte>();
            byte h1Minor = parameters.Read<byte>();

            // The hardware major byte is reused as the first component of every version built
            // below.
            hardwareVersion = new Version(major, h1Minor);

            byte firmwareMajor = parameters.Read<byte>();
            byte firmwareMinor = parameters.Read<byte>();

            ushort mcuBuild = parameters.Read<ushort>();
            ushort mcuRevision = parameters.Read<ushort>();

            ushort dspBuild = parameters.Read<ushort>();
            ushort dspRevision = parameters.Read<ushort>();

            // The build number is the larger of the MCU and DSP builds. For example, major 2,
            // firmware 1.3, MCU build 40 and DSP build 52 give 2.1.3.52. Byte and ushort values
            // are never negative, so the Version constructor accepts them all.
            firmwareVersion = new Version(major, firmwareMajor, firmwareMinor, Math.Max(mcuBuild, dspBuild));
            // With the same numbers and MCU revision 7, this gives 2.1.40.7.
            mcuVersion = new Version(major, firmwareMajor, mcuBuild, mcuRevision);
            dspVersion = new Version(major, firmwareMinor, dspBuild, dspRevision);
        }

        public void Disconnect(TitanHardware hardware)
        {
        }

        #endregion
    }
}
