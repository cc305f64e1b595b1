using System.Collections.Generic;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Rectangular grid of the cell labels of a reflex matrix, one per stimulus row and level
    /// column, stored as a list of rows. New cells get a new label; the column count is read from
    /// row 0.
    /// </summary>
    internal class LabelMatrix
    {
        List<List<ReflexLabel>> matrix;

        public LabelMatrix(int row, int column)
        {
            matrix = new List<List<ReflexLabel>>(row);
            for (int i = 0; i < row; i++)
                matrix.Add(NewRow(column));
        }

        private static List<ReflexLabel> NewRow(int column)
        {
            List<ReflexLabel> list = new List<ReflexLabel>(column);
            for (int j = 0; j < column; j++)
                list.Add(new ReflexLabel());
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
        public ReflexLabel GetLabelControl(int row, int column)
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
            foreach (List<ReflexLabel> list in matrix)
                list.Add(new ReflexLabel());
        }

        public void InsertColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<ReflexLabel> list in matrix)
                    list.Insert(index, new ReflexLabel());
        }

        /// <summary>
        /// The labels of the row are disposed.
        /// </summary>
        public void DeleteRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
            {
                foreach (ReflexLabel label in matrix[index])
                    label.Dispose();
                matrix.RemoveAt(index);
            }
        }

        /// <summary>
        /// The labels of the column are disposed.
        /// </summary>
        public void DeleteColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<ReflexLabel> list in matrix)
                {
                    list[index].Dispose();
                    list.RemoveAt(index);
                }
        }

        /// <summary>
        /// Disposes every label and empties the grid.
        /// </summary>
        public void Clear()
        {
            foreach (List<ReflexLabel> list in matrix)
                foreach (ReflexLabel label in list)
                    label.Dispose();
            matrix.Clear();
        }
    }
}
