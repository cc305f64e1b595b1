using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A button whose image can have a colour made transparent, in the standard look or one of the
    /// maker's styles.
    /// </summary>
    public class Button : System.Windows.Forms.Button
    {
        /// <summary>
        /// The button styles; a style named M and a colour is drawn flat in that colour.
        /// </summary>
        public enum Style
        {
            Standard,
            /// <summary>Flat, dark violet (#350075), white text.</summary>
            M350075
        }

        private Color imageTransparentColor = Color.Empty;
        private Style buttonStyle = Style.Standard;
        private Image originalImage;

        /// <summary>
        /// The image on the button; pixels of ImageTransparentColor are left out.
        /// </summary>
        public new Image Image
        {
            get { return base.Image; }
            set
            {
                originalImage = value;
                ApplyImage();
            }
        }

        /// <summary>
        /// The colour of the image that is drawn transparent; Empty keeps the image as it is.
        /// </summary>
        public Color ImageTransparentColor
        {
            get { return imageTransparentColor; }
            set
            {
                imageTransparentColor = value;
                ApplyImage();
            }
        }

        /// <summary>
        /// The style the button is drawn in.
        /// </summary>
        [DefaultValue(Style.Standard)]
        public Style ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                if (value == Style.M350075)
                {
                    FlatStyle = FlatStyle.Flat;
                    FlatAppearance.BorderSize = 0;
                    BackColor = Color.FromArgb(0x35, 0x00, 0x75);
                    ForeColor = Color.White;
                }
                else
                {
                    FlatStyle = FlatStyle.Standard;
                    UseVisualStyleBackColor = true;
                }
            }
        }

        private void ApplyImage()
        {
            Bitmap bitmap = originalImage as Bitmap;
            if (bitmap == null || imageTransparentColor.IsEmpty)
            {
                base.Image = originalImage;
                return;
            }
            Bitmap copy = new Bitmap(bitmap);
            copy.MakeTransparent(imageTransparentColor);
            base.Image = copy;
        }
    }
}
