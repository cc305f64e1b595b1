namespace ZenveNo.UI
{
    /// <summary>
    /// A date and time picker of the maker's screens.
    /// </summary>
    public class DateTimePicker : System.Windows.Forms.DateTimePicker
    {
    }
}
