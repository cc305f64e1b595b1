/*
 * Shows a borderless, fixed-size box with a bold message and an optional smaller Description line,
 * placed over the owner's window. The static Show creates one and displays it, and the instance
 * Show works out where to place the box each time it is shown. The box is painted at once on
 * showing and on every Description change, instead of waiting for the message loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A plain box with a message shown over a window while it is busy; disposing it closes it.
    /// </summary>
    public class SplashSolid : Form
    {
        private readonly Control owner;
        private string description = string.Empty;

        /// <summary>
        /// The constructor is protected, so code outside this class and its subclasses gets a box
        /// only through the static Show.
        /// </summary>
        protected SplashSolid(Control owner, string text)
        {
            this.owner = owner;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            ControlBox = false;
            // Manual positioning is required because Show sets Location itself.
            StartPosition = FormStartPosition.Manual;
            BackColor = Colors.BackgroundColorDark;
            ForeColor = Color.White;
            Font = new Font("Tahoma", 11f, FontStyle.Bold);
            Size = new Size(320, 90);
            Text = text;
        }

        /// <summary>
        /// Shows the message over the owner's window and gives back the box; dispose it to close.
        /// </summary>
        public static SplashSolid Show(Control owner, string text)
        {
            SplashSolid splash = new SplashSolid(owner, text);
            splash.Show();
            return splash;
        }

        /// <summary>
        /// A second, smaller line under the message.
        /// </summary>
        public string Description
        {
            get { return description; }
            set
            {
                description = value ?? string.Empty;
                Invalidate();
                // Update paints the new line immediately, so progress text appears even while the
                // caller keeps the UI thread busy.
                Update();
            }
        }

        /// <summary>
        /// Shows the box centred over the owner's window (or the screen) and paints it at once.
        /// </summary>
        public new void Show()
        {
            Form form = owner == null ? null : owner.FindForm();
            // Centres the box on the owner's form when that form is visible, otherwise on the
            // primary screen's working area. For form bounds of (100,100,800,600), the 320x90 box
            // goes to (340,355).
            Rectangle area = form != null && form.Visible ? form.Bounds : Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.X + (area.Width - Width) / 2, area.Y + (area.Height - Height) / 2);
            // Stays on top only when no visible owner form is present to sit over.
            TopMost = form == null || !form.Visible;
            base.Show();
            Refresh();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = ClientRectangle;
            // At the default 320x90 size, the text area is 296x74 after insetting.
            rect.Inflate(-12, -8);
            using (Pen pen = new Pen(ControlPaint.Light(BackColor, 0.4f)))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            if (description.Length == 0)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, rect, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                return;
            }
            // With a description, the message takes the upper three fifths and is bottom-aligned,
            // and the description takes the rest, top-aligned, at 80% of the font size. At 296x74,
            // that gives 44 and 30 pixels.
            Rectangle top = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height * 3 / 5);
            Rectangle bottom = new Rectangle(rect.X, top.Bottom, rect.Width, rect.Height - top.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, top, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom | TextFormatFlags.WordBreak);
            using (Font small = new Font(Font.FontFamily, Font.Size * 0.8f, FontStyle.Regular))
                TextRenderer.DrawText(e.Graphics, description, small, bottom, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);
        }
    }
}
