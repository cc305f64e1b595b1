namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// Backup and restore of the protocols on the device.
    /// </summary>
    public interface IProtocolList
    {
        void BackupProtocols(string fileName);

        void RestoreProtocols(string fileName);
    }
}
