/*
 * Builds a fixed-size dialog from a UserGuideData object. The constructor lays out a picture and a
 * text label for each switched-on entry among the first four, then sizes the window to fit them.
 * ShowGuidance opens the dialog modally only when the data reports guidance available. OK writes
 * the check box state back into that same object, so the caller sees the change after the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.UI.TEUserGuide
{
    /// <summary>
    /// Shows the user guide: each entry that is switched on, its picture above its text, side by
    /// side. The box at the bottom sets whether the guide is shown when the module starts.
    /// </summary>
    public class GuidanceDialog : GradientForm
    {
        private const int EntryWidth = 210;
        private readonly UserGuideData userGuideData;
        /// <summary>
        /// Count of entries placed so far; it sets each new entry's x position and then the window
        /// width.
        /// </summary>
        private int activePics;

        private System.ComponentModel.IContainer components = null;
        private ZenveNo.UI.CheckBox checkBoxShowGuidance;
        private ZenveNo.UI.Button buttonOK;

        public GuidanceDialog(UserGuideData userGuideData)
        {
            this.userGuideData = userGuideData;
            InitializeComponent();
            // Must run after InitializeComponent, because it uses the check box and OK button
            // created there.
            LoadGuidance();
        }

        /// <summary>
        /// Shows the dialog when at least one entry is switched on.
        /// </summary>
        public void ShowGuidance(IWin32Window owner)
        {
            if (!userGuideData.GuidanceIsAvailable)
                return;
            ShowDialog(owner);
        }

        private void LoadGuidance()
        {
            SuspendLayout();
            // Only indexes 0 to 3 are read, so the guide arrays need at least four items.
            for (int i = 0; i < 4; i++)
            {
                if (!userGuideData.guideShow[i])
                    continue;
                // Entries are 210 pixels apart after a 10-pixel margin, so the third shown entry
                // (activePics 2) starts at x = 430.
                int x = 10 + EntryWidth * activePics;
                PictureBox pic = new PictureBox();
                pic.ImageLocation = TEConstants.ImagePath + userGuideData.guideImage[i];
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                pic.Location = new Point(x, 5);
                pic.Size = new Size(200, 200);
                Controls.Add(pic);
                ZenveNo.UI.Label label = new ZenveNo.UI.Label();
                label.AutoSize = false;
                label.Text = userGuideData.guideText[i];
                label.Location = new Point(x, 210);
                label.Size = new Size(200, 130);
                Controls.Add(label);
                activePics++;
            }
            checkBoxShowGuidance.Checked = userGuideData.showGuidance;
            // With no entries shown, Math.Max keeps one slot (220 wide); three entries give 3 *
            // 210 + 10 = 640.
            ClientSize = new Size(Math.Max(1, activePics) * EntryWidth + 10, 390);
            buttonOK.Location = new Point(ClientSize.Width - 90, 350);
            ResumeLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The setting is saved only here, so closing the dialog any other way leaves
            // showGuidance unchanged.
            userGuideData.showGuidance = checkBoxShowGuidance.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBoxShowGuidance = new ZenveNo.UI.CheckBox();
            this.buttonOK = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // checkBoxShowGuidance
            // 
            this.checkBoxShowGuidance.Location = new Point(10, 352);
            this.checkBoxShowGuidance.Name = "checkBoxShowGuidance";
            this.checkBoxShowGuidance.Size = new Size(300, 22);
            this.checkBoxShowGuidance.Text = "Show the user guide when the module starts";
            // 
            // buttonOK
            // 
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 26);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // GuidanceDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.Controls.Add(this.checkBoxShowGuidance);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GuidanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "User guide";
            this.ResumeLayout(false);
        }
    }
}
