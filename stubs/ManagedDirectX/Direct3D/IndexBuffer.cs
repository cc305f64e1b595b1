// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device index buffer; no device exists, so none is made.
using System;

namespace Microsoft.DirectX.Direct3D
{
    public class IndexBuffer : IDisposable
    {
        public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public Device Device { get; private set; }
        public bool Disposed { get; private set; }

        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }
}
