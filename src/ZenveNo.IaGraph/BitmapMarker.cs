/*
 * Draws a bitmap as a chart marker anchored at the marker's screen position. CalculateOffset turns
 * a ContentAlignment and Scale into a pixel offset, and both mouse hit-testing and drawing add
 * that offset to ScreenPosition, so the two stay in step. The bitmap lives in a BitmapVertexes
 * object bound to the parent chart's device. UpdateParent rebuilds that object on the new device
 * and carries the bitmap over. A lock on the instance keeps drawing, rendering and hit-testing
 * from running at the same time.
 */
using System;
using System.Drawing;
using ZenveNo.Logic.Tools;

namespace ZenveNo.IaGraph
{
	/// <summary>
	/// class for plotting bitmap markers on the graph
	/// </summary>
    public class BitmapMarker : Marker
    {
		private BitmapVertexes vertexes;
		private readonly ContentAlignment alignment;
		/// <summary>
		/// Pixel offset from ScreenPosition to the bitmap's top-left corner, recomputed whenever
		/// the bitmap or Scale changes.
		/// </summary>
		private Point offset;
		private double scale;
		private Size bitmapSize;

		/// <summary>
		/// sets the bitmap marker
		/// </summary>
		public Bitmap Bitmap
		{
			set
			{
				vertexes.Bitmap = value;
				// Cached so hit-testing needn't read the bitmap; the offset depends on this size,
				// hence the recalculation that follows.
				bitmapSize = value.Size;
				CalculateOffset();
				uiChanged = true;
			}
		}

		/// <summary>
		/// sets the bitmap color which will be transparent
		/// </summary>
		public Color TransParentColor
		{
			set
			{
				// Alters the current bitmap in place, so a bitmap must already be set.
				vertexes.Bitmap.MakeTransparent(value);
				uiChanged = true;
			}
		}

		/// <summary>
		/// set the value to multiply from default size;    
		/// </summary>
		public double Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
				CalculateOffset();
			}
		}

		internal BitmapMarker(Chart parent, Bitmap bitmap, bool xPositionMoveable, bool yPositionMoveable,
			ContentAlignment alignment) : base(parent, xPositionMoveable, yPositionMoveable)
		{
			Scale = 1;
			vertexes.Bitmap = bitmap;
			bitmapSize = bitmap.Size;
			this.alignment = alignment;
			CalculateOffset();
		}

		internal override bool IsMouseOver(Point Location)
		{
			lock (this)
			{
				var thisLoca = ScreenPosition;
				thisLoca.Offset(offset);
				// The hit area uses the unscaled bitmap size, whatever Scale is.
				var bitmapRect = new Rectangle(thisLoca, bitmapSize);

				return bitmapRect.Contains(Location);
			}
		}

		internal override void UpdateUi(IDrawingStrategy drawingStrategy)
		{
			lock (this)
			{
				var location = ScreenPosition;
				location.Offset(offset);
				vertexes.Draw2DBitmap(location.X, location.Y);
			}
		}

		internal override void Render(IDrawingStrategy drawingStrategy)
		{
			base.Render(drawingStrategy);
			lock (this)
			{
				vertexes.Render(drawingStrategy, Scale);
			}
		}

		protected override void DoDispose()
		{
			base.DoDispose();
			vertexes.Dispose();
		}

		private void CalculateOffset()
		{
			if (vertexes.Bitmap == null)
			{
				return;
			}

			switch (alignment)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					// With Scale 1 the left edge sits on the anchor (offset 0). Otherwise, for
					// example with width 30 and Scale 2, the offset is (int)(30 / 2 / 1.5) - 15 =
					// 10 - 15 = -5.
					offset.X = Scale != 1 ? (int)(vertexes.Bitmap.Width / Scale / 1.5) - (vertexes.Bitmap.Width / 2) : 0;
					break;
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					// Centres horizontally: a width of 32 gives -16.
					offset.X = ((-vertexes.Bitmap.Width) / 2);
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					offset.X = (Scale != 1 ? (int)((-1 * vertexes.Bitmap.Width) / Scale / 1.5) - (vertexes.Bitmap.Width / 2) : (-vertexes.Bitmap.Width));
					break;
			}

			switch (alignment)
			{
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					// With Scale 1 the bottom edge sits on the anchor, so the offset is minus the
					// full height.
					offset.Y = Scale != 1 ? (int)((-1 * vertexes.Bitmap.Height) / Scale / 1.5) - (vertexes.Bitmap.Height / 2) : (-vertexes.Bitmap.Height);
					break;
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					offset.Y = (-vertexes.Bitmap.Height / 2);
					break;
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					offset.Y = Scale != 1 ? (int)(vertexes.Bitmap.Height / Scale / 1.5) - (vertexes.Bitmap.Height / 2) : 0;
					break;
			}
		}

		internal override void UpdateParent(Chart parent)
		{
			var device = parent.Device;
			base.UpdateParent(parent);
			Bitmap bitmap = null;
			if (vertexes != null)
			{
				bitmap = vertexes.Bitmap;
				vertexes.Dispose();
			}
			// Moves the disposable registration to the new vertexes, so disposing the marker
			// releases the object on the current device.
			RemoveDisposable(vertexes);
			vertexes = new BitmapVertexes(device.Device);
			AddDisposable(vertexes);
			vertexes.Bitmap = bitmap;
		}
	}
}
