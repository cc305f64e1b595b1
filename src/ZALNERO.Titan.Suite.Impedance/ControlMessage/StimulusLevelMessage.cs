namespace ZALNERO.Titan.Suite.Impedance.ControlMessage
{
    /// <summary>
    /// Sent to the controls (TestObserver.SendMessageToControl) when the device starts a stimulus,
    /// with the level it plays.
    /// </summary>
    public class StimulusLevelMessage
    {
        public double StimulusLevel { get; set; }
    }
}
