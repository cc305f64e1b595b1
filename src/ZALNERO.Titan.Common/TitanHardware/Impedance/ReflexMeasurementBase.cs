/*
 * Base for acoustic reflex measurements on the Titan hardware: it holds the test settings, packs
 * them into device commands, and turns the device's returned blocks into per-step callbacks. Start
 * checks the firmware version, sends the graph display options with SetReflexGraph, then sends the
 * main parameter block under the command the subclass passes in. ProcessHardwareData keeps calling
 * the base reader until lastReflex is set or the stream is exhausted. ProcessHardwareMeasurement
 * decodes one block, overwrites the settings with the device's values, raises ReflexStart and
 * forwards samples and the aux level to the subclass. lastReflex and currentLevel are the state
 * those two methods share.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
  internal abstract class ReflexMeasurementBase : MeasurementBase
  {
    /// <summary>
    /// Written into the pressure slot by Start when no explicit test pressure is sent;
    /// ProcessHardwareMeasurement also ignores an aux level equal to this value.
    /// </summary>
    public const ushort UseLastTympPressure = 32700;

    /// <summary>
    /// Same value as the literal 32701 that ProcessHardwareMeasurement checks before it reports an
    /// aux level.
    /// </summary>
    protected const short WarningLevelReached = 32701;

    /// <summary>
    /// Start throws NotSupportedByFirmwareException when the device reports a firmware version
    /// below this.
    /// </summary>
    private static readonly Version RequiredVersion = new Version(1, 5, 0);

    /// <summary>
    /// Backs DisplayOptions; its four values make up the first command that Start sends.
    /// </summary>
    private readonly ReflexDisplay multiReflexDisplay = new ReflexDisplay();

    protected bool setPressureBeforeMeasuring;

    protected double testPressure;

    protected int tympFrequency = 226;

    protected int stimulusFrequency = 1000;

    protected ReflexType reflexType;

    protected ReflexStimulusType stimulusType;

    protected PressureDriftCompensation driftCompensation;

    protected PressureDriftCompensation pressureCompensation;

    protected AutoReflexSensitivity sensitivity = AutoReflexSensitivity.Sensitivity20;

    protected bool autoStop;

    protected OutputType outputType;

    protected double startLevel = 80.0;

    protected double maxLevel = 100.0;

    protected double currentLevel;

    protected double levelIncrement = 5.0;

    protected int onTime = 750;

    protected int offTime = 750;

    protected double probeLevel = 85.0;

    /// <summary>
    /// A nonzero value ends the ProcessHardwareData loop; it is reset there, read from each block,
    /// and forced to 1 once the level passes maxLevel.
    /// </summary>
    protected byte lastReflex;

    private UseIntegrationInReflexDetection useIntegrationInReflexdetection = UseIntegrationInReflexDetection.ReflexArea;

    protected double warningLevel = 200.0;

    protected bool agc;

    private PumpActiveBetweenReflexes pumpActiveBetweenreflexes;

    protected int smoothingIndex = 2;

    private readonly IVersionInfo versionInfo;

    public bool SetPressureBeforeMeasuring
    {
      get { return setPressureBeforeMeasuring; }
      set { setPressureBeforeMeasuring = value; }
    }

    /// <summary>
    /// Accepts -600 to 300 inclusive and throws otherwise; Start only sends it when
    /// SetPressureBeforeMeasuring is true and command-log mode is off.
    /// </summary>
    public double TestPressure
    {
      get { return testPressure; }
      set
      {
        if (value < -600.0)
        {
          throw new ArgumentOutOfRangeException();
        }
        if (value > 300.0)
        {
          throw new ArgumentOutOfRangeException();
        }
        testPressure = value;
      }
    }

    /// <summary>
    /// Accepts 226 to 2000 inclusive and throws otherwise; Start sends it as a ushort.
    /// </summary>
    public int TympFrequency
    {
      get { return tympFrequency; }
      set
      {
        if (value < 226)
        {
          throw new ArgumentOutOfRangeException();
        }
        if (value > 2000)
        {
          throw new ArgumentOutOfRangeException();
        }
        tympFrequency = value;
      }
    }

    /// <summary>
    /// True selects ReflexArea, which is also the default; the enum value is ORed into the last
    /// byte that Start sends.
    /// </summary>
    public bool UseIntegrationInReflexdetection
    {
      get { return useIntegrationInReflexdetection == UseIntegrationInReflexDetection.ReflexArea; }
      set
      {
        useIntegrationInReflexdetection = value
          ? UseIntegrationInReflexDetection.ReflexArea
          : UseIntegrationInReflexDetection.ReflexBox;
      }
    }

    /// <summary>
    /// The selected enum value is ORed into the same packed last byte as the integration setting.
    /// </summary>
    public bool PumpActiveBetweenreflexes
    {
      get { return pumpActiveBetweenreflexes == PumpActiveBetweenReflexes.PressureAdjust; }
      set { pumpActiveBetweenreflexes = value ? PumpActiveBetweenReflexes.PressureAdjust : PumpActiveBetweenReflexes.NoPressureAdjust; }
    }

    public ReflexStimulusType StimulusType
    {
      get { return stimulusType; }
      set { stimulusType = value; }
    }

    /// <summary>
    /// Accepts 125 to 8000 inclusive and throws otherwise.
    /// </summary>
    public int StimulusFrequency
    {
      get { return stimulusFrequency; }
      set
      {
        if (value < 125)
        {
          throw new ArgumentOutOfRangeException();
        }
        if (value > 8000)
        {
          throw new ArgumentOutOfRangeException();
        }
        stimulusFrequency = value;
      }
    }

    /// <summary>
    /// True stores Pressure; Start ORs this with driftCompensation and sends the result as one
    /// byte.
    /// </summary>
    public bool PressureCompensation
    {
      get { return !(pressureCompensation == PressureDriftCompensation.None); }
      set { pressureCompensation = value ? PressureDriftCompensation.Pressure : PressureDriftCompensation.None; }
    }

    public IMultiReflexDisplay DisplayOptions
    {
      get { return multiReflexDisplay; }
    }

    public OutputType OutputType
    {
      get { return outputType; }
      set { outputType = value; }
    }

    public bool AutomaticGainControl
    {
      get { return agc; }
      set { agc = value; }
    }

    /// <summary>
    /// No range check here; ConvertSmoothingsIndexToHWFormat sends any value outside 0 to 4 as 0.
    /// </summary>
    public int SmoothingIndex
    {
      get { return smoothingIndex; }
      set { smoothingIndex = value; }
    }

    public event ReflexStartDelegate ReflexStart;

    protected ReflexMeasurementBase(TitanHardware hardware)
      : base(hardware)
    {
      versionInfo = hardware.GetInterface<IVersionInfo>();
    }

    /// <summary>
    /// In command-log mode, autoRun chooses the start mode and the pressure slot is always
    /// UseLastTympPressure; otherwise the start mode is Auto. The field order below is the wire
    /// layout, so it must stay unchanged.
    /// </summary>
    protected void Start(IStandardCommunication comm, Command command, bool commandLogMode, bool autoRun)
    {
      if (versionInfo.FirmwareVersion < RequiredVersion)
      {
        throw new NotSupportedByFirmwareException(RequiredVersion);
      }
      var parameters = default(Parameters);
      // Convert.ToByte rounds and throws OverflowException above 255, so MaxScale must stay at
      // 2.55 or below; 1.5 is sent as 150.
      parameters.Write<byte>(Convert.ToByte(DisplayOptions.MaxScale*100.0));
      // The flag is inverted on the wire: DisplayPositive true sends 0.
      parameters.Write<byte>((byte) (DisplayOptions.DisplayPositive ? 0 : 1));
      parameters.Write<byte>((byte) (DisplayOptions.ReduceNumberOfGraphsPrinted ? 1 : 0));
      parameters.Write<byte>((byte) (DisplayOptions.ShowReflexValue ? 1 : 0));
      TitanHardware.SendCommand(comm, Command.SetReflexGraph, ref parameters);
      var value = driftCompensation | pressureCompensation;
      // The same Parameters is reused for the main block after the graph command.
      parameters.Clear();
      parameters.Write<ushort>(tympFrequency);
      parameters.Write<byte>((byte) reflexType);
      parameters.Write<byte>((byte) stimulusType);
      parameters.Write<byte>((byte) value);
      parameters.Write<byte>((byte) sensitivity);
      // Inverted as well: autoStop true sends 0.
      parameters.Write<byte>((StartMode) (autoStop ? 0 : 1));
      if (commandLogMode)
      {
        parameters.Write<byte>((StartMode) (autoRun ? 0 : 1));
      }
      else
      {
        parameters.Write<byte>(StartMode.Auto);
      }
      parameters.Write<byte>((byte) 0);
      parameters.Write<byte>((byte) outputType);
      parameters.Write<ushort>(stimulusFrequency);
      // Command-log mode or no preset pressure sends the marker; only the preset case sends
      // testPressure as a signed short.
      if (commandLogMode)
      {
        parameters.Write<ushort>(UseLastTympPressure);
      }
      else if (setPressureBeforeMeasuring)
      {
        parameters.Write<short>(testPressure);
      }
      else
      {
        parameters.Write<ushort>(UseLastTympPressure);
      }
      // Levels are sent in tenths: the defaults 80, 100 and 5 go out as 800, 1000 and 50.
      parameters.Write<ushort>(startLevel*10.0);
      parameters.Write<ushort>(maxLevel*10.0);
      parameters.Write<ushort>(levelIncrement*10.0);
      parameters.Write<ushort>(onTime);
      parameters.Write<ushort>(offTime);
      parameters.Write<ushort>((ushort) 0);
      parameters.Write<ushort>(probeLevel*10.0);
      parameters.Write<byte>((byte) warningLevel);
      // Packs AGC into bit 0, ORed with the two enum values and the smoothing code (0, 8, 16, 24
      // or 32, which occupy bits 3 to 5).
      parameters.Write<byte>((byte) ((agc ? 1 : 0) |
                               (int) useIntegrationInReflexdetection |
                               (int) pumpActiveBetweenreflexes |
                               ConvertSmoothingsIndexToHWFormat(smoothingIndex)));
      TitanHardware.SendCommand(comm, command, ref parameters);
    }

    protected abstract void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel);

    protected void SendReflexStart(double currentLevel, double pressure)
    {
      if (ReflexStart != null)
      {
        ReflexStart(currentLevel, pressure);
      }
    }

    protected abstract void SendAuxLevel(double level, double deflectionValue);

    /// <summary>
    /// MeasurementEnded(ErrorCode.None) is reported whether the loop stopped on lastReflex or on
    /// the end of the stream.
    /// </summary>
    public override void ProcessHardwareData(BinaryReader reader)
    {
      var baseStream = reader.BaseStream;
      currentLevel = 0;
      lastReflex = 0;
      while (lastReflex == 0 && baseStream.Position != baseStream.Length)
      {
        base.ProcessHardwareData(reader);
      }
      MeasurementEnded(ErrorCode.None);
    }

    /// <summary>
    /// Each block overwrites the configuration fields, so the properties afterwards show what the
    /// device actually ran; level fields arrive in tenths.
    /// </summary>
    protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
    {
      tympFrequency = reader.ReadInt16();
      stimulusType = (ReflexStimulusType) reader.ReadInt16();
      stimulusFrequency = reader.ReadInt16();
      currentLevel = reader.ReadInt16()/10.0;
      maxLevel = reader.ReadInt16()/10.0;
      levelIncrement = reader.ReadInt16()/10.0;
      testPressure = reader.ReadInt16();
      // The pressure now comes from the device, so it counts as preset.
      setPressureBeforeMeasuring = true;
      lastReflex = reader.ReadByte();
      reflexType = (ReflexType) reader.ReadByte();
      outputType = (OutputType) reader.ReadByte();
      // Three bytes in the block layout are read and discarded.
      reader.ReadByte();
      reader.ReadByte();
      reader.ReadByte();
      onTime = reader.ReadInt16();
      offTime = reader.ReadInt16();
      var auxLevel = reader.ReadInt16();
      var sampleCount = reader.ReadInt16();
      double deflectionValue = 0;
      // Block versions above 2 carry a deflection value in thousandths, followed by one short that
      // is skipped.
      if (2 < version)
      {
        deflectionValue = reader.ReadInt16()/1000.0;
        reader.ReadInt16();
      }
      SendReflexStart(currentLevel, testPressure);
      // Each sample is three shorts: time, impedance in thousandths and one ignored value; the
      // pressure is passed as 0.
      for (var i = 0; i < sampleCount; i++)
      {
        var time = reader.ReadInt16();
        var impedance = reader.ReadInt16()/1000.0;
        reader.ReadInt16();
        SendNewMeasurement(time, impedance, currentLevel, 0.0);
      }
      // Neither marker value is forwarded as a real aux level.
      if (auxLevel != 32701.0 && auxLevel != 32700.0)
      {
        SendAuxLevel(auxLevel, deflectionValue);
      }
      // currentLevel is read again from the next block, so this sum only decides whether to stop:
      // device level 100, increment 5 and max 100 give 105 > 100, which sets lastReflex.
      currentLevel += levelIncrement;
      if (currentLevel > maxLevel)
      {
        lastReflex = 1;
      }
    }

    /// <summary>
    /// Maps 0 to 4 onto multiples of 8; any other value, including negatives, falls through to 0,
    /// the same as index 0.
    /// </summary>
    private int ConvertSmoothingsIndexToHWFormat(int smoothingIndex)
    {
      switch (smoothingIndex)
      {
        case 0:
          return 0;
        case 1:
          return 8;
        case 2:
          return 16;
        case 3:
          return 24;
        case 4:
          return 32;
        default:
          return 0;
      }
    }
  }
}
