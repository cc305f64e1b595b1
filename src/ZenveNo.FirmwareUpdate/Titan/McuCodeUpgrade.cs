/*
 * Uploads MCU firmware given as Intel HEX text or raw binary. Load tells the two apart from the
 * leading bytes. A HEX file is read twice into flat images, main code from address 0 and a UI
 * image from 0x66000000, and the version is parsed from the UI image's leading text. Send uploads
 * each loaded image with a start, chunk and finish command sequence, and the start command's wait
 * grows with image size.
 */
using ZenveNo.FirmwareUpdate.Common;
using ZenveNo.FirmwareUpdate.Interfaces;
using ZenveNo.StandardCommunication;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using ZenveNo.FirmwareUpdate.Titan;

namespace ZenveNo.FirmwareUpdate.Titan
{
    public class McuCodeUpgrade : IFirmwareUpgrade
    {
        private MemoryStream dataMain;
        private MemoryStream dataUi;
        private MemoryStream dataUnicodeFonts;
        private readonly IStandardCommunication comm;
        /// <summary>
        /// Milliseconds the start command may wait; Send sets it per image and TimeoutHandler reads
        /// it.
        /// </summary>
        private int extraTime;
        private readonly HexFileReader hexFileReader = new HexFileReader();

        public McuCodeUpgrade(IStandardCommunication comm)
        {
            this.comm = comm;
        }

        public Version FileFirmwareVersion { get; private set; }

        public Version HardwareFirmwareVersion { get; set; }
        public string FileExtention { get { return "hex|bin"; } }

        public string Name { get { return "MCU"; } }

        public string VersionFormat { get { return "{0}.{1:00}.{2}.{3}"; } }

        public long CalculateChangedSize()
        {
            throw new NotSupportedException();
        }

        public void Load(Stream data, Version version)
        {
            if (data == null)
            {
                this.dataMain = null;
                this.dataUi = null;
                this.dataUnicodeFonts = null;
                FileFirmwareVersion = version;
                return;
            }
            int size = (int)data.Length;
            if (IsHexfile(data))
            {
                // Each pass takes a 0x01000000-byte address window from its offset. Position is
                // reset between passes because the first pass leaves the stream past its end
                // record.
                this.dataMain = ReadHexFile(data, 0);
                data.Position = 0;
                this.dataUi = ReadHexFile(data, 0x66000000);
                this.dataUnicodeFonts = null;

                byte[] uiBuffer = dataUi.GetBuffer();
                this.FileFirmwareVersion = GetVersion(uiBuffer);
                // A UI header with no parseable date, or with major 0, falls back to the caller's
                // version.
                if (this.FileFirmwareVersion == null || this.FileFirmwareVersion.Major == 0)
                {
                    this.FileFirmwareVersion = version;
                }
            }
            else
            {
                // IsHexfile rewound data, so the whole binary goes into the main image and its
                // version comes only from the caller.
                dataMain = new MemoryStream(size);
                StreamTools.Copy(data, dataMain);
                dataUi = null;
                dataUnicodeFonts = null;
                FileFirmwareVersion = version;
            }
        }

        public void Send()
        {
            // Sending order is fonts, UI, then main code; fonts and UI use code 12, main code uses
            // 2.
            if (this.dataUnicodeFonts != null)
                Send(12, this.dataUnicodeFonts);

            if (this.dataUi != null)
                Send(12, this.dataUi);

            if (this.dataMain != null)
                Send(2, this.dataMain);
        }

        private static Version GetVersion(byte[] buffer)
        {
            // Expects ASCII text: a date/time in bytes 0-19, a one-digit major at byte 21 and a
            // two-digit minor at bytes 23-24. A failed number parse leaves 0. The date and time
            // are packed into Build and Revision, which VersionFormatter shows as a date.
            var idString = new String(Encoding.ASCII.GetChars(buffer, 0, 20));
            DateTime dateTime;
            if (DateTime.TryParse(idString, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out dateTime))
            {
                idString = new String(Encoding.ASCII.GetChars(buffer, 21, 1));
                int version;
                int.TryParse(idString, out version);
                idString = new String(Encoding.ASCII.GetChars(buffer, 23, 2));
                int subVersion;
                int.TryParse(idString, out subVersion);
                int date = VersionFormatter.ToRawDate(dateTime);
                int time = VersionFormatter.ToRawTime(dateTime);
                return new Version(version, subVersion, date, time);
            }
            return null;
        }

        private MemoryStream ReadHexFile(Stream data, uint offset)
        {
            uint lowestAddress, highestAddress;
            var lines = hexFileReader.ReadHexFile(data, offset, offset + 0x01000000, out lowestAddress, out highestAddress);
            // highestAddress is one past the last data byte, so this is the image length from
            // offset, rounded up to even. Gaps stay 0xFF. Example: data ending at offset + 0x1235
            // gives 0x1236 bytes.
            var length = (int)(highestAddress - offset);
            if ((length & 1) != 0)
                length++;
            var ret = new MemoryStream(length);
            ret.SetLength(length);
            var buffer = ret.GetBuffer();
            for (int i = 0; i < length; i++)
                buffer[i] = 0xFF;
            foreach (var line in lines)
            {
                var destI = (int)(line.Address - offset);
                System.Array.Copy(line.Data, 0, buffer, destI, line.Data.Length);
            }
            ret.Flush();
            return ret;
        }

        private static bool IsHexfile(Stream data)
        {
            int length = 100;
            // Samples up to 100 bytes and treats any byte above 127 as binary, then rewinds data
            // to 0.
            if (length > data.Length)
                length = (int)data.Length;
            var stream = new MemoryStream(length);
            StreamTools.Copy(data, stream, length);
            data.Position = 0;
            byte[] buffer = stream.GetBuffer();
            for (int i = 0; i < length; i++)
            {
                if (buffer[i] > 127)
                    return false;
            }
            return true;
        }

        private void Send(ushort codeId, Stream data)
        {
            Parameters parameters = new Parameters();
            parameters.Write<ushort>(codeId);
            parameters.Write<int>(0); // kam se posunout v datech
            parameters.Write<int>(data.Length); // velikost dat

            // Example: a 200000-byte image allows 2000 ms for the start command.
            this.extraTime = (int)data.Length / 100;

            // The handler is attached only for the start command, then removed so later commands
            // use the default wait.
            comm.TimeoutHandler = TimeoutHandler;
            this.comm.SendCommand(1029, ref parameters);
            comm.TimeoutHandler = null;

            // odeslani dat po castech
            int transportStep = this.comm.DataOutSize;
            data.Position = 0;
            bool read = false;
            while (!read)
            {
                int transportSize = (int)(data.Length - data.Position);
                if (transportSize > transportStep)
                    transportSize = transportStep;
                else
                    read = true;
                parameters.Clear();
                this.comm.SendCommand(32768, ref parameters, data, transportSize);
            }

            parameters.Clear();
            this.comm.SendCommand(1030, ref parameters);
        }

        internal bool CodeLoaded
        {
            // This is false before any Load and after a null Load.
            get { return dataUnicodeFonts != null || dataUi != null || dataMain != null; }
        }

        private bool TimeoutHandler(WaitHandle waitResponse)
        {
            // Returns whether the response arrived within extraTime milliseconds.
            return waitResponse.WaitOne(this.extraTime, false);
        }
    }
}
