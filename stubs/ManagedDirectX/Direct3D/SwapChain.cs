// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device's swap chain; no device exists, so none is made.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public class SwapChain : IDisposable
    {
        public SwapChain(Device device, PresentParameters presentationParameters)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public bool Disposed { get; private set; }

        public Surface GetBackBuffer(int backBuffer, BackBufferType backBufferType)
        {
            return null;
        }

        public void Present(Rectangle sourceRectangle, Rectangle destRectangle, Control overrideWindow)
        {
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }
}
