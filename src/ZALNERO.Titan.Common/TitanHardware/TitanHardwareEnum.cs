/*
 * Defines the numeric codes exchanged with the Titan device. They cover the program to boot,
 * command ids, LED state and color, start/stop control, error detail and error class, and
 * calibration stimulus kinds, plus short constants for calibration mode, calibration data type and
 * mic-gain switching. The types carry no behaviour. Their values are the numbers that go over the
 * link, so changing one changes what the device receives or how a reply is read. TympMeasurement,
 * for example, keeps a Command value and passes it to TitanHardware.SendCommand to start a test.
 */
namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Values run 0 to 4 with no gaps, and default(BootProgram) is Impedance, so a field of this
    /// type that is never set selects it.
    /// </summary>
    internal enum BootProgram : int
    {
        Impedance = 0,
        Calibration = 1,
        OAE = 2,
        TEOAE = 3,
        ABRIS = 4,
    }
    /// <summary>
    /// Each value is the command id passed to the device, so it must keep its exact number. Members
    /// are not sorted by value: TEOAEGraphSetup (0x0412) sits among the 0x06C0 group, and
    /// SetForcedSave (0x0413) sits near the end.
    /// </summary>
    internal enum Command : int
    {
        /// <summary>
        /// Ping is 0, which is also default(Command), so a Command field that is never assigned
        /// equals Ping.
        /// </summary>
        Ping = 0,
        Getbulkbuffersizes = 0x0001,
        ResetMcu = 0x0400,
        DeleteFile = 0x0401,
        FormatSDCard = 0x0402,
        SetPCConnection = 0x0403,
        SetDateTime = 0x0404,
        SetWriteMemoryInit = 0x0405,
        SetInitialsToDs2786 = 0x0407,
        SetVersions = 0x0408,
        SetReflexGraph = 0x0409,
        DeleteDirectory = 0x040A,
        SaveDiaplay = 0x040B,
        BootDsp = 0x040C,
        BTUartConfig = 0x040D,
        IsLicensed = 0x040E,
        IsFunctionLicensed = 0x040F,
        SetFKeyText = 0x0411,
        SetProbeCheckId = 0x0600,
        SetDPGramTest = 0x0601,
        SetDPGramTestPoint = 0x0602,
        SetDPIOTest = 0x0603,
        SetDPIOTestPoint = 0x0604,
        SetProbeStatusMonitor = 0x0640,
        SetRejectionLevel = 0x0641,
        SetTotalTestTime = 0x0642,
        GotoNextMeasurementPoint = 0x0643,
        GetHWSetup = 0x0644,
        SetEEGElectrodeImpPropeMonitorOnOff = 0x0680,
        SetABRISTest = 0x0681,
        SetABRISRejectionLevel = 0x0690,
        StartABRISTest = 0x0691,
        SetChirpCalibrationLevel = 0x0692,
        GetABRISHWConfig = 0x0693,
        TEOAEGraphSetup = 0x0412,
        TEOAESetSetup = 0x06C0,
        TEOAESetBandSetup = 0x06C1,
        TEOAESetSetup2 = 0x06C4,
        TEOAEStartStop = 0x06D0,
        TEOAEClickLevel = 0x06D1,
        TEOAESetRMSNoiseLimit = 0x06D2,
        TEOAESetWaveReproducability = 0x06D3,
        TEOAESetRecordingWindow = 0x06D4,
        TEOAECutOffFrequency = 0x06D5,
        TEOAESendProbeData = 0x06D6,
        TEOAESetPressure = 0x06D7,
        TEOAEStopStimulusStabilityCheck = 0x06D8,
        TEOAESetMix = 0x06ff,
        TeoaeProbeCheck = 0x0415,
        SetProbeToneOnOff = 0x0700,
        StartTympTest = 0x0701,
        StartTympTestReversed = 0x0702,
        StartTympTestManual = 0x0703,
        StartReflexTest = 0x0704,
        StartReflexDecayTest = 0x0705,
        StartReflexLatencyTest = 0x0706,
        StartEtfNonPerforatedTest = 0x0707,
        StartEtfPerforatedTest = 0x0708,
        StartEtfPatulousTest = 0x0709,
        SetSweptProbeTone = 0x070A,
        SetWideBandCalibration = 0x0729,
        EndPreAmpTransducerBulkTransmission = 0x0727,
        EndShoulderboxBulkTransmission = 0x0728,
        TestElectrodeImp = 0x072A,
        SetTransducerType = 0x072B,
        SetDpPuretoneLevelCalibration = 0x072C,
        SetAbrChirpClickLevelCalibration = 0x072D,
        SetClickProbetoneLevel = 0x072E,
        SetTeClickAndInputLevel = 0x072F,
        SetCalibrationMode = 0x0730,
        SetAttenuatorCalibration = 0x0731,
        SetPureToneLevelCalibration = 0x0732,
        SetNarrowBandNoiseLevelCalibration = 0x0733,
        SetNoiseAndOtherStimulusLevelCalibration = 0x0734,
        SetProbeToneAndMicLevelCalibration = 0x0735,
        SetMaxAndHltosplLevelCalibrationValues = 0x0736,
        SetVolumeCalibration = 0x0737,
        SetPressureCalibration = 0x0738,
        PumpSpeedCalibration = 0x0739,
        SetProbetoneMicLevelCalibration = 0x073A,
        LoadDSPWithCalibDataFromFlash = 0x073B,
        LoadFlashWithCalibDataFromDSP = 0x073C,
        ReloadCalibrationData = 0x073D,
        TestPumpSystem = 0x073E,
        TestVolume = 0x073F,
        SetControlMeasurement = 0x0740,
        SetTympPressureManual = 0x0741,
        SetPuretoneWithLevel = 0x0742,
        SetInputToOutput = 0x0743,
        SetPumpSpeed = 0x0744,
        GetPressureSensorValue = 0x0746,
        SetSBOutputSwitch = 0x0747,
        SetProbeLed = 0x0748,
        SetPga2500Led = 0x0749,
        SetTestEar = 0x074A,
        SetPreBuildSwitched = 0x074B,
        SetCMSwitch = 0x074D,
        GetTransducerTypes = 0x074E,
        GetHardwareConfig = 0x074F,
        GetMaxLevel = 0x0750,
        SetHeightAboveSeaLevel = 0x0751,
        /// <summary>
        /// SetPowerSave and PowerSave share 0x07F2, so they compare equal, and converting 0x07F2 to
        /// text yields only one of the two names.
        /// </summary>
        SetPowerSave = 0x07F2,
        StartWideBandTympTest = 0x0791,
        StartWideBandAbsorbanceTest = 0x0793,
        StartWideBandReflexTest = 0x0794,
        SetSerialNumber = 0x07D0,
        SetTimeOfCalibration = 0x07D1,
        GetSerialNumber = 0x07D2,
        GetTimeOfCalibration = 0x07D3,
        GetMainboardCalibrationBulkData = 0x07D4,
        GetProbeCalibrationBulkData = 0x07D5,
        GetShoulderboxCalibrationBulkData = 0x07D6,
        SetMainboardCalibrationBulkData = 0x07D7,
        SetProbeCalibrationBulkData = 0x07D8,
        SetShoulderBoxCalibrationBulkData = 0x07D9,
        SetShoulderBoxModelId = 0x07DA,
        GetHardwareAndTransducerConfig = 0x07DB,
        GetPreAmpTransducerCalibrationBulkData = 0x07DD,
        SetPreAmpTransducerCalibrationBulkData = 0x07DE,
        SetWbtCalibData = 0x07DC,
        GetDspFirmwareVersion = 0x07F0,
        ControlCpuFlashAccess = 0x07F1,
        PowerSave = 0x07F2,
        GetVersions = 0x0800,
        GetRtcDateTime = 0x0801,
        SetForcedSave = 0x0413,
        GetForcedSave = 0x0813,
        SendInstruction = 0x2000,
        ReadFlash = 0x4000,
        ReadFile = 0x4001,
        Getsessionprotocol = 0x4002,
        GetLicenseKey = 0x4003,
        GetSetup = 0x4004,
        ReadBulkDataFromDsp = 0x4005,
        BTUartReadRxBuffer = 0x4006,
        GetComplexDPGramPointSpectrum = 0x4601,
        GetComplexDPIOPointSpectrum = 0x4602,
        WriteCPUorDSPdata = 0x8000,
        WriteFile = 0x8001,
        BTUartTx = 0x8002,
        SetLicenseKey = 0x8003,
        SetSetup = 0x8004,
        WriteBulkToDSP = 0x8005,
        SendWriteMemory = 0x8006,
        SetComplexDPGramPointSpectrum = 0x8601,
        SetComplexDPIOPointSpectrum = 0x8602,
    }

    internal enum AgcMode : int
    {
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// Values start at 1, so default(DiodeState) is 0, a value with no name here; a field left
    /// unset carries that unnamed value.
    /// </summary>
    internal enum DiodeState : short
    {
        NonFlasing = 1,
        Flashing = 2,
    }

    /// <summary>
    /// A cast of this enum yields a 16-bit value. The colors form two blocks, 0–3 and 64–67, plus
    /// CurrentColor at 255, so the values are not contiguous and cannot be walked by incrementing.
    /// </summary>
    internal enum DiodeColor : short
    {
        Off = 0,
        Green = 1,
        Orange = 2,
        Yellow = 3,
        Blue = 64,
        Cyan = 65,
        Violet = 66,
        White = 67,
        CurrentColor = 255,
    }

    /// <summary>
    /// Stop is 1 and Start is 2, so the default value 0 is neither.
    /// </summary>
    internal enum ControlCommand : int
    {
        Stop = 1,
        Start = 2,
    }

    /// <summary>
    /// Codes 0x00 to 0x0B name a test or mode. Higher codes are grouped by their high byte: 0x01xx
    /// out of range, 0x02xx not connected, 0x03xx firmware, 0x04xx calibration data, and 0x05xx
    /// reading or sampling. For example, 0x0201 has high byte 0x02 and is ProbeNotConnected.
    /// </summary>
    internal enum ErrorInfo : int
    {
        NoAdditionalInfo = 0x00,
        TymponometricTest = 0x01,
        ReflexTest = 0x02,
        ReflexDecayTest = 0x03,
        ReflexLatencyTest = 0x04,
        ETFNonPerforatedTest = 0x05,
        ETFPerforatedTest = 0x06,
        ETFPatoulousTest = 0x07,
        SweptProbeToneTest = 0x08,
        ManualTympTest = 0x09,
        ReversedTympTest = 0x0A,
        CalibrationMode = 0x0B,
        PressureOutOfRange = 0x0101,
        LevelOutOfRange = 0x0102,
        ProbeNotConnected = 0x0201,
        ShoulderBoxNotConnected = 0x0202,
        IMPFirmware = 0x0301,
        CALFirmware = 0x0302,
        OAEFirmware = 0x0303,
        WBRFirmware = 0x0304,
        BadCalibData = 0x0401,
        UnableToReadProbeFlash = 0x0501,
        UnableToReadShoulderBoxFlash = 0x0502,
        UnableToSamplePressure = 0x0503,
    }

    /// <summary>
    /// Each nonzero value is a separate single bit (1, 2, 4 up to 0x40), so several can be OR-ed
    /// into one number and tested with a mask. UnspecifiedError is 0, the absence of every bit.
    /// </summary>
    internal enum ErrorType : int
    {
        UnspecifiedError = 0x0000,
        UnknownCommandID = 0x0001,
        BusyTesting = 0x0002,
        ParameterOutOfRange = 0x0004,
        HWFaultConfig = 0x0008,
        NotCorrectFirmwareLoaded = 0x0010,
        ErrorInCalibrationData = 0x0020,
        TWICommunicationError = 0x0040,
    }

    /// <summary>
    /// Values repeat across groups: BroadBand, CeClick and MonitorClick are all 1, and
    /// ReferenceTone1000 is 0. The number alone does not say which group is meant, and converting 1
    /// to text gives only one of those names, so the caller has to know which group applies.
    /// </summary>
    internal enum CalibrationStimulusType : short
    {
        BroadBand = 0x0001,
        LowPass = 0x0002,
        HighPass = 0x0004,
        CeClick = 0x0001,
        CeWidebandChirp = 0x0002,
        CeLowChirp = 0x0003,
        CeHighChirp = 0x0004,
        CeOctaveChirp500 = 0x0005,
        CeOctaveChirp1000 = 0x0006,
        CeOctaveChirp2000 = 0x0007,
        CeOctaveChirp4000 = 0x0008,
        ReferenceTone1000 = 0x0000,
        MonitorClick = 0x0001,
    }

    /// <summary>
    /// As const short values, these fit 16-bit parameters without a cast.
    /// </summary>
    internal static class CalibrationMode
    {
        public const short SPL = 0x0000;
        public const short HL = 0x0001;
    }

    /// <summary>
    /// Values repeat here too: HlToSpl and PureTone are both 1, and DefaultValue and NarrowBand are
    /// both 2. A value is only meaningful together with the set it was taken from. PureTone,
    /// NarrowBand, OtherSignal, CeChirps and OaePureTone (1, 2, 4, 0x20, 0x40) are each a distinct
    /// single bit.
    /// </summary>
    internal static class CalibrationDataType
    {
        public const short MaxLevel = 0x0000;
        public const short HlToSpl = 0x0001;
        public const short DefaultValue = 0x0002;
        public const short PureTone = 0x0001;
        public const short NarrowBand = 0x0002;
        public const short OtherSignal = 0x0004;
        public const short CeChirps = 0x0020;
        public const short OaePureTone = 0x0040;
    }

    /// <summary>
    /// On is 1 and Off is 0, kept as short constants like those above.
    /// </summary>
    internal static class CalculateMicGain
    {
        public const short On = 1;
        public const short Off = 0;
    }
}
