namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The button on the shoulder box.
    /// </summary>
    public interface IShoulderBoxButton
    {
        event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;
    }
}
