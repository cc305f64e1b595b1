namespace ZALNERO.Titan.Suite.Impedance.ControlMessage
{
    /// <summary>
    /// Sent to the controls to show or hide the example absorbance curves.
    /// </summary>
    public class ShowWBAExampelsMessage
    {
        public bool ShowExamples { get; set; }
    }
}
