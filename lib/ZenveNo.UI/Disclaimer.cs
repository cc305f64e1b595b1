/*
 * Builds a fixed-size dialog on the teal gradient form with a label holding the given text (or the
 * default text when none is given) and two buttons. The buttons carry OK and Cancel as their
 * DialogResult, so when the dialog is shown with ShowDialog, a click closes it and returns that
 * result. Enter and Escape reach the same buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A dialog showing a disclaimer that the user accepts (OK) or declines (Cancel) before a
    /// function is turned on.
    /// </summary>
    public class Disclaimer : GradientForm
    {
        /// <summary>
        /// Shown whenever the caller passes null or an empty string.
        /// </summary>
        private const string DefaultText =
            "Read the instructions for use before turning this function on. The results it gives are a help to the examiner and do not replace the examiner's judgement.";

        /// <summary>
        /// Creates the dialog with the disclaimer text; an empty text shows the general one.
        /// </summary>
        public Disclaimer(string text)
        {
            Text = "Disclaimer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The layout below fits this size: the label spans 12 to 408 across, and the buttons
            // end at 198 down and at 408 across, leaving 12 pixels of margin on each side.
            ClientSize = new Size(420, 210);

            // The transparent back colour lets the form's gradient show behind the text.
            System.Windows.Forms.Label labelText = new System.Windows.Forms.Label
            {
                Text = string.IsNullOrEmpty(text) ? DefaultText : text,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Size = new Size(396, 146),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom
            };
            // Accept spans 222 to 312 and Decline spans 318 to 408, with a 6-pixel gap; both stay
            // pinned to the lower right.
            Button buttonAccept = new Button
            {
                Text = "Accept",
                DialogResult = DialogResult.OK,
                Size = new Size(90, 26),
                Location = new Point(222, 172),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            Button buttonDecline = new Button
            {
                Text = "Decline",
                DialogResult = DialogResult.Cancel,
                Size = new Size(90, 26),
                Location = new Point(318, 172),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            Controls.Add(labelText);
            Controls.Add(buttonAccept);
            Controls.Add(buttonDecline);
            // Enter clicks Accept and Escape clicks Decline, so Escape returns Cancel.
            AcceptButton = buttonAccept;
            CancelButton = buttonDecline;
        }
    }
}
