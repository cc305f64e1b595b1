/*
 * Simulates a wideband tympanometry pressure sweep. DoMeasurement walks a table of pressures and,
 * for each pressure, reads the simulated compliance, phase and absorbance values at the same
 * index. It publishes each point through NewMeasurement and keeps running maxima of compliance and
 * absorbance together with the pressure where each maximum occurred. StartPressure and
 * StopPressure set the sweep's direction and range, and PumpSpeed sets the pacing through
 * WaitForNextMeasurement. If the sweep is not cut short, it raises fixed summary values through
 * NewTympValues and NewWBTDataValues. It then clears running under a lock and calls
 * MeasurementEnded.
 */
using System;
using ZALNERO.Titan.Common.Simulated;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.GeneralHardware.Impedance;



namespace ZALNERO.Titan.Common.Simulation.WBT
{
    partial class WideBandTympMeasurement : MeasurementBase, IWideBandTympMeasurement
    {
        public WideBandTympFrequency TympFrequency
        {
            get { return tympFrequency; }
            set { tympFrequency = value; }
        }

        public event NewWideBandTympMeasurementDelegate NewMeasurement;
        public event TympEarVolumeDelegate EarVolume;

        public override int MeasurementId
        {
            get { return 131081; }
        }

        public override bool GetFeatureSupported(string name)
        {
            // Every feature name counts as supported, because the argument is never examined.
            return true;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandTympMeasurement); }
        }

        public TympPumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set { pumpSpeed = value; }
        }

        /// <summary>
        /// DoMeasurement compares this value with StopPressure to choose the sweep direction, and
        /// compares both directly with entries of pressures, so they share that table's units.
        /// </summary>
        public double StartPressure
        {
            get { return startPressure; }
            set { startPressure = value; }
        }

        public double StopPressure
        {
            get { return stopPressure; }
            set { stopPressure = value; }
        }

        protected override void DoMeasurement()
        {
            // A single instance is filled and published at every step. Each NewMeasurement handler
            // receives the same object, and the next step overwrites its values, so a subscriber
            // that keeps the reference will see later data.
            WideBandTympSinglePressure wideBandTympSinglePressure = new WideBandTympSinglePressure(175);
            double nPressures = pressures.Length;
            // This sets only the magnitude of the step, the span divided by the number of table
            // entries. For example, 200 to -400 over 100 entries gives 6. The sign is set further
            // down.
            pressureResolution = Math.Abs(startPressure - stopPressure) / nPressures;

            int step, start;

            // When start is above stop, the walk begins at index 0 and moves upward. Otherwise it
            // begins at the last index and moves down. The skip-then-break tests in the loop
            // select the requested range only if pressures falls from index 0 toward the end. When
            // start equals stop, the else branch runs.
            if (startPressure > stopPressure)
            {
                step = 1;
                start = 0;
            }
            else
            {
                step = -1;
                start = pressures.Length - 1;
            }

            double p = 0.0;
            // This is the interval passed to WaitForNextMeasurement. Fast maps to 200, Medium to
            // 150, Slow to 100 and any other value to 70, so the initial 200 is always
            // overwritten.
            int isleep = 200;

            if (pumpSpeed == TympPumpSpeed.Fast)
            {
                isleep = 200;
            }
            else if (pumpSpeed == TympPumpSpeed.Medium)
            {
                isleep = 150;
            }
            else if (pumpSpeed == TympPumpSpeed.Slow)
            {
                isleep = 100;
            }
            else
            {
                isleep = 70;
            }

            bool terminated = false;

            // The step is positive for an upward sweep (start below stop) and negative otherwise.
            if (startPressure < stopPressure)
            {
                pressureResolution = Math.Abs(pressureResolution);
            }
            else
            {
                pressureResolution = -Math.Abs(pressureResolution);
            }

            double[] frq;
            double[] src;
            int j;
            WideBandAbsorbanceAndFrequencyConverter converter;

            WideBandTymp3DtValues wbt3Dt = new WideBandTymp3DtValues();

            System.DateTime dt = System.DateTime.Now;
            System.Random r = new Random((int)dt.ToBinary());
            // The timer is reset just before the loop so that the first wait is measured from the
            // start of the sweep.
            ResetStartTime();

            // The index bounds end the walk at either end of the table if no pressure falls
            // outside the requested range.
            while (start >= 0 && start < pressures.Length)
            {
                if (startPressure > stopPressure)
                {
                    // Entries beyond the start pressure are skipped. The first entry past the stop
                    // pressure ends the sweep, because later entries lie further out.
                    if (pressures[start] > startPressure)
                    {
                        start = start + step;
                        continue;
                    }
                    else if (pressures[start] < stopPressure)
                    {
                        break;
                    }
                }
                else
                {
                    if (pressures[start] < startPressure)
                    {
                        start = start + step;
                        continue;
                    }
                    else if (pressures[start] > stopPressure)
                    {
                        break;
                    }
                }
                // The index start selects the same row in every simulated array and in simData, so
                // all values for a point belong to one pressure.
                p = pressures[start];

                wideBandTympSinglePressure.Absorbance226_2k = simulatedComplianceAverageTymp[start];
                // The 795_2k absorbance is not simulated on its own; it repeats the 226_2k value.
                wideBandTympSinglePressure.Absorbance795_2k = wideBandTympSinglePressure.Absorbance226_2k;
                wideBandTympSinglePressure.Phase226Hz = simulatedPhase226[start];
                wideBandTympSinglePressure.Phase678Hz = simulatedPhase678[start];
                wideBandTympSinglePressure.Phase800Hz = simulatedPhase800[start];
                wideBandTympSinglePressure.Phase1000Hz = simulatedPhase1000[start];
                wideBandTympSinglePressure.PhaseResonanceFrequency = simulatedPhaseResonance[start];
                wideBandTympSinglePressure.Pressure = p;
                wideBandTympSinglePressure.Compliance226Hz = simulatedCompliance226[start];
                wideBandTympSinglePressure.Compliance678Hz = simulatedCompliance678[start];
                wideBandTympSinglePressure.Compliance800Hz = simulatedCompliance800[start];
                wideBandTympSinglePressure.Compliance1000Hz = simulatedCompliance1000[start];
                wideBandTympSinglePressure.ComplianceResonanceFrequency = simulatedComplianceResonance[start];

                // Each test uses a strict greater-than, so on ties the first pressure reached is
                // kept. The currentMax and tpp fields are not reset in this method, so they carry
                // over whatever values they held before the sweep.
                if (wideBandTympSinglePressure.Compliance226Hz > currentMax226)
                {
                    currentMax226 = wideBandTympSinglePressure.Compliance226Hz;
                    tpp226 = p;
                }

                if (wideBandTympSinglePressure.Compliance678Hz > currentMax678)
                {
                    currentMax678 = wideBandTympSinglePressure.Compliance678Hz;
                    tpp678 = p;
                }
                if (wideBandTympSinglePressure.Compliance800Hz > currentMax800)
                {
                    currentMax800 = wideBandTympSinglePressure.Compliance800Hz;
                    tpp800 = p;
                }
                if (wideBandTympSinglePressure.Compliance1000Hz > currentMax1000)
                {
                    currentMax1000 = wideBandTympSinglePressure.Compliance1000Hz;
                    tpp1000 = p;
                }
                if (wideBandTympSinglePressure.ComplianceResonanceFrequency > currentMaxRes)
                {
                    currentMaxRes = wideBandTympSinglePressure.ComplianceResonanceFrequency;
                    tppRes = p;
                }
                if (wideBandTympSinglePressure.Absorbance226_2k > currentMaxAbs)
                {
                    currentMaxAbs = wideBandTympSinglePressure.Absorbance226_2k;
                    tppAbs = p;
                }

                // A new array is built for each step because Absorbances keeps the reference.
                // Reusing one buffer would change data that earlier points have already published.
                // The copy takes columns 0 to 106 of row start.
                src = new double[107];

                for (j = 0; j < 107; j++)
                {
                    src[j] = simData[start, j];
                }

                // The frequency axis is recalculated at every step with 24 as the averaging
                // argument. Its first entry is then overwritten with 226.0, so the first point
                // reports 226 Hz.
                converter = new WideBandAbsorbanceAndFrequencyConverter();
                converter.CalculateFrequenciesForOctaveAveraging(24, out frq);

                frq[0] = 226.0;

                wideBandTympSinglePressure.Frequencies = frq;
                wideBandTympSinglePressure.Absorbances = src;

                // A false return marks the sweep as terminated and leaves the loop before the
                // point just built is published, which also skips the summary below. Otherwise the
                // timer is reset before publishing so that the next wait starts now.
                if (! WaitForNextMeasurement(isleep))
                {
                    terminated = true;
                    break;
                }
                else
                {
                    ResetStartTime();
                    if (NewMeasurement != null)
                    {
                        NewMeasurement(wideBandTympSinglePressure);
                    }
                }

                start = start + step;
            }

            // The summary values are constants and do not depend on the maxima tracked above. One
            // wbt3Dt object is refilled and raised five times, so a handler that stores the
            // reference ends up seeing the last set, the one for 123456.
            if (!terminated)
            {
                wbt3Dt.TympFrequency = 226;
                wbt3Dt.PeakPressure = -9;
                wbt3Dt.GradientVolume = 0.6;
                wbt3Dt.GradientPressure = 73;
                wbt3Dt.Compliance = 0.70;

                if (NewTympValues != null)
                {
                    NewTympValues(wbt3Dt);
                }

                wbt3Dt.TympFrequency = 678;
                wbt3Dt.PeakPressure = -3;
                wbt3Dt.GradientVolume = 0.7;
                wbt3Dt.GradientPressure = 55;
                wbt3Dt.Compliance = 2.4;

                if (NewTympValues != null)
                {
                    NewTympValues(wbt3Dt);
                }

                wbt3Dt.TympFrequency = 800;
                wbt3Dt.PeakPressure = -3;
                wbt3Dt.GradientVolume = 0.9;
                wbt3Dt.GradientPressure = 60;
                wbt3Dt.Compliance = 2.42;

                if (NewTympValues != null)
                {
                    NewTympValues(wbt3Dt);
                }

                wbt3Dt.TympFrequency = 1000;
                wbt3Dt.PeakPressure = 4;
                wbt3Dt.GradientVolume = 1.2;
                wbt3Dt.GradientPressure = 63;
                wbt3Dt.Compliance = 1.87;

                if (NewTympValues != null)
                {
                    NewTympValues(wbt3Dt);
                }

                wbt3Dt.TympFrequency = 123456;
                wbt3Dt.PeakPressure = 0;
                wbt3Dt.GradientVolume = 0.85;
                wbt3Dt.GradientPressure = 63;
                wbt3Dt.Compliance = 2.33;

                if (NewTympValues != null)
                {
                    NewTympValues(wbt3Dt);
                }

                if (NewWBTDataValues != null)
                {
                    // Only earVolume comes from state; 839 and -9 are fixed arguments.
                    NewWBTDataValues(839, earVolume, -9);  // only to display it on screen
                }
            }

            // Both normal completion and termination reach this point. running is cleared under a
            // lock on this instance before MeasurementEnded runs, so code that reacts to the end
            // already sees the measurement as stopped.
            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }

        public WbtViewingOption ViewingOption
        {
            get { return viewingOption; }
            set { viewingOption = value; }
        }

        public OctaveResolution OctaveResolution
        {
            get { return octResolution; }
            set { octResolution = value; }
        }

        public event ClearWideBandTympData ClearData;
        public event WideBandTymp3DtValueDelegate NewTympValues;
        public event WideBandTympanometryDataDelegate NewWBTDataValues;

        public Age ClientAge
        {
            get
            {
                return clientAge;
            }
            set
            {
                clientAge = value;
            }
        }

        public double StimulusLevel
        {
            get
            {
                return stimulusLevel;
            }
            set
            {
                stimulusLevel = value;
            }
        }

        public PostMeasurementPressureMode PostMeasurementpressureMode
        {
            get { return postPressureMode; }
            set { postPressureMode = value; }
        }

        public double PostMeasurementPressure
        {
            get { return postPressure; }
            set { postPressure = value; }
        }

        public bool SaveCurve
        {
            get { return saveCurve; }
            set { saveCurve = value; }
        }

        public event WideBandTympanometryRawClickDelegate NewRawClick;
        public event NewCalibrationClickData NewCalibrationClickData;

        public double MinPressureNormBox
        {
            get { return minNormPressure; }
            set { minNormPressure = value; }
        }
        public double MaxPressureNormBox
        {
            get { return maxNormPressure; }
            set { maxNormPressure = value; }
        }
        public double MinComplianceNormBox
        {
            get { return minNormCompliance; }
            set { minNormCompliance = value; }
        }
        public double MaxComplianceNormBox
        {
            get { return maxNormCompliance; }
            set { maxNormCompliance = value; }
        }

        public bool AutoStart
        {
            get { return autoRun; }
            set { autoRun = value; }
        }
    }
}
