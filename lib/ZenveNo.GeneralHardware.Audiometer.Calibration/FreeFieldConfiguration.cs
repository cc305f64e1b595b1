namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// How the free-field speakers are set up. The low 16 bits hold the number of free-field
    /// outputs in use.
    /// </summary>
    public enum FreeFieldConfiguration
    {
        AllSpeakersConfig1 = 0x00004,
        AllSpeakersConfig2 = 0x10004,
        AllSpeakersConfig1Device2 = 0x20004,
        AllSpeakersConfig2Device2 = 0x30004,
        AllSpeakersConfig1Device3 = 0x40004,
        AllSpeakersConfig2Device3 = 0x50004,
    }
}
