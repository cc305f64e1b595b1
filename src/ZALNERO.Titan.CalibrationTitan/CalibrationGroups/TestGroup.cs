/*
 * Groups the test screens: pressure, colored diode, volume, pure tone and electrode impedance
 * tests, each created once by a field initializer and handed out by Controls, with the group's
 * label from Resources.Test.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Impedance;
using ZenveNo.UI.CalibrationUi.Test;
using ZALNERO.Titan.CalibrationTitan.Properties;
using ZALNERO.Titan.CalibrationTitan.Test;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class TestGroup : ICalibrationGroup
    {
        private readonly PressureTest2 pressureTest = new PressureTest2();

        private readonly ColoredDiodeTest diodeTest = new ColoredDiodeTest();

        private readonly VolumeTest volumeTest = new VolumeTest();

        private readonly PuretoneTest puretoneTest = new PuretoneTest();

        private readonly ElectrodeImpedanceTest electrodeImpedanceTest = new ElectrodeImpedanceTest();

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                // Each enumeration yields the same five instances in this order, so a consumer
                // that enumerates twice gets the same objects, not new screens.
                yield return pressureTest;
                yield return diodeTest;
                yield return volumeTest;
                yield return puretoneTest;
                yield return electrodeImpedanceTest;
            }
        }

        public override string ToString()
        {
            return Resources.Test;
        }
    }
}
