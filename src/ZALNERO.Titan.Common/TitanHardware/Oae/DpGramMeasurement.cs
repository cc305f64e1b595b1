/*
 * Drives a DP-gram run on the device. Callers queue test points with AddMeasurePoint before
 * calling Start, because Start sends only the points already in the list. Start registers the
 * event receivers, sends one SetDPGramTestPoint command per point, and then sends SetDPGramTest
 * with the settings shared by the whole sequence. The device answers through events: the start
 * event raises the begin notification, and test-point events fill in the FFT bins of the point
 * with the matching F2. The done event marks the run finished, removes the receivers and raises
 * the end notification with the reported status.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    internal class DpGramMeasurement : DpCommonMeasurement, IDpGramMeasurement
    {

        #region Constructor
        public DpGramMeasurement(IHardware hardware)
            : base(hardware)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// AddMeasurePoints
        /// </summary>
        /// <param name="point"></param>
        public void AddMeasurePoint(DPGramPoint point)
        {
            // Per-point values come from the DP-gram point. The test-point time, reliability and
            // F2/F1 ratio are copied from the measurement's settings at the time of the call, so
            // later changes to them do not reach points already queued. The list count at call
            // time decides the sequence flag: the first point opens a new sequence and each later
            // one is added to it.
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
                TestSequence = (ExecutionPoints.Count > 0) ? ExecutionPoint.Sequence.AddPoint : ExecutionPoint.Sequence.NewSequence,
                PointType = ExecutionPoint.Type.DPGram
            };
            ExecutionPoints.Add(ep);
        }
        #endregion

        #region Titan Event Handlers

        private void DPGramStartEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            InvokeBeginMeasurement();
        }

        private static void DPGramResultsEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
        }

        private void DPGramDoneEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            // Rewinds the reader so the status is read from the first field, whatever reads were
            // made on this object before.
            parameters.ResetPosition();
            int status = parameters.ReadInt16();

            // State is updated and the receivers removed before the end notification, so its
            // handlers see a finished measurement.
            running = false;
            HasRun = true;

            if (standardCommunication != null)
                UnsubscribeEvents(standardCommunication);

            InvokeEndMeasurement((TestStatusType)status);
        }

        private void SetDPGramTestPointEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();

            // Five Int16 fields arrive in this order: F2, DP bin, F1 bin, F2 bin, and bin width in
            // thousandths.
            var f2 = parameters.ReadInt16();
            var dpBin = parameters.ReadInt16();
            var f1Bin = parameters.ReadInt16();
            var f2Bin = parameters.ReadInt16();
            var binWidth = parameters.ReadInt16();

            // Points are matched by F2. An event for an F2 that is not in the list is ignored, and
            // if two points share an F2, only the first one found is updated.
            ExecutionPoint ep = ExecutionPoints.Find(p => p.F2 == f2);
            if (ep == null) return;

            ep.DpBin = dpBin;
            ep.F1Bin = f1Bin;
            ep.F2Bin = f2Bin;
            // Dividing by 1000f avoids integer division, so a reported 5383 becomes a bin width of
            // about 5.383.
            ep.BinWidth = binWidth / 1000f;
        }
        #endregion

        #region IMeasurement Members

        /// <summary>
        /// Measurement id
        /// </summary>
        public override int MeasurementId
        {
            get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.DpGram; }
        }

        /// <summary>
        /// Returns the Interface for the IMeasurement
        /// </summary>
        public override Type GetInterfaceType
        {
            get { return typeof(IDpGramMeasurement); }
        }

        /// <summary>
        /// Start the measurement
        /// </summary>
        /// <param name="comm"></param>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            base.Start(comm, commandLogMode);

            // RECEPTION EVENTS
            TitanHardware.SetEventReceiver(comm, Events.DPGramStart, DPGramStartEvent);
            TitanHardware.SetEventReceiver(comm, Events.DPGramResults, DPGramResultsEvent); // empty
            TitanHardware.SetEventReceiver(comm, Events.DPGramDone, DPGramDoneEvent);
            TitanHardware.SetEventReceiver(comm, Events.SetDPGramTestPoint, SetDPGramTestPointEvent);
            TitanHardware.SetEventReceiver(comm, Events.CompressedDPGramSpectrum, CompressedDPSpectrumEvent);


            // Points are sent one command each, in list order, after all receivers are set, so
            // replies from the device already have handlers.
            foreach (var p in ExecutionPoints)
            {
                Parameters param = p.GetParameters();
                TitanHardware.SendCommand(comm, Command.SetDPGramTestPoint, ref param);
            }

            // Sequence settings go after the points. Their field order and widths make up the
            // SetDPGramTest layout.
            Parameters par = new Parameters();
            par.Write((Int16) L1);  // L1 is common for the sequence
            // When rejection is switched off, 127 is sent; otherwise the configured level is sent
            // as a signed byte.
            par.Write((sbyte)(RejectionLevelOff ? 127 : RejectionLevel));
            par.Write((sbyte) L1L2Relation);
            // The F2/F1 ratio is sent as hundredths in one byte, and the cast drops any fraction
            // left after multiplying by 100.
            par.Write((byte)(F2F1Ratio*100));
            par.Write((byte) Tolerance);
            par.Write((UInt16) MaxTestTime);
            // The point count is cast to a byte, so it matches the list only for up to 255 points.
            par.Write((byte) ExecutionPoints.Count);
            par.Write((byte) MinNumberOfPassedTestPoints);
            par.Write((byte) (UseSimpleView ? 1 : 0));
            par.Write((byte) (UseDualView ? 1 : 0));
            par.Write((byte) (RunInLoops ? 1 : 0));
            par.Write((byte) (RunDescending ? 1 : 0));
            par.Write((byte) 1);
            par.Write((byte) (UsePeakPressure ? 1 : 0));
            par.Write((byte) StopCondition);
            par.Write((byte) (EnablePassRefer ? 1 : 0));
            par.Write((Int16)PeakPressure); 
            par.Write((Int16) StartMode.Manual);

            TitanHardware.SendCommand(comm, Command.SetDPGramTest, ref par);
        }

        /// <summary>
        /// Unsubscribe events
        /// </summary>
        /// <param name="comm"></param>
        protected override void UnsubscribeEvents(IStandardCommunication comm)
        {
            // unset the events
            base.UnsubscribeEvents(comm);

            // Removes the same five events that Start set, after the base unsubscribe call.
            TitanHardware.RemoveEventReceiver(comm, Events.DPGramStart);
            TitanHardware.RemoveEventReceiver(comm, Events.DPGramResults);
            TitanHardware.RemoveEventReceiver(comm, Events.DPGramDone);
            TitanHardware.RemoveEventReceiver(comm, Events.SetDPGramTestPoint);
            TitanHardware.RemoveEventReceiver(comm, Events.CompressedDPGramSpectrum);
        }
        #endregion


        #region Not implemented
        public bool SimulationPass // niet implemented
        {
            get { return true; }
            set { }
        }

        event ZenveNo.GeneralHardware.EndMeasurementDelegate ZenveNo.GeneralHardware.IMeasurement.EndMeasurement
        {
            // Forwards handlers attached through the IMeasurement interface to EndMeasurement, so
            // both routes share one list of subscribers.
            add { EndMeasurement += value; }
            remove { EndMeasurement -= value; }
        }
        #endregion
    }
}
