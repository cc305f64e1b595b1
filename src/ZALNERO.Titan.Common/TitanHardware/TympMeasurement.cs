/*
 * Runs a tympanometry-style test on the Titan device and turns the device's replies into events
 * for subscribers. Settings are held in range-checked properties, and setting TympType also
 * selects the start command. Start registers device-event handlers for the current type, then
 * sends that command with a packed parameter block. The handlers raise EarVolumeMeasurement,
 * PressureMeasurement and NewMeasurement as data arrive, until a result or done event unsubscribes
 * them and ends the measurement. ProcessHardwareMeasurement reads a complete measurement from a
 * binary stream and raises the same events in one pass. Which receivers are set and later cleared
 * depends on tympType, so it must stay unchanged while a test runs.
 */
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware
{
    class TympMeasurement : MeasurementBase, ITympMeasurement
    {
        /// <summary>
        /// Pressure value sent as the last setting of the start parameters. It starts at 0 and its
        /// property limits it to -600..+300.
        /// </summary>
        private double pressureAfterMeasurement;

        /// <summary>
        /// Counts DspStatusMode events during a reversed test. The constructor and every Start
        /// reset it to 0, and a second event ends the run with an error.
        /// </summary>
        private int startCounter;

        /// <summary>
        /// Backs AutoStart; Start reads it only when commandLogMode is true.
        /// </summary>
        private bool autoRun;

        public TympMeasurement(TitanHardware hardware)
            : base (hardware)
        {
            startCounter = 0;
            DisplayOptions = new TympDisplay();
        }

        public override int MeasurementId
        {
            get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.Tymp; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ITympMeasurement); }
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively. Only these four return true; anything
        /// else, including null, returns false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                case "Frequency":
                    return true;
            }
            return false;
        }

        #region IMeasurementBase members
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Reset so the reversed-test status count begins at zero for this run.
            startCounter = 0;
            //Receivers for the tympanometry complete set must be set up before command is sent.
            switch (tympType)
            {
                case TympType.Tympanometry:
                    TitanHardware.SetEventReceiver(comm, Events.TympEarCanalVolumeData, Event_TympEarCanalVolumeData);
                    TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);
                    TitanHardware.SetEventReceiver(comm, Events.TympStaticComplianceTppGradient, Event_TympStaticComplianceTppGradient);
                    TitanHardware.SetEventReceiver(comm, Events.TympPressureData, Event_TympPressureData);
                    break;
                case TympType.ETFNonPerforated:
                    TitanHardware.SetEventReceiver(comm, Events.TympEarCanalVolumeData, Event_TympEarCanalVolumeData);
                    TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);
                    TitanHardware.SetEventReceiver(comm, Events.TympStaticComplianceTppGradient, Event_TympStaticComplianceTppGradient);
                    TitanHardware.SetEventReceiver(comm, Events.TympPressureData, Event_TympPressureData);
                    break;
                 case TympType.Reversed:
                    TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);
                    TitanHardware.SetEventReceiver(comm, Events.ReversedTympDone, Event_ReversedTympDone);
                    TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, Event_ReversedTympStart);
                    break;
            }

            // The values below are written in a fixed order and width that form the start
            // command's layout. Reordering them or changing a type shifts every later field as the
            // device reads it.
            Parameters parameters = new Parameters();
            parameters.Write<ushort>(probeFrequency);

            parameters.Write<ushort>(pumpSpeed);
            parameters.Write<short>(startPressure);
            parameters.Write<short>(stopPressure);
            parameters.Write<ushort>(resolution);
            // AutoStart chooses between auto and manual start only in command-log mode.
            // Otherwise the test always starts automatically.
            if (commandLogMode)
                parameters.Write<ushort>(autoRun ? StartMode.Auto : StartMode.Manual);
            else
                parameters.Write<ushort>(StartMode.Auto);
            // Level goes out in tenths: the default 85.0 is sent as 850, and the maximum 120 as
            // 1200.
            parameters.Write<ushort>(stimulusLevel * 10);
            parameters.Write<short>(afterMeasurementPressureType);
            parameters.Write<short>(pressureAfterMeasurement);

            // Display settings are appended last: one ushort, two shorts, then two bytes, read
            // from DisplayOptions at the moment Start runs.
            parameters.Write<ushort>(DisplayOptions.GradientDisplay);
            parameters.Write<short>(DisplayOptions.NormativBoxXMax);
            parameters.Write<short>(DisplayOptions.NormativBoxXMin);
            parameters.Write<byte>(DisplayOptions.NormativBoxYMax);
            parameters.Write<byte>(DisplayOptions.NormativBoxYMin);

            // startCommand is chosen by the TympType setter, so the device starts the same test
            // type the receivers above were picked for.
            TitanHardware.SendCommand(comm, startCommand, ref parameters);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The base stop runs first, then the receivers chosen by the current tympType are
            // cleared.
            base.Stop(comm);
            UnsubscribeEvents();
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            // Reads the stored record in a fixed order: settings first, then summary values, then
            // a count followed by that many points.
            probeFrequency = reader.ReadInt16();
            pumpSpeed = (TympPumpSpeed)reader.ReadUInt16();
            startPressure = reader.ReadInt16();
            stopPressure = reader.ReadInt16();
            // Assigning through the property also resets startCommand, and it throws
            // NotSupportedException for any type other than the three the setter handles.
            TympType = (TympType)reader.ReadInt16();
            short volume = reader.ReadInt16();
            short pea = reader.ReadInt16();
            short peaPressure = reader.ReadInt16();
            short mep = reader.ReadInt16();
            short eca = reader.ReadInt16();
            // Three shorts and two bytes are read and dropped only to move the reader to the point
            // count.
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadByte();
            reader.ReadByte();
            short numberOfValues = reader.ReadInt16();

            if (EarVolumeMeasurement != null)
            {
                // Stored in thousandths: a raw 1230 gives 1.23.
                double earCanalVolume = volume / 1000.0;
                EarVolumeMeasurement(earCanalVolume);
            }

            if (NewMeasurement != null)
            {
                // Each point is three shorts: pressure, compliance in thousandths, and percentage.
                // They are read only when NewMeasurement has subscribers; otherwise the reader
                // stays positioned before them.
                for (int i = 0; i < numberOfValues; i++)
                {
                    double pressure = reader.ReadInt16();
                    double compliance = reader.ReadInt16() / 1000.0;
                    double percentage = reader.ReadInt16();
                    NewMeasurement(pressure, compliance, percentage);
                }
            }

            // A peak pressure of exactly 32700 skips TympResult, but the measurement still ends
            // with ErrorCode.OK. In this stored layout mep is read before eca, while the live
            // event carries eca first.
            if (TympResult != null && peaPressure != 32700)
            {
                TympResult(peaPressure, pea / 1000.0, eca / 1000.0, mep);
            }
            MeasurementEnded(ErrorCode.OK);
        }
        #endregion

        #region ITympMeasurement members
        /// <summary>
        /// The default matches startCommand's default of StartTympTest, so the two agree before
        /// TympType is ever set.
        /// </summary>
        private TympType tympType = TympType.Tympanometry;
        public TympType TympType
        {
            get { return tympType; }
            set
            {
                // The value is stored only after the switch, so an unsupported type throws and
                // leaves both tympType and startCommand unchanged.
                switch (value)
                {
                    case TympType.Tympanometry:
                        startCommand = Command.StartTympTest;
                        break;
                    case TympType.Reversed:
                        startCommand = Command.StartTympTestReversed;
                        break;
                    case TympType.ETFNonPerforated:
                        startCommand = Command.StartEtfNonPerforatedTest;
                        break;
                    default:
                        throw new NotSupportedException("Tymp type not supported.");
                }
                tympType = value;
            }
        }

        private double stimulusLevel = 85.0;
        public double StimulusLevel
        {
            get { return stimulusLevel; }
            set 
            {
                // Accepts 0 to 120 inclusive; a value outside that range throws and the stored
                // value is kept.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                stimulusLevel = value; 
            }
        }

        private int probeFrequency = 226;
        public int ProbeFrequency
        {
            get { return probeFrequency; }
            set
            {
                // Accepts 226 to 2000 inclusive, and the default of 226 is the lower bound.
                if (value < 226)
                    throw new ArgumentOutOfRangeException();
                if (value > 2000)
                    throw new ArgumentOutOfRangeException();
                probeFrequency = value;
            }
        }

        private double startPressure = +300.0;
        public double StartPressure
        {
            get { return startPressure; }
            set
            {
                // Start and stop pressure are each checked only against -600..+300, so start may
                // be set below stop.
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > +300)
                    throw new ArgumentOutOfRangeException();
                startPressure = value;
            }
        }
        private double stopPressure = -600;
        public double StopPressure
        {
            get { return stopPressure; }
            set 
            {
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > +300)
                    throw new ArgumentOutOfRangeException();
                stopPressure = value;
            }
        }
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Medium;
        public TympPumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set { pumpSpeed = value; }
        }

        /// <summary>
        /// Both accessors throw NotSupportedException; pump speed is set through PumpSpeed instead.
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

        private double resolution = 10.0;
        public double Resolution
        {
            get { return resolution; }
            set 
            {
                // Accepts 1 to 10 inclusive, and the default of 10 is the upper bound.
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (value > 10)
                    throw new ArgumentOutOfRangeException();
                resolution = value; 
            }
        }

        /// <summary>
        /// Halt, Pause and Resume all throw NotSupportedException.
        /// </summary>
        public void Halt()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Command that Start sends; the TympType setter keeps it in step with tympType.
        /// </summary>
        private Command startCommand = Command.StartTympTest;

        /// <summary>
        /// Written into the start parameters just before pressureAfterMeasurement.
        /// </summary>
        private PressureValueType afterMeasurementPressureType = PressureValueType.AmbientPressure_N;
        public PressureValueType AfterMeasurementPressureType
        {
            get { return afterMeasurementPressureType; }
            set
            {
                afterMeasurementPressureType = value;
            }
        }
        public double PressureAfterMeasurement
        {
            get { return pressureAfterMeasurement; }
            set 
            {
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > +300)
                    throw new ArgumentOutOfRangeException();
                pressureAfterMeasurement = value; 
            }
        }

        /// <summary>
        /// Set once in the constructor to a TympDisplay. Callers change its fields rather than the
        /// object, and Start reads them on each run.
        /// </summary>
        public ITympDisplay DisplayOptions { get; private set; }

        public bool AutoStart
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

        public int InitialEndingPumpSpeed
        {
            get { throw new NotSupportedException("InitialEndingPumpSpeed is not supported by the Titan platoform"); }
            set { throw new NotSupportedException("InitialEndingPumpSpeed is not supported by the Titan platoform"); }
        }

        public event TympEarVolumeDelegate EarVolumeMeasurement;
        public event TympPressureDelegate PressureMeasurement;
        public void Pause()
        {
            throw new NotSupportedException();
        }

        public void Resume()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The getter always returns false and the setter throws, so callers can read this option
        /// but never enable it.
        /// </summary>
        public bool AutoStopAfterPeak
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }
        public event NewTympMeasurementDelegate NewMeasurement;
        public event TympResultDelegate TympResult;
        #endregion

        #region Eventhandling
        /// <summary>
        /// Clears, by passing null, the same receivers Start set for the same tympType, using
        /// hardware.Communication.
        /// </summary>
        private void UnsubscribeEvents()
        {
            switch (tympType)
            {
                case TympType.Tympanometry:
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympEarCanalVolumeData, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureCompliance, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympStaticComplianceTppGradient, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureData, null);
                    break;
                case TympType.ETFNonPerforated:
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympEarCanalVolumeData, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureCompliance, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympStaticComplianceTppGradient, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureData, null);
                    break;
                case TympType.Reversed:
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureCompliance, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.ReversedTympDone, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
                    break;
            }
        }
        
        private void Event_TympEarCanalVolumeData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (EarVolumeMeasurement != null)
            {
                // Volume arrives in thousandths, so a raw 1230 becomes 1.23; the parameter is read
                // only when someone listens.
                double earCanalVolume = parameters.ReadInt16() / 1000.0;

                EarVolumeMeasurement(earCanalVolume);
            }
        }

        private void Event_TympPressureData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Current pressure and then maximum pressure are both read before the subscriber
            // check, and passed on unchanged as doubles.
            int receivedPressureValue = parameters.ReadInt16();
            int maxPressure = parameters.ReadInt16();
            if (PressureMeasurement != null)
            {
                PressureMeasurement((double)receivedPressureValue, (double)maxPressure);
            }
        }

        private void Event_TympPressureCompliance(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (NewMeasurement != null)
            {
                // Each event carries exactly five points of three shorts each. Compliance is in
                // thousandths, so a raw 450 becomes 0.45.
                for (int i = 0; i < 5; i++)
                {
                    double pressure = parameters.ReadInt16();
                    double compliance = parameters.ReadInt16() / 1000.0;
                    double percentage = parameters.ReadInt16();
                    NewMeasurement(pressure, compliance, percentage);
                }
            }
        }

        private void Event_TympStaticComplianceTppGradient(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Unsubscribing first stops further events for this run before the result is raised
            // and the measurement ends.
            UnsubscribeEvents();

            if (TympResult != null)
            {
                // Live order is pea, peaPressure, eca, mep. A peaPressure of 32700 skips
                // TympResult, but the run still ends OK.
                double pea = parameters.ReadInt16() / 1000.0;
                short peaPressure = parameters.ReadInt16();
                double eca = parameters.ReadInt16() / 1000.0;
                double mep = parameters.ReadInt16();
                if (peaPressure != 32700)
                {
                    TympResult(peaPressure, pea, eca, mep);
                }
            }

            MeasurementEnded(ErrorCode.OK);
        }

        private void Event_ReversedTympDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Done event for the reversed test: receivers are cleared and the run ends OK.
            UnsubscribeEvents();
            MeasurementEnded(ErrorCode.OK);
        }
        
        private void Event_ReversedTympStart(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The first DspStatusMode event after Start is accepted. On the second, the count goes
            // from 1 to 2, and since 2 > 1 the handler calls Stop() and ends the run with
            // WBTympReversedTemporomandibularProblem.
            startCounter++;
            if (startCounter > 1)
            {
                Stop();
                MeasurementEnded(ErrorCode.WBTympReversedTemporomandibularProblem);
            }
        }
        #endregion
    }
}
