namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Result label of one reflex cell.
    /// </summary>
    public enum ReflexLabalMode
    {
        undifined,
        noReflex,
        reflex
    }
}
