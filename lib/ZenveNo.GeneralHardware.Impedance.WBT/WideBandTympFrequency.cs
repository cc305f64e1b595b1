namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The probe frequencies of a wide band tympanogram.
    /// </summary>
    public enum WideBandTympFrequency
    {
        WBT_TympanometryFrequency1 = 1,
        WBT_TympanometryFrequency2 = 2,
        WBT_TympanometryFrequency6 = 6,
        WBT_TympanometryFrequency8 = 8,
        WBT_TympanometryFrequency10 = 10,
        WBT_TympanometryFrequency11 = 11,
    }
}
