using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Hardware;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    /// <summary>
    /// Calibration group for the hardware screens; its only screen is one OutputCalibrationSimple
    /// instance, kept for the group's lifetime.
    /// </summary>
    internal class HardwareGroup : ICalibrationGroup
    {
        private readonly OutputCalibrationSimple outputCalibration = new OutputCalibrationSimple();

        /// <summary>
        /// Yields the same instance on every enumeration, so screen state survives re-enumeration.
        /// </summary>
        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return outputCalibration;
            }
        }

        public override string ToString()
        {
            return Resources.Hardware;
        }
    }
}
