namespace ZenveNo.UI
{
    /// <summary>
    /// The panel holding a module's menu buttons, in the dark menu colour under white captions
    /// unless set otherwise; a see-through back colour tints the dark menu colour under it.
    /// </summary>
    public class MenuPanel : Panel
    {
        public MenuPanel()
        {
            BackColor = Colors.BackgroundColorDark;
            ForeColor = System.Drawing.Color.White;
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (BackColor.A < 255)
            {
                Shapes.DrawRectangle(e.Graphics, FaceRectangle, RoundCorners, CornerRadius, Colors.BackgroundColorDark);
                Shapes.DrawRectangle(e.Graphics, FaceRectangle, RoundCorners, CornerRadius, BackColor);
            }
        }
    }
}
