namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Age group of the client. AllAges means no group was chosen. The three infant groups (up to
    /// 24 months) use the child views and device profiles.
    /// </summary>
    public enum AgeCategory
    {
        AllAges,
        Neonate0m3m,
        Young3m6m,
        Infant7m24m,
        Child1,
        Child2,
        Youth,
        Adult
    }
}
