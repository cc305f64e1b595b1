namespace REMCommon
{
  /// <summary>
  /// Which RECD a curve is: the plain RECD, or one measured with a hearing aid and its mould or
  /// tip (the texts are RECDType_&lt;member&gt; in Resource). Saved by name.
  /// </summary>
  public enum RECDType
  {
    RECD,
    HA1_MOLD,
    HA1_TIP,
    HA2_MOLD,
    HA2_TIP
  }
}
