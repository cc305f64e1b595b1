// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device's sprite batch; no device exists, so none is made.
using System;

namespace Microsoft.DirectX.Direct3D
{
    public class Sprite : IDisposable
    {
        public Sprite(Device device)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public void Begin(SpriteFlags flags)
        {
        }

        public void Draw(Texture srcTexture, Vector3 center, Vector3 position, int color)
        {
        }

        public void End()
        {
        }

        public void Dispose()
        {
        }
    }
}
