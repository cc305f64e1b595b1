namespace ZenveNo.UI
{
    /// <summary>
    /// A list box of the maker's screens; it may take a transparent background, as the screens
    /// give it one.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
        public ListBox()
        {
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
