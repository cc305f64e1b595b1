/*
 * Shows a print-preview page: a white sheet with a drop shadow, hosting a Canvas child for the
 * printable area. Zoom, SizeInDip, PaperMargin and PrintableAreaInDips all funnel into CalcValues.
 * CalcValues turns the DIP size into screen pixels at the current zoom and sizes this control to
 * the sheet plus the shadow. It then resizes, rescales, repositions and pads the Canvas. Zoom and
 * SizeInDip changes also raise PropertyChanged and PageChanged. All painting happens in OnPaint,
 * with background painting suppressed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZenveNo.PrintWizard.UI
{
    [System.ComponentModel.DefaultProperty("Controls")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.ComponentModel.DefaultEvent("PageChanged")]
    public class Page : Control, INotifyPropertyChanged
    {
        const string defaultSize = "794, 1122";
        const int defaultScreenResolution = 96;

        /// <summary>
        /// MarginColor and ShowMargins forward to this child. CalcValues keeps its size, scale,
        /// location and padding in step with the sheet.
        /// </summary>
        private Canvas container;

        public Page()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.FixedHeight, true);
            this.SetStyle(ControlStyles.FixedWidth, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
        }

        /// <summary>
        /// CalcValues runs here before container is created, which is why it tests container for
        /// null. The Canvas is then placed at (2, 2) and made 2 pixels smaller than the sheet in
        /// each dimension.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "Page";
            this.BackColor = Color.Transparent;
            this.Margin = new Padding(10, 10, 10, 10);
            this.Anchor = AnchorStyles.None;

            CalcValues();

            container = new Canvas();
            container.Location = Point.Add(Point.Truncate(paper.Location), new Size(2, 2));
            container.Size = Size.Subtract(Size.Truncate(paper.Size), new Size(2, 2));
            container.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(container);

        }
        #region PropertyChanged

        [System.ComponentModel.Category("Property Changed")]
        public event PropertyChangedEventHandler PropertyChanged;

        [System.ComponentModel.Category("Property Changed")]
        public event SizeChangedEventHandler PageChanged;
        #endregion

        #region Overrides

        [Browsable(false)]
        public ContainerControl DesignContainer
        {
            get
            {
                return container;
            }
        }

        [Description("Margin")]
        [DefaultValue(typeof(System.Windows.Forms.Padding), "10,10,10,10")]
        [Browsable(true)]
        [Category("Layout")]
        public new System.Windows.Forms.Padding Margin
        {
            get
            {
                return base.Margin;
            }
            set
            {
                base.Margin = value;
            }
        }

        /// <summary>
        /// This Size has no setter; CalcValues sets base.Size from SizeInDip and Zoom plus the
        /// shadow offset.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The Page Control Size (NOT DIP)")]
        [Browsable(false)]
        [DefaultValue(typeof(Size), "794, 1122")]
        [Category("Layout")]
        public new System.Drawing.Size Size
        {
            get
            {
                return base.Size;
            }
        }
        #endregion

        #region new Properties

        [Description("Margin color")]
        [DefaultValue(typeof(Color), "DarkGrey")]
        [Browsable(true)]
        [Category("Appearance")]
        [Bindable(true)]
        public Color MarginColor
        {
            get
            {
                return container.MarginColor;
            }
            set
            {
                container.MarginColor = value;
                Invalidate();
            }
        }
        const double defaultZoomValue = 1d;    // defult zoom value
        double zoom = defaultZoomValue;
        double oldZoom = defaultZoomValue;
        [Description("Zoom")]
        [DefaultValue(defaultZoomValue)]
        [Browsable(true)]
        [Category("Layout")]
        [Bindable(true)]
        public double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                if (zoom != value)
                {
                    // Layout of the page and the Canvas stays suspended while sizes, scale and
                    // location change. Both notifications are raised before layout resumes.
                    SuspendLayout();
                    this.DesignContainer.SuspendLayout();

                    // Saving the previous zoom gives CalcValues the ratio used to scale the
                    // Canvas. For example, going from 1.0 to 1.5 scales the child by 1.5.
                    oldZoom = zoom;
                    zoom = value;
                    CalcValues();

                    NotifyPropertyChange("Zoom");
                    NotifyPageChanged();

                    this.DesignContainer.ResumeLayout();
                    ResumeLayout();
                    Invalidate();
                }
            }
        }

        const double defaultDipsWidth = 793.92;    // width in DIP's
        const double defaultDipsHeight = 1122.24;  // height in DIP's
        SizeF sizeInDips = new SizeF((float)defaultDipsWidth, (float)defaultDipsHeight);
        /// <summary>
        /// Both DPI fields are fixed at 96, so while Scale.Dip stays 96, dpi / Scale.Dip is 1 and
        /// only zoom changes pixel sizes.
        /// </summary>
        readonly float dpiX = defaultScreenResolution;    // screen X DPI Resolution 
        readonly float dpiY = defaultScreenResolution;    // screen Y DPI Resolution 

        [Description("The actual size of the Page in device independent pixels (1/96 inch.)")]
        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(typeof(Size), "794, 1122")]
        public SizeF SizeInDip
        {
            get
            {
                return sizeInDips;
            }
            set
            {
                if (sizeInDips != value)
                {
                    sizeInDips = value;
                    CalcValues();

                    NotifyPropertyChange("SizeInDip");
                    NotifyPageChanged();
                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [Description("Show the margins.")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowMargins
        {
            get
            {
                return container.ShowMargins;
            }
            set
            {
                container.ShowMargins = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Holds the PaperMargin value. CalcValues multiplies each side by zoom and truncates it to
        /// get the Canvas padding, so 40 at zoom 1.5 gives 60.
        /// </summary>
        Padding paddingInInch100 = new Padding(0);

        [Description("Get or set the padding (Printer Margins), unit is dips.")]
        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(typeof(Padding), "1,1,1,1")]
        public Padding PaperMargin
        {
            get
            {
                return paddingInInch100;
            }
            set
            {
                if (paddingInInch100 != value)
                {
                    paddingInInch100 = value;
                    CalcValues();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The sheet in screen pixels at the current zoom, rebuilt at (0, 0) by CalcValues. The
        /// fill, border, shadow and Canvas position all derive from it.
        /// </summary>
        RectangleF paper = new RectangleF(0, 0, (float)defaultDipsWidth, (float)defaultDipsHeight + 1);// layoutを操作する
        [Description("Gets or sets the printable area [Dips]")]
        [Browsable(false)]
        public RectangleF PrintableAreaInDips
        {
            get
            {
                return paper;
            }
            set
            {
                // Only the size is kept, as the new SizeInDip, because CalcValues rebuilds paper
                // at (0, 0). The equality test compares against the zoomed pixel rectangle, and
                // PageChanged is not raised here.
                if (paper != value)
                {
                    sizeInDips = value.Size;
                    CalcValues();
                    NotifyPropertyChange("PrintableArea");
                    Invalidate();
                }
            }
        }

        public RectangleF PrintableArea
        {
            get
            {
                return paper;
            }
        }
        #endregion

        #region protected method

        /// <summary>
        /// The shadow is painted first, so the sheet covers all of it except a strip along the
        /// right and bottom edges. Control's background painting is called directly because this
        /// class's own override does nothing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // sort of weird call, but ok, we will do our own painting in here.
            base.OnPaintBackground(e);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // shadow first, in the background
            PaintShadow(g);

            // paint the page
            PaintBackground(g);
        }

        /// <summary>
        /// Ignore这个事件
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
        #endregion

        private void NotifyPropertyChange(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));

            }
        }

        public void NotifyPageChanged()
        {
            if (this.PageChanged != null)
            {
                this.PageChanged(this, new SizeChangedEventArgs(zoom, dpiX, dpiY, sizeInDips));
            }
        }

        #region Page drawing code

        private void PaintBackground(Graphics g)
        {
            // fill
            g.FillRectangle(Brushes.White, paper);

            // border
            g.DrawRectangle(Pens.Black, Rectangle.Truncate(paper));
        }

        private void PaintShadow(Graphics g)
        {
            // The sheet rectangle is truncated to integers and shifted right and down by
            // shadowOffset. It is then filled black at alpha 60 of 255.
            Rectangle shadowRect = Rectangle.Truncate(paper);
            shadowRect.Offset(shadowOffset, shadowOffset);

            using (Brush shadow = new SolidBrush(Color.FromArgb(60, Color.Black)))
            {
                g.FillRectangle(shadow, shadowRect);
            }
        }
        #endregion

        #region Layout code
        const int shadowOffset = 5;

        /// <summary>
        /// Example at 96 DPI and zoom 1.5: 793.92 x 1122.24 DIPs truncate to 793 x 1122, scale to
        /// 1189.5 x 1683 and truncate to 1189 x 1683. The control becomes 1194 x 1688, and the
        /// Canvas becomes 1187 x 1681 at (2, 2).
        /// </summary>
        private void CalcValues()
        {
            //暫定的に丸める
            Size pageSize = Logic.Scale.Size(Size.Truncate(sizeInDips), this.zoom, dpiX, dpiY);
            paper = new RectangleF(new PointF(0, 0), pageSize);

            pageSize.Width += shadowOffset;
            pageSize.Height += shadowOffset;
            base.Size = pageSize;

            if (container != null)
            {
                container.Size = Size.Subtract(Size.Truncate(paper.Size), new Size(2, 2));
                // Control.Scale also moves the Canvas, so its location is set again afterwards.
                // Updating oldZoom prevents a second call at the same zoom from scaling again.
                if (this.Zoom != oldZoom)
                {
                    double scale = this.Zoom / oldZoom;
                    container.Scale(new SizeF((float)scale * (dpiX / Logic.Scale.Dip), (float)scale * (dpiY / Logic.Scale.Dip)));
                    oldZoom = this.Zoom;
                }
                container.Location = Point.Add(Point.Truncate(paper.Location), new Size(2, 2));
                container.Padding = Logic.Scale.Padding(paddingInInch100, this.zoom);
                container.Invalidate(true);
            }

        }
        #endregion
    }
}
