namespace ZenveNo.UI
{
    /// <summary>
    /// The panel holding a module's menu buttons, in the dark menu colour unless set otherwise.
    /// </summary>
    public class MenuPanel : Panel
    {
        public MenuPanel()
        {
            BackColor = Colors.BackgroundColorDark;
        }
    }
}
