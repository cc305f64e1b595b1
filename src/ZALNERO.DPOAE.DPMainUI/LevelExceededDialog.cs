using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPMainUI.Properties;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// Tells that the stimulus level is too high while the measurement waits. It is closed by the
    /// main screen once the level is normal again; closing it by hand resets the level exceeded
    /// state of the running test.
    /// </summary>
    public class LevelExceededDialog : GradientForm
    {
        private readonly DPMainUI mainUI;
        private readonly ZenveNo.UI.Label labelMessage;
        private readonly ZenveNo.UI.Button buttonOk;

        public LevelExceededDialog(DPMainUI mainUI)
        {
            this.mainUI = mainUI;

            labelMessage = new ZenveNo.UI.Label
            {
                Text = Resources.LevelExceeded,
                ForeColor = Color.White,
                Location = new Point(12, 12),
                Size = new Size(336, 60),
                TextAlign = ContentAlignment.MiddleLeft,
            };
            buttonOk = new ZenveNo.UI.Button
            {
                Text = "OK",
                Location = new Point(258, 80),
                Size = new Size(90, 30),
                DialogResult = DialogResult.OK,
            };
            buttonOk.Click += OnButtonOkClick;

            Text = Resources.LevelExceededTitle;
            ClientSize = new Size(360, 122);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            Controls.Add(labelMessage);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            mainUI.ResetLevelExceeded();
            Close();
        }
    }
}
