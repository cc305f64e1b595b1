/*
 * Runs a wide-band reflex test on the device. Start registers packet receivers and sends one start
 * command with the test settings, and the device then sends wave, time-domain and absorbance
 * packets back. The shared step counter absorbanceCounter routes each step's time-domain and
 * absorbance packets into one of five buffers. On the fifth absorbance packet, the fifth and first
 * buffers are subtracted, octave-averaged and smoothed, and the result is raised through
 * NewMeasurement and EndOfSubReflex. Wave packets feed NewMeasuredSignal together with the current
 * stimulus level, and the measurement ends on the done packet or on Stop, both of which reset the
 * counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenveNo.StandardCommunication;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ReflexType = ZenveNo.GeneralHardware.Impedance.WBT.ReflexType;
using ReflexStartDelegate = ZenveNo.GeneralHardware.Impedance.WBT.ReflexStartDelegate;
using EndOfSubReflexDelegate = ZenveNo.GeneralHardware.Impedance.WBT.EndOfSubReflexDelegate;
using ZenveNo.GeneralHardware.Hardware;
namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    /// Callers set the properties before Start; of them, only output type, stimulus frequency and
    /// the three level settings are written into the start command, along with testPressure.
    /// </summary>
    class WideBandReflexMeasurement : MeasurementBase, IWideBandReflexMeasurement
    {
        #region private field deceleration

        /// <summary>
        /// Header values from the latest wave packet; each holds -1000 until a wave packet
        /// overwrites it.
        /// </summary>
        private int waveD1 = -1000;
        private int waveD2 = -1000;
        private int wavePressure = -1000;
        private double waveOffset = -1000;
        /// <summary>
        /// Makes Event_WaveAcquisition allocate its buffers on the first packet, while waveDataMax
        /// is still null.
        /// </summary>
        private bool firstWave = true;

        /// <summary>
        /// Header values from the latest time-domain packet, overwritten by every such packet.
        /// </summary>
        private int timeD1 = -1000;
        private int timeD2 = -1000;
        private int timePressure = -1000;
        private int timeLevel = -1000;
        private int timeRefelxDetect = -1000;
        /// <summary>
        /// Cleared by the first time-domain packet, so timeData and reflexData are sized from that
        /// packet's length alone.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// Header values from the latest absorbance packet; absPressure also backs the Pressure
        /// property.
        /// </summary>
        private int absD1 = -1000;
        private int absD2 = -1000;
        private double absPressure = -1000;
        private int absLevel = -1000;
        private int absRefelxDetect = -1000;

        ReflexType reflexType;
        SignalType stimulusType;
        StartStopMode startStopMode;        
        bool extendedRange;
        int stimulusFrequency = 1000;
        int testPressure;
        OutputType outputType;
        /// <summary>
        /// Levels are held in whole units and sent multiplied by 10, so a start level of 80 goes
        /// out as 800.
        /// </summary>
        int startLevel = 80;
        /// <summary>
        /// Level reported with each wave packet; Start resets it to startLevel.
        /// </summary>
        int currentLevel;
        int maxLevel = 90;
        int levelStep = 5;
        /// <summary>
        /// Set after each completed set of five absorbance packets and cleared by the wave handler
        /// once it has applied the level step.
        /// </summary>
        bool changeCurrentLevel;
        Age clientAge;
        bool autoRun;
        /// <summary>
        /// resolution drives both the frequency axis and the averaged absorbances, so those two
        /// arrays line up; smoothFactor is the half-width of the moving average in SmoothData.
        /// </summary>
        int resolution = 24;
        int smoothFactor = 8;

        /// <summary>
        /// Reused read buffers, so reading a value from the stream allocates nothing.
        /// </summary>
        byte[] packet16bit = new Byte[2];
        byte[] packet32bit = new Byte[4];
        byte[] packet8bit = new Byte[1];

        /// <summary>
        /// Per-point minimum and maximum of the latest wave packet, scaled to doubles.
        /// </summary>
        double[] waveDataMax;
        double[] waveDataMin;
        int waveCounter;

        /// <summary>
        /// timeData gathers every time-domain value since the last completed set, while timeData1
        /// to timeData5 each hold one step's packet.
        /// </summary>
        int[] timeData;
        int[] timeData1;
        int[] timeData2;
        int[] timeData3;
        int[] timeData4;
        int[] timeData5;
        int timeCounter;
     
        /// <summary>
        /// One absorbance packet per step, one byte per value, selected by absorbanceCounter.
        /// </summary>
        int[] absData1;
        int[] absData2;
        int[] absData3;
        int[] absData4;
        int[] absData5;
        int absorbanceCounter;
        
        double[] frequencies;
        double[] reflexAbsorbance;
        double[] rawAbsorbanceDifference;
        double[] reflexData;

        /// <summary>
        /// Initial size of the result arrays, before any packet has arrived.
        /// </summary>
        int sizeOfEventData =140;

        WideBandAbsorbanceAndFrequencyConverter frequencyConverter = new WideBandAbsorbanceAndFrequencyConverter();
        #endregion

        #region Events

        private NewWideBandReflexMeasurement newMeasurementHandler;
        private NewWideBandRefelxSignal newMeasuredSignalHandler;
        private ReflexStartDelegate reflexStartHandler;
        private EndOfSubReflexDelegate endOfSubReflexHandler;

        #endregion

        /// <summary>
        /// Sizes the result arrays, then asks the converter for the octave-averaged frequency axis,
        /// which replaces the frequencies array just allocated.
        /// </summary>
        public WideBandReflexMeasurement(TitanHardware hardware) : base(hardware)
        {
            this.frequencies = new double[sizeOfEventData];
            this.reflexAbsorbance = new double[sizeOfEventData];
            this.reflexData = new double[sizeOfEventData];
            rawAbsorbanceDifference = new double[sizeOfEventData];

            this.frequencyConverter.CalculateFrequenciesForOctaveAveraging(resolution, out this.frequencies);
        }

        public override int MeasurementId
        {
            get { return (int)Measurements.WideBandReflexTest; }
        }

        /// <summary>
        /// Returns true only for the fourteen names listed, matched exactly and case-sensitively;
        /// any other name returns false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "ReflexDetectionIndex":
                case "ReflexType":
                case "StimulusType":
                case "ReflexDetectionThreshold":

                case "StartMode":
                case "StopMode":

                case "ExtRange":
                case "StimulusFrequency":
                case "TestPressure":
                case "PressureMode":

                case "StartLevel":
                case "MaxLevel":
                case "LevelStep":
                case "WBClickLevel":
                    return true;
                default:
                    return false;
            }
        }
        
        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandReflexMeasurement); }
        }

        /// <summary>
        /// Wide-band tests are not kept on the device, so there is no stored record to read.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Resets the level state, registers all packet receivers, then sends the start command.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            this.currentLevel = this.startLevel;
            changeCurrentLevel = false;
           
            // Receivers are registered before the command is sent, so packets that answer it
            // already have a handler; ReflexStart and SubReflexDone go on comm, the rest on
            // hardware.Communication.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexAbsFrequencyDomain, new NewEventDelegate(Event_AbsFrequencyDomain));
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexDone, new NewEventDelegate(Event_ReflexDone));
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexTimeDomainData, new NewEventDelegate(Event_TimeDomainData));
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexWaveAcquisition, new NewEventDelegate(Event_WaveAcquisition));
            
            TitanHardware.SetEventReceiver(comm, Events.ReflexStart, new NewEventDelegate(Event_ReflexStart));
            TitanHardware.SetEventReceiver(comm, Events.SubReflexDone, new NewEventDelegate(Event_SubReflexDone));

            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, new NewEventDelegate(Event_DspStatus));

            // Layout: a zero UInt16, the test type byte, six zero bytes, the output type, then
            // stimulus frequency, test pressure and the three levels as UInt16, and five zero
            // Int16 values.
            Parameters p=new Parameters();  
            p.Write<UInt16>(0);        
            p.Write<byte>((byte)WideBandTestType.ReflexTest);
            p.Write<byte>(0);
            p.Write<byte>(0);
            p.Write<byte>(0);
            p.Write<byte>(0);
            p.Write<byte>(0);
            p.Write<byte>(0);

            p.Write<byte>(this.outputType);
            
            p.Write<UInt16>(this.stimulusFrequency);
            p.Write<UInt16>(this.testPressure);
            // With the defaults, the levels go out as 800, 900 and 50.
            p.Write<UInt16>(this.startLevel * 10);
            p.Write<UInt16>(this.maxLevel * 10);
            p.Write<UInt16>(this.levelStep * 10);
            p.Write<Int16>(0);
            p.Write<Int16>(0);
            p.Write<Int16>(0);
            p.Write<Int16>(0);
            p.Write<Int16>(0);
            TitanHardware.SendCommand(comm, Command.StartWideBandReflexTest, ref p);
        }

        /// <summary>
        /// Stores one step's absorbance packet and, on the fifth step, builds the result from the
        /// fifth and first steps' data.
        /// </summary>
        void Event_AbsFrequencyDomain(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            // A new buffer is made for the current step; on step 0, rawAbsorbanceDifference is
            // also resized to this packet's length.
            switch (this.absorbanceCounter)
            {
                case (0):
                    this.absData1 = new int[dataLength];
                    rawAbsorbanceDifference = new double[dataLength];
                    break;
                case (1):
                    this.absData2 = new int[dataLength];
                    break;
                case (2):
                    this.absData3 = new int[dataLength];
                    break;
                case (3):
                    this.absData4 = new int[dataLength];
                    break;
                case (4):
                    this.absData5 = new int[dataLength];
                    break;
            }
          
            int bytesLeft = dataLength;
            int count = 0;
           
            // Each byte is one absorbance value from 0 to 255.
            while (bytesLeft >= 1)
            {                
                data.Read(this.packet8bit, 0, 1);
                byte t = this.packet8bit[0];

                switch (this.absorbanceCounter)
                {
                    case (0):
                        this.absData1[count] = t;
                        break;                    
                    case (1):
                        this.absData2[count] = t;
                        break;                   
                    case (2):
                        this.absData3[count] = t;
                        break;                    
                    case (3):
                        this.absData4[count] = t;
                        break;                    
                    case (4):
                        this.absData5[count] = t;
                        break;
                } 

                bytesLeft -= 1;               
                count += 1;
                               
             }
           
            // The header follows the data and must be read in this order: D1, D2, pressure, level,
            // detect flag.
            this.absD1 = parameters.ReadUInt16();
            this.absD2 = parameters.ReadUInt16();
            this.absPressure = parameters.ReadInt16();
            this.absLevel = parameters.ReadUInt16();
            this.absRefelxDetect = parameters.ReadInt16();

            // Any nonzero detect value counts as success.
            bool success = this.absRefelxDetect != 0;

            // The time-domain handler reads absorbanceCounter too, so a step's time-domain packet
            // must arrive before its absorbance packet.
            this.absorbanceCounter += 1;
            if (this.absorbanceCounter == 5)
            {
                this.absorbanceCounter = 0;
                this.timeCounter = 0;                
                this.waveCounter = 0;
                double maxy = 0;

                // Needs at least 512 entries in timeData1, timeData5 and reflexData. For example,
                // a value of 400000 in step 5 and 0 in step 1 gives 2.0.
                for (int j = 0; j < 512; ++j)
			    {
			        reflexData[j] = (timeData5[j] - timeData1[j])/200000.0;
				    if(Math.Abs(reflexData[j]) > maxy) 
				    {
					    maxy = Math.Abs(reflexData[j]);
				    }
			    }

                // Needs absData5 to be at least as long as absData1. For example, bytes 200 and
                // 100 give 100 / 65535, about 0.0015.
                for (int j = 0; j < this.absData1.Length; ++j)
                {
                    rawAbsorbanceDifference[j] = (this.absData5[j] - this.absData1[j]) / 65535.0;                    
                }

                // Bins from index 160 onward are zeroed before averaging.
                for (int j = 160; j < this.absData1.Length; ++j)
                {
                    rawAbsorbanceDifference[j] = 0;
                }

                double tympPressure = 0;
                double badd = 0;             

                // Octave averaging uses the same resolution as the frequency axis, then the result
                // is smoothed into a new array, so reflexAbsorbance keeps the unsmoothed values.
                this.frequencyConverter.CalculateOctaveAveragedAbsorbances(this.resolution, rawAbsorbanceDifference, out this.reflexAbsorbance);
                double[] tempReflexAbsorbance;
                SmoothData(this.reflexAbsorbance, this.smoothFactor, out tempReflexAbsorbance);

                if(newMeasurementHandler != null)
                {                    
                    // The level uses integer division, so a header level of 855 is reported as 85.
                    newMeasurementHandler(this.frequencies, tempReflexAbsorbance, -2, 21, this.reflexData, this.absLevel / 10);
                }

                if(this.endOfSubReflexHandler != null)
                {
                    this.endOfSubReflexHandler(success, tympPressure, badd);
                }
               
                // Lets the next wave packet with offset 0 step the stimulus level.
                this.changeCurrentLevel = true;
            }
        }

        /// <summary>
        /// Moving average over up to 2 * smoothingFactor + 1 points, clipped at both ends of the
        /// array, so edge points average fewer values.
        /// </summary>
        private void SmoothData(double[] reflexAbsorbance, int smoothingFactor, out double[] smoothReflex)
        {
         
            int dataPointNumber = reflexAbsorbance.Length;
            smoothReflex = new double[dataPointNumber];

            for (int j = 0; j < dataPointNumber; j++)
            {
                int highestPoint = Math.Min(j + smoothingFactor, dataPointNumber - 1);
                int lowestPoint = Math.Max(0, j - smoothingFactor);
                double amplitudeSUM = 0;


                for (int k = lowestPoint; k <= highestPoint; k++)
                {
                    amplitudeSUM = amplitudeSUM + reflexAbsorbance[k];
                }

                // With 10 points and a factor of 8, point 0 averages indexes 0 to 8 (9 values) and
                // point 5 averages 0 to 9 (10 values).
                amplitudeSUM = amplitudeSUM / (highestPoint - lowestPoint + 1);
                smoothReflex[j] = amplitudeSUM;
            }
        }
      
        /// <summary>
        /// Device signal that the test is finished: resets the step counters and ends the
        /// measurement without error.
        /// </summary>
        void Event_ReflexDone(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {           
            this.absorbanceCounter = 0;
            this.timeCounter = 0;
            this.waveCounter = 0;
            this.MeasurementEnded(ErrorCode.NoError);
        }

        /// <summary>
        /// Stores one step's time-domain packet in the slot for the current absorbanceCounter and
        /// appends it to timeData.
        /// </summary>
        void Event_TimeDomainData(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            if (firstTime)
            {
                // With a 2048-byte packet, timeData holds 4096 values, which is eight packets of
                // 512 values, and reflexData gets 512 entries.
                this.timeData = new Int32[dataLength * 2];
                this.timeCounter = 0;
                firstTime = false;
                this.reflexData = new double[(dataLength / 4)];
            }
                        
            // The slot is chosen by absorbanceCounter, which only the absorbance handler advances.
            switch (this.absorbanceCounter)
            {                
                case (0):
                        this.timeData1 = new Int32[dataLength / 4];
                        break;
                case (1):
                        this.timeData2 = new Int32[dataLength / 4];
                        break;
                case (2):
                        this.timeData3 = new Int32[dataLength / 4];
                        break;
                case (3):
                        this.timeData4 = new Int32[dataLength / 4];
                        break;
                case (4):
                        this.timeData5 = new Int32[dataLength / 4];
                        break;
            }

            int bytesLeft = dataLength;
            int count = 0;

            // Each value is a 32-bit integer; any trailing bytes fewer than 4 are not read.
            while (bytesLeft >= 4)
            {
                data.Read(this.packet32bit, 0, 4);
                Int32 t = System.BitConverter.ToInt32(packet32bit, 0);


                switch (this.absorbanceCounter)
                {
                    case (0):
                        this.timeData1[count] = t;
                        break;
                    case (1):
                        this.timeData2[count] = t;
                        break;
                    case (2):
                        this.timeData3[count] = t;
                        break;
                    case (3):
                        this.timeData4[count] = t;
                        break;
                    case (4):
                        this.timeData5[count] = t;
                        break;
                }
                       
                // timeCounter keeps counting across packets and is reset only after a completed
                // set, on the done packet or on Stop.
                this.timeData[this.timeCounter] = t;
                bytesLeft -= 4;
                this.timeCounter += 1;
                count += 1;
            }

            // Header read order: D1, D2, pressure, level, detect flag.
            this.timeD1 = parameters.ReadUInt16();
            this.timeD2 = parameters.ReadUInt16();
            this.timePressure = parameters.ReadInt16();
            this.timeLevel = parameters.ReadInt16();
            this.timeRefelxDetect = parameters.ReadInt16();
           
        }

        /// <summary>
        /// Converts a wave packet into min and max traces and reports them with the current
        /// stimulus level.
        /// </summary>
        void Event_WaveAcquisition(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            // When firstWave is true the check short-circuits, so the null waveDataMax is never
            // read; later, the buffers are remade only if the packet size changes.
            if (firstWave || this.waveDataMax.Length != (dataLength / 4))
            {
                this.waveDataMin = new double[dataLength / 4];
                this.waveDataMax = new double[dataLength / 4];
            }

            int bytesLeft = dataLength;
            int count = 0;

            // Each 4-byte point is a signed 16-bit minimum followed by a signed 16-bit maximum,
            // each divided by 10000, so 5000 becomes 0.5.
            while (bytesLeft >= 4)
            {                
                data.Read(this.packet16bit, 0, 2);
                int t = System.BitConverter.ToInt16(packet16bit, 0);
                this.waveDataMin[count] = (double)t/10000.0;                
               
                data.Read(this.packet16bit, 0, 2);
                t = System.BitConverter.ToInt16(packet16bit, 0);
                this.waveDataMax[count] = (double)t/10000.0;
               
                bytesLeft -= 4;
                this.waveCounter += 1;
                count += 1;
            }
               
            this.waveD1 = parameters.ReadUInt16();
            this.waveD2 = parameters.ReadUInt16();
            this.wavePressure = parameters.ReadInt16();
            // The offset is read after the data and is used both to gate the level step and to
            // derive the two reported positions.
            this.waveOffset = parameters.ReadUInt16();
           
            // The level rises by levelStep only while it stays at or below maxLevel. With start
            // 80, step 5 and max 90, the level goes 80, 85, 90 and then stays at 90.
            // changeCurrentLevel is cleared here, so the level steps once per reflex step, on the
            // first packet with offset 0.
            if (this.changeCurrentLevel && this.waveOffset == 0)
            {
                if ((this.currentLevel + this.levelStep) <= this.maxLevel)
                {
                    this.currentLevel = this.currentLevel + this.levelStep;
                }
                this.changeCurrentLevel = false;
            }

            if (this.newMeasuredSignalHandler != null)
            {
                // Both position arguments come from the offset: 441 / 22.05 = 20, times 16 gives
                // 320.
                this.newMeasuredSignalHandler((int)(this.waveOffset / 22.05 * 16), (int)(this.waveOffset / 22.05 * 16), this.waveDataMin, this.waveDataMax, this.currentLevel);
            }
        }

        void Event_DspStatus(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Reads D1, D2, a detect flag, pressure and a badd value in that order, and passes flag,
        /// pressure and badd to EndOfSubReflex.
        /// </summary>
        void Event_SubReflexDone(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            int d1 = parameters.ReadUInt16();
            int d2 = parameters.ReadUInt16();
            bool reflexDetected = parameters.ReadBoolean();
            int pressure = parameters.ReadUInt16();
            int badd = parameters.ReadUInt16();

            if (this.endOfSubReflexHandler != null)
            {
                this.endOfSubReflexHandler(reflexDetected, pressure, badd);
            }
        }

        /// <summary>
        /// Reads D1, D2, pressure and badd in that order, and passes pressure and badd to
        /// NewReflexStart.
        /// </summary>
        void Event_ReflexStart(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            int d1 = parameters.ReadUInt16();
            int d2 = parameters.ReadUInt16();
            int pressure = parameters.ReadUInt16();
            int badd = parameters.ReadUInt16();

            if (this.reflexStartHandler != null)
            {
                this.reflexStartHandler(pressure, badd);
            }
        }

        /// <summary>
        /// Removes the receivers, stops through the base class, resets the step counters, then ends
        /// the measurement without error, just as the done packet does.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            UnsubscribeEvents();
            base.Stop(comm);
            this.absorbanceCounter = 0;
            this.timeCounter = 0;
            this.waveCounter = 0;
            this.MeasurementEnded(ErrorCode.NoError);
        }

        /// <summary>
        /// Clears the five receivers that Start registered on hardware.Communication.
        /// </summary>
        private void UnsubscribeEvents()
        {
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexAbsFrequencyDomain, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexDone, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexTimeDomainData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexWaveAcquisition, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
        }

        #region Public Properties

        public ReflexType ReflexType
        {
            get
            {
                return this.reflexType;
            }
            set
            {
                this.reflexType = value;
            }
        }

        public SignalType SignalType
        {
            get
            {
                return this.stimulusType;
            }
            set
            {
                this.stimulusType = value;
            }
        }

        /// <summary>
        /// StartMode and StopMode both read and write startStopMode, so setting one changes the
        /// other.
        /// </summary>
        public StartStopMode StartMode
        {
            get
            {
                return this.startStopMode;
            }
            set
            {
                this.startStopMode = value;
            }
        }
        
        public StartStopMode StopMode
        {
            get
            {
                return this.startStopMode;
            }
            set
            {
                this.startStopMode = value;
            }
        }

        public bool Extendedrange
        {
            get
            {
                return this.extendedRange;
            }
            set
            {
                this.extendedRange = value;
            }
        }

        public OutputType Output
        {
            get
            {
                return this.outputType;
            }
            set
            {
                this.outputType = value;
            }
        }

        public int StimulusFrequency
        {
            get
            {
                return this.stimulusFrequency;
            }
            set
            {
                this.stimulusFrequency = value;
            }
        }

        public int StartLevel
        {
            get
            {
                return this.startLevel;
            }
            set
            {
                this.startLevel = value;
            }
        }

        /// <summary>
        /// StopLevel and MaxLevel both read and write maxLevel.
        /// </summary>
        public int StopLevel
        {
            get
            {
                return maxLevel;
            }
            set
            {
                this.maxLevel = value;
            }
        }


        public int LevelStep
        {
            get
            {
                return this.levelStep;
            }
            set
            {
                this.levelStep = value;
            }
        }

        /// <summary>
        /// Reads and writes absPressure, which the next absorbance packet overwrites.
        /// </summary>
        public double Pressure
        {
            get
            {
                return this.absPressure;
            }
            set
            {
                this.absPressure = value;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Handlers are chained with Delegate.Combine and removed with Delegate.Remove; the stored
        /// delegate is null while no handler is attached, which is why each call site checks for
        /// null.
        /// </summary>
        public event NewWideBandReflexMeasurement NewMeasurement  
        {
            add { this.newMeasurementHandler = (NewWideBandReflexMeasurement)Delegate.Combine(this.newMeasurementHandler, value); }
            remove { this.newMeasurementHandler = (NewWideBandReflexMeasurement)Delegate.Remove(this.newMeasurementHandler, value); }
        }

        public event NewWideBandRefelxSignal NewMeasuredSignal
        {
            add { this.newMeasuredSignalHandler = (NewWideBandRefelxSignal)Delegate.Combine(this.newMeasuredSignalHandler, value); }
            remove { this.newMeasuredSignalHandler = (NewWideBandRefelxSignal)Delegate.Remove(this.newMeasuredSignalHandler, value); }
        }

        public event ReflexStartDelegate NewReflexStart
        {
            add { this.reflexStartHandler = (ReflexStartDelegate)Delegate.Combine(this.reflexStartHandler, value); }
            remove { this.reflexStartHandler = (ReflexStartDelegate)Delegate.Remove(this.reflexStartHandler, value); }
        }

        public event EndOfSubReflexDelegate EndOfSubReflex
        {
            add { this.endOfSubReflexHandler = (EndOfSubReflexDelegate)Delegate.Combine(this.endOfSubReflexHandler, value); }
            remove { this.endOfSubReflexHandler = (EndOfSubReflexDelegate)Delegate.Remove(this.endOfSubReflexHandler, value); }
        }

        #endregion

        public int MaxLevel
        {
            get
            {
                return maxLevel;
            }
            set
            {
                this.maxLevel = value;
            }
        }

        public Age ClientAge
        {
            get
            {
                return clientAge;
            }
            set
            {
                this.clientAge = value;
            }
        }

        public bool AutoStart
        {
            get
            {
                return this.autoRun;
            }
            set
            {
                this.autoRun = value;
            }
        }
    }
}
