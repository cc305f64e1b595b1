using System;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// A module's part in synchronizing with the device: its protocols go to the device and the
    /// device's sessions come back into the database.
    /// </summary>
    public interface IModuleSync
    {
        void GetProtocolSetup(string protocolName, ZenveNo.GeneralHardware.DeviceSync.IProtocol protocol);
        void PrepareSyncData(ZenveNo.GeneralHardware.DeviceSync.ISession session);
        void SaveToDatabase(IClient client, DateTime createDate);
        ZenveNo.GeneralHardware.DeviceSync.Side CurrentSide { set; }
    }
}
