using System.Collections.Generic;
using System.IO;
using System;
using System.Text;

namespace ZenveNo.FirmwareUpdate.Common
{
    /// <summary>
    /// Parses Intel HEX records into HexLine entries, keeping only data records inside a given
    /// address window.
    /// </summary>
    class HexFileReader
    {
        /// <summary>
        /// Read Hex file and creates List with binary data with direct access address.
        /// </summary>
        /// <param name="data">Opened HEX file</param>
        /// <param name="lowerAddressLimit">Hex file is filter with this lower address</param>
        /// <param name="higherAddressLimit">Hex file is filter with this higher address</param>
        /// <param name="lowestAddress">Minimum address in read hex file</param>
        /// <param name="highestAddress">Maximum address in read hex file</param>
        /// <returns></returns>
        internal List<HexLine> ReadHexFile(Stream data, uint lowerAddressLimit, uint higherAddressLimit, out uint lowestAddress, out uint highestAddress)
        {
            var lines = new List<HexLine>();
            // Starts inverted so the first accepted record sets both bounds; with no accepted
            // record lowestAddress stays uint.MaxValue and highestAddress 0.
            lowestAddress = uint.MaxValue;
            highestAddress = 0;

            uint currentAddressBase = 0;

            bool earlyFinish = false;
            while (!earlyFinish)
            {
                int c = 0;
                // Skips everything up to the next record start colon, including line ends and
                // checksums of the previous record.
                while ((c != ':') && (c != -1))
                    c = data.ReadByte();
                // End of stream without an end-of-file record is accepted and returns what was
                // read so far.
                if (c == -1)
                    break;
                // read size and address
                uint size = HexStrToInt(data, 2);
                if (size == uint.MaxValue)
                    throw new FormatException("Invalid format of CPU HEX file.");
                uint address = HexStrToInt(data, 4);
                byte type = (byte)HexStrToInt(data, 2);

                switch (type)
                {
                    case 0:
                        // Type 4 records give the upper 16 bits; base 0x6600 and offset 0x0010
                        // give 0x66000010.
                        address |= currentAddressBase << 16;
                        // Records must lie wholly inside the window; a record crossing either
                        // limit is dropped.
                        if ((address >= lowerAddressLimit) && ((address + size) <= higherAddressLimit))
                        {
                            // highestAddress is one past the last byte, so highest minus lowest is
                            // the byte span.
                            if (highestAddress < address + size)
                                highestAddress = address + size;
                            if (lowestAddress > address)
                                lowestAddress = address;

                            HexLine h = new HexLine((int)size, address, data);
                            lines.Add(h);
                        }
                        break;
                    // Type 1 is the end-of-file record and stops reading.
                    case 1:
                        earlyFinish = true;
                        break;
                    // Record types other than 0, 1 and 4 are ignored.
                    case 4:
                        currentAddressBase = HexStrToInt(data, 4);
                        break;
                }
            }
            return lines;
        }

        /// <summary>
        /// Read hex number
        /// </summary>
        /// <param name="data">data stream</param>
        /// <param name="length">number of symbols in hex number</param>
        /// <returns>Number represented in hex text in data.</returns>
        internal static uint HexStrToInt(Stream data, int length)
        {
            // Reads a fixed count of ASCII hex digits; Convert.ToUInt32 throws FormatException on
            // non-hex text.
            byte[] hex = new byte[length];
            data.Read(hex, 0, length);
            string str = Encoding.ASCII.GetString(hex);
            return Convert.ToUInt32(str, 16);
        }
    }
}
