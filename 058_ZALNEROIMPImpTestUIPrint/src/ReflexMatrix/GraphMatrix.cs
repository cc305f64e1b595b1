using System.Collections.Generic;
using ZenveNo.IaGraph;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Rectangular grid of the charts of a reflex matrix, one chart per stimulus row and level
    /// column, stored as a list of rows. New cells get a new chart; the column count is read from
    /// row 0.
    /// </summary>
    internal class GraphMatrix
    {
        List<List<Chart>> matrix;

        public GraphMatrix(int row, int column)
        {
            matrix = new List<List<Chart>>(row);
            for (int i = 0; i < row; i++)
                matrix.Add(NewRow(column));
        }

        private static List<Chart> NewRow(int column)
        {
            List<Chart> list = new List<Chart>(column);
            for (int j = 0; j < column; j++)
                list.Add(new Chart());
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
        public Chart GetGraphControl(int row, int column)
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
            foreach (List<Chart> list in matrix)
                list.Add(new Chart());
        }

        public void InsertColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<Chart> list in matrix)
                    list.Insert(index, new Chart());
        }

        /// <summary>
        /// The charts of the row are disposed.
        /// </summary>
        public void DeleteRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
            {
                foreach (Chart chart in matrix[index])
                    chart.Dispose();
                matrix.RemoveAt(index);
            }
        }

        /// <summary>
        /// The charts of the column are disposed.
        /// </summary>
        public void DeleteColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<Chart> list in matrix)
                {
                    list[index].Dispose();
                    list.RemoveAt(index);
                }
        }

        public void DisposeAllMatrixGraphs()
        {
            foreach (List<Chart> list in matrix)
                foreach (Chart chart in list)
                    chart.Dispose();
        }

        /// <summary>
        /// Drops every chart reference; the charts are not disposed.
        /// </summary>
        public void Clear()
        {
            matrix.Clear();
        }
    }
}
