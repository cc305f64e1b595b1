/*
 * Takes a snapshot of a PageSettings object's bounds, printable area and hard margins when
 * constructed and exposes them read-only, so later changes to those settings are not seen here.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace ZenveNo.PrintWizard
{
    class PageSettingsCache
    {
        #region Fields

        private readonly Rectangle bounds;
        private readonly RectangleF printableArea;
        private readonly int hardMarginX;
        private readonly int hardMarginY;

        #endregion

        #region Ctor

        public PageSettingsCache(PageSettings pageSettings)
        {
            this.bounds = pageSettings.Bounds;
            this.printableArea = pageSettings.PrintableArea;
            // A printing system that reports no printable area (CUPS through Mono's printing) is
            // printed on the whole paper.
            if (this.printableArea.IsEmpty)
            {
                // Paper sizes are given portrait, so in landscape width and height swap: a paper
                // of 827 × 1169 becomes a 1169 × 827 area at the origin.
                PaperSize paper = pageSettings.PaperSize;
                this.printableArea = pageSettings.Landscape ? new RectangleF(0, 0, paper.Height, paper.Width) : new RectangleF(0, 0, paper.Width, paper.Height);
            }
            // The cast truncates the hard margins to whole units, so 12.7 becomes 12.
            this.hardMarginX = (int)pageSettings.HardMarginX;
            this.hardMarginY = (int)pageSettings.HardMarginY;
        }

        #endregion

        #region Properties

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        public RectangleF PrintableArea
        {
            get { return printableArea; }
        }

        public int HardMarginX
        {
            get { return hardMarginX; }
        }

        public int HardMarginY
        {
            get { return hardMarginY; }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format("Bounds: {0}, PrintableArea: {1}, HardMargin: ({2},{3})", bounds, printableArea, hardMarginX, hardMarginY);
        }

        #endregion
    }
}
