namespace ZenveNo.UI
{
    /// <summary>
    /// The range of the scroll bars whose Value reaches Maximum: the base range grows by the
    /// thumb (LargeChange) so that the thumb fits inside it.
    /// </summary>
    internal static class ScrollBarRange
    {
        internal static void Update(System.Windows.Forms.ScrollBar scrollBar, int maximum)
        {
            int top = System.Math.Max(maximum, scrollBar.Minimum) + scrollBar.LargeChange - 1;
            if (scrollBar.Value > System.Math.Max(maximum, scrollBar.Minimum))
                scrollBar.Value = System.Math.Max(maximum, scrollBar.Minimum);
            scrollBar.Maximum = top;
        }
    }
}
