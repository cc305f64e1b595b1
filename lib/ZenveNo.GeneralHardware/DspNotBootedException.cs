namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The signal processor is not booted with the program that is needed.
    /// </summary>
    public class DspNotBootedException : GeneralHardwareException
    {
        public DspNotBootedException(string mode)
            : base("The device is not booted in " + mode + ".")
        {
        }
    }
}
