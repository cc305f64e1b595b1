namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Plays a pure tone on a channel of the probe, for testing.
    /// </summary>
    public interface IPuretoneTest
    {
        int Channel { set; }

        int Frequency { set; }

        void Start();

        void Stop();
    }
}
