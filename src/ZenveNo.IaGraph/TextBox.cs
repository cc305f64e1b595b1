/*
 * Draws a text label inside a rounded box with an optional shadow and border. UpdateUi rebuilds
 * the fill mesh, the border that traces that same mesh and the shadow from the measured text
 * rectangle shifted by Position. Render applies pending style changes first, then draws shadow,
 * fill, border and text in that order so the text ends up on top. Any part whose style colour is
 * Color.Empty is skipped. Instances register with AutoDispose on creation and unregister when
 * disposed.
 */
using System;
using System.Drawing;
using Drawing = System.Drawing;

using ZenveNo.Logic.Tools;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Drawing3D = Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
	internal class TextBox : IDisposable
	{
		private string text;
		private Point position;
		private Rectangle screenPlacement;
		private readonly DynamicShape filledBox;
		private readonly ShapeLine lineBox;
		private readonly Vertexes shadowVertexes;
		private TextBoxProperties textBoxStyle;

		protected Chart parent;
		private bool isDisposed;
		private readonly int autoDisposeId;

		public TextBoxProperties TextBoxStyle
		{
			get
			{
				return textBoxStyle;
			}
			set
			{
				textBoxStyle = value;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				// A text change reapplies the style colours and corner size; a position change
				// only re-places the geometry.
				UpdateUi(true, parent.DrawingStrategy);
			}
		}

		public Point Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
				UpdateUi(false, parent.DrawingStrategy);
			}
		}

		protected internal TextBox(Chart parent, TextBoxProperties textBoxStyle)
		{
			this.parent = parent;
			var device = parent.Device;
			this.textBoxStyle = textBoxStyle ?? new TextBoxProperties(device);
			// Eight points per corner arc.
			filledBox = DynamicShape.FilledRoundedSquare(device.Device, 8);
			var line = device.NewLine(1);
			lineBox = new ShapeLine(device.Device, line, filledBox);
			shadowVertexes = new Vertexes(device.Device);

			autoDisposeId = AutoDispose.Add(this);
		}

		internal void UpdateUi(bool deepUpdate, IDrawingStrategy drawingStrategy)
		{
			if (deepUpdate)
			{
				filledBox.Color = textBoxStyle.FillColor;
				lineBox.Color = textBoxStyle.LineColor;
				shadowVertexes.shapeColor = textBoxStyle.ShadowColor;
				filledBox.GroupSize = textBoxStyle.CornerRounding;
			}
			// The box rectangle is the text's measured size moved by Position; the corner arcs
			// reach CornerRounding beyond it.
			screenPlacement = drawingStrategy.MeasureString(textBoxStyle.FontWrapper, text, textBoxStyle.Alignment);
			screenPlacement.Offset(position);
			filledBox.MoveSquareShape(screenPlacement);
			if (textBoxStyle.ShadowColor != Color.Empty)
			{
				shadowVertexes.shapeColor = textBoxStyle.ShadowColor;
				filledBox.DrawShadow(shadowVertexes, textBoxStyle.ShadowSize);
			}
			if (textBoxStyle.LineColor != Color.Empty)
			{
				lineBox.Color = textBoxStyle.LineColor;
				lineBox.Update();
			}
			filledBox.Color = textBoxStyle.FillColor;
		}

		internal void Render(IDrawingStrategy drawingStrategy)
		{
			if (textBoxStyle.StyleChanged)
			{
				UpdateUi(true, drawingStrategy);
				// Cleared after the rebuild so the deep update runs once per style change.
				textBoxStyle.StyleChanged = false;
			}

			if (textBoxStyle.ShadowColor != Color.Empty)
			{
				shadowVertexes.Render(drawingStrategy);
			}
			if (textBoxStyle.FillColor != Color.Empty)
			{
				filledBox.Render(drawingStrategy);
			}
			if (textBoxStyle.LineColor != Color.Empty)
			{
				lineBox.Render(drawingStrategy);
			}
			textBoxStyle.DrawText(drawingStrategy, text, screenPlacement);
		}

		internal void RenderWithSprite(IDrawingStrategy drawingStrategy)
		{
			drawingStrategy.BeginSprite();
			this.Render(drawingStrategy);
			drawingStrategy.EndSprite();
		}

		internal Rectangle Bounds
		{
			get
			{
				var bounds = parent.DrawingStrategy.MeasureString(textBoxStyle.FontWrapper, text, textBoxStyle.Alignment);
				bounds.Offset(position);
				// Widens the measured rectangle by the corner radius on every side: 100 x 20 at
				// (10, 5) with rounding 4 becomes 108 x 28 at (6, 1).
				int cornerRounding = (int)textBoxStyle.CornerRounding;
				bounds.X -= cornerRounding;
				bounds.Width += cornerRounding * 2;
				bounds.Y -= cornerRounding;
				bounds.Height += cornerRounding * 2;
				return bounds;
			}
		}

		internal int Width
		{
			get
			{
				return parent.DrawingStrategy.MeasureString(textBoxStyle.FontWrapper, text, textBoxStyle.Alignment).Width;
			}
		}

		internal int Height
		{
			get
			{
				return parent.DrawingStrategy.MeasureString(textBoxStyle.FontWrapper, text, textBoxStyle.Alignment).Height;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Calls after the first do nothing.
			if (isDisposed)
			{
				return;
			}

			DoDispose();

			isDisposed = true;
			parent = null;
		}

		protected virtual void DoDispose()
		{
			AutoDispose.Remove(autoDisposeId);
			if (shadowVertexes != null)
			{
				shadowVertexes.Dispose();
			}
			filledBox.Dispose();
			lineBox.Dispose();
		}


		#endregion
	}
}
