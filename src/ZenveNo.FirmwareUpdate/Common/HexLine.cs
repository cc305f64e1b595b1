/*
 * Holds one Intel HEX data record: its absolute address and its payload, parsed from hex text. A
 * pristine copy sits beside a working copy, so callers can edit Data and restore it with Revert.
 */
using System;
using System.IO;
using System.Linq;

namespace ZenveNo.FirmwareUpdate.Common
{
    struct HexLine
    {
        readonly int size;
        readonly uint address;
        readonly byte[] data;
        readonly byte[] originalData;

        public HexLine(int size, uint address, Stream srcData)
        {
            // size keeps the byte count plus 5, and Append subtracts the 5 again.
            this.size = size + 5;
            this.address = address;
            this.originalData = new byte[size];
            this.data = new byte[size];
            for (int i = 0; i < size; i++)
            {
                // Each byte uses two hex characters; only the payload is read, so the record's
                // checksum stays unread in the stream.
                this.originalData[i] = (byte)HexFileReader.HexStrToInt(srcData, 2);
            }
            this.Revert();
        }

        public uint Address { get { return address; } }

        public byte[] Data { get { return data; } }

        public void Append(BinaryWriter writer)
        {
            int dataSize = this.size - 5;
            // Written layout: 1 count byte, then the 4-byte address from BinaryWriter in
            // little-endian order, then the working bytes.
            writer.Write((byte)dataSize);
            writer.Write(address);
            writer.Write(data);
        }

        public void Revert()
        {
            Array.Copy(originalData, data, originalData.Length);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.address.ToString("x8"), string.Join("", data.Select(b => b.ToString("X2")).ToArray()));
        }
    }
}
