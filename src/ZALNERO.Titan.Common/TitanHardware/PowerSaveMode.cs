namespace ZALNERO.Titan.Common.TitanHardware {

  /// <summary>
  /// Values for the power mode
  /// </summary>
  static class PowerSaveMode {
    /// <summary>
    /// These are short constants, not an enum; the value range 0 to 3 is not enforced.
    /// </summary>
    public const short FullPower = 0;
    public const short PowerSaveAudioOff = 1;
    public const short Ch1PowerOff = 2;
    public const short LowPower = 3;
  }

}
