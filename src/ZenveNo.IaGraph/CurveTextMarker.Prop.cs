/*
 * Exposes the marker's text box look as ITextBoxProperties by forwarding each property to the
 * shared textBoxProperties object. Setters that change layout, which are Font, FontStyle and
 * TextAlignment, take the marker lock and set uiChanged so the next UpdateUi pass lays the box out
 * again. TextBoxStyle switches frame, fill and shadow on or off by clearing their colors or
 * filling in defaults.
 */
using System.Drawing;

namespace ZenveNo.IaGraph
{
    public partial class CurveTextMarker:ITextBoxProperties
    {

        public Color FillColor
        {
            get { return textBoxProperties.FillColor; }
            set { textBoxProperties.FillColor = value; }
        }

        public new Color ShadowColor
        {
            get { return textBoxProperties.ShadowColor; }
            set { textBoxProperties.ShadowColor = value; }
        }

        public new float ShadowSize
        {
            get { return textBoxProperties.ShadowSize; }
            set { textBoxProperties.ShadowSize = value; }
        }
        public new float CornerRounding
        {
            get { return textBoxProperties.CornerRounding; }
            set { textBoxProperties.CornerRounding = value; }
        }
        public new Font Font
        {
            get { return textBoxProperties.Font; }
            set 
            { 
                lock (this)
                {
                    textBoxProperties.Font = value;
                    uiChanged = true;
                }
            }
        }

        public new FontStyle FontStyle
        {
            get { return textBoxProperties.Font.Style; }
            // Rebuilds the font with the same family and size and routes it through Font, so
            // uiChanged is set there. The nested lock on this is simply re-entered by the same
            // thread.
            set { lock (this) Font = new Font(textBoxProperties.Font.FontFamily,
                textBoxProperties.Font.Size, value); }
        }

        public new ContentAlignment TextAlignment
        {
            get { return textBoxProperties.Alignment; }
            set
            {
                lock (this)
                {
                    textBoxProperties.Alignment = value;
                    uiChanged = true;
                }
            }
        }
        /// <summary>
        /// Write-only. A cleared flag sets that color to Color.Empty, and a set flag fills in a
        /// default (Black, White or Gray) only when the color is Empty, so an existing color is
        /// kept. For example, Fill with FillColor Empty gives White, and a missing Frame bit
        /// empties the marker color.
        /// </summary>
        public new TextBoxStyle TextBoxStyle
        {
            set
            {
                if ((value & TextBoxStyle.Frame) == 0) color = Color.Empty;
                else if (color == Color.Empty) color = Color.Black;
                // UpdateUi copies the color to the frame, so the next render must run it.
                uiChanged = true;
                if ((value & TextBoxStyle.Fill) == 0) textBoxProperties.FillColor = Color.Empty;
                else if (textBoxProperties.FillColor == Color.Empty) textBoxProperties.FillColor = Color.White;
                if ((value & TextBoxStyle.Shadow) == 0) textBoxProperties.ShadowColor = Color.Empty;
                else if (textBoxProperties.ShadowColor == Color.Empty) textBoxProperties.ShadowColor = Color.Gray;
            }
        }
        /// <summary>
        /// Holds arbitrary caller data alongside the marker.
        /// </summary>
        public object Tag { get; set; }
    }
}
