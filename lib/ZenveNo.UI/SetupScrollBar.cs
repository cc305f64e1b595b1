namespace ZenveNo.UI
{
    /// <summary>
    /// The horizontal scroll bar of the setup screens that picks a value within a range.
    /// </summary>
    public class SetupScrollBar : HScrollBar
    {
    }
}
