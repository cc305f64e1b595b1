/*
 * Builds a simulated DP input/output test plan. Each AddMeasurePoint call appends one
 * ExecutionPoint for a DPIoPoint, and only L1 and the per-point criteria change from point to
 * point. F2, the F2/F1 ratio, minimum level, test time and reliability come from the
 * DpCommonMeasurement settings, so points added under the same settings share the same three bins.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;
using ZALNERO.Titan.Common.TitanHardware.Oae;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.DPOAE
{
    /// <summary>
    /// Simulated DP input/output measurement; points vary in level (L1) at one shared F2.
    /// </summary>
    class DpIoMeasurement : DpCommonMeasurement, IDpIoMeasurement
    {
        public DpIoMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        public void AddMeasurePoint(DPIoPoint point)
        {
            // F2 is read from the shared setting at each call, so changing it between calls gives
            // earlier and later points different bins. The first point starts a new sequence and
            // the rest are added to it.
            ExecutionPoint ep = new ExecutionPoint
            {
                Guid = point.LevelGuid,
                L1 = point.L1,
                Mandatory = point.Mandatory,
                MaximumResidualNoise = point.ResidualNoise,
                MaximumTestPointTime = MaxTestPointTime,
                MinimumLevel = MinimumLevel,
                ReliabilityPercentage = Reliability,
                SignalNoiseRelation = point.SignalNoiseRelation,
                Stability = point.Stability,
                TestSequence = (ExecutionPoints.Count > 0 ? ExecutionPoint.Sequence.AddPoint : ExecutionPoint.Sequence.NewSequence),
                PointType = ExecutionPoint.Type.DPIO,
                DpBin = (int)((2.0f * (F2 / F2F1Ratio) - F2) / FftBins.BIN_RESOLUTION),
                F1Bin = (int)(F2 / F2F1Ratio / FftBins.BIN_RESOLUTION),
                F2Bin = (int)(F2 / FftBins.BIN_RESOLUTION),
                BinWidth = FftBins.BIN_RESOLUTION
            };
            ExecutionPoints.Add(ep);
        }
        #region Implementación de IDpIoMeasurement

        public override int MeasurementId { get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.DpIo; } }
        public override Type GetInterfaceType { get { return typeof(IDpIoMeasurement); } }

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
