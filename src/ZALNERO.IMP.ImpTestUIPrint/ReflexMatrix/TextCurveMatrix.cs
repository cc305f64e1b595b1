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
        /// Blanks the texts of the curves in the row; each keeps its point, where the next value
        /// is written.
        /// </summary>
        public new void ClearCurves(int rowIndex)
        {
            List<Curve> row = GetRow(rowIndex);
            if (row != null)
                foreach (TextCurve curve in row)
                {
                    if (curve == null || curve.TextLabels.Count == 0)
                        continue;
                    curve.TextLabels[0] = "";
                }
        }
    }
}
