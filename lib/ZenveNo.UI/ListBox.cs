namespace ZenveNo.UI
{
    /// <summary>
    /// A list box of the maker's screens.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
    }
}
