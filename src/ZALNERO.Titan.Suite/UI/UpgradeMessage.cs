using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Asks whether the device's firmware shall be replaced by the one that came with the suite:
    /// Yes or No. The suite hides it when the device is lost while it is open.
    /// </summary>
    public class UpgradeMessage : GradientForm
    {
        private readonly System.Windows.Forms.Label labelMessage;

        public UpgradeMessage()
        {
            Text = Properties.Resources.FirmwareUpgrade;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 160);

            labelMessage = new System.Windows.Forms.Label
            {
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Size = new Size(396, 96),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom
            };
            ZenveNo.UI.Button buttonYes = new ZenveNo.UI.Button
            {
                Text = "Yes",
                DialogResult = DialogResult.Yes,
                Size = new Size(90, 26),
                Location = new Point(222, 122),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            ZenveNo.UI.Button buttonNo = new ZenveNo.UI.Button
            {
                Text = "No",
                DialogResult = DialogResult.No,
                Size = new Size(90, 26),
                Location = new Point(318, 122),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            Controls.Add(labelMessage);
            Controls.Add(buttonYes);
            Controls.Add(buttonNo);
            AcceptButton = buttonYes;
            CancelButton = buttonNo;
        }

        /// <summary>
        /// Shows the question and returns Yes or No.
        /// </summary>
        public DialogResult Show(string message)
        {
            labelMessage.Text = message;
            return ShowDialog();
        }
    }
}
