// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device font; no device exists, so none is made.
using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public class Font : IDisposable
    {
        public Font(Device device, System.Drawing.Font font)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format, Color color)
        {
            return Rectangle.Empty;
        }

        public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
        {
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
