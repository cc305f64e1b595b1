namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// The patient's response button pressed or released.
    /// </summary>
    public enum PatientResponse
    {
        LeftOn,
        LeftOff,
        RightOn,
        RightOff,
    }
}
