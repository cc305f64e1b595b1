/*
 * Holds one overlay: a frequency and intensity paired with either a phoneme string (with a font
 * size) or a bitmap, and reads and writes it as XML. SetPhoneme, SetImage and LoadFromXML are the
 * paths that set the kind; the individual property setters change one field and leave the kind
 * alone. Every mutating path raises DataChanged after it has written its fields. Equals compares
 * the shared numbers first and then only the content that matches the kind. GetAsXML and
 * LoadFromXML share an element layout and an invariant number format.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using ZenveNo.XmlTools;
using System.Globalization;

namespace REMCommon.Overlay
{
    public class Overlay
    {
        public delegate void DataChangedHandler(object sender);

        public Guid Guid { get; set; }

        public enum Type
        {
            Undef,
            Phoneme,
            Image
        }

        /// <summary>
        /// Stays Undef until SetPhoneme, SetImage or LoadFromXML assigns a kind.
        /// </summary>
        private Type myType = Type.Undef;
        private double frequency;
        private double intensity;
        private Bitmap bitmap;
        /// <summary>
        /// Nothing in this class changes this value except LoadFromXML, so phoneme overlays built
        /// in code keep 13.
        /// </summary>
        private int fontsize = 13;
        private string phoneme = "";

        /// <summary>
        /// Backing delegate for DataChanged; it is null while nobody is subscribed, which is why
        /// every raise checks it first.
        /// </summary>
        private DataChangedHandler DataChangedEvent;

        public Type GetType
        {
            get { return myType; }
        }
        public int Fontsize
        {
            get
            {
                return fontsize;
            }
        }

        public double Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                // Each assignment raises its own event, so setting three properties raises three
                // notifications.
                frequency = value;
                if (DataChangedEvent != null)
                {
                    DataChangedEvent.Invoke(this);
                }
            }
        }

        public double Intensity
        {
            get
            {
                return intensity;
            }
            set
            {
                intensity = value;
                if (DataChangedEvent != null)
                {
                    DataChangedEvent.Invoke(this);
                }
            }
        }

        public string Phoneme
        {
            get
            {
                return phoneme;
            }
            set
            {
                phoneme = value;
                if (DataChangedEvent != null)
                {
                    DataChangedEvent.Invoke(this);
                }
            }
        }

        public Bitmap Image
        {
            get
            {
                return bitmap;
            }
            set
            {
                bitmap = value;
                if (DataChangedEvent != null)
                {
                    DataChangedEvent.Invoke(this);
                }
            }
        }

        public bool FactoryDefined { get; set; }

        /// <summary>
        /// Writes the fields directly rather than through the properties, so all four changes
        /// produce a single notification.
        /// </summary>
        public void SetPhoneme(double phonemeFrequency, double phonemeIntensity, string phonemePhoneme)
        {
            myType = Type.Phoneme;
            frequency = phonemeFrequency;
            intensity = phonemeIntensity;
            phoneme = phonemePhoneme;
            if (DataChangedEvent != null)
            {
                DataChangedEvent.Invoke(this);
            }
        }

        public void SetImage(double imageFrequency, double imageIntensity, Bitmap imageImage)
        {
            myType = Type.Image;
            frequency = imageFrequency;
            intensity = imageIntensity;
            bitmap = imageImage;
            if (DataChangedEvent != null)
            {
                DataChangedEvent.Invoke(this);
            }
        }

        /// <summary>
        /// This overload takes an Overlay, so object.Equals and GetHashCode are unaffected; doubles
        /// are compared exactly, and an Undef overlay matches on the shared fields alone.
        /// </summary>
        public bool Equals(Overlay overlay)
        {
            if (overlay.myType != myType || overlay.frequency != frequency || overlay.intensity != intensity)
            {
                return false;
            }
            switch (myType)
            {
                case Type.Phoneme:
                    // Font size counts only for phonemes; image overlays ignore it.
                    if (!overlay.phoneme.Equals(phoneme) || overlay.fontsize != fontsize)
                    {
                        return false;
                    }
                    break;
                case Type.Image:
                    Bitmap ownBitmap = bitmap;
                    Bitmap otherBitmap = overlay.bitmap;
                    if (ownBitmap.Height != otherBitmap.Height || ownBitmap.Width != otherBitmap.Width)
                    {
                        return false;
                    }
                    // Compares pixel by pixel with GetPixel, so a 100 by 100 image costs 10,000
                    // reads per bitmap.
                    for (int x = 0; x < ownBitmap.Width; x++)
                    {
                        for (int y = 0; y < ownBitmap.Height; y++)
                        {
                            if (ownBitmap.GetPixel(x, y) != otherBitmap.GetPixel(x, y))
                            {
                                return false;
                            }
                        }
                    }
                    break;
            }
            return true;
        }

        public XmlElement GetAsXML(XmlElement parent)
        {
            // A fixed en-us culture keeps the decimal point a period, e.g. 0.5 becomes "0.5" and
            // not "0,5"; LoadFromXML parses with the same culture.
            CultureInfo formatInfo = new CultureInfo("en-us");
            XmlElement overlay = XmlHelper.AddElement(parent, "Overlay");
            XmlHelper.AddElement(overlay, "Guid", Guid.ToString());
            XmlHelper.AddElement(overlay, "Frequency", frequency.ToString(formatInfo));
            XmlHelper.AddElement(overlay, "Intensity", intensity.ToString(formatInfo));
            // The kind is stored as its enum number: Undef 0, Phoneme 1, Image 2.
            XmlHelper.AddElement(overlay, "Type", ((int)myType).ToString(formatInfo));
            // An Undef overlay writes an empty Content element.
            string content = "";
            switch (myType)
            {
                case Type.Phoneme:
                    XmlHelper.AddElement(overlay, "FontSize", fontsize.ToString(formatInfo));
                    content = phoneme;
                    break;
                case Type.Image:
                    MemoryStream ms = new MemoryStream();
                    // The bitmap is encoded as PNG and then base64 so it fits in element text.
                    bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    byte[] lnByte = ms.ToArray();
                    content = Convert.ToBase64String(lnByte);
                    break;
            }
            XmlHelper.AddElement(overlay, "Content", content);
            return overlay;
        }

        public void LoadFromXML(XmlElement overlayElm)
        {
            CultureInfo formatInfo = new CultureInfo("en-us");
            // An integer Id element takes precedence over Guid when both are present.
            if (XmlHelper.SelectSingleNode(overlayElm, "Id") != null)
            {
                int id = Int32.Parse(XmlHelper.SelectSingleNode(overlayElm, "Id").InnerText, formatInfo);
                Guid = IntToGuid(id);
            }
            else
            {
                Guid = new Guid(XmlHelper.SelectSingleNode(overlayElm, "Guid").InnerText);
            }
            frequency = Double.Parse(XmlHelper.SelectSingleNode(overlayElm, "Frequency").InnerText, formatInfo);
            intensity = Double.Parse(XmlHelper.SelectSingleNode(overlayElm, "Intensity").InnerText, formatInfo);
            myType = (Type)Int32.Parse(XmlHelper.SelectSingleNode(overlayElm, "Type").InnerText, formatInfo);
            if (myType == Type.Phoneme)
            {
                // FontSize must be present for phonemes; it is not read for other kinds.
                fontsize = Int32.Parse(XmlHelper.SelectSingleNode(overlayElm, "FontSize").InnerText, formatInfo);
            }
            // Content is required for every kind, even where its text goes unused.
            string content = XmlHelper.SelectSingleNode(overlayElm, "Content").InnerText;
            switch (myType)
            {
                case Type.Phoneme:
                    phoneme = content;
                    break;
                case Type.Image:
                    byte[] bytes = Convert.FromBase64CharArray(content.ToCharArray(), 0, content.Length);
                    MemoryStream ms = new MemoryStream(bytes);
                    // GDI+ needs the source stream to stay open for the bitmap's lifetime, so ms
                    // is left undisposed here.
                    bitmap = (Bitmap)System.Drawing.Image.FromStream(ms);
                    break;
            }
            // Raised once, after every field has been loaded.
            if (DataChangedEvent != null)
            {
                DataChangedEvent.Invoke(this);
            }
        }

        #region IDProvider

        /// <summary>
        /// Places the int's bytes, in machine byte order, at the start of an otherwise zero Guid;
        /// on a little-endian machine 1 gives 00000001-0000-0000-0000-000000000000.
        /// </summary>
        public static Guid IntToGuid(int value)
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }

        #endregion

        #region Events

        /// <summary>
        /// Custom accessors route subscriptions to the private delegate that the setters invoke.
        /// </summary>
        public event DataChangedHandler DataChanged
        {
            add { DataChangedEvent += value; }
            remove { DataChangedEvent -= value; }
        }

        #endregion
    }
}
