using System;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Drawing;

//
// Class: ZALNERO.Coomon.IaGraph.TextMarker
//
// Defines an object that has text and is displayed on a graph.  It cannot have lines drawn from it.
// The box is a TextBox.  See the TextBox.cs file for a description.
//

namespace ZenveNo.IaGraph
{
	/// <summary>
	/// A TextMarker has a TextBox drawn on a graph.
	/// </summary>
	public class TextMarker : Marker, ITextBoxProperties {
		
		#region Internal methods
		/// <summary>
		/// Internal constructor.  User should use Chart.CreateTextMarker.
		/// </summary>
		/// <param name="parent">The chart that owns the marker.</param>
		/// <param name="xPositionMoveable">Can the marker slide in X position on the chart.</param>
		/// <param name="yPositionMoveable">Can the marker slide in Y position on the chart.</param>
		/// <param name="alignment">TextBox alignment.</param>
		internal TextMarker(Chart parent, bool xPositionMoveable, bool yPositionMoveable, ContentAlignment alignment) : base(parent, xPositionMoveable, yPositionMoveable) {
			// UpdateParent builds textBoxProperties and textBox, so it must run before the
			// alignment is applied.
			UpdateParent(parent);
			textBoxProperties.Alignment = alignment;
		}
		#endregion
		
		#region Direct3D Methods
		/// <summary>
		/// Updates the information for the DirectX device.
		/// Generally only done once, but we need it for *.Net because it is not event driven.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStrategy.</param>
		internal override void UpdateUi(IDrawingStrategy drawingStrategy) {
			lock (this) {

				// copy the text style over so if the color if changed the textbox will reflect that change.
				textBoxProperties.LineColor = color;

				// The box follows the marker's screen position on every update.
				textBox.Position = ScreenPosition;
				textBox.UpdateUi(false, drawingStrategy);
			}
		}

		/// <summary>
		/// Render the TextBox using the IDrawingStartegy.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStartegy.</param>
		internal override void Render(IDrawingStrategy drawingStrategy) {

			// draw the marker line
			base.Render(drawingStrategy);

			// draw the textbox
			textBox.RenderWithSprite(drawingStrategy);
		}

		/// <summary>
		/// Checks to see if the mouse is over the TextBox.
		/// </summary>
		/// <param name="Location">Location to check with bounding box.</param>
		internal override bool IsMouseOver(Point Location) {
			lock (this) {
				// Hit testing uses only the text box bounds, not the marker line.
				Rectangle bounds = textBox.Bounds;
				return bounds.Contains(Location);
			}
		}

		/// <summary>
		/// Returns the width of the marker.
		/// </summary>
		internal override int MarkerWidth {
			get { return textBox.Width; }
		}

		/// <summary>
		/// Returns the height of the marker.
		/// </summary>
		internal override int MarkerHight {
			get { return textBox.Height; }
		}
		#endregion
		//------------------------------------------------------------------------------------------
		
		#region Private
		private Microsoft.DirectX.Vector3[] points = new Microsoft.DirectX.Vector3[1];
		private Microsoft.DirectX.Vector3 offset = new Microsoft.DirectX.Vector3();
		/// <summary>
		/// Calculate the offset for the leader line.
		/// </summary>
		/// <param name="alignment">TextBox alignment.</param>
		private void CalculateOffset(ContentAlignment alignment) {
			switch (alignment) {
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					offset.X = 1;
					break;
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					offset.X = 0;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					offset.X = -1;
					break;
			}
			switch (alignment) {
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					offset.Y = -1;
					break;
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					offset.Y = 0;
					break;
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					offset.Y = 1;
					break;
			}
		}

		#endregion
		
		#region Overrides

		/// <summary>
		/// Perform the actual disposal of unmanaged resources.
		/// </summary>
		protected override void DoDispose() {
			base.DoDispose();

			// textBoxProperties is dropped here but the box itself is disposed, since this marker
			// owns it.
			if (textBox != null) {
				textBox.Dispose();
			}
			if (textBoxProperties != null) {
				textBoxProperties = null;
			}
			points = null;
		}

		/// <summary>
		/// Updates the parent of the TextMarker.
		/// </summary>
		/// <param name="parent">The parent Chart.</param>
		internal override void UpdateParent(Chart parent) {
			// The device is read before base.UpdateParent so the new box uses the new chart's
			// device.
			DxDevice lDxDevice = parent.Device;
			base.UpdateParent(parent);
			textBoxProperties = new TextBoxProperties(lDxDevice);
			// A new box replaces the old one without disposing it, and text set earlier is not
			// carried over.
			textBox = new TextBox(parent, textBoxProperties);
		}
		#endregion
		
        #region Properties

		/// <summary>
		/// Read-only.  The size of the text box.
		/// </summary>
		public Size TextBoxSize {
			get { return new Size(textBox.Width, textBox.Height); }
		}

		/// <summary>
		/// The text that will be displayed in the TextBox.
		/// </summary>
		public string Text {
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		/// <summary>
		/// The fill color of the TextBox, if is an empty color then the fill is not drawn.
		/// </summary>
		/// <remarks>
		/// This color is defaulted to White.
		/// </remarks>
		public Color FillColor {
			get { return textBoxProperties.FillColor; }
			set { textBoxProperties.FillColor = value; }
		}

		/// <summary>
		/// The shadow color of the TextBox, if is an empty color then the shadow is not drawn.
		/// </summary>
		/// <remarks>
		/// This color is defaulted to a semi-transparent Black.
		/// </remarks>
		public Color ShadowColor {
			get { return textBoxProperties.ShadowColor; }
			set { textBoxProperties.ShadowColor = value; }
		}

		/// <summary>
		/// The color of the text.
		/// </summary>
		public Color TextColor {
			get { return textBoxProperties.TextColor; }
			set { textBoxProperties.TextColor = value; }
		}

		/// <summary>
		/// The shadow size in pixels.
		/// </summary>
		public float ShadowSize {
			get { return textBoxProperties.ShadowSize; }
			set { textBoxProperties.ShadowSize = value; }
		}

		/// <summary>
		/// The rounding of the corners of the TextBox.
		/// There is a minimum radius of curvature of 2, using a smaller number will just create a standard box.
		/// </summary>
		/// <remarks>
		/// This number is defaulted to 4.
		/// </remarks>
		public float CornerRounding {
			get { return textBoxProperties.CornerRounding; }
			set { textBoxProperties.CornerRounding = value; }
		}

		/// <summary>
		/// Sets the Font of the Text in the TextBox.
		/// </summary>
		public Font Font {
			get { return textBoxProperties.Font; }
			set {
				lock (this) {
					textBoxProperties.Font = value;
					uiChanged = true;
				}
			}
		}

		/// <summary>
		/// Text alignment of the TextBox.
		/// </summary>
		public ContentAlignment TextAlignment {
			get { return textBoxProperties.Alignment; }
			set {
				lock (this) {
					textBoxProperties.Alignment = value;
					uiChanged = true;
				}
			}
		}

		/// <summary>
		/// The TextBox style including the frame, fill and shadow.
		/// </summary>
		public TextBoxStyle TextBoxStyle {
			set {
				if ((value & TextBoxStyle.Frame) == 0) {
					color = Color.Empty;
				} else if (color == Color.Empty) {
					// Re-enabling the frame restores black only when the color was empty.
					color = Color.Black;
				}
				// UpdateUi copies the color to the frame, so the next render must run it.
				uiChanged = true;

				if ((value & TextBoxStyle.Fill) == 0) {
					textBoxProperties.FillColor = Color.Empty;
				} else if (textBoxProperties.FillColor == Color.Empty) {
					textBoxProperties.FillColor = Color.White;
				}

				if ((value & TextBoxStyle.Shadow) == 0) {
					textBoxProperties.ShadowColor = Color.Empty;
				} else {
					if (textBoxProperties.ShadowColor == Color.Empty) {
						// Re-enabling the shadow gives opaque gray, not the semi-transparent black
						// default.
						textBoxProperties.ShadowColor = Color.Gray;
					}
				}
			}
		}
		#endregion
		//------------------------------------------------------------------------------------------
		#region	Private Members
		private TextBoxProperties textBoxProperties;

		private TextBox textBox;
		#endregion
	}
}
