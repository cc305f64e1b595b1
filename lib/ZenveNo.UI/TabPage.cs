namespace ZenveNo.UI
{
    /// <summary>
    /// A tab page of the maker's tab control.
    /// </summary>
    public class TabPage : System.Windows.Forms.TabPage
    {
    }
}
