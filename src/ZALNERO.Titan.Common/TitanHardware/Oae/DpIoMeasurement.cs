/*
 * Drives a DP I/O run, the level-series counterpart of the DP-gram measurement. Each queued point
 * carries a stimulus level L1, while one F2 frequency is shared by the whole sequence. Start
 * registers receivers for the DPIO events, sends one SetDPIOTestPoint command per point, and then
 * sends SetDPIOTest with the sequence settings. Device events then report the start, the FFT bins
 * of the point with the matching L1, and completion with a status. After completion the receivers
 * are removed and the end notification is raised.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    internal class DpIoMeasurement : DpCommonMeasurement, IDpIoMeasurement
    {

        #region Constructor
        public DpIoMeasurement(IHardware hardware)
            : base(hardware)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// AddMeasurePoints
        /// </summary>
        /// <param name="point"></param>
        public void AddMeasurePoint(DPIoPoint point)
        {
            // Unlike DP-gram points, the minimum level comes from the measurement rather than the
            // point, and no F2/F1 ratio is set. PointType DPIO makes GetParameters write L1 as the
            // first field. The first queued point opens a new sequence and later ones join it.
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
                TestSequence = (ExecutionPoints.Count > 0) ? ExecutionPoint.Sequence.AddPoint : ExecutionPoint.Sequence.NewSequence,
                PointType = ExecutionPoint.Type.DPIO
            };
            ExecutionPoints.Add(ep);
        }
        #endregion

        #region Titan Event Handlers

        private void DPIOStartEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            InvokeBeginMeasurement();
        }

        private static void DPIOResultsEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
        }

        private void DPIODoneEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            // Rewinds the reader so the status is taken from the first field.
            parameters.ResetPosition();
            int status = parameters.ReadInt16();

            // Running state is cleared and receivers are removed before listeners of the end
            // notification run.
            running = false;
            HasRun = true;

            if (standardCommunication != null)
                UnsubscribeEvents(standardCommunication);

            InvokeEndMeasurement((TestStatusType)status);
        }

        private void SetDPIOTestPointEvent(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();

            // Fields arrive as Int16 values in this order: L1, DP bin, F1 bin, F2 bin, and bin
            // width in thousandths.
            var l1 = parameters.ReadInt16();
            var dpBin = parameters.ReadInt16();
            var f1Bin = parameters.ReadInt16();
            var f2Bin = parameters.ReadInt16();
            var binWidth = parameters.ReadInt16();

            // Matching is by level. Events for an unknown L1 are dropped, and when two points
            // share a level only the first is updated.
            ExecutionPoint ep = ExecutionPoints.Find(p => p.L1 == l1);
            if (ep == null) return;

            ep.DpBin = dpBin;
            ep.F1Bin = f1Bin;
            ep.F2Bin = f2Bin;
            // For example, a reported 5383 becomes 5.383.
            ep.BinWidth = binWidth / 1000f;
        }
        #endregion

        #region IMeasurement Members

        /// <summary>
        /// Measurement id
        /// </summary>
        public override int MeasurementId
        {
            get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.DpIo; }
        }

        /// <summary>
        /// Returns the Interface for the IMeasurement
        /// </summary>
        public override Type GetInterfaceType
        {
            get { return typeof(IDpIoMeasurement); }
        }

        /// <summary>
        /// Start the measurement
        /// </summary>
        /// <param name="comm"></param>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            base.Start(comm, commandLogMode);

            // RECEPTION EVENTS
            TitanHardware.SetEventReceiver(comm, Events.DPIOStart, DPIOStartEvent);
            TitanHardware.SetEventReceiver(comm, Events.DPIOResults, DPIOResultsEvent); // empty
            TitanHardware.SetEventReceiver(comm, Events.DPIODone, DPIODoneEvent);
            TitanHardware.SetEventReceiver(comm, Events.SetDPIOTestPoint, SetDPIOTestPointEvent);
            TitanHardware.SetEventReceiver(comm, Events.CompressedDPIOSpectrum, CompressedDPSpectrumEvent);

            // Points are sent in list order, after the receivers are set, so replies find their
            // handlers.
            foreach (var p in ExecutionPoints)
            {
                Parameters param = p.GetParameters();
                TitanHardware.SendCommand(comm, Command.SetDPIOTestPoint, ref param);
            }

            // This block has the same field layout as the DP-gram sequence command, except that
            // the shared F2 takes the place of L1.
            Parameters par = new Parameters();
            par.Write((Int16)F2);  // F2 is common for the sequence
            // 127 stands for rejection switched off.
            par.Write((sbyte)(RejectionLevelOff ? 127 : RejectionLevel));
            par.Write((sbyte)L1L2Relation);
            par.Write((byte)(F2F1Ratio*100));
            par.Write((byte)Tolerance);
            par.Write((UInt16)MaxTestTime);
            // Cast to a byte, so the count matches the list only for up to 255 points.
            par.Write((byte)ExecutionPoints.Count);
            par.Write((byte)MinNumberOfPassedTestPoints);
            par.Write((byte)(UseSimpleView ? 1 : 0));
            par.Write((byte)(UseDualView ? 1 : 0));
            par.Write((byte)(RunInLoops ? 1 : 0));
            par.Write((byte)(RunDescending ? 1 : 0));
            par.Write((byte)1);
            par.Write((byte)(UsePeakPressure ? 1 : 0));
            par.Write((byte)StopCondition);
            par.Write((byte)(EnablePassRefer ? 1 : 0));
            par.Write((Int16)PeakPressure); 
            par.Write((Int16)StartMode.Manual);

            TitanHardware.SendCommand(comm, Command.SetDPIOTest, ref par);
        }

        /// <summary>
        /// Unsubscribe events
        /// </summary>
        /// <param name="comm"></param>
        protected override void UnsubscribeEvents(IStandardCommunication comm)
        {
            // unset the events
            base.UnsubscribeEvents(comm);

            // Removes the five events registered in Start.
            TitanHardware.RemoveEventReceiver(comm, Events.DPIOStart);
            TitanHardware.RemoveEventReceiver(comm, Events.DPIOResults);
            TitanHardware.RemoveEventReceiver(comm, Events.DPIODone);
            TitanHardware.RemoveEventReceiver(comm, Events.SetDPIOTestPoint);
            TitanHardware.RemoveEventReceiver(comm, Events.CompressedDPIOSpectrum);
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
            // Handlers attached through IMeasurement end up on the same EndMeasurement event.
            add { EndMeasurement += value; }
            remove { EndMeasurement -= value; }
        }

        #endregion

       
    }
}
