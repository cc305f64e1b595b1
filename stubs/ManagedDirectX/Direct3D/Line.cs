// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device line; no device exists, so none is made.
using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public class Line : IDisposable
    {
        public Line(Device device)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public float PatternScale { get; set; }
        public bool Antialias { get; set; }
        public float Width { get; set; }
        public int Pattern { get; set; }

        public void DrawTransform(Vector3[] vertexList, Matrix transform, Color color)
        {
        }

        public void Dispose()
        {
        }
    }
}
