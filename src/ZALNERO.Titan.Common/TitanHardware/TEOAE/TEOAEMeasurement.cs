/*
 * Runs a TEOAE measurement on the connected device and turns the device's replies into events.
 * Property values set by the host are packed into setup commands by TransferSettings, and Start,
 * Extend, Stop, Pause and Resume then send start/stop commands. Activate registers handlers for
 * incoming device events. Each handler parses its message into a shared snapshot field under
 * lockObject and queues a ThreadEventType. A BackgroundWorker loop then raises the public events
 * from those snapshots on its own thread. ProcessHardwareMeasurement parses a stored measurement
 * record into the same snapshot structures and reports it through onTEOAESync. Activate must run
 * before any live event is delivered, and DeActivate stops the loop.
 */
using System;
using System.Collections.Generic;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.StandardCommunication;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Timers;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE
{
    /// <summary>
    /// Every device command it sends and every event it parses runs under the static lockObject.
    /// Public events come from the worker thread, not from the thread that received the message.
    /// </summary>
    internal class TEOAEMeasurement : MeasurementBase, ITEOAEMeasurement
    {
        /// <summary>
        /// Used as the FFT size reported by FFTSize. It sizes the movingSpike, oaeList and
        /// noiseList arrays, and it is the length of each 256-value block in the bulk sample
        /// layout.
        /// </summary>
        public const int fftDataSize = 256;
        /// <summary>
        /// Reported through SamplingRate only; the parsers take the sampling rate they store from
        /// the message header instead.
        /// </summary>
        public const int samplingRate = 22050;

        #region Public Events

		/// <summary>
		/// All event delegates that this class exposes
		/// </summary>
		public event OnTEDataReadyDelegate onTEDataReady;
		/// Fires when a TEOAE test has ended
		public event OnEndTestDelegate onTEEndTest;
		/// Fires when a TEOAE probe event occurs
		public event OnTEOAEProbeDelegate onTEProbeStatus;
		/// Fires when TEOAE bulk data is received
		public event OnTEOAEBulkDataDelegate onTEBulkData;

        /// <summary>
        /// Declared for the interface; no code in this class raises it.
        /// </summary>
        public event EndMeasurementDelegate EndMeasurement;
        /// <summary>
        /// Carries error text from caught exceptions in command sending, bulk parsing and event
        /// dispatch, so those failures are reported here instead of being thrown.
        /// </summary>
        public event OnTEOAEMessageDelegate onTEOAEMessage;
        /// <summary>
        /// Raised by ProcessHardwareMeasurement with the ear, the parsed settings, the bulk data
        /// and the end result of a stored record.
        /// </summary>
        public event OnTEOAESyncDelegate onTEOAESync;
		public event OnStartTestDelegate onTEStartTest;
        #endregion
        
        #region Private fields
        /// <summary>
        /// Runs the dispatch loop in eventBackgroundWorker_DoWork. Activate starts it, and
        /// DeActivate or the completion handler stops it.
        /// </summary>
        BackgroundWorker eventBackgroundWorker = new BackgroundWorker();
        
        /// <summary>
        /// Tags a queued notification. The value only says which shared snapshot field the dispatch
        /// loop hands to which public event.
        /// </summary>
        enum ThreadEventType
        {
            Undefined = 1,
            TEDataReady = 2,
            TEEndTest = 3,
            TEProbeStatus = 4,
            TEBulkData = 5,
        }

        /// <summary>
        /// Signalled by AddEvent and by DeActivate to wake the dispatch loop. The loop resets it
        /// after it empties eventList.
        /// </summary>
        ManualResetEvent eventReady = new ManualResetEvent(false);
        /// <summary>
        /// Loop condition for the worker. Setting it false only takes effect once eventReady is
        /// signalled, which is why DeActivate sets both.
        /// </summary>
        bool eventThreadRunning = true;
        /// <summary>
        /// Pending notifications in arrival order. Only the type is queued and the data lives in
        /// single fields. If two TEDataReady entries are queued before dispatch, both deliver the
        /// latest eventReadyData.
        /// </summary>
        List<ThreadEventType> eventList = new List<ThreadEventType>();
        /// <summary>
        /// Snapshot for onTEDataReady, overwritten in place by each running-status message.
        /// </summary>
        ZenveNo.GeneralHardware.TEOAE.RunningData eventReadyData = new ZenveNo.GeneralHardware.TEOAE.RunningData();
        /// <summary>
        /// Snapshot for onTEBulkData and onTEOAESync, filled by Event_TEOAEBulkData or
        /// ProcessHardwareMeasurement.
        /// </summary>
        BulkData eventBulkData;
        /// <summary>
        /// Snapshot for onTEEndTest, filled by Event_TEOAEEndStatus or ProcessHardwareMeasurement.
        /// Stop delivers whatever it last holds.
        /// </summary>
        EndTestData eventEndResult;
        /// <summary>
        /// Last probe status code received. Event_TEOAEProbeStatus compares against it to suppress
        /// repeats, and Activate resets it to 0.
        /// </summary>
        int eventProbeStatus;
        /// <summary>
        /// Backing field for EarSide, also passed to onTEOAESync.
        /// </summary>
        Ear earside;
        /// <summary>
        /// Static, so every instance of this class shares one monitor. The dispatch loop holds it
        /// while it calls subscribers, so a handler that calls back into this class re-enters the
        /// same monitor on the worker thread.
        /// </summary>
        static object lockObject = new object();
        
        /// <summary>
        /// Recording window start in the units of the properties. It is sent multiplied by 10, so
        /// the default 4 goes out as 40.
        /// </summary>
        double recordingWindowsStart = 4;
        /// <summary>
        /// Recording window end; the default 18 goes out as 180.
        /// </summary>
        double recordingWindowsEnd = 18;
        
        /// <summary>
        /// Band criteria in insertion order. SendBandSetup sends one command per entry, and
        /// SendSetup may send the count.
        /// </summary>
        List<TEBandSettings> bandSettings = new List<TEBandSettings>();
        /// <summary>
        /// Sent as tenths by both SendSetup and SendSetNoiseLimit, so 40 is sent as 400.
        /// </summary>
        int maxNoiseLevel;
        /// <summary>
        /// Updated by probe/shoulder box status events and by ShallRunCavityCheck.
        /// </summary>
        uint probeserial;
        uint shoulderboxserial;
        
        static int ProbeConfigError = 0x2050008;

        #endregion

        #region Constructor

        /// <summary>
        /// Only wires the worker handlers. The loop does not start until Activate is called.
        /// </summary>
        public TEOAEMeasurement(TitanHardware hardware)
            :base(hardware)
        {
            eventBackgroundWorker.DoWork += new DoWorkEventHandler(eventBackgroundWorker_DoWork);
            eventBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(eventBackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs after DoWork returns, which keeps the flag false even if the loop exited through an
        /// exception.
        /// </summary>
        void eventBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            eventThreadRunning = false;
        }

        /// <summary>
        /// Dispatch loop. It sleeps on eventReady, then under lockObject raises one public event
        /// per queued entry in order, then clears the queue and resets the signal. AddEvent also
        /// takes lockObject, so entries arriving during dispatch wait and are handled on the next
        /// pass.
        /// </summary>
        void eventBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set here as well as initialised, so a restart after DeActivate runs the loop again.
            eventThreadRunning = true;
            while (eventThreadRunning)
            {
                // Blocks with no timeout. DeActivate's Set is the only way out when no device
                // events arrive.
                eventReady.WaitOne();
                // Checked after waking so a DeActivate signal exits without dispatching queued
                // entries.
                if (eventThreadRunning == false)
                    return;

                lock (lockObject)
                {
                    try
                    {
                        // If a subscriber throws, the catch ends the pass and the remaining
                        // entries are still cleared below, so they are not raised.
                        foreach (ThreadEventType type in eventList)
                        {
                            if (type == ThreadEventType.TEProbeStatus)
                            {
                                if (this.onTEProbeStatus != null)
                                {
                                    ProbesStatus ps = ProbesStatus.NoError;
                                    // Only 0 or one single power of two from 1 to 16384 is cast to
                                    // ProbesStatus. Any other value, such as 3 or a negative code,
                                    // is raised as NoError, so 5 is delivered as NoError.
                                    switch (eventProbeStatus)
                                    {
                                        case 0:
                                        case 1:
                                        case 2:
                                        case 4:
                                        case 8:
                                        case 16:
                                        case 32:
                                        case 64:
                                        case 128:
                                        case 256:
                                        case 512:
                                        case 1024:
                                        case 2048:
                                        case 4096:
                                        case 8192:
                                        case 16384:
                                            ps = (ProbesStatus)eventProbeStatus;
                                            break;
                                        default: ps = ProbesStatus.NoError; break;
                                    }
                                    this.onTEProbeStatus(ps);
                                }
                            }
                            // These checks are separate ifs, but each entry matches at most one
                            // type.
                            if (type == ThreadEventType.TEDataReady)
                            {
                                if (this.onTEDataReady != null)
                                    this.onTEDataReady(eventReadyData);
                            }
                            if (type == ThreadEventType.TEBulkData)
                            {
                                if (this.onTEBulkData != null)
                                    this.onTEBulkData(eventBulkData);
                            }
                            if (type == ThreadEventType.TEEndTest)
                            {
                                if (this.onTEEndTest != null)
                                    this.onTEEndTest(eventEndResult);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // eventProbeStatus is included in the text whatever the failing event type
                        // was.
                        if (this.onTEOAEMessage != null)
                            this.onTEOAEMessage("Measurement event error : " + eventProbeStatus + " / " + err.Message);
                    }
                    // Clearing and resetting happen inside the lock, so no AddEvent can slip in
                    // between and have its Set lost.
                    eventList.Clear();
                    eventReady.Reset();
                }
            }
        }

        /// <summary>
        /// Queues a notification and wakes the loop. Callers that already hold lockObject re-enter
        /// it, which Monitor allows on the same thread.
        /// </summary>
        void AddEvent(ThreadEventType type)
        {
            lock (lockObject)
            {
                eventList.Add(type);
                eventReady.Set();
            }
        }
        #endregion

        #region Public Methods and Properties

        public int MeasurementID
        {
            get;
            set;
        }

        public StimulusPolarity StimulusPolarity
        {
            get;
            set;
        }

        public StimulusType StimulusType
        {
            get;
            set;
        }

        public int StimulusTolerance
        {
            get;
            set;
        }

        public int Fmp
        {
            get;
            set;
        }

        public int WaveReproducability
        {
            get;
            set;
        }

        public double WaveReproducabilityStart
        {
            get;
            set;
        }

        public double WaveReproducabilityEnd
        {
            get;
            set;
        }

        public bool AmbPressure
        {
            get;
            set;
        }

        public int TestDuration
        {
            get;
            set;
        }

        public bool DurationAsSeconds
        {
            get;
            set;
        }

        public int StimulusLevel
        {
            get;
            set;
        }
        
        public int NoOfBandsToPass
        {
            get;
            set;
        }

        public int Pressure
        {
            get;
            set;
        }
        public int PressureTolerance
        {
            get;
            set;
        }

        public int MinSweepCount
        {
            get;
            set;
        }

        public bool Running
        {
            get;
            set;
        }
        
        /// <summary>
        /// Setting the ear sends it to the device at once when hardware is present. SendSetEarside
        /// then skips a null or disconnected communication.
        /// </summary>
        public Ear EarSide
        {
            get { return earside; }
            set { earside = value;
                  // Without hardware only the field changes, and the ear is not resent later by
                  // TransferSettings.
                  if (hardware != null)
                    SendSetEarside(hardware.Communication);
                }
        }

        public ViewMode TEView
        {
            get;
            set;
        }

        /// <summary>
        /// Get whether the pass, refer band -settings are enabled / disabled
        /// </summary>
        public bool PassReferEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// Get whether the "end of stop criteria" - settings are enabled / disabled
        /// </summary>
        public bool StopCriteriaEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Get whether the "end of stop criteria" - Minimum Total OAE setting
        /// </summary>
        public int MinTotalOAE
        {
            get;
            set;
        }
        
        /// <summary>
        /// Get whether the "Minimum OAE" setting
        /// </summary>
        public int MinOAE
        {
            get;
            set;
        }

        /// <summary>
        /// Get Masking signal ( none / pink / white )
        /// </summary>
        public MaskingSignal Masking
        {
            get;
            set;
        }

        /// <summary>
        /// Get Hi Pass Filter setting
        /// </summary>
        public int HiPassFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only; it always returns the fixed fftDataSize of 256.
        /// </summary>
        public int FFTSize
        {
            get { return TEOAEMeasurement.fftDataSize; }
        }

        public int SamplingRate
        {
            get { return TEOAEMeasurement.samplingRate; }
        }

        /// <summary>
        /// Stored in the same unit the property is given in, and scaled to tenths only when
        /// SendSetup writes it.
        /// </summary>
        public double RecordingWindowsStart
        {
            get { return recordingWindowsStart; }
            set { recordingWindowsStart = value; }
        }

        public double RecordingWindowsEnd
        {
            get { return recordingWindowsEnd; }
            set { recordingWindowsEnd = value; }
        }

        /// <summary>
        /// The setter sends the new limit at once through SendSetNoiseLimit. Unlike EarSide it does
        /// not check hardware for null, so hardware must be set.
        /// </summary>
        public int MaxNoiseLevel
        {
            get
            {
                return maxNoiseLevel;
            }
            set
            {
                maxNoiseLevel = value;
                this.SendSetNoiseLimit(hardware.Communication);
            }
        }

        /// <summary>
        /// call this function to start test from host
        /// </summary>
        public void Start()
        {
            // TransferSettings sends SendSetup2, the noise limit and SendSetup. Running becomes
            // true only when SendSetup reported that it sent, which needs a connected device.
            if (TransferSettings(hardware.Communication, false))
                Running = true;
        }

        /// <summary>
        /// Running is set true whether or not SendStart could send, because SendStart silently
        /// skips a disconnected device.
        /// </summary>
        public void Extend()
        {
            SendStart(hardware.Communication, StartCommand.Extend);
            Running = true;
        }

        /// <summary>
        /// Only sends Stop while Running, but always queues TEEndTest. Subscribers therefore get
        /// onTEEndTest with the last eventEndResult even when the device already ended the test.
        /// </summary>
        public void Stop()
        {
            // note that there is a chance that it is already ended
            if (Running)
            {
                Running = false;
                SendStart(hardware.Communication, StartCommand.Stop);
            }
            this.AddEvent(ThreadEventType.TEEndTest);
        }

        /// <summary>
        /// Running stays true while paused, so running-status messages keep being parsed and
        /// forwarded.
        /// </summary>
        public void Pause()
        {
            SendStart(hardware.Communication, StartCommand.Pause);
            Running = true;
        }
        public void Resume()
        {
            SendStart(hardware.Communication, StartCommand.Resume);
            Running = true;
        }

        /// <summary>
        /// Fixed identifier returned for every instance.
        /// </summary>
        public override int MeasurementId
        {
            get { return 524289; }
        }

        /// <summary>
        /// Reports every feature name as supported.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ITEOAEMeasurement); }
        }
       
        /// <summary>
        /// Override used by the base class with its own communication. In command log mode
        /// TransferSettings also sends the graph and band setup. The boolean result is discarded
        /// here, and Running is set only in normal mode.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
           TransferSettings(comm, commandLogMode);
        }

        /// <summary>
        /// Parses a stored measurement record field by field, all as little-endian 16-bit values
        /// unless noted. Each skipped read must stay in place, because the position of every later
        /// field depends on it. The sequence is a settings block, a results block, two per-band
        /// blocks, a bulk header and the sample blocks, and it ends with onTEOAESync and
        /// MeasurementEnded.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            // The settings block is 21 words from output to hPFCutOffFreq. Window fields are
            // stored in tenths, so a raw 40 becomes 4.0.
            SettingData setting = new SettingData();
            setting.output = reader.ReadInt16();
            setting.stimuliType = reader.ReadInt16();
            setting.maxTestTime = reader.ReadInt16();
            setting.clickLevelCH1 = reader.ReadInt16();
            setting.clickLevelCH2 = reader.ReadInt16();
            setting.recWinStart = 0.1 * reader.ReadInt16();
            setting.recWinEnd = 0.1 * reader.ReadInt16();
            setting.reproWinStart = 0.1 * reader.ReadInt16();
            setting.reproWinEnd = 0.1 * reader.ReadInt16();
            setting.requiredPassBands = reader.ReadInt16();
            setting.waveReproLimit = reader.ReadInt16();
            setting.rMSNoiseLimit = reader.ReadInt16();
            setting.stabilityPCT = reader.ReadInt16();
            setting.fMP = reader.ReadInt16();
            // Skipped because the FFT size is fixed at fftDataSize.
            reader.ReadInt16();// fFTsize
            setting.maskingSignal = reader.ReadInt16();
            setting.testPressure = reader.ReadInt16();
            setting.pressureTargetTolerance = reader.ReadInt16();
            // Second read into maskingSignal, which overwrites the value read four words earlier.
            setting.maskingSignal = reader.ReadInt16();
            setting.minimumTotalTEOAE = reader.ReadInt16();
            setting.hPFCutOffFreq = reader.ReadInt16();

            // Thirteen settings words that are consumed but not kept.
            reader.ReadInt16();// passrefermode
            reader.ReadInt16();// recWinMode
            reader.ReadInt16();// playAmode
            reader.ReadInt16();// testmode
            reader.ReadInt16();// TD_Started
            reader.ReadInt16();// recallBands
            reader.ReadInt16();// recall_tdStarted
            reader.ReadInt16();// UIsettings_ambPressure
            reader.ReadInt16();// UIsettings_visibleTime
            reader.ReadInt16();// UIsettings_stimLvl
            reader.ReadInt16();// UIsettings_bandsWithoutPFail
            reader.ReadInt16();// UIsettings_maskingSignal
            reader.ReadInt16();// TD_step

            // The results block starts here. Only the fields copied into eventEndResult are kept,
            // and the rest are read to advance the stream.
            eventEndResult.time = reader.ReadInt16();
            reader.ReadInt16();// fullypassedbands
            reader.ReadInt16();// continuousRec
            eventEndResult.pressure = reader.ReadInt16();
            reader.ReadInt16();// MEBresult
            reader.ReadInt16();// Mic_sensitivity_file_CH1
            reader.ReadInt16();// Mic_sensitivity_file_CH2
            reader.ReadInt16();// Mic_sensitivity_CH2
            reader.ReadInt16();// Mic_sensitivity_CH1
            reader.ReadInt16();// Use_mic_sensitivities_CH2_CH1
            reader.ReadInt16();// StimulusCorrevalue_CH1_CH2_the_same
            // Tenths: a raw 125 becomes 12.5.
            eventEndResult.dbScaleValue = 0.1 * reader.ReadInt16();
            eventEndResult.passresult = reader.ReadInt16();
            eventEndResult.stimFFTCorr = reader.ReadInt16();
            eventEndResult.stimType = reader.ReadInt16();
            // Scaled to tenths, then rounded to two decimals and truncated by the int cast. A raw
            // 805 becomes 80.5, which becomes 80.
            eventEndResult.stimAvgLevel = (int)Math.Round(0.1 * reader.ReadInt16(), 2);
            eventEndResult.acceptedSweeps = reader.ReadInt16();
            eventEndResult.rejectedSweeps = reader.ReadInt16();
            eventEndResult.reproducability = reader.ReadInt16();
            eventEndResult.totalOAEResponse = 0.1 * reader.ReadInt16();
            eventEndResult.ABMean = 0.1 * reader.ReadInt16();
            eventEndResult.ABDiff = 0.1 * reader.ReadInt16();
            eventEndResult.stimStability = reader.ReadInt16();
            eventEndResult.fmp = reader.ReadInt16();
            reader.ReadInt16();// reproducibilityTotal
            reader.ReadInt16();// Par_RMSavgStAOrg
            reader.ReadInt16();// Par_RMSsdA
            reader.ReadInt16();// Par_RMSavgStBOrg
            reader.ReadInt16();// Par_RMSsdB
            reader.ReadInt16();// Distor_Infra_med_percentage
            reader.ReadInt16();// Distor_Infra_med_percentage_thr
            reader.ReadInt16();// noise_in_band
            reader.ReadInt16();// DevEn
            reader.ReadInt16();// stim_passed
            reader.ReadInt16();// overallresult

            //
            // all the settings from TEOAE-ME2.dll SaveToFile
            //
            for (int i = 0; i < 12; i++)
            {
                // Twelve records of eight words each, all discarded.
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
            }

            // Twelve records of eleven words each, also discarded.
            for (int i = 0; i < 12; i++)
			{
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
			}

            // read bulk data

            eventBulkData.lsbLength = reader.ReadInt16();
            // With lsbLength above, the stored bulk header is 15 words, three more than the live
            // bulk message carries.
            eventBulkData.msbLength = reader.ReadInt16();
            eventBulkData.samplingRate = reader.ReadInt16();
            eventBulkData.spikeSampCount = reader.ReadInt16();
            eventBulkData.T0ABbufStart = reader.ReadInt16();
            eventBulkData.abBufSampRate = reader.ReadInt16();
            eventBulkData.abBufSampCount = reader.ReadInt16();
            reader.ReadInt16();// numOfUsedBuffers
            eventBulkData.fFTsizeSpike = reader.ReadInt16();
            eventBulkData.fFTsizeSignalNoise = reader.ReadInt16();
            eventBulkData.iD = reader.ReadInt16();
            eventBulkData.version = reader.ReadInt16();
            reader.ReadInt16();// SETUP1
            reader.ReadInt16();// SETUP2
            reader.ReadInt16();// SETUP3

            // Arrays are sized from the header counts. The loops below always read the fixed block
            // sizes and fill only up to these counts, so counts larger than the blocks leave the
            // extra elements at zero.
            eventBulkData.spikeTime = new double[eventBulkData.spikeSampCount];
            eventBulkData.aBuffer = new double[eventBulkData.abBufSampCount];
            eventBulkData.bBuffer = new double[eventBulkData.abBufSampCount];
            eventBulkData.movingSpike = new double[TEOAEMeasurement.fftDataSize];
            eventBulkData.noiseList = new double[TEOAEMeasurement.fftDataSize];
            eventBulkData.oaeList = new double[TEOAEMeasurement.fftDataSize];

            // Cumulative end positions of the blocks: 128 spike words, then three 256-value blocks
            // of signed bytes or words. Each limit is the previous one plus 256, giving 384, 640,
            // 896, 1152 and 1408.
            int sps = 128;
            int swe = sps + TEOAEMeasurement.fftDataSize;	// 384

            // stimulus ? idx 384 -> 640
            int swn = swe + TEOAEMeasurement.fftDataSize;	// 640
            int mvs = swn + TEOAEMeasurement.fftDataSize;	// 896
            int oaw = mvs + TEOAEMeasurement.fftDataSize;	// 1152
            int nls = oaw + TEOAEMeasurement.fftDataSize;	// 1408

            // One write index per target array, because the loop counters start at the block
            // offsets rather than at zero.
            int i1 = 0;
            int i2 = 0;
            int i3 = 0;
            int i5 = 0;
            int i6 = 0;

            // A short or truncated stream ends parsing here. The arrays keep what was read, and
            // the sync and end calls below still run.
            try
            {
                // Reads all 128 spike words but stores only the first spikeSampCount, in
                // thousandths, so 1500 becomes 1.5.
                for (int i = 0; i < sps; i++)
                {
                    if (i < eventBulkData.spikeSampCount)
                        eventBulkData.spikeTime[i] = 0.001 * reader.ReadInt16();
                    else
                        reader.ReadInt16();

                }

                // Signed bytes scaled by 0.016, so -128 becomes -2.048 and 127 becomes 2.032.
                // Values beyond abBufSampCount are read and dropped.
                for (int i = sps; i < swe; i++)                // 384
                {
                    if (i2 < eventBulkData.abBufSampCount)
                    {
                        eventBulkData.aBuffer[i2++] = (0.016 * reader.ReadSByte());
                    }
                    else
                    {
                        reader.ReadSByte();
                    }
                }

                for (int i = swe; i < swn; i++)             // 640
                {
                    if (i3 < eventBulkData.abBufSampCount)
                    {
                        eventBulkData.bBuffer[i3++] = (0.016 * reader.ReadSByte());
                    }
                    else
                    {
                        reader.ReadSByte();
                    }
                }

                // The moving spike, OAE and noise blocks each fill all 256 elements in tenths.
                for (int i = swn; i < mvs; i++)				// 896
                {
                    eventBulkData.movingSpike[i5++] = 0.1 * reader.ReadInt16();
                }

                for (int i = mvs; i < oaw; i++)				// 1152
                {
                    eventBulkData.oaeList[i6++] = 0.1 * reader.ReadInt16();
                }

                for (int i = oaw; i < nls; i++)				// 1408
                {
                    eventBulkData.noiseList[i1++] = 0.1 * reader.ReadInt16();
                }
            }
            catch (Exception err)
            {
                if (this.onTEOAEMessage != null)
                    this.onTEOAEMessage("ProcessHardwareMeasurement error : " + err.Message);
            }

            // call events
            if (null != this.onTEOAESync)
                this.onTEOAESync(earside, setting, eventBulkData, eventEndResult);

            // Reports NoError even when the sample parsing above failed.
            this.MeasurementEnded(ZenveNo.GeneralHardware.Impedance.ErrorCode.NoError);

        }

        /// <summary>
        /// Does nothing unless hardware exists and is connected. It starts the dispatch worker,
        /// resets the queue and probe status, registers the six device event handlers and turns the
        /// probe check on. RunWorkerAsync throws if the worker is still busy, so the previous
        /// DeActivate must have let the loop exit first.
        /// </summary>
        public void Activate()
        {
            if (hardware == null || hardware.Communication.Connected == false)
                return;
            // Cleared before the worker starts so it does not wake on a stale signal.
            eventReady.Reset();
            eventBackgroundWorker.RunWorkerAsync();
            eventList.Clear();
            eventProbeStatus = 0;

            // From here the handlers can run on the communication thread and write the snapshot
            // fields.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAERunningStatus, this.Event_TEOAERunningStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAETestEnded, this.Event_TEOAEEndStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.ProbeStatus, this.Event_TEOAEProbeStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAEBulkData, this.Event_TEOAEBulkData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAEBandStatus, this.Event_TEOAEBandStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.ProbeShoulderBoxStatus, Event_ProbeShoulderBoxStatus);

            if (hardware.Communication.Connected == false)
                return;
            // Connection is checked again because registration could have run while the link
            // dropped.
            SendSetProbeCheck(hardware.Communication, true);
        }

        /// <summary>
        /// Turns the probe check off, unregisters the handlers, reconnects the calibration setup
        /// while connected, then stops the dispatch loop.
        /// </summary>
        public void DeActivate()
        {
            // When the device is already disconnected only the device commands are skipped; the
            // receivers are still removed and the event thread is still stopped.
            if (hardware == null)
            {
                return;
            }
            // SendSetProbeCheck returns without sending when disconnected.
            SendSetProbeCheck(hardware.Communication, false);

            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAERunningStatus);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAETestEnded);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.ProbeStatus);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAEBulkData);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.ProbeShoulderBoxStatus);

            // Cast needed because CalibrationSetup is only reachable through TitanHardware.
            if (hardware.Communication.Connected)
            {
                TitanHardware h = (TitanHardware)hardware;
                h.CalibrationSetup.Connect(h);
            }

            // The flag is cleared before the Set, so the woken loop sees false and returns without
            // dispatching pending entries.
            eventThreadRunning = false;
            eventReady.Set();
        }

        /// <summary>
        /// Appends without checking duplicates. Each entry becomes its own band command in
        /// SendBandSetup.
        /// </summary>
        public void AddbandCriteria(TEBandSettings set)
        {
            bandSettings.Add(set);
        }

        /// <summary>
        /// Returns the live list, so changes the caller makes alter what the next band setup sends.
        /// </summary>
        public List<TEBandSettings> GetBandCriteria()
        {
            return bandSettings;
        }

        public void ClearCriteria()
        {
            bandSettings.Clear();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns false only when SendSetup could not send, which means the device is
        /// disconnected. Command failures are not caught here and propagate to the caller.
        /// </summary>
        bool TransferSettings(IStandardCommunication comm, bool commandLogMode)
        {
            bool ret = true;
            // Log mode sends graph setup, band setup, setup2 and setup in that order.
            if (commandLogMode)
            {
                SendGraphSetup(comm);
                SendBandSetup(comm);
                SendSetup2(comm, commandLogMode);
                if (!SendSetup(comm, commandLogMode))
                    ret = false;
            }
            else
            {
                // Normal mode skips the graph and band setup, and sends setup2, the noise limit
                // and then the main setup.
                SendSetup2(comm, commandLogMode);
                SendSetNoiseLimit(comm);
                if (SendSetup(comm, commandLogMode))
                {
                    Running = true;
                }
                else
                    ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Sends four words: view/duration mode, the pass/refer flag, a view code and an inverted
        /// ambient pressure flag.
        /// </summary>
        void SendGraphSetup(IStandardCommunication comm)
        {
            if (comm.Connected == false)
                return;

            lock (lockObject)
            {
                Parameters param = new Parameters();

                // Bit 0x0100 marks time domain and bit 0 is set when the duration is not in
                // seconds. TimeDomain counted in sweeps gives 0x0101, and a non-TimeDomain view in
                // seconds gives 0.
                int tdView = TEView == ViewMode.TimeDomain ? 0x0100 : 0;
                int durationOn = DurationAsSeconds ? 0 : 1;
                int mode = tdView | durationOn;

                param.Write<ushort>(mode);//ushort TD_mode = data[0] & 0x0100; /* 0 == FD_mode = FFT */
                if (PassReferEnabled)
                    param.Write<ushort>((ushort)1); /* 1 / 0 recallBands = recall_bands.Checked / PassReferEnabled.Checked; */
                else
                    param.Write<ushort>((ushort)0);

                // Reflectance sends 1 and every other view sends 3.
                if (TEView == ViewMode.Reflectance) 
                    param.Write<ushort>((ushort)1);
                else
                    param.Write<ushort>((ushort)3);

                // Inverted: AmbPressure true sends 0.
                if (AmbPressure)
                    param.Write<ushort>((ushort)0); /* cAmbPressure->value / AmbPressure.Checked */
                else
                    param.Write<ushort>((ushort)1);

                TitanHardware.SendCommand(comm, Command.TEOAEGraphSetup, ref param);
            }
        }

        /// <summary>
        /// First sends a single 0 word, then one command per band in list order. An empty list
        /// sends only that first word.
        /// </summary>
        void SendBandSetup(IStandardCommunication comm)
        {
            if (comm.Connected == false)
                return;

            lock (lockObject)
            {
                Parameters param = new Parameters();
                // This first command goes out even when bandSettings is empty.
                param.Write<ushort>((ushort)0); // just reset
                TitanHardware.SendCommand(comm, Command.TEOAESetBandSetup, ref param);

                // Each band command carries eight words; the last one is computed below.
                foreach (TEBandSettings bs in bandSettings)
                {
                    param = new Parameters();
                    param.Write<ushort>(bs.bandNumber);
                    param.Write<ushort>(bs.startFreq);
                    param.Write<ushort>(bs.stopFreq);
                    param.Write<ushort>(bs.mandatory);
                    param.Write<ushort>(bs.SNR);
                    param.Write<ushort>(bs.exactStartFreq);
                    param.Write<ushort>(bs.exactStopFreq);
                    // Integer geometric mean of the exact band edges. Start 1000 and stop 2000
                    // give sqrt(2,000,000) = 1414.2, which is sent as 1414.
                    param.Write<ushort>((int)Math.Sqrt((bs.exactStartFreq * bs.exactStopFreq)));
                    TitanHardware.SendCommand(comm, Command.TEOAESetBandSetup, ref param);
                }
            }
        }

        /// <summary>
        /// Returns false only when disconnected. Otherwise it sends one TEOAESetSetup command and
        /// returns true, and a failing SendCommand propagates instead of returning false.
        /// </summary>
        bool SendSetup(IStandardCommunication comm, bool commandLogMode)
        {
            if (comm.Connected == false)
                return false;

            lock (lockObject)
            {
                // Fifteen words in fixed order: 2, the stimulus code, the duration, level×10, 0,
                // the recording window start and end ×10, the reproducibility window start and end
                // ×10, the pass band count, WaveReproducability, noise limit ×10,
                // StimulusTolerance, Fmp and 0. For the duration, zero or negative TestDuration
                // sends 0. In seconds the value is sent as is, and otherwise it is negated, so 30
                // sweeps goes out as -30.
                Parameters param = new Parameters();

                /*
                            * sample_rate 22050Hz, CH1 = distortion product mic, CH2 = stimulus mic
                            */

                param.Write<ushort>((ushort)2);
                /*
                            * data[0] =   int(0  =  CLICK 
                            *                1  =  CLICK_and_30DBHL_CONT_TONE
                            *                2  =  CONT_TONE
                            *                3  =  STIMULUS_NON_LINEAR
                            *                4  =  STIMULUS_LINEAR
                            *                5  =  STIMULUS_MIXED)
                            */
                if (StimulusType == ZenveNo.GeneralHardware.TEOAE.StimulusType.Click)
                    param.Write<ushort>((ushort)0);
                else if (StimulusType == ZenveNo.GeneralHardware.TEOAE.StimulusType.Linear)
                    param.Write<ushort>((ushort)4);
                else if (StimulusType == ZenveNo.GeneralHardware.TEOAE.StimulusType.NonLinear)
                    param.Write<ushort>((ushort)3);
                else if (StimulusType == ZenveNo.GeneralHardware.TEOAE.StimulusType.Mixed)
                    param.Write<ushort>((ushort)5);
                else
                    param.Write<ushort>((ushort)0);



                /*
                             * data[1] =   Seconds 5-(short)(5 * 60 = 5 min)
                             *             Sweeps (-10 sweeps to -400sweeps)
                             *             FFT block (+250 to +400 FFT blocks)
                             *             Running time in seconds (-480 to -5)
                             */
                if (TestDuration <= 0 || TestDuration == -32000)
                    param.Write<short>((short)0);
                else if (DurationAsSeconds)
                    param.Write<short>(TestDuration);
                else
                    param.Write<short>(-TestDuration);



                //Stimulus Level
                param.Write<ushort>(StimulusLevel * 10);



                //may_move_spike_10kHz
                param.Write<ushort>((ushort)0);
                
                //Stimulus window
                param.Write<ushort>(RecordingWindowsStart * 10);
                // With the defaults the recording window goes out as 40 and 180.
                param.Write<ushort>(RecordingWindowsEnd * 10);
                //Reproducibility window
                param.Write<ushort>(WaveReproducabilityStart * 10);
                // The reproducibility window is scaled the same way, so 5.5 becomes 55.
                param.Write<ushort>(WaveReproducabilityEnd * 10);

                //Pass bands
                if (PassReferEnabled)
                    param.Write<ushort>(NoOfBandsToPass);
                else if (StopCriteriaEnabled)
                    param.Write<ushort>(bandSettings.Count);
                else
                    param.Write<ushort>((ushort)0);

                // Sent after the band count. PassReferEnabled takes precedence, sending
                // NoOfBandsToPass. Otherwise StopCriteriaEnabled sends the number of configured
                // bands, and with neither enabled 0 is sent.
                param.Write<ushort>(WaveReproducability);
                // The same tenths scaling as SendSetNoiseLimit.
                param.Write<ushort>(maxNoiseLevel * 10);
                param.Write<ushort>(StimulusTolerance);
                param.Write<ushort>(Fmp);
                param.Write<ushort>((ushort)0);
                // Sent under lockObject, so it cannot interleave with other commands from this
                // class or with event parsing.
                TitanHardware.SendCommand(comm, Command.TEOAESetSetup, ref param);
            }

            return true;
        }
        
        /// <summary>
        /// Sends nine words: min sweeps, pressure, pressure tolerance, masking, min total OAE ×10,
        /// high-pass filter, stop criteria flag, measurement ID and min OAE. It is skipped when
        /// disconnected.
        /// </summary>
        void SendSetup2(IStandardCommunication comm, bool commandLogMode)
        {
            if (comm.Connected == false)
                return;

            lock (lockObject)
            {
                // The three fields written as short can carry negative values; the others go out
                // unsigned.
                Parameters param = new Parameters();
                
                //data[0] = min sweeps
                param.Write<ushort>(MinSweepCount);
                
                //data[1] = ambient pressure
                //data[2] = pressure tolerance
                param.Write<short>(Pressure);
                // Pressure is signed so values below ambient survive, as -100 does.
                param.Write<ushort>(PressureTolerance);

                //data[3] = masking signal
                param.Write<ushort>((int)Masking);

                //data[4] = minimum total OAE
                param.Write<short>(MinTotalOAE * 10);

                //data[5] = hi pass filter
                param.Write<ushort>(HiPassFilter);

                // 1 when stop criteria are on, else 0.
                if (StopCriteriaEnabled)
                    param.Write<ushort>((ushort)1);
                else
                    param.Write<ushort>((ushort)0);

                // The host-set MeasurementID, not the fixed MeasurementId override.
                param.Write<ushort>(MeasurementID);

                // Unscaled, unlike MinTotalOAE, which is sent in tenths, so MinTotalOAE 3 goes out
                // as 30.
                param.Write<short>(MinOAE);

                TitanHardware.SendCommand(comm, Command.TEOAESetSetup2, ref param);
            }
        }

        /// <summary>
        /// Sends one start/stop/pause/resume/extend word. A CommandFailedException is reported
        /// through onTEOAEMessage and not thrown, and other exceptions propagate.
        /// </summary>
        void SendStart(IStandardCommunication comm, StartCommand command)
        {
            if (comm.Connected == false)
                return;

            lock (lockObject)
            {
                Parameters param = new Parameters();

                param.Write<ushort>(command);
                try
                {
                    TitanHardware.SendCommand(comm, Command.TEOAEStartStop, ref param);
                }
                catch (CommandFailedException err)
                {
                    if (this.onTEOAEMessage != null)
                        this.onTEOAEMessage("SendStart error : " + err.Message);
                }
            }
        }

        /// <summary>
        /// Left sends 2. Right and any other Ear value send 1.
        /// </summary>
        void SendSetEarside(IStandardCommunication comm)
        {
            if (comm == null || comm.Connected == false)
                return;

            lock (lockObject)
            {
                Parameters param = new Parameters();
                //Right / left ear
                if (EarSide == Ear.Left)
                {
                    param.Write<short>((short)2);
                }
                else
                {
                    param.Write<short>((short)1);
                }

                try
                {
                    TitanHardware.SendCommand(comm, Command.SetTestEar, ref param);
                }
                catch (CommandFailedException err)
                {
                    if (this.onTEOAEMessage != null)
                        this.onTEOAEMessage("SendSetEarside error : " + err.Message);
                }
            }
        }

        /// <summary>
        /// Sends only the noise limit, in tenths, so 40 goes out as 400.
        /// </summary>
        void SendSetNoiseLimit(IStandardCommunication comm)
        {
            if (comm.Connected == false)
                return;

            lock (lockObject)
            {
                Parameters param = new Parameters();
                param.Write<short>(maxNoiseLevel * 10);
                TitanHardware.SendCommand(comm, Command.TEOAESetRMSNoiseLimit, ref param);
            }
        }

        /// <summary>
        /// Sends 1 to turn the probe check on and 0 to turn it off. Any exception is reported as a
        /// message instead of thrown.
        /// </summary>
        void SendSetProbeCheck(IStandardCommunication comm, bool on)
        {
            if (comm.Connected == false)
            {
                return;
            }

            lock (lockObject)
            {
                Parameters param = new Parameters();
                if (on)
                    param.Write<short>((short)1);
                else
                    param.Write<short>((short)0);

                try
                {
                    // The command goes out on hardware.Communication, which the callers pass as
                    // comm anyway.
                    TitanHardware.SendCommand(hardware.Communication, Command.SetProbeToneOnOff, ref param);
                }
                catch (Exception err)
                {
                    if (this.onTEOAEMessage != null)
                        this.onTEOAEMessage("SendSetProbeCheck error : " + err.Message);
                }
            }
        }

        /// <summary>
        /// Sends the target pressure as a signed word immediately, independent of the setup
        /// commands. Failures become messages, and hardware must be non-null.
        /// </summary>
        public void AdjustPressure(int pressure)
        {
            if (hardware.Communication.Connected == false)
            {
                return;
            }

            lock (lockObject)
            {
                Parameters param = new Parameters();
                param.Write<short>(pressure);
                try
                {
                    TitanHardware.SendCommand(hardware.Communication, Command.TEOAESetPressure, ref param);
                }
                catch (Exception err)
                {
                    if (this.onTEOAEMessage != null)
                        this.onTEOAEMessage("AdjustPressure error : " + err.Message);
                }
            }
        }

        /// <summary>
        /// A command with no parameters; failures are reported as messages.
        /// </summary>
        public void StopStimulusStabilityCheck()
        {
            if (hardware.Communication.Connected == false)
                return;

            lock (lockObject)
            {
                try
                {
                    Parameters param = new Parameters();
                    TitanHardware.SendCommand(hardware.Communication, Command.TEOAEStopStimulusStabilityCheck, ref param);
                }
                catch (Exception err)
                {
                    if (this.onTEOAEMessage != null)
                        this.onTEOAEMessage("StopStimulusStabilityCheck error : " + err.Message);
                }
            }
        }
        /// <summary>
        /// Runs on the receiving thread. It parses fifteen words into eventReadyData only while
        /// Running and subscribed, otherwise the message is ignored and the dispatch loop picks the
        /// snapshot up after AddEvent.
        /// </summary>
        void Event_TEOAERunningStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (lockObject)
            {
                if (this.onTEDataReady != null && Running)
                {
                    // Integer division, so a raw 45 gives 4 and a raw -45 gives -4.
                    eventReadyData.noiselevel = parameters.ReadInt16() / 10;

                    int pos = parameters.ReadInt16();
                    if (pos == 0)
                        eventReadyData.overload = false;
                    else
                        eventReadyData.overload = true;

                    eventReadyData.waverepro = parameters.ReadInt16();
                    eventReadyData.fmp = parameters.ReadInt16();
                    eventReadyData.time = 1.0 * parameters.ReadInt16();
                    eventReadyData.accepted = parameters.ReadInt16();
                    eventReadyData.rejected = parameters.ReadInt16();
                    eventReadyData.pressure = parameters.ReadInt16();
                    eventReadyData.stabilityPCT = parameters.ReadInt16();
                    // A raw 200 gives 0.02 / 2 = 0.01.
                    eventReadyData.stabilityStart = 0.0001 * parameters.ReadInt16() / 2.0;
                    // Rounded to one decimal, then truncated by the int cast. A raw 805 gives
                    // 80.5, which is stored as 80.
                    eventReadyData.stimLevel = (int)Math.Round(1.0 * parameters.ReadInt16() / 10.0, 1);
                    eventReadyData.totalOAEResponse = 0.1 * parameters.ReadInt16();
                    eventReadyData.ABMean = 0.1 * parameters.ReadInt16();
                    eventReadyData.okSweepPCT = parameters.ReadInt16();
                    eventReadyData.ABDiff = 0.1 * parameters.ReadInt16();

                    // Any number of updates before dispatch all deliver this latest snapshot.
                    AddEvent(ThreadEventType.TEDataReady);

                }
            }
        }

        /// <summary>
        /// Parses twelve fields into eventEndResult and queues onTEEndTest. It runs whether or not
        /// Running is set, and Running is left unchanged.
        /// </summary>
        void Event_TEOAEEndStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (lockObject)
            {
                eventEndResult.passresult = parameters.ReadUInt16();
                eventEndResult.stimFFTCorr = parameters.ReadInt16();
                eventEndResult.stimStability = parameters.ReadInt16();
                eventEndResult.stimType = parameters.ReadInt16();
                // Stored as received here, while ProcessHardwareMeasurement converts the stored
                // value from tenths.
                eventEndResult.stimAvgLevel = parameters.ReadInt16();
                eventEndResult.acceptedSweeps = parameters.ReadInt16();
                eventEndResult.rejectedSweeps = parameters.ReadInt16();
                eventEndResult.reproducability = parameters.ReadInt16();
                eventEndResult.totalOAEResponse = 0.1 * parameters.ReadInt16();
                eventEndResult.ABMean = 0.1 * parameters.ReadInt16();
                eventEndResult.ABDiff = 0.1 * parameters.ReadInt16();
                eventEndResult.fmp = parameters.ReadInt16();
                // The same snapshot is delivered again if Stop queues TEEndTest before the next
                // end message.
                AddEvent(ThreadEventType.TEEndTest);
            }
        }

        /// <summary>
        /// Reads ten fields, keeps both serial numbers and collapses the two error words into one
        /// probe status code for the dispatch loop.
        /// </summary>
        void Event_ProbeShoulderBoxStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (lockObject)
            {
                // The first and fourth words are the error codes compared below. The words between
                // them are consumed only to reach the serials.
                int probeerr = parameters.ReadInt16();
                parameters.ReadInt16();
                parameters.ReadInt16();
                int sboxerr = parameters.ReadInt16();
                parameters.ReadInt16();
                parameters.ReadInt16();
                parameters.ReadUInt16();
                // These overwrite any serials read earlier by ShallRunCavityCheck.
                this.probeserial = parameters.ReadUInt32();
                this.shoulderboxserial = parameters.ReadUInt32();
                parameters.ReadInt16();

                // Both codes must equal 1 to send 8; any other combination sends 16384. Both
                // values pass the dispatch switch as a ProbesStatus.
                if (probeerr != 1 || sboxerr != 1)
                    eventProbeStatus = 16384;
                else
                    eventProbeStatus = 8;
                // Queued even if the status is unchanged, unlike Event_TEOAEProbeStatus.
                AddEvent(ThreadEventType.TEProbeStatus);
            }
        }


        /// <summary>
        /// Forwards a probe status only when it differs from the last one. After Activate resets
        /// the value to 0, a first report of 0 is not raised.
        /// </summary>
        void Event_TEOAEProbeStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (lockObject)
            {
                int result = parameters.ReadInt16();
                if (result != eventProbeStatus)
                {
                    eventProbeStatus = result;
                    AddEvent(ThreadEventType.TEProbeStatus);
                }
            }
        }

        /// <summary>
        /// Parsed only when onTEBulkData has a subscriber. Otherwise the message is dropped and
        /// eventBulkData keeps its previous contents.
        /// </summary>
        void Event_TEOAEBulkData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (lockObject)
            {
                if (this.onTEBulkData != null)
                {
                    // The header comes from parameters as twelve words. The samples come from the
                    // data stream in the same block layout as the stored record.
                    eventBulkData.lsbLength = parameters.ReadInt16();
                    eventBulkData.msbLength = parameters.ReadInt16();
                    eventBulkData.samplingRate = parameters.ReadInt16();
                    eventBulkData.spikeSampCount = parameters.ReadInt16();
                    eventBulkData.T0ABbufStart = parameters.ReadInt16();
                    eventBulkData.abBufSampRate = parameters.ReadInt16();
                    eventBulkData.abBufSampCount = parameters.ReadInt16();
                    parameters.ReadInt16();// numOfUsedBuffers
                    eventBulkData.fFTsizeSpike = parameters.ReadInt16();
                    eventBulkData.fFTsizeSignalNoise = parameters.ReadInt16();
                    eventBulkData.iD = parameters.ReadInt16();
                    eventBulkData.version = parameters.ReadInt16();
                    // Allocated from the header counts before the try, so only stream reading
                    // errors are caught below.
                    eventBulkData.spikeTime = new double[eventBulkData.spikeSampCount];
                    eventBulkData.aBuffer = new double[eventBulkData.abBufSampCount];
                    eventBulkData.bBuffer = new double[eventBulkData.abBufSampCount];
                    eventBulkData.movingSpike = new double[TEOAEMeasurement.fftDataSize];
                    eventBulkData.noiseList = new double[TEOAEMeasurement.fftDataSize];
                    eventBulkData.oaeList = new double[TEOAEMeasurement.fftDataSize];

                    // The same cumulative limits as in ProcessHardwareMeasurement: 128 spike
                    // words, then five 256-value blocks ending at 1408.
                    int sps = 128;
                    int swe = sps + TEOAEMeasurement.fftDataSize;	// 384

                    // stimulus ? idx 384 -> 640
                    int swn = swe + TEOAEMeasurement.fftDataSize;	// 640
                    int mvs = swn + TEOAEMeasurement.fftDataSize;	// 896
                    int oaw = mvs + TEOAEMeasurement.fftDataSize;	// 1152
                    int nls = oaw + TEOAEMeasurement.fftDataSize;	// 1408

                    int i1 = 0;
                    int i2 = 0;
                    int i3 = 0;
                    int i5 = 0;
                    int i6 = 0;

                    int s;
                    // Reads from the current position of data, so the stream must start at the
                    // sample payload.
                    BinaryReader reader = new BinaryReader(data);
                    // A short stream stops parsing here. The partly filled arrays are still queued
                    // for delivery.
                    try
                    {
                        for (int i = 0; i < sps; i++)
                        {
                            if (i < eventBulkData.spikeSampCount)
                                eventBulkData.spikeTime[i] = 0.001 * reader.ReadInt16();
                            else
                                reader.ReadInt16();

                        }

                        // Signed bytes ×0.016, as in the stored format, so 64 becomes 1.024.
                        for (int i = sps; i < swe; i++)				// 384
                        {
                            if (i2 < eventBulkData.abBufSampCount)
                            {
                                s = reader.ReadSByte();
                                double k = 0.016 * s;
                                eventBulkData.aBuffer[i2++] = k;
                            }
                            else
                            {
                                reader.ReadSByte();
                            }
                        }

                        for (int i = swe; i < swn; i++)				// 640
                        {
                            if (i3 < eventBulkData.abBufSampCount)
                            {
                                s = reader.ReadSByte();
                                double k = 0.016 * s;
                                eventBulkData.bBuffer[i3++] = k;
                            }
                            else
                            {
                                reader.ReadSByte();
                            }
                        }

                        for (int i = swn; i < mvs; i++)				// 896
                        {
                            s = reader.ReadInt16();
                            eventBulkData.movingSpike[i5++] = 0.1 * s;
                        }

                        for (int i = mvs; i < oaw; i++)				// 1152
                        {
                            s = reader.ReadInt16();
                            eventBulkData.oaeList[i6++] = 0.1 * s;
                        }

                        for (int i = oaw; i < nls; i++)				// 1408
                        {
                            s = reader.ReadInt16();
                            eventBulkData.noiseList[i1++] = 0.1 * s;
                        }
                    }
                    catch (Exception err)
                    {
                        if (this.onTEOAEMessage != null)
                            this.onTEOAEMessage("Event_TEOAEBulkData error : " + err.Message);
                    }
                    // Queued even after a parse error, so subscribers may receive partial arrays.
                    AddEvent(ThreadEventType.TEBulkData);
                }
            }
        }

        /// <summary>
        /// Two round trips. It first reads both serials from the device, then sends a
        /// first-in-chain probe check carrying those serials and returns true only when the reply's
        /// first word is 1.
        /// </summary>
        public bool ShallRunCavityCheck()
        {
            Parameters param;

            param = new Parameters();
            // Sent directly through Communication rather than TitanHardware.SendCommand, and the
            // reply is read from param afterwards.
            hardware.Communication.SendCommand((ushort)Command.GetSerialNumber, ref param);

            // Overwrites the serials that status events may have stored.
            probeserial = param.ReadUInt32();
            shoulderboxserial = param.ReadUInt32();

            // A fresh Parameters object so the reply to the first command is not resent.
            param = new Parameters();
            param.Write<ushort>((ushort)0);// not follow-up, this is first message in the test chain
            param.Write<uint>(probeserial);// probe serial number
            param.Write<uint>(shoulderboxserial);// shoulder box serial number

            // Command failures are not caught here and propagate to the caller.
            TitanHardware.SendCommand(hardware.Communication, Command.TeoaeProbeCheck, ref param); 

            // Reads the reply from the same param that carried the request.
            return param.Read<ushort>() == 1;
        }

        /// <summary>
        /// Consumes the seven-word band status message. It does not take lockObject or queue an
        /// event.
        /// </summary>
        void Event_TEOAEBandStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ReadInt16();
            parameters.ReadInt16();
            parameters.ReadInt16();

            // The fourth and fifth words are scaled to tenths here, so a raw 35 becomes 3.5.
            double tifcor = 1.0 * parameters.ReadInt16() / 10;
            double adcfund = 1.0 * parameters.ReadInt16() / 10;

            parameters.ReadInt16();
            parameters.ReadInt16();

        }

        #endregion
    }
}
