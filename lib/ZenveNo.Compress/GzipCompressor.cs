/*
 * Compresses and decompresses GZip by wrapping the given stream in a GZipStream and copying
 * between the two.
 */
using System.IO;
using System.IO.Compression;

namespace ZenveNo.Compress
{
    /// <summary>
    /// GZip through the framework's GZipStream.
    /// </summary>
    internal class GzipCompressor : ICompressor
    {
        public void Compress(Stream input, Stream output)
        {
            // Passing true leaves the caller's output open, and disposing the GZipStream flushes
            // the final block and trailer.
            using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
            {
                input.CopyTo(gzip);
            }
        }

        public void Decompress(Stream input, Stream output)
        {
            using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress, true))
            {
                gzip.CopyTo(output);
            }
        }
    }
}
