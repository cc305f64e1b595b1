namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The state of the transducers found by the probe check; the problems are bits that can be combined.
    /// </summary>
    public enum ABRISProbeStatus
    {
        OK = 0,
        LeftProblem = 1,
        RightProblem = 2,
        BinauralProblem = 3,
        ProbeError = 4,
        SpeakerFallout = 8,
        Deactivated = 16,
        NotConnectedProbe = 32,
        NotConnectedHeadset = 64,
        NotConnectedContraProbe = 128,
        UnexpectedProbeLeft = 256,
        UnexpectedProbeRight = 512,
        Unknown = 1024,
    }
}
