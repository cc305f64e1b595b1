/*
 * A Windows Forms control that holds an IPrintable and paints it at the zoom of the nearest
 * enclosing Page. When the control gets a parent, it walks up the parent chain to that Page,
 * copies its zoom and subscribes to its PageChanged event, which then keeps both scale factors
 * current. Each paint recomputes PrintBounds as the client area in unscaled units. It then either
 * has the element draw itself through a scaling transform or fills a gray placeholder. The file
 * also declares the SizeChangedEventHandler delegate used for that page event.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using ZenveNo.UI;


namespace ZenveNo.PrintWizard.UI
{
    /// <summary>
    /// Summary description for PageElement.
    /// The unit of measurement for this page will be screen pixels
    /// </summary>
    [Serializable()]
    [Designer(typeof(PageElementDesigner))]
    public class PageElement : Control, IControl
    {
		//------------------------------------------------------------------------------
        #region Field Members
		//------------------------------------------------------------------------------
        private const double defaultScaleValue = 1.0;
        /// <summary>
        /// Both scale factors stay at 1.0 until a Page is found, and both divide the client size in
        /// CalcPrintBounds and PaintElement.
        /// </summary>
        private double scaleX = defaultScaleValue;
        private double scaleY = defaultScaleValue;
        private bool designMode = true;
		
        private IPrintable element;
        private bool suspend;
        private bool locked;
        private Guid id;
        /// <summary>
        /// Overwritten from the client area on every paint, so a value given through PrintBounds
        /// lasts only until the next OnPaint.
        /// </summary>
        private System.Drawing.RectangleF printBounds;
        private bool isDirty;

        private PageElementType type;
        private bool disposed;
        #endregion

		
		#region Public Properties
        [Browsable(false)]
        public System.Drawing.RectangleF PrintBounds
        {
            get { return printBounds; }
            set { printBounds = value; }
        }
        [Browsable(false)]
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        [Browsable(true)]
        [Category("Layout")]
        public bool Locked
        {
            get { return locked; }
            // The control is invalidated even when the value is unchanged, so every assignment
            // causes a repaint.
            set {
                if ( locked != value ) {
                    locked = value;
                }
                Invalidate();
            }
        }
		[Category("Data")]
        [ Browsable( true ) ]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        [Category("Property Changed")]
        [ Browsable( true ) ]
        public PageElementType Type
        {
            get { return type; }
            set 
            { 
                // Unlike Locked and Element, changing the type does not invalidate the control.
                if(type != value)
                    type = value;
            }
        }
        

        [Description("The interface to the printable element")]
        [Browsable(false)]
        public IPrintable Element
        {
            get { return element; }
            set 
            { 
                // Invalidating here lets the new element, or the placeholder when it is null, be
                // drawn at the next paint.
                element = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When true, PaintElement draws the gray placeholder instead of printing. Setting it does
        /// not invalidate, so the change appears at the next paint.
        /// </summary>
        [Browsable(false), Description("Gets or sets a value indicating whether this is suspended."), XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Suspend
        {
            get { return suspend; }
            set { suspend = value; }
        }
        [Description("Get the X scaling factor.")]
        [Browsable(false), XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ScaleX
        {
            get { return scaleX; }
        }
        [Browsable(false)]
        [XmlIgnore()]
        [Description("Get the Y scaling factor.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ScaleY
        {
            get { return scaleY; }
        }


        /// <summary>
        /// This hides Control.DesignMode, so only code that uses a PageElement reference sees this
        /// value, which starts true and is passed to Element.Print.
        /// </summary>
        public new bool DesignMode
        {
	        get { return designMode; }
	        set { designMode = value; }
        }

		#endregion

        
		#region Ctor and Initialization

		public PageElement()
		{
			// These styles are set before InitializeComponent because a transparent BackColor is
			// accepted only once SupportsTransparentBackColor is on.
			SetStyle(ControlStyles.ResizeRedraw, false);
			SetStyle(ControlStyles.ContainerControl, false);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true );
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			InitializeComponent();
        }
        /// <summary>
        /// The printable must not be null, because it is dereferenced for its type and names. The
        /// id in the name comes from InitializeComponent run by this(), so a PrintName of "Logo"
        /// yields "Logo" followed by 32 hex digits.
        /// </summary>
        public PageElement(IPrintable printable) : this()
        {
            Element = printable;
            type = printable.PrintType;
            Name = printable.PrintName + id.ToString("N");
            Text = printable.PrintDisplayName;
        }

        /// <summary>
        /// Each call creates a fresh id. Since the size is set first, PrintBounds starts as
        /// 0,0,50,50 at scale 1.
        /// </summary>
        void InitializeComponent()
        {
            id = Guid.NewGuid();
            Name = id.ToString("N");
			this.BackColor = Color.Transparent;
            Size = new System.Drawing.Size(50, 50);
            printBounds  = (System.Drawing.RectangleF)ClientRectangle;
        }
		#endregion

        #region Event Processing
        /// <summary>
        /// Both factors take the single Zoom value, so X and Y scaling always match after a page
        /// change.
        /// </summary>
        void PageElement_PageChanged(object sender, SizeChangedEventArgs e)
        {
            scaleX = e.Zoom;
            scaleY = e.Zoom;
        }
        /// <summary>
        /// The loop stops at the first Page or at the top of the chain. For an element in a Panel
        /// in a Page, it steps from the Panel to the Page. Without a Page ancestor, the scale
        /// factors keep their current values.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            Control parent = Parent;
            while (!(parent is Page))
                if(parent == null || parent.Parent == null)
                    break;
                else
                    parent = parent.Parent;
            if(parent is Page)
            {
                ((Page)parent).PageChanged += new SizeChangedEventHandler(PageElement_PageChanged);
                // The page may already be zoomed; its zoom is taken now, not at its next change.
                scaleX = ((Page)parent).Zoom;
                scaleY = ((Page)parent).Zoom;
            }
            base.OnParentChanged(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {

            // Recomputing first makes PrintBounds match the current size and zoom before the
            // element prints.
            CalcPrintBounds();
			PaintElement(e.Graphics);
        }
        /// <summary>
        /// The disposed flag makes the element be disposed at most once across repeated calls, and
        /// whether disposing is true or false.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (!disposed && Element != null)
            {
                Element.Dispose();
            }
            disposed = true;
            base.Dispose(disposing);
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// The location stays 0,0 from ClientRectangle. For example, a 100 by 50 client area at
        /// zoom 2 gives bounds of 50 by 25.
        /// </summary>
        void CalcPrintBounds()
        {
            printBounds  = (System.Drawing.RectangleF)ClientRectangle;
            printBounds.Width  /= (float)ScaleX;
            printBounds.Height /= (float)ScaleY;
        }
		
		void PaintElement(Graphics g)
		{
			if (Element != null && !Suspend)
			{
                // The element draws in unscaled units and the matrix enlarges them, so at zoom 1.5
                // a 10-unit line covers 15 pixels.
                Matrix scaler = new Matrix((float)ScaleX, 0, 0, (float)ScaleY, 0, 0);
                RectangleF bnds = (RectangleF)ClientRectangle;
                bnds.Width /= (float)ScaleX;
                bnds.Height /= (float)ScaleY;

                g.Transform = scaler;
                // The state is saved after the transform is set, so Restore returns to the scaled
                // transform while undoing any changes the element made.
                GraphicsState state1 = g.Save();
                Element.Print(g,this,this.designMode);
                g.Restore(state1);

			}
			else
			{
				// The placeholder appears when there is no element or painting is suspended, and
				// the display name is centered only if an element exists.
				g.FillRectangle(System.Drawing.Brushes.LightGray, ClientRectangle );
				if (element != null)
					Shapes.DrawText(g, ClientRectangle, 
                                    Element.PrintDisplayName, Font,
                                    ContentAlignment.MiddleCenter,
                                    Color.Black,HotkeyPrefix.None );
			}
		}
#endregion

        #region IControl Members

        /// <summary>
        /// The explicit IControl members forward straight to the control's own Size,
        /// ClientRectangle and Location.
        /// </summary>
        Size IControl.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        Rectangle IControl.ClientRectangle
        {
            get{ return ClientRectangle;}
        }

        Point IControl.Location
        {
            get{ return Location;} 
            set{ Location = value;}
        }
        #endregion
   }
}

namespace ZenveNo.PrintWizard
{
    //-----------------------------------------------------------------------------
    #region Delegate definitions
    //-----------------------------------------------------------------------------
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);
    #endregion
}
