using System;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZALNERO.Titan.Common.Simulated;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware;

namespace ZALNERO.Titan.Common.Simulation.WBT
{
    /// <summary>
    /// Simulated wideband absorbance target. One run emits noisy absorbance curves for the
    /// configured duration, then one block of timing data and one block of admittance data, then
    /// ends the measurement.
    /// </summary>
    class WideBandAbsorbanceMeasurement : MeasurementBase, ZenveNo.GeneralHardware.Impedance.WBT.IWideBandAbsorbanceMeasurement
    {
        #region Dummydata

        /// <summary>
        /// Base absorbance curve, one value per point at the converter's resolution. Per-run and
        /// per-sample noise is added to it before octave averaging.
        /// </summary>
        double[] absorbanceData = new double[]
		{
                    0.2656137941557946,0.26916914625772487,0.31024643320363166,0.3347676813916228,0.37076371404592967,0.3641260395208667,0.4170748455024033,0.43816281376363775,0.423773556115053,0.4707866025787747,
                    0.5532463569085222,0.5277027542534524,0.5163347829404136,0.5436942092011902,0.5715266651407644,0.5735713740749218,0.5428854810406653,0.5439078355077439,0.5715266651407644,0.5923399710078584,
                    0.5325856412603952,0.534859235523003,0.5894102388036927,0.6178683146410315,0.6071412222476539,0.6361486228732738,0.6409094377050432,0.6284733348592355,0.6144502937361715,0.6186923018234531,
                    0.6260776684214542,0.6305333028152895,0.630457007705806,0.6143739986266881,0.6115205615320058,0.605477988860914,0.5778744182497901,0.5627222095063706,0.5821164263370718,0.5628595407034409,
                    0.5743038071259632,0.5871976806286717,0.5864499885557336,0.6090180819409475,0.6135347524223698,0.6226291294728008,0.6356603341725795,0.6390630960555428,0.640512703135729,0.6455176623178455,
                    0.6477302204928664,0.6302281223773556,0.6476386663614863,0.6628213931486991,0.6611276417181658,0.6689707789730678,0.6749828336003663,0.6852216372930495,0.6693827725642786,0.6717936980239566,
                    0.6886701762417029,0.677958342870222,0.6849164568551156,0.7013351644159609,0.6998550392919813,0.6934462500953689,0.696253910124361,0.6849622339208057,0.6887769893949798,0.6966506446936751,
                    0.7006485084306096,0.7164568551155871,0.6865644312199588,0.6770428015564203,0.685145342183566,0.683588921950103,0.6805523765926604,0.6799420157167926,0.6654001678492408,0.6735027084763867,
                    0.6808117799649043,0.6835431448844129,0.6778362706950485,0.6622568093385214,0.6521553368429084,0.6485236896314946,0.6598306248569467,0.6775768673228046,0.6798962386511025,0.6979476615548943,
                    0.6949416342412451,0.7131761654077974,0.7457084000915541,0.786831464103151,0.8074769207293813,0.807537956816968,0.8020447089341574,0.8059052414740215,0.8006256198977646,0.8031738765545129,
                    0.800503547722591,0.8125123979552911,0.8064240482185092,0.7818112458991379,0.7795071335927367,0.7822690165560388,0.7728999771114672,0.7501945525291829,0.7498130769817655,0.7449301899748226,
                    0.7643549248493171,0.7337300679026474,0.7393606469825285,0.7651331349660486,0.7565880827038987,0.7768673228046082,0.7697871366445411,0.7781033035782406,0.7796292057679103,0.7732661936369879,
                    0.7603265430685893,0.7434348058289464,0.7117112993057145,0.712138551918822,0.7168841077286946,0.722392614633402,0.7099717708094911,0.7426413366903182,0.7489433127336538,0.7498130769817655,
                    0.7389028763256276,0.7774624246585794,0.7726863508049134,0.8069275959411002,0.765972381170367,0.7011520561532005,0.6351720454718852,0.5954375524528878,0.6157930876630808,0.5830167086289769,
                    0.5705195696955825,0.5689326314183261,0.62905317769131,0.5499656672007325,0.5894407568474861,0.6242160677500572,0.5904936293583581,0.6923170824750133,0.6414435034714275,0.6776989394979782,
                    0.6116426337071794,0.5397421225299458,0.5802395666437782,0.5315022507057298,0.24620431830319678,0.3785763332570382,0.4977950713359274,0.5486686503395133,0.553154802777142,0.520332646677348,
                    0.442069123369192,0.39703974975204087,0.4195925841153582,0.40534065766384375,0.40820935378042267,0.36467536430914776,0.3927824826428626,0.3383077744716564,0.3183947508964675,0.3672083619439994,
                    0.32724498359655146,0.3055313954375525,0,0,0

        };

        /// <summary>
        /// Placeholder only. The constructor replaces it with the converter's frequency axis.
        /// </summary>
        double[] frequencies = new double[1];
        #endregion

        /// <summary>
        /// Parallel to admittancePhase. Both arrays are sent together, so they must keep the same
        /// length and order.
        /// </summary>
        private double[] admittanceMag = new double[]{1.81,2.07,2.34,2.48,2.51,2.62,2.82,3.17,3.58,3.78,3.89,4.03,4.11,4.34,4.59,4.73,4.68,4.73,4.83,4.91,5.13,5.34,5.47,5.5,5.65,5.71,5.63,5.55,5.37,5.24,5.34,5.74,6.1,6.24,6.26,6.43,6.47,6.7,7.19,7.56,7.87,8.03,8.55,8.95,9,8.58,8.82,9.42,9.26,9.34,9.54,9.57,9.62,9.59,10.3,11.57,12.44,12.88,13.33,14.66,15.25,16.75,19.31,20.49,22.1,22.7,21.54,22.46,22.79,25.1,28.59,31.64,34.75,38.18,38.25,37.79,38.69,39.05,36.84,34.45,32.11,28.49,24.79,21.37,18.48,16.44,15.02,12.73,11.21,10.08,9.22,7.98,6.94,6.31,5.52,4.46,4.01,3.55,2.97,2.61,2.02,1.38,1.02,0.48,0.17,0.57,0.91}; 
        /// <summary>
        /// Phase values pair index-by-index with admittanceMag.
        /// </summary>
        private double[] admittancePhase = new double[]{81.14,77.56,76.37,76.68,78.47,79.42,79.8,78.16,75.42,73.37,72.17,70.88,69.69,69.05,66.95,65.46,64.92,64.74,64.17,64.16,63.79,63.41,61.4,60.31,58.31,55.88,55.02,54.11,54.9,56.67,59.81,61.2,61.01,59.6,59.23,60.38,61.36,63.76,64.24,63.62,61.79,62.15,61.54,58.01,54.29,54.65,56.85,55.42,52.2,53.3,52.89,52.59,54.3,57.49,61.01,61.14,59.74,58.3,59.49,59.77,57.95,60.4,56.36,51.47,46.2,38.89,36.98,36.8,35.97,36.99,33.87,27.83,20.89,13.96,1.23,-3.73,-11.48,-23.44,-32.9,-40.44,-49.53,-58.63,-64.62,-72.68,-72.31,-75.55,-80.85,-83.13,-83.01,-85.53,-87.24,-90.96,-88.89,-90.58,-93.22,-93.76,-88.33,-90.79,-91.59,-91.7,-97.92,-94.76,-95.09,-111.56,112.3,75.87,74.67};

        /// <summary>
        /// Pressure
        /// </summary>
        private double pressure;
        /// <summary>
        /// Level
        /// </summary>
        private double level;
        /// <summary>
        /// Age of the client
        /// </summary>
        private Age clientAge;
        /// <summary>
        /// Has the curve to be saved
        /// </summary>
        private bool saveCurve = false;
        /// <summary>
        /// Duration of measurement
        /// </summary>
        private int duration = 3000;
        /// <summary>
        /// Message interval in ms
        /// </summary>
        private int timeInterval = 100;

        /// <summary>
        /// StartFrequency
        /// </summary>
        private int startFreq = 100; // Hz
        /// <summary>
        /// Stop Frequency
        /// </summary>
        private int stopFreq = 8000; //Hz
        /// <summary>
        /// Time for acquiring one measurement
        /// </summary>
        private int measuringTime = 10;
        /// <summary>
        /// Flag indicating if measurement should be started after Start() command
        /// </summary>
        private bool autoRun;
        /// <summary>
        /// Replaced at the start of every run, so each run gets a fresh seed.
        /// </summary>
        private Random rnd = new Random((int)DateTime.Now.ToBinary());
        /// <summary>
        /// Calculatio of Octave average absorbance
        /// </summary>
        private WideBandAbsorbanceAndFrequencyConverter absFreqConverter = new WideBandAbsorbanceAndFrequencyConverter();

        /// <summary>
        /// The constructor and DoMeasurement both pass this value to the converter, so the
        /// frequency axis and the averaged absorbances stay the same length.
        /// </summary>
        private int resolution = 24; // Data points per octave

        /// <summary>
        /// Event invoked for new absorbance measurements
        /// </summary>
        private event NewWideBandAbsorbanceMeasurement newMeasurement;
        /// <summary>
        /// Event providing admittance data of the registered ear
        /// </summary>
        private event NewAdmittanceData newAdmittanceData;
        /// <summary>
        /// Event providing recorded acoustic reflex stimulus timing data 
        /// </summary>
        private event NewTimeData newTimeData;
        /// <summary>
        /// Event providing data measured during the calibration process
        /// </summary>
        private event NewCalibrationClickData newCalibrationClickData;
        /// <summary>
        /// Event providing the reflex pressure level
        /// </summary>
        private event ReflexPressureLevelDelegate reflexPressureLevel;


        /// <summary>
        /// Constructs a WBT target using the specified hardware.
        /// </summary>
        public WideBandAbsorbanceMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            // Fills frequencies at construction; OctaveResolution refills it when the resolution
            // changes. It is built from the same resolution used for averaging in DoMeasurement.
            absFreqConverter.CalculateFrequenciesForOctaveAveraging(this.resolution, out this.frequencies);
        }

        /// <summary>
        /// For unique id of this target.
        /// </summary>
        public override int MeasurementId
        {
            // Fixed id, identical for every instance of this target.
            get { return 131080; }
        }

        /// <summary>
        /// Gets the type of interface.
        /// </summary>
        /// <value>The type of interface.</value>
        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandAbsorbanceMeasurement); }
        }

        /// <summary>
        /// Every feature is supported by the simulation.
        /// </summary>
        /// <returns></returns>
        public override bool GetFeatureSupported(string name)
        {
			// Returns true for any name, including null.
			return true;
        }

        /// <summary>
        /// Performs measurement and reports results
        /// </summary>
        protected override void DoMeasurement()
        {
            //now we have and initial t0:
            ResetStartTime();

            // Buffer reused on every iteration. Every element is overwritten before each averaging
            // call.
            double[] absorbance = new double[absorbanceData.Length];
            // Fixed per-run offset per point. It stays constant across the samples of one run, so
            // the curve shape differs between runs but only jitters within a run.
            double[] noise = new double[absorbanceData.Length];
            double[] averagedAbsorbance;

            int time = 0;

            // The int cast keeps only part of the 64-bit ToBinary value. Two runs started very
            // close together can therefore get the same seed and produce identical noise.
            rnd = new Random((int)DateTime.Now.ToBinary());
			
            int i = 0;
            while (i < absorbanceData.Length)
            {
                // Uniform in [-0.05, 0.05).
                noise[i] = (rnd.NextDouble() - .5) / 10;
                i++;
            }
			
            // Resets again so the sample schedule counts from after noise generation, not from the
            // first reset.
            ResetStartTime();

            time = 0;
            // Inclusive bound. With duration 3000 and interval 100, this gives 31 samples (time 0,
            // 100, ..., 3000).
            while (time <= duration)
            {
                // A false result stops the sampling early. Timing data, admittance data and
                // MeasurementEnded still follow.
                if (!WaitForNextMeasurement(time))
                    break;

                for (int j = 0; j < absorbance.Length; j++)
                    absorbance[j] = absorbanceData[j] + noise[j] + ((rnd.NextDouble() - .5) / (time / 10 + 5));

                // Must use the same resolution as the constructor's frequency calculation, so
                // averagedAbsorbance lines up with frequencies.
                absFreqConverter.CalculateOctaveAveragedAbsorbances(resolution, absorbance, out averagedAbsorbance);

                if (newMeasurement != null)
                    newMeasurement(frequencies, averagedAbsorbance, pressure, 32, 2, 0);

                time += timeInterval;
            }

            // Cleared under the instance lock before the final timing and admittance events are
            // raised.
            lock (this)
            {
                running = false;
            }

            //simulate timing data
            int[] timingdata = new int[1024];
            // 1024 samples of a sine with amplitude 100 and a period of 2π·50, about 314 samples.
            // The int cast truncates toward zero.
            for ( int t = 0; t < 1024; t++)
                timingdata[t] = (int) (100 * Math.Sin((double)t/50.0));

            if (newTimeData != null)
                newTimeData(timingdata);

            //simulate admittance data
            if (newAdmittanceData != null)
                newAdmittanceData(this.admittanceMag, this.admittancePhase);

            // Called only after the timing and admittance events have been raised.
            MeasurementEnded();
        }

        #region Methods for delegation

        #region Controls

        /// <summary>
        /// The intial pressure value for hte measurement (%)
        /// </summary>
        public double Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }

        /// <summary>
        /// The start frequency of the measurement (Hz)
        /// </summary>
        public int StartFrequency
        {
            get { return startFreq; }
            set { startFreq = value; }
        }

        /// <summary>
        /// The stop frequency of the measurement (Hz)
        /// </summary>
        public int StopFrequency
        {
            get { return stopFreq; }
            set { stopFreq = value; }
        }

        /// <summary>
        /// The length of measurement (seconds)
        /// </summary>
        public int MeasuringTime
        {
            get { return measuringTime; }
            set { measuringTime = value; }
        }

        /// <summary>
        /// Number of data points per octave
        /// </summary>
        public int OctaveResolution
        {
            get { return resolution; }
            set
            {
                resolution = value;
                absFreqConverter.CalculateFrequenciesForOctaveAveraging(this.resolution, out this.frequencies);
            }
        }

        /// <summary>
        /// Stimulus level for acoustic reflex triggering (dB SPL)
        /// </summary>
        public double StimulusLevel
        {
            get { return level; }
            set { level = value; }
        }

        #endregion

        #region Feedback

        /// <summary>
        /// New wideband absorbance measurement.
        /// IWbtPublish.OnResultNormal
        /// </summary>
        public event NewWideBandAbsorbanceMeasurement NewMeasurement
        {
            // Custom accessors forward to the private event, so DoMeasurement can null-check and
            // invoke it directly.
            add { newMeasurement += value; }
            remove { newMeasurement -= value; }
        }

        /// <summary>
        /// Client age controlling device amplification.
        /// Uses delegate method from IWbtPublish.OnClientAgeChanged.
        /// </summary>
        public Age ClientAge
        {
            get { return clientAge; }
            set { clientAge = value; }
        }

        /// <summary>
        /// if set to <c>true</c> the next progressive measurement will be saved as an admittance curve.
        /// </summary>
        public bool SaveCurve
        {
            get { return saveCurve; }
            set { saveCurve = value; }
        }

        /// <summary>
        /// Send admittance data of the registered ear
        /// IWbtPublish.OnNotifyAdmittance
        /// </summary>
        public event NewAdmittanceData NewAdmittanceData
        {
            add { newAdmittanceData += value; }
            remove { newAdmittanceData -= value; }
        }

        /// <summary>
        /// Send recorded acoustic reflex stimulus timing data 
        /// IWbtPublish.OnNotifyTiming
        /// </summary>
        public event NewTimeData NewTimeData
        {
            add { newTimeData += value; }
            remove { newTimeData -= value; }
        }

        /// <summary>
        /// Send the data measured during the calibration process 
        /// IWbtPublish.OnNotifyCalibrationClickData
        /// </summary>
        public event NewCalibrationClickData NewCalibrationClickData
        {
            add { newCalibrationClickData += value; }
            remove { newCalibrationClickData -= value; }
        }

        /// <summary>
        /// Notifies WbtRemote about the reflex pressure level.
        /// </summary>
        public event ReflexPressureLevelDelegate ReflexPressureLevel
        {
            add { reflexPressureLevel += value; }
            remove { reflexPressureLevel -= value; }
        }

        #endregion
        #endregion

        #region New Methods

        /// <summary>
        /// Gets a value indicating whether this <see cref="IWideBandAbsorbanceMeasurement"/> should automatically start measurements when the client sets up and the target is ready.
        /// </summary>
        /// <value><c>true</c> if auto run; otherwise, <c>false</c>.</value>
        public bool AutoStart
        {
            get { return this.autoRun; }
            set { this.autoRun = value; }
        }
        #endregion

    }
}
