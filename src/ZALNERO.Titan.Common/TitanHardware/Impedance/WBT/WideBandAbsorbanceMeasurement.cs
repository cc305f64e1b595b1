/*
 * Runs a wideband absorbance test on the Titan device and turns its event stream into
 * octave-averaged curves for listeners. Start resets the running state, registers seven event
 * receivers on the hardware communication channel and sends the start command with pressure,
 * client age and stimulus level. Absorbance, admittance, raw click, calibration and pressure
 * events then arrive on those receivers, and absorbance and admittance arrays are reduced to
 * octave bands through the shared converter using OctaveResolution. A WideBandAbsorbanceStop event
 * delivers the final curve and calls Stop, which removes all seven receivers and reports success.
 * ProcessHardwareMeasurement decodes a measurement from a binary reader into one averaged curve
 * and ends the measurement.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using ZenveNo.GeneralHardware;
	using ZenveNo.GeneralHardware.Impedance;
	using ZenveNo.GeneralHardware.Impedance.WBT;
    using ZenveNo.StandardCommunication;

    internal class WideBandAbsorbanceMeasurement : MeasurementBase, IWideBandAbsorbanceMeasurement {

        public WideBandAbsorbanceMeasurement(TitanHardware hardware)
            : base(hardware) {
                // Start reallocates this array, and Event_AbsorbanceData resizes it to half the
                // payload length whenever the size differs.
                averageAbsorbance = new double[120];
            }

		public override int MeasurementId {
			get { return 131080; }
		}

		/// <summary>
		/// Names must match exactly, case included. Any name not listed returns false.
		/// </summary>
		public override bool GetFeatureSupported(string name) {
			switch(name) {
			case "Pressure": return true;
			case "MeasuringTime": return true;
			case "Level": return true;
			case "OctaveResolution": return true;
			case "StartFrequency": return true;
			case "StopFrequency": return true;
			case "ClientAge": return true;
			default: return false;
			}
		}

		public override Type GetInterfaceType {
			get { return typeof(IWideBandAbsorbanceMeasurement); }
		}

        protected override void Start(IStandardCommunication comm, bool commandLogMode) {
            averageAbsorbance= new double[120];
            numberOfMeasurements = 0;

            // The receivers are registered before the start command is sent, so events that follow
            // the command already have a handler.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbance, Event_AbsorbanceData);
			TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceStop, Event_AbsorbanceData);
			TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, Event_DspStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceRawClickData, Event_RawClickData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData, Event_ResearchCalibData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceAdmittanceData,Event_AdmittanceData);
			TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbancePressure, Event_PressureStatus);

			// The start payload is seven words in fixed order: 0, the save-curve flag (1 or 0),
			// pressure, 0, client age, 0, and the level in tenths.
			Parameters parameters = new Parameters();
            parameters.Write((ushort)0);
            if(saveCurve) {
                parameters.Write((ushort)1);
            } else {
                parameters.Write((ushort)0);
            }
            // Convert.ToInt16 rounds the double to the nearest whole number and throws
            // OverflowException outside the Int16 range.
            parameters.Write(Convert.ToInt16(pressure));
			parameters.Write((ushort)0);

			parameters.Write((ushort)clientAge);
			parameters.Write((ushort)0);

			// The level is sent in tenths, so the default 65 goes out as 650. A negative level
			// makes Convert.ToUInt16 throw OverflowException.
			parameters.Write(Convert.ToUInt16(level * 10));

			// The 2000 ms wait applies only to this command. The handler is cleared afterwards so
			// it is not left in place for later commands.
			comm.TimeoutHandler = handle => handle.WaitOne(2000);
            TitanHardware.SendCommand(comm, Command.StartWideBandAbsorbanceTest, ref parameters);
			comm.TimeoutHandler = null;
		}

		/// <summary>
		/// Maps a fractional-octave setting to a device code: 12→2, 6→4, 3→8, 2→12, 1→24, and any
		/// other value→1.
		/// </summary>
		private ushort GetOctaveResolution(int res) {			
			switch(res) {
			case 12: return 2;
			case 6:	 return 4;
			case 3:	 return 8;
			case 2:	 return 12;
            case 1: return 24;
            default:
                return 1;
			}
		}

		/// <summary>
		/// Reads level, two skipped bytes, pressure and 175 absorbance words in that order. The
		/// raised event gets the constants 32 and 0 in the positions where Event_AbsorbanceData
		/// passes the calibration answer and question.
		/// </summary>
		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version) {
			// This overwrites the stored level, so StimulusLevel afterwards returns the value read
			// here.
			level = reader.ReadInt16();	
			reader.ReadByte();
			reader.ReadByte();

            pressure = reader.ReadInt16();
			double[] tmpAbsorbance = new double[175];
			for(int i=0; i<175; i++) {
				// Each word is scaled to 0–1. For example, 32768 gives about 0.5 and 65535 gives
				// 1.0.
				tmpAbsorbance[i] = reader.ReadUInt16() / 65535d;
			}

            double[] octaveFrequencies;
            absFreqConverter.CalculateFrequenciesForOctaveAveraging(octaveResolution, out octaveFrequencies);
            double[] octaveAbsorbances;
            this.absFreqConverter.CalculateOctaveAveragedAbsorbances(octaveResolution, tmpAbsorbance, out octaveAbsorbances);
            if (NewMeasurement != null) {
                // The last argument is the pressure offset from the most recent desired pressure.
                // That target is 0 until a pressure event arrives.
                NewMeasurement(octaveFrequencies, octaveAbsorbances, pressure, 32, 0, (int)(pressure - desiredPressure));
            }

            MeasurementEnded(ErrorCode.Success);
		}

		/// <summary>
		/// DspStatusMode events are accepted and nothing is done with them.
		/// </summary>
		private void Event_DspStatus(ushort command, Parameters parameters, Stream data, int dataLength) {
		}

        /// <summary>
        /// Reads 1024 32-bit integers (4096 bytes) from the stream. BitConverter decodes them in
        /// the machine's byte order.
        /// </summary>
        private void Event_RawClickData(ushort command, Parameters parameters, Stream data, int dataLength) {
            byte[] temp = new byte[4];
            int[] rawdata = new int[1024];
            for (int i = 0; i < 1024; i++) {
                data.Read(temp, 0, 4);
                int value = BitConverter.ToInt32(temp, 0);
                rawdata[i] = value;
            }

            if(NewTimeData != null) {
                NewTimeData(rawdata);
            }
        }

        private void Event_ResearchCalibData(ushort command, Parameters parameters, Stream data, int dataLength) {
            byte[] temp = new byte[4];
            int[] rawdata = new int[1024];
            // The parameter fields must be read in this exact order. The unnamed Int16 reads only
            // advance past fields that are not used.
            parameters.ReadInt16();
            parameters.ReadInt16();
            short nrOfDiscardedClicks = parameters.ReadInt16();
            short nrOfNormalClicks = parameters.ReadInt16();
            parameters.ReadInt16();
            float avgAirPressure = parameters.ReadSingle();
            int clickBuffPeakIndex = parameters.ReadInt32();
            short firstClickStart = parameters.ReadInt16();
            short lastClickStop = parameters.ReadInt16();

            bool noClickInFirstHalfOfCalibrationCurve, noClickInSecondHalfOfCalibrationCurve;

            // Each flag is true when its count is nonzero. For example, 3 discarded clicks sets
            // the first flag, and 0 normal clicks clears the second.
            if (nrOfDiscardedClicks == 0) {
               noClickInFirstHalfOfCalibrationCurve = false;
            } else { 
                noClickInFirstHalfOfCalibrationCurve = true;
            }
            if (nrOfNormalClicks == 0) {
                noClickInSecondHalfOfCalibrationCurve =  false;
            } else {
                noClickInSecondHalfOfCalibrationCurve = true;
            }

            for (int i = 0; i < 1024; i++) {
                data.Read(temp, 0, 4);
                int value = BitConverter.ToInt32(temp, 0);
                rawdata[i] = value;
            }

            if (NewCalibrationClickData != null) {
                NewCalibrationClickData(rawdata, noClickInFirstHalfOfCalibrationCurve, noClickInSecondHalfOfCalibrationCurve, avgAirPressure, clickBuffPeakIndex, firstClickStart, lastClickStop);
            }
        }

        /// <summary>
        /// Stores the device's desired pressure for later events and reports actual minus desired.
        /// For example, actual −50 and desired −100 gives +50.
        /// </summary>
        private void Event_PressureStatus(ushort command, Parameters parameters, Stream data, int dataLength) {
			double actualPressure = parameters.ReadInt16();
			desiredPressure = parameters.ReadInt16();

            if (ReflexPressureLevel != null) {
                ReflexPressureLevel(actualPressure - desiredPressure);
            }
        }

        /// <summary>
        /// Reads 175 pairs of single-precision real and imaginary parts. Magnitude is scaled by
        /// 1000, so re 0.0006 and im 0.0008 gives 1.0, and the phase is atan2(0.0008, 0.0006),
        /// about 53.13°.
        /// </summary>
        private void Event_AdmittanceData(ushort command, Parameters parameters, Stream data, int dataLength) {
            byte[] temp = new byte[4];
            double[] admittance = new double[175];
            double[] phase = new double[175];
            for (int i = 0; i < 175; i++) {
                data.Read(temp, 0, 4);
                double re = BitConverter.ToSingle(temp, 0);
                data.Read(temp, 0, 4);
                double im = BitConverter.ToSingle(temp, 0);
                admittance[i] = 1000 * Math.Sqrt(re * re + im * im);	// MilliSiemens
                phase[i] = (180 / Math.PI) * Math.Atan2(im, re);	// Units: Degrees [-180;180]
            }

            double[] frequenciesForOctaveAveragig, octaveAverageAdmittance, octaveAveragePhase;
            this.absFreqConverter.CalculateFrequenciesForOctaveAveraging(octaveResolution, out frequenciesForOctaveAveragig);
            this.absFreqConverter.CalculateOctaveAveragedAbsorbances(octaveResolution, admittance, out octaveAverageAdmittance);
            // The phase array goes through the same averaging routine as absorbance, using the
            // same octave resolution.
            this.absFreqConverter.CalculateOctaveAveragedAbsorbances(octaveResolution, phase, out octaveAveragePhase);

            if (NewAdmittanceData != null) {
                NewAdmittanceData(octaveAverageAdmittance, octaveAveragePhase);
            }
        }

        /// <summary>
        /// Handles both intermediate and final absorbance events. The command value selects the
        /// payload format: four-byte floats for WideBandAbsorbanceStop, one byte per value
        /// otherwise.
        /// </summary>
        private void Event_AbsorbanceData(ushort command, Parameters parameters, Stream data, int dataLength) {

			// A payload of a new size discards the running array and restarts the measurement
			// count before it is incremented.
			if(averageAbsorbance.Length != dataLength / 2) {	
                averageAbsorbance = new double[dataLength / 2];
				numberOfMeasurements = 0;
			}
			numberOfMeasurements++;

			double[] frequencies;
			double[] octaveAverageAbsorbance;

			byte[] temp = new byte[1];

			byte[] buffer = new byte[4];
			double[] tempAverageAbsorbance = new double[dataLength / 2];

			#region Meta data
			// Two leading Int16 fields are read only to advance to the pressure field that
			// follows.
			parameters.ReadInt16();
			parameters.ReadInt16(); // Doesn't matter
			
			short calibrationQuestion = 0;
			short calibrationAnswer = 0;
			#endregion

			int restData = dataLength;
			int index = 0;

			if(command == (ushort)Events.WideBandAbsorbanceStop) {
				// The stop event carries three Int16 fields after the two leading ones: actual
				// pressure, calibration answer and calibration question.
				actualPressure = parameters.ReadInt16();	// Actual pressure				
				calibrationAnswer = parameters.ReadInt16();
				calibrationQuestion = parameters.ReadInt16();

                frequencies = new double[dataLength / 4];
                tempAverageAbsorbance = new double[dataLength / 4];

				// One float is read per four bytes, so a 700-byte payload yields 175 values. Fewer
				// than four leftover bytes are not read.
				while(restData >= 4) {
					data.Read(buffer, 0, 4);
					float absorbanceValue = BitConverter.ToSingle(buffer, 0);
                    tempAverageAbsorbance[index] = absorbanceValue;

					restData -= 4;
					index ++;
				}
			} else {
				// Each byte becomes a 0–1 value by dividing by 255. For example, 255 gives 1.0 and
				// 51 gives 0.2.
				actualPressure = parameters.ReadInt16();
                frequencies = new double[dataLength];
                tempAverageAbsorbance = new double[dataLength];
				while(restData >= 1) {
					data.Read(temp, 0, 1);
					ushort value = temp[0];
                    tempAverageAbsorbance[index] = value / 255d;

					restData -= 1;
					index++;
				}
			}

			// The frequencies come from the converter for the current octave resolution and
			// replace the array allocated above.
			absFreqConverter.CalculateFrequenciesForOctaveAveraging(octaveResolution, out frequencies);
			absFreqConverter.CalculateOctaveAveragedAbsorbances(octaveResolution, tempAverageAbsorbance, out octaveAverageAbsorbance);

            if (NewMeasurement != null) {
                NewMeasurement(frequencies, octaveAverageAbsorbance, actualPressure, calibrationAnswer, calibrationQuestion, (int)(actualPressure - desiredPressure));
            }

            // Every raw curve is appended to the list. The counter rises to 10 and is then held at
            // 9.
            absorbanceList.Add(tempAverageAbsorbance);
            absorbanceCounter++;
			if(absorbanceCounter == 10) {
				absorbanceCounter = 9;
			}

            // Listeners receive the final curve before Stop removes the receivers and reports the
            // end of the measurement.
            if(command == (ushort)Events.WideBandAbsorbanceStop) {
                Stop(hardware.Communication);
            }
        }

        /// <summary>
        /// Receivers are removed first, so no device event reaches a handler during or after the
        /// base stop. Success is then reported.
        /// </summary>
        protected override void Stop(IStandardCommunication comm) {
            UnsubscribeEvents();
            base.Stop(comm);
            MeasurementEnded(ErrorCode.Success);
        }

        /// <summary>
        /// Clears the same seven events that Start registers by setting each receiver to null.
        /// </summary>
        private void UnsubscribeEvents() {
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbance, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceStop, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceRawClickData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceAdmittanceData, null);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbancePressure, null);
        }

        /// <summary>
        /// Sent to the device as a rounded Int16 at start, and overwritten by the value read in
        /// ProcessHardwareMeasurement.
        /// </summary>
        public double Pressure {
            get { return pressure; } set { pressure = value; }
        }

        /// <summary>
        /// Defaults to 65 and is sent in tenths at start.
        /// </summary>
        public double StimulusLevel {
            get { return level; }
            set { level = value; }
        }

        public int MeasuringTime {
			get { return measuringTime; }
			set {
				measuringTime = value;
			}
		}

        /// <summary>
        /// Defaults to 24 and is passed to every octave-averaging call on the converter.
        /// </summary>
        public int OctaveResolution {
			get { return octaveResolution; }
			set {
				octaveResolution = value;
			}
		}

        public event NewWideBandAbsorbanceMeasurement NewMeasurement;
        public event ReflexPressureLevelDelegate ReflexPressureLevel;
        public event NewAdmittanceData NewAdmittanceData;
        public event NewTimeData NewTimeData;
        public event NewCalibrationClickData NewCalibrationClickData;

        private double pressure;
        private double level = 65;
        private int measuringTime = 2000;
        private int octaveResolution = 24;
        private Age clientAge = Age.Adult;
        private double[] averageAbsorbance;
        private int numberOfMeasurements;
        private int absorbanceCounter;
        private bool saveCurve = false;
        private int startFrequency = 250;
        private int stopFrequency = 8000;
        /// <summary>
        /// Set only by Event_PressureStatus. Until then it is 0, so every reported offset equals
        /// the actual pressure.
        /// </summary>
        private double desiredPressure;
        /// <summary>
        /// Holds the pressure read from the latest absorbance event, which is passed to
        /// NewMeasurement and used for the offset.
        /// </summary>
        private short actualPressure;
        private WideBandAbsorbanceAndFrequencyConverter absFreqConverter = new WideBandAbsorbanceAndFrequencyConverter();
        private List<double[]> absorbanceList = new List<double[]>();

        /// <summary>
        /// Defaults to 250, and StopFrequency defaults to 8000. Both are simply stored and
        /// returned.
        /// </summary>
        public int StartFrequency {
            get { return startFrequency; }
            set { startFrequency = value; }
        }

        public int StopFrequency {
            get { return stopFrequency; }
            set { stopFrequency = value; }
        }

        public Age ClientAge { 
            get { return clientAge; }
            set { clientAge = value; }
        }

        public bool SaveCurve {
            get { return saveCurve; }
            set { saveCurve = value; }
        }

        /// <summary>
        /// Backed by autoRun, which is false unless set.
        /// </summary>
        public bool AutoStart { get { return autoRun; } set { autoRun = value; } }
        private bool autoRun;

    }
}
