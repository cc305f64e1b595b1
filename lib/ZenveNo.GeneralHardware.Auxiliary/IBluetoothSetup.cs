namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Setup of the device's Bluetooth module.
    /// </summary>
    public interface IBluetoothSetup
    {
        void PerformAutoSetup();

        /// <summary>
        /// Sends a command to the module in command mode; ReadBuffer returns its answer.
        /// </summary>
        void SendCommand(string command);

        string ReadBuffer();

        int BaudRate { get; set; }

        BluetoothStatus BluetoothStatus { get; set; }

        bool TestSetup();

        void ClearPairing();
    }
}
