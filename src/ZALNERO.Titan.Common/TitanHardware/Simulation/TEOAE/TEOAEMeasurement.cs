using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.TEOAE
{
    /// <summary>
    /// Simulated TEOAE test. Instead of recording clicks it computes, every update, the averaged A
    /// and B buffers of an ear's click response with the noise that is left after the sweeps
    /// accepted so far, and the spectra, reproducibility and levels the device would report from
    /// them. Successive runs alternate between an ear with an emission and one without.
    /// </summary>
    internal class TEOAEMeasurement : MeasurementBase, ITEOAEMeasurement
    {
        /// <summary>
        /// Size of the moving-spike, OAE and noise spectra (as the device sends them).
        /// </summary>
        private const int fftDataSize = 256;
        private const int samplingRate = 22050;

        /// <summary>
        /// Samples of the stimulus and of the A and B buffers. The buffers are sampled at half the
        /// rate and start 2.5 ms after the click.
        /// </summary>
        private const int spikeSampleCount = 128;
        private const int abBufferSampleCount = 256;
        private const int abBufferSampleRate = samplingRate / 2;
        private const int abBufferStart = 25;

        /// <summary>
        /// Wall-clock time between two updates, and the test time each update stands for.
        /// </summary>
        private const int UpdateInterval = 500;

        /// <summary>
        /// Clicks per second; a few of each update's clicks are rejected as noisy.
        /// </summary>
        private const int SweepRate = 80;

        /// <summary>
        /// Test time when no duration is set (s).
        /// </summary>
        private const int DefaultDuration = 60;

        /// <summary>
        /// Residual noise of a single sweep in the A and B buffers (mPa).
        /// </summary>
        private const double SweepNoise = 1.0;

        private const int PassResult = 0x2000;
        private const int ReferResult = 0x0001;

        private readonly Random rand = new Random();
        private readonly List<TEBandSettings> bandSettings = new List<TEBandSettings>();

        private Thread measurementThread;
        private volatile bool stopRequested;
        private volatile bool paused;
        private bool emissionPresent = true;
        private double testTime;
        private double endTime;
        private int accepted;
        private int rejected;
        private int currentPressure;
        private int maxNoiseLevel;
        private int passedBands;
        private RunningData runningData = new RunningData();
        private EndTestData endTestData = new EndTestData();
        private BulkData bulkData;

        public TEOAEMeasurement(IHardware hardware)
            : base(hardware)
        {
            RecordingWindowsStart = 4;
            RecordingWindowsEnd = 18;
        }

        #region Events

        public event OnTEDataReadyDelegate onTEDataReady;

        public event OnEndTestDelegate onTEEndTest;

        public event OnTEOAEProbeDelegate onTEProbeStatus;

        public event OnTEOAEBulkDataDelegate onTEBulkData;

        public event OnTEOAEMessageDelegate onTEOAEMessage;

        public event OnTEOAESyncDelegate onTEOAESync;

        public event OnStartTestDelegate onTEStartTest;

        #endregion

        #region Settings

        public int MeasurementID { get; set; }

        public StimulusPolarity StimulusPolarity { get; set; }

        public StimulusType StimulusType { get; set; }

        public int StimulusTolerance { get; set; }

        public int Fmp { get; set; }

        public int WaveReproducability { get; set; }

        public double WaveReproducabilityStart { get; set; }

        public double WaveReproducabilityEnd { get; set; }

        public bool AmbPressure { get; set; }

        public int TestDuration { get; set; }

        public bool DurationAsSeconds { get; set; }

        public int StimulusLevel { get; set; }

        public int NoOfBandsToPass { get; set; }

        public int Pressure { get; set; }

        public int PressureTolerance { get; set; }

        public int MinSweepCount { get; set; }

        public Ear EarSide { get; set; }

        public ViewMode TEView { get; set; }

        public bool PassReferEnabled { get; set; }

        public bool StopCriteriaEnabled { get; set; }

        public int MinTotalOAE { get; set; }

        public int MinOAE { get; set; }

        public MaskingSignal Masking { get; set; }

        public int HiPassFilter { get; set; }

        public int FFTSize
        {
            get { return fftDataSize; }
        }

        public int SamplingRate
        {
            get { return samplingRate; }
        }

        public double RecordingWindowsStart { get; set; }

        public double RecordingWindowsEnd { get; set; }

        public int MaxNoiseLevel
        {
            get { return maxNoiseLevel; }
            set { maxNoiseLevel = value; }
        }

        #endregion

        #region IMeasurement

        public override int MeasurementId
        {
            get { return 524289; }
        }

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ITEOAEMeasurement); }
        }

        /// <summary>
        /// Starts a new test: the counts start from zero and the ear alternates from the last run.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            if (commandLogMode)
            {
                return;
            }

            testTime = 0;
            accepted = 0;
            rejected = 0;
            currentPressure = AmbPressure ? 0 : Pressure;
            StartThread();

            if (onTEStartTest != null)
            {
                onTEStartTest();
            }
        }

        /// <summary>
        /// A test that is running ends with its end event from the measurement thread; after it has
        /// ended, the end event is raised here again, so a stop always gives one.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);
            Thread thread = measurementThread;
            stopRequested = true;
            paused = false;
            if (thread == null || !thread.IsAlive)
            {
                RaiseEndTest();
            }
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
        }

        #endregion

        #region ITEOAEMeasurement

        /// <summary>
        /// Continues the test for another test duration, adding to its sweeps: a paused test goes
        /// on, an ended one starts again.
        /// </summary>
        public void Extend()
        {
            Thread thread = measurementThread;
            if (thread != null && thread.IsAlive)
            {
                endTime += GetDuration();
                paused = false;
                return;
            }
            hardware.RunningMeasurement = this;
            lock (this)
            {
                running = true;
            }
            // The ear was switched for the next run when the test ended; the extension goes on
            // with the same ear.
            emissionPresent = !emissionPresent;
            StartThread();
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        /// <summary>
        /// The simulated probe is always in the ear and fits.
        /// </summary>
        public void Activate()
        {
            if (onTEProbeStatus != null)
            {
                onTEProbeStatus(ProbesStatus.NoError);
            }
        }

        public void DeActivate()
        {
        }

        /// <summary>
        /// Each test's setup numbers its bands from 1, so band 1 replaces the bands of the test
        /// before, as the device drops them.
        /// </summary>
        public void AddbandCriteria(TEBandSettings set)
        {
            if (set.bandNumber == 1)
            {
                bandSettings.Clear();
            }
            bandSettings.Add(set);
        }

        public void AdjustPressure(int pressure)
        {
            currentPressure = pressure;
        }

        public void StopStimulusStabilityCheck()
        {
        }

        /// <summary>
        /// The simulated probe needs no cavity check.
        /// </summary>
        public bool ShallRunCavityCheck()
        {
            return false;
        }

        #endregion

        #region Simulation

        private void StartThread()
        {
            stopRequested = false;
            paused = false;
            measurementThread = new Thread(DoMeasurement) { Name = "TEOAE simulation thread", IsBackground = true };
            measurementThread.Start();
        }

        /// <summary>
        /// One update per UpdateInterval until the duration is over, the stop criteria are met or
        /// the test is stopped. The test ends an interval after the update that ended it, so the
        /// module has judged that update's data first.
        /// </summary>
        private void DoMeasurement()
        {
            endTime = testTime + GetDuration();
            bool criteriaMet = false;
            while (!stopRequested)
            {
                Thread.Sleep(UpdateInterval);
                if (paused || stopRequested)
                {
                    continue;
                }
                if (testTime >= endTime || criteriaMet)
                {
                    break;
                }

                testTime += UpdateInterval / 1000.0;
                int sweeps = SweepRate * UpdateInterval / 1000;
                int rejectedNow = rand.Next(0, 4);
                accepted += sweeps - rejectedNow;
                rejected += rejectedNow;

                MakeBulkData();
                MakeRunningData();
                if (onTEBulkData != null)
                {
                    onTEBulkData(bulkData);
                }
                if (onTEDataReady != null)
                {
                    onTEDataReady(runningData);
                }

                // As the setup tells the device: a test without pass/refer stops when all its bands pass.
                int bandsToPass = PassReferEnabled ? NoOfBandsToPass : bandSettings.Count;
                criteriaMet = StopCriteriaEnabled && passedBands >= Math.Max(1, bandsToPass) && accepted >= MinSweepCount;
            }

            emissionPresent = !emissionPresent;
            MakeEndTestData();
            MeasurementEnded(ZenveNo.GeneralHardware.Impedance.ErrorCode.NoError);
            RaiseEndTest();
        }

        /// <summary>
        /// Test duration in seconds: a duration in sweeps is turned into time at the sweep rate,
        /// and no duration gives the default.
        /// </summary>
        private double GetDuration()
        {
            if (TestDuration <= 0)
            {
                return DefaultDuration;
            }
            if (DurationAsSeconds)
            {
                return TestDuration;
            }
            return (double)TestDuration / SweepRate;
        }

        /// <summary>
        /// Click response of the ear at time t (ms after the click) in mPa: three decaying tone
        /// bursts, the higher frequencies coming back first.
        /// </summary>
        private static double Response(double t)
        {
            double response = 0;
            double[] frequencies = { 1000, 2000, 3000 };
            double[] delays = { 8.0, 5.0, 3.5 };
            for (int i = 0; i < frequencies.Length; i++)
            {
                double x = (t - delays[i]) / (delays[i] / 2);
                response += 0.5 * Math.Exp(-x * x) * Math.Sin(2 * Math.PI * frequencies[i] * t / 1000);
            }
            return response;
        }

        private double Gaussian()
        {
            double u1 = 1.0 - rand.NextDouble();
            double u2 = rand.NextDouble();
            return Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2);
        }

        /// <summary>
        /// The A and B buffers average half of the accepted sweeps each, so their noise falls with
        /// the square root of the sweeps; the spectra hold the emission (or nothing) over that
        /// noise, in dB SPL per bin.
        /// </summary>
        private void MakeBulkData()
        {
            BulkData data = new BulkData();
            data.version = 1;
            data.iD = MeasurementID;
            data.samplingRate = samplingRate;
            data.spikeSampCount = spikeSampleCount;
            data.abBufSampCount = abBufferSampleCount;
            data.abBufSampRate = abBufferSampleRate;
            data.T0ABbufStart = abBufferStart;
            data.fFTsizeSpike = fftDataSize;
            data.fFTsizeSignalNoise = fftDataSize;

            // Stimulus: a click of the set peak level ringing at 3 kHz.
            double peak = 2e-5 * Math.Pow(10, StimulusLevel / 20.0);
            data.spikeTime = new double[spikeSampleCount];
            for (int i = 0; i < spikeSampleCount; i++)
            {
                double t = 1000.0 * i / samplingRate;
                data.spikeTime[i] = peak * Math.Exp(-t / 0.3) * Math.Sin(2 * Math.PI * 3000 * t / 1000);
            }

            double noise = SweepNoise / Math.Sqrt(Math.Max(1, accepted / 2));
            data.aBuffer = new double[abBufferSampleCount];
            data.bBuffer = new double[abBufferSampleCount];
            for (int i = 0; i < abBufferSampleCount; i++)
            {
                double t = abBufferStart / 10.0 + 1000.0 * i / abBufferSampleRate;
                double response = emissionPresent ? Response(t) : 0;
                data.aBuffer[i] = response + noise * Gaussian();
                data.bBuffer[i] = response + noise * Gaussian();
            }

            double binWidth = (samplingRate / 2.0) / fftDataSize;
            // Noise per bin over the sweeps, a little higher at the low frequencies.
            double noiseFloor = 20 * Math.Log10(noise * 50) - 18;
            data.movingSpike = new double[fftDataSize];
            data.oaeList = new double[fftDataSize];
            data.noiseList = new double[fftDataSize];
            for (int i = 0; i < fftDataSize; i++)
            {
                double frequency = i * binWidth;
                data.movingSpike[i] = StimulusLevel - 30 - (frequency > 5000 ? (frequency - 5000) / 250 : 0);
                double binNoise = noiseFloor + (frequency < 1000 ? 6 : 0) + 2 * Gaussian();
                data.noiseList[i] = binNoise;
                if (emissionPresent && frequency >= 700 && frequency <= 4500)
                {
                    data.oaeList[i] = 8 - 6 * Math.Abs(Math.Log(frequency / 1500, 2)) + 1.5 * Gaussian();
                }
                else
                {
                    data.oaeList[i] = binNoise + 2 * Gaussian();
                }
            }

            bulkData = data;
            passedBands = CountPassedBands(data, binWidth);
        }

        /// <summary>
        /// A band passes when its OAE level is at least its SNR above its noise.
        /// </summary>
        private int CountPassedBands(BulkData data, double binWidth)
        {
            int passed = 0;
            foreach (TEBandSettings band in bandSettings)
            {
                double oae = 0, noise = 0;
                int bins = 0;
                for (int i = 0; i < fftDataSize; i++)
                {
                    double frequency = i * binWidth;
                    if (frequency >= band.startFreq && frequency <= band.stopFreq)
                    {
                        oae += Math.Pow(10, data.oaeList[i] / 10);
                        noise += Math.Pow(10, data.noiseList[i] / 10);
                        bins++;
                    }
                }
                if (bins > 0 && 10 * Math.Log10(oae / noise) >= band.SNR)
                {
                    passed++;
                }
            }
            return passed;
        }

        /// <summary>
        /// Levels from the buffers in the recording window: the response is their mean, the noise
        /// their difference, and the reproducibility their correlation.
        /// </summary>
        private void MakeRunningData()
        {
            double sumMean = 0, sumDiff = 0, sumA = 0, sumB = 0, sumAB = 0;
            int count = 0;
            for (int i = 0; i < abBufferSampleCount; i++)
            {
                double t = abBufferStart / 10.0 + 1000.0 * i / abBufferSampleRate;
                if (t < RecordingWindowsStart || t > RecordingWindowsEnd)
                {
                    continue;
                }
                double a = bulkData.aBuffer[i], b = bulkData.bBuffer[i];
                sumMean += (a + b) * (a + b) / 4;
                sumDiff += (a - b) * (a - b) / 4;
                sumA += a * a;
                sumB += b * b;
                sumAB += a * b;
                count++;
            }
            count = Math.Max(1, count);

            RunningData data = new RunningData();
            data.time = testTime;
            data.accepted = accepted;
            data.rejected = rejected;
            data.fmp = Fmp;
            data.ABMean = ToSpl(Math.Sqrt(sumMean / count));
            data.ABDiff = ToSpl(Math.Sqrt(sumDiff / count));
            data.totalOAEResponse = data.ABMean;
            data.noiselevel = (int)data.ABDiff;
            data.overload = false;
            data.okSweepPCT = 100 * accepted / Math.Max(1, accepted + rejected);
            data.pressure = currentPressure;
            data.stimLevel = StimulusLevel;
            data.stabilityPCT = 95 + rand.Next(0, 5);
            data.stabilityStart = 0.0;
            double correlation = sumAB / Math.Sqrt(Math.Max(sumA * sumB, 1e-12));
            data.waverepro = (int)Math.Max(0, 100 * correlation);
            runningData = data;
        }

        private static double ToSpl(double milliPascal)
        {
            return 20 * Math.Log10(Math.Max(milliPascal, 1e-6) * 1e-3 / 2e-5);
        }

        private void MakeEndTestData()
        {
            EndTestData data = new EndTestData();
            data.passresult = passedBands >= Math.Max(1, NoOfBandsToPass) ? PassResult : ReferResult;
            data.time = (int)testTime;
            data.pressure = currentPressure;
            data.acceptedSweeps = accepted;
            data.rejectedSweeps = rejected;
            data.fmp = Fmp;
            data.stimType = (int)StimulusType;
            data.stimAvgLevel = StimulusLevel;
            data.stimStability = runningData.stabilityPCT;
            data.stimFFTCorr = 98;
            data.reproducability = runningData.waverepro;
            data.totalOAEResponse = runningData.totalOAEResponse;
            data.ABMean = runningData.ABMean;
            data.ABDiff = runningData.ABDiff;
            endTestData = data;
        }

        private void RaiseEndTest()
        {
            if (onTEEndTest != null)
            {
                onTEEndTest(endTestData);
            }
        }

        #endregion
    }
}
