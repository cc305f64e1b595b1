namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the comment field control.
    /// </summary>
    public class CommentControlSettings : ControlSettings
    {
        public string Text = "";
    }
}
