namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the probe that the probe status monitor reports.
    /// </summary>
    public enum ProbeStatus
    {
        Unknown,
        NotConnected,
        /// <summary>
        /// Connected and waiting to be put in an ear.
        /// </summary>
        DetectingStimulus,
        ProbeTipInEar,
        Measuring,
        ProbeTipBlocked,
        ProbeTipLeaking,
        ProbeTipCloggged,
        BackgroundNoiseTooHigh,
        StimulusLevelTooHigh,
        /// <summary>
        /// The probe is not the type the device is calibrated for.
        /// </summary>
        ProbeTypeDisagree,
    }
}
