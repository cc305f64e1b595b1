/*
 * Runs the decay reflex test on the Titan device. Setup values are kept in fields here and in
 * inherited ones. Start copies them into the inherited startLevel, maxLevel and reflexType, then
 * sends StartReflexDecayTest through the base Start. Device events then drive the run. ReflexStart
 * sets currentLevel or ends the run with an error. ReflexData turns raw samples into impedance
 * readings tagged with the stimulus level, or 0 once the stimulus-off time has passed.
 * SubReflexDone resets that off time, and ReflexDecay reports the decay length and ends the run
 * with success.
 */
using System;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Fields such as onTime, offTime, currentLevel, startLevel, maxLevel and warningLevel are
    /// inherited from the reflex base; this class only sets and reads them.
    /// </summary>
    internal class DecayMeasurement : ReflexMeasurementBase, IDecayMeasurement
    {
        #region members
        /// <summary>
        /// Stimulus level used when automatic search is off; the Level setter keeps it within 0 to
        /// 120 inclusive.
        /// </summary>
        private double level = 90;
        /// <summary>
        /// Lower end of the automatic search range, copied to startLevel only when
        /// AutomaticLevelSearch is on.
        /// </summary>
        private double startSearchLevel = 80;
        /// <summary>
        /// Upper end of the automatic search range, copied to maxLevel only when
        /// AutomaticLevelSearch is on.
        /// </summary>
        private double maxSearchLevel = 100;
        /// <summary>
        /// Passed as the last argument of the base Start call and exposed through AutoStart;
        /// defaults to true.
        /// </summary>
        private bool autoRun = true;
        private bool automaticLevelSearch;
        /// <summary>
        /// Time after which samples are reported with level 0; 0 means it has not yet been set for
        /// the current sub-reflex.
        /// </summary>
        private int stimulusOffTimestamp;
        #endregion
        #region construction and destruction

        public DecayMeasurement(TitanHardware hardware)
            : base(hardware)
        {
            // setup defaults
            levelIncrement = 5;
            // Stimulus on time in ms; the Duration setter allows 250 to 30000.
            onTime = 10000;
            offTime = 2000;
            driftCompensation = PressureDriftCompensation.None;
            sensitivity = AutoReflexSensitivity.AutoReflexDefault;
            autoStop = true;

            // Default probe level for the test.
            probeLevel = 85;
        }

        #endregion
        #region overrides

        public override int MeasurementId
        {
            // The id comes from the shared measurement enum, cast to int.
            get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.Decay; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IDecayMeasurement); }
        }

        /// <summary>
        /// Every feature name is reported as supported, whatever its value.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // set events
            TitanHardware.SetEventReceiver(comm, Events.ReflexStart, new NewEventDelegate(this.Event_ReflexStart));
            TitanHardware.SetEventReceiver(comm, Events.ReflexData, new NewEventDelegate(this.Event_ReflexData));
            TitanHardware.SetEventReceiver(comm, Events.SubReflexDone, new NewEventDelegate(this.Event_SubReflexDone));
            TitanHardware.SetEventReceiver(comm, Events.ReflexDecay, new NewEventDelegate(this.Event_ReflexDecayDone));
            TitanHardware.SetEventReceiver(comm, Events.ReflexPressureData, new NewEventDelegate(this.Event_ReflexPresssureData));

            // Automatic search sweeps from the search start level up to the max level; otherwise
            // the single Level is used, with maxLevel 0.
            if (automaticLevelSearch)
            {
                // Both search bounds are read at start time, so changes made after Start do not
                // affect a running test.
                startLevel = startSearchLevel;
                maxLevel = maxSearchLevel;
            }
            else
            {
                startLevel = level;
                maxLevel = 0;
            }

            if (automaticLevelSearch)
            {
                // In command log mode the automatic search is recorded as the automatic reflex
                // type; live runs send it as manual.
                if (commandLogMode)
                    reflexType = ReflexType.Automatic;
                else
                    reflexType = ReflexType.Manual;
            }
            else
                reflexType = ReflexType.Decay;

            // The setup fields above are assigned before this call, so each start uses the values
            // set at that moment.
            Start(comm, Command.StartReflexDecayTest, commandLogMode, autoRun);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The base stop runs before the handlers are removed, so events that arrive during
            // stop are still handled.
            base.Stop(comm);

            // remove events
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexStart);
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexData);
            TitanHardware.RemoveEventReceiver(comm, Events.SubReflexDone);
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexDecay);
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexPressureData);
        }
        #endregion
        #region public setup properties

        public bool AutomaticLevelSearch
        {
            get { return automaticLevelSearch; }
            set { automaticLevelSearch = value; }
        }
        /// <summary>
        /// Accepts 0 to 120 inclusive. It is checked on its own and not compared with
        /// MaxSearchLevel.
        /// </summary>
        public double StartSearchLevel
        {
            get { return startSearchLevel; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                startSearchLevel = value;
            }
        }
        /// <summary>
        /// Accepts 0 to 120 inclusive, checked on its own like StartSearchLevel.
        /// </summary>
        public double MaxSearchLevel
        {
            get { return maxSearchLevel; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                maxSearchLevel = value;
            }
        }
        /// <summary>
        /// Maps to the inherited warningLevel; only negative values are rejected, with no upper
        /// bound.
        /// </summary>
        public double SearchWarningLevel
        {
            get { return warningLevel; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                warningLevel = value;
            }
        }
        public double Level
        {
            get { return level; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                level = value;
            }
        }
        /// <summary>
        /// Stimulus on time in ms. Event_ReflexData adds it to the first sample time to find when
        /// the stimulus stops.
        /// </summary>
        public int Duration
        {
            get { return onTime; }
            set
            {
                if (value < 250)
                    throw new ArgumentOutOfRangeException();
                if (value > 30000)
                    throw new ArgumentOutOfRangeException();
                onTime = value;
            }
        }
        /// <summary>
        /// Stored without range checks.
        /// </summary>
        public int OffTime
        {
            get { return offTime; }
            set { offTime = value; }
        }

        /// <summary>
        /// Explicit interface implementation that returns the inherited DisplayOptions.
        /// </summary>
        IReflexDisplay IDecayMeasurement.DisplayOptions
        {
            get { return DisplayOptions; }
        }
        #endregion
        #region public events

        /// <summary>
        /// Raised both with the aux level from SendAuxLevel and with the decay length from
        /// Event_ReflexDecayDone.
        /// </summary>
        public event NewDecayMeasurementDelegate NewMeasurement;
        /// <summary>
        /// The empty default handlers let these events be raised without a null check.
        /// </summary>
        public event Action<double> ActualPressureMeasured = new Action<double>(
            delegate(double param0) { });
        public event Action<double> NewMeasurementCompliance = new Action<double>(
            delegate(double param0) { });
        public event Action<double, double, double, double> CompliancePhaseMeasured = new Action<double, double, double, double>(
            delegate(double param0, double param1, double param2, double param3) { });
        public event Action<double, double> BaseComplianceMeasured = new Action<double, double>(
            delegate(double param0, double param1) { });
        public bool DriftCompensation
        {
            set
            {
                // On maps to the Drift compensation mode; any mode other than None reads back as
                // true.
                driftCompensation = value ? PressureDriftCompensation.Drift : PressureDriftCompensation.None;
            }
            get
            {
                return driftCompensation == PressureDriftCompensation.None ? false : true;
            }
        }

        /// <summary>
        /// Raised from SendNewMeasurement and once per valid sample in Event_ReflexData.
        /// </summary>
        public event NewReflexMeasurementDelegate NewReflexMeasurement;
        public event ReflexPressureLevelDelegate ReflexPressureLevel;
        #endregion
        #region send notifications
        /// <summary>
        /// The stimulusLevel argument is ignored; the level last set by Event_ReflexStart is sent
        /// instead.
        /// </summary>
        protected override void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (NewReflexMeasurement != null)
                NewReflexMeasurement(time, impedance, this.currentLevel, pressureLevel);
        }

        /// <summary>
        /// Only the level is forwarded; deflectionValue is dropped.
        /// </summary>
        protected override void SendAuxLevel(double level, double deflectionValue)
        {
            if (NewMeasurement != null)
                NewMeasurement(level);
        }



        #endregion
        #region private event-handlers

        /// <summary>
        /// Parameters are read in order: level, status, then a signed value passed to
        /// SendReflexStart.
        /// </summary>
        private void Event_ReflexStart(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The level arrives in tenths of a dB, e.g. 855 → 85.5.
            currentLevel = parameters.ReadUInt16() / 10.0;
            // Reset so the first valid sample of this reflex sets a new stimulus-off time.
            stimulusOffTimestamp = 0;
            int statusCode = parameters.ReadUInt16();
            // A non-zero status ends the measurement, but the start notification below is still
            // sent.
            if (statusCode != 0)
            {
                switch (statusCode)
                {
                    case 1:
                        MeasurementEnded(ErrorCode.TooLarge);
                        break;
                    case 2:
                        MeasurementEnded(ErrorCode.TooSmall);
                        break;
                    default:
                        MeasurementEnded(ErrorCode.Unknown);
                        break;
                }
            }

            // The third parameter is read only after the status has been handled.
            SendReflexStart(currentLevel, parameters.ReadInt16());
        }

        /// <summary>
        /// When nothing subscribes to NewReflexMeasurement, no samples are read and
        /// stimulusOffTimestamp is left unchanged.
        /// </summary>
        private void Event_ReflexData(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            if (NewReflexMeasurement != null)
            {
                const double divisor = 1000.0;

                // Each data event carries five samples of time, impedance and pressure.
                for (int i = 0; i < 5; ++i)
                {
                    // Each sample is read as an unsigned time, then signed impedance and signed
                    // pressure.
                    int time = parameters.ReadUInt16();
                    double z = parameters.ReadInt16();
                    double p = parameters.ReadInt16();

                    // 32700 marks a sample with no value; it is skipped.
                    if ((short)z == NoData)
                        continue;

                    // Raw impedance is in thousandths, e.g. 1250 → 1.25.
                    z = z / divisor;
                    // Only the first valid sample sets the off time. For example, with onTime
                    // 10000 and a first sample at 120, it becomes 10120.
                    if (stimulusOffTimestamp == 0)
                        stimulusOffTimestamp = time + onTime;
                    // Continuing the example, a sample at 10120 still carries currentLevel, and
                    // one at 10121 is sent with level 0.
                    NewReflexMeasurement(time, z, time > stimulusOffTimestamp ? 0 : this.currentLevel, p);
                }
            }
        }

        /// <summary>
        /// This handler ignores its parameters; only the off time is cleared.
        /// </summary>
        private void Event_SubReflexDone(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Cleared so the next sub-reflex computes its own stop time.
            stimulusOffTimestamp = 0;
        }

        /// <summary>
        /// The decay length is read as a signed 16-bit value, with no scaling.
        /// </summary>
        private void Event_ReflexDecayDone(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The decay length is passed on as is, then the measurement ends with success.
            double length = parameters.ReadInt16();

            if (NewMeasurement != null)
                NewMeasurement(length);

            // The run ends only after NewMeasurement has received the length.
            MeasurementEnded(ErrorCode.Success);
        }
        private void Event_ReflexPresssureData(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Pressure is forwarded as the raw signed value, unlike impedance, which is divided by
            // 1000.
            double pressureLevel = parameters.ReadInt16();

            if (ReflexPressureLevel != null)
                ReflexPressureLevel(pressureLevel);
        }

        #endregion
        #region public setup properties

        /// <summary>
        /// Stored in autoRun, which Start passes to the base Start as its last argument.
        /// </summary>
        public bool AutoStart
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

        #endregion
    }
}
