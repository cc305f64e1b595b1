namespace ZenveNo.GeneralHardware.Common
{
    /// <summary>
    /// The outputs of the device that a transducer is connected to.
    /// </summary>
    public enum OutputTransducer
    {
        Undefined,
        Probe,
        Pressure,
        ContraEar,
        StereoHeadset,
        MaskingHeadset,
    }
}
