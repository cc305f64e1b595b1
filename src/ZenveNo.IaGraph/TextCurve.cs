using System.Collections;
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Drawing;

//
// Class: ZALNERO.Coomon.IaGraph.TextCurve
//
// Defines an object to has text labels at each data point and cannot have a line drawn through the points.
// The boxes are TextBoxes.  See the TextBox.cs file for a description.
//

namespace ZenveNo.IaGraph
{
	/// <summary>
	/// Displays a text box at each data point. No line will be drawn between the text boxes.
	/// </summary>
	public class TextCurve : Curve, ITextBoxProperties {

		#region Internal methods
		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="parent">The Chart that owns this TextCurve.</param>
		internal TextCurve(Chart parent) : base(parent, CurveType.Points) {
			// UpdateParent creates textBoxProperties, so it must run before the font is set on the
			// next line.
			UpdateParent(parent);
			// The curve color doubles as the text box frame color, copied over in UpdateUi.
			color = Color.Black;
			// Overrides the 10 point default from TextBoxProperties with 12 point for curves.
			textBoxProperties.Font = new Font(FontFamily.GenericSansSerif, 12.0f, FontStyle.Regular);
		}
		#endregion

		#region Direct3D methods
		/// <summary>
		/// Updates the information for the DirectX device.
		/// Generally only done once, but we need it for *.Net because it is not event driven
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStrategy.</param>
		internal override void UpdateUi(IDrawingStrategy drawingStrategy) {
			// Runs under the same lock as the TextLabels and Font setters so labels cannot be
			// swapped mid-update.
			lock (this) {

				// copy the text style over so if the color if changed the textbox will reflect that change.
				textBoxProperties.LineColor = color;

				if (dataList == null) { return; }

				// figure out how many TextBoxes we are going to have.
				int count = Math.Min(TextLabels.Count, dataList.Count);

				// recreate the TextBoxes if they have changed the size of TextLabels
				if (textBoxes.Length != count) {
					// Boxes are rebuilt only when the count changes; all boxes share one
					// TextBoxProperties, so a style change reaches every box without rebuilding.
					textBoxes = new TextBox[count];
					for (int index = 0; index < count; index++) {
						textBoxes[index] = new TextBox(parent, textBoxProperties);
					}
				}

				// convert to screen coordinates, to avoid a double loop do it right now first
				coordinateSystem.ToScreen(dataList, ref screenPoints);

				// go through each TextBox and see if it needs updateing.
				for (int index = 0; index < count; index++) {
					textBoxes[index].Position = screenPoints[index];
					textBoxes[index].Text = textLabels[index];
					textBoxes[index].UpdateUi(false, drawingStrategy);
				}
			}
		}

		/// <summary>
		/// Render the curve using the IDrawingStartegy.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStrategy.</param>
		internal override void Render(IDrawingStrategy drawingStrategy) {

			// because the text boxes are all sprites everything needs to be inside a Begin and End,
			// even if we where only rendering one sprite because there would be no point to continue rendering sprites.
			drawingStrategy.BeginSprite();
			// textBoxes is never null here between construction and DoDispose, since it starts as
			// an empty array.
			foreach (TextBox textBox in textBoxes) {
				textBox.Render(drawingStrategy);
			}
			drawingStrategy.EndSprite();
		}
		#endregion

		#region Overriden methods

		/// <summary>
		/// Does the actual disposing (freeing up) of allocated resources.
		/// </summary>
		protected override void DoDispose() {
			base.DoDispose();

			// don't need to dispose of the textBoxes since we where passed their as TextMarkers.
			textBoxes = null;
			// After disposal TextLabels would lazily create a new empty list rather than return
			// null.
			textLabels = null;
			textBoxProperties = null;
			screenPoints = null;
		}

		/// <summary>
		/// Updates the parent of the TextCurve.
		/// </summary>
		/// <param name="parent">The new parent Chart.</param>
		internal override void UpdateParent(Chart parent) {
			// The device is read before base.UpdateParent so the new properties use the new
			// chart's device.
			DxDevice lDxDevice = parent.Device;
			base.UpdateParent(parent);
			// Replacing the properties drops earlier style settings, and existing boxes still hold
			// the old instance until the count changes.
			textBoxProperties = new TextBoxProperties(lDxDevice);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The color of the text.
		/// </summary>
		public Color TextColor {
			// The text color is the curve color, which UpdateUi also copies into LineColor, so
			// text and frame share one color.
			get { return Color; }
			set { Color = value; }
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
		/// This color is defaulted to to a semi-transparent Black.
		/// </remarks>
		public Color ShadowColor {
			get { return textBoxProperties.ShadowColor; }
			set { textBoxProperties.ShadowColor = value; }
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
		/// There is a minimum radius of corner curvature of 2, using a smaller number will just create a standard square TextBox.
		///</summary>
		/// <remarks>
		/// This number is defaulted to 4.
		/// </remarks>
		public float CornerRounding {
			get { return textBoxProperties.CornerRounding; }
			set { textBoxProperties.CornerRounding = value; }
		}

		/// <summary>
		/// Sets the Font of the Text in the TextBox.
		/// <remarks>
		/// This size is defaulted to 12 point.
		/// </remarks>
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
		/// <remarks>
		/// This alignment will be default to MiddleCenter.
		/// </remarks>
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
		/// A list of labels that need to be displayed at the data points.
		/// </summary>
		public IList<string> TextLabels {
			get {
				// Created on first read so callers can add labels without assigning a list.
				if (textLabels == null) {
					textLabels = new List<string>();
				}
				return textLabels;
			}
			set {
				lock (this) {
					textLabels = value;
					uiChanged = true;
				}
			}
		}
		private IList<string> textLabels;

		/// <summary>
		/// The TextBox style including the frame, fill and shadow.
		/// </summary>
		public TextBoxStyle TextBoxStyle {
			set {
				// Turning off Frame empties the curve color, which is also the text color here.
				if ((value & TextBoxStyle.Frame) == 0) {
					color = Color.Empty;
				} else if (color == Color.Empty) {
					// Turning Frame back on restores black only when the color was empty, keeping
					// a color the caller set.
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

		#region Private
		private TextBox[] textBoxes = new TextBox[0];
		private Point[] screenPoints = new Point[0];
		private TextBoxProperties textBoxProperties;
		#endregion
	}
}
