namespace ZALNERO.VO.VOTestUIPrint
{
    using ZenveNo.GeneralSuiteAndModuleInterface;

    /// <summary>
    /// The settings a VO print element keeps in its template (XML-serialized): the ear and number
    /// of images, the header, what is drawn on and around the images, rotation, border and font.
    /// The defaults are those the selection dialogs open with.
    /// </summary>
    public class VOPrintSettings
    {
        private EarSide earSide = EarSide.Left;
        private int imageCount = 1;
        private string header = string.Empty;
        private bool showImageInformation = true;
        private bool showPenstroke = true;
        private bool useWhiteBorder;
        private int rotation;
        private bool border = true;
        private string font;

        /// <summary>
        /// The ear whose images are printed (Left or Right).
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        /// <summary>
        /// How many of the ear's images are printed, the latest first.
        /// </summary>
        public int ImageCount
        {
            get { return imageCount; }
            set { imageCount = value; }
        }

        /// <summary>
        /// The text printed above the images; empty prints none.
        /// </summary>
        public string Header
        {
            get { return header; }
            set { header = value; }
        }

        /// <summary>
        /// Whether the ear side, date and time are written on each image.
        /// </summary>
        public bool ShowImageInformation
        {
            get { return showImageInformation; }
            set { showImageInformation = value; }
        }

        /// <summary>
        /// Whether the free-stroke annotations are drawn on the images.
        /// </summary>
        public bool ShowPenstroke
        {
            get { return showPenstroke; }
            set { showPenstroke = value; }
        }

        /// <summary>
        /// Whether the white border image is laid over each image.
        /// </summary>
        public bool UseWhiteBorder
        {
            get { return useWhiteBorder; }
            set { useWhiteBorder = value; }
        }

        /// <summary>
        /// Rotation of the element in degrees: 0, 90, 180 or 270.
        /// </summary>
        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public bool Border
        {
            get { return border; }
            set { border = value; }
        }

        /// <summary>
        /// The font of the element's text (see Serializer.ToString); null keeps the element's font.
        /// </summary>
        public string Font
        {
            get { return font; }
            set { font = value; }
        }
    }
}
