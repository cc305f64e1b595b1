namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The polarity of the TEOAE stimulus.
    /// </summary>
    public enum StimulusPolarity
    {
    }
}
