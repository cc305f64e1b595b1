using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.DPOAE.DPUserGuide
{
    /// <summary>
    /// Edits one item of the user guide: its picture (click it to choose an image file), its
    /// text and whether it is shown. Remove asks the owner to take the item away.
    /// </summary>
    public partial class UserGuideItemEdit : UserControl
    {
        private static readonly Size MaxPictureSize = new Size(160, 120);

        /// <summary>
        /// The user asked to remove the item.
        /// </summary>
        public event EventHandler RemoveRequested;

        public UserGuideItemEdit()
        {
            InitializeComponent();
        }

        public Image Picture
        {
            get { return pictureBoxPicture.Image; }
            set { pictureBoxPicture.Image = value; }
        }

        public string DisplayText
        {
            get { return textBoxText.Text; }
            set { textBoxText.Text = value; }
        }

        /// <summary>
        /// The item's text; the same as DisplayText.
        /// </summary>
        public override string Text
        {
            get { return DisplayText; }
            set { DisplayText = value; }
        }

        public bool ShowItem
        {
            get { return checkBoxShow.Checked; }
            set { checkBoxShow.Checked = value; }
        }

        private void pictureBoxPicture_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.bmp;*.gif";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                try
                {
                    using (Image image = Image.FromFile(dialog.FileName))
                    {
                        // The picture is copied, so the file is not kept open.
                        Picture = new Bitmap(UserGuideItem.ResizeImage(image, MaxPictureSize));
                    }
                }
                catch (Exception)
                {
                    ZenveNo.UI.MessageBox.Show(this, Properties.Resources.InvalidImage, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            if (RemoveRequested != null)
                RemoveRequested(this, EventArgs.Empty);
        }
    }
}
