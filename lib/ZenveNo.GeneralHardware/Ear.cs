namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The tested ear, with the numbers the device takes.
    /// </summary>
    public enum Ear
    {
        Right = 1,
        Left = 2,
    }
}
