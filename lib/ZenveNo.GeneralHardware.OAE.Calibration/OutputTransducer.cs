namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The DPOAE outputs.
    /// </summary>
    public enum OutputTransducer
    {
        None,
        IpsilateralGenerator,
        IpsilateralBiasTone,
        ContralateralBiasTone,
    }
}
