using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.IaGraph;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Rectangular grid of Curve references stored as a list of rows. All rows are kept the same
    /// length, and the column count is always read from row 0.
    /// </summary>
    internal class CurveMatrix
    {
        #region Private class members.
        List<List<Curve>> matrix;

        #endregion
        #region Constructor.

        /// <summary>
        /// Constructor with specified number of rows and columns
        /// </summary>
        public CurveMatrix(int row, int column)
        {
            this.InitMatrix(row, column); 
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CurveMatrix()
           
        {
            // Default size is 10 rows by 10 columns.
            this.InitMatrix(10, 10); 
        }

        /// <summary>
        /// Initialize Matrix
        /// </summary>
        private void InitMatrix(int row, int column)
        {
            // Cells are filled with null because list capacity alone creates no elements that can
            // be indexed.
            matrix = new List<List<Curve>>(row);
            for (int i = 0; i < row; i++)
            {
                matrix.Add(new List<Curve>(column));
                for (int j = 0; j < column; j++)
                    matrix[i].Add(null);
            }
        }
        #endregion
        #region Public methods.

        /// <summary>
        /// Insert a row at the specified position in the matrix
        /// </summary>
        public void InsertRow(int index)
        {
            // Only an existing row index is accepted, so index == row count is ignored and AddRow
            // must be used to append. The new row takes the width of the row it displaces.
            if ((index >= 0) && (index < matrix.Count))
            {
                int col = matrix[index].Count;
                matrix.Insert(index, new List<Curve>(col));
                for (int i = 0; i < col; i++)
                    matrix[index].Add(null);
            }
        }

        /// <summary>
        /// Add row in the end of the martix
        /// </summary>
        public void AddRow()
        {
            // Reads row 0, so at least one row must exist.
            int col = matrix[0].Count;
            matrix.Add(new List<Curve>(col));
            for (int i = 0; i < col; i++)
                matrix[matrix.Count - 1].Add(null);
        }

        /// <summary>
        /// Insert a column at the specified position
        /// </summary>
        public void InsertColumn(int index)
        {
            // index == column count is ignored, so AddColumn must be used to append. Existing
            // cells shift right.
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
                foreach (List<Curve> listCurve in matrix)
                {
                    listCurve.Insert(index, null);
                }
        }

        /// <summary>
        /// Add column in the end of the matrix
        /// </summary>
        public void AddColumn()
        {
            // With no rows nothing is added, and the column count stays 0.
            if (matrix.Count > 0)
                foreach (List<Curve> listCurve in matrix)
                {
                    listCurve.Add(null);
                }
        }

        /// <summary>
        /// Delete the column at the specified position
        /// </summary>
        public void DeleteColumn(int index)
        {
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix[0].Count))
            {
                foreach (List<Curve> listCurve in matrix)
                     listCurve.RemoveAt(index);
            }
        }

        /// <summary>
        /// Delete the row at the specified position
        /// </summary>
        public void DeleteRow(int index)
        {
            // Out-of-range indexes are ignored silently.
            if ((matrix.Count > 0) && (index >= 0) && (index < matrix.Count))
                matrix.RemoveAt(index);
        }

        /// <summary>
        /// Get the number of rows.
        /// </summary>
        public int GetNumberOfRows()
        {
            return matrix.Count;
        }

        /// <summary>
        /// Get the number of columns
        /// </summary>
        public int GetNumberOfColumns()
        {
            if (matrix.Count > 0)
                return matrix[0].Count;
            else return 0;
        }

        /// <summary>
        /// Get the column at the selected position
        /// </summary>
        public List<Curve> GetColumn(int index)
        {
            // Returns a new list of references. Editing that list leaves the grid unchanged, but
            // the Curve objects are shared.
            if( ( index >= 0 ) && ( matrix.Count > 0 ) && ( index < matrix[0].Count ) )
            {
                List<Curve> list = new List<Curve>(10);
                for( int i = 0; i < matrix.Count; i++ )
                    list.Add(matrix[i][index]);
                
                return list;    
            }
            else
                return null;
        }

        /// <summary>
        /// Get the row at the selected position
        /// </summary>
        public List<Curve> GetRow( int index )
        {
            if( ( index >= 0 ) && ( index <  matrix.Count ) )
            {
                List<Curve> list = new List<Curve>(10);
                
                for( int i = 0; i < matrix[0].Count; i++ )
                    list.Add(matrix[index][i]);
                
                return list;    
            }
            else
                return null;

        }
        /// <summary>
        /// Get the curve referred to by the matrix at the specified position
        /// </summary>
        public Curve GetCurve(int row, int column)
        {
            // A null return covers both an out-of-range position and an empty cell.
            if ((row >= 0) && (row < matrix.Count) && (column >= 0) && (column < matrix[0].Count))
                return matrix[row][column];

            else return null;
        }

        /// <summary>
        /// Deletes all the references (Curves) from the matrix
        /// </summary>
        public void DeleteAllCurveRef()
        {
            // Leaves zero rows, after which AddRow has no row 0 to read.
            foreach (List<Curve> list in matrix)
                list.Clear();

            matrix.Clear();
        }

        /// <summary>
        /// Clears the data of all the curves in the matrix
        /// </summary>
        public void ClearCurve()
        {
            // Every cell must hold a Curve, because newly created cells are null.
            foreach (List<Curve> list in matrix)
                foreach (Curve curve in list)
                    curve.DataList.Clear();
        }
        /// <summary>
        /// Clears the data of all the curves in the specified row
        /// </summary>
        public void ClearCurves(int rowIndex)
        {
            // An invalid row index is ignored, but every cell in a valid row must hold a Curve.
            if ((rowIndex >= 0) && (rowIndex < matrix.Count))
                foreach (Curve curve in matrix[rowIndex])
                    curve.DataList.Clear();
        }

        /// <summary>
        /// Adds the curve to the specified position in the matrix, overwrites any previous object
        /// </summary>
        public void AddCurve(Curve curve, int row, int column)
        {
            // Writes outside the grid are ignored without error.
            if ((row >= 0) && (row < matrix.Count) && (column >= 0) && (column < matrix[0].Count))
                matrix[row][column] = curve;
        } 
        #endregion
    }
}
