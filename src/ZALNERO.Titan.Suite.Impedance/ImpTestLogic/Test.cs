using System.Collections.Generic;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using SignalType = ZenveNo.GeneralHardware.Impedance.SignalType;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Base of the impedance tests. A test takes its settings and its test data from SystemCreator,
    /// creates its hardware measurements from the attached hardware, fills its test data from the
    /// measurement events and reports progress to the shared TestObserver.
    /// </summary>
    public abstract class Test
    {
        protected TestType testType = TestType.NoTest;
        protected TestData testData;
        protected TestObserver testObserver;
        protected IGeneralHardware hardware;
        protected IMeasurement measurement;

        /// <summary>
        /// Position of the test in the protocol; reported to the observer with every notice.
        /// </summary>
        protected int testIndex;
        protected int testID;

        /// <summary>
        /// Step of a test with several measurements.
        /// </summary>
        protected int subIndex;
        protected EarSide earSide = EarSide.Right;
        protected TitanTestState testState;
        protected bool isManualMode;

        /// <summary>
        /// Set when a replayed (sync data) measurement ends, so the next replayed sample starts a
        /// new curve.
        /// </summary>
        protected bool IsFirstTimeInNMFromSyncData;

        #region Properties

        public TestType TestType
        {
            get { return testType; }
        }

        public int TestIndex
        {
            get { return testIndex; }
            set { testIndex = value; }
        }

        public int TestID
        {
            get { return testID; }
            set { testID = value; }
        }

        public int SubIndex
        {
            get { return subIndex; }
            set { subIndex = value; }
        }

        public TestObserver TestObserver
        {
            get { return testObserver; }
            set { testObserver = value; }
        }

        /// <summary>
        /// The measurements are created from this hardware in InitTest.
        /// </summary>
        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set { hardware = value; }
        }

        public virtual EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        public TitanTestState TestState
        {
            get { return testState; }
            set { testState = value; }
        }

        public bool IsManualMode
        {
            get { return isManualMode; }
            set { isManualMode = value; }
        }

        #endregion

        #region Test steps

        public abstract void InitTest();
        public abstract void RunTest();
        /// <summary>
        /// Stops the running measurement.
        /// </summary>
        public virtual void Stop()
        {
            if (measurement != null && measurement.Running)
                measurement.Stop();
        }

        public abstract void SetTestData(TestData td);
        public abstract void SetTestSettings(TestSettings ts);
        public abstract TestSettings GetTestSettings();

        /// <summary>
        /// Takes the test data of a saved session back; tests that keep no references into their
        /// data only store it.
        /// </summary>
        public virtual void SetTestDataFromActual(TestData td)
        {
            SetTestData(td);
        }

        public virtual TestSettings GetTestSettings(EarSide side)
        {
            return GetTestSettings();
        }

        /// <summary>
        /// The type the licence and the device know the test by.
        /// </summary>
        public virtual TestType GetTestSettingsType()
        {
            return testType;
        }

        public virtual void RunManualTest()
        {
            RunTest();
        }

        public virtual void StopManualTest()
        {
            Stop();
        }

        /// <summary>
        /// Starts the next step of a test that waits for the user between its steps.
        /// </summary>
        public virtual void ContinueTest()
        {
        }

        public virtual void NotContinueTest(int subIndex)
        {
        }

        public virtual void EndOfSubTest(int testID)
        {
        }

        public virtual void EndMeasurement(int errorCode)
        {
        }

        public virtual void SetManualTestInfo(object obj)
        {
        }

        public virtual void SetTestInfo(object obj)
        {
        }

        public virtual bool IsRunning()
        {
            return measurement != null && measurement.Running;
        }

        /// <summary>
        /// Builds the hardware measurements that replay a session recorded on the device. A test
        /// without measurements returns null.
        /// </summary>
        public virtual List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            return null;
        }

        public virtual void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
        }

        #endregion

        #region Conversion to the hardware's values

        protected TympPumpSpeed ConvertPumpSpeedToHWEnum(PumpSpeed pumpSpeed)
        {
            switch (pumpSpeed)
            {
                case PumpSpeed.PumpSpeedSlow:
                    return TympPumpSpeed.Slow;
                case PumpSpeed.PumpSpeedMedium:
                    return TympPumpSpeed.Medium;
                case PumpSpeed.PumpSpeedFast:
                    return TympPumpSpeed.Fast;
                case PumpSpeed.PumpSpeedFast2:
                    return TympPumpSpeed.Maximum;
                default:
                    return TympPumpSpeed.Slow;
            }
        }

        /// <summary>
        /// Ipsilateral stimuli are played by the probe, contralateral ones by the earphone on the
        /// shoulder box.
        /// </summary>
        protected OutputType ConvertOutputToHWEnum(Output output)
        {
            return output == Output.Ipsi ? OutputType.Probe : OutputType.ShoulderBox;
        }

        /// <summary>
        /// A threshold test plays one level; a growth test steps the level up.
        /// </summary>
        protected ReflexType ConvertReflexTestTypeToHWEnum(TestType type)
        {
            return type == TestType.ReflexGrowth ? ReflexType.refLevelGrowth : ReflexType.Automatic;
        }

        protected ReflexStimulusType ConvertStimulusTypeToHWEnum(Stimulus stimulus)
        {
            return stimulus == Stimulus.BroadBandNoise ? ReflexStimulusType.BroadBandNoise : ReflexStimulusType.PureTone;
        }

        /// <summary>
        /// The wide band reflex measurement takes the stimulus as a signal type.
        /// </summary>
        protected SignalType ConvertStimulusTypeToWBRhwEnum(Stimulus stimulus)
        {
            return stimulus == Stimulus.BroadBandNoise ? SignalType.WBRediNoise : SignalType.PureTone;
        }

        protected AutoReflexSensitivity ConvertTestStopCriteriaToHWEnum(TestStopCriteria criteria)
        {
            switch (criteria)
            {
                case TestStopCriteria._90_PercentConfidenceLimit:
                    return AutoReflexSensitivity.Sensitivity20;
                case TestStopCriteria.Noise:
                    return AutoReflexSensitivity.Maximum;
                default:
                    return AutoReflexSensitivity.AutoReflexDefault;
            }
        }

        /// <summary>
        /// Level of the probe tone in dB SPL; any frequency not in the table falls back to the
        /// 226 Hz level.
        /// </summary>
        protected double GetStimulusLevel(int probeToneFreq)
        {
            switch (probeToneFreq)
            {
                case 226: return 85;
                case 678: return 72;
                case 800: return 70.5;
                case 1000: return 69;
                default: return 85;
            }
        }

        #endregion
    }
}
