namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    /// The wide-band test a start command sets up, as its byte goes to the device (the offset of
    /// the test's start command from 0x0790).
    /// </summary>
    internal enum WideBandTestType : byte
    {
        ReflexTest = 0x04,
    }
}
