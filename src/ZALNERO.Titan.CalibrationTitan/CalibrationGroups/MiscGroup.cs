/*
 * Groups the miscellaneous screens: hardware service, screen capture, protocol backup, calibration
 * data and Bluetooth settings, built once and yielded by Controls in that order, with the group's
 * label from Resources.Misc.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Hardware;
using ZenveNo.UI.CalibrationUi.Impedance;
using ZALNERO.Titan.CalibrationTitan.Miscellaneous;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class MiscGroup : ICalibrationGroup
    {   
        private readonly HardwareService hardwareSettings;

        private readonly CalibrationData calibrationData;

        private readonly ScreenCapture screenCapture = new ScreenCapture();

        private readonly ProtocolBackup protocolBackup = new ProtocolBackup();

        private readonly BlueToothSettings bluetoothSettings;

        /// <summary>
        /// serviceMode is passed to the hardware service and Bluetooth screens, and it also decides
        /// whether CalibrationData is created at all.
        /// </summary>
        public MiscGroup(bool serviceMode)
        {
            hardwareSettings = new HardwareService(serviceMode);
            bluetoothSettings = new BlueToothSettings(serviceMode);
            if(serviceMode)
            {
                calibrationData = new CalibrationData();
            }
        }

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return hardwareSettings;
                yield return screenCapture;
                yield return protocolBackup;
                // When the group was built with serviceMode false this field is still null, so the
                // sequence then holds null in fourth place.
                yield return calibrationData;
                yield return bluetoothSettings;
            }
        }

        public override string ToString()
        {
            return Resources.Misc;
        }
    }
}
