/*
 * Uploads one DSP code image, read from an LDR file, to the device. Load buffers the file behind a
 * 4-byte length prefix and reads the version and code type from a header block in the image. It
 * rejects a file whose type differs from the one this instance was built for. Send then issues a
 * start command, streams the buffer in DataOutSize chunks, and ends with a closing command.
 * Loading null clears the buffer so Send does nothing.
 */
using System;
using System.IO;
using ZenveNo.FirmwareUpdate.Common;
using ZenveNo.FirmwareUpdate.Interfaces;
using ZenveNo.StandardCommunication;
using System.Text;

namespace ZenveNo.FirmwareUpdate.Titan
{
    sealed class DspCodeUpgrade : IFirmwareUpgrade
    {
        /// <summary>
        /// Holds the length prefix followed by the file bytes; null means there is nothing to send.
        /// </summary>
        private MemoryStream data;
        private readonly IStandardCommunication comm;
        private readonly CodeType codeType;

        public DspCodeUpgrade(CodeType codeType, IStandardCommunication comm)
        {
            this.codeType = codeType;
            this.comm = comm;
        }

        public Version FileFirmwareVersion { get; private set; }

        public Version HardwareFirmwareVersion { get; set; }
        public string FileExtention { get { return "ldr"; } }

        public string Name
        {
            get
            {
                switch (codeType)
                {
                    case CodeType.DspCodeImp:
                        return "IMP";
                    case CodeType.DspCodeCalibration:
                        return "CALIB";
                    case CodeType.DspCodeOae:
                        return "DPOAE";
                    case CodeType.DspCodeTeoae:
                        return "TEOAE";
                    case CodeType.DspCodeAbr:
                        return "ABR";
                    default:
                        return "";
                }
            }
        }

        public string VersionFormat { get { return "{0}.{1:00}.{2}.{3}"; } }

        public long CalculateChangedSize()
        {
            throw new NotSupportedException();
        }

        public void Load(Stream data, Version version)
        {
            if (data == null)
            {
                this.data = null;
                this.FileFirmwareVersion = version;
                return;
            }
            // this.data is stripped of Intel HEX header
            int size = (int)data.Length;
            this.data = new MemoryStream(size + 4);
            // The prefix holds the file length in the machine's byte order; Send reports the size
            // without these 4 bytes.
            this.data.Write(BitConverter.GetBytes(size), 0, 4);

            // Copies from data's current position; FindDspVersion then rewinds data itself.
            StreamTools.Copy(data, this.data);

            DspCodeType codeTypeOfFile;
            this.FileFirmwareVersion = FindDspVersion(data, out codeTypeOfFile);
            // The check runs after this.data is replaced, so the exception leaves the new buffer
            // held.
            if (DspCodeType != codeTypeOfFile)
                throw new FormatException("Firmware file is not of type: " + DspCodeType);
        }

        public void Send()
        {
            if (this.data == null)
                return;

            Parameters parameters = new Parameters();
            parameters.Write<ushort>((ushort)this.codeType);
            parameters.Write<int>(0); // kam se posunout v datech
            parameters.Write<int>(this.data.Length - 4); // velikost dat

            this.comm.SendCommand(1029, ref parameters);

            // odeslani dat po castech
            int transportStep = this.comm.DataOutSize;
            // Rewinding is needed because Load left the buffer at its end, and it means the prefix
            // goes out as the first 4 bytes. The loop recomputes what remains from Position, so it
            // relies on SendCommand advancing the stream by each chunk. Example: 1000 bytes with a
            // step of 256 go as 256, 256, 256, 232.
            this.data.Position = 0;
            bool read = false;
            while (!read)
            {
                int transportSize = (int)(this.data.Length - this.data.Position);
                if (transportSize > transportStep)
                    transportSize = transportStep;
                else
                    read = true;
                parameters.Clear();
                this.comm.SendCommand(32768, ref parameters, this.data, transportSize);
            }

            parameters.Clear();
            this.comm.SendCommand(1030, ref parameters);
        }

        internal static Version FindDspVersion(Stream data, out DspCodeType codeType)
        {
            // Reads the 48-byte block mapped at 0xFF800000. Bytes 0-1 hold minor, 8-9 major, 16-17
            // the code type, and 24-47 ASCII text whose NULs become spaces.
            data.Position = 0;
            byte[] buff = ReadPartialMemoryBlock(data, 0xFF800000, 48);
            ushort minor = BitConverter.ToUInt16(buff, 0);
            ushort major = BitConverter.ToUInt16(buff, 8);
            ushort rawCodeType = BitConverter.ToUInt16(buff, 16);
            codeType = (DspCodeType)rawCodeType;
            // A value outside the enum becomes Unknown, which matches in Load only if this
            // instance also maps to Unknown.
            if (!Enum.IsDefined(typeof(DspCodeType), codeType))
                codeType = DspCodeType.Unknown;
            string version = Encoding.ASCII.GetString(buff, 24, 24).Replace('\0', ' ');
            return TitanHardware.ReadVersionFromString(major, minor, version);
        }

        internal DspCodeType DspCodeType
        {
            get
            {
                // Maps the constructor's CodeType to the DspCodeType that a file header must
                // report.
                switch (codeType)
                {
                    case CodeType.DspCodeImp:
                        return DspCodeType.Imp;
                    case CodeType.DspCodeCalibration:
                        return DspCodeType.Calib;
                    case CodeType.DspCodeOae:
                        return DspCodeType.Dpoae;
                    case CodeType.DspCodeAbr:
                        return DspCodeType.Abr;
                    case CodeType.DspCodeTeoae:
                        return DspCodeType.Teoae;
                    default:
                        return DspCodeType.Unknown;
                }
            }
        }

        /// <summary>
        /// Walks LDR records: a 4-byte address, a 4-byte size and 2-byte flags, then the payload
        /// unless flag bit 0 is set. Each record starting inside the window of blockLength bytes
        /// from startAddress is copied in, clipped to the window. The walk stops at end of stream
        /// or once blockLength bytes are gathered, then rewinds to 0. Uncovered bytes stay zero.
        /// </summary>
        private static byte[] ReadPartialMemoryBlock(Stream ldrData, uint startAddress, uint blockLength)
        {
            // The reader is left undisposed because disposing a BinaryReader closes ldrData.
            BinaryReader reader = new BinaryReader(ldrData);

            byte[] partial = new byte[blockLength];

            uint remainingBytes = blockLength;

            while (remainingBytes > 0)
            {
                // EOF Detect
                if (ldrData.Position == ldrData.Length)
                    break;

                // v ldr souboru je 32 bitova adresa
                uint blockAddress = reader.ReadUInt32();
                // v ldr souboru je 32 bitova velikost
                uint blockSize = reader.ReadUInt32();
                short sectionEnded = reader.ReadInt16();
                // A flagged record has no payload, so inside the window it contributes blockSize
                // zero bytes.
                byte[] dataBlock = (sectionEnded & 0x01) != 0 ? null : reader.ReadBytes((int)blockSize);

                if (blockAddress >= startAddress && blockAddress < startAddress + blockLength)
                {
                    if (dataBlock == null)
                        dataBlock = new byte[blockSize];

                    uint dstIndex = blockAddress - startAddress;

                    uint remain = blockLength - dstIndex;
                    uint copyLen;

                    // Example: a 100-byte record at startAddress + 16 copies 32 bytes to index 16.
                    if (remain < blockSize)
                        copyLen = remain;
                    else
                        copyLen = blockSize;

                    Array.Copy(dataBlock, 0, partial, dstIndex, copyLen);

                    remainingBytes = remainingBytes - copyLen;
                }
            }

            ldrData.Position = 0;

            return partial;
        }

    }
}
