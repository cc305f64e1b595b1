/*
 * Groups the TEOAE calibration screens: one TeoaeCalibration instance is created with the group,
 * Controls yields that same instance every time, and ToString returns Resources.Teoae as the
 * group's label.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.TEOAE;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class TeoaeGroup : ICalibrationGroup
    {
        private readonly TeoaeCalibration teoaeCalibration = new TeoaeCalibration();

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return teoaeCalibration;
            }
        }

        public override string ToString()
        {
            return Resources.Teoae;
        }

    }
}
