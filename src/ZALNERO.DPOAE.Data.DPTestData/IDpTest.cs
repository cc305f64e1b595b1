using System;
using System.Timers;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using System.Xml.Serialization;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Delegate for data handler for received test data from hardwär
    /// </summary>
    /// <param name="data"></param>
    public delegate void DataHandler(TestData data); //Eventhandler when data is available from test bench

    /// <summary>
    /// Contract for one test on the measuring device; a caller sets TestSettings and EarSide, calls
    /// InitTest, then Run, and may then Pause and Continue, or Stop. Results arrive through
    /// DataReady, and Done or Stopped report the outcome with an error code.
    /// </summary>
    public interface IDpTest
    {
        /// <summary>
        /// Returns current test status
        /// </summary>
        TestStatus TestStatus { get; set; }
        /// <summary>
        /// True will save the raw data from the test to file whilst the test completes.
        /// </summary>
        bool SaveRawDataToFile
        {
            get;
            set;
        }
        /// <summary>Returns type of test - Level, Threshold, DPgram or Manual</summary>
        TestType TestType { get; }
        /// <summary>Ear selection for test on master</summary>
        EarSide EarSide { get; set; }
        /// <summary>
        /// TestId and TestIndex are separate settable values; TestIndex is the position used when
        /// the test runs in an automatic sequence together with AutoRun.
        /// </summary>
        int TestId { get; set; }
        TestData TestData { get; }
        int TestIndex { get; set; }
        bool AutoRun { get; set; } //Set when test is part on automatic test sequence

        /// <summary>
        /// Both this property and GetTestSettings expose the settings; SetTestSettings replaces
        /// them.
        /// </summary>
        TestSettings TestSettings { get; }

        /// <summary>True if test points have been added, such as by receiving data from other device</summary>
        bool PointsHaveBeenAdded { get; set; }

        //Events
        event DataHandler ProbeCheckDataReady;
        /// <summary>
        /// Raised on every TestStatus change, so subscribers can follow the Run, Pause, Continue
        /// and Stop transitions without polling IsRunning.
        /// </summary>
        event TestStatusChangedHandler TestStatusChanged;
        event ProbeStatusChangedHandler ProbeStatusChanged;
        event UpdateTimeHandler UpdateTime;
        /// <summary>Invokes whenever a new measurement is done with an updated noise measurement</summary>
        event NoiseLevelChangedHandler NoiseLevelChanged;
        /// <summary>Will tell if too high levels are used (reject level is exceded)</summary>
        event LevelExceededHandler LevelExceeded;
        /// <summary>
        /// Started, Paused, Continued, Cleared and Closed carry no data; Stopped and Done pass the
        /// sender and an integer error code.
        /// </summary>
        event EventHandler Started;
        event StoppedHandler Stopped;
        /// <summary>Event is called when the test has completed</summary>
        event StoppedHandler Done;
        /// <summary>
        /// DataReady carries measurement results, while ProbeCheckDataReady carries probe check
        /// data forwarded through InvokeProbeDataReady.
        /// </summary>
        event DataHandler DataReady;
        /// <summary>Event occurs after test has been shut down</summary>
        event EventHandler Closed;
        event EventHandler Cleared;
        event EventHandler Paused;
        event EventHandler Continued;

        /// <summary>Prepare for a syncronized left-right test. Test is prepared for the eear indicated in the function</summary>
        void PrepareSyncDataChangeSide(ZenveNo.GeneralSuiteAndModuleInterface.EarSide eSide);
        /// <summary>Put everything on standby, and ready for use. Is used when DPOAEManager is initialized</summary>
        void Activate();
        /// <summary>Initialize test for measurement based on current settings</summary>
        void InitTest();
        /// <summary>Initialize test based on currentsettings</summary>
        void InitManualTest();
        /// <summary>
        /// Deactivates the test. This implies unloading equipment 
        /// </summary>
        void Deactivate();
        /// <summary>Run test</summary>    
        void Run();
        /// <summary>Stop test, and return status in call back</summary>
        void Stop();
        /// <summary>Reset event that a too high level has been presented</summary>
        void ResetLevelExceeded();
        /// <summary>Continue current test</summary>
        void Continue();
        /// <summary>Go to the next test point</summary>
        void GotoNextMeasurepoint();
        /// <summary>Pause test</summary>
        void Pause();
        /// <summary>Whenever the test reject between the two tones introduced into the test, the test will reject if higher level than this value is measured</summary>
        void SetRejectionLevel(int level);
        /// <summary>Turn rejection level on/off</summary>
        void SetRejectionLevelOff(bool rejectionLevelOff);
        /// <summary>Trial function, that works when no new data is introduced. This will update the time left</summary>
        void DisengageTimer();
        /// <summary>Set the test data</summary>
        /// <param name="td"></param>
        void SetTestData(TestData td);
        /// <summary>Set the the data for the test</summary>
        /// <param name="ts"></param>
        void SetTestSettings(TestSettings ts);
        /// <summary>Indicates if the test is running</summary>

        bool IsRunning();

        TestSettings GetTestSettings();
        /// <summary>called from EventReceived in DPOAEManager</summary>
        /// <param name="data"></param>
        void InvokeProbeDataReady(TestData data);
        /// <summary>Returns a testsettings para type, enum</summary>
        TestType GetTestSettingsType();
        /// <summary>Updates the settings prior to test</summary>
        void UpdateSettings();
        /// <summary>Clears old data </summary>
        void ClearData();
        /// <summary>
        /// Takes a probe tone frequency and returns the stimulus level the test will use for it.
        /// </summary>
        double GetStimulusLevel(int probeToneFreq);
        /// <summary>Release resources at shutodwn</summary>
        void Shutdown();
    } // IDpTest

    public delegate void TestStatusChangedHandler(TestStatus status);
    public delegate void ProbeStatusChangedHandler(ProbeStatus status);
    /// <summary>
    /// timeLeft is a long count of remaining test time, updated by the test timer.
    /// </summary>
    public delegate void UpdateTimeHandler(long timeLeft);
    /// <summary>
    /// Reports the new noise level together with the L1 and L2 stimulus levels in effect when it
    /// was measured.
    /// </summary>
    public delegate void NoiseLevelChangedHandler(int level, int currentL1, int currentL2);
    public delegate void LevelExceededHandler();
    public delegate void StoppedHandler(object sender, int errorCode);
}
