/*
 * Copies stream contents through a 256-byte buffer, either until the input ends or for at most a
 * given byte count, and then flushes the output.
 */
using System.IO;

namespace ZenveNo.FirmwareUpdate.Common
{
    static class StreamTools
    {
        public static void Copy(Stream input, Stream output)
        {
            byte[] buffer = new byte[256];
            while (true)
            {
                int read = input.Read(buffer, 0, 256);
                if (read <= 0)
                    break;
                output.Write(buffer, 0, read);
            }
            output.Flush();
        }

        public static void Copy(Stream input, Stream output, int length)
        {
            byte[] buffer = new byte[256];
            // The copy stops early if the input ends first, and a length of 0 or less copies
            // nothing. Example: length 600 reads 256, 256, then 88.
            while (length > 0)
            {
                int read;
                if (length < 256)
                    read = input.Read(buffer, 0, length);
                else
                    read = input.Read(buffer, 0, 256);

                if (read <= 0)
                    break;
                length -= read;
                output.Write(buffer, 0, read);
            }
            output.Flush();
        }
    }
}
