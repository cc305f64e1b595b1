/*
 * Holds a fixed snapshot of hardware identity for IHardwareInformation. The constructor sets every
 * value once and every setter throws NotSupportedException. SupportedChanges reports this by
 * returning None, so callers can see that no property may be changed.
 */
using System;
using ZenveNo.FirmwareUpdate.Interfaces;

namespace ZenveNo.FirmwareUpdate.Common
{
    /// <summary>
    /// HW information
    /// </summary>
    public class HardwareInformation : IHardwareInformation
    {
        private readonly string manufacturer;
        private readonly string product;
        private readonly long serial;
        private readonly ushort pid;
        private readonly Version hardwareVersion;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manufacturer"></param>
        /// <param name="product"></param>
        /// <param name="serial"></param>
        /// <param name="pid"></param>
        /// <param name="hardwareVersion"></param>
        public HardwareInformation(string manufacturer, string product, long serial, ushort pid, Version hardwareVersion)
        {
            // Values are stored as given, with no null or range checks, so a null hardwareVersion
            // stays null.
            this.manufacturer = manufacturer;
            this.product = product;
            this.serial = serial;
            this.pid = pid;
            this.hardwareVersion = hardwareVersion;
        }

        /// <summary>
        /// Unsupported
        /// </summary>
        public HardwareInformationTypes SupportedChanges
        {
            // None matches the setters below, which all throw, so callers should check this before
            // assigning.
            get { return HardwareInformationTypes.None; }
        }

        public string Manufacturer
        {
            get
            {
                return this.manufacturer;
            }
            set
            {
                // Assigning any property fails at run time; to change a value, build a new
                // instance.
                throw new NotSupportedException();
            }
        }

        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public long Serial
        {
            get
            {
                return this.serial;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ushort Pid
        {
            get
            {
                return this.pid;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Version HardwareVersion
        {
            get
            {
                return this.hardwareVersion;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

    }
}
