using System.Collections.Generic;
using System.Drawing;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// The overlay colours not in use, handed out in display order. Black is given when all are
    /// in use.
    /// </summary>
    public class ColorStack
    {
        private readonly List<Color> colors = new List<Color>();

        public ColorStack()
        {
            Reset();
        }

        /// <summary>
        /// All overlay colours are free again.
        /// </summary>
        public void Reset()
        {
            colors.Clear();
            colors.AddRange(DPStatic.overlayColors);
        }

        public Color Pop()
        {
            if (colors.Count == 0)
            {
                return Color.Black;
            }
            Color color = colors[0];
            colors.RemoveAt(0);
            return color;
        }

        /// <summary>
        /// A colour given back is the next one handed out.
        /// </summary>
        public void Push(Color color)
        {
            colors.Insert(0, color);
        }
    }
}
