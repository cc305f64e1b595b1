namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The transducer a reflex stimulus is played on: the probe (ipsilateral) or the contralateral
    /// earphone.
    /// </summary>
    public enum Output
    {
        Ipsi,
        Contra
    }
}
