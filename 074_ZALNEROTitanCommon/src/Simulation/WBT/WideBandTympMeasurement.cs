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
    }
}
