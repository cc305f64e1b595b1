namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// A session of a client on the device, as XML.
    /// </summary>
    public interface IXmlSession
    {

    }
}
