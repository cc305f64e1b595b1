using System;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.Simulation.WBT
{
    internal partial class WideBandTympMeasurement : MeasurementBase, IWideBandTympMeasurement
    {
        private WideBandTympFrequency tympFrequency;
        private PostMeasurementPressureMode postPressureMode;
        private double postPressure;
        private bool saveCurve, autoRun;

        #region IWideBandTympMeasurement Members
        /// <summary>
        /// Peak pressure per probe frequency (226, 678, 800 and 1000 Hz), plus the resonance and
        /// absorbance curves, each stored in its own field.
        /// </summary>
        private double tpp226, tpp678, tpp800, tpp1000, tppRes, tppAbs;
        /// <summary>
        /// Running maximum for each of the same six curves, kept in the same order as the peak
        /// pressure fields above.
        /// </summary>
        private double currentMax226, currentMax678, currentMax800, currentMax1000, currentMaxRes, currentMaxAbs;
        /// <summary>
        /// Callbacks that deliver results, ear volume, clearing, calibration and raw click data to
        /// the caller.
        /// </summary>
        private NewWideBandTympMeasurementDelegate newMeasurementResult;
        private TympEarVolumeDelegate tympEarVolume;
        private ClearWideBandTympData clearWideBandData;
        private WideBandTymp3DtValueDelegate tymp3DtValue;
        private WideBandTympanometryDataDelegate tympanometryData;
        private WideBandTympanometryRawClickDelegate tympanometryRawClick;
        private NewCalibrationClickData calibrationClick;
        #endregion // IWideBandTympMeasurement Members

        #region Simulation data

        /// <summary>
        /// Pressure of each row of the tables (daPa), from high to low, as DoMeasurement walks
        /// them.
        /// </summary>
        private readonly double[] pressures;

        /// <summary>
        /// Per pressure: the admittance (ml) and phase (degrees) at each probe tone and at the
        /// resonance frequency, and the absorbance averaged from 226 Hz to 2 kHz.
        /// </summary>
        private readonly double[] simulatedCompliance226, simulatedCompliance678, simulatedCompliance800, simulatedCompliance1000, simulatedComplianceResonance;
        private readonly double[] simulatedPhase226, simulatedPhase678, simulatedPhase800, simulatedPhase1000, simulatedPhaseResonance;
        private readonly double[] simulatedComplianceAverageTymp;

        /// <summary>
        /// Per pressure, the absorbance at each of the 107 bands of the 1/24 octave axis.
        /// </summary>
        private readonly double[,] simData;

        /// <summary>
        /// Ear canal volume of the simulated ear (ml).
        /// </summary>
        private readonly double earVolume = 1.05;

        private const double HighestPressure = 200;
        private const double LowestPressure = -400;
        private const double PressureStep = 10;

        /// <summary>
        /// Half width (daPa) of the admittance peaks and of the absorbance change with pressure.
        /// </summary>
        private const double PeakWidth = 60;
        private const double AbsorbanceWidth = 150;

        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Automatic;
        private double startPressure = HighestPressure;
        private double stopPressure = LowestPressure;
        private double pressureResolution;
        private WbtViewingOption viewingOption;
        private OctaveResolution octResolution = OctaveResolution.OctaveFraction24;
        private Age clientAge;
        private double stimulusLevel;
        private double minNormPressure, maxNormPressure, minNormCompliance, maxNormCompliance;

        #endregion

        /// <summary>
        /// Builds the tables of the simulated ear: at each probe tone the admittance rises from the
        /// ear canal volume to the peak that the results report (peak pressure and compensated
        /// admittance), with the phase turning at the peak; the absorbance falls away from the peak
        /// pressure, most at the low frequencies.
        /// </summary>
        public WideBandTympMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            int rows = (int)((HighestPressure - LowestPressure) / PressureStep) + 1;
            pressures = new double[rows];
            simulatedCompliance226 = new double[rows];
            simulatedCompliance678 = new double[rows];
            simulatedCompliance800 = new double[rows];
            simulatedCompliance1000 = new double[rows];
            simulatedComplianceResonance = new double[rows];
            simulatedPhase226 = new double[rows];
            simulatedPhase678 = new double[rows];
            simulatedPhase800 = new double[rows];
            simulatedPhase1000 = new double[rows];
            simulatedPhaseResonance = new double[rows];
            simulatedComplianceAverageTymp = new double[rows];

            double[] frequencies;
            new WideBandAbsorbanceAndFrequencyConverter().CalculateFrequenciesForOctaveAveraging(24, out frequencies);
            simData = new double[rows, frequencies.Length];

            for (int row = 0; row < rows; row++)
            {
                double p = HighestPressure - row * PressureStep;
                pressures[row] = p;

                // Peak pressures and compensated peak admittances of the results that DoMeasurement
                // reports for 226, 678, 800, 1000 Hz and the resonance frequency.
                simulatedCompliance226[row] = earVolume + 0.70 * Peak(p, -9);
                simulatedCompliance678[row] = earVolume * 3 + 2.40 * Peak(p, -3);
                simulatedCompliance800[row] = earVolume * 3.5 + 2.42 * Peak(p, -3);
                simulatedCompliance1000[row] = earVolume * 4.4 + 1.87 * Peak(p, 4);
                simulatedComplianceResonance[row] = earVolume * 3.7 + 2.33 * Peak(p, 0);
                simulatedPhase226[row] = 88 - 14 * Peak(p, -9);
                simulatedPhase678[row] = 85 - 40 * Peak(p, -3);
                simulatedPhase800[row] = 84 - 55 * Peak(p, -3);
                simulatedPhase1000[row] = 82 - 90 * Peak(p, 4);
                simulatedPhaseResonance[row] = 85 - 85 * Peak(p, 0);

                double pressureEffect = 1 / (1 + Math.Pow((p + 9) / AbsorbanceWidth, 2));
                double sum = 0;
                int count = 0;
                for (int band = 0; band < frequencies.Length; band++)
                {
                    double f = frequencies[band];
                    // Absorbance of the ear at its peak pressure: low at the low frequencies,
                    // highest between 2 and 4 kHz, falling off above.
                    double atPeak = 0.25 + 0.6 * Math.Exp(-Math.Pow(Math.Log(f / 3000, 2) / 1.6, 2));
                    // Pressure stiffens the middle ear, which takes absorbance away below 2 kHz.
                    double lowFrequencyShare = 1 / (1 + Math.Pow(f / 2000, 2));
                    double absorbance = atPeak * (1 - lowFrequencyShare * (1 - pressureEffect));
                    simData[row, band] = absorbance;
                    if (f <= 2000)
                    {
                        sum += absorbance;
                        count++;
                    }
                }
                simulatedComplianceAverageTymp[row] = count > 0 ? sum / count : 0;
            }
        }

        private static double Peak(double pressure, double peakPressure)
        {
            double x = (pressure - peakPressure) / PeakWidth;
            return 1 / (1 + x * x);
        }
    }
}
