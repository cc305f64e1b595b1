/*
 * A printable logo element that stores its picture as a base64 PNG string in PrintSettings and
 * keeps a decoded Bitmap for drawing. Choosing a print type drives the element: the select type
 * opens a file dialog and stores a resized image, and the rotate type turns the image a quarter
 * turn and re-encodes it. Any other type decodes PrintSettings again, as GetData also does. Print
 * and OnPaint draw the bitmap, and Print shows a placeholder text when there is no image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ZenveNo.PrintWizard.GeneralPrintElements.Properties;
using ZenveNo.UI;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    public class Logo : PrintElementBase, IPrintable
    {
		/// <summary>
		/// Names of the three print types, which the PrintType setter switches on.
		/// </summary>
		private const string displayImage = "DisplayImage";
		private const string selectImage = "SelectImage";
		private const string printElementName = "Logo";
		private const string rotateImage = "RotateImage";
		
		/// <summary>
		/// Selecting or rotating writes the bitmap back to PrintSettings, keeping the two in step.
		/// </summary>
		private Bitmap image;
        private bool disposed;

        /// <summary>
        /// Hides the base property: assigning runs an action chosen by the type's Name instead of
        /// storing the value, while reading still returns base.PrintType.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectImage:
                            DisplayFileDialog();
                            break;
                        case rotateImage:
							if(image != null)
							{
								// Rotation happens in place and is re-encoded at once, so each
								// rotate selection adds another quarter turn.
								image.RotateFlip(RotateFlipType.Rotate90FlipNone);

								PrintSettings = ToString(image);
							}
							break;
                        default:
                            // Without stored settings, the current image is kept.
                            if (PrintSettings != null)
                            {
                                image = ToBitmap(PrintSettings);
                            }
                            break;
                    }
                }
            }
        }

        public void Print(Graphics content, IControl control, bool designMode)
        {
            if (image != null)
            {
                var pb = Rectangle.Truncate(control.PrintBounds);

                // Keeps the image's aspect ratio at the control's width; e.g. a 200x100 image in a
                // 300-wide control gives height 150.
                int height = (int)Math.Round(image.Height / (float)image.Width * control.Size.Width);

                // The control itself is resized during printing to fit the picture height.
                control.Size = new Size(control.Size.Width, height);

                // The print rectangle takes the new height divided by the control's ScaleY.
                pb.Height = (int)(control.Size.Height / control.ScaleY);

                content.DrawImage(image, pb);
            }
            else
            {
                // Without an image, the clinic-logo label is drawn centred in black so the element
                // still shows.
                string text = Resources.ClinicLogo;
                Shapes.DrawText(content, Rectangle.Truncate(control.PrintBounds), text, Fonts.Normal, HorizontalAlignment.Center, Color.Black, true, true);
            }   
        }


        #region Constructor
        public Logo()
        {
            PrintSettings = null;

            PrintName = printElementName;

            PrintDisplayName = Resources.ClinicLogo;

            SetPrintTypes = new PageElementTypeCollection(

				new[] { 
					new PageElementType(displayImage, Resources.DisplayImage, true),
                    new PageElementType(selectImage, Resources.SelectImage, false),
                    new PageElementType(rotateImage, Resources.Rotate, false)
                }
            );

            // Assigns through base so that the hiding setter's actions, such as the file dialog,
            // do not run during construction.
            base.PrintType = GetPrintTypes[0];
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The bitmap is released only on an explicit dispose, and the flag keeps it from being
        /// disposed twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(!disposed)
            {
                if(disposing)
                {
                    if(image != null)
                    {
                        image.Dispose();
                    }
                }
            }

            disposed = true;

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (image != null)
            {
                // Stretches the bitmap over the whole client area without keeping its proportions.
                e.Graphics.DrawImage(image, ClientRectangle);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the bitmap from the stored string; nothing changes when PrintSettings is null.
        /// </summary>
        protected override void GetData()
        {
            if (PrintSettings != null)
            {
                image = ToBitmap(PrintSettings);
            }
        }

        private void DisplayFileDialog()
        {
            var f = new OpenFileDialog
                        {
                            Multiselect = false,
                            Filter = "Jpeg (*.jpg)|*.jpg|Png (*.png)|*.png|All files (*.*)|*.*"
                        };

            // Cancelling leaves both the image and PrintSettings unchanged.
            if (f.ShowDialog() == DialogResult.OK)
            {
                Image orig = Image.FromFile(f.FileName);
                // The preferred size bounds both sides, so the longer side ends up at most that
                // many pixels.
                var s = new Size(Settings.Default.PreferredImageSize, Settings.Default.PreferredImageSize);
                image = (Bitmap) ResizeImage(orig, s);

                PrintSettings = ToString(image);
            }
        }

        private static Image ResizeImage(Image image, Size maxSize)
        {
            // Starts from the maximum on both sides, and only the shorter side is recomputed
            // below.
            var newSize = (SizeF)maxSize;

            if (image == null) return null;

            // Images smaller than the limit in both dimensions are returned unchanged, without
            // copying.
            if (image.Width < maxSize.Width && image.Height < maxSize.Height)
            {
                return image;
            }

            // E.g. 1000x500 with a 200 limit gives 200x100, and 500x1000 gives 100x200.
            if (image.Width >= image.Height)
            {
                newSize.Height = image.Height / ((float) image.Width / maxSize.Width);
            }
            else
            {
                newSize.Width = image.Width / ((float) image.Height / maxSize.Height);
            }

            // The computed sizes are truncated to whole pixels.
            var bmp = new Bitmap((int) newSize.Width, (int) newSize.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, 0, 0, (int) newSize.Width, (int) newSize.Height);

            return bmp;
        }

        /// <summary>
        /// Convert a Bitmap to a string
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static string ToString(Bitmap bitmap)
        {
            // Encodes as PNG, so the round trip through text keeps every pixel; a null bitmap
            // gives null.
            if (bitmap != null)
            {
                var stream = new MemoryStream();

                bitmap.Save(stream, ImageFormat.Png);

                byte[] bitmapBytes = stream.ToArray();

                return Convert.ToBase64String(bitmapBytes);
            }
            return null;
        }

        /// <summary>
        /// Convert a string to a Bitmap
        /// </summary>
        /// <param name="bitmapString"></param>
        /// <returns></returns>
        public static Bitmap ToBitmap(string bitmapString)
        {
            // Null or empty text means there is no image.
            if (bitmapString == null || bitmapString.Length == 0)
            {
                return null;
            }

            // Text that is not valid base64 throws FormatException here.
            byte[] bytes = Convert.FromBase64String(bitmapString);

            var stream = new MemoryStream(bytes);

            return new Bitmap(stream);
        }
    }
}
