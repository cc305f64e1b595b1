namespace ZenveNo.UI
{
    /// <summary>
    /// A tree view of the maker's screens.
    /// </summary>
    public class TreeView : System.Windows.Forms.TreeView
    {
    }
}
