namespace ZenveNo.UI
{
    /// <summary>
    /// A rich text box of the maker's screens.
    /// </summary>
    public class RichTextBox : System.Windows.Forms.RichTextBox
    {
    }
}
