/*
 * Draws the outline of a DynamicShape as one continuous line. Update copies the shape's current
 * outline points into a cached array and Render draws that array, so Update must follow any move
 * of the shape. Disposing it also disposes the shape.
 */
using System;
using System.Drawing;
using Drawing = System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
	internal class ShapeLine : IDisposable
	{
		private readonly Device device;
		private readonly DynamicShape master;
		private readonly LineWrapper line;
		private Color color;
		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		public float LineWidth
		{
			get
			{
				return line.Width;
			}
		}

		private Vector3[] vectors = new Vector3[0];

		public ShapeLine(Device device, LineWrapper line, DynamicShape masterShape)
		{
			this.device = device;
			master = masterShape;
			this.line = line;
		}

		public void Update()
		{
			master.UpdateOutline(ref vectors);
		}

		public void Render(IDrawingStrategy drawingStrategy)
		{
			lock (this)
			{
				drawingStrategy.DrawLine(line, vectors, color, LineStyle.Continuous);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			master.Dispose();
			vectors = null;
		}

		#endregion
	}
}
