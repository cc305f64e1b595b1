/*
 * Shows a dialog with up to four columns, each a picture and its caption, one for every guidance
 * entry whose show flag is set in the shared general settings. The constructor reads the settings,
 * builds the designer controls and then adds the entries left to right, sizing the form to how
 * many were added. ShowGuidance opens the dialog modally only when at least one of the four flags
 * is set. OK writes the checkbox state back to the settings and marks them unsaved if it changed.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.ABRISUIControls;
using ZenveNo.UI;

#endregion

namespace ZALNERO.ABRIS.TestUI
{
    /// <summary>
    /// This class is the representation of the dialog shown at the beginning.
    /// It shows the introductory guidance.
    /// </summary>
    public class IntroDialog : GradientForm
    {
        private IContainer components;
        private ZenveNo.UI.CheckBox checkBoxShowGuidance;
        private GeneralSettings gs;
        /// <summary>
        /// Number of entries added so far; it sets the form width in LoadGuidance.
        /// </summary>
        private int activePics;
        /// <summary>
        /// X position of the next column. It starts at 10 and grows by width after each added
        /// entry.
        /// </summary>
        private int lastXPos = 10;
        /// <summary>
        /// Spacing between columns: a 200-pixel picture plus a 10-pixel gap.
        /// </summary>
        private int width = 210;
        private ZenveNo.UI.Button buttonOK;

        #region Constructors
        /// <summary>
        /// Constructor, initializes the component and loads the guidance.
        /// </summary>
        public IntroDialog()
        {
            // Load GeneralSettings
            gs = TestManager.Instance().SettingHolderObj.GeneralSettings;

            // Must run before LoadGuidance, which sets the checkbox and moves the button that this
            // call creates.
            InitializeComponent();
            LoadGuidance();
        }
        #endregion

        #region Internal Logic
        /// <summary>
        /// if there is something to show the dialog will be shown
        /// </summary>
        public void ShowGuidance()
        {
            // Checks the same four indices that LoadGuidance adds. If none is set, the dialog is
            // not shown and the settings stay unchanged.
            if (!(gs.guidanceSettings.introImageShow[0] || gs.guidanceSettings.introImageShow[1] ||
                gs.guidanceSettings.introImageShow[2] || gs.guidanceSettings.introImageShow[3]))
            {
                return;
            }

            ShowDialog();
        }

        /// <summary>
        /// Event triggered by the OK Button. Closes the Dialog and saves the changes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The settings are marked unsaved only when the value really changed, so OK without
            // toggling leaves isSaved as it was.
            if (checkBoxShowGuidance.Checked != gs.showIntroductionDialog)
            {
                gs.showIntroductionDialog = this.checkBoxShowGuidance.Checked;
                gs.isSaved = false;
            }
            this.Close();
        }

        /// <summary>
        /// Adds the guidance to the dialog.
        /// </summary>
        private void LoadGuidance()
        {
            this.SuspendLayout();

            // Is the Guidance necessary?
            AddEntry(0);
            AddEntry(1);
            AddEntry(2);
            AddEntry(3);

            // Replaces the designer's default checked state with the stored setting.
            checkBoxShowGuidance.Checked = gs.showIntroductionDialog;

            // Example: with three active entries the width is 210 * 3 + 20 = 650; with none it is
            // 20. The button sits 100 pixels from the right edge.
            this.Size = new Size(width * activePics + 20, 425);
            buttonOK.Location = new Point(this.Width - 100, 350);
            this.ResumeLayout();

        }

        /// <summary>
        /// Adds an entry (consisting of a text and a picture) to the introductory guidance.
        /// </summary>
        /// <param name="index">Index of the guidance</param>
        private void AddEntry(int index)
        {
            if (gs.guidanceSettings.introImageShow[index])
            {
                PictureBox pic = new PictureBox();
                pic.ImageLocation = ABRISConstants.ImagePath + gs.guidanceSettings.introImagePath[index];
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                pic.Location = new Point(lastXPos, 5);
                pic.Size = new Size(200, 200);
                Controls.Add(pic);
                ZenveNo.UI.Label lbl = new ZenveNo.UI.Label();
                lbl.AutoSize = false;
                // Longer texts are cut to maxGuidanceLength characters and get "..." appended, so
                // a caption is at most three characters longer than the limit.
                if (gs.guidanceSettings.introImageText[index].Length > ABRISConstants.maxGuidanceLength)
                {
                    lbl.Text =
                        gs.guidanceSettings.introImageText[index].Substring(0, ABRISConstants.maxGuidanceLength) +
                        "...";
                }
                else
                {
                    lbl.Text = gs.guidanceSettings.introImageText[index];
                }
                lbl.Location = new Point(lastXPos, 210);
                lbl.Size = new Size(200, 150);
                Controls.Add(lbl);
                // The next entry's column moves right only when this one was shown, so hidden
                // entries leave no gaps.
                lastXPos += width;
                activePics++;
            }
        }
        #endregion

        #region IDisposable implementation / Component stuff
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntroDialog));
            this.checkBoxShowGuidance = new ZenveNo.UI.CheckBox();
            this.buttonOK = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // checkBoxShowGuidance
            // 
            resources.ApplyResources(this.checkBoxShowGuidance, "checkBoxShowGuidance");
            this.checkBoxShowGuidance.Checked = true;
            this.checkBoxShowGuidance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowGuidance.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowGuidance.Image = null;
            this.checkBoxShowGuidance.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowGuidance.Name = "checkBoxShowGuidance";
            this.checkBoxShowGuidance.UseVisualStyleBackColor = true;

            // 
            // buttonOK
            // 
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // IntroDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxShowGuidance);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntroDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
