namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// Device files that a protocol backup always holds, ahead of the protocol files above 0x10000:
    /// the impedance protocol (the first file of the protocol folder) and the meta index of the
    /// protocols (the protocol list file).
    /// </summary>
    internal enum FileId
    {
        MI = 0x00002,
        IMP = 0x10000,
    }
}
