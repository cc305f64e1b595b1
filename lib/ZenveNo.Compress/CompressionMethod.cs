namespace ZenveNo.Compress
{
    /// <summary>
    /// The compression methods. The number is written into the header of compressed test data,
    /// so it names the method the data was compressed with.
    /// </summary>
    public enum CompressionMethod
    {
        /// <summary>GZip (RFC 1952).</summary>
        Gzip = 1,

        /// <summary>XZ, the method of the module database's compressed test data.</summary>
        IconCompressor = 2,

        /// <summary>XZ at its best compression, the method of compressed print data.</summary>
        UI32XzBest = 3,
    }
}
