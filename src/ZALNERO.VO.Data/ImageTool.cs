/*
 * Renders images for display and converts coordinates between an image's original size and a
 * scaled view. Combine copies the source bitmap, draws the freehand strokes onto it, then rotates
 * the result about its center, so stroke points are in the unrotated image's coordinates.
 * MapToOriginalResolution and MapToScaledResolution scale points by the ratio of the two sizes
 * given to the constructor. Compress re-encodes an image as JPEG at a chosen quality.
 */
using System;
using ZALNERO.VO.SettingsData;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;

namespace ZALNERO.VO.Data
{
	public class ImageTool
	{
        /// <summary>
        /// Both sizes stay empty when the parameterless constructor is used. The mapping methods
        /// then return points unchanged.
        /// </summary>
        protected Size originalSize, scaledDestinationSize;

		public ImageTool() {}

		public ImageTool(Size originalSize, Size scaledDestinationSize) {
            this.originalSize = originalSize;
            this.scaledDestinationSize = scaledDestinationSize;
        }

        private Image CloneImage(Image image)
        {
            // Redrawing onto a new 32-bit ARGB bitmap gives a copy that does not depend on the
            // source image's stream.
            Bitmap clone = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics gr = Graphics.FromImage(clone);
            gr.DrawImage(image, 0, 0, image.Width, image.Height);
            gr.Dispose();
            return clone as Image;
        }


        private Bitmap rotateImage(Bitmap source, float angle)
        {
            //create a new empty bitmap to hold rotated image
            Bitmap returnBitmap = new Bitmap(source.Width, source.Height);
            //make a graphics object from the empty bitmap
            Graphics g = Graphics.FromImage(returnBitmap);
            //move rotation point to center of image
            g.FillRectangle(Brushes.Black, 0, 0, source.Width, source.Height);

            // The output keeps the source's width and height. Rotated content that falls outside
            // is clipped, and the uncovered corners show the black fill drawn just before.
            g.TranslateTransform((float)source.Width / 2, (float)source.Height / 2);
            //rotate
            g.RotateTransform(angle);
            //move image back
            g.TranslateTransform(-(float)source.Width / 2, -(float)source.Height / 2);
            //draw passed in image onto graphics object
            g.DrawImage(source, new Point(0, 0));
            //return rotated bitmap
            return returnBitmap;
        }

        private Bitmap DrawStroke(Bitmap image, FreeStrokeData freeStrokes)
        {
            Pen myPen = null;

            Graphics graphs = Graphics.FromImage(image);
            graphs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (freeStrokes != null && freeStrokes.Count > 0)
            {
                foreach (FreeStroke stroke in freeStrokes)
                {
                    // Null strokes and strokes with one point are skipped. The bitmap passed in is
                    // drawn on and returned as the same instance.
                    if (stroke != null && stroke.Count > 1)
                    {
                        myPen = new Pen(stroke.LineColor, stroke.Width);
                        myPen.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                        // Segments join each point to the one before it. The first pass draws a
                        // zero-length line from the first point to itself.
                        Point lastPoint = stroke[0];
                        foreach (Point point in stroke)
                        {
                            graphs.DrawLine(myPen, lastPoint, point);
                            lastPoint = point;
                        }
                        myPen.Dispose();
                        myPen = null;
                    }
                }
            }



            return image;
        }

        protected Image Combine(Image image, int angle, FreeStrokeData strokes)
        {
            // Copying into a new Bitmap leaves the caller's image untouched.
            Bitmap combinedImage = new Bitmap(image);
            // Strokes are drawn before rotating, so they turn together with the picture.
            combinedImage = DrawStroke(combinedImage, strokes);
            combinedImage = rotateImage(combinedImage, angle);
            return combinedImage;
        }

        ///<summary>
        /// Find the location in the original image
        /// that matches a specific image pixel in the scaled destination...
        ///</summary>
        public Point MapToOriginalResolution(Point point)
        {
            // This actually maps a point in the scaled image to the actual resolution
            // of the original image, so we can replay the image drawn by a client...
            if (this.originalSize.IsEmpty || this.scaledDestinationSize.IsEmpty)
                return (point);
            // For example, with an original size of 1000x800 and a scaled size of 500x400, the
            // point (250,100) maps to (500,200). The casts truncate rather than round.
            point.X = (int)((double)point.X / (double)this.scaledDestinationSize.Width * this.originalSize.Width);
            point.Y = (int)((double)point.Y / (double)this.scaledDestinationSize.Height * this.originalSize.Height);
            return point;
        }

        ///<summary>
        /// Find the location (x,y) of a Free stroke in the original
        /// image, and present it in the correctly scaled size of the
        /// scaled destination image...
        ///</summary>
        public Point MapToScaledResolution(Point point)
        {
            if (this.originalSize.IsEmpty || this.scaledDestinationSize.IsEmpty)
                return (point);
            // For example, 1000 wide scaled to 500 maps X=333 to 166.5, which truncates to 166.
            point.X = (int)((double)point.X / (double)this.originalSize.Width * this.scaledDestinationSize.Width);
            point.Y = (int)((double)point.Y / (double)this.originalSize.Height * this.scaledDestinationSize.Height);
            return point;
        }

        public Image Compress(Image image, int quality)
        {
            // Quality is the JPEG encoder quality and must be between 0 and 100 inclusive.
            if (quality < 0 || quality > 100)
                throw new Exception("Iligal quality value");

            Image result = null;

            try
            {
                //ensure the image to be unlocked after Image.FromStream()
                Image bitmap = this.CloneImage(image);

                ImageCodecInfo myImageCodecInfo = null;
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (long)quality);
                myEncoderParameters.Param[0] = myEncoderParameter;
                myImageCodecInfo = null;
                ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                int i;
                // The encoder is chosen by MIME type. If no JPEG encoder is found, the codec stays
                // null and the save below fails.
                for (i = 0; i < encoders.Length; i++)
                {
                    if (encoders[i].MimeType == "image/jpeg")
                    {
                        myImageCodecInfo = encoders[i];
                        break;
                    }
                }

                MemoryStream stream = new MemoryStream();

                bitmap.Save(stream, myImageCodecInfo, myEncoderParameters);

                // The stream is left open because the returned image reads from it.
                result = Image.FromStream(stream);
            }
            catch (Exception e)
            {
                // Any failure is only traced, and the method then returns null, so callers must
                // check the result.
                Trace.WriteLine(e.Message);
            }

            return result;

        }

		/// <summary>
		/// This overload rotates the picture without drawing any strokes.
		/// </summary>
		public Image Combine(Image image,  int angle) {

            Bitmap combinedImage = new Bitmap(image);
            combinedImage = rotateImage(combinedImage, angle);
            return combinedImage;
        }

        public Image Combine(ImageData imageData) {

            if (imageData == null)
                throw new Exception("Cannot Combine and image with ImageData==null!");
            return Combine( imageData.Image, imageData.Angle, imageData.FreeStroke);
        }
	}
}
