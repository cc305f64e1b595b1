namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The TEOAE stimulus.
    /// </summary>
    public enum StimulusType
    {
        Click = 0,
        NonLinear = 1,
        Linear = 2,
        Mixed = 3,
    }
}
