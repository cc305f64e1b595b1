/*
 * Maps a CompressionMethod to a new compressor. GZip gets GzipCompressor, both XZ methods share
 * XzCompressor, and any other number throws ArgumentOutOfRangeException naming the value.
 */
using System;

namespace ZenveNo.Compress
{
    /// <summary>
    /// Gives the compressor of a compression method.
    /// </summary>
    public static class CompressorFactory
    {
        public static ICompressor GetCompressor(CompressionMethod method)
        {
            switch (method)
            {
                case CompressionMethod.Gzip:
                    return new GzipCompressor();
                case CompressionMethod.IconCompressor:
                // Both XZ methods go to the same compressor.
                case CompressionMethod.UI32XzBest:
                    return new XzCompressor();
                default:
                    throw new ArgumentOutOfRangeException("method", method, "Unknown compression method.");
            }
        }
    }
}
