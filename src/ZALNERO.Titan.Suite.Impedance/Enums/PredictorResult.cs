namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Outcome of the classification predictors.
    /// </summary>
    public enum PredictorResult
    {
        None,
        Green,
        Yellow,
        Orange
    }
}
