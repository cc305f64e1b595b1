using System.Collections.Generic;

namespace ImpUIControls.ReflexMatrixControl
{
    /// <summary>
    /// Rectangular grid of ReflexData, one per stimulus row and level column, stored as a list of
    /// rows; the column count is read from row 0.
    /// </summary>
    public class DataMatrix
    {
        private readonly List<List<ReflexData>> matrix;

        public DataMatrix(int row, int column)
        {
            matrix = new List<List<ReflexData>>(row);
            for (int i = 0; i < row; i++)
            {
                List<ReflexData> list = new List<ReflexData>(column);
                for (int j = 0; j < column; j++)
                    list.Add(new ReflexData());
                matrix.Add(list);
            }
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
        public ReflexData GetReflexData(int row, int column)
        {
            if ((row >= 0) && (row < matrix.Count) && (column >= 0) && (column < GetNumberOfColumns()))
                return matrix[row][column];
            return null;
        }

        public void DeleteRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
                matrix.RemoveAt(index);
        }
    }
}
