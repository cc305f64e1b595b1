namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Grid of the cell labels of a reflex matrix, one per stimulus row and level column.
    /// </summary>
    internal class LabelMatrix : ControlMatrix<ReflexLabel>
    {
        public LabelMatrix(int row, int column)
            : base(row, column)
        {
        }

        /// <summary>
        /// Null for a position outside the grid.
        /// </summary>
        public ReflexLabel GetLabelControl(int row, int column)
        {
            return GetControl(row, column);
        }

        /// <summary>
        /// Disposes every label and empties the grid.
        /// </summary>
        public void Clear()
        {
            DisposeAll();
            matrix.Clear();
        }
    }
}
