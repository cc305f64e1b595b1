/*
 * Simulates a probe status monitor for simulated hardware. Once Start runs on connected hardware,
 * a background thread wakes about every 100 ms and, under the object lock, reports an Unknown
 * status, on its first pass also ProbeTipInEar, then a pair of synthetic spectra. Start, Stop and
 * the thread share the started flag, guarded by lock(this), and Stop joins the thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    using ProbeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus;

    internal sealed class ProbeStatusMonitor : ZenveNo.GeneralHardware.Auxiliary.IProbeStatusMonitor
    {
	    /// <summary>
	    /// Set by the monitor thread on its first pass and never reset by Stop, so ProbeTipInEar is
	    /// raised once per object, not once per Start.
	    /// </summary>
	    volatile bool probeConnected;

	    volatile bool started;
	    volatile Thread monitorThread;

	    private readonly SimulatedHardware hardware;

	    public ProbeStatusMonitor(SimulatedHardware hardware)
	    {
	        this.hardware = hardware;
		    started = false;
		    probeConnected = false;
		    Type = ZenveNo.GeneralHardware.Auxiliary.ProbeStatusType.Standard;
	    }

	    public double Level { get; set; }

	    public ProbeStatus ProbeStatus { get; private set; }

	    private event ProbeStatusDelegate probeStatusEvent;

        public event ProbeStatusDelegate ProbeStatusEvent
        {
            add
            {
                // Adding a delegate already in the invocation list is ignored, so each handler
                // gets one call per status.
                if (probeStatusEvent == null || !ContainsDelegate(probeStatusEvent.GetInvocationList(), value))
                    probeStatusEvent += value;
            }

            remove
            {
                probeStatusEvent -= value;
            }
        }

        private static bool ContainsDelegate(IEnumerable<Delegate> list, Delegate value)
        {
            return list.Contains(value);
        }

	    public bool IsRunning { get; private set; }

	    public void Start()
	    {
		    if (!hardware.Connected)
                throw new HardwareNotConnectedException();

		    // Checking and setting started under the lock means concurrent Start calls create only
		    // one thread.
		    lock (this)
		    {
			    if (started)
				    return;

			    started = true;
		    }
		    IsRunning = true;
            monitorThread = new Thread(MonitorThread) { Name = "Probe Status Monitor thread" };
			monitorThread.Start();
	    }

	    public void Stop()
	    {
		    lock (this)
		    {
			    started = false;
		    }
		    IsRunning = false;
		    // Join runs outside the lock because the monitor thread takes the same lock on each
		    // pass; holding it here would block that thread.
		    if (monitorThread != null)
			    monitorThread.Join();
	    }

	    public ZenveNo.GeneralHardware.Auxiliary.ProbeStatusType Type { get; set; }

	    private void MonitorThread()
	    {
		    while (started)
		    {
			    lock (this)
			    {
				    // Stop may clear started between the loop test and taking the lock, so this
				    // check keeps events from firing after Stop has set the flag.
				    if (!started)
					    break;

				    InvokeProbeStatus(ProbeStatus.Unknown);
				
				    if (!probeConnected)
				    {
					    probeConnected = true;
					    InvokeProbeStatus(ProbeStatus.ProbeTipInEar);
				    }

				    InvokeProbeDataReady();
			    }

			    Thread.Sleep(100);
		    }

		    monitorThread = null;
	    }

	    public event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent;

	    public bool ProbeConnected
	    {
		    get
		    {
			    return true;
		    }
	    }

	    public bool ShoulderBoxConnected
	    {
            get
            {
                return true;
            }
	    }

        public ShoulderBoxStatus ShoulderBoxStatus
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

	    public int Frequency { get; set; }

        public event ProbeDataReadyDelegate ProbeDataReady;

	    /// <summary>
	    /// The probe check spectra as the device sends them, 512 bins a channel in dB SPL: here a
	    /// probe in an ear canal (about 60 dB SPL with the canal's resonance near 3 kHz).
	    /// </summary>
	    private void InvokeProbeDataReady()
	    {
		    // With no subscribers the arrays are not built.
		    if (ProbeDataReady == null)
			    return;

		    var channel1 = new double[512];
		    var channel2 = new double[512];
		    for (int i = 0; i < 512; i++)
		    {
			    // Bin i sits at i × 22050 / 1024 Hz, so bin 139 is about 2993 Hz.
			    double frequency = i * 22050.0 / 1024;
			    // At 3000 Hz this gives 60 + 8 − 3 = 65 dB, at 0 Hz about 60.15 dB; channel 2 is 4
			    // dB lower.
			    channel1[i] = 60 + 8 * Math.Exp(-Math.Pow((frequency - 3000) / 1500, 2)) - frequency / 1000;
			    channel2[i] = channel1[i] - 4;
		    }
		    ProbeDataReady(channel1, channel2);
	    }

	    private void InvokeProbeStatus(ProbeStatus status)
	    {
		    // Set before raising so handlers reading ProbeStatus see the new value; they run on
		    // the monitor thread while it holds the lock.
		    ProbeStatus = status;

		    if (probeStatusEvent != null)
			    probeStatusEvent(status);
	    }
    }
}
