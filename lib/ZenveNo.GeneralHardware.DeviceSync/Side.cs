using System;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The ears a session was tested on.
    /// </summary>
    [Flags]
    public enum Side
    {
        None = 0,
        Left = 1,
        Right = 2,
        Both = Left | Right,
    }
}
