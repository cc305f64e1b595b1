/*
 * Carries the page state sent with a PageChanged notification: the zoom factor, horizontal and
 * vertical DPI, and the page size in device independent pixels.
 */
using System.Drawing;

namespace ZenveNo.PrintWizard
{
    public class SizeChangedEventArgs
    {
        #region property
        private double zoom;
        public double Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        private float dpiX;
        public float DpiX
        {
            get { return dpiX; }
            set { dpiX = value; }
        }

        private float dpiY;
        public float DpiY
        {
            get { return dpiY; }
            set { dpiY = value; }
        }

        private SizeF dips;
        /// <summary>
        /// Page size in device independent pixels (Dips, 1 / 96 inch).
        /// </summary>
        public SizeF Dips
        {
            get { return dips; }
            set { dips = value; }
        } 
        #endregion

        #region contructors
        /// <summary>
        /// Leaves Zoom, DpiX and DpiY at 0 and Dips empty, so a caller using this form must set the
        /// properties itself.
        /// </summary>
        public SizeChangedEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Page passes its current zoom, both DPI fields and its size in DIPs here each time it
        /// raises PageChanged.
        /// </summary>
        public SizeChangedEventArgs(double zoomlevel, float dpiSettingsX, float dpiSettingsY, SizeF deviceIndependentPixels)
        {
            zoom = zoomlevel;
            dpiX = dpiSettingsX;
            dpiY = dpiSettingsY;
            dips = deviceIndependentPixels;
        } 
        #endregion
    }
}
