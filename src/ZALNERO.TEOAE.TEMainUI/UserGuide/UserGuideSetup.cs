/*
 * Edits a user guide data object in a dialog. The constructor builds the controls and then loads
 * the data into them. Picture choices are held as bare file names in a parallel array, and OK
 * copies every field back. Each picture box loads its image from the guide picture folder joined
 * with that name, so a file picked elsewhere is first copied there. Before OK, only Reset writes
 * to the data object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.UI.TEUserGuide
{
    /// <summary>
    /// Setup of the user guide shown before a test: four entries, each a picture, a text and
    /// whether it is shown, and whether the guide is shown at all. A picture is replaced by
    /// clicking it; the chosen file is copied into the guide picture folder. The guide data change
    /// only on OK.
    /// </summary>
    public class UserGuideSetup : GradientForm
    {
        private readonly UserGuideData userGuideData;
        /// <summary>
        /// File names of the four pictures, indexed like the controls; they reach the guide data
        /// only in buttonOK_Click.
        /// </summary>
        private readonly string[] images = new string[4];
        private readonly OpenFileDialog fileDialog = new OpenFileDialog();

        private System.ComponentModel.IContainer components = null;
        private readonly ZenveNo.UI.CheckBox[] checkBoxShow = new ZenveNo.UI.CheckBox[4];
        private readonly PictureBox[] pictureBoxes = new PictureBox[4];
        private readonly ZenveNo.UI.TextBox[] textBoxes = new ZenveNo.UI.TextBox[4];
        private ZenveNo.UI.CheckBox checkBoxShowGuidance;
        private ZenveNo.UI.Button buttonReset;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public UserGuideSetup(UserGuideData userGuideData)
        {
            this.userGuideData = userGuideData;
            fileDialog.Filter = "Image Files|*.jpeg;*.jpg;*.png;*.bmp";
            fileDialog.InitialDirectory = TEConstants.ImagePath;
            // The control arrays are filled in InitializeComponent, so it must run before
            // ReadFromData.
            InitializeComponent();
            ReadFromData();
        }

        private void ReadFromData()
        {
            checkBoxShowGuidance.Checked = userGuideData.showGuidance;
            // Indexes 0 to 3 of each guide array are read, so each array must hold at least four
            // entries.
            for (int i = 0; i < 4; i++)
            {
                images[i] = userGuideData.guideImage[i];
                checkBoxShow[i].Checked = userGuideData.guideShow[i];
                textBoxes[i].Text = userGuideData.guideText[i];
                // The path is a plain string join, so a stored name "ear.png" opens
                // TEConstants.ImagePath + "ear.png".
                pictureBoxes[i].ImageLocation = TEConstants.ImagePath + images[i];
            }
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            // IndexOf gives -1 for a sender that is none of the four boxes, and the method then
            // does nothing.
            int index = Array.IndexOf(pictureBoxes, sender);
            if (index < 0 || fileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            // The guide keeps only the file name, so a picture from elsewhere is copied into the
            // guide picture folder first.
            string name = Path.GetFileName(fileDialog.FileName);
            string target = TEConstants.ImagePath + name;
            // Copying is skipped when the chosen file already is the target, compared on full
            // paths while ignoring case, because File.Copy onto itself would fail. Otherwise a
            // file of the same name in the folder is overwritten.
            if (!string.Equals(Path.GetFullPath(fileDialog.FileName), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
            {
                if (!Directory.Exists(TEConstants.ImagePath))
                    Directory.CreateDirectory(TEConstants.ImagePath);
                File.Copy(fileDialog.FileName, target, true);
            }
            images[index] = name;
            pictureBoxes[index].ImageLocation = target;
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Reset writes the built-in pictures and texts into the guide data at once.
            userGuideData.Reset();
            ReadFromData();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            userGuideData.showGuidance = checkBoxShowGuidance.Checked;
            for (int i = 0; i < 4; i++)
            {
                userGuideData.guideImage[i] = images[i];
                userGuideData.guideShow[i] = checkBoxShow[i].Checked;
                userGuideData.guideText[i] = textBoxes[i].Text;
            }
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

        /// <summary>
        /// Lays the four entries out as columns 170 pixels apart: column 3 starts at x = 12 + 510 =
        /// 522, and its 160-pixel controls end at 682, inside the 694-pixel client width.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxShowGuidance = new ZenveNo.UI.CheckBox();
            this.buttonReset = new ZenveNo.UI.Button();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            for (int i = 0; i < 4; i++)
            {
                int x = 12 + 170 * i;
                checkBoxShow[i] = new ZenveNo.UI.CheckBox();
                checkBoxShow[i].Location = new Point(x, 12);
                checkBoxShow[i].Name = "checkBoxShow" + (i + 1);
                checkBoxShow[i].Size = new Size(160, 22);
                checkBoxShow[i].Text = "Show picture " + (i + 1);
                pictureBoxes[i] = new PictureBox();
                pictureBoxes[i].BorderStyle = BorderStyle.FixedSingle;
                pictureBoxes[i].Cursor = Cursors.Hand;
                pictureBoxes[i].Location = new Point(x, 38);
                pictureBoxes[i].Name = "pictureBox" + (i + 1);
                pictureBoxes[i].Size = new Size(160, 160);
                pictureBoxes[i].SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBoxes[i].Click += new EventHandler(this.pictureBox_Click);
                textBoxes[i] = new ZenveNo.UI.TextBox();
                textBoxes[i].Location = new Point(x, 204);
                textBoxes[i].Multiline = true;
                textBoxes[i].Name = "textBox" + (i + 1);
                textBoxes[i].Size = new Size(160, 90);
                this.Controls.Add(checkBoxShow[i]);
                this.Controls.Add(pictureBoxes[i]);
                this.Controls.Add(textBoxes[i]);
            }
            // 
            // checkBoxShowGuidance
            // 
            this.checkBoxShowGuidance.Location = new Point(12, 306);
            this.checkBoxShowGuidance.Name = "checkBoxShowGuidance";
            this.checkBoxShowGuidance.Size = new Size(300, 22);
            this.checkBoxShowGuidance.Text = "Show the user guide when the module starts";
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new Point(430, 304);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(80, 26);
            this.buttonReset.Text = "Reset";
            this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(516, 304);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 26);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(602, 304);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 26);
            this.buttonCancel.Text = "Cancel";
            // 
            // UserGuideSetup
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(694, 342);
            this.Controls.Add(this.checkBoxShowGuidance);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserGuideSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "User guide setup";
            this.ResumeLayout(false);
        }
    }
}
