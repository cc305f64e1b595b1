/*
 * Holds one grid line's colour, width and line style, and orders these styles so Axis.RenderGrid
 * can group lines of identical style under one SortedDictionary key.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
	public struct GridLineInfo : IComparable<GridLineInfo>
	{
		public Color color;
		public float width;
		public LineStyle lineStyle;

		public GridLineInfo(Color newColor, float newWidth, LineStyle newLineStyle)
		{
			color = newColor;
			width = newWidth;
			lineStyle = newLineStyle;
		}

		#region IComparable<GridLineInfo> Members

		/// <summary>
		/// Compares ARGB colour, then width, then style; it returns 0 only when all three match.
		/// </summary>
		public int CompareTo(GridLineInfo other)
		{
			if (color.ToArgb() != other.color.ToArgb())
				return color.ToArgb().CompareTo(other.color.ToArgb());
			if (width != other.width)
				return width.CompareTo(other.width);
			if (lineStyle != other.lineStyle)
				return lineStyle.CompareTo(other.lineStyle);
			return 0;
		}

		#endregion
	}
}
