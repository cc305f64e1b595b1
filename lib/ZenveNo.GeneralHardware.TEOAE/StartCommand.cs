namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The commands that start, stop, pause, resume or extend a TEOAE test.
    /// </summary>
    public enum StartCommand : ushort
    {
        Stop,
        Pause,
        Resume,
        Extend,
    }
}
