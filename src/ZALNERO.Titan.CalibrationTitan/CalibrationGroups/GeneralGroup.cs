/*
 * Groups the general calibration screens, a TransducerSetup and a ClickMonitorCalibration, and
 * labels the group from Resources.General.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;

using ZALNERO.Titan.CalibrationTitan.General;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class GeneralGroup : ICalibrationGroup
    {
        private readonly TransducerSetup transducerSetup;

        private readonly ClickMonitorCalibration clickMonitorCalibration = new ClickMonitorCalibration();

        /// <summary>
        /// The serviceMode flag goes only to TransducerSetup; the click monitor screen is built the
        /// same way in either mode.
        /// </summary>
        public GeneralGroup(bool serviceMode)
        {
            transducerSetup = new TransducerSetup(serviceMode);
        }

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                // Every enumeration yields these same two instances in this order.
                yield return transducerSetup;
                yield return clickMonitorCalibration;
            }
        }

        public override string ToString()
        {
            return Resources.General;
        }
    }
}
