using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
using ZALNERO.Titan.SuiteData;

namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
    /// <summary>
    /// Is fired when a new Protocol has been found in the a field equiped unit
    /// </summary>
    public delegate void ProtocolAddedDelegate(ModuleId moduleId, Protocol protocol);

    /// <summary>
    /// Is fired when a protocol needs to be removed from a specific FieldTesting unit  
    /// </summary>
    public delegate void ProtocolRemovedDelegate(ModuleId moduleId);
}
