/*
 * Groups the Dpoae calibration screens: a single TransducerCalibration from the Dpoae namespace is
 * built once with the group, returned by Controls on every enumeration, and labelled through
 * Resources.Dpoae.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Dpoae;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class DpGroup : ICalibrationGroup
    {
        private readonly TransducerCalibration transducerCalibration = new TransducerCalibration();

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return transducerCalibration;
            }
        }

        public override string ToString()
        {
            return Resources.Dpoae;
        }

    }
}
