using ZenveNo.IaGraph;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Grid of the charts of a reflex matrix, one chart per stimulus row and level column.
    /// </summary>
    internal class GraphMatrix : ControlMatrix<Chart>
    {
        public GraphMatrix(int row, int column)
            : base(row, column)
        {
        }

        /// <summary>
        /// Null for a position outside the grid.
        /// </summary>
        public Chart GetGraphControl(int row, int column)
        {
            return GetControl(row, column);
        }

        public void DisposeAllMatrixGraphs()
        {
            DisposeAll();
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
