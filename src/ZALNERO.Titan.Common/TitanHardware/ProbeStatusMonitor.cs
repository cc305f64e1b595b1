/*
 * Tracks the probe and shoulder box of the Titan device and reports their state through events.
 * Start registers handlers for two device event codes and for shoulder-box changes, then
 * SendStartCommand queries the probe. If a probe is present, it starts either the standard status
 * stream, using Frequency and Level, or the bulk probe check, as chosen by Type. Device status
 * codes pass through InvokeProbeStatus, which stores the latest status and clears probeConnected
 * on NotConnected. Bulk results are decoded into a spectrum and raised as ProbeDataReady. Stop
 * removes the handlers and sends the matching stop command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.StandardCommunication;
using AuxiliaryProbeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus;
using TitanProbeStatus = ZALNERO.Titan.Common.TitanHardware.ProbeStatus;

namespace ZALNERO.Titan.Common.TitanHardware
{
  internal sealed class ProbeStatusMonitor : IProbeStatusMonitor
  {
    /// <summary>
    /// Device event code handled by Event_ProbeStatus.
    /// </summary>
    private const ushort ProbeEventCommand = 5120;

    /// <summary>
    /// Device event code handled by ProbeCheckBulkEvent.
    /// </summary>
    private const ushort ProbeTestResultCommand = 38400;

    private const ushort GetProbeStatusCommand = 1871;

    private const ushort StartProbeStatusCommand = 1792;

    private const ushort StartProbeCheckCommand = 1600;

    private readonly TitanHardware hardware;

    private readonly IProbeShoulderBoxStatus probeShoulderBoxStatus;

    /// <summary>
    /// Set by Start, cleared by Stop and cleared by SendStartCommand when no probe is found.
    /// </summary>
    private volatile bool started;

    private bool probeConnected;

    private ShoulderBoxStatus shoulderBoxStatus;

    /// <summary>
    /// Starts as an empty lambda so it is not null at construction; removing every handler can make
    /// it null, which is why the null checks remain.
    /// </summary>
    private ProbeStatusDelegate probeStatusEvent = status => { };

    /// <summary>
    /// A handler already in the invocation list is not added again, so subscribing twice still
    /// gives one call per status.
    /// </summary>
    public event ProbeStatusDelegate ProbeStatusEvent
    {
      add
      {
        if (probeStatusEvent == null || !ContainsDelegate(probeStatusEvent.GetInvocationList(), value))
        {
          probeStatusEvent += value;
        }
      }
      remove { probeStatusEvent -= value; }
    }

    public event ProbeDataReadyDelegate ProbeDataReady;

    public event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent;

    public bool IsRunning { get; private set; }

    public ProbeStatusType Type { get; set; }

    public ProbeStatusMonitor(TitanHardware hardware)
    {
      this.hardware = hardware;
      probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
      started = false;
      Type = ProbeStatusType.Standard;
      Frequency = 226;
      Level = 85.0;
    }

    public bool ProbeConnected
    {
      get { return probeConnected; }
    }

    public bool ShoulderBoxConnected
    {
      get { return !(shoulderBoxStatus == ShoulderBoxStatus.Disconnected); }
    }

    public ShoulderBoxStatus ShoulderBoxStatus
    {
      get { return shoulderBoxStatus; }
    }

    public int Frequency { get; set; }

    public double Level { get; set; }

    public AuxiliaryProbeStatus ProbeStatus { get; private set; }

    public void Connect()
    {
    }

    /// <summary>
    /// Rewinds the stream and reads up to 512 shorts into channel 1, stopping early at end of
    /// stream and leaving the remaining slots 0; channel 2 is always all zeros.
    /// </summary>
    private void ProbeCheckBulkEvent(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      var ch1Fft = new double[512];
      var ch2Fft = new double[512];
      data.Seek(0L, SeekOrigin.Begin);
      var binaryReader = new BinaryReader(data);
      for (var i = 0; i < 512; i++)
      {
        try
        {
          var value = binaryReader.ReadInt16();
          // Values are in tenths, so 123 becomes 12.3.
          ch1Fft[i] = value/10f;
        }
        catch (EndOfStreamException)
        {
          break;
        }
      }

      InvokeProbeDataReady(ch1Fft, ch2Fft);
    }

    private static bool ContainsDelegate(IEnumerable<Delegate> list, Delegate value)
    {
      return list.Contains(value);
    }

    /// <summary>
    /// When started is true but IsRunning is false, no start is sent; Event_ProbeShoulderBoxStatus
    /// retries once the probe reports on.
    /// </summary>
    public void Start()
    {
      hardware.Communication.SetEventReceiver(ProbeEventCommand, Event_ProbeStatus);
      hardware.Communication.SetEventReceiver(ProbeTestResultCommand, ProbeCheckBulkEvent);
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += Event_ProbeShoulderBoxStatus;
      if (started && !IsRunning)
      {
        return;
      }

      SendStartCommand();
      // Set even when SendStartCommand found no probe and cleared started, which leaves the
      // started-but-not-running state used for the retry.
      started = true;
    }

    public void Stop()
    {
      hardware.Communication.RemoveEventReceiver(ProbeEventCommand);
      hardware.Communication.RemoveEventReceiver(ProbeTestResultCommand);
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Event_ProbeShoulderBoxStatus;
      if (!started)
      {
        return;
      }

      SendStopCommand();
      started = false;
    }

    /// <summary>
    /// The status reply is read as shorts: two skipped, then the connected flag (1 means
    /// connected), then the shoulder-box status. A failed query is swallowed and the reply is read
    /// anyway.
    /// </summary>
    private void SendStartCommand()
    {
      if (hardware.Communication == null || !hardware.Connected)
      {
        return;
      }

      var parameters = default(Parameters);
      try
      {
        hardware.Communication.SendCommand(GetProbeStatusCommand, ref parameters);
      }
      catch
      {
      }

      parameters.ReadInt16();
      parameters.ReadInt16();
      probeConnected = parameters.Read<short>() == 1;
      var probeStatus = probeConnected ? AuxiliaryProbeStatus.DetectingStimulus : AuxiliaryProbeStatus.NotConnected;
      InvokeProbeStatus(probeStatus);
      if (probeStatus == AuxiliaryProbeStatus.NotConnected)
      {
        started = false;
        IsRunning = false;
        return;
      }

      var shbxStat = (ShoulderBoxStatus) parameters.Read<short>();
      if (shbxStat != shoulderBoxStatus)
      {
        shoulderBoxStatus = shbxStat;
        if (ShoulderBoxStatusEvent != null)
        {
          ShoulderBoxStatusEvent(shoulderBoxStatus);
        }
      }

      // A fresh block whose first short 1 means start; SendStopCommand sends the same commands
      // with 0.
      parameters = default(Parameters);
      parameters.Write<short>(1);
      try
      {
        switch (Type)
        {
          case ProbeStatusType.Standard:
            // Level goes out in tenths: the default 85.0 is sent as 850.
            parameters.Write<short>(Frequency);
            parameters.Write<short>(Level*10.0);
            hardware.Communication.SendCommand(StartProbeStatusCommand, ref parameters);
            break;
          case ProbeStatusType.Bulk:
            hardware.Communication.SendCommand(StartProbeCheckCommand, ref parameters);
            break;
        }
        IsRunning = true;
      }
      catch (CommandFailedException ex)
      {
        // One specific error code maps to ProbeTypeDisagree and any other failure to NotConnected,
        // which also clears probeConnected; IsRunning stays false.
        InvokeProbeStatus(ex.ErrorCode == 67305504U ? AuxiliaryProbeStatus.ProbeTypeDisagree : AuxiliaryProbeStatus.NotConnected);
      }
    }

    /// <summary>
    /// The stop command needs a live connection and a connected probe; IsRunning is cleared in
    /// either case.
    /// </summary>
    private void SendStopCommand()
    {
      if (hardware.Communication != null && hardware.Connected && probeConnected)
      {
        var parameters = default(Parameters);
        parameters.Write<short>(0);
        if (Type == ProbeStatusType.Standard)
        {
          hardware.Communication.SendCommand(StartProbeStatusCommand, ref parameters);
        }
        else
        {
          hardware.Communication.SendCommand(StartProbeCheckCommand, ref parameters);
        }
      }
      IsRunning = false;
    }

    /// <summary>
    /// Probe on restarts the stream in the started-but-not-running state and otherwise only reports
    /// DetectingStimulus. Probe off stops the running flag and reports NotConnected.
    /// </summary>
    private void Event_ProbeShoulderBoxStatus(bool probeStatusOn, bool shoulderBoxStatusOn)
    {
      if (probeStatusOn)
      {
        if (started && !IsRunning)
        {
          SendStartCommand();
        }
        else
        {
          InvokeProbeStatus(AuxiliaryProbeStatus.DetectingStimulus);
        }
      }
      else
      {
        IsRunning = false;
        InvokeProbeStatus(AuxiliaryProbeStatus.NotConnected);
      }
      // The shoulder-box event is always raised here, even when the status has not changed,
      // whereas SendStartCommand raises it only on change.
      shoulderBoxStatus = probeShoulderBoxStatus.ShoulderBoxStatus;
      if (ShoulderBoxStatusEvent != null)
      {
        ShoulderBoxStatusEvent(shoulderBoxStatus);
      }
    }

    private void InvokeProbeDataReady(double[] ch1Fft, double[] ch2Fft)
    {
      // No spectrum is delivered while probeConnected is false.
      if (ProbeDataReady != null && probeConnected)
      {
        ProbeDataReady(ch1Fft, ch2Fft);
      }
    }

    /// <summary>
    /// Error and TestEnd leave ProbeStatus unchanged and raise nothing; InEar and Seal both map to
    /// ProbeTipInEar, and unrecognised codes map to Unknown.
    /// </summary>
    private void Event_ProbeStatus(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      var status = (TitanProbeStatus) parameters.ReadUInt16();
      AuxiliaryProbeStatus probeStatus;
      switch (status)
      {
        case TitanProbeStatus.Error:
        case TitanProbeStatus.TestEnd:
          return;
        case TitanProbeStatus.Blocked:
          probeStatus = AuxiliaryProbeStatus.ProbeTipBlocked;
          break;
        case TitanProbeStatus.InEar:
        case TitanProbeStatus.Seal:
          probeStatus = AuxiliaryProbeStatus.ProbeTipInEar;
          break;
        case TitanProbeStatus.Testing:
          probeStatus = AuxiliaryProbeStatus.Measuring;
          break;
        case TitanProbeStatus.Pumpleaking:
          probeStatus = AuxiliaryProbeStatus.ProbeTipLeaking;
          break;
        case TitanProbeStatus.EarWax:
          probeStatus = AuxiliaryProbeStatus.ProbeTipCloggged;
          break;
        case TitanProbeStatus.Noisy:
          probeStatus = AuxiliaryProbeStatus.BackgroundNoiseTooHigh;
          break;
        case TitanProbeStatus.StimulusLevelExceeded:
          probeStatus = AuxiliaryProbeStatus.StimulusLevelTooHigh;
          break;
        default:
          probeStatus = AuxiliaryProbeStatus.Unknown;
          break;
      }
      InvokeProbeStatus(probeStatus);
    }

    /// <summary>
    /// ProbeStatus is stored before handlers run, but probeConnected is cleared only afterwards, so
    /// handlers of a NotConnected status still see ProbeConnected as true.
    /// </summary>
    private void InvokeProbeStatus(AuxiliaryProbeStatus status)
    {
      ProbeStatus = status;
      if (probeStatusEvent != null)
      {
        probeStatusEvent(status);
      }
      if (status == AuxiliaryProbeStatus.NotConnected)
      {
        probeConnected = false;
      }
    }
  }
}
