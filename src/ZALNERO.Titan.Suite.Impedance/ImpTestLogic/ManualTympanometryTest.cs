/*
 * Drives a manual tympanometry measurement on a hardware object that must be assigned through
 * Hardware first. RunTest calls InitTest, which asks the hardware for an IManualTympMeasurement,
 * subscribes to its sample and end events and pushes the stored probe frequency and stimulus
 * level. RunTest then starts the measurement unless it is already running, and reports start
 * failures through the message handler. Each incoming sample is scaled into a volume and raised
 * through newVolumeDataEvent. Pressure and probe tone can be changed once a measurement object
 * exists, and Stop halts it and raises TestHasStoppedEvent.
 */
using ZenveNo;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;


namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class ManualTympanometryTest
    {
        public ManualTympanometryTest()
        {

        }


        /// <summary>
        /// With no hardware, or when the hardware returns no measurement, this returns early and
        /// leaves any earlier hwMeas and measurement in place. Otherwise each call replaces both
        /// fields with a newly created object.
        /// </summary>
        public void InitTest()
        {
            if (hardware == null)
            {
                return;
            }

            hwMeas =
                hardware.CreateMeasurement<IManualTympMeasurement>();

            if (hwMeas == null)
            {
                return;
            }

            // Both fields point at the same object; measurement is the general IMeasurement view
            // used for Start, Stop and Running.
            measurement = hwMeas;

            hwMeas.NewMeasurement +=
                tympMeas_NewMeasurement;

            measurement.EndMeasurement += EndMeasurement;

            // Sends the values stored so far, so a probe frequency set before InitTest takes
            // effect here.
            hwMeas.ProbeFrequency = probeFrequency;
            hwMeas.StimulusLevel = stimulusLevel;
        }

        public void RunTest()
        {
            InitTest();

            // When the measurement is already running, Start is skipped and nothing is reported.
            if (measurement != null &&
                !measurement.Running)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException mre)
                {
                    ImpCommon.MessageHandler.Instance().Report(
                        Properties.Resources.str_MeasurementRunning, Enums.MessagePriority.Critical, mre);
                }
                catch (HardwareErrorException hee)
                {
                    ImpCommon.MessageHandler.Instance().Report(
                        Properties.Resources.str_HardwareError, Enums.MessagePriority.Critical, hee);
                }
                catch (GeneralHardwareException ghe)
                {
                    // Any other GeneralHardwareException is reported as an unknown error, with an
                    // extra argument 1 that the two other reports do not pass.
                    ImpCommon.MessageHandler.Instance().Report(
                        Properties.Resources.str_Unknow_Error, Enums.MessagePriority.Critical, ghe, 1);
                }
            }
        }

        /// <summary>
        /// Only the stored fields change; a measurement that already exists keeps its old values
        /// until InitTest or SetProbeToneFrequency pushes them.
        /// </summary>
        public void ResetSettings()
        {
            probeFrequency = 226;
            stimulusLevel =
                GetStimulusLevel(probeFrequency);
        }

        /// <summary>
        /// The stopped event fires even when nothing was running or no measurement exists.
        /// </summary>
        public void Stop()
        {
            if (measurement != null &&
                measurement.Running)
            {
                measurement.Stop();
            }


            if (TestHasStoppedEvent != null)
            {
                TestHasStoppedEvent();
            }
        }

        /// <summary>
        /// Clamps to the range -600 to 300, so 450 becomes 300 and -700 becomes -600. The whole
        /// call is ignored before a measurement exists.
        /// </summary>
        public void SetPressureLevel(int level)
        {
            if (hwMeas != null)
            {
                int pressure = level;
                if (pressure < -600)
                {
                    pressure = -600;
                }

                if (pressure > 300)
                {
                    pressure = 300;
                }

                hwMeas.DesiredPressure = pressure;
            }
        }

        /// <summary>
        /// Before a measurement exists, only the frequency is stored and stimulusLevel keeps its
        /// old value. For example, setting 1000 before InitTest sends 1000 with level 85.
        /// </summary>
        public void SetProbeToneFrequency(int frequency)
        {
            probeFrequency = frequency;

            if (hwMeas != null)
            {
                probeFrequency = frequency;
                stimulusLevel = GetStimulusLevel(frequency);

                hwMeas.ProbeFrequency = probeFrequency;
                hwMeas.StimulusLevel = stimulusLevel;
            }
            
        }


        /// <summary>
        /// Frequencies not in the table fall back to 85, the same as 226, so 500 yields 85.
        /// </summary>
        public double GetStimulusLevel(int probeToneFreq)
        {
            switch (probeToneFreq)
            {
                case 226: return 85;
                case 678: return 72;
                case 800: return 70.5;
                case 1000: return 69;
                case 1300: return 71;
                case 2000: return 72;
                default : return 85;
            }
        }
        /// <summary>
        /// Returns false until InitTest has created a measurement.
        /// </summary>
        public bool IsRunnig()
        {
            return ((hwMeas != null) && hwMeas.Running);
        }

        /// <summary>
        /// An error code of zero is a normal end; any other code is forwarded unchanged to the
        /// message handler.
        /// </summary>
        public void EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                ImpCommon.MessageHandler.Instance().Report(errorCode, null);
            }
        }

        #region NewMeasurement
        /// <summary>
        /// Pressure and phase are ignored, and only impedance feeds the volume. For example,
        /// impedance 0.9 at 678 Hz gives 0.3, which becomes 30 on hardware and 300 in simulation.
        /// </summary>
        private void tympMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            // Divides by the ratio of the probe frequency to 226 Hz, kept as a fraction, so
            // 678 gives 3 and 800 gives about 3.54.
            double vol = impedance / (probeFrequency / 226.0);

            if (LogicManager.Instance().UseSimulation)
            {
                vol *= 1000;
            }
            else
            {
                vol *= 100;
            }

            if (newVolumeDataEvent != null)
            {
                newVolumeDataEvent(vol);
            }
        }
#endregion

        #region Properties

        public IGeneralHardware Hardware
        {
            set { hardware = value; }
            get { return hardware; }
        }

        #endregion

        #region Delegates
        /// <summary>
        /// Carries the scaled volume, and is skipped when there are no subscribers.
        /// </summary>
        public event NewVolumeData newVolumeDataEvent;
        public event TestHasStoppedDe TestHasStoppedEvent;
        #endregion

        #region private members

        IGeneralHardware hardware = null;
        /// <summary>
        /// These defaults match the table entry for 226, the same values ResetSettings restores.
        /// </summary>
        int probeFrequency = 226;
        double stimulusLevel = 85;

        IManualTympMeasurement hwMeas = null;
        IMeasurement measurement = null;

        #endregion

    }
}
