/*
 * Abstract base for probe checks, built on MeasurementBase. It exposes four events whose add
 * accessors skip a handler that is already subscribed, so subscribing the same handler twice
 * leaves one entry and a single unsubscribe removes it. Start records the probe check type and
 * sets firstRun, and OnRawProbeDataReady clears that flag on its first call after Start.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.StandardCommunication;
using System.Collections.Concurrent;


namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    internal abstract class ProbeCheckEngine : MeasurementBase
    {
        private bool firstRun;

        #region Delegates

        public delegate void EndPostProbeCheckDelegate();
        public delegate void EndPreProbeCheckDelegate();
        public delegate void EndProbeCheckDelegate();

        #endregion

        #region Events

        /// <summary>
        /// Backing fields for the events below; each one is null while nothing is subscribed.
        /// </summary>
        private ProbeDataReadyDelegate probeDataReady;
        private EndPreProbeCheckDelegate endPreProbeCheck;
        private EndPostProbeCheckDelegate endPostProbeCheck;
        private EndProbeCheckDelegate endProbeCheck;


        public event ProbeDataReadyDelegate ProbeDataReady
        {
            // The same add pattern repeats for all four events. The first handler is stored as it
            // is, and later ones are combined only if ContainsDelegate finds no equal delegate in
            // the current invocation list.
            add
            {
                if (probeDataReady == null)
                    probeDataReady = value;
                else
                {
                    if (!ContainsDelegate(probeDataReady.GetInvocationList(), value))
                        probeDataReady = (ProbeDataReadyDelegate) Delegate.Combine(probeDataReady, value);
                }
            }

            remove
            {
                // Delegate.Remove returns the list unchanged when the handler is absent, and null
                // when the last handler goes. Null is the empty state the add accessor tests for.
                probeDataReady = (ProbeDataReadyDelegate) Delegate.Remove(probeDataReady, value);
            }
        }

        public event EndPreProbeCheckDelegate EndPreProbeCheck
        {
            add
            {
                if (endPreProbeCheck == null)
                    endPreProbeCheck = value;
                else
                {
                    if (!ContainsDelegate(endPreProbeCheck.GetInvocationList(), value))
                        endPreProbeCheck = (EndPreProbeCheckDelegate)Delegate.Combine(endPreProbeCheck, value);
                }
            }

            remove
            {
                endPreProbeCheck = (EndPreProbeCheckDelegate)Delegate.Remove(endPreProbeCheck, value);
            }
        }

        public event EndPostProbeCheckDelegate EndPostProbeCheck
        {
            add
            {
                if (endPostProbeCheck == null)
                    endPostProbeCheck = value;
                else
                {
                    if (!ContainsDelegate(endPostProbeCheck.GetInvocationList(), value))
                        endPostProbeCheck = (EndPostProbeCheckDelegate)Delegate.Combine(endPostProbeCheck, value);
                }
            }

            remove
            {
                endPostProbeCheck = (EndPostProbeCheckDelegate)Delegate.Remove(endPostProbeCheck, value);
            }
        }

        public event EndProbeCheckDelegate EndProbeCheck
        {
            add
            {
                if (endProbeCheck == null)
                    endProbeCheck = value;
                else
                {
                    if (!ContainsDelegate(endProbeCheck.GetInvocationList(), value))
                        endProbeCheck = (EndProbeCheckDelegate)Delegate.Combine(endProbeCheck, value);
                }
            }

            remove
            {
                endProbeCheck = (EndProbeCheckDelegate)Delegate.Remove(endProbeCheck, value);
            }
        }

        /// <summary>
        /// Linear search with Delegate.Equals, which for single-cast delegates compares target and
        /// method.
        /// </summary>
        private static bool ContainsDelegate(IEnumerable<Delegate> list, Delegate value)
        {

            foreach (Delegate _del in list)
            {
                if (_del.Equals(value))
                    return true;
            }

            return false;
        }


        #endregion

        #region Constructor/Destructor

        public ProbeCheckEngine(IHardware hardware)
            : base(hardware)
        {
        }

        #endregion

        #region Event Handling/Invoking Methods

        private void OnRawProbeDataReady()
        {
            // firstRun is true only between Start and the first call here, which lets that first
            // call be told apart from later ones.
            if (firstRun)
            {
            // for the first call of OnRawProbeDataReady
                firstRun = false;
            }
        }

        #endregion

        #region Private methods

        private void Listen()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets firstRun so that the next raw probe data call after this Start counts as the first
        /// again. The probe check type is kept in a field for the run.
        /// </summary>
        public void Start(ProbeCheckType inProbeCheckType)
        {
            probeCheckType = inProbeCheckType;

            firstRun = true;
        }

        #endregion

        private ProbeCheckType probeCheckType;
    }
}
