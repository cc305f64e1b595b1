using System.Collections.Generic;
using ZenveNo.IaGraph;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// Rectangular grid of TextCurve references (the mean values written in the reflex cells): a
    /// CurveMatrix whose cells hold TextCurves.
    /// </summary>
    internal class TextCurveMatrix : CurveMatrix
    {
        public TextCurveMatrix(int row, int column)
            : base(row, column)
        {
        }

        /// <summary>
        /// Null for an empty cell or a position outside the grid.
        /// </summary>
        public new TextCurve GetCurve(int row, int column)
        {
            return (TextCurve)base.GetCurve(row, column);
        }

        /// <summary>
        /// Removes the points and texts of the curves in the row.
        /// </summary>
        public new void ClearCurves(int rowIndex)
        {
            List<Curve> row = GetRow(rowIndex);
            if (row != null)
                foreach (TextCurve curve in row)
                {
                    if (curve == null)
                        continue;
                    curve.DataList.Clear();
                    curve.TextLabels.Clear();
                }
        }
    }
}
