namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// A key of the audiometer's keyboard or a trigger.
    /// </summary>
    public enum Key
    {
        LeftTrigger,
        RightTrigger,
        PatientSwitch,
        ExternalTrigger,
        PresentLeft,
        PresentRight,
        NoResponseLeft,
        NoResponseRight,
    }
}
