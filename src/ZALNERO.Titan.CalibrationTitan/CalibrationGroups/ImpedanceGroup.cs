/*
 * Groups the impedance calibration screens: the constructor builds five calibration controls once,
 * Controls yields them in a fixed order on each enumeration, and ToString gives the group's label
 * from Resources.
 */
using System.Collections.Generic;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Impedance;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    internal class ImpedanceGroup : ICalibrationGroup
    {
        private readonly TransducerCalibration transducerCalibration;
                                                
        private readonly ProbeSpeakerCalibration probeSpeakerCalibration;

        private readonly PressureCalibration pressureCalibration;

        private readonly VolumeCalibration volumeCalibration;

        private readonly WideBandCalibration wideBandcalibration;

        /// <summary>
        /// All five controls are created here rather than on each enumeration, so any state a
        /// screen holds survives switching between the screens of the group.
        /// </summary>
        public ImpedanceGroup()
        {
            transducerCalibration = new TransducerCalibration();
            probeSpeakerCalibration = new ProbeSpeakerCalibration();
            pressureCalibration = new PressureCalibration();
            volumeCalibration = new VolumeCalibration();
            wideBandcalibration = new WideBandCalibration();
        }

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                // The order of these yields sets the order in which consumers receive the screens:
                // transducer, probe speaker, pressure, volume, then wide band.
                yield return transducerCalibration;
                yield return probeSpeakerCalibration;
                yield return pressureCalibration;
                yield return volumeCalibration;
                yield return wideBandcalibration;
            }
        }

        public override string ToString()
        {
            return Resources.Impedance;
        }
    }
}
