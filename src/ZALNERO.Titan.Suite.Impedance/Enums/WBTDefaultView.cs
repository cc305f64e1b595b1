namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The view a wide band tympanometry screen opens with.
    /// </summary>
    public enum WBTDefaultView
    {
        Graph3D,
        Tympanograms,
        Absorbances
    }
}
