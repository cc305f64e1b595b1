using System;
using System.IO;
using ZenveNo.CommonTools;
using ZenveNo.StandardCommunication;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    /// Implementation of WBT (Wide Band Tympanometry) measurment.
    /// </summary>
    internal class WideBandTympMeasurement : MeasurementBase, IWideBandTympMeasurement
    {
        // Properties
        private ZenveNo.GeneralHardware.Impedance.TympPumpSpeed pumpSpeed = ZenveNo.GeneralHardware.Impedance.TympPumpSpeed.Slow;
        private double startPressure = -300;
        private double stopPressure = 300;
        private WideBandTympFrequency tympFrequency;
        private Age clientAge = Age.Adult;
        private double stimulusLevel = 65;
        private PostMeasurementPressureMode postPressureMode;
        private double postPressure = 0;
        private double minNormPressure = -100, maxNormPressure = 100;
        private double minNormCompliance = 0.5, maxNormCompliance = 3.0;
        private WbtViewingOption viewingOption = WbtViewingOption.Linear;
        private OctaveResolution octResolution = OctaveResolution.Full;
        private bool saveCurve;
        private bool autoRun;
        private bool firstRightTympData = true;
        double[] averageAbsorbance;
        int numberOfMeasurements;

        #region Properties

        private WideBandAbsorbanceAndFrequencyConverter absFreqConverter = new WideBandAbsorbanceAndFrequencyConverter();

        /// <summary>
        /// Gets or sets the TympFrequency
        /// </summary>
        public WideBandTympFrequency TympFrequency
        {
            get { return tympFrequency; }
            set { tympFrequency = value; }
        }

        /// <summary>
        /// Gets or sets the Pump speed
        /// </summary>
        public ZenveNo.GeneralHardware.Impedance.TympPumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set { pumpSpeed = value; }
        }

        /// <summary>
        /// Gets or sets the StartPressure
        /// </summary>
        public double StartPressure
        {
            get { return startPressure; }
            set { startPressure = value; }
        }

        /// <summary>
        /// Gets or sets the StopPressure
        /// </summary>
        public double StopPressure
        {
            get { return stopPressure; }
            set { stopPressure = value; }
        }

        /// <summary>
        /// Gets or sets the client age
        /// </summary>
        public Age ClientAge
        {
            get { return clientAge; }
            set { clientAge = value; }
        }

        /// <summary>
        /// Gets or sets the stimulus level
        /// </summary>
        public double StimulusLevel
        {
            get { return stimulusLevel; }
            set { stimulusLevel = value; }
        }

        /// <summary>
        /// Gets or sets the post measurement pressure mode
        /// </summary>
        public PostMeasurementPressureMode PostMeasurementpressureMode
        {
            get { return postPressureMode; }
            set { postPressureMode = value; }
        }

        /// <summary>
        /// Gets or sets the post measurement pressure
        /// </summary>
        public double PostMeasurementPressure
        {
            get { return postPressure; }
            set { postPressure = value; }
        }

        /// <summary>
        /// Gets or sets the octave presentation resolution
        /// </summary>
        public OctaveResolution OctaveResolution
        {
            get { return octResolution; }
            set { octResolution = value; }
        }

        /// <summary>
        /// Gets or sets the WBT viewing option (linear or log)
        /// </summary>
        public WbtViewingOption ViewingOption
        {
            get { return viewingOption; }
            set { viewingOption = value; }
        }

        /// <summary>
        /// Gets or sets the lower x value of the normative box
        /// </summary>
        public double MinPressureNormBox
        {
            get { return minNormPressure; }
            set { minNormPressure = value; }
        }

        /// <summary>
        /// Gets or sets the higher x value of the normative box
        /// </summary>
        public double MaxPressureNormBox
        {
            get { return maxNormPressure; }
            set { maxNormPressure = value; }
        }

        /// <summary>
        /// Gets or sets the lower y value of the normative box
        /// </summary>
        public double MinComplianceNormBox
        {
            get { return minNormCompliance; }
            set { minNormCompliance = value; }
        }

        /// <summary>
        /// Gets or sets the higher y value of the normative box
        /// </summary>
        public double MaxComplianceNormBox
        {
            get { return maxNormCompliance; }
            set { maxNormCompliance = value; }
        }

        /// <summary>
        /// Can be subscribe to receive new WBT measurement data
        /// </summary>
        public event NewWideBandTympMeasurementDelegate NewMeasurement;

        /// <summary>
        /// Can be subscribe to receive new ear volume values
        /// </summary>
        public event TympEarVolumeDelegate EarVolume;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hardware">The titan hardware object</param>
        public WideBandTympMeasurement(TitanHardware hardware)
            : base(hardware)
        {

        }

        #region Abstract Members

        /// <summary>
        /// Gets the measurement mode id
        /// </summary>
        public override int MeasurementId
        {
            // This fixed id selects the wideband tymp mode on the device.
            get { return 131081; }
        }

        /// <summary>
        /// Returns the type of the interface defining the measurement.
        /// </summary>
        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandTympMeasurement); }
        }

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Wide-band tests are not kept on the device, so there is no stored record to read.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Called when the measuremtn need to be started
        /// </summary>
        /// <param name="comm">The Communication channel</param>
        /// <param name="commandLogMode">Sets the command log mode</param>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Start resets the averaging state for each run. The 175-element buffer matches the
            // bin count of bulk packages, and single frames resize it as needed.
            averageAbsorbance = new double[175];
            numberOfMeasurements = 0;

            // Receivers are registered before the start command is sent, so that device events
            // arriving straight after the start are not missed.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryTmpData, Event_TympTmpData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryDataPackage, Event_TympPackageData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryTestDone, Event_TympTestDone);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.VolumeData, Event_VolData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, Event_DspStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympValues, Event_TympValues);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandResonanceFreqTympValues, Event_ResonanceValues);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBand3DTRawClickBulkData, Event_RawClickBulk);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData, Event_ResearchCalibData);

            Parameters parameters = new Parameters();

            // Every parameter is sent as a 16-bit word in this fixed order, which the device
            // expects for the start command.
            parameters.Write<short>(saveCurve); // Save_curve
            parameters.Write<short>(pumpSpeed); // Pump_speed
            parameters.Write<short>(startPressure); // Start_p
            parameters.Write<short>(stopPressure); // Stop_p
            parameters.Write<short>(clientAge); // Client_age
            // This zero word fills its slot so that the stimulus level lands in the right
            // position.
            parameters.Write<short>((short)0);
            // The stimulus level is sent in tenths. For example, 65 is sent as 650.
            parameters.Write<short>(stimulusLevel * 10); // Stimulus_level
            // Post-measurement pressure mode and value are sent as the fixed values 1 and 0.
            parameters.Write<short>((short)1); // PostPressure_mode
            parameters.Write<short>((short)0); // PostPressure_value
            try
            {
                // While the start command is sent, waits for a reply are limited to 2000 ms. A
                // timeout is swallowed, so Start returns without an error when the device does not
                // answer in time.
                comm.TimeoutHandler = delegate(System.Threading.WaitHandle handle)
                {
                    return handle.WaitOne(2000);
                };

                TitanHardware.SendCommand(comm, Command.StartWideBandTympTest, ref parameters);
                // The handler is cleared only when the command returns normally.
                comm.TimeoutHandler = null;
            }
            catch (TimeoutException)
            {
            }
        }

        /// <summary>
        /// Receive Dsp Status callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_DspStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Receive TimpValues callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_TympValues(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTymp3DtValues values = new WideBandTymp3DtValues();

            values.TympFrequency = parameters.ReadInt16();
            short value = parameters.ReadInt16();
            // 32700 is the device's marker for a value it could not determine and is mapped to NaN
            // rather than passed on as a number.
            if (value == NoData)
                values.PeakPressure = Double.NaN;
            else
                values.PeakPressure = value;

            // This word is read only to advance past its slot, so the fields after it stay
            // aligned.
            parameters.ReadInt16(); // Contralateral removed
            value = parameters.ReadInt16();
            if (value == 32700)
                values.GradientVolume = Double.NaN;
            else
                values.GradientVolume = value / 100.0;

            value = parameters.ReadInt16();
            if (value == 32700)
                values.GradientPressure = Double.NaN;
            else
                values.GradientPressure = value;

            value = parameters.ReadInt16();
            if (value == 32700)
                values.Compliance = Double.NaN;
            else
                values.Compliance = value / 100.0;

            if (NewTympValues != null)
                NewTympValues(values);
        }

        /// <summary>
        /// Receive ResonanceValues callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_ResonanceValues(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTymp3DtValues values = new WideBandTymp3DtValues();

            // Resonance-frequency results carry no frequency word. 123456 is stored instead, so
            // subscribers can tell these apart from results at a fixed tymp frequency.
            values.TympFrequency = 123456;
            // Unlike the tymp-values frame, this layout has an extra word before the peak
            // pressure, which is skipped here.
            parameters.ReadInt16(); // Contralateral removed
            short value = parameters.ReadInt16();
            if (value == 32700)
                values.PeakPressure = Double.NaN;
            else
                values.PeakPressure = value;

            parameters.ReadInt16(); // Contralateral removed
            value = parameters.ReadInt16();
            if (value == 32700)
                values.GradientVolume = Double.NaN;
            else
                values.GradientVolume = value / 100.0;

            value = parameters.ReadInt16();
            if (value == 32700)
                values.GradientPressure = Double.NaN;
            else
                values.GradientPressure = value;

            value = parameters.ReadInt16();
            if (value == 32700)
                values.Compliance = Double.NaN;
            else
                values.Compliance = value / 100.0;

            if (NewTympValues != null)
                NewTympValues(values);
        }

        /// <summary>
        /// Receive raw click data
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_RawClickBulk(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            byte[] buffer = new byte[4];

            // The first two parameter words are skipped. Only the third, the pressure, is passed
            // on with the click.
            parameters.ReadInt16();
            parameters.ReadInt16();
            int pressure = parameters.ReadInt16();
            int[] result = new int[1024];
            // The click frame is always read as 1024 little-endian 32-bit samples, 4096 bytes,
            // from the attached stream, whatever dataLength says.
            for (int i = 0; i < 1024; i++)
            {
                data.Read(buffer, 0, 4);
                result[i] = BitConverter.ToInt32(buffer, 0);
            }
            // Rise new raw click data event delegate
            if (NewRawClick != null)
                NewRawClick(result, pressure);
        }

        /// <summary>
        /// Receive research click calibration data
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_ResearchCalibData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            byte[] buffer = new byte[4];
            int[] result = new int[1024];

            parameters.ReadInt16();
            parameters.ReadInt16();
            short bulkReject = parameters.ReadInt16();
            short soundSpeedAdjusted = parameters.ReadInt16();
            parameters.ReadInt16(); // MiddleEarPressure obsolete
            // A 32-bit float and a 32-bit integer follow the 16-bit words. Each read size must
            // match the device layout, or every later field shifts.
            float middleEarVolume = parameters.ReadSingle();
            int frequency = parameters.ReadInt32();
            short system = parameters.ReadInt16();
            short stdDev = parameters.ReadInt16();

            // Device flags are 16-bit words in which any nonzero value means true.
            bool bulkValue = false;
            if (bulkReject == 0)
                bulkValue = false;
            else
                bulkValue = true;

            bool soundSpeedAdjustedValue = false;
            if (soundSpeedAdjusted == 0)
                soundSpeedAdjustedValue = false;
            else
                soundSpeedAdjustedValue = true;
            
            for (int i = 0; i < 1024; i++)
            {
                data.Read(buffer, 0, 4);
                result[i] = BitConverter.ToInt32(buffer, 0);
            }
            // Rise new calibration click data event delegate
            if (NewCalibrationClickData != null)
                NewCalibrationClickData(result, bulkValue, soundSpeedAdjustedValue, middleEarVolume, frequency, system, stdDev);
        }

        /// <summary>
        /// Receive ResFreqTympValues callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_ResFreqTympValues(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTymp3DtValues values = new WideBandTymp3DtValues();

            short frequency = parameters.ReadInt16();
            values.TympFrequency = 123456;
            short value = parameters.ReadInt16();

            if (value == 32700)
                values.PeakPressure = Double.NaN;
            else
                values.PeakPressure = value;

            parameters.ReadInt16(); // Contralateral removed
            value = parameters.ReadInt16();

            if (value == 32700)
                values.GradientVolume = Double.NaN;
            else
                values.GradientVolume = value / 100.0;

            value = parameters.ReadInt16();

            if (value == 32700)
                values.GradientPressure = Double.NaN;
            else
                values.GradientPressure = value;

            value = parameters.ReadInt16();

            if (value == 32700)
                values.Compliance = Double.NaN;
            else
                values.Compliance = value / 100.0;

            if (NewTympValues != null)
                NewTympValues(values);
        }

        /// <summary>
        /// Receive TympTestDone callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_TympTestDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            int PeakPressure = parameters.Read<ushort>();
            // Peak compliance is in thousandths, so 1200 gives 1.2. Peak pressure is read as
            // unsigned, so it is never negative here.
            double PeakCompliance = parameters.Read<ushort>() / 1000.0;
            int Gradient = parameters.Read<short>();

            // Raise NewWBTData event
            if (NewWBTDataValues != null)
                NewWBTDataValues(PeakPressure, PeakCompliance, Gradient);

            // The test-done event ends the measurement after results are raised, which also
            // unregisters all receivers.
            Stop(hardware.Communication);
        }

        /// <summary>
        /// Receive VolData callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_VolData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Subscribers always get a fixed ear volume of 1. The frame contents are not read.
            if (EarVolume != null)
                EarVolume(1);
        }

        /// <summary>
        /// Receive TympTmpData callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_TympTmpData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTympSinglePressure result = new WideBandTympSinglePressure(dataLength);

            result.BulkData = false;

            // The buffer is sized by the frame's data length. A change in length reallocates it
            // and restarts the frame count, so the every-fourth cycle then counts from the first
            // frame of the new length.
            if (averageAbsorbance.Length != dataLength)
            {
                averageAbsorbance = new double[dataLength];
                numberOfMeasurements = 0;
            }
            numberOfMeasurements++;

            // Only every fourth single-pressure frame is decoded and published. With 12 frames
            // received, subscribers get results for frames 4, 8 and 12 only. Skipped frames leave
            // their attached stream unread.
            if (numberOfMeasurements % 4 == 0)
            {
                double[] octaveFrequencies;
                // 24 is passed as the octave resolution for both the frequency axis and the
                // averaged absorbances, and the two calls must keep the same value so their arrays
                // line up.
                absFreqConverter.CalculateFrequenciesForOctaveAveraging(24, out octaveFrequencies);

                double[] octaveAverages;

                double[] fftAbsorbance = new double[dataLength];
                byte[] sixByQ = new byte[1];
                int restFftNeeded = dataLength;
                int indexerAbs = 0;
                int quotient = 0;
                // Reads one byte per absorbance bin, dataLength bytes in all, and scales each byte
                // from 0..255 to 0..1. For example, 128 becomes about 0.502. These bytes come
                // before the parameter fields below, which are read from a separate source.
                while (restFftNeeded >= 1)
                {
                    data.Read(sixByQ, 0, 1);
                    byte test = sixByQ[0];
                    fftAbsorbance[indexerAbs] = test / 255.0;
                    if (fftAbsorbance[indexerAbs] == 0)
                    {
                        quotient++;
                    }
                    restFftNeeded--;
                    indexerAbs++;
                }
                if (quotient > 4)
                {
                    quotient = 0;
                }
                // Two leading words of the parameter block are skipped so that Pressure lines up
                // with its field. The order of the reads below must match the device layout
                // exactly.
                parameters.ReadUInt16();
                parameters.ReadUInt16();

                double micro2mili = 1000;
                double micro2cent = 100;
                double max2norm = 255;

                result.Pressure = parameters.ReadInt16();
                // Compliance words are in hundredths and phase words in thousandths. For example,
                // 150 gives a compliance of 1.50, and 1570 gives a phase of 1.570.
                result.Compliance226Hz = parameters.ReadUInt16() / micro2cent;
                result.Phase226Hz = parameters.ReadUInt16() / micro2mili;
                result.Compliance678Hz = parameters.ReadUInt16() / micro2cent;
                result.Phase678Hz = parameters.ReadUInt16() / micro2mili;
                result.Compliance800Hz = parameters.ReadUInt16() / micro2cent;
                result.Phase800Hz = parameters.ReadUInt16() / micro2mili;
                result.Compliance1000Hz = parameters.ReadUInt16() / micro2cent;
                result.Phase1000Hz = parameters.ReadUInt16() / micro2mili;
                // The broadband absorbance word is scaled by 255, so 255 maps to 1.0. The same
                // value also fills the 795 Hz to 2 kHz field.
                result.Absorbance226_2k = parameters.ReadUInt16() / max2norm;
                result.Absorbance795_2k = result.Absorbance226_2k;
                // This word sits between absorbance and the resonance-frequency compliance and is
                // read only to keep the reads aligned.
                parameters.ReadInt16();
                result.ComplianceResonanceFrequency = parameters.ReadUInt16() / micro2cent;
                result.PhaseResonanceFrequency = parameters.ReadUInt16() / micro2mili;

                absFreqConverter.CalculateOctaveAveragedAbsorbances(24, fftAbsorbance, out octaveAverages);

                // The first octave band frequency is overwritten with 226 Hz before it is
                // published. This changes the array returned by the converter, not a copy.
                octaveFrequencies[0] = 226.0;
                result.Frequencies = octaveFrequencies; 
                result.Absorbances = octaveAverages; 

                if (NewMeasurement != null)
                    NewMeasurement(result);
            }
            // A frame carrying command 0x9141 ends the measurement once its data has been handled,
            // so a final frame still reaches subscribers before Stop runs.
            if (command == (ushort)Events.WideBandAbsorbanceStop)
                Stop(hardware.Communication);
        }

        /// <summary>
        /// Receive TympPackageData callback
        /// </summary>
        /// <param name="command">The command data</param>
        /// <param name="parameters">Event parameters</param>
        /// <param name="data">Attached data</param>
        /// <param name="dataLength">Attached data length</param>
        private void Event_TympPackageData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Subscribers are told to clear their data once per run, on the first bulk package.
            // Stop sets the flag again, so the next run clears again.
            if (firstRightTympData)
            {
                if (ClearData != null)
                    ClearData();
                firstRightTympData = false;
            }

            WideBandTympSinglePressure result = new WideBandTympSinglePressure(dataLength);

            result.BulkData = true;

            if (averageAbsorbance.Length != dataLength)
            {
                averageAbsorbance = new double[dataLength];
                numberOfMeasurements = 0;
            }

            double[] octaveFrequencies;
            absFreqConverter.CalculateFrequenciesForOctaveAveraging(24, out octaveFrequencies);

            // Bulk packages always carry 175 absorbance bins per pressure step, whatever
            // dataLength says. This matches the 175-element buffer allocated in Start.
            double[] fftAbsorbance = new double[175];

            parameters.ReadUInt16();
            parameters.ReadUInt16();
            // valueCount is the number of pressure steps packed into the stream. Each step is read
            // as a fixed record and published as its own measurement.
            ushort valueCount = parameters.ReadUInt16();
            byte[] twoByQ = new byte[2];
            byte[] sixByQ = new byte[1];

            double micro2mili = 1000;
            double micro2cent = 100;
            double max2norm = 255;


            // Each record is 13 little-endian 16-bit words, followed by 175 absorbance bytes and
            // one trailing byte, 202 bytes in all. Skipping any read shifts every later field and
            // record.
            for (int i = 0; i < valueCount; i++)
            {
                data.Read(twoByQ, 0, 2);
                result.Pressure = BitConverter.ToInt16(twoByQ, 0);

                data.Read(twoByQ, 0, 2);
                result.Compliance226Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2cent;
                data.Read(twoByQ, 0, 2);
                result.Phase226Hz = BitConverter.ToUInt16(twoByQ, 0) /micro2mili;

                data.Read(twoByQ, 0, 2);
                result.Compliance678Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2cent;
                data.Read(twoByQ, 0, 2);
                result.Phase678Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2mili;

                data.Read(twoByQ, 0, 2);
                result.Compliance800Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2cent;
                data.Read(twoByQ, 0, 2);
                result.Phase800Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2mili;

                data.Read(twoByQ, 0, 2);
                result.Compliance1000Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2cent;
                data.Read(twoByQ, 0, 2);
                result.Phase1000Hz = BitConverter.ToUInt16(twoByQ, 0) / micro2mili;

                data.Read(twoByQ, 0, 2);
                result.Absorbance226_2k = BitConverter.ToUInt16(twoByQ, 0) / max2norm;
                result.Absorbance795_2k = result.Absorbance226_2k;
                // This word is skipped to keep the record aligned, in the same way as in the
                // single-pressure frame.
                data.Read(twoByQ, 0, 2);

                data.Read(twoByQ, 0, 2);
                result.ComplianceResonanceFrequency = BitConverter.ToUInt16(twoByQ, 0) / micro2cent;
                data.Read(twoByQ, 0, 2);
                result.PhaseResonanceFrequency = BitConverter.ToUInt16(twoByQ, 0) / micro2mili;

                for (int i2 = 0; i2 < 175; i2++)
                {
                    data.Read(sixByQ, 0, 1);
                    byte value = sixByQ[0];
                    fftAbsorbance[i2] = value / max2norm;
                }
                // The trailing byte after the 175 bins is consumed so that the next record starts
                // on its pressure word.
                data.Read(sixByQ, 0, 1);

                double[] octaveAverages;
                absFreqConverter.CalculateOctaveAveragedAbsorbances(24, fftAbsorbance, out octaveAverages);

                // All records in a package share the same frequency array, and only the first
                // reference is set here.
                result.Frequencies = octaveFrequencies;
                result.Absorbances = octaveAverages;

                // The same result object is changed and raised again for every record. A
                // subscriber that keeps a reference sees it overwritten by later steps and should
                // copy the values it needs.
                if (NewMeasurement != null)
                    NewMeasurement(result);
            }
        }

        #endregion

        /// <summary>
        /// Called when the measurement needs to be stoped
        /// </summary>
        /// <param name="comm"></param>
        protected override void Stop(IStandardCommunication comm)
        {
            // Resetting the flag makes the next run's first bulk package clear subscriber data
            // again.
            firstRightTympData = true;
            // Receivers are removed before the base class stops, so late device events do not
            // reach this measurement during teardown.
            UnsubscribeEvents();
            base.Stop(comm);
            // Every stop, including one after a normal test-done event, reports the end with
            // MeasurementCanceled.
            MeasurementEnded(ErrorCode.MeasurementCanceled);
        }

        private void UnsubscribeEvents()
        {
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryTmpData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryDataPackage, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryTestDone, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.VolumeData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympValues, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandResonanceFreqTympValues, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBand3DTRawClickBulkData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData, null);
        }

        #region IWbtMeasurement Members

        /// <summary>
        /// Can be subscribe to receive a clear WBT data event.
        /// </summary>
        public event ClearWideBandTympData ClearData;

        /// <summary>
        /// Can be subscribe to receive WBT tymp data event (from WBT 3Dt)
        /// </summary>
        public event WideBandTymp3DtValueDelegate NewTympValues;

        /// <summary>
        /// Can be subscribe to receive WBT tymp data event (from WBT Pro)
        /// </summary>
        public event WideBandTympanometryDataDelegate NewWBTDataValues;

        /// <summary>
        /// Indicator for saving curve progress along with other measurement results
        /// </summary>
        public bool SaveCurve
        {
            get { return saveCurve; }
            set { saveCurve = value; }
        }

        /// <summary>
        /// Can be subscribe to receive WBT raw click data
        /// </summary>
        public event WideBandTympanometryRawClickDelegate NewRawClick;

        /// <summary>
        /// Can be subscribe to receive WBT calibration click data
        /// </summary>
        public event NewCalibrationClickData NewCalibrationClickData;

        /// <summary>
        /// Gets or sets the auto start indicator.
        /// </summary>
        public bool AutoStart
        {
            get { return autoRun; }
            set { autoRun = value; }
        }
        #endregion
    }
}
