using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A dialog giving the user a hint, with a box to stop it being shown again.
    /// </summary>
    public class Hint : GradientForm
    {
        private readonly System.Windows.Forms.CheckBox checkBoxDoNotShow;

        /// <summary>
        /// Creates the dialog with the hint, its title and whether hints are shown (the box
        /// starts unticked when they are).
        /// </summary>
        public Hint(string text, string title, ref bool showHint)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 190);

            System.Windows.Forms.Label labelText = new System.Windows.Forms.Label
            {
                Text = text,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Size = new Size(376, 120),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom
            };
            checkBoxDoNotShow = new System.Windows.Forms.CheckBox
            {
                Text = "Do not show this hint again",
                Checked = !showHint,
                BackColor = Color.Transparent,
                AutoSize = true,
                Location = new Point(12, 150),
                Anchor = AnchorStyles.Left | AnchorStyles.Bottom
            };
            checkBoxDoNotShow.CheckedChanged += CheckBoxDoNotShow_CheckedChanged;
            Button buttonOk = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Size = new Size(80, 26),
                Location = new Point(308, 152),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            Controls.Add(labelText);
            Controls.Add(checkBoxDoNotShow);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
        }

        /// <summary>
        /// Raised when the user ticks or clears the box.
        /// </summary>
        public event EventHandler ShowHintChecked;

        /// <summary>
        /// Whether the hint is to be shown again (the box is not ticked).
        /// </summary>
        public bool ShowHint
        {
            get { return !checkBoxDoNotShow.Checked; }
        }

        private void CheckBoxDoNotShow_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowHintChecked != null)
                ShowHintChecked(this, e);
        }
    }
}
