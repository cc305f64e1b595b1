namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Camera views of the chart: Iso is the free 3D view that the mouse rotates; Top looks along
    /// the x axis (y against z), Bottom along the y axis (x against z), aIso down onto the xy
    /// plane; gif leaves the view as it is.
    /// </summary>
    public enum ViewingMode
    {
        Iso,
        Top,
        Bottom,
        aIso,
        gif
    }
}
