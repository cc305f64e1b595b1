/*
 * Groups the Abris calibration screens behind ICalibrationGroup: one TransducerCalibration
 * instance is created with the group, handed out by Controls, and ToString supplies the group's
 * label from Resources.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Abris;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class AbrisGroup : ICalibrationGroup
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
            return Resources.Abris;
        }

    }
}
