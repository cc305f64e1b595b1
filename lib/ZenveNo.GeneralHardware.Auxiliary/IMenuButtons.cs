namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The menu buttons on the device's display.
    /// </summary>
    public interface IMenuButtons
    {
    }
}
