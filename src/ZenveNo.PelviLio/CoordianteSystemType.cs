namespace ZenveNo.PelviLio
{
    /// <summary>
    /// How the coordinate system is drawn: Planes draws the edges of the chart's box.
    /// </summary>
    public enum CoordianteSystemType
    {
        Planes
    }
}
