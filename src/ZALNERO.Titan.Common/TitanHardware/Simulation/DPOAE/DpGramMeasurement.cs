/*
 * Builds a simulated DP-gram test plan. Each AddMeasurePoint call turns one DPGramPoint into an
 * ExecutionPoint and appends it to the inherited ExecutionPoints list. Frequency, noise, level and
 * stability come from the point. Test time, reliability and the F2/F1 ratio are read from the
 * shared DpCommonMeasurement settings at the moment of the call, so those settings should be set
 * before points are added.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZALNERO.Titan.Common.TitanHardware.Oae;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.DPOAE
{
    /// <summary>
    /// Simulated DP-gram measurement that turns each requested DPGramPoint into an ExecutionPoint
    /// plan entry.
    /// </summary>
    class DpGramMeasurement : DpCommonMeasurement, IDpGramMeasurement
    {
        public DpGramMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        public void AddMeasurePoint(DPGramPoint point)
        {
            // Only the first point opens a new sequence, and later points are added to it. F1 is
            // F2 / F2F1Ratio and the distortion product is 2·F1 − F2; each is divided by the bin
            // width and truncated by the int cast. Example: F2 2000 with ratio 1.22 gives F1 ≈
            // 1639.3 and DP ≈ 1278.7 before binning.
            ExecutionPoint ep = new ExecutionPoint
                {
                    Guid = point.FrequencyGuid,
                    F2 = point.F2,
                    Mandatory = point.Mandatory,
                    MaximumResidualNoise = point.ResidualNoise,
                    MaximumTestPointTime = MaxTestPointTime,
                    MinimumLevel = point.MinimumLevel,
                    ReliabilityPercentage = Reliability,
                    F2F1Ratio = F2F1Ratio,
                    SignalNoiseRelation = point.SignalNoiseRelation,
                    Stability = point.Stability,
                    TestSequence = (ExecutionPoints.Count > 0 ? ExecutionPoint.Sequence.AddPoint : ExecutionPoint.Sequence.NewSequence),
                    PointType = ExecutionPoint.Type.DPGram,
                    DpBin = (int)((2.0f * (point.F2 / F2F1Ratio) - point.F2) / FftBins.BIN_RESOLUTION),
                    F1Bin = (int)(point.F2 / F2F1Ratio / FftBins.BIN_RESOLUTION),
                    F2Bin = (int)(point.F2 / FftBins.BIN_RESOLUTION),
                    BinWidth = FftBins.BIN_RESOLUTION
                };
            ExecutionPoints.Add(ep);
        }
        #region Implementación de IDpGramMeasurement

        public override int MeasurementId { get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.DpGram; } }
        public override Type GetInterfaceType { get { return typeof(IDpGramMeasurement); } }

        /// <summary>
        /// Both get and set go straight to the inherited flag.
        /// </summary>
        public bool SimulationPass
        {
            get { return base.SimulationPass; }
            set { base.SimulationPass = value; }
        }

        #endregion
    }
}
