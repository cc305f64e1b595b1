// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device vertex buffer; no device exists, so none is made.
using System;

namespace Microsoft.DirectX.Direct3D
{
    public class VertexBuffer : IDisposable
    {
        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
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
