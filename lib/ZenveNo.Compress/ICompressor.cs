using System.IO;

namespace ZenveNo.Compress
{
    /// <summary>
    /// Compresses and decompresses streams with one method; both calls read the input from its
    /// position and leave both streams open.
    /// </summary>
    public interface ICompressor
    {
        void Compress(Stream input, Stream output);

        void Decompress(Stream input, Stream output);
    }
}
