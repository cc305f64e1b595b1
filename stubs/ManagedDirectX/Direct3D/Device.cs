// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): the Direct3D device is not rebuilt, so creating one always fails and IaGraph draws through GDI.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public class Device : IDisposable
    {
        /// <summary>
        /// This stub always throws NotAvailableException, unlike Managed DirectX, which creates a
        /// Direct3D device.
        /// </summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            throw new NotAvailableException("Direct3D is not available.");
        }

        public event EventHandler DeviceLost;
        public event EventHandler DeviceReset;
        public event EventHandler Disposing;

        public int AvailableTextureMemory { get; private set; }
        public RenderStateManager RenderState { get; private set; }
        public Rectangle ScissorRectangle { get; set; }
        public Transforms Transform { get; private set; }
        public VertexFormats VertexFormat { get; set; }
        public IndexBuffer Indices { get; set; }

        /// <summary>
        /// Always false here, and TestCooperativeLevel and Reset always throw DeviceLostException,
        /// unlike Managed DirectX with a working device.
        /// </summary>
        public bool CheckCooperativeLevel()
        {
            return false;
        }

        public void TestCooperativeLevel()
        {
            throw new DeviceLostException();
        }

        public void Reset(params PresentParameters[] presentationParameters)
        {
            throw new DeviceLostException();
        }

        public void SetRenderTarget(int renderTargetIndex, Surface renderTarget)
        {
        }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
        }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount)
        {
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
        }

        public void Dispose()
        {
        }
    }
}
