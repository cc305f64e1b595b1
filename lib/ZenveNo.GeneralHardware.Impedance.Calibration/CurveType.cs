namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The curves of a wide band calibration.
    /// </summary>
    public enum CurveType
    {
        FinalCurveA,
        FinalCurveB,
    }
}
