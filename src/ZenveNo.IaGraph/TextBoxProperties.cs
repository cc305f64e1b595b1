using System;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
	/// <summary>
	/// The property class for a TextBox.
	/// </summary>
	internal class TextBoxProperties : ITextBoxProperties {

		/// <summary>
		/// Constructor that requires a DxDevice.
		/// </summary>
		/// <param name="dxDevice">The DxDevice.</param>
		internal TextBoxProperties(DxDevice dxDevice) {
			// Every instance starts with its own 10 point sans-serif font wrapper, so a device is
			// needed before any property can be read.
			this.dxDevice = dxDevice;
			Font defFont = new Font(FontFamily.GenericSansSerif, 10.0f, FontStyle.Regular);
			font = dxDevice.NewFontWrapper(defFont);
		}

		#region Properties
		/// <summary>
		/// The color of the text.
		/// </summary>
		public Color TextColor {
			get { return textColor; }
			set {
				// Unlike the other style setters this does not set styleChanged, because text
				// color only matters when drawing, not when computing the box shape.
				textColor = value;
			}
		}
		private Color textColor = Color.Black;

		/// <summary>
		/// The fill color of the TextBox, if is an empty color then the fill is not drawn.
		/// </summary>
		/// <remarks>
		/// This color is defaulted to White.
		/// </remarks>
		public Color FillColor {
			get { return fillColor; }
			set {
				fillColor = value;
				// An empty color suppresses the fill, so setting Color.Empty here changes the
				// shape that UpdateUi builds.
				styleChanged = true;
			}
		}
		private Color fillColor = Color.White;

		/// <summary>
		/// The line color of the TextBox frame, if is an empty color then the line is not drawn.
		/// </summary>
		/// <remarks>
		/// This color is defaulted to Black.
		/// </remarks>
		public Color LineColor {
			get { return lineColor; }
			set {
				lineColor = value;
				styleChanged = true;
			}
		}
		private Color lineColor = Color.Black;

		/// <summary>
		/// The shadow color of the TextBox, if is an empty color then the shadow is not drawn.
		/// </summary>
		/// <remarks>
		/// This color is defaulted to to a semi-transparent Black.
		/// </remarks>
		public Color ShadowColor {
			get { return shadowColor; }
			set {
				shadowColor = value;
				styleChanged = true;
			}
		}
		/// <summary>
		/// Alpha 150 of 255 keeps the default shadow partly see-through.
		/// </summary>
		private Color shadowColor = Color.FromArgb(150, Color.Black);
		
		/// <summary>
		/// The shadow size in pixels.
		/// </summary>
		public float ShadowSize {
			get { return shadowSize; }
			set {
				shadowSize = value;
				styleChanged = true;
			}
		}
		private float shadowSize = 5.0f;

		/// <summary>
		/// The rounding of the corners of the TextBox.
		/// There is a minimum radius of corner curvature of 2, using a smaller number will just create a standard square TextBox.
		/// </summary>
		/// <remarks>
		/// This number is defaulted to 4.
		/// </remarks>
		public float CornerRounding {
			get { return cornerRounding; }
			set {
				cornerRounding = value;
				styleChanged = true;
			}
		}
		private float cornerRounding = 4.0f;

		/// <summary>
		/// Sets the Font of the Text in the TextBox.
		/// </summary>
		public Font Font {
			get { return font.Font; }
			set {
				// The wrapper swap and the dirty flag are set together under the lock so a
				// concurrent UpdateUi never sees a new font with a cleared flag.
				lock (this) {
					styleChanged = true;
					// Font returns the wrapper's Font, so the getter reflects this new value only
					// through the replaced wrapper.
					font = dxDevice.NewFontWrapper(value);
				}
			}
		}

		/// <summary>
		/// The alignment of the TextBox.
		/// </summary>
		public ContentAlignment Alignment {
			get { return alignment; }
			set {
				alignment = value;
				styleChanged = true;
			}
		}
		private ContentAlignment alignment = ContentAlignment.MiddleCenter;
		#endregion

		#region Internal methods used by TextBox
		/// <summary>
		/// The FontWrapper as defined by the IaGraph.FontWrapper.
		/// </summary>
		internal FontWrapper FontWrapper {
			get { return font; }
		}
		private FontWrapper font;
		private DxDevice dxDevice;

		/// <summary>
		/// The DrawTextFormat of the TextBox.
		/// </summary>
		internal Microsoft.DirectX.Direct3D.DrawTextFormat TextFormat {
			get {
				// Computed on each read, so it always follows the current alignment without
				// needing styleChanged.
				return Convert(alignment);
			}
		}

		/// <summary>
		/// Indicates if something in the style has changed so things are recalculated in the TextBox.UpdateUi.
		/// </summary>
		/// <remarks>
		/// This is invoked by the TextBox class when it turns signals that it updates its shape.
		/// The TextBox has its own dirty flag to remember that it has changed, but the TextBox class
		/// has to have its own dirty flag to be able to re-calculate its style in the TextBox.UpdateUi.
		/// </remarks>
		internal bool StyleChanged {
			get { return styleChanged; }
			set { styleChanged = value; }
		}
		/// <summary>
		/// Starts true so the first TextBox.UpdateUi always computes the style once.
		/// </summary>
		private bool styleChanged = true;

		/// <summary>
		/// Draws the text.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStrategy.</param>
		/// <param name="text">The text.</param>
		/// <param name="screenPlacement">The screen position to put the text.</param>
		internal void DrawText(IDrawingStrategy drawingStrategy, string text, Rectangle screenPlacement) {

			// if the font is italic then add an extra space so the italic is not clipped for some fonts.
			if (Font.Italic) {
				// The trailing space widens the measured text so the last slanted glyph is not cut
				// off.
				drawingStrategy.DrawText(font, text + " ", alignment, screenPlacement, textColor);
			} else {
				drawingStrategy.DrawText(font, text, alignment, screenPlacement, textColor);
			}
		}
		#endregion
		//------------------------------------------------------------------------------------------

		#region Private Methods
		/// <summary>
		/// Converts the standard .NET ContentAlignment enumeration guess to the
		/// equivalent DrawTextFormat.
		/// </summary>
		/// <param name="alignment">ContentAlignment enumeration value to convert.</param>
		/// <returns>DrawTextFormat value.</returns>
		internal static Microsoft.DirectX.Direct3D.DrawTextFormat Convert(ContentAlignment alignment) {
			// Every case adds NoClip so text is not cut at the placement rectangle's edges.
			switch (alignment) {
				case ContentAlignment.BottomCenter:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.Bottom |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Center |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.BottomLeft:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.Bottom |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Left |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.BottomRight:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.Bottom |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Right |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.MiddleCenter:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.VerticalCenter |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Center |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.MiddleLeft:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.VerticalCenter |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Left |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.MiddleRight:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.VerticalCenter |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Right |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.TopCenter:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.Top |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Center |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.TopLeft:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.Top |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Left |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				case ContentAlignment.TopRight:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.Top |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Right |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
				// Unknown values fall back to the same flags as MiddleCenter.
				default:
					return Microsoft.DirectX.Direct3D.DrawTextFormat.VerticalCenter |
						Microsoft.DirectX.Direct3D.DrawTextFormat.Center |
						Microsoft.DirectX.Direct3D.DrawTextFormat.NoClip;
			}
		}
		#endregion
	}
}
