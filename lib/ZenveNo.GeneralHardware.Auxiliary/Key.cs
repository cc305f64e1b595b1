namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// A key of the device keyboard to which test commands are bound. The keys without a fixed
    /// function are named by their index on the keyboard.
    /// </summary>
    public enum Key
    {
        Left = 0,
        Right = 1,
        DownWithPatientCommand = 2,
        UpWithPatientCommand = 3,
        UnknownIndex4 = 4,
        UnknownIndex5 = 5,
        UnknownIndex9 = 9,
        UnknownIndex10 = 10,
    }
}
