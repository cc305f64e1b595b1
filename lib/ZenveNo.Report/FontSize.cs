namespace ZenveNo.Report
{
    /// <summary>
    /// The text size of the report editor.
    /// </summary>
    public enum FontSize
    {
        Small
    }
}
