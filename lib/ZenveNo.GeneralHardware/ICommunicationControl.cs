using ZenveNo.StandardCommunication;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Hardware that hands out its command channel.
    /// </summary>
    public interface ICommunicationControl
    {
        IStandardCommunication Communication { get; }
    }
}
