namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How the tympanogram gradient is given: as pressure width or as volume (tension).
    /// </summary>
    public enum Gradient
    {
        Pressure,
        Volume,
        /// <summary>
        /// No gradient is shown ("-").
        /// </summary>
        None
    }
}
