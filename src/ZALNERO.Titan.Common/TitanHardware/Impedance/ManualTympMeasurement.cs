/*
 * Runs a manual tympanometry test on the Titan hardware. Start registers a receiver for pressure
 * and compliance events, stores the communication channel, pushes the current target pressure and
 * pump speed, then sends one start command carrying the sweep settings. While the test runs, the
 * DesiredPressure and PumpSpeed setters send their commands at once over that stored channel. Each
 * incoming device event becomes a pressure, impedance and phase point, queued in three parallel
 * lists under one lock. A BackgroundWorker drains that queue in arrival order and raises
 * NewMeasurement for each point, and Stop clears the channel and removes the event receiver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    /// <summary>
    /// Hardware support for Tymapometry.
    /// </summary>
    class ManualTympMeasurement : MeasurementBase, IManualTympMeasurement 
    {
        public override int MeasurementId
        {
            get
            {
                return 135168;
            }
        }

        public override System.Type GetInterfaceType
        {
            get
            {
                return typeof(IManualTympMeasurement);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other name, including null, falls to default
        /// and reports false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "DesiredPressure":
                case "SweepSpeed":
                case "Frequency":
                    return true;

                default:
                    return false;
            }
        }

        public ManualTympMeasurement(TitanHardware hardware) : base(hardware)
        {
            newMeasurementProvider = new BackgroundWorker();
            // The DoWork handler is kept in a field so it can be detached and re-attached before
            // each run, which leaves exactly one subscription however many times the worker is
            // started.
            newMeasurementProviderDoWork = new DoWorkEventHandler(NewMeasurementProvider);
            // The completion handler restarts the worker when points arrived after the drain loop
            // had already found the queue empty.
            newMeasurementProvider.RunWorkerCompleted += NewMeasurementProviderCompleted;
            pressurePointList = new List<double>();
            impedancePointList = new List<double>();
            phasePointList = new List<double>();
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // configure an event for tympanometry pressure & compliance data updates
            TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);

            // Must be set before the two setters below, because they send their commands over
            // currentComm.
            currentComm = comm;

            // Assigning through the setters sends the stored target pressure and pump speed to the
            // device if running is already true; otherwise they only store the same values again.
            DesiredPressure = desiredPressure;
            PumpSpeed = pumpSpeed;

            // Start payload, in order: probe frequency, a zero word, maximum pressure, minimum
            // pressure, resolution, start mode, stimulus level and pump speed. The casts truncate
            // doubles, so a MaxPressure of 250.7 is sent as 250.
            Parameters par = new Parameters();
            par.Write((ushort)this.probeFrequency);
            par.Write((short)0); // not used at this time
            par.Write((short)this.maxPressure);
            par.Write((short)this.minPressure);
            par.Write((ushort)this.resolution);
            // Outside command log mode the device is always started in Auto mode, and AutoStart
            // has no effect.
            if (commandLogMode)
                par.Write((ushort)(this.autoRun ? StartMode.Auto : StartMode.Manual));
            else
                par.Write((ushort)StartMode.Auto);
            // Stimulus level is sent in tenths of a dB: the default 85 becomes 850.
            par.Write((ushort)(this.stimulusLevel * 10));
            // Sent here as the raw enum value, whereas the PumpSpeed setter sends Maximum as 0x08.
            par.Write((ushort)pumpSpeed);
            
            TitanHardware.SendCommand(comm, Command.StartTympTestManual, ref par);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);

            // Cleared so the live setters have no channel once stopped; they send only while
            // running is true.
            currentComm = null;

            // remove the event for tympanometry pressure & compliance data updates
            TitanHardware.RemoveEventReceiver(comm, Events.TympPressureCompliance);
        }

        /// <summary>
        /// Unused and unecessary actually.
        /// </summary>
        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            // Data for this measurement arrive through Event_TympPressureCompliance, so the
            // generic hardware data path throws on any call.
            throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }

        /// <summary>
        /// Stimulus Level (dB)
        /// </summary>
        /// <returns>0 - 120: 0.1dBSPL steps</returns>
        public double StimulusLevel
        {
            get
            {
                return stimulusLevel;
            }
            set
            {
                // Bounds are inclusive, so 0 and 120 are accepted; any value outside them throws
                // before the field changes.
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();

                stimulusLevel = value;
            }
        }

        /// <summary>
        /// The tone frequency (Hz) that flows into the ear. Default = 226Hz.
        /// </summary>        
        public int ProbeFrequency
        {
            get
            {
                return probeFrequency;
            }
            set
            {
                // Any integer from 226 to 2000 inclusive is accepted, not only particular probe
                // tones.
                if (value < 226) throw new ArgumentOutOfRangeException();
                if (value > 2000) throw new ArgumentOutOfRangeException();

                probeFrequency = value;
            }
        }

        /// <summary>
        /// Minimum Pressure (daPa) The lowest point in the pressure sweep.
        /// </summary>
        /// <returns>-600 - 300: +/- 10Pa steps</returns>
        public double MinPressure
        {
            get
            {
                return minPressure;
            }
            set
            {
                // MinPressure and MaxPressure are checked only against the -600 to 300 range,
                // never against each other.
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();

                minPressure = value;
            }
        }

        /// <summary>
        /// Maximum Pressure (daPa) The highest point in the pressure sweep.
        /// </summary>
        /// <returns>-600 - 300: +/- 10Pa steps</returns>
        public double MaxPressure
        {
            get
            {
                return maxPressure;
            }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();

                maxPressure = value;
            }
        }

        /// <summary>
        /// The target used for setting the pressure pump once the device has been started.
        /// </summary>
        /// <returns>-600 - 300: +/- 10Pa steps</returns>
        public double DesiredPressure
        {
            get
            {
                return desiredPressure;
            }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();

                desiredPressure = value;

                // While a test runs, the new target goes to the device at once with
                // SetTympPressureManual; otherwise it is only stored, and the next Start sends it.
                if (running)
                {
                    Parameters par = new Parameters();
                    // The pressure word is written at offset 4 rather than at the start of the
                    // parameter block.
                    par.Position = 0x04;
                    par.Write((short)desiredPressure);

                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    TitanHardware.SendCommand(currentComm, Command.SetTympPressureManual, ref par);
                    sw.Stop();
                }
            }
        }

        /// <summary>
        /// Set the pump speed from the enumeration.
        /// </summary>
        public TympPumpSpeed PumpSpeed
        {
            get
            {
                return pumpSpeed;
            }
            set
            {
                pumpSpeed = value;
                
                // Like DesiredPressure, this reaches the device only while running; otherwise
                // Start sends the stored value.
                if (running)
                {
                    Parameters par = new Parameters();
                    // Maximum is sent as 0x08; every other speed is sent as its enum value.
                    if (pumpSpeed == TympPumpSpeed.Maximum)
                        par.Write((short)0x08);
                    else
                        par.Write((short)pumpSpeed);
                    TitanHardware.SendCommand(currentComm, Command.SetPumpSpeed, ref par);
                }
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public int PumpSpeedValue
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The pressure resolution.
        /// </summary>
        /// <returns>Any integer number between 1 and 10daPa</returns>
        public double Resolution
        {
            get
            {
                return resolution;
            }
            set
            {
                // Accepted as a double from 1 to 10, but Start sends it cast to an integer, so 2.5
                // becomes 2.
                if (value < 1) throw new ArgumentOutOfRangeException();
                if (value > 10) throw new ArgumentOutOfRangeException();

                resolution = value;
            }
        }

        public void Halt()
        {
            Stop();
        }

        /// <summary>
        /// A new measurement point is available.
        /// </summary>
        public event NewTympMeasurementDelegate NewMeasurement;

        /// <summary>
        /// A new pressure measurement point is available.
        /// </summary>
        public event TympPressureDelegate PressureMeasurement;

        /// <summary>
        /// The measurement has ended and the peak pressure is available.
        /// </summary>
        public event Action<double> PeakPressureResult;

        /// <summary>
        /// The TympResult is available.
        /// </summary>
        public event TympResultDelegate TympResult; 

        /// <summary>
        /// TympanSpan / EarVolume.
        /// </summary>
        public event Action<double> EarVolumeMeasurement;

        /// <summary>
        /// Runs for each TympPressureCompliance event. It reads three signed 16-bit words as
        /// pressure, impedance and phase, and queues them together so the three lists stay the same
        /// length and index-aligned.
        /// </summary>
        private void Event_TympPressureCompliance(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            lock (pointListLock)
            {
            pressurePointList.Add(parameters.ReadInt16());
            // Impedance arrives in thousandths: a raw 1250 is stored as 1.25.
            impedancePointList.Add((double)parameters.ReadInt16() / 1000);
            phasePointList.Add(parameters.ReadInt16());

            // This check runs under the same lock the drain loop holds when it finds the queue
            // empty, so a running worker either takes the new point or a new run is started. A
            // worker that has left its loop but still reports busy is covered by the completion
            // handler.
            if (!newMeasurementProvider.IsBusy)
            {
                // Detaching before attaching keeps exactly one DoWork subscription.
                newMeasurementProvider.DoWork -= newMeasurementProviderDoWork;
                newMeasurementProvider.DoWork += newMeasurementProviderDoWork;
                newMeasurementProvider.RunWorkerAsync();
            }
            }
        }

        /// <summary>
        /// Drains the queue front to back, one point per pass, and returns once it is empty. Each
        /// point is copied out and removed under the lock, but NewMeasurement is raised outside it,
        /// so a slow listener does not stop the event receiver from queuing more points.
        /// </summary>
        private void NewMeasurementProvider(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                double pressure, impedance, phase;
                lock (pointListLock)
                {
                    // Checking one list is enough: all three change together under the same lock,
                    // so their counts are always equal.
                    if (phasePointList.Count == 0)
                        return;
                    pressure = pressurePointList[0];
                    impedance = impedancePointList[0];
                    phase = phasePointList[0];
                    pressurePointList.RemoveAt(0);
                    impedancePointList.RemoveAt(0);
                    phasePointList.RemoveAt(0);
                }

                // Fire the new measurement event for whatever is listening.
                if (NewMeasurement != null)
                    NewMeasurement(pressure, impedance, phase);
            }
        }

        /// <summary>
        /// Restarts the worker if points were queued while it was finishing and IsBusy kept the
        /// receiver from starting it.
        /// </summary>
        private void NewMeasurementProviderCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (pointListLock)
            {
                if (phasePointList.Count > 0 && !newMeasurementProvider.IsBusy)
                    newMeasurementProvider.RunWorkerAsync();
            }
        }

        /// <summary>
        /// If the prob stops for wax it can do a pressure sweep by itself and this boolean is used
        /// to tell wanted it to do that.
        /// </summary>
        public bool AutoStart
        {
            get
            {
                return autoRun;
            }
            set
            {
                autoRun = value;
            }
        }

        public bool ExpansionChamber // Not supported yet.
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #region Private Members

        /// <summary>
        /// The default sweep spans the full accepted range, -600 to 300.
        /// </summary>
        private double minPressure = -600;
        private double maxPressure = 300;
        private double desiredPressure;
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Medium;

        private double resolution = 10;

        private int probeFrequency = 226;
        private double stimulusLevel = 85;

        /// <summary>
        /// The channel used by the live setters; set in Start and cleared in Stop.
        /// </summary>
        private IStandardCommunication currentComm;

        private readonly BackgroundWorker newMeasurementProvider;
        private readonly DoWorkEventHandler newMeasurementProviderDoWork;

        private bool autoRun;

        /// <summary>
        /// Parallel FIFO queues in which index i of each list belongs to the same device event;
        /// every access goes through pointListLock.
        /// </summary>
        private readonly List<double> pressurePointList;
        private readonly List<double> impedancePointList;
        private readonly List<double> phasePointList;
        private readonly object pointListLock = new object();
        #endregion Private Members

        public PressureValueType AfterMeasurementPressureType
        {
            get;
            set;
        }
    }
}
