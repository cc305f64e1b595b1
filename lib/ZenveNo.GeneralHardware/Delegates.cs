namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// A measurement has ended; errorCode 0 means it ended normally.
    /// </summary>
    public delegate void EndMeasurementDelegate(int errorCode);

    public delegate void ConnectionLostDelegate();

    public delegate void ConnectionEstablishedDelegate();

    /// <summary>
    /// The hardware's command channel was replaced.
    /// </summary>
    public delegate void CommunicationChangedDelegate();

    /// <summary>
    /// The local settings were read again.
    /// </summary>
    public delegate void ReloadedDelegate();
}
