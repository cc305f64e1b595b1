namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The device's index files.
    /// </summary>
    public enum MetaFileId
    {
        IndexFile = 1,
        ProtocolFile = 2,
        NotUsedFile = 3,
        ImageListFile = 8,
    }
}
