namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The mode of the Bluetooth module: passing data, or taking setup commands.
    /// </summary>
    public enum BluetoothStatus : short
    {
        DataMode = 0,
        CommandMode = 1,
    }
}
