/*
 * Runs the TEOAE measurement side of the module as a lazily created singleton: it picks the
 * platform from the connected hardware, sends test settings and band criteria to the instrument,
 * and turns the instrument's events into session data and its own events for the UI. Running data
 * is stored as it arrives; bulk data is handed through a lock and a ManualResetEvent to a
 * background worker that copies it into the current test, evaluates it and stops the test on a
 * refer result. Queued test indexes run one after another from the end-test handler. Device-sync
 * records go through the same transfer code, one test per record, while norm data, licenses and
 * saving are delegated to helper objects and DataManager.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.IO;

using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.GeneralHardware.Auxiliary;

using ZenveNo.GeneralHardware.Impedance;

using ZenveNo.GeneralHardware.DeviceSync;

using System.ComponentModel;

using ZenveNo.Components;
using MiaDatabase;
using System.Globalization;
using System.Threading;

using System.Xml.Schema;

using ISession = ZenveNo.DatabaseInterface.ISession;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;
using System.Drawing;

namespace ZALNERO.TEOAE.TELogic
{
    public partial class TestManager
    {
        /// <summary>
        /// Eight fixed overlay colors, exposed in this order through OverlayColors.
        /// </summary>
        private static readonly Color ChartHistory1 = Color.FromArgb(102, 102, 102);
        private static readonly Color ChartHistory2 = Color.FromArgb(102, 194, 165);
        private static readonly Color ChartHistory3 = Color.FromArgb(231, 138, 195);
        private static readonly Color ChartHistory4 = Color.FromArgb(122, 0, 122);
        private static readonly Color ChartHistory5 = Color.FromArgb(252, 141, 98);
        private static readonly Color ChartHistory6 = Color.FromArgb(166, 216, 84);
        private static readonly Color ChartHistory7 = Color.FromArgb(141, 160, 203);
        private static readonly Color ChartHistory8 = Color.FromArgb(204, 51, 255);

        public delegate void OnLostConnection();
        public delegate void OnProbeConnectionDelegate(bool connected);
        public delegate void OnProbeStatusDelegate(ZenveNo.GeneralHardware.TEOAE.ProbesStatus prostatus);
        public delegate void OnRunningDataDelegate(ZenveNo.GeneralHardware.TEOAE.RunningData rData);
        public delegate void OnEndTestDelegate(ZenveNo.GeneralHardware.TEOAE.EndTestData passresult);
        public delegate void OnProbeDataDelegate(ZALNERO.TEOAE.TECommon.TEProbeData probedata);
        public delegate void OnBulkDataDelegate(int TestIndex);
        public delegate void OnProtocolLoadedDelegate();
        public delegate void OnTestIndexChangeDelegate(int index, bool keepUISettings);
        public delegate void OnShoulderBoxButtonPushDelegate();
        public delegate void OnMessageDelegate(string message);
        public delegate void OnSessionLoadedDelegate(bool iscurrent);
        public delegate void OnLicenseUpdateDelegate();
        public delegate void OnTestStartedDelegate(bool extend);

        public event OnLostConnection onLostConnection;
        public event OnRunningDataDelegate onRunningData;
        public event OnTestStartedDelegate onStartTest;
        public event OnEndTestDelegate onEndTest;
        public event OnProbeStatusDelegate onProbeStatus;
        public event OnProbeDataDelegate onProbeData;
        public event OnBulkDataDelegate onBulkData;
        public event OnProtocolLoadedDelegate onProtocolLoaded;
        public event OnTestIndexChangeDelegate onTestIndexChange;
        public event OnShoulderBoxButtonPushDelegate onShoulderBoxButtonPush;
        public event OnMessageDelegate onMessage;
        public event OnSessionLoadedDelegate onSessionLoaded;
        public event OnLicenseUpdateDelegate onLicenseUpdate;
        private static TestManager instance;
        DataManager dataManager;
        SettingHolder settingHolder;
        /// <summary>
        /// -1 cast to RegionCode marks the region as not set; PublishRegion skips it.
        /// </summary>
        RegionCode regioncode = (RegionCode)(-1);
        EarSide earSide = EarSide.Right;
        /// <summary>
        /// Ear of the last device-sync record; used for running data while the module is inactive.
        /// </summary>
        EarSide syncEarSide = EarSide.Right;
        TestStatus testStatus = TestStatus.Stopped;
        bool dualView = true;
        bool showSummary = false;
        bool isSimulated = true;
        /// <summary>
        /// Advanced before each sync record is stored, so -1 makes the first record land in test 0.
        /// </summary>
        int syncIndex = -1;
        /// <summary>
        /// Defaults until a measurement is created; with 256 and 22050 PinSpacing is 11025 / 256 ≈
        /// 43.07.
        /// </summary>
        int fftSize = 256;
        int sampleRate = 22050;
        /// <summary>
        /// -1 until a test is selected; most handlers index the session's tests with it.
        /// </summary>
        int currentTestIndex = -1;
        /// <summary>
        /// Session test indexes queued by StartTest and kept sorted by UpdateTestsToRun;
        /// testsToRunIndex points at the running entry and is -1 before any start.
        /// </summary>
        List<int> testsToRun = new List<int>();
        int testsToRunIndex = -1;
        bool isHistoric = false;
        bool moduleActive = false;
        bool isExtended = false;
        /// <summary>
        /// Set by StopTest so the end-test handler ends the queue instead of starting the next
        /// test.
        /// </summary>
        bool stopClicked = false;
        Configuration.SuiteType suiteType;
        Platform hardwareType;
        ITEOAEMeasurement teMeasurement;
        List<IMeasurement> syncMeasurements;
        ISuite suiteControl;
        private IGeneralHardware hardware;
        IShoulderBoxButton shoulderBoxButton;
        LicenseManager licenseManager;
        TestSettings calcSettings;
        /// <summary>
        /// Runs the bulk-processing loop that Activate starts.
        /// </summary>
        STABackgroundWorker bulkBackgroundWorker = new STABackgroundWorker();
        /// <summary>
        /// Signals the worker that bulkdata holds a new block; DeActivate and Close also set it so
        /// a waiting worker wakes and can exit.
        /// </summary>
        ManualResetEvent bulkReady = new ManualResetEvent(false);
        /// <summary>
        /// Loop flag of the worker: set by Activate, cleared by DeActivate and Close.
        /// </summary>
        bool bulkThreadRunning = false;
        /// <summary>
        /// Guards bulkdata, one whole bulk-processing step and test-index changes against each
        /// other.
        /// </summary>
        object lockobjet = new object();
        BulkData bulkdata;
        /// <summary>
        /// Result code handed to the end-test event: RunTest resets it to 0 and the worker sets
        /// 0x01 on a refer.
        /// </summary>
        int passresult = 0;

        List<ITENormDataCollection> normDataCollections;
        /// <summary>
        /// Selected norm data guid; empty means GetNormData falls back to the first loaded
        /// collection.
        /// </summary>
        string normdataGuid = "";
        List<Color> colors = new List<Color>() { ChartHistory1, ChartHistory2, ChartHistory3, ChartHistory4, ChartHistory5, ChartHistory6, ChartHistory7, ChartHistory8 };
        EchoViewType evt;

        private TestManager()
        {
            dataManager = new DataManager();
            settingHolder = new SettingHolder();

            licenseManager = LicenseManager.Instance();

            // Every protocol loaded into the holder resets the live session to that protocol
            // through settingHolder_ProtocolLoaded.
            settingHolder.ProtocolLoaded += new SettingHolder.ProtocolLoadedDelegate(settingHolder_ProtocolLoaded);

            // Messages reported through MessageHandler are passed to this manager's onMessage
            // subscribers.
            TECommon.MessageHandler.Instance().MessageEvent += new MessageEventHandler(TestManager_MessageEvent);
            bulkBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(bulkBackgroundWorker_DoWork);
            bulkBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bulkBackgroundWorker_RunWorkerCompleted);
            // The starting ear comes from the general settings.
            earSide = settingHolder.GeneralSettings.DefaultEarside;
        }

        void TestManager_MessageEvent(string context, string message, int priority, Exception e)
        {
            SetMessage(message);
        }

        public static TestManager Instance()
        {
            // Created on first call; the constructor also builds the DataManager and SettingHolder
            // used by everything else.
            if (instance == null)
            {
                instance = new TestManager();
            }

            return instance;
        }

        public TETest Test
        {
            // Always reads the live session at CurrentTestIndex, even in historic view, so a test
            // must be selected.
            get { return DataManagerObj.CurrentSession.Tests[CurrentTestIndex]; }
        }


     
        public double NeutralPressure
        {
            get
            {
                // Stays 0 when there is no suite, no pressure interface, or the reading is NaN.
                double returnValue = 0;
                if (suiteControl != null)
                {
                    IPressureData pinput = suiteControl.GetInterface<IPressureData>();
                    if (pinput != null)
                    {
                        double presssurepin = pinput.MiddleEarPressure(EarSide);
                        // double.Equals treats NaN as equal to NaN, unlike ==, so this test does
                        // catch a NaN reading.
                        if (!presssurepin.Equals(double.NaN))
                        {
                            returnValue = presssurepin;
                        }
                    }
                }
                return returnValue;
            }
        }

        public int FFTSize
        {
            get { return fftSize; }
        }

        public int SampleRate
        {
            get { return sampleRate; }
        }

        public double PinSpacing
        {
            get
            {
                // Width of one FFT bin, half the sample rate over the FFT size: (22050 / 2) / 256
                // ≈ 43.07 with the defaults; it follows the measurement's values once hardware is
                // set.
                return ((double)SampleRate / 2) / FFTSize;
            }
        }

        public ISuite SuiteControl
        {
            get { return suiteControl; }
            set { suiteControl = value; }
        }


        public TestSettings CalcSettings
        {
            set { calcSettings = value; }
            get { return calcSettings; }
        }

        public bool IsExtended
        {
            get { return isExtended; }
        }

        public List<Color> OverlayColors
        {
            get { return colors; }
        }

        public bool ModuleActive
        {
            get { return moduleActive; }
        }

        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set
            {
                // The old hardware's lost-connection handler is removed before switching, so only
                // the newest hardware can stop a test.
                if (hardware != null)
                {
                    hardware.ConnectionLost -= new ConnectionLostDelegate(OnDisconnect);
                }
                hardware = value;
                hardware.ConnectionLost += new ConnectionLostDelegate(OnDisconnect);

                // A simulated connection always runs as Titan; a real one is Eris for the HH,
                // HHHistoric and HDHH suite types and Undefined for any other.
                if(hardware.ConnectionType == ZenveNo.GeneralHardware.ConnectionType.Simulated){
                    HardwareType = Platform.Titan;
                }else{
                    switch (TEConfig.TEConfig.Configuration.SuiteType)
                    {
                        case Configuration.SuiteType.HH:
                            HardwareType = Platform.Eris;
                           break;
                       case Configuration.SuiteType.HHHistoric:
                            HardwareType = Platform.Eris;
                           break;
                       case Configuration.SuiteType.HDHH:
                            HardwareType = Platform.Eris;
                           break;
                       default:
                            HardwareType = Platform.Undefined;
                           break;
                    }
                }
               
                // DataManager replaces the live session only when this platform differs from its
                // last one.
                dataManager.SetHardwareType(HardwareType, isHistoric);

                teMeasurement = hardware.CreateMeasurement<ITEOAEMeasurement>();
                // FFT size and sample rate now come from the new measurement, so PinSpacing
                // changes from here on.
                fftSize = teMeasurement.FFTSize;
                sampleRate = teMeasurement.SamplingRate;

                teMeasurement.onTEDataReady +=new OnTEDataReadyDelegate(teMeasurement_onTERunningData);
                teMeasurement.onTEEndTest += new ZenveNo.GeneralHardware.TEOAE.OnEndTestDelegate(teMeasurement_onEndTest);
               
                teMeasurement.onTEProbeStatus += new OnTEOAEProbeDelegate(teMeasurement_onTEProbeStatus);
                teMeasurement.onTEBulkData += new OnTEOAEBulkDataDelegate(teMeasurement_onTEBulkData);
                teMeasurement.onTEOAEMessage += new OnTEOAEMessageDelegate(teMeasurement_onTEOAEMessage);
                teMeasurement.onTEStartTest += new OnStartTestDelegate(teMeasurement_onStartTest);
                // Licenses are read from the new hardware and license subscribers are told.
                ReadLicense();
                // Just re-activate to update TE.
                if (moduleActive)
                {
                    Activate();
                }
            }
        }

        private void OnDisconnect() {
            // A running or paused test is stopped when the connection drops.
            if (testStatus != TestStatus.Stopped)
            {
                StopTest();
            }
        }


        public string NormDataGuid
        {
            set { normdataGuid = value; }
        }

        public List<ITENormDataCollection> NormDataCollections
        {
            get
            {
                // Loaded once: a missing folder or a load error still leaves a list, possibly
                // empty or partial, so loading is not tried again.
                if (normDataCollections == null)
                {
                    LoadNormDataCollections();
                }

                return normDataCollections;
            }
        }

        private void LoadNormDataCollections()
        {    
            // Every .xml file in the module's NormData folder is validated against NormData.xsd
            // from the same folder.
            string path = TEConstants.ModuleDataPath + "\\NormData\\";
            string schemaPath = "NormData.xsd";

            normDataCollections = new List<ITENormDataCollection>();
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!Directory.Exists(path))
            {
                return;
            }

            try
            {
                foreach (FileInfo f in dir.GetFiles("*.xml"))
                {
                    TECommon.TENormDataCollection col = TECommon.TENormDataCollection.Load(f.FullName, path + schemaPath);
                    // Files that load as null are skipped; an exception ends the loop and keeps
                    // the collections read so far.
                    if (col != null)
                    {
                        normDataCollections.Add(col);
                    }
                }
            }
            catch (Exception)
            {
                 return;
            }
        }

        public ITENormDataCollection GetNormData(string guid="")
        {
            if (normDataCollections == null)
            {
                LoadNormDataCollections();
            }

            // With no stored guid and no argument, the first collection is returned, or null when
            // none loaded.
            if (normdataGuid == "" && guid=="")
            {
                if (normDataCollections != null && normDataCollections.Count > 0) return normDataCollections[0];

                return null;
            }

            string searchGuid = normdataGuid;
            // A non-empty argument wins over the stored NormDataGuid; no matching collection
            // returns null.
            if (guid != "") searchGuid = guid;
            foreach (ITENormDataCollection col in normDataCollections)
            {
                if (searchGuid == col.Guid)
                {
                    return col;
                }
            }
            return null;
        }

        public string ToString(double val, int decimals)
        {
            // Rounds to one extra decimal, then formats with exactly the given places in invariant
            // culture: 2.71828 with 3 decimals becomes 2.7183 and prints as 2.718.
            val = Math.Round(val, decimals + 1); ;
            string format = "{0:0.0";
            if (decimals == 0) format = "{0:0}";
            else
            {
                // The format starts with one decimal place and gets one more 0 per further place,
                // so 3 gives {0:0.000}.
                for (int i = 1; i < decimals; i++)
                {
                    format += "0";
                }
                format += "}";
            }
            return String.Format(CultureInfo.InvariantCulture, format, val);
        }

        void teMeasurement_onTEOAEMessage(string mess)
        {
            SetMessage(mess);
        }

        bool BulkHasOae(BulkData data)
        {
            // False only when both lists have more than 10 entries and both sixth entries are
            // exactly 0; shorter lists always count as having data.
            if (data.noiseList.Length > 10 && data.noiseList[5] == 0 && data.oaeList.Length > 10 && data.oaeList[5] == 0)
            {
                return false;
            }
            return true;
        }

        void teMeasurement_onTEBulkData(BulkData data)
        {
            // Historic view ignores live bulk data.
            if (isHistoric) return;
            lock (lockobjet)
            {
                // Blocks for another test are dropped; an accepted block replaces one not yet
                // processed, so the worker only sees the newest.
                if (data.iD != currentTestIndex)
                    return;

                bulkdata = data;
                bulkReady.Set();
            }
        }

        void bulkBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Activate may have come while the loop was ending after DeActivate: it left the start
            // to this point, unless a worker started since runs already.
            if (bulkThreadRunning && !bulkBackgroundWorker.IsBusy)
            {
                bulkReady.Reset();
                bulkBackgroundWorker.RunWorkerAsync();
            }
        }
   
        void bulkBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (bulkThreadRunning)
            {
                // Waits for a new block or for DeActivate or Close to wake it; the flag check
                // after waking lets the loop exit without processing.
                bulkReady.WaitOne();

                if (!bulkThreadRunning)
                {
                    return;
                }

                lock (lockobjet)
                {
                    // While no test runs and the module is active, a block only feeds the probe
                    // display and is not stored in the test.
                    if (testStatus != TestStatus.Running && moduleActive)
                    {
                        if (onProbeData != null)
                        {
                            TEProbeData probeData = new TEProbeData(bulkdata.spikeTime.Length, bulkdata.movingSpike.Length);
                            for (int i = 0; i < bulkdata.spikeTime.Length; i++)
                            {
                                // Spike samples get the time axis i × 1000 / samplingRate, e.g.
                                // sample 441 at 22050 gives 20.
                                probeData.spikeTime[i] = new XYPoint(((double)i) * 1000 / bulkdata.samplingRate, bulkdata.spikeTime[i]);
                            }

                            for (int i = 0; i < bulkdata.movingSpike.Length; i++)
                            {
                                // Probe spectrum bins get x = i × PinSpacing / 1000, e.g. bin 10
                                // at the default spacing gives about 0.43.
                                probeData.spikeFrequency[i] = new XYPoint(((double)i) * PinSpacing / 1000, bulkdata.movingSpike[i]);
                            }
                            onProbeData(probeData);
                        }
                        // Reset after each block so the next WaitOne blocks until onTEBulkData
                        // sets it again.
                        bulkReady.Reset();
                        continue; 
                    }

                    // Blocks judged empty by BulkHasOae are skipped without evaluation.
                    if (!BulkHasOae(bulkdata))
                    {
                        bulkReady.Reset();
                        continue;
                    }

                    // The block is copied into the current test for the operator's ear and
                    // evaluated while the lock is held, so a test-index change waits for this
                    // step.
                    TransferBulk(bulkdata, earSide);

                    ScreenerStatus res = DoEvaluate();
                    if (onBulkData != null) onBulkData(currentTestIndex);

                    // A refer result ends the measurement early. The code is remembered before the
                    // stop, as the instrument may raise the end test at once, so the end-test
                    // handler can report it.
                    if (res == ScreenerStatus.Refer)
                    {
                        testStatus = TestStatus.Stopped;

                        if (res == ScreenerStatus.Refer)
                        {
                            passresult = 0x01;
                        }
                        else
                        {
                            passresult = 0x08000;
                        }
                        teMeasurement.Stop();
                    }
                    bulkReady.Reset();
                }
            }
        }
      

        ScreenerStatus DoEvaluate()
        {
            // Bands are recalculated with CalcSettings before evaluating, and the result depends
            // on the live testStatus.
            dataManager.CurrentSession.Tests[currentTestIndex].RecalculateBands(calcSettings, EarSide);            
            return dataManager.CurrentSession.Tests[currentTestIndex].Evaluate(EarSide, testStatus, false);
        }

        void TransferBulk(BulkData data, EarSide side)
        {
            // Each flag is set when a stored list's length differs from the new block's; a flagged
            // list is cleared and refilled by appending, an unflagged one is overwritten in place
            // at the same length.
            bool tightPackedSpikeTimeData = false;
            bool tightPackedProbeData = false;
            bool tightPackedNoiseData = false;
            bool tightPackedOAEData = false;
            bool tightPackedBufferA = false;           

            
            // Writes into the live session's current test, which onTEOAESync points at the sync
            // test.
            TETest test = dataManager.CurrentSession.Tests[currentTestIndex];
            test.PinSpacing = PinSpacing;
            test.BulkVersion = data.version;

            if (side == EarSide.Left)
            {
                if (test.LeftSpikeData.Count != data.spikeSampCount)
                {
                    test.LeftSpikeData.Clear();
                    tightPackedSpikeTimeData = true;
                }

                if (test.LeftProbeData.Count != data.movingSpike.Length)
                {
                    test.LeftProbeData.Clear();
                    tightPackedProbeData = true;
                }

                if (test.LeftNoiseData.Count != data.noiseList.Length)
                {
                    test.LeftNoiseData.Clear();
                    tightPackedNoiseData = true;
                }

                if (test.LeftOaeData.Count != data.oaeList.Length)
                {
                    test.LeftOaeData.Clear();
                    tightPackedOAEData = true;
                }

                if (test.LeftBufferA.Count != data.aBuffer.Length)
                {
                    test.LeftBufferA.Clear();
                    tightPackedBufferA = true;
                }

                // A and B share tightPackedBufferA: clearing A also clears B, and the loop below
                // writes both the same way.
                if (test.LeftBufferB.Count != data.bBuffer.Length || tightPackedBufferA)
                {
                    test.LeftBufferB.Clear();
                    tightPackedBufferA = true;
                }
                for (int i = 0; i < data.spikeSampCount; i++)
                {
                    if (tightPackedSpikeTimeData)
                    {
                        test.LeftSpikeData.Add(new XYPoint(((double)i) * 1000 / data.samplingRate, data.spikeTime[i]));
                    }
                    else
                    {
                        test.LeftSpikeData[i] = new XYPoint(((double)i) * 1000 / data.samplingRate, data.spikeTime[i]);
                    }
                }
                // A/B buffer times start at T0ABbufStart / 10 and step 1000 / abBufSampRate per
                // sample; a start of 25 with rate 1000 gives 2.5, 3.5, 4.5 and so on.
                double pinTime = ((double)data.T0ABbufStart) / 10;
                for (int i=0; i<data.aBuffer.Length; i++)
                {
                    double time = pinTime + 1000.0 * i / data.abBufSampRate;
                   
                    if (tightPackedBufferA)
                    {
                        test.LeftBufferA.Add(new XYPoint(time, data.aBuffer[i]));
                        test.LeftBufferB.Add(new XYPoint(time, data.bBuffer[i]));
                    }
                    else
                    {
                        test.LeftBufferA[i] = new XYPoint(time, data.aBuffer[i]);
                        test.LeftBufferB[i] = new XYPoint(time, data.bBuffer[i]);
                    }
                }
                // Probe, noise and OAE lists are all walked over movingSpike's length, so
                // noiseList and oaeList need at least as many entries.
                for (int i = 0; i < data.movingSpike.Length; i++)
                {
                    if (tightPackedProbeData)
                    {
                        test.LeftProbeData.Add(new XYPoint(((double)i) * PinSpacing / 1000, data.movingSpike[i]));
                    }
                    else
                    {
                        test.LeftProbeData[i] = new XYPoint(((double)i) * PinSpacing / 1000, data.movingSpike[i]);
                    }

                    if (tightPackedNoiseData)
                    {
                        test.LeftNoiseData.Add(new XYPoint(((double)i) * PinSpacing / 1000, data.noiseList[i]));
                    }
                    else
                    {
                        test.LeftNoiseData[i] = new XYPoint(((double)i) * PinSpacing / 1000, data.noiseList[i]);
                    }

                    if (tightPackedOAEData)
                    {
                        test.LeftOaeData.Add(new XYPoint(((double)i) * PinSpacing / 1000, data.oaeList[i]));
                    }
                    else
                    {
                        test.LeftOaeData[i] = new XYPoint(((double)i) * PinSpacing / 1000, data.oaeList[i]);
                    }   
                }
            }

            // The right ear repeats the left-ear steps on the Right lists; Both or any other side
            // copies nothing.
            if (side == EarSide.Right)
            {
                if (test.RightSpikeData.Count != data.spikeSampCount)
                {
                    test.RightSpikeData.Clear();
                    tightPackedSpikeTimeData = true;
                }
                if (test.RightProbeData.Count != data.movingSpike.Length)
                {
                    test.RightProbeData.Clear();
                    tightPackedProbeData = true;
                }

                if (test.RightNoiseData.Count != data.noiseList.Length)
                {
                    test.RightNoiseData.Clear();
                    tightPackedNoiseData = true;
                }

                if (test.RightOaeData.Count != data.oaeList.Length)
                {
                    test.RightOaeData.Clear();
                    tightPackedOAEData = true;
                }

                if (test.RightBufferA.Count != data.aBuffer.Length)
                {
                    test.RightBufferA.Clear();
                    tightPackedBufferA = true;
                }

                if (test.RightBufferB.Count != data.bBuffer.Length || tightPackedBufferA)
                {
                    test.RightBufferB.Clear();
                    tightPackedBufferA = true;
                }
                for (int i=0; i < data.spikeSampCount; i++)
                {
                    if (tightPackedSpikeTimeData)
                    {
                        test.RightSpikeData.Add(new XYPoint(((double)i) * 1000 / data.samplingRate, data.spikeTime[i]));
                    }
                    else
                    {
                        test.RightSpikeData[i] = new XYPoint(((double)i) * 1000 / data.samplingRate, data.spikeTime[i]);
                    }
                }
                double pinTime = ((double)data.T0ABbufStart) / 10;
                for (int i = 0; i < data.aBuffer.Length; i++)
                {
                    double time = pinTime + 1000.0 * i / data.abBufSampRate;
                    if (tightPackedBufferA)
                    {
                        test.RightBufferA.Add(new XYPoint(time, data.aBuffer[i]));
                        test.RightBufferB.Add(new XYPoint(time, data.bBuffer[i]));
                    }
                    else
                    {
                        test.RightBufferA[i] = new XYPoint(time, data.aBuffer[i]);
                        test.RightBufferB[i] = new XYPoint(time, data.bBuffer[i]);
                    }
                }
                for (int i = 0; i < data.movingSpike.Length; i++)
                {
                    if (tightPackedProbeData)
                    {
                        test.RightProbeData.Add(new XYPoint(((double)i) * PinSpacing/1000, data.movingSpike[i]));
                    }
                    else
                    {
                        test.RightProbeData[i] = new XYPoint(((double)i) * PinSpacing / 1000, data.movingSpike[i]);
                    }
                    if (tightPackedNoiseData)
                    {
                        test.RightNoiseData.Add(new XYPoint(((double)i) * PinSpacing / 1000, data.noiseList[i]));
                    }
                    else
                    {
                        test.RightNoiseData[i] = new XYPoint(((double)i) * PinSpacing / 1000, data.noiseList[i]);
                    }
                    if (tightPackedOAEData)
                    {
                        test.RightOaeData.Add(new XYPoint(((double)i) * PinSpacing / 1000, data.oaeList[i]));
                    }
                    else
                    {
                        test.RightOaeData[i] = new XYPoint(((double)i) * PinSpacing / 1000, data.oaeList[i]);
                    }
                }
            }
        }

        void teMeasurement_onTEProbeStatus(ProbesStatus proStatus)
        {
            if (onProbeStatus != null)
            {
                onProbeStatus(proStatus);
            }
        }

        void teMeasurement_onTERunningData(RunningData data)
        {
            // An active module shows the operator's ear, an inactive one the ear of the last
            // device-sync record.
            EarSide displayEar = earSide;
            if (!moduleActive) displayEar = syncEarSide;
                
            // Live data arriving after a stop is ignored; data while the module is inactive is
            // always stored.
            if (testStatus == TestStatus.Stopped && moduleActive) { return;  }            
           
            // Running data is stored on the current test for the chosen ear; subscribers are told
            // only while the module is active.
            if (displayEar == EarSide.Right)
            {
                dataManager.CurrentSession.Tests[currentTestIndex].RightRunningData = data.Copy;
            }

            if (displayEar == EarSide.Left)
            {
                dataManager.CurrentSession.Tests[currentTestIndex].LeftRunningData = data.Copy;
            }
            dataManager.CurrentSession.Tests[currentTestIndex].PinSpacing = PinSpacing;

            if (onRunningData != null && moduleActive) onRunningData(data);
        }

        void teMeasurement_onStartTest()
        {

        }

        void teMeasurement_onEndTest(EndTestData endtestdata)
        {
            // Advanced first so it points at the next queued test: with testsToRun [0, 2] the
            // first end moves it to 1 and runs test 2, the second moves it to 2 and stops.
            testsToRunIndex++;           

            if (earSide == EarSide.Right)
            {
                dataManager.CurrentSession.Tests[currentTestIndex].RightProbeCheckCorrelation = endtestdata.stimFFTCorr;
            }

            if (earSide == EarSide.Left)
            {
                dataManager.CurrentSession.Tests[currentTestIndex].LeftProbeCheckCorrelation = endtestdata.stimFFTCorr;
            }
            // The code kept by this manager (0, or 0x01 after a refer) replaces the one the
            // instrument sent.
            endtestdata.passresult = passresult;            
            if (onEndTest != null)
            {
                onEndTest(endtestdata);
            }

            // The queue ends when exhausted or after StopTest, and stopClicked is cleared for the
            // next run.
            if (testsToRunIndex >= testsToRun.Count || stopClicked)
            {
                testStatus = TestStatus.Stopped;
                stopClicked = false;                
                return;
            }
            // Waits one second on the thread that raised the end-test event before starting the
            // next queued test.
            Thread.Sleep(1000);
            RunTest(testsToRun[testsToRunIndex]);
        }

        public void onTEOAESync(EarSide side, SettingData sdata, BulkData bdata, EndTestData edata)
        {
            // Each sync record fills the next test; PrepareSyncDataChangeSide resets the counter
            // to -1 so the next record lands in test 0.
            syncIndex++;
            currentTestIndex = syncIndex;
            syncEarSide = side;

            // An empty session first gets one test built from the protocol's first test settings.
            if (dataManager.CurrentSession.Tests.Count == 0)
            {
                 dataManager.CurrentSession.Tests.Add(new TETest(settingHolder.CurrentProtocol.Tests[0]));
            }

            TransferBulk(bdata, syncEarSide);

            TETest test = dataManager.CurrentSession.Tests[currentTestIndex];
            test.BulkVersion = bdata.version;
            test.Settings.RecordingWindowStart = sdata.recWinStart;
            test.Settings.RecordingWindowEnd = sdata.recWinEnd;

            test.Settings.WaveReproducabilityStart = sdata.reproWinStart;
            test.Settings.WaveReproducabilityEnd = sdata.reproWinEnd;

            if (side == EarSide.Left)
            {
                test.LeftProbeCheckCorrelation = edata.stimFFTCorr;
                test.LeftNeutralPressure = edata.pressure;

                // Bit 0x01 means refer and wins over bit 8192 (0x2000), which means pass; neither
                // bit set is also refer, so 8193 gives refer and 8192 gives pass.
                if ((edata.passresult & 1) == 1)
                {
                    test.SetScreenerResult(ScreenerStatus.Refer, EarSide.Left);
                }
                else if ((edata.passresult & 8192) == 8192)
                {
                    test.SetScreenerResult(ScreenerStatus.Pass, EarSide.Left);
                }
                else
                {
                    test.SetScreenerResult(ScreenerStatus.Refer, EarSide.Left);
                }
            }

            if (side == EarSide.Right)
            {
                test.RightProbeCheckCorrelation = edata.stimFFTCorr;
                test.RightNeutralPressure = edata.pressure;

                if ((edata.passresult & 1) == 1)
                {
                    test.SetScreenerResult(ScreenerStatus.Refer, EarSide.Right);
                }
                else if ((edata.passresult & 8192) == 8192)
                {
                    test.SetScreenerResult(ScreenerStatus.Pass, EarSide.Right);
                }
                else
                {
                    test.SetScreenerResult(ScreenerStatus.Refer, EarSide.Right);
                }
            }
            
            // The end-of-test figures are repacked as running data and sent through the
            // running-data handler, which stores them on the sync ear while the module is
            // inactive; noise level and OK-sweep percentage are set to 0.
            RunningData data = new RunningData();
       
            data.accepted = edata.acceptedSweeps;
            data.rejected = edata.rejectedSweeps;
            data.fmp = edata.fmp;
            data.noiselevel = 0;
            data.okSweepPCT = 0;
            data.stabilityPCT = edata.stimStability;
            data.totalOAEResponse = edata.totalOAEResponse;
            data.ABMean = edata.ABMean;
            data.ABDiff = edata.ABDiff;
            data.waverepro = edata.reproducability;
            data.time = edata.time;
            data.pressure = edata.pressure;
            data.stimLevel = edata.stimAvgLevel;
            
            teMeasurement_onTERunningData(data);
        }

        public Platform HardwareType
        {
            get { return hardwareType; }
            set 
            {   hardwareType = value;
            }
        }

        public Configuration.SuiteType SuiteType
        {
            get { return suiteType; }
            set { suiteType = value; }
        }

        public void SendRejectionLevel()
        {
            // Any failure to reach the current test's settings, such as no test being selected,
            // returns without sending anything.
            TestSettings setting = null;
            try
            {
                setting = DataManagerObj.CurrentSession.Tests[currentTestIndex].Settings;
            }
            catch (Exception)
            {
                return;
            }
            int noiseLevel = 0;
            // Noise rejection off sends level 0; the level is sent only while a measurement runs.
            if (setting.NoiseRejectionOff == false)
            {
                noiseLevel = setting.MaxNoiseLevel;
            }
            
            if (teMeasurement != null && teMeasurement.Running)
            {
                teMeasurement.MaxNoiseLevel = noiseLevel;
            }
        }

        public bool IsSimulated
        {
            set { isSimulated = value; }
            get { return isSimulated; }
        }

        public bool IsHistoric
        {
            get { return isHistoric; }
            set { isHistoric = value; }
        }

        public DataManager DataManagerObj
        {
            get { return dataManager; }
        }

        public SettingHolder SettingHolderObj
        {
            get { return settingHolder; }
        }

        public TestStatus TestStatus
        {
            get { return testStatus; }
        }

        public EarSide EarSide
        {
            get { return earSide; }

            set
            {
                earSide = value;
                // Only in online mode is the instrument told, with the opposite Ear (Left to
                // Ear.Right, Right to Ear.Left); Both leaves it unchanged.
                if (teMeasurement != null && TEConfig.TEConfig.Configuration.HasOnlineMode)
                {
                    if (earSide == EarSide.Left)
                    {
                        teMeasurement.EarSide = Ear.Right;
                    }
                    else if (earSide == EarSide.Right)
                    {
                        teMeasurement.EarSide = Ear.Left;
                    }
                }
            }
        }

        public bool DualView
        {
            get { return dualView; }
            set { dualView = value; }
        }

        public bool ShowSummary
        {
            get { return showSummary; }
            set { showSummary = value; }
        }

        public int CurrentTestIndex
        {
            get { return currentTestIndex; }
        }

        public void UpdateTestsToRun(int index, bool run)
        {
            // Also guards the index into testsToRun: before any start no test runs, so nothing is ignored.
            if (testsToRunIndex >= 0 && testsToRunIndex < testsToRun.Count && index <= testsToRun[testsToRunIndex]) return;

            // Otherwise run false removes the index and run true adds it once and re-sorts, e.g.
            // [1, 4] plus 3 gives [1, 3, 4].
            if (testsToRun.Contains(index) && !run)
            {
                testsToRun.Remove(index);
            }
            if (!testsToRun.Contains(index))
            {
                if (run)
                {
                    testsToRun.Add(index);
                    testsToRun.Sort();
                }
            }
        }

        public void SetTestIndex(int index, bool keepUISettings)
        {
            lock (lockobjet)
            {
                if (currentTestIndex != index)
                {
                    // test changed, then do not keep the UI settings...
                    keepUISettings = false;
                }


                currentTestIndex = index;

                // Historic view takes the loaded session's protocol test itself, not a copy, and
                // recalculates both ears' bands with the loaded session's spacing.
                if (isHistoric)
                {
                    calcSettings = dataManager.LoadedSession.ProtocolSettings.Tests[currentTestIndex];
                    dataManager.LoadedSession.Tests[currentTestIndex].PinSpacing = dataManager.LoadedSession.PinSpacing;

                    dataManager.LoadedSession.Tests[currentTestIndex].RecalculateBands(calcSettings, EarSide.Left);
                    dataManager.LoadedSession.Tests[currentTestIndex].RecalculateBands(calcSettings, EarSide.Right);
                }
                else
                {
                    // With no live tests the index is stored but no change event is raised.
                    if (dataManager.CurrentSession.Tests.Count == 0)
                    {
                        return;
                    }
                    calcSettings = settingHolder.CurrentProtocol.Tests[currentTestIndex].Copy;
                }
            }
            // The change event fires after the lock is released.
            if (onTestIndexChange != null) onTestIndexChange(index, keepUISettings);
        }

        private void settingHolder_ProtocolLoaded()
        {
            // A missing or invalid protocol still notifies subscribers but leaves the live session
            // untouched.
            if (settingHolder.CurrentProtocol == null || !settingHolder.CurrentProtocol.IsValid)
            {
                if (onProtocolLoaded != null) onProtocolLoaded();
                return;
            }

             // Clears both ears and gives the live session its own copy of the protocol before
             // test 0 is selected.
             dataManager.CurrentSession.Clear(EarSide.Both);
            
           dataManager.CurrentSession.SetProtocolSettings(settingHolder.CurrentProtocol.Copy, EarSide.Both, PinSpacing); 
            if (settingHolder.CurrentProtocol.Tests.Count != 0)
            {
                CalcSettings = settingHolder.CurrentProtocol.Tests[0].Copy;
                currentTestIndex = 0;
                if (onProtocolLoaded != null) onProtocolLoaded();
            }
            // Also runs for a protocol without tests, which skips the onProtocolLoaded call above.
            SetTestIndex(0, false);
        }
        
        public void AdjustPressure(int pressure)
        {
            teMeasurement.AdjustPressure(pressure);
        }

        public void StopStimulusStabilityCheck()
        {
            teMeasurement.StopStimulusStabilityCheck();
        }

        public bool Activate()
        {
            moduleActive = true;
           
            // Online mode only: the instrument is activated and given the opposite Ear, as in the
            // EarSide setter.
            if (teMeasurement != null && TEConfig.TEConfig.Configuration.HasOnlineMode)
            {
                 teMeasurement.Activate();
                 if (earSide == EarSide.Left)
                {
                    teMeasurement.EarSide = Ear.Right;
                }
                if (earSide == EarSide.Right)
                {
                    teMeasurement.EarSide = Ear.Left;
                }
            }

            if (!bulkThreadRunning)
            {
                bulkThreadRunning = true;
                // Reset before starting so a signal left over from DeActivate doesn't wake the new
                // worker loop at once. A worker still busy from before DeActivate runs on; one
                // that is already leaving is started again when it has completed.
                bulkReady.Reset();
                if (!bulkBackgroundWorker.IsBusy)
                    bulkBackgroundWorker.RunWorkerAsync();
            }

            // The shoulder box button is hooked once per activation and only on connected
            // hardware; probe status subscribers then get the not-checked state.
            if (shoulderBoxButton == null && teMeasurement != null && hardware.Connected)
            {                
                shoulderBoxButton = hardware.GetInterface<IShoulderBoxButton>();
                if (shoulderBoxButton != null)
                {
                    shoulderBoxButton.ShoulderBoxButtonPushed += new ShoulderBoxButtonPushedDeletage(shoulderBoxButton_ShoulderBoxButtonPushed);
                }
                teMeasurement_onTEProbeStatus(ZenveNo.GeneralHardware.TEOAE.ProbesStatus.HasNotCheckedStatus);
            }
            return true;
        }

        public bool DeActivate()
        {
            moduleActive = false;
            if (teMeasurement != null && TEConfig.TEConfig.Configuration.HasOnlineMode)
            {
                 teMeasurement.DeActivate();
            }
            // Clearing the flag and signalling wakes a waiting worker so its loop exits.
            bulkThreadRunning = false;
            bulkReady.Set();

            if (shoulderBoxButton != null)
            {
                shoulderBoxButton.ShoulderBoxButtonPushed -= new ShoulderBoxButtonPushedDeletage(shoulderBoxButton_ShoulderBoxButtonPushed);
            }
            // Handler removed and reference dropped, so the next Activate hooks the button again.
            shoulderBoxButton = null;

            return true;
        }

        public void Close()
        {
            // Same exit signal as DeActivate, without touching module state or the instrument.
            bulkThreadRunning = false;
            bulkReady.Set();
        }

        public bool StartProbeCheck()
        {
            // Only reports whether the hardware is connected.
            if (!hardware.Connected) return false;

            return true;
        }

        public bool StartTest(List<int> indexes)
        {
            if (!hardware.Connected || teMeasurement == null || indexes.Count == 0) return false;

            // The caller's list is kept, not copied, and run from its first entry;
            // UpdateTestsToRun edits this same list later.
            testsToRun = indexes;
            testsToRunIndex = 0;
            RunTest(testsToRun[testsToRunIndex]);
            return true;
        }

        public void ExtendTest()
        {
            // Extending needs connected hardware, a measurement and the TestCapabilities license;
            // the run is then marked extended and subscribers get onStartTest(true).
            if (!hardware.Connected || teMeasurement == null || !HasLicense(LicenseType.TestCapabilities))
            {
                return;
            }
            SetMessage("");
            teMeasurement.Extend();
            isExtended = true;
            testStatus = TestStatus.Running;

            if (onStartTest != null)
            {
                onStartTest(true);
            }
        }

        void RunTest(int index)
        {
            SetMessage("");
            isExtended = false;
            // Selecting the test sets CalcSettings from the protocol, then it is replaced by the
            // session test's own settings, which are sent to the instrument.
            SetTestIndex(index, true);
            CalcSettings = dataManager.CurrentSession.Tests[currentTestIndex].Settings;

            SetHardwareTestParameters(CalcSettings, teMeasurement);

            // Clears only the operator's ear of the test and records the current neutral pressure,
            // truncated to int, for that ear.
            dataManager.CurrentSession.Tests[currentTestIndex].Clear(EarSide);
            if (EarSide == EarSide.Right)
            {
                dataManager.CurrentSession.Tests[currentTestIndex].RightNeutralPressure = (int)NeutralPressure;
            }
            if (EarSide == EarSide.Left)
            {
                dataManager.CurrentSession.Tests[currentTestIndex].LeftNeutralPressure = (int)NeutralPressure;
            }
            dataManager.CurrentSession.Tests[currentTestIndex].manualStop = false;

            dataManager.CurrentSession.Tests[currentTestIndex].extendedRun = false;
            dataManager.CurrentSession.Tests[currentTestIndex].SetScreenerResult(ScreenerStatus.Unknown, EarSide);
            // Reset so a test ends with code 0 unless the bulk worker finds a refer and sets 0x01.
            passresult = 0;
            teMeasurement.Start();
            // testStatus becomes Running only when the instrument reports running and onStartTest
            // has a subscriber.
            if (teMeasurement.Running)
            {
                if (onStartTest != null)
                {
                    testStatus = TestStatus.Running;
                    onStartTest(false);
                }
            }
        }

        public bool StopTest()
        {
            if (teMeasurement == null) return false;
            // stopClicked makes the end-test handler stop instead of starting the next queued
            // test.
            stopClicked = true;
            dataManager.CurrentSession.Tests[currentTestIndex].manualStop = true;
            teMeasurement.Stop();
            testStatus = TestStatus.Stopped;
            return true;
        }

        public void PauseTest()
        {
            testStatus = TestStatus.Paused;
            teMeasurement.Pause();
        }

        public void ResumeTest()
        {
            testStatus = TestStatus.Running;
            teMeasurement.Resume();
        }

        public bool HasMoreTestsToRun()
        {
            // True while the queue position has not passed the last entry; before any start the -1
            // position against an empty queue also gives true.
            return (testsToRunIndex < testsToRun.Count);
        }

        public ISession CreateSession(string name)
        {
            return suiteControl.Database.CurrentClient.NewSession(name, ModuleId.TEOAE, DateTime.Now);
        }

        public bool SaveCurrentSession()
        {
            if (isHistoric)
            {
                // In historic view, the last stored protocol is reloaded into the holder and its
                // restore points into the loaded session before the live session is saved.
                DataManagerObj.RestoreCurrentSession(false);
      
            }

            // A new database session is named with the session prefix plus the live protocol's
            // name and saved persistently.
            ISession session = suiteControl.Database.CurrentClient.NewSession(TEConstants.sessionPreName + dataManager.CurrentSession.ProtocolSettings.Name, ModuleId.TEOAE, DateTime.Now);
           return SaveCurrentSession(session, true);            
        }

        public bool SaveCurrentSession(ISession session, bool persist)
        {
            MiaDatabase.MetaData md = dataManager.GetTracking();
            string fw = "";
            string devname = "";
            string devnumber = "";
            // Device details stay empty without hardware; an exception while reading them keeps
            // whatever was read before it.
            if (hardware != null)
            {
                try
                {
                    IVersionInfo vi = hardware.GetInterface<IVersionInfo>();
                    if (vi != null)
                    {
                        fw = vi.FirmwareVersion.ToString();
                    }
                    devname = hardware.ProductName;
                    devnumber = hardware.Serial.ToString(CultureInfo.InvariantCulture);

                }
                catch (Exception)
                {
                }
            }
            // Each tracking result gets the device name and number, TEOAE plus the firmware
            // version, and the session's creation time in UTC.
            foreach (MiaDatabase.Result r in md.Tracking.Results)
            {
                r.DeviceName = devname;
                r.DeviceNumber = devnumber;
                r.SoftwareVersion = "TEOAE " + fw;
                r.Time = session.CreateDate.ToUniversalTime();
            }
            return dataManager.SaveSession(session, dataManager.CurrentSession, persist, md);
        }  

        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            ProtocolSettings protocolSetup = settingHolder.GetFirstProtocol(protocolName);

            // Unknown protocol names and protocols without tests add nothing.
            if (protocolSetup == null  || protocolSetup.Tests.Count == 0) return;

            if (hardware != null && protocol != null)
            {
                List<IMeasurement> totalMeasurements = new List<IMeasurement>();
                int DeviceNumber = 0;

                foreach (TestSettings set in protocolSetup.Tests)
                {
                    // One hardware measurement per protocol test; SetHardwareTestParameters adds
                    // no bands to it, as it is not the live measurement, and takes MeasurementID
                    // and ear from the current state.
                    ITEOAEMeasurement measurement = hardware.CreateMeasurement<ITEOAEMeasurement>();
                    SetHardwareTestParameters(set, measurement);

                    int band = 1;
                    foreach (TestLineSetting line in set.TestLineData)
                    {
                        TEBandSettings teSet = new TEBandSettings();
                        teSet.bandNumber = band++;
                        teSet.mandatory = 0;
                        if (line.Mandatory)
                        {
                            teSet.mandatory = 1;
                        }
                        teSet.startFreq = line.StartFrequency;
                        teSet.stopFreq = line.EndFrequency;
                        teSet.exactStartFreq = line.ExactStartFrequency;
                        teSet.exactStopFreq = line.ExactEndFrequency;
                        // Band SNR is sent in tenths, so MinSNR 6 becomes 60; band numbers start
                        // at 1.
                        teSet.SNR = line.MinSNR*10;
                        measurement.AddbandCriteria(teSet);                       
                    }

                    totalMeasurements.Add(measurement);
                    IMeasurement[] arrayMeasurements = new IMeasurement[totalMeasurements.Count];
                    for (int i = 0; i < totalMeasurements.Count; i++)
                    {
                        arrayMeasurements[i] = totalMeasurements[i];
                    }

                    // Each protocol test becomes its own ITestSetup, numbered from 0 and holding
                    // just its one measurement.
                    ITestSetup testSetup = protocol.AddTest(DeviceNumber++);
                    testSetup.SetHardwareMeasurements(arrayMeasurements);
                    totalMeasurements = new List<IMeasurement>();
                }

                // The protocol XML is written under a Protocol element of the protocol's Setup.
                XmlElement root = XmlHelper.AddElement(protocol.Setup, "Protocol");
                protocolSetup.SaveToXML(root);
            }
        }

        public void SetMessage(string mess)
        {
            if (onMessage != null)
            {
                onMessage(mess);
            }
        }

        public void OnSessionLoaded(bool iscurrent)
        {
            // iscurrent false switches to historic view, which SetTestIndex and the bulk handler
            // check; the index restarts at 0.
            isHistoric = !iscurrent;
            currentTestIndex = 0;
            if (onSessionLoaded != null)
            {
                onSessionLoaded(iscurrent);
            }
            // Do a post-fac analysis if loaded is a session!
            if (isHistoric && dataManager.LoadedSession.Tests[0].HasData(EarSide))
            {
                // Test 0 of the loaded session is recalculated with its own settings and evaluated
                // for the current ear as a finished test.
                dataManager.LoadedSession.Tests[0].RecalculateBands(dataManager.LoadedSession.Tests[0].Settings, EarSide);
                dataManager.LoadedSession.Tests[0].Evaluate(EarSide, TestStatus.Stopped, true);
            }
                        
        }

        public RegionCode Region
        {
            get { return regioncode;  }
            set { regioncode = value;  }
        }

        public void PublishRegion()
        {
            if (regioncode != (RegionCode)(-1))
            {
                settingHolder.UpdateRegion(regioncode);
            }
        }

        public void ReadLicense()
        {
            // The license is read from the current hardware and license subscribers are told.
            licenseManager.ReadLicense(hardware);
            if (onLicenseUpdate != null)
            {
                onLicenseUpdate();
            }
        }

        public bool HasLicense(LicenseType type)
        {
            return licenseManager.HasLicense(type);
        }

        public bool HasLicense(TestSettings test)
        {
            // Every test needs the TEOAE license; further checks require the SOAE, CEOAE,
            // band-config, advanced-display and pressurized licenses where used, and keep all
            // bands, stimulus level and band count within the license limits.
            if (!HasLicense(LicenseType.TEOAE)) return false;

            if (test.Testtype == TestType.TEOAE && !HasLicense(LicenseType.TEOAE)) return false;
            if (test.Testtype == TestType.SOAE && !HasLicense(LicenseType.SOAE)) return false;
            if (test.Testtype == TestType.CEOAE && !HasLicense(LicenseType.CEOAE)) return false;
            if (test.BandInformation != BandInformation.CENTER && !HasLicense(LicenseType.FrequencyBandConfig)) return false;
            foreach(TestLineSetting setting in test.TestLineData){
                if (setting.StartFrequency < licenseManager.MinFrequency) return false;
                if (setting.EndFrequency > licenseManager.MaxFrequency) return false;
            }
            if (test.StimulusLevel > licenseManager.MaxIntensity || test.StimulusLevel < licenseManager.MinIntensity) return false;
            if (test.TestLineData.Count > licenseManager.MaxBandCount) return false;
            if (test.EchoViewType == EchoViewType.CAEBurst && !HasLicense(LicenseType.AdvancedDisplay)) return false;
            if (!test.MeasureAtAmbPressure && !HasLicense(LicenseType.Pressurized)) return false;
            // Without ExtendedTestTime, durations over 360 in seconds, over 4500 otherwise, or the
            // value -32000 are refused.
            if ( !HasLicense(LicenseType.ExtendedTestTime) && test.DurationAsSeconds && test.TestDuration > 360) return false;
            if (!HasLicense(LicenseType.ExtendedTestTime) && test.TestDuration == -32000) return false;
            if (!HasLicense(LicenseType.ExtendedTestTime) && !test.DurationAsSeconds && test.TestDuration > 4500) return false;
        
            return true;
        }

        public bool ShallRunCavityCheck()
        {
            return (teMeasurement!= null && teMeasurement.ShallRunCavityCheck());
        }


        public void PrepareSyncData(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            if (session.ModuleId != ModuleId.TEOAE) return; // not for me.

            // The protocol sits at Setup/Protocol/Protocol; it becomes both the live session's
            // protocol and the holder's current one.
            XmlElement settings = XmlHelper.SelectSingleNode(session.Setup, "Protocol");
            XmlElement data = XmlHelper.SelectSingleNode(settings, "Protocol");
            
            ProtocolSettings currentSet = new ProtocolSettings();
            currentSet.LoadFromXML(data);
            dataManager.CurrentSession.SetProtocolSettings(currentSet, EarSide.Both, PinSpacing);

            settingHolder.LoadProtocol(currentSet);

            XmlElement genSettings = XmlHelper.SelectSingleNode(session.Setup, "Settings");
            XmlElement genData = XmlHelper.SelectSingleNode(genSettings, "Settings");

            SystemCreator sysCreator = new SystemCreator();
            // SystemCreator builds the measurement list that PrepareSyncDataChangeSide later
            // walks.
            sysCreator.CreateSystem(currentSet, hardwareType);
            syncMeasurements = sysCreator.PrepareSyncData(session, currentSet);

            // A Both ear side is narrowed to Left.
            if (earSide == EarSide.Both) earSide = EarSide.Left;


        }

        public EarSide ConvertSuiteEarSideToTEEarSide(ZenveNo.GeneralHardware.DeviceSync.Side s)
        {            
            switch (s) { 
                case ZenveNo.GeneralHardware.DeviceSync.Side.Both : return ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
                case ZenveNo.GeneralHardware.DeviceSync.Side.Left : return ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
                case ZenveNo.GeneralHardware.DeviceSync.Side.Right : return ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            }
            // Any other Side value maps to Undefined.
            return ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Undefined;
        }

        public void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // Each sync measurement gets the opposite Ear, as the live one does; the counters
            // restart so the next sync record fills test 0.
            foreach (IMeasurement ImMeas in syncMeasurements)
            {
                ITEOAEMeasurement meas = (ITEOAEMeasurement)ImMeas;

                if (eSide == EarSide.Left)
                {
                    meas.EarSide = Ear.Right;
                }
                else if (eSide == EarSide.Right)
                {
                    meas.EarSide = Ear.Left;
                }
            }
            currentTestIndex = 0;
            syncIndex = -1;
        }

        bool SetHardwareTestParameters(TestSettings ts, ITEOAEMeasurement hwMeas)
        {
            // Returns false with nothing sent when the hardware is disconnected or an argument is
            // null.
            if (!hardware.Connected || hwMeas == null || ts == null) return false;

            // Before any test selection the -1 index becomes measurement ID 0.
            hwMeas.MeasurementID = Math.Max(currentTestIndex, 0);
            // Right maps to Ear.Left; every other side, Both included, maps to Ear.Right.
            if (earSide == EarSide.Right)
            {
                hwMeas.EarSide = Ear.Left;
            }
            else
            {   
                hwMeas.EarSide = Ear.Right;
            }            
            hwMeas.Fmp = ts.Fmp;
            hwMeas.WaveReproducability = ts.WaveReproducability;
            // TEConstants.OFF is sent as 0 for wave reproducibility and as IntValues.INT16_OFF for
            // the minimum total OAE.
            if (ts.WaveReproducability == TEConstants.OFF)
            {
                hwMeas.WaveReproducability = 0;
            }
            hwMeas.RecordingWindowsStart = ts.RecordingWindowStart;
            hwMeas.RecordingWindowsEnd = ts.RecordingWindowEnd;
            hwMeas.StimulusLevel = ts.StimulusLevel;
            hwMeas.StimulusPolarity = (ZenveNo.GeneralHardware.TEOAE.StimulusPolarity)ts.StimulusPolarity;
            hwMeas.StimulusTolerance = ts.StimulusTolerance;
            hwMeas.StimulusType = (ZenveNo.GeneralHardware.TEOAE.StimulusType)ts.Stimulustype;
            hwMeas.WaveReproducabilityStart = ts.WaveReproducabilityStart;
            hwMeas.WaveReproducabilityEnd = ts.WaveReproducabilityEnd;
            hwMeas.MinTotalOAE = ts.MinTotalOAE;
            if (ts.MinTotalOAE == TEConstants.OFF)
            {
                hwMeas.MinTotalOAE = IntValues.INT16_OFF;
            }
            hwMeas.MinOAE = ts.MinOAE;
            hwMeas.Masking = (ZenveNo.GeneralHardware.TEOAE.MaskingSignal)ts.Masking;
            hwMeas.HiPassFilter = ts.HiPassCutOff;            
            hwMeas.PassReferEnabled = ts.PassReferEnable;
            hwMeas.StopCriteriaEnabled = ts.EnableStopCriteria;
            hwMeas.MinSweepCount = ts.MinSweepCount;
            hwMeas.PressureTolerance = ts.PressureTolerance;
            hwMeas.DurationAsSeconds = ts.DurationAsSeconds;
            hwMeas.TestDuration = ts.TestDuration;
            hwMeas.NoOfBandsToPass = ts.MinNumberBandsToPass;

            // Ambient measurements send pressure 0; others send the current neutral pressure
            // truncated to int.
            if (ts.MeasureAtAmbPressure == true)
            {
                hwMeas.AmbPressure = true;
                hwMeas.Pressure = 0;
            }
            else
            {
                hwMeas.AmbPressure = false;
                hwMeas.Pressure = (int)NeutralPressure;
            }            
            hwMeas.PassReferEnabled = ts.PassReferEnable;
            // Other echo view types leave TEView as it was.
            if (ts.EchoViewType == EchoViewType.CAEBurst)
            {
                hwMeas.TEView = ViewMode.CAEBurst;
            }
            else if (ts.EchoViewType == EchoViewType.CAEDefault)
            {
                hwMeas.TEView = ViewMode.CAD;
            }           

            // Band criteria are added only when hwMeas is the live measurement: GetProtocolSetup
            // adds a protocol test's own (SNR in tenths). The <= lets through one band more than
            // HHUBandLimit.
            for (int i = 0; hwMeas == teMeasurement && i < ts.TestLineData.Count && i <= TEConstants.HHUBandLimit; i++)
            {
                TestLineSetting line = ts.TestLineData[i];
                TEBandSettings teSet = new TEBandSettings();
                teSet.bandNumber = i + 1;
                teSet.mandatory = 0;
                if (line.Mandatory)
                {
                    teSet.mandatory = 1;
                }
                teSet.SNR = line.MinSNR;
                teSet.startFreq = line.StartFrequency;
                teSet.stopFreq = line.EndFrequency; 
                teSet.exactStartFreq = line.ExactStartFrequency;
                teSet.exactStopFreq = line.ExactEndFrequency;
                teMeasurement.AddbandCriteria(teSet);
            }
            return true;
        }

        void shoulderBoxButton_ShoulderBoxButtonPushed()
        {
            if (onShoulderBoxButtonPush != null)
            {
                onShoulderBoxButtonPush();
            }
        }

        public EchoViewType EchoViewType
        {
            get { return evt; }
            set { evt = value; }
        }

        public void CreatePrintNormDataSettings()
        {
            // Writes the norm data license flag and the general settings' limits and category to
            // NormDataSettings.xml in a common application data folder; nothing happens when the
            // folder is missing, and write errors are ignored.
            bool hasLicense = LicenseManager.Instance().NormData;
            GeneralSettings genSettings = settingHolder.GeneralSettings;

            

            string tePath = Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex\\Common\\TEOAENormData\\");
            DirectoryInfo dir = new DirectoryInfo(tePath);
            if (!Directory.Exists(tePath))
            {
                return;
            }

            try
            {
                XmlDocument doc = XmlHelper.CreateDocument("NormDataSettings");
                // The license flag is written in lower case, true or false.
                XmlHelper.AddElement(doc.DocumentElement, "HasLicense", hasLicense.ToString(CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(doc.DocumentElement, "Lower", genSettings.LowerNormDataLimit.ToString());
                XmlHelper.AddElement(doc.DocumentElement, "Upper", genSettings.UpperNormDataLimit.ToString());
                XmlHelper.AddElement(doc.DocumentElement, "Category", genSettings.NormCategory.ToString());
                doc.Save(tePath + "NormDataSettings.xml");
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
