namespace ZenveNo.PelviLio
{
    /// <summary>
    /// An axis's grid state for the flat views: None in the 3D views, LookingDown when the chart
    /// looks down onto the xy plane, SingleX and SingleY when only that axis runs across the view.
    /// </summary>
    internal enum VievingMode
    {
        None,
        LookingDown,
        SingleX,
        SingleY
    }
}
