/*
 * Base for the two DP measurement kinds: it keeps the test settings, sends control commands
 * through the stored communication object, and turns hardware events and bulk records into
 * DataReady, UpdateTime and EndMeasurement notifications. Start stores the communication object,
 * registers the handlers and sets Calibrating. An AGC-done event clears Calibrating, and Stop
 * marks the run as done. Each decoded test point is matched to an entry in ExecutionPoints by its
 * F2 for a DpGramMeasurement, otherwise by its L1. When SaveRawDataToFile is set, Start opens a
 * writer, each live spectrum appends a line to it, and Stop disposes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.StandardCommunication;
using MathNet.Numerics;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    /// <summary>
    /// Common base for DpGram and DpLevel
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal abstract class DpCommonMeasurement : MeasurementBase
    {
        #region Fields

        /// <summary>
        /// Set by Start. Every command method returns without sending when this is null or not
        /// connected.
        /// </summary>
        protected IStandardCommunication standardCommunication;
        /// <summary>
        /// Backing value for RejectionLevel. It is kept even when no command can be sent.
        /// </summary>
        protected int rejectionLevel;
        /// <summary>
        /// When true, SetRejectionLevel sends 127 in place of rejectionLevel.
        /// </summary>
        protected bool rejectionLevelOff;

        /// <summary>
        /// Hardware-dependent spectrum specs. The constructor reads the bin width and FFT length
        /// from it.
        /// </summary>
        private readonly DPSpecs specs;

        /// <summary>
        /// Bin width from the specs. It is used only for the frequency axis that the constructor
        /// builds.
        /// </summary>
        private readonly double binWidth;

        /// <summary>
        /// X axis passed with every DataReady. ProcessHardwareMeasurement replaces it with a new
        /// array for each bulk test point, so a listener that kept an earlier array keeps the old
        /// values.
        /// </summary>
        private double[] frequencyArray;
        /// <summary>
        /// Number of spectrum bins, which is half the FFT length, e.g. 4096 gives 2048.
        /// </summary>
        private readonly int halfFftLength;
        /// <summary>
        /// Raw-data writer. It is opened in Start and disposed in Stop, both only when
        /// SaveRawDataToFile is set.
        /// </summary>
        private StreamWriter sWriter;

        private int f2;

        #endregion // Fields

        #region Delegates

        /// <summary>
        /// Private multicast fields behind the public events below. The Invoke methods call them
        /// only when a handler is attached.
        /// </summary>
        private event BeginLevelAdjustmentDelegate beginLevelAdjustment;

        private event BeginMeasurementDelegate beginMeasurement;

        private event DataReadyDelegate dataReady;

        private event EndLevelAdjustmentDelegate endLevelAdjustment;

        private event EndMeasurementDelegate endMeasurement;

        private event LevelExceededDelegate levelExceeded;

        private event ProbeStatusChangedDelegate probeStatusChanged;

        private event UpdateTimeDelegate updateTime;

        private event NoiseLevelDelegate noiseLevelChanged;

        #endregion // Delegates

        #region Properties

        public bool AutoStart { get; set; }

        public bool EnablePassRefer { get; set; }

        public bool Calibrating { get; protected set; }

        public bool AutomaticGainControl { get; set; }

        public int F2
        {
            get { return f2; }
            set { f2 = value; }
        }

        public double F2F1Ratio { get; set; }

        public bool HasRun { get; protected set; }

        public bool IsManualMode { get; set; }

        public int L1 { get; set; }

        public int L1L2Relation { get; set; }

        /// <summary>
        /// Setting the same value again is ignored. A new value is stored and then sent at once.
        /// </summary>
        public int RejectionLevel
        {
            get { return rejectionLevel; }
            set
            {
                if (rejectionLevel == value)
                {
                    return;
                }

                rejectionLevel = value;
                SetRejectionLevel();
            }
        }

        /// <summary>
        /// Setters are public but the getters are protected, so these settings are written by
        /// callers and read only by subclasses.
        /// </summary>
        public int MinimumLevel { protected get; set; }

        public int MaxTestPointTime { protected get; set; }

        public int MaxTestTime { protected get; set; }

        public int MinNumberOfPassedTestPoints { protected get; set; }

        public double PeakPressure { get; set; }

        /// <summary>
        /// Unlike RejectionLevel, every set sends the command again, even when the value is
        /// unchanged.
        /// </summary>
        public bool RejectionLevelOff
        {
            protected get
            {
                return rejectionLevelOff;
            }
            set
            {
                rejectionLevelOff = value;
                SetRejectionLevel();
            }
        }

        public float Reliability { protected get; set; }

        public bool RunDescending { protected get; set; }

        public bool RunInLoops { protected get; set; }

        public StabilityStopCriteria StabilityStopCriteria { protected get; set; }

        public StopCondition StopCondition { protected get; set; }

        public int Tolerance { protected get; set; }

        public bool UsePeakPressure { get; set; }

        public bool UseSimpleView { get; set; }

        public bool UseDualView { get; set; }

        public List<ExecutionPoint> ExecutionPoints { get; protected set; }

        public bool SaveRawDataToFile { get; set; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Reports every feature name as supported.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        #region Events

        /// <summary>
        /// Public add/remove accessors that only forward to the private fields above.
        /// </summary>
        public event BeginLevelAdjustmentDelegate BeginLevelAdjustment
        {
            add { beginLevelAdjustment += value; }
            remove { beginLevelAdjustment -= value; }
        }

        public event BeginMeasurementDelegate BeginMeasurement
        {
            add { beginMeasurement += value; }
            remove { beginMeasurement -= value; }
        }

        public event DataReadyDelegate DataReady
        {
            add { dataReady += value; }
            remove { dataReady -= value; }
        }

        public event EndLevelAdjustmentDelegate EndLevelAdjustment
        {
            add { endLevelAdjustment += value; }
            remove { endLevelAdjustment -= value; }
        }

        public event EndMeasurementDelegate EndMeasurement
        {
            add { endMeasurement += value; }
            remove { endMeasurement -= value; }
        }

        public event LevelExceededDelegate LevelExceeded
        {
            add { levelExceeded += value; }
            remove { levelExceeded -= value; }
        }

        public event ProbeStatusChangedDelegate ProbeStatusChanged
        {
            add { probeStatusChanged += value; }
            remove { probeStatusChanged -= value; }
        }

        public event UpdateTimeDelegate UpdateTime
        {
            add { updateTime += value; }
            remove { updateTime -= value; }
        }

        public event NoiseLevelDelegate NoiseLevelChanged
        {
            add { noiseLevelChanged += value; }
            remove { noiseLevelChanged -= value; }
        }

        #endregion // Events

        /// <summary>
        /// Builds the default frequency axis as bin index times bin width. For example, with a bin
        /// width of 12.5, bin 10 maps to 125.
        /// </summary>
        public DpCommonMeasurement(IHardware hardware)
            : base(hardware)
        {
            specs = new DPSpecs(hardware);
            binWidth = specs.BinWidth;
            // Integer division, so an odd FFT length drops the last half bin.
            halfFftLength = specs.FFTlength / 2;
            frequencyArray = new double[halfFftLength];
            ExecutionPoints = new List<ExecutionPoint>();
            SaveRawDataToFile = false;

            for (int i = 0; i < halfFftLength; i++)
            {
                frequencyArray[i] = i * binWidth;
            }
        }

        /// <summary>
        /// Passes the noise level and the current L1 and L2 straight through from NoiseLevelEvent.
        /// </summary>
        public void InvokeNoiseLevel(int level, int currentL1, int currentL2)
        {
            if (noiseLevelChanged != null)
            {
                noiseLevelChanged(level, currentL1, currentL2);
            }
        }

        public void InvokeBeginCalibration()
        {
            if (beginLevelAdjustment != null)
            {
                beginLevelAdjustment();
            }
        }

        /// <summary>
        /// The measurement-begin handlers always receive 0.
        /// </summary>
        public void InvokeBeginMeasurement()
        {
            if (beginMeasurement != null)
            {
                beginMeasurement(0);
            }
        }

        /// <summary>
        /// Single sink for both the live spectrum event and the bulk record reader. Both pass
        /// present noise equal to the average noise, and both pass false for stableSignal and
        /// rejected.
        /// </summary>
        public void InvokeDataReady(double[] x, double[] y, double avgNoise, double dpFrequency, double dpLevel, double level1, double level2, double f1, double f2, 
            bool dpFound, bool resNoise, bool stableSignal, bool timeElapsed, int snRelation, 
            string frequencyGuid, int rejectCount, int acceptCount, bool calibrating, 
            double presentNoise, bool rejected, double simpleViewProgressIndicator, DPCriteria failedCriteria, int pressure, double reliability)
        {
            if (dataReady != null)
            {
                dataReady(x, y, avgNoise, dpFrequency, dpLevel, level1, level2, f1, f2, dpFound, resNoise, stableSignal, timeElapsed, snRelation, frequencyGuid,
                    rejectCount, acceptCount, calibrating, presentNoise, rejected, simpleViewProgressIndicator, failedCriteria, pressure, 
                    reliability);
            }
        }

        public void InvokeEndCalibration(bool succeeded)
        {
            if (endLevelAdjustment != null)
            {
                endLevelAdjustment(succeeded);
            }
        }

        /// <summary>
        /// The status enum is passed to listeners as its int value.
        /// </summary>
        public void InvokeEndMeasurement(TestStatusType status)
        {
            if (endMeasurement != null)
            {
                endMeasurement((int)status);
            }
        }

        public void InvokeLevelExceeded()
        {
            if (levelExceeded != null)
            {
                levelExceeded();
            }
        }

        public void InvokeUpdateTime(int timeLeft)
        {
            if (updateTime != null)
            {
                updateTime(timeLeft);
            }
        }

        #region Events from hardware

        /// <summary>
        /// Decodes one live spectrum event. The parameters are read in a fixed order of int16 and
        /// byte fields, so that order must match what the hardware sends. The data stream holds
        /// int16 magnitudes.
        /// </summary>
        protected virtual void CompressedDPSpectrumEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Rewinds the parameters so the field offsets hold even if the parameters were read
            // before, e.g. by WriteEvent.
            parameters.ResetPosition();
            parameters.ReadInt16(); //skip
            parameters.ReadInt16(); //skip
            // This is F2 for a DpGram run and L1 for a level run. It picks the matching
            // ExecutionPoint below.
            int l1f2 = parameters.ReadInt16();
            int dpLevel = parameters.ReadInt16();
            int avgNoise = parameters.ReadInt16();
            int snRelation = parameters.ReadInt16();
            int measuredCount = parameters.ReadInt16();
            int rejectCount = parameters.ReadInt16();
            int progress = parameters.ReadByte();

            // Splits the result byte into flags and failed criteria; see TestPointResult.
            TestPointResult result = new TestPointResult(parameters.ReadByte());

            int level1 = parameters.ReadByte();
            int level2 = parameters.ReadByte();

            // Received in hundredths, e.g. 196 becomes 1.96.
            double reliability = parameters.ReadInt16() / 100.0f;
            // erf(x/√2)·50+50 is the standard normal CDF as a percentage. For example, 1.96 gives
            // about 97.5, and 0 gives 50.
            double calReliability = Fn.Erf(reliability / Math.Sqrt(2)) * 50 + 50;
            int timeLeft = parameters.ReadInt16();
            int pressure = parameters.ReadInt16();

            ExecutionPoint point;
            if (this is DpGramMeasurement)
            {
                point = ExecutionPoints.Find(p => p.F2 == l1f2);
            }
            else
            {
                point = ExecutionPoints.Find(p => p.L1 == l1f2);
            }

            // A point whose DpBin is still 0 has no bin layout, so its frequencies would be zero.
            // Such a point is rejected like a missing one.
            if (point == null || point.DpBin == 0)
            {
                throw new NullReferenceException("DPOAE - Test point not set from HW.");
            }

            // The raise applies only when no criterion failed, so failing points keep their
            // computed value.
            if (calReliability < point.ReliabilityPercentage && result.FailedCriteria == DPCriteria.None)
            {
                // If we're showing reliability in the graph - make sure that it is never less than indicated in ExecutionPoint
                calReliability = point.ReliabilityPercentage;
            }

            // dataLength is in bytes and each sample is two bytes. If the stream ends early, the
            // loop stops and the remaining entries stay 0.
            double[] magnitude = new double[dataLength / 2];
            short[] rawDataToSave = new short[dataLength / 2];
            // Rewinds the stream so the samples are read from the first byte whatever its position
            // was.
            data.Seek(0, SeekOrigin.Begin);
            BinaryReader dataReader = new BinaryReader(data);
            for (int i = 0; i < dataLength / 2; i++)
            {
                try
                {
                    var nextInput = dataReader.ReadInt16();
                    rawDataToSave[i] = nextInput;
                    // Scaled by 10, e.g. 123 becomes 12.3. The unscaled value is kept for the
                    // raw-data file.
                    magnitude[i] = nextInput / 10.0f;
                }
                catch (EndOfStreamException)
                {
                    break;
                }
            }

            // Requires the writer from Start. Each event adds one line of comma-separated raw
            // values.
            if(SaveRawDataToFile)
            {
                SaveData(rawDataToSave);
            }

            InvokeUpdateTime(timeLeft);
            // Frequencies come from the point's bins times its bin width. The accepted count is
            // measured minus rejected, e.g. 20 − 3 = 17.
            InvokeDataReady(frequencyArray, magnitude,
                avgNoise / 10.0f,
                point.DpBin * point.BinWidth,
                dpLevel / 10.0f,
                level1, level2,
                point.F1Bin * point.BinWidth, point.F2Bin * point.BinWidth,
                result.DpFound, result.ResidualNoise, false, result.PointTimeout, snRelation,
                point.Guid, rejectCount, measuredCount - rejectCount, Calibrating,
                avgNoise / 10.0f, false, progress, result.FailedCriteria, pressure, calReliability);
        }

        /// <summary>
        /// Does nothing here. Subclasses may override it.
        /// </summary>
        protected virtual void SetDspStatusMode(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Reads three int16 values from the start of the parameters (noise, L1, L2) and forwards
        /// them to NoiseLevelChanged.
        /// </summary>
        protected virtual void NoiseLevelEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            int noiseLevel = parameters.ReadInt16();
            int currentL1 = parameters.ReadInt16();
            int currentL2 = parameters.ReadInt16();
            InvokeNoiseLevel(noiseLevel, currentL1, currentL2);
        }

        protected virtual void DPPressureEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Ends the calibration phase that Start began. Live spectra sent after this report
        /// Calibrating as false.
        /// </summary>
        protected virtual void DPAGCDoneEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            Calibrating = false;
        }

        #endregion // Events from hardware

        public void ClearMeasurement()
        {
        }

        /// <summary>
        /// Asks the hardware to move on to the next test point. A single short of 0 means "next".
        /// </summary>
        public void GotoNextMeasurepoint()
        {
            if (standardCommunication == null || !standardCommunication.Connected)
            {
                return;
            }

            Parameters p = new Parameters();
            p.Write((short)0); // 0 = Next
            TitanHardware.SendCommand(standardCommunication, Command.GotoNextMeasurementPoint, ref p);
        }

        public void ResetLevelExceeded()
        {
        }

        /// <summary>
        /// Sends a total test time of 0, which means no time limit, and then clears MaxTestTime
        /// locally to match.
        /// </summary>
        public void DisengageTimer()
        {
            if (standardCommunication == null || !standardCommunication.Connected)
            {
                return;
            }

            Parameters p = new Parameters();
            p.Write((short)0); // 0 = Infinite. 1 = (reserved), DSP Test Time = bytes2,3
            TitanHardware.SendCommand(standardCommunication, Command.SetTotalTestTime, ref p);
            MaxTestTime = 0;
        }

        /// <summary>
        /// Sets the second control value to 2 (continue). PauseMeasurement uses the same command
        /// with 1.
        /// </summary>
        public void ContinueMeasurement()
        {
            if (standardCommunication == null || !standardCommunication.Connected)
            {
                return;
            }

            Parameters p = new Parameters();
            p.Write((short)0);
            p.Write((short)2); // 2 = Continue
            TitanHardware.SendCommand(standardCommunication, Command.SetControlMeasurement, ref p);
        }

        /// <summary>
        /// Clears only the local list. Later events for those points then throw because no match is
        /// found.
        /// </summary>
        public void DeleteMeasurePoints()
        {
            ExecutionPoints.Clear();
        }

        /// <summary>
        /// Stops the run and tells the listeners that it was shut down, with no result to show.
        /// </summary>
        public void ShutDownMeasurement()
        {
            Stop();
            InvokeEndMeasurement(TestStatusType.ShutDownHidden);
        }

        /// <summary>
        /// Sends the same control command as ContinueMeasurement, with 1 (pause) in the second
        /// value.
        /// </summary>
        public void PauseMeasurement()
        {
            if (standardCommunication == null || !standardCommunication.Connected)
            {
                return;
            }

            Parameters p = new Parameters();
            p.Write((short)0);
            p.Write((short)1); // 1 = Pause
            TitanHardware.SendCommand(standardCommunication, Command.SetControlMeasurement, ref p);
        }

        /// <summary>
        /// Fixed file that Start deletes and opens again for each run when raw saving is on.
        /// </summary>
        private string RawDataFileName
        {
            get { return @"C:\ProgramData\Evrovex\Titan Suite\DPOAE\Simulation\RawSimData.tmp"; }
        }

        /// <summary>
        /// Writes each value followed by a comma, then ends the record with ";" and a newline. One
        /// call therefore produces one line per spectrum.
        /// </summary>
        private void SaveData(short[] dataArr)
        {
            for (int i = 0; i < dataArr.Length; i++)
            {
                 sWriter.Write(dataArr[i] + ",");
            }
            sWriter.Write(";\n");
        }

        /// <summary>
        /// Sends 127 when rejection is off, otherwise the stored level. Send failures are
        /// swallowed, so a failed send leaves only the local value changed.
        /// </summary>
        protected void SetRejectionLevel()
        {
            if (standardCommunication == null || !standardCommunication.Connected)
            {
                return;
            }

            Parameters p = new Parameters();
            p.Write((RejectionLevelOff) ? (short)127 : (short)rejectionLevel);
            try
            {
                TitanHardware.SendCommand(standardCommunication, Command.SetRejectionLevel, ref p);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Trace helper for a hardware event. It logs the command, up to 15 int16 parameter values
        /// and every int16 in the data stream.
        /// </summary>
        protected static void WriteEvent(string commandName, ushort command, Parameters parameters, Stream data, int datalength)
        {
            Trace.Write("Event " + commandName + "(" + command + ") ");
            parameters.ResetPosition();
            // The values are added as decimal numbers with no separators, and reading stops at the
            // first failed read.
            string parametersResult = "0x";
            var canRead = true;
            int tries = 0;
            while (canRead && tries++ < 15)
            {
                try
                {
                    parametersResult += parameters.ReadInt16();
                }
                catch
                {
                    canRead = false;
                }
            }

            Trace.Write("Parameters: " + parametersResult + " ");
            Trace.Write("Data:");
            if (data != null)
            {
                // Rewinds the data stream and leaves it at its end, so a handler that reads it
                // later must seek first.
                data.Seek(0, SeekOrigin.Begin);
                BinaryReader dataReader = new BinaryReader(data);
                for (int i = 0; i < data.Length / 2; i++)
                {
                    Trace.Write(dataReader.ReadInt16() + ",");
                }
            }
            Trace.WriteLine(" Length:" + datalength);
        }

        /// <summary>
        /// Removes the four receivers that Start registers.
        /// </summary>
        protected virtual void UnsubscribeEvents(IStandardCommunication comm)
        {
            TitanHardware.RemoveEventReceiver(comm, Events.DPPressure);
            TitanHardware.RemoveEventReceiver(comm, Events.DPAGCDone);
            TitanHardware.RemoveEventReceiver(comm, Events.NoiseLevel);
            TitanHardware.RemoveEventReceiver(comm, Events.DspStatusMode);
        }

        /// <summary>
        /// Runs the base stop first, then marks the run as finished and clears Calibrating, which
        /// an AGC-done event would otherwise clear.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);
            HasRun = true;
            Calibrating = false;
            if (SaveRawDataToFile)
            {
                // The writer is flushed and closed, so the next Start can replace the file.
                sWriter.Dispose();
            }
        }

        #region Protected Methods

        /// <summary>
        /// Resets HasRun, enters calibration and stores the communication object before registering
        /// handlers, since the handlers and command methods depend on it.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            HasRun = false;
            Calibrating = true;
            standardCommunication = comm;
            TitanHardware.SetEventReceiver(comm, Events.DPPressure, DPPressureEvent);
            TitanHardware.SetEventReceiver(comm, Events.DPAGCDone, DPAGCDoneEvent);
            TitanHardware.SetEventReceiver(comm, Events.NoiseLevel, NoiseLevelEvent);
            TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, SetDspStatusMode);

            // Deletes any old raw-data file first, so each run starts with an empty file.
            if (SaveRawDataToFile)
            {
                if (File.Exists(RawDataFileName))
                {
                    File.Delete(RawDataFileName);
                }

                sWriter = new StreamWriter(RawDataFileName);
            }
        }

        /// <summary>
        /// Reads a bulk measurement record: a fixed header, then one block for each test point.
        /// Only the point count, pressure, time left and status are taken from the header. Every
        /// other read only advances the reader to the right offset.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            reader.ReadInt16();
            reader.ReadSByte();//Start gaincontrol
            reader.ReadByte(); //CurrentMeasurepoint SnNoise
            reader.ReadByte(); //GainL1
            reader.ReadByte();//GainL2
            reader.ReadUInt16(); //CurrentMeasurePointNo //reserved
            int test_point_count = reader.ReadByte(); //Number of test points
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            int pressure = reader.ReadInt16();
            reader.ReadByte();
            reader.ReadByte();
            int guiTimeLeft = reader.ReadUInt16();
            int status = reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadInt16();

            // Each block holds the point fields, then its bins, then halfFftLength signed-byte
            // magnitudes. If the record ends early, the loop stops but the time and end
            // notifications below still fire.
            for (int i = 0; i < test_point_count; i++)
            {
                try
                {
                    // Matched like l1f2 in the live event: by F2 for a DpGram run, by L1
                    // otherwise.
                    int l1f2 = reader.ReadUInt16(); // id of measurepoint varies according to hardware
                    int dpLevel = reader.ReadInt16();
                    int avgNoise = reader.ReadInt16();
                    int snRelation = reader.ReadInt16();
                    int acceptCount = reader.ReadInt16();
                    int rejectCount = reader.ReadInt16();
                    int progress = reader.ReadByte();
                    TestPointResult result = new TestPointResult(reader.ReadByte());
                    int level1 = reader.ReadByte();
                    int level2 = reader.ReadByte();
                    // Same conversion as in the live event, e.g. 196 becomes 1.96, which gives
                    // about 97.5%.
                    double reliability = reader.ReadInt16() / 100.0f;
                    double calReliability = Fn.Erf(reliability / Math.Sqrt(2)) * 50 + 50;
                    reader.ReadInt16();
                    reader.ReadInt16();
                    int dpBin = reader.ReadInt16();
                    int f1Bin = reader.ReadInt16();
                    int f2Bin = reader.ReadInt16();
                    reader.ReadInt16();
                    reader.ReadInt16();
                    reader.ReadInt16();
                    reader.ReadInt16();

                    var point = (this is DpGramMeasurement)
                        ? ExecutionPoints.Find(p => p.F2 == l1f2)
                        : ExecutionPoints.Find(p => p.L1 == l1f2);
                    if (point == null)
                    {
                        throw new NullReferenceException("DPOAE - Test point not found reading BULK data");
                    }

                    // Stores the bins from the record on the point. Later live spectrum events
                    // need a non-zero DpBin.
                    point.F2Bin = f2Bin;
                    point.F1Bin = f1Bin;
                    point.DpBin = dpBin;

                    // Rebuilds the frequency axis with this point's own bin width, which can
                    // differ from the spec bin width used by the constructor.
                    frequencyArray = new double[halfFftLength];
                    for (int j = 0; j < halfFftLength; j++)
                    {
                        frequencyArray[j] = j * point.BinWidth;
                    }

                    double[] magnitude = new double[specs.FFTlength / 2];
                    for (int j = 0; j < halfFftLength; j++)
                    {
                        try
                        {
                            // Bulk magnitudes are single signed bytes and are not divided by 10,
                            // unlike the live int16 samples.
                            int value = reader.ReadSByte();
                            magnitude[j] = value;
                        }
                        catch (EndOfStreamException)
                        {
                            break;
                        }
                    }

                    // Accepted count is read directly here. Calibrating is always reported as
                    // false for bulk data.
                    InvokeDataReady(frequencyArray, magnitude,
                        avgNoise / 10.0f,
                        point.DpBin * point.BinWidth,
                        dpLevel / 10.0f,
                        level1, level2,
                        point.F1Bin * point.BinWidth, point.F2Bin * point.BinWidth,
                        result.DpFound, result.ResidualNoise, false, result.PointTimeout, snRelation,
                        point.Guid, rejectCount, acceptCount, false,
                        avgNoise / 10.0f, false, progress, result.FailedCriteria, pressure, calReliability);
                }
                catch (EndOfStreamException)
                {
                    break;
                }
            }

            InvokeUpdateTime(guiTimeLeft);
            // The status word from the header is cast straight to TestStatusType.
            InvokeEndMeasurement((TestStatusType)status);
        }

        #endregion // Protected Methods

        /// <summary>
        /// Decodes the hardware result byte. The three lowest bits become flags, and four further
        /// bits map onto DPCriteria values. For example, 0x45 sets DpFound and PointTimeout and
        /// adds SignalNoiseRelation.
        /// </summary>
        public class TestPointResult
        {
            public TestPointResult(int resultFromHW)
            {
                DpFound = (resultFromHW & 0x0001) == 0x0001;
                ResidualNoise = (resultFromHW & 0x0002) == 0x0002;
                PointTimeout = (resultFromHW & 0x0004) == 0x0004;
                var colsNok = (resultFromHW & 0x0008) == 0x0008;
                var earphoneFault = (resultFromHW & 0x0010) == 0x0010;
                var probeTipLosst = (resultFromHW & 0x0020) == 0x0020;
                var snRelCriterion = (resultFromHW & 0x0040) == 0x0040;

                // Starts from None and ORs in each flagged criterion, so several can be set at
                // once.
                FailedCriteria = DPCriteria.None;
                if (snRelCriterion)
                {
                    FailedCriteria |= DPCriteria.SignalNoiseRelation;
                }

                if (colsNok)
                {
                    FailedCriteria |= DPCriteria.MinimumLevel;
                }

                if (earphoneFault)
                {
                    FailedCriteria |= DPCriteria.DpStability;
                }

                if (probeTipLosst)
                {
                    FailedCriteria |= DPCriteria.Reliability;
                }
            }

            public bool DpFound { get; set; }

            public bool ResidualNoise { get; set; }

            public bool PointTimeout { get; set; }

            /// <summary>
            /// None means no criterion bit was set. The live event relies on this before raising
            /// the reliability shown.
            /// </summary>
            public DPCriteria FailedCriteria { get; set; }
        }
        #endregion // Methods
    }
}
