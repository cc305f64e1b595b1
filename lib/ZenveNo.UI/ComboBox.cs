namespace ZenveNo.UI
{
    /// <summary>
    /// A combo box of the maker's screens.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
    }
}
