/*
 * Represents one captured image together with its rotation angle and the freehand strokes drawn on
 * it, building on the shared test fields in TestData. SaveData writes the base fields, the image
 * as Base64-encoded JPEG, the angle and the strokes under a VOImage element. LoadData reads that
 * element back and marks the object read-only through the base class. The Angle and FreeStroke
 * setters raise the base Changed event. Dispose releases the image and drops the strokes.
 */
using System;
using System.Xml;
using System.Drawing;
using ZALNERO.VO.SettingsData;
using System.IO;
using System.Drawing.Imaging;
using ZenveNo.XmlTools;

namespace ZALNERO.VO.Data
{
    /// <summary>
    /// An image with collected information.
    /// </summary>
    public class ImageData : TestData, IComparable, IDisposable
    {
        #region Member variables
        private int angle = 0;
        public int Angle
        {
            get { return angle; }
            set
            {
                // The event fires only on a real change, so setting the same angle again notifies
                // nobody.
                if (this.angle != value)
                {
                    this.angle = value;
                    SignalChanged();
                }
            }
        }


        /// <summary>
        /// The image of the session
        /// </summary>
        private Image image;
        public Image Image
        {
            get { return this.image; }
        }



        private FreeStrokeData stroke;
        /// <summary>
        /// Get the current FreeStroke of this test session...
        /// </summary>
        public FreeStrokeData FreeStroke
        {
            get { return stroke; }
            set
            {
                // Unlike Angle, this raises Changed on every assignment, even when the same
                // instance is set again.
                this.stroke = value;
                SignalChanged();
            }
        }
        #endregion

        #region Constructors

        public ImageData()
        {
            type = "ImageData";
        }

        /// <summary>
        /// This is the only public way to set the image. Otherwise it is set only by LoadData.
        /// </summary>
        public ImageData(ZenveNo.GeneralSuiteAndModuleInterface.EarSide earside, Image image)
            : base()
        {
            type = "ImageData";
            this.Earside = earside;
            this.image = image;
        }
        #endregion

        #region Save and load methods
        internal void SaveData(XmlElement measuredElement)
        {
            XmlElement voImgElement = XmlHelper.AddElement(measuredElement, "VOImage");
            base.SaveData(voImgElement);
            // The image is re-encoded as JPEG on every save, so each save and load cycle can
            // change pixel values.
            XmlHelper.AddElement(voImgElement, "Image", ImageToBase64(this.image));
            XmlHelper.AddElement(voImgElement, "Angle", this.Angle.ToString());
            if (stroke != null)
                this.stroke.SaveToXML(voImgElement);
        }

        internal void LoadData(XmlElement measuredNode)
        {
            XmlElement voImgElement = XmlHelper.SelectSingleNode(measuredNode, "VOImage");
            // When the VOImage element is absent, nothing is loaded and the object keeps its
            // current values.
            if (voImgElement != null)
            {
                base.LoadData(voImgElement);
                string imageString = XmlHelper.SelectSingleNode(voImgElement, "Image").InnerText;
                this.image = Base64ToImage(imageString);
                // Angle is optional in the XML. Assigning it through the property can raise
                // Changed while loading.
                if (XmlHelper.SelectSingleNode(voImgElement, "Angle") != null)
                    this.Angle = System.Convert.ToInt32(XmlHelper.SelectSingleNode(voImgElement, "Angle").InnerText);
                XmlElement fsElement = XmlHelper.SelectSingleNode(voImgElement, "FreeStrokeData");
                // Without a FreeStrokeData element, any existing stroke data is kept rather than
                // cleared.
                if (fsElement != null)
                {
                    stroke = new FreeStrokeData();
                    stroke.LoadFromXML(fsElement);
                }
            }
        }
        #endregion

        #region Convertion image/string
        private byte[] imageToByteArray(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // The stream holds the JPEG bytes, and ToArray returns a copy of them.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            return ms.ToArray();
        }
        private Image byteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is not closed here. GDI+ reads from it for the lifetime of an image
            // created by Image.FromStream.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image returnImage = Image.FromStream(ms);
            return returnImage;
        }

        private string ImageToBase64(Image image)
        {
            Byte[] bytes = imageToByteArray(image);
            return Convert.ToBase64String(bytes);
        }
        private Image Base64ToImage(string image)
        {
            Byte[] bytes = Convert.FromBase64CharArray(image.ToCharArray(),0,image.Length);
            return byteArrayToImage(bytes);
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Throws if obj is not an ImageData; this orders by creation time.
            ImageData other = (ImageData)obj;
            if (this.CreatedDateTime == other.CreatedDateTime)
            {
                return 0;
            }
            else
                return System.Collections.Comparer.Default.Compare(this.CreatedDateTime, other.CreatedDateTime);
        }

        #endregion

        public FreeStrokeData GetFreeStroke()
        {
            return this.stroke;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // After this call, Image, FreeStroke and GetFreeStroke all return null.
            if (this.image != null)
                this.image.Dispose();
            this.image = null;
            this.stroke = null;
        }

        #endregion
    }
}
