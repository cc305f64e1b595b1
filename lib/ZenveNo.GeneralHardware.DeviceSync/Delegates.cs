/*
 * Declares a parameterless callback type that returns nothing, for device synchronization.
 */
namespace ZenveNo.GeneralHardware.DeviceSync
{
    public delegate void DataTransferDelegate();
}
