using System.Collections.Generic;
using ZenveNo.IaGraph;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Rectangular grid of TextCurve references (the mean values written in the reflex cells),
    /// stored as a list of rows like CurveMatrix; the column count is read from row 0.
    /// </summary>
    internal class TextCurveMatrix
    {
        List<List<TextCurve>> matrix;

        public TextCurveMatrix(int row, int column)
        {
            matrix = new List<List<TextCurve>>(row);
            for (int i = 0; i < row; i++)
                matrix.Add(NewRow(column));
        }

        private static List<TextCurve> NewRow(int column)
        {
            List<TextCurve> list = new List<TextCurve>(column);
            for (int j = 0; j < column; j++)
                list.Add(null);
            return list;
        }

        private int Columns
        {
            get { return matrix.Count > 0 ? matrix[0].Count : 0; }
        }

        /// <summary>
        /// Only an existing row index is accepted; the new row is empty.
        /// </summary>
        public void InsertRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
                matrix.Insert(index, NewRow(matrix[index].Count));
        }

        public void AddRow()
        {
            matrix.Add(NewRow(Columns));
        }

        public void InsertColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<TextCurve> list in matrix)
                    list.Insert(index, null);
        }

        public void AddColumn()
        {
            foreach (List<TextCurve> list in matrix)
                list.Add(null);
        }

        public void DeleteColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<TextCurve> list in matrix)
                    list.RemoveAt(index);
        }

        public void DeleteRow(int index)
        {
            if ((index >= 0) && (index < matrix.Count))
                matrix.RemoveAt(index);
        }

        /// <summary>
        /// Null for an empty cell or a position outside the grid.
        /// </summary>
        public TextCurve GetCurve(int row, int column)
        {
            if ((row >= 0) && (row < matrix.Count) && (column >= 0) && (column < Columns))
                return matrix[row][column];
            return null;
        }

        /// <summary>
        /// Writes outside the grid are ignored.
        /// </summary>
        public void AddCurve(TextCurve curve, int row, int column)
        {
            if ((row >= 0) && (row < matrix.Count) && (column >= 0) && (column < Columns))
                matrix[row][column] = curve;
        }

        /// <summary>
        /// Removes the points and texts of the curves in the row.
        /// </summary>
        public void ClearCurves(int rowIndex)
        {
            if ((rowIndex >= 0) && (rowIndex < matrix.Count))
                foreach (TextCurve curve in matrix[rowIndex])
                {
                    if (curve == null)
                        continue;
                    curve.DataList.Clear();
                    curve.TextLabels.Clear();
                }
        }

        public void DeleteAllCurveRef()
        {
            matrix.Clear();
        }
    }
}
