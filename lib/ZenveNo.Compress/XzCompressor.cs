using System;
using System.IO;
using SharpCompress.Compressors.Xz;

namespace ZenveNo.Compress
{
    /// <summary>
    /// XZ: reading hands on to SharpCompress's XZStream. Writing XZ is not available (no served
    /// package writes it).
    /// </summary>
    internal class XzCompressor : ICompressor
    {
        public void Compress(Stream input, Stream output)
        {
            throw new NotSupportedException("Writing XZ data is not available.");
        }

        public void Decompress(Stream input, Stream output)
        {
            // The XZStream is not disposed, so the caller's input stream stays open.
            XZStream xz = new XZStream(input);
            xz.CopyTo(output);
        }
    }
}
