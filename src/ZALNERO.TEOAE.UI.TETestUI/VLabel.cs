using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>
    /// VLabel is a simple control extend the default Windows Label class refecting the behavior of the Vertical Label control.
    /// </summary>
    public class VLabel : Label
    {
        /// <summary>The default value for vertical width of the control</summary>
        private int width;

        /// <summary>
        /// Variable that used to keep the component of the VLabel control.
        /// </summary>
        private IContainer components;

        /// <summary>The default text shown in the control</summary>
        private string vtext = "";

        /// <summary>
        /// Variable that declare and store the index of the VLabel.
        /// </summary>
        private int index = -1;

        /// <summary>
        /// A constructor used to create and initial the VLabel control.
        /// </summary>
        /// <param name="Index">A variable of type Integer that used to define index of the Vlabel.</param>
        public VLabel(int Index)
        {
            index = Index;
            base.AutoSize = false;
            vtext = "VLabel";
            Size = new System.Drawing.Size(15, 40);
            Paint += new PaintEventHandler(VLabel_Paint);
        }
        /// <summary>
        /// The implementation of the Paint Event control for VLabel class.
        /// </summary>
        /// <param name="sender">Sender is a default variable returned from the Paint event.  Sender returns
        /// a reference to the Vlabel control that fires the event intance handler.</param>
        /// <param name="e">e is the arguement that is passed when VLabel_Paint is called.  E has type PaintEventArgs
        /// and stores information about the control</param>
        private void VLabel_Paint(object sender, PaintEventArgs e)
        {
            // Clearing Text keeps the base Label from drawing its own text, so only vtext appears.
            Text = "";
            FontFamily theFont = new FontFamily("Tahoma");
            Font drawFont = new Font(theFont, 6, FontStyle.Regular, GraphicsUnit.Point);
            PointF drawPoint = new PointF(1.0F, 1.0F);
            StringFormat stf = new StringFormat();

            SolidBrush drawBrush = new SolidBrush(this.ForeColor);
            StringFormatFlags direction = StringFormatFlags.NoClip;
            // The width field starts at 0, so text is drawn sideways until IntendedWidth is set to
            // 40 or more.
            if (width < 40)
            {
                direction = StringFormatFlags.DirectionVertical;
            }
            stf.FormatFlags = direction;
            e.Graphics.DrawString(vtext, drawFont, drawBrush, drawPoint, stf);
            // MeasureString is called without the vertical format, so it measures the horizontal
            // layout; the two sides are swapped below for vertical text.
            SizeF textSize = e.Graphics.MeasureString(vtext, drawFont);
            float high = textSize.Height;
            float wide = textSize.Width;
            if (direction == StringFormatFlags.DirectionVertical)
            {
                high = textSize.Width;
                wide = textSize.Height;
            }
            // The control is resized from the measured text after each paint, with one extra pixel
            // of width, so its size follows VText rather than the size set in the constructor.
            Size = new Size((int)wide + 1, (int)high);
        }

        /// <summary>
        /// Set or Get the value of AutoSize property of the Vlabel control.
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                // AutoSize is pinned to false so the base Label never resizes the control itself;
                // only the paint handler sets the size.
                return false;
            }
            set
            {
                base.AutoSize = false;
            }
        }

        /// <summary>
        /// Set or Get the text property that will appear and display in the Vlabel control
        /// </summary>
        public string VText
        {
            get
            {
                return vtext;
            }
            set
            {
                vtext = value;
            }
        }

        /// <summary>
        /// Set or Get the value of Intended Width of the VLabel control.
        /// </summary>
        public int IntendedWidth
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                // Visibility is reset first so a label hidden under an earlier, narrower width
                // shows again when the new width no longer calls for skipping.
                Visible = true;
                // Integer division picks how many labels share one visible slot: width 5 gives 4,
                // so only indexes 0, 4, 8 … stay visible, while any width of 11 or more gives 1
                // and every label shows. A width of 0 throws DivideByZeroException here.
                int pagecount = 20 / width;
                if (pagecount > 1)
                {
                    if (index % pagecount == 0)
                    {
                        Visible = true;
                    }
                    else
                    {
                        Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Using the Dispose function to dispose all references to the components object.
        /// </summary>
        /// <param name="disposing">Disposing is a variable that is mandatory to all managed code and
        /// called from external or other class to determine if the control is disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method that initial and set the VLabel control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VLabel
            // 
            this.ResumeLayout(false);

        }
    }
}
