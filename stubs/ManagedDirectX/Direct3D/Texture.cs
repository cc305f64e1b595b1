// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device texture; no device exists, so none is made.
using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public class Texture : IDisposable
    {
        private Texture()
        {
        }

        public static Texture FromBitmap(Device device, Bitmap image, Usage usage, Pool pool)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public void Dispose()
        {
        }
    }
}
