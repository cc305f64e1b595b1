namespace ZenveNo.UI
{
    /// <summary>
    /// A radio button of the maker's screens.
    /// </summary>
    public class RadioButton : System.Windows.Forms.RadioButton
    {
    }
}
