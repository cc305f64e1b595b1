/*
 * Hands out the cells of a grid, each the size of BitmapSize, one after another: GetRect returns
 * the cell at the current column and row, then Inc moves one column on and wraps to the next row.
 */
using System.Drawing;

namespace ZALNERO.AUD.AUDTestUIPrint.Data
{
	internal class Sizer
	{
		private Size bitmapSize;
		private int rowCount;
		private int columnCount;
		private int count;
		private int row;

		#region Constructors

		public Sizer(Size bmpSize, int rows, int columns)
		{
			count = row = 0;
			bitmapSize = bmpSize;
			rowCount = rows;
			columnCount = columns;
		}

		#endregion

		#region Properties

		public Size BitmapSize
		{
			get {
				return bitmapSize;
			}
			set { bitmapSize = value; }
		}

		public int RowCount
		{
			get {
				return rowCount;
			}
			set { rowCount = value; }
		}

		public int ColumnCount
		{
			get {
				return columnCount;
			}
			set { columnCount = value; }
		}

		public int Count
		{
			get {
				return count;
			}
			set { count = value; }
		}

		#endregion

		#region Public Function

		public Rectangle GetRect()
		{
			// Example: with a 100x50 size and three columns, successive calls give X 0, 100, 200
			// at Y 0, then X 0 at Y 50.
			var rect = new Rectangle(new Point(bitmapSize.Width * count, bitmapSize.Height * row), bitmapSize);
			Inc();
			return rect;
		}

		#endregion

		private void Inc()
		{
			count++;
			if (count == columnCount)
			{
				count = 0;
				row++;
				if (row > rowCount)
				{
					row = 0;
				}
			}
		}

		public void Reset()
		{
			// Only the column restarts here; the row keeps its value.
			count = 0;
		}
	}
}
