using System.IO;

namespace ZenveNo.Logic.Tools.IO
{
    /// <summary>
    /// Stream helpers.
    /// </summary>
    public static class StreamTools
    {
        private const int BufferSize = 4096;

        /// <summary>
        /// Copies the source from its position to its end into the destination, at the destination's
        /// position. Both streams are left at the end of the copy.
        /// </summary>
        public static void Copy(Stream source, Stream destination)
        {
            byte[] buffer = new byte[BufferSize];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, read);
            }
        }
    }
}
