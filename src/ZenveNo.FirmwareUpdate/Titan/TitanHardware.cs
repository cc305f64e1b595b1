/*
 * Drives a firmware update of a USB device that has one MCU image and five DSP images, all going
 * through one static communication object shared by every instance. The constructor calls Init,
 * which connects, reads the hardware and firmware versions once, and disconnects. Send reconnects
 * and uploads the DSP images between two flash gate commands. It then writes a version and date
 * record with a change mask, uploads the MCU image, and retries the whole sequence up to ten
 * times. GetVersionNumber picks the newest file version among several upgrades.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ZenveNo.StandardCommunication.Tools;
using ZenveNo.FirmwareUpdate.Common;
using ZenveNo.FirmwareUpdate.Interfaces;
using ZenveNo.StandardCommunication;
using ZenveNo.UsbCommunication;

namespace ZenveNo.FirmwareUpdate.Titan
{
    public sealed class TitanHardware : IHardware, IFirmwareUpgrade, IHardwareInformation
    {
        /// <summary>
        /// Command codes, cast to ushort and passed as the first argument of SendCommand.
        /// </summary>
        internal enum Command
        {
            SendWriteMemory = 0x8000,
            SetReset = 0x400,
            SetPcConnection = 0x403,
            SetWriteMemoryInit = 0x405,
            SetWriteMemoryEnd = 0x406,
            SetVersionDate = 0x408,
            GetDspFirmwareVersion = 0x7F0,
            CpuFlashEnableDisable = 0x7f1,
            GetMcuFirmwareVersion = 0x800,
        }

        /// <summary>
        /// Written as a ushort with SetPcConnection: PcControlled before a device exchange, None
        /// afterwards.
        /// </summary>
        public enum PcConnectionType
        {
            None = 0x00,
            Monitor = 0x01,
            PcControlled = 0x02,
            Synchronize = 0x04,
        }

        /// <summary>
        /// Bits OR'd into the change mask that Send writes first in the SetVersionDate payload.
        /// </summary>
        internal static class VersionChangeBits
        {
            internal const ushort HardwareVersion = 1;
            internal const ushort McuVersionDate = 2;
            internal const ushort DspVersionDate = 4;
            internal const ushort CalibrationDates = 8;
        }

        /// <summary>
        /// Three-part version (hardware, MCU, DSP) built from the device's reply in Init.
        /// </summary>
        private Version hardwareFirmwareVersion;

        private readonly McuCodeUpgrade mcuUpgrade;
        private readonly IFirmwareUpgrade[] dspUpgrades;

        /// <summary>
        /// File-side counterpart of hardwareFirmwareVersion, set by UpdateFileVersionNumbers.
        /// </summary>
        private Version fileFirmwareVersion;

        private readonly long serial;
        /// <summary>
        /// Set by Init and again by every Send, so it reflects the latest connection attempt.
        /// </summary>
        private bool detected;
        private HardwareInformation originalHardwareInformation;
        private Version hardwareVersion;

        /// <summary>
        /// Builds two USB channels with different constructor arguments and merges them into one
        /// MultiCommunication, so device search and commands cover both.
        /// </summary>
        static TitanHardware()
        {
            usbCommIa = new UsbCommunication.UsbCommunication(3);
            usbCommDratelio = new UsbCommunication.UsbCommunication(0x100E);

            comm = new MultiCommunication(usbCommIa, usbCommDratelio);
        }

        private static IStandardCommunication comm;
        private static IStandardCommunication usbCommIa;
        private static IStandardCommunication usbCommDratelio;

        /// <summary>
        /// Lazy: each serial found yields a new instance whose constructor connects to the device,
        /// so enumerating twice talks to the hardware twice.
        /// </summary>
        public static IEnumerable<IHardware> FindDevices()
        {
            foreach (long serial in comm.FindDevices())
            {
                yield return new TitanHardware(serial);
            }
        }


        public TitanHardware(long serial)
        {
            this.serial = serial;

            // Every upgrade object gets the same shared comm, so only one device can be in use at
            // a time.
            mcuUpgrade = new McuCodeUpgrade(comm);
            // Only DspCodeUpgrade objects go into dspUpgrades, which is what makes the casts in
            // Init and Send succeed.
            var upgrades = new List<IFirmwareUpgrade>
            {
                new DspCodeUpgrade(CodeType.DspCodeImp, comm),
                new DspCodeUpgrade(CodeType.DspCodeCalibration, comm),
                new DspCodeUpgrade(CodeType.DspCodeOae, comm),
                new DspCodeUpgrade(CodeType.DspCodeTeoae, comm),
                new DspCodeUpgrade( CodeType.DspCodeAbr, comm),
            };
            dspUpgrades = upgrades.ToArray();

            // Device I/O happens inside the constructor, and on a failure a message box is shown.
            Init();
        }



        private void Init()
        {
            try
            {
                // If Connect fails, the method returns before the Disconnect at the end.
                detected = comm.Connect(serial);
                if (!detected)
                    return;

                Parameters pars = new Parameters();
                // Switches the device to PC-controlled mode before querying it, and back to None
                // afterwards.
                pars.Write((ushort)PcConnectionType.PcControlled);
                comm.SendCommand((ushort)Command.SetPcConnection, ref pars);

                pars.Clear();
                // The reply holds four bytes (hardware major and minor, MCU version, DSP version)
                // and then four ushorts (MCU date and time, DSP date and time). The reads must
                // keep this order.
                comm.SendCommand((ushort)Command.GetMcuFirmwareVersion, ref pars);
                byte hw = pars.Read<byte>();
                byte hwMinor = pars.Read<byte>();
                hardwareVersion = new Version(hw, hwMinor);

                byte mcuVer = pars.Read<byte>();
                byte dspVer = pars.Read<byte>();
                ushort mcuDate = pars.Read<ushort>();
                ushort mcuTime = pars.Read<ushort>();
                ushort dspDate = pars.Read<ushort>();
                ushort dspTime = pars.Read<ushort>();

                hardwareFirmwareVersion = new Version(hw, mcuVer, dspVer);
                // The MCU upgrade gets a four-part version (hardware, MCU version, date, time) to
                // compare its file against.
                mcuUpgrade.HardwareFirmwareVersion = new Version(hw, mcuVer, mcuDate, mcuTime);

                // All five DSP upgrades share one device-side DSP version, because the reply holds
                // only one.
                var version = new Version(hw, dspVer, dspDate, dspTime);

                foreach (var u in dspUpgrades)
                {
                    var dsp = (DspCodeUpgrade)u;
                    dsp.HardwareFirmwareVersion = version;
                }

                pars.Clear();
                pars.Write((ushort)PcConnectionType.None);
                comm.SendCommand((ushort)Command.SetPcConnection, ref pars);

                // Its HardwareVersion is the value read here, and Send compares it with the
                // editable hardwareVersion field to decide whether to set the HardwareVersion
                // change bit.
                originalHardwareInformation = new HardwareInformation
                    (comm.ProductInformation.Manufacturer,
                     comm.ProductInformation.Product, serial, 3, hardwareVersion);
            }
            catch (Exception ex)
            {
                // Any failure marks the device as not detected. Disconnect below still runs after
                // the catch.
                detected = false;
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message);
            }
            comm.Disconnect();
        }


        /// <summary>
        /// Parses the date with the invariant culture, taking unqualified times as local. If
        /// parsing fails, the date and time parts are 0, so "garbage" gives Version(hwv, fwv, 0,
        /// 0).
        /// </summary>
        internal static Version ReadVersionFromString(ushort hwv, ushort fwv, string dateString)
        {
            DateTime date;
            if (DateTime.TryParse(dateString, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeLocal, out date))
            {
                int rawDate = VersionFormatter.ToRawDate(date);
                int rawTime = VersionFormatter.ToRawTime(date);
                return new Version(hwv, fwv, rawDate, rawTime);
            }
            return new Version(hwv, fwv, 0, 0);
        }


        public bool Detected
        {
            get { return detected; }
        }

        /// <summary>
        /// The instance itself serves as the current hardware information; its HardwareVersion can
        /// be changed, unlike originalHardwareInformation.
        /// </summary>
        public IHardwareInformation HardwareInformation
        {
            get { return this; }
        }
        public IHardwareInformation OriginalHardwareInformation
        {
            get { return originalHardwareInformation; }
        }

        public IFirmwareUpgrade McuUpgrade
        {
            get { return mcuUpgrade; }
        }

        public IFirmwareUpgrade[] DspUpgrade
        {
            get { return dspUpgrades; }
        }

        /// <summary>
        /// Yields the MCU upgrade first, then the DSP upgrades in constructor order.
        /// </summary>
        public IEnumerable<IFirmwareUpgrade> FirmwareUpgrade
        {
            get
            {
                yield return mcuUpgrade;
                foreach (IFirmwareUpgrade upg in dspUpgrades)
                    yield return upg;
            }
        }

        public string FileExtention
        {
            get { return "upg"; }
        }

        public string Name
        {
            get { return "MCU+DSP"; }
        }

        public string VersionFormat
        {
            // Pads the second and third arguments to two digits: 2, 5, 7 formats as "2.05.07".
            get { return "{0}.{1:00}.{2:00}"; }
        }

        public Version FileFirmwareVersion
        {
            get { return fileFirmwareVersion; }
        }

        public Version HardwareFirmwareVersion
        {
            get { return hardwareFirmwareVersion; }
        }

        public long CalculateChangedSize()
        {
            throw new NotSupportedException();
        }

        public void Load(Stream data, Version version)
        {
            fileFirmwareVersion = version;
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Relies on Init having filled originalHardwareInformation and hardwareVersion.
        /// </summary>
        public void Send()
        {
            detected = comm.Connect(serial);
            if (!detected)
                return;

            // Up to ten attempts. A successful pass breaks out of the loop,
            // DeviceNotFoundException aborts at once, and other exceptions are retried until i
            // reaches 9, where they are rethrown.
            for (int i = 0; i < 10; i++)
            {
                Parameters pars = new Parameters();
                try
                {
                    pars.Write((ushort)PcConnectionType.PcControlled);
                    comm.SendCommand((ushort)Command.SetPcConnection, ref pars);

                    // Cpu Code "input gate" down
                    pars.Clear();
                    pars.Write((short)0);
                    // The handler is installed only around this command and removed right after
                    // it.
                    comm.TimeoutHandler = DummyTimeHandler;
                    comm.SendCommand((ushort)Command.CpuFlashEnableDisable, ref pars);
                    comm.TimeoutHandler = null;

                    // Dsp Code
                    foreach (var u in dspUpgrades)
                    {
                        var dsp = (DspCodeUpgrade)u;
                        dsp.Send();
                    }

                    // Cpu Code "input gate" up
                    pars.Clear();
                    pars.Write((short)1);
                    comm.TimeoutHandler = DummyTimeHandler;
                    comm.SendCommand((ushort)Command.CpuFlashEnableDisable, ref pars);
                    comm.TimeoutHandler = null;

                    // Send version data
                    ushort changes = 0;

                    byte mcuVer = 0;
                    ushort mcuDate = 0;
                    ushort mcuTime = 0;
                    // Starting from zeros, any loaded MCU file with minor or date above 0 sets
                    // McuVersionDate and supplies the MCU fields.
                    if (GetVersionNumber(mcuUpgrade, ref mcuVer, ref mcuDate, ref mcuTime))
                        changes |= VersionChangeBits.McuVersionDate;

                    byte dspVer = 0;
                    ushort dspDate = 0;
                    ushort dspTime = 0;
                    // Version number indicating Dsp code was changed.
                    foreach (var u in dspUpgrades)
                    {
                        if (GetVersionNumber(u, ref dspVer, ref dspDate, ref dspTime))
                            changes |= VersionChangeBits.DspVersionDate;
                    }

                    // Version overloads !=, so this compares values, and the bit is set only when
                    // HardwareVersion was set to a different value.
                    if (hardwareVersion != originalHardwareInformation.HardwareVersion)
                        changes |= VersionChangeBits.HardwareVersion;

                    // Same field order as the GetMcuFirmwareVersion reply read in Init, preceded
                    // by the change mask.
                    pars.Clear();
                    pars.Write(changes);
                    pars.Write((byte)hardwareVersion.Major);
                    pars.Write((byte)hardwareVersion.Minor);
                    pars.Write(mcuVer);
                    pars.Write(dspVer);
                    pars.Write(mcuDate);
                    pars.Write(mcuTime);
                    pars.Write(dspDate);
                    pars.Write(dspTime);
                    comm.SendCommand((ushort)Command.SetVersionDate, ref pars);

                    mcuUpgrade.Send();
                    // PC connection is reset to None only when the MCU upgrade reports no code
                    // loaded.
                    if (!mcuUpgrade.CodeLoaded)
                    {
                        pars.Clear();
                        pars.Write((ushort)PcConnectionType.None);
                        comm.SendCommand((ushort)Command.SetPcConnection, ref pars);
                    }
                }
                catch (DeviceNotFoundException)
                {
                    comm.Disconnect();
                    throw;
                }
                catch (Exception)
                {
                    if (i == 9)
                    {
                        comm.Disconnect();
                        throw;
                    }
                    continue;
                }
                break;
            }
            comm.Disconnect();

        }

        /// <summary>
        /// Determines the version number of a firmware file.
        /// The value in <paramref name="version"/> will be changed if the version number of <paramref name="upgrade"/>
        /// is newer.
        /// </summary>
        /// <param name="upgrade">
        /// The upgrade record containing the version number to check.
        /// </param>
        /// <param name="version">
        /// The version variable to be changed.
        /// </param>
        /// <returns>
        /// Returns true if the <paramref name="version"/> has been changed;
        /// otherwise, false.
        /// </returns>
        public static bool GetVersionNumber(
            IFirmwareUpgrade upgrade, ref byte version, ref ushort date, ref ushort time)
        {
            // An upgrade with no file loaded never changes the running values.
            if (upgrade.FileFirmwareVersion == null)
                return false;

            byte minor = (byte)upgrade.FileFirmwareVersion.Minor;
            ushort build = (ushort)upgrade.FileFirmwareVersion.Build;
            ushort revision = (ushort)upgrade.FileFirmwareVersion.Revision;

            // Either a higher minor or a later date wins. Start 5/1200/300 with file 3/1300/10:
            // 3>5 fails but 1300>1200 holds, so the result becomes 3/1300/10.
            if (minor > version || build > date)
            {
                version = minor;
                date = build;
                time = revision;
                return true;
            }

            // On an equal date, a later time wins: 3/1300/10 with file 3/1300/20 becomes
            // 3/1300/20.
            if (build == date && revision > time)
            {
                version = minor;
                date = build;
                time = revision;
                return true;
            }

            return false;
        }



        public HardwareInformationTypes SupportedChanges
        {
            get { return HardwareInformationTypes.HardwareVersion; }
        }


        public string Manufacturer
        {
            get { return originalHardwareInformation.Manufacturer; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public string Product
        {
            get { return originalHardwareInformation.Product; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public long Serial
        {
            get { return serial; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public ushort Pid
        {
            get { return originalHardwareInformation.Pid; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public Version HardwareVersion
        {
            get { return hardwareVersion; }
            set { hardwareVersion = value; }
        }

        public override string ToString()
        {
            // Falls back to "Titan <serial>" when Init did not get product information.
            if (originalHardwareInformation == null)
                return string.Format("Titan {0}", serial);
            return string.Format("{0} {1}",
                originalHardwareInformation.Product, serial);
        }

        private Version fileDspVersion;
        internal Version FileDspVersion
        {
            get { return fileDspVersion; }
        }

        /// <summary>
        /// Needs hardwareFirmwareVersion from Init and a loaded MCU file, since it reads both Major
        /// and Minor.
        /// </summary>
        internal void UpdateFileVersionNumbers()
        {
            var hwv = hardwareFirmwareVersion.Major;
            var fwv = mcuUpgrade.FileFirmwareVersion.Minor;

            byte dspVer = 0;
            ushort dspDate = 0;
            ushort dspTime = 0;

            foreach (var dsp in dspUpgrades)
            {
                GetVersionNumber(dsp, ref dspVer, ref dspDate, ref dspTime);
            }
            // Four-part newest DSP file version, shaped like the device-side DSP version built in
            // Init.
            fileDspVersion = new Version(hwv, dspVer, dspDate, dspTime);
            // Same three-part shape (hardware, MCU, DSP) as hardwareFirmwareVersion.
            fileFirmwareVersion = new Version(hwv, fwv, dspVer);
        }

        /// <summary>
        /// Starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event Action<double> ProgressChanged = delegate { };

        /// <summary>
        /// Always returns true, whatever the wait handle. It is passed to comm only around the two
        /// CpuFlashEnableDisable commands in Send.
        /// </summary>
        private bool DummyTimeHandler(System.Threading.WaitHandle waitResponse)
        {
            return true;
        }
    }
}
