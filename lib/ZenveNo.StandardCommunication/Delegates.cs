using System.IO;
using System.Threading;

namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// An event from the device: its code, its parameters and, for bulk events, dataLength bytes in data.
    /// </summary>
    public delegate void NewEventDelegate(ushort command, Parameters parameters, Stream data, int dataLength);

    /// <summary>
    /// An event from the device that carries parameters only, delivered as it arrives.
    /// </summary>
    public delegate void NewRealtimeEventDelegate(ushort command, Parameters parameters);

    /// <summary>
    /// An event with a code that no receiver is set for.
    /// </summary>
    public delegate void UnknownEventDelegate(ushort command, Parameters parameters);

    /// <summary>
    /// Called when an answer is late; true keeps waiting on waitResponse, false gives up.
    /// </summary>
    public delegate bool TimeoutHandlerDelegate(WaitHandle waitResponse);

    /// <summary>
    /// The device was unplugged while connected.
    /// </summary>
    public delegate void SurpriseRemovedDelegate();
}
