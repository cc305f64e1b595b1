namespace ZenveNo.UI
{
    /// <summary>
    /// A track bar of the maker's screens.
    /// </summary>
    public class TrackBar : System.Windows.Forms.TrackBar
    {
    }
}
