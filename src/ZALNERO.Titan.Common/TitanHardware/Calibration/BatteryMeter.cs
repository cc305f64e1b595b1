/*
 * Sends one SetInitialsToDs2786 command carrying three bytes: the character 'C', then 6, then 19.
 * No reply is read, so the caller gets no confirmation from the unit.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    using System;
    using ZenveNo.GeneralHardware.HardwareCalibration;
    using ZenveNo.StandardCommunication;

    internal class BatteryMeter : IBatteryMeter
    {
        private IHardware hardware;

        public BatteryMeter(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IBatteryMeter Members

        public void Program()
        {
            Parameters parameters = new Parameters();
            parameters.Write((byte)'C');
            parameters.Write((byte)6);
            parameters.Write((byte)19);
            hardware.Communication.SendCommand((UInt16)Command.SetInitialsToDs2786, ref parameters);
        }

        #endregion
    }
}
