/*
 * Builds the communication objects that reach a device, either a USB connection for a given
 * product id or a Bluetooth connection, and each call returns a new instance.
 */
using ZenveNo.UsbCommunication;
using ZenveNo.StandardCommunication;
using ZenveNo.StandardCommunication.Bluetooth;

namespace ZALNERO.Titan.Common.TitanHardware
{
    static class HardwareLogic
    {
        /// <summary>
        /// pid selects which USB product id to open.
        /// </summary>
        internal static IStandardCommunication CreateUsbHardware(int pid)
        {
            return new UsbCommunication(pid);
        }

        internal static IStandardCommunication CreateBluetoothHardware()
        {
            // Every call passes the same fixed constructor argument.
            return new ZenveNo.StandardCommunication.Bluetooth.BluetoothCommunication(3);
        }
    }
}
