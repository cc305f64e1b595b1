/*
 * Holds a Direct3D Line built from a device wrapper with a fixed width, antialiasing on and a
 * pattern scale of 1; CreateDxLine can be called again to rebuild it, and it releases the line
 * when the device is absent.
 */
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
    //==============================================================================
    /// <summary>
    /// DirectX line wrapper
    /// </summary>
    internal class LineWrapper
    {
        Line line;
        DxDevice device;
        float width = 1.0f;

        //==========================================================================
        internal LineWrapper(DxDevice device, float width)
        {
            this.device = device;
            this.width = width;
            CreateDxLine();
        }

        //==========================================================================
        internal float Width
        {
            get { return width; }
        }

        //==========================================================================
        internal Line DxLine
        {
            get { return line; }
        }

        //==========================================================================
        internal void CreateDxLine()
        {
            // With a live device a new Line is created; without one, any existing line is disposed
            // and DxLine becomes null.
            if (device.Device != null)
            {
                line = new Line(device.Device);
                line.PatternScale = 1.0F;
                line.Antialias = true;
                // The width given at construction is reapplied whenever the line is rebuilt.
                line.Width = width;
            }
            else
            {
                if (line != null) line.Dispose();
                line = null;
            }
        }
    }
}
