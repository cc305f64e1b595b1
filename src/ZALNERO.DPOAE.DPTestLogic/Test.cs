/*
 * Abstract base for a test that drives one hardware measurement and reports its progress through a
 * set of events. Every event uses custom add accessors that ignore a handler already subscribed,
 * and each is raised through a protected On method that subclasses call from their hardware
 * callbacks. OnTestStarted and OnTestDone also record the start time and the results in the
 * session manager, keyed by the settings' test name and the ear side, so SetTestSettings must run
 * before a test starts. A subclass creates the measurement, typically in InitTest, after which
 * Run, Stop, Pause, Continue and Shutdown act on it.
 */
using System;
using System.Collections.Generic;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.DPTestLogic
{
    public abstract class Test : IDpTest
    {
        #region Delegate of handlers

        /// <summary>
        /// Event handler for test start,
        /// </summary>
        private EventHandler started;
        /// <summary>
        /// Raised with code 0 by Stop and Shutdown, and with the given code by OnTestStopped.
        /// </summary>
        private StoppedHandler stopped;
        /// <summary>
        /// Raised only by OnTestDone, after the results are stored.
        /// </summary>
        private StoppedHandler done;
        private DataHandler dataReady;
        private EventHandler closed;
        private EventHandler cleared;
        private EventHandler paused;
        private EventHandler continued;
        private ProbeStatusChangedHandler probeStatusChanged;
        private UpdateTimeHandler updateTime;
        private NoiseLevelChangedHandler noiseLevelChanged;
        private LevelExceededHandler levelExceeded;
        private TestStatusChangedHandler testStatusChanged;

        /// <summary>
        /// Raised only through InvokeProbeDataReady, separately from the ordinary DataReady event.
        /// </summary>
        private DataHandler probeCheckDataReady;

        #endregion

        #region Protected fields

        /// <summary>
        /// Null until a subclass creates it; Run and IsRunning check for null, but Stop, Continue,
        /// Pause and Shutdown here read Running directly and so need it set.
        /// </summary>
        protected IMeasurement measurement;

        /// <summary>
        /// get/set for the settings on a test
        /// </summary>
        protected TestSettings testSettings;

        #endregion

        #region Lifetime

        protected Test ()
        {
            // TestId starts at -1; TestIndex reads and writes this same value.
            TestId = -1;
            TestType = default(TestType);
            EarSide = EarSide.Right;
            PointsHaveBeenAdded = false;
            SaveRawDataToFile = false;
        }

        public abstract void ClearData();

        #endregion

        #region Test events methods

        protected virtual void OnTestStarted ( object sender, EventArgs e )
        {
            started?.Invoke ( sender, e );
            // Uses testSettings.TestName, so settings must have been assigned before a start is
            // reported.
            DpSessionManager.Instance ().SetStartTime ( testSettings.TestName, EarSide );		
        }

        protected virtual void OnTestStopped ( object sender, int errorCode )
        {
            // Subscribers run before the status is updated, so during the callback they still see
            // the previous TestStatus.
            stopped?.Invoke ( sender, errorCode );

            TestStatus = (TestStatus)errorCode;
        }

        private TestStatus testStatus;
        /// <summary>
        /// Set to true only in OnTestDone; nothing shown resets it, so IsDone stays true for the
        /// rest of this object's life.
        /// </summary>
        private bool isdone = false;

        public TestStatus TestStatus
        {
            get { return testStatus; }
            set
            {
                // Listeners are notified only on a real change; setting None twice in a row raises
                // TestStatusChanged once.
                if (testStatus != value)
                {
                    testStatus = value;
                    if (testStatusChanged != null)
                        testStatusChanged(testStatus);
                }
            }
        }

        protected virtual void OnTestDone(object sender, int testStatus)
        {
            // AutoRun is cleared and the status set, which may raise TestStatusChanged, before
            // results are stored and Done is raised, so Done handlers see the final status and
            // session results.
            AutoRun = false;
            TestStatus = (TestStatus)testStatus;

            isdone = true;

            DpSessionManager.Instance().SetResults(TestStatus, testSettings.TestName, EarSide);
            if (done != null)
            {
                done(sender, testStatus);
            }
        }

        protected virtual void OnProbeStatusChanged(object sender, ProbeStatus status)
        {
            if(probeStatusChanged != null)
                probeStatusChanged(status);
        }

        protected virtual void OnTestStatusChanged( object sender, TestStatus status )
        {
            // The status is assigned only when at least one TestStatusChanged subscriber exists;
            // with none, the value passed in is not stored.
            if ( testStatusChanged != null )
                TestStatus = status;
        }

        // Timer

        protected virtual void OnUpdateTime(object sender, int timeLeft)
        {
            if (updateTime != null)
            {
                updateTime(timeLeft);
            }
        }

        // Noise level

        protected virtual void OnNoiseChanged(object sender, int level, int currentL1, int currentL2)
        {
            if (noiseLevelChanged != null)
            {
                noiseLevelChanged(level, currentL1, currentL2);
            }
        }

        protected virtual void OnLevelExceeded(object sender)
        {
            levelExceeded?.Invoke();
        }

        protected virtual void OnTestBegin(object sender, int errorCode)
        {
            // Raises Started like OnTestStarted, but without recording a start time in the
            // session.
            if(started != null)
                started(sender, new EventArgs());
        }

        protected virtual void OnDataReady ( TestData data )
        {
            dataReady?.Invoke ( data );
        }

        protected virtual void OnTestClosed(object sender, EventArgs e)
        {
            if(closed != null)
                closed(sender, e);
        }

        protected virtual void OnTestCleared(object sender, EventArgs e)
        {
            if (cleared != null)
                cleared(sender, e);
        }

        protected virtual void OnTestPaused(object sender, EventArgs e)
        {
            if(paused != null)
                paused(sender, e);
        }

        protected virtual void OnTestContinued(object sender, EventArgs e)
        {
            if(continued != null)
                continued(sender, e);
        }

        #region Events

        public event DataHandler ProbeCheckDataReady
        {
            add
            {
                // Every event below repeats this pattern: a handler already in the invocation list
                // is not added twice, so it runs once per raise, while remove is a plain
                // unsubscribe.
                if (probeCheckDataReady == null || !ContainsDelegate ( probeCheckDataReady.GetInvocationList (), value ))
                    probeCheckDataReady += value;
            }
            remove
            {
                probeCheckDataReady -= value;
            }
        }

        public event TestStatusChangedHandler TestStatusChanged
        {
            add
            {
                if ( testStatusChanged == null || !ContainsDelegate ( testStatusChanged.GetInvocationList (), value ) )
                    testStatusChanged += value;
            }
            remove
            {
                testStatusChanged -= value;
            }
        }

        public event ProbeStatusChangedHandler ProbeStatusChanged
        {
            add
            {
                if ( probeStatusChanged == null || !ContainsDelegate ( probeStatusChanged.GetInvocationList (), value ) )
                    probeStatusChanged += value;
            }
            remove
            {
                probeStatusChanged -= value;
            }
        }

        public event UpdateTimeHandler UpdateTime
        {
            add
            {
                if ( updateTime == null || !ContainsDelegate ( updateTime.GetInvocationList (), value ) )
                    updateTime += value;
            }
            remove
            {
                updateTime -= value;
            }
        }

        public event NoiseLevelChangedHandler NoiseLevelChanged
        {
            add
            {
                if ( noiseLevelChanged == null || !ContainsDelegate ( noiseLevelChanged.GetInvocationList (), value ) )
                    noiseLevelChanged += value;
            }
            remove
            {
                noiseLevelChanged -= value;
            }
        }
        
        public event LevelExceededHandler LevelExceeded
        {
            add
            {
                if ( levelExceeded == null || !ContainsDelegate ( levelExceeded.GetInvocationList (), value ) )
                    levelExceeded += value;
            }
            remove
            {
                levelExceeded -= value;
            }
        }

        public event EventHandler Started
        {
            add
            {
                if ( started == null || !ContainsDelegate ( started.GetInvocationList (), value ) )
                    started += value;
            }
            remove
            {
                started -= value;
            }
        }

        public event StoppedHandler Stopped
        {
            add
            {
                if ( stopped == null || !ContainsDelegate ( stopped.GetInvocationList (), value ) )
                    stopped += value;
            }
            remove
            {
                stopped -= value;
            }
        }

        public event StoppedHandler Done
        {
            add
            {
                if ( done == null || !ContainsDelegate ( done.GetInvocationList (), value ) )
                    done += value;
            }
            remove
            {
                done -= value;
            }
        }

        public event DataHandler DataReady
        {
            add
            {
                if ( dataReady == null || !ContainsDelegate ( dataReady.GetInvocationList (), value ) )
                    dataReady += value;
            }
            remove
            {
                dataReady -= value;
            }
        }

        public event EventHandler Closed
        {
            add
            {
                if ( closed == null || !ContainsDelegate ( closed.GetInvocationList (), value ) )
                    closed += value;
            }
            remove
            {
                closed -= value;
            }
        }

        public event EventHandler Cleared
        {
            add
            {
                if ( cleared == null || !ContainsDelegate ( cleared.GetInvocationList (), value ) )
                    cleared += value;
            }
            remove
            {
                cleared -= value;
            }
        }

        public event EventHandler Paused
        {
            add
            {
                if ( paused == null || !ContainsDelegate ( paused.GetInvocationList (), value ) )
                    paused += value;
            }
            remove
            {
                paused -= value;
            }
        }

        public event EventHandler Continued
        {
            add
            {
                if ( continued == null || !ContainsDelegate ( continued.GetInvocationList (), value ) )
                    continued += value;
            }
            remove
            {
                continued -= value;
            }
        }

        #endregion

        #region Properties

        public bool SaveRawDataToFile
        {
            get;
            set;
        }

        public TestType TestType
        {
            get;
            protected set;
        }

        public EarSide EarSide
        {
            get;
            set;
        }

        public int TestId
        {
            get;
            set;
        }

        public TestData TestData
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reports the flag that OnTestDone sets; the setter discards the value, so the flag can
        /// change only through OnTestDone.
        /// </summary>
        public bool IsDone
        {
            get { return isdone; }
            private set { }
        }

        public TestSettings TestSettings
        {
            get { return testSettings; }
        }

        public bool PointsHaveBeenAdded
        {
            get;
            set;
        }

        #endregion
        #endregion

        #region Public methods
        

        #region Synchronization methods. Maked to supress errors in other projects

        public virtual void PrepareSyncDataChangeSide ( EarSide eSide )
        {
            // Does nothing here; DpGramTest overrides it to switch the ear side.
            return;
        }

        #endregion

        public virtual void Activate ()
        {
            // do task specific for different test types here.
        }

        public virtual void InitTest ()
        {
            // do task specific for different test types here.
        }

        public virtual void InitManualTest ()
        {
        }

        /// <summary>
        /// Delegate.Equals matches on both target and method, so the same method bound to two
        /// different instances counts as two distinct handlers.
        /// </summary>
        private static bool ContainsDelegate ( IEnumerable<Delegate> list, Delegate value )
        {
            foreach ( var handler in list )
            {
                if ( handler.Equals ( value ) )
                    return true;
            }
            return false;
        }

        public virtual void Deactivate ()
        {
            // do task specific for different test types here.
        }

        /// <summary>
        /// Starts the test
        /// </summary>
        public virtual void Run ()
        {
            // Does nothing without a measurement or while one is running, so a repeated Run does
            // not restart a measurement already in progress.
            if ( measurement == null )
                return;

            if ( measurement.Running )
                return;

            measurement.Start ();
        }

        /// <summary>
        /// Stops the test
        /// </summary>
        public virtual void Stop ()
        {
            if ( measurement.Running )
                measurement.Stop ();

            // Stopped is raised with code 0 even when the measurement was not running.
            stopped?.Invoke ( this, 0 );
        }

        public IGeneralHardware Hardware { get; set; }

        public virtual void ResetLevelExceeded()
        {
            // Calling this on a subclass that does not override it throws, so any test type
            // offering level-exceeded reset must provide its own version.
            throw new Exception("override this method");
        }

        /// <summary>
        /// Continues a paused test
        /// </summary>
        public virtual void Continue()
        {
            // The base version only raises the Continued event, and only while running; the
            // hardware is not told to continue.
            if(!measurement.Running)
                return;
            
            if(continued != null)
                continued(this, new EventArgs());
        }

        public virtual void GotoNextMeasurepoint()
        {
        }

        /// <summary>
        /// Pauses a running test
        /// </summary>
        public virtual void Pause()
        {
            // As with Continue, only the Paused event is raised, and only while the measurement is
            // running.
            if(!measurement.Running)
                return;
            
            if(paused != null)
                paused(this, new EventArgs());
        }

        public int TestIndex
        {
            get
            {
                return TestId;
            }
            set
            {
                TestId = value;
            }
        }

        public bool AutoRun { get; set; }

        /// <summary>
        /// Set the rejection level
        /// </summary>
        /// <param name="level">New rejection level</param>
        public virtual void SetRejectionLevel(int level)
        {
            
        }
        
        /// <summary>
        /// Will set rejection level off in the DpgramSettings
        /// object that is asociated with this test.
        /// </summary>
        /// <param name="rejectionLevelOff">boolean value to turn rejection levels on or off</param>
        public virtual void SetRejectionLevelOff ( bool rejectionLevelOff )
        {

        }

        /// <summary>
        /// Disables automatic run with time i.e. run without time limit
        /// </summary>
        public virtual void DisengageTimer()
        {
        
        }
        
        /// <summary>
        /// Sets the test data
        /// </summary>
        public virtual void SetTestData(TestData td)
        {
            // DpGramTest turns on peak pressure only when this has been set to non-null data.
            TestData = td;
        }

        /// <summary>
        /// Sets the tests settings
        /// </summary>
        /// <param name="ts"></param>
        public virtual void SetTestSettings(TestSettings ts)
        {
            // DpGramTest reads from and writes into these settings, for example the points-added
            // flags and the rejection-off switch.
            testSettings = ts;
        }

        /// <summary>
        /// Check if the measurement is running
        /// </summary>
        /// <returns>true if the measurement is running</returns>
        public virtual bool IsRunning()
        {
            // Safe to call before any measurement exists; in that case it returns false.
            return measurement != null && measurement.Running;
        }

        /// <summary>
        /// Gets the settings for the test
        /// </summary>
        /// <returns>A Settings object corresponding to this test</returns>
        public virtual TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public virtual List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            return null;
        }

        public virtual TestType GetTestSettingsType()
        {
            return TestType;
        }

        public virtual void UpdateSettings ()
        {

        }

        public double GetStimulusLevel ( int probeToneFreq )
        {
            // Each listed frequency maps to a fixed level; any other value, e.g. 500, falls to the
            // default and returns 85, the same as 226.
            switch ( probeToneFreq )
            {
                case 226:       return 85;
                case 678:       return 72;
                case 800:       return 70.5;
                case 1000:      return 69;
                case 1300:      return 71;
                case 2000:      return 72;
                default:
                                return 85;

            }

        }

        #endregion

        /// <summary>
        /// Shuts down the measuring.
        /// <remarks>This method was added to make the system possible to shut down
        /// before any measurement has been done. </remarks>
        /// </summary>
        public void Shutdown()
        {
            // The measurement must implement IDpGeneralMeasurement for the shutdown call to be
            // reached while it is running.
            if(measurement.Running)
            {
                ZenveNo.GeneralHardware.OAE.IDpGeneralMeasurement dpMeasurement = 
                    (ZenveNo.GeneralHardware.OAE.IDpGeneralMeasurement) measurement;
                if ( dpMeasurement != null )
                    dpMeasurement.ShutDownMeasurement();
            }
            // Stopped is raised with code 0 whether or not a measurement was running.
            stopped?.Invoke ( this, 0 );
        }

        public void InvokeProbeDataReady ( TestData data )
        {
            // Subscribers receive the data exactly as passed in.
            if ( probeCheckDataReady != null )
                probeCheckDataReady ( data );
        }
    }
}
