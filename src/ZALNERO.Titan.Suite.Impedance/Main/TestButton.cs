using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// One test of the protocol in the test list: a button with the test name, a check box for
    /// running the test automatically, a frame while it is the active test and a mark when the
    /// test holds data for the current ear.
    /// </summary>
    public class TestButton : ZenveNo.UI.Button
    {
        private const int BoxSize = 13;
        private bool isChecked;
        private bool checkboxEnabled = true;
        private bool active;
        private bool hasDataChecked;

        /// <summary>
        /// The auto run check box was ticked or cleared, by a click or by the screen.
        /// </summary>
        public event EventHandler CheckedStateChanged;

        public TestButton()
        {
            Height = 30;
            ForeColor = Color.White;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Padding = new Padding(BoxSize + 6, 0, 0, 0);
        }

        /// <summary>
        /// Whether the test runs automatically when the protocol is run.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                Invalidate();
                if (CheckedStateChanged != null)
                    CheckedStateChanged(this, EventArgs.Empty);
            }
        }

        public bool CheckboxEnabled
        {
            get { return checkboxEnabled; }
            set { checkboxEnabled = value; Invalidate(); }
        }

        /// <summary>
        /// The test shown in the content frame.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; Invalidate(); }
        }

        /// <summary>
        /// The test holds data for the current ear.
        /// </summary>
        public bool HasDataChecked
        {
            get { return hasDataChecked; }
            set { hasDataChecked = value; Invalidate(); }
        }

        private Rectangle BoxBounds
        {
            get { return new Rectangle(5, (Height - BoxSize) / 2, BoxSize, BoxSize); }
        }

        /// <summary>
        /// A click on the check box toggles it; a click elsewhere is a click on the test.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (checkboxEnabled && mevent.Button == MouseButtons.Left && BoxBounds.Contains(mevent.Location))
            {
                Checked = !Checked;
                return;
            }
            base.OnMouseUp(mevent);
        }

        protected override void OnClick(EventArgs e)
        {
            Point mouse = PointToClient(MousePosition);
            if (checkboxEnabled && BoxBounds.Contains(mouse))
                return;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Graphics g = pevent.Graphics;
            ControlPaint.DrawCheckBox(g, BoxBounds, (isChecked ? ButtonState.Checked : ButtonState.Normal) |
                                                    (checkboxEnabled ? ButtonState.Normal : ButtonState.Inactive));
            if (hasDataChecked)
            {
                using (Brush brush = new SolidBrush(Color.White))
                    g.FillEllipse(brush, Width - 14, (Height - 8) / 2, 8, 8);
            }
            if (active)
            {
                using (Pen pen = new Pen(Color.White, 2))
                    g.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
            }
        }
    }
}
