using System.Collections.Generic;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Rectangular grid of the controls of a reflex matrix, one per stimulus row and level column,
    /// stored as a list of rows. New cells get a new control; the column count is read from row 0.
    /// </summary>
    internal class ControlMatrix<TControl> where TControl : Control, new()
    {
        protected List<List<TControl>> matrix;

        public ControlMatrix(int row, int column)
        {
            matrix = new List<List<TControl>>(row);
            for (int i = 0; i < row; i++)
                matrix.Add(NewRow(column));
        }

        private static List<TControl> NewRow(int column)
        {
            List<TControl> list = new List<TControl>(column);
            for (int j = 0; j < column; j++)
                list.Add(new TControl());
            return list;
        }

        public int GetNumberOfRows()
        {
            return matrix.Count;
        }

        public int GetNumberOfColumns()
        {
            return matrix.Count > 0 ? matrix[0].Count : 0;
        }

        /// <summary>
        /// Null for a position outside the grid.
        /// </summary>
        protected TControl GetControl(int row, int column)
        {
            if ((row >= 0) && (row < matrix.Count) && (column >= 0) && (column < GetNumberOfColumns()))
                return matrix[row][column];
            return null;
        }

        public void AddRow()
        {
            matrix.Add(NewRow(GetNumberOfColumns()));
        }

        /// <summary>
        /// Only an existing row index is accepted.
        /// </summary>
        public void InsertRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
                matrix.Insert(index, NewRow(matrix[index].Count));
        }

        public void AddColumn()
        {
            foreach (List<TControl> list in matrix)
                list.Add(new TControl());
        }

        public void InsertColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<TControl> list in matrix)
                    list.Insert(index, new TControl());
        }

        /// <summary>
        /// The controls of the row are disposed.
        /// </summary>
        public void DeleteRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
            {
                foreach (TControl control in matrix[index])
                    control.Dispose();
                matrix.RemoveAt(index);
            }
        }

        /// <summary>
        /// The controls of the column are disposed.
        /// </summary>
        public void DeleteColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<TControl> list in matrix)
                {
                    list[index].Dispose();
                    list.RemoveAt(index);
                }
        }

        protected void DisposeAll()
        {
            foreach (List<TControl> list in matrix)
                foreach (TControl control in list)
                    control.Dispose();
        }
    }
}
