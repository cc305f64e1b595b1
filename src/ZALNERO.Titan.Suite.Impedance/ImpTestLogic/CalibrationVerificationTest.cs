/*
 * Runs one volume measurement at 226 Hz through the IVolumeTest interface of the connected
 * hardware and reports whether it passed. Start subscribes to the measurement event. The first
 * reading is compared with 2 ml, Stop is called, and only then is EndOfCalibrationVerificationTest
 * raised with the result. The class has one lazily created instance.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Checks the calibration with the probe in the 2 ml test cavity: the measured volume must be
    /// within 0.1 ml of 2 ml. The first reading ends the check.
    /// </summary>
    public class CalibrationVerificationTest
    {
        private const double CavityVolume = 2.0;
        private const double Tolerance = 0.1;

        private static CalibrationVerificationTest instance;
        private IVolumeTest volumeTest;

        public event EndOfCalibrationVerificationTestDelegate EndOfCalibrationVerificationTest;

        private CalibrationVerificationTest()
        {
        }

        public static CalibrationVerificationTest Instance()
        {
            if (instance == null)
                instance = new CalibrationVerificationTest();
            return instance;
        }

        public void Start()
        {
            IGeneralHardware hardware = Connection.Instance().GetIGeneralHardware();
            // With no hardware or no IVolumeTest interface, Start returns without measuring and
            // the end event is never raised.
            if (hardware == null)
                return;
            volumeTest = hardware.GetInterface<IVolumeTest>();
            if (volumeTest == null)
                return;
            volumeTest.EarVolumeMeasurement += OnVolume;
            volumeTest.Start(226);
        }

        public void Stop()
        {
            if (volumeTest == null)
                return;
            volumeTest.EarVolumeMeasurement -= OnVolume;
            if (volumeTest.Running)
                volumeTest.Stop();
            volumeTest = null;
        }

        private void OnVolume(double phase, double volume, ZenveNo.GeneralHardware.Auxiliary.ProbeStatus probeStatus)
        {
            // For example, 2.08 ml differs by 0.08, which is within 0.1, so it passes, while 1.85
            // ml differs by 0.15 and fails.
            bool passed = Math.Abs(volume - CavityVolume) <= Tolerance;
            // Stop runs before the event, so a handler can call Start again without that new run
            // being stopped or subscribed twice.
            Stop();
            if (EndOfCalibrationVerificationTest != null)
                EndOfCalibrationVerificationTest(passed);
        }
    }
}
