namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// How a DPOAE measurement ended.
    /// </summary>
    public enum TestStatusType
    {
        EndedOk,
        ShutDownHidden,
        ShutDownShown,
    }
}
