namespace ZenveNo.UI
{
    /// <summary>
    /// The tool tip of the maker's screens.
    /// </summary>
    public class ToolTip : System.Windows.Forms.ToolTip
    {
    }
}
