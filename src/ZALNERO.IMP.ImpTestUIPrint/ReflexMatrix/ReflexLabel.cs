using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// The label shown in a reflex matrix cell when the cells are drawn as numbers instead of
    /// graphs; a cell where a reflex was found is painted green, as its graph would be.
    /// </summary>
    internal class ReflexLabel : ZenveNo.UI.Label
    {
        private static readonly Color ReflexColor = Color.FromArgb(192, 235, 192);

        /// <summary>
        /// The result of the cell; set it, then Refresh the label.
        /// </summary>
        public ReflexLabalMode ReflexLabalMode { get; set; }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (ReflexLabalMode == ReflexLabalMode.reflex)
            {
                using (SolidBrush brush = new SolidBrush(ReflexColor))
                    pevent.Graphics.FillRectangle(brush, ClientRectangle);
                return;
            }
            base.OnPaintBackground(pevent);
        }
    }
}
