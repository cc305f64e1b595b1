/*
 * Runs the electrode impedance check on the hardware as a measurement and reports each reading
 * through the NewImpedanceMeasured event. Start registers OnElectrodeImpCalib as the receiver for
 * the impedance event, then sends the test command with flag 1. Stop sends the same command with
 * flag 0. Each hardware event is decoded into three short values, which are passed to the
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.StandardCommunication;


namespace ZALNERO.Titan.Common.TitanHardware.ABRIS.Calibration
{
    internal class ElectrodeImpedanceTest : MeasurementBase, IElectrodeImpedanceTest
    {
        /// <summary>
        /// Backing field for the event; it is changed only through the lock-free accessors below.
        /// </summary>
        private NewImpedanceMeasuredDelegate newImpedanceMeasured;
        public ElectrodeImpedanceTest(IHardware hardware)
            : base(hardware)
        {
        }

        #region IElectrodeImpedanceTest Members

        public event NewImpedanceMeasuredDelegate NewImpedanceMeasured
        {
            add
            {
                NewImpedanceMeasuredDelegate originalValue;
                NewImpedanceMeasuredDelegate newValue;
                // Compare-and-swap loop: if another thread replaced the field between the read and
                // the exchange, CompareExchange returns a different value and the combine is
                // retried on the fresh delegate.
                do
                {
                    originalValue = newImpedanceMeasured;

                    newValue = (NewImpedanceMeasuredDelegate)Delegate.Combine(originalValue, value);
                } while (originalValue != System.Threading.Interlocked.CompareExchange(ref newImpedanceMeasured, newValue, originalValue));
        
            }
            remove
            {
                NewImpedanceMeasuredDelegate originalValue;
                NewImpedanceMeasuredDelegate newValue;
                do
                {
                    originalValue = newImpedanceMeasured;

                    // Uses the same retry scheme as add; removing a handler that is not subscribed
                    // leaves the delegate unchanged.
                    newValue = (NewImpedanceMeasuredDelegate)Delegate.Remove(originalValue, value);
                } while (originalValue != System.Threading.Interlocked.CompareExchange(ref newImpedanceMeasured, newValue, originalValue));

            }
        }



        #endregion

        #region MeasurementBase Overrides

        public override Type GetInterfaceType
        {
            get { return typeof (IElectrodeImpedanceTest); }
        }

        public override int MeasurementId
        {
            get { return 1074069506; }

        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // The receiver is registered before the start command is sent, so it is in place when
            // the hardware begins reporting.
            comm.SetEventReceiver((ushort)Events.ElectrodeImpCalib , OnElectrodeImpCalib);
            var param = new Parameters();

            param.Write((short) 1);
            comm.SendCommand((ushort)Command.TestElectrodeImp , ref param);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The off command is sent only while the base class's running flag is set and the link
            // is still connected.
            if (running && comm.Connected) {
                var param = new Parameters();

                param.Write(( short ) 0);
                comm.SendCommand((ushort)Command.TestElectrodeImp, ref  param);

            }      
        }

        /// <summary>
        /// Readings arrive through the event receiver instead, and calling this throws.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public override bool GetFeatureSupported(string name)
        {
            // Reports no optional feature for any name.
            return false;
        }

        #endregion

        private void OnElectrodeImpCalib(ushort command, Parameters parameters, Stream stream, int length)
        {
            // Reads three shorts in this order: the active electrodes number, then the two
            // reference impedances.
            var activeElectrodesNumber = parameters.Read<short>();
            var ref1Impedance = parameters.Read<short>();
            var ref2impedance = parameters.Read<short>();

            if (newImpedanceMeasured != null) {
                newImpedanceMeasured(activeElectrodesNumber, ref1Impedance, ref2impedance);
            }

        }

    }
}
