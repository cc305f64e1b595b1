namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Raised when an animated change of the viewing mode has finished.
    /// </summary>
    public delegate void RotationDone();
}
