using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.DPUserGuide
{
	/// <summary>
	/// Property class for a user guide item.
	/// </summary>
    [Serializable]
    [XmlRoot("UserGuideItem")]
    public class UserGuideItem
    {
        /// <summary>
        /// The corresponding pictrue for this item.
        /// </summary>
        [XmlIgnore]
        public Bitmap Picture
        {
            get;
            set;
        }

        /// <summary>
        /// Property for the serialized picture.
        /// </summary>
        [XmlElement("Picture")]
        public string PictureSerialized
        {
            get
            {
                // The Bitmap is XmlIgnore'd, so the picture reaches the XML only through this
                // string as Base64-encoded PNG. No picture yields null.
                if (Picture != null)
                    return ToString(Picture);
                return null;
            }
            set
            {
                // Null clears the picture, and so does an empty string, because ToBitmap returns
                // null for it.
                if (value == null)
                    Picture = null;
                else
                    Picture = ToBitmap(value);
            }
        }

        /// <summary>
        /// The corresponding text for this item.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// This property represents to show or to not show this item.
        /// </summary>
        [XmlAttribute]
        public bool Show
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor of class <see cref="UserGuideItem"/>.
        /// </summary>
        public UserGuideItem()
        {
            Picture = null;
            // Text starts as an empty string rather than null, and new items are hidden.
            Text = "";
            Show = false;
        }

        /// <summary>
        /// Resizes an given image.
        /// </summary>
        /// <param name="image">The given image which shall be resized.</param>
        /// <param name="maxSize">the size the image shall be resized to.</param>
        /// <returns>The resized image.</returns>
        public static Image ResizeImage(Image image, Size maxSize)
        {
            SizeF newImageSize = maxSize;

            if (image == null)
                return null;

            // canceling if image smaller than maximum size
            if (image.Width < maxSize.Width && image.Height < maxSize.Height)
                return image;

            // Scales the longer side to the limit and keeps the aspect ratio, e.g. 800x600 into
            // 400x400 gives height 600 / (800 / 400) = 300, so 400x300.
            if (image.Width >= image.Height)
                newImageSize.Height = image.Height / ((float) image.Width / (float) maxSize.Width);
            else
                newImageSize.Width = image.Width / ((float) image.Height / (float) maxSize.Height);

            // The (int) casts truncate, so a scaled side like 299.6 becomes 299 pixels.
            Bitmap newImage = new Bitmap((int) newImageSize.Width, (int) newImageSize.Height);
            Graphics resizedImageGraphics = Graphics.FromImage(newImage);
            resizedImageGraphics.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            resizedImageGraphics.DrawImage(image, 0, 0,
                (int) newImageSize.Width, (int) newImageSize.Height);

            return newImage;
        }

        /// <summary>
        /// Converts a bitmap to a string.
        /// </summary>
        /// <param name="bitmap">The given bitmap.</param>
        /// <returns>The converted string.</returns>
        public static string ToString(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            MemoryStream m = new MemoryStream();
            // PNG is lossless, so a saved and reloaded picture keeps its pixels.
            bitmap.Save(m, ImageFormat.Png);
            byte[] array = m.ToArray();
            return Convert.ToBase64String(array);
        }

        /// <summary>
        /// Converts a string to a bitmap.
        /// </summary>
        /// <param name="bitmapString">The given string to convert.</param>
        /// <returns>The converted bitmap.</returns>
        public static Bitmap ToBitmap(string bitmapString)
        {
            if (bitmapString == null)
                return null;

            if (bitmapString.Length == 0)
                return null;

            Bitmap docIcon;
            // Text that is not valid Base64 throws a FormatException here.
            byte[] newStream = Convert.FromBase64String(bitmapString);
            MemoryStream ms = new MemoryStream(newStream);
            // A Bitmap made from a stream needs that stream open for its whole lifetime, so ms is
            // not disposed.
            docIcon = new Bitmap(ms);

            return docIcon;
        }
    }
}
