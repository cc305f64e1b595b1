namespace ZALNERO.VO.VOTestUIPrint
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    using ZenveNo.PrintWizard;
    using ZenveNo.UI.Logic;
    using ZALNERO.VO.Data;
    using ZALNERO.VO.VOTestUIPrint.UI;

    /// <summary>
    /// Base of the VO print elements: the element's settings (kept as XML in the template), its
    /// print types and the VO sessions it prints.
    /// </summary>
    public class PrintElementBase : UserControl, IPrintable
    {
        #region Variables

        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private Bitmap printDisplayImage;
        private string printName;
        private string printText;
        private string printSettings;
        private VOPrintSettings elementSettings;

        /// <summary>
        /// The VO sessions the element prints, in the order the print wizard gave them.
        /// </summary>
        protected readonly List<SessionData> SessionDataList = new List<SessionData>();

        #endregion

        #region Constructor

        public PrintElementBase()
        {
            // Elements draw through Print, not by repainting themselves.
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Name = "PageElement";
            this.BackColor = Color.White;

            // Default settings, serialized at once so PrintSettings is never null.
            this.elementSettings = new VOPrintSettings();
            this.SetData();

            this.printTypes = new PageElementTypeCollection(new PageElementType("default", "default", true));
            this.printType = this.printTypes[0];
            this.printName = this.Name;
            this.printText = string.Empty;
        }

        #endregion

        #region IPrintable

        /// <summary>
        /// Sets the print types (the element itself and its menu commands); read them back through
        /// GetPrintTypes.
        /// </summary>
        public PageElementTypeCollection SetPrintTypes
        {
            set { this.printTypes = value; }
        }

        public PageElementTypeCollection GetPrintTypes
        {
            get { return this.printTypes; }
        }

        public PageElementType PrintType
        {
            get { return this.printType; }
            set { this.printType = value; }
        }

        public string PrintName
        {
            get { return this.printName; }
            set { this.printName = value; }
        }

        public string PrintDisplayName
        {
            get { return this.printText; }
            set { this.printText = value; }
        }

        public Bitmap PrintDisplayImage
        {
            get { return this.printDisplayImage; }
        }

        /// <summary>
        /// The settings as XML; another, non-empty text is read into ElementSettings. An empty text
        /// (an element new on the template) keeps the settings the element has.
        /// </summary>
        public string PrintSettings
        {
            get { return this.printSettings; }
            set
            {
                if (value != this.printSettings && !string.IsNullOrEmpty(value))
                {
                    this.printSettings = value;
                    this.GetData();
                }
            }
        }

        /// <summary>
        /// Takes the size of the print bounds, turns by the rotation, draws the content and then
        /// the border on top.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            if (this.Size != rect.Size)
            {
                this.Size = rect.Size;
            }

            ZenveNo.UI.Shapes.Rotate(content, ref rect, this.ElementSettings.Rotation);
            this.Print(content, rect);
            if (this.ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// Draws the element's name; the elements draw their content in their own Print.
        /// </summary>
        protected virtual void Print(Graphics content, Rectangle rect)
        {
            ZenveNo.UI.Shapes.DrawText(content, rect, this.PrintDisplayName, this.Font, ContentAlignment.MiddleCenter, Color.Black);
        }

        #endregion

        #region Settings

        public VOPrintSettings ElementSettings
        {
            get { return this.elementSettings; }
            set { this.elementSettings = value; }
        }

        /// <summary>
        /// Reads PrintSettings into ElementSettings, and the stored font into Font.
        /// </summary>
        protected virtual void GetData()
        {
            if (string.IsNullOrEmpty(this.printSettings))
            {
                return;
            }

            this.elementSettings = (VOPrintSettings)Serializer.XmlDeserialize(this.printSettings, typeof(VOPrintSettings));
            if (!string.IsNullOrEmpty(this.elementSettings.Font))
            {
                this.Font = Serializer.ToFont(this.elementSettings.Font);
            }
        }

        /// <summary>
        /// Writes ElementSettings into PrintSettings; called after every change of ElementSettings.
        /// </summary>
        protected virtual void SetData()
        {
            this.printSettings = Serializer.XmlSerialize(this.elementSettings);
        }

        /// <summary>
        /// Lets the user pick the font of the element's text; the choice is stored on OK.
        /// </summary>
        protected void DisplayFormatDialog()
        {
            using (FontDialog dialog = new FontDialog())
            {
                dialog.Font = this.Font;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.Font = dialog.Font;
                    this.elementSettings.Font = Serializer.ToString(dialog.Font);
                    this.SetData();
                }
            }
        }

        /// <summary>
        /// Lets the user pick the ear, the number of images, the header and what is drawn on the
        /// images; stored on OK.
        /// </summary>
        protected virtual void DisplayTypeSelector()
        {
            using (GraphType dialog = new GraphType())
            {
                dialog.Header = this.elementSettings.Header;
                dialog.EarSide = this.elementSettings.EarSide;
                dialog.ImageCount = this.elementSettings.ImageCount;
                dialog.ShowImageInformation = this.elementSettings.ShowImageInformation;
                dialog.UseWhiteborderColor = this.elementSettings.UseWhiteBorder;
                dialog.ShowPenstroke = this.elementSettings.ShowPenstroke;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.elementSettings.Header = dialog.Header;
                    this.elementSettings.EarSide = dialog.EarSide;
                    this.elementSettings.ImageCount = dialog.ImageCount;
                    this.elementSettings.ShowImageInformation = dialog.ShowImageInformation;
                    this.elementSettings.UseWhiteBorder = dialog.UseWhiteborderColor;
                    this.elementSettings.ShowPenstroke = dialog.ShowPenstroke;
                    this.SetData();
                }
            }
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws a one-pixel frame just inside the bounds.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle bounds)
        {
            Rectangle inner = bounds;
            inner.Inflate(-1, -1);
            g.DrawRectangle(Pens.Black, inner);
        }

        #endregion
    }
}
