// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): the presentation settings IaGraph fills.
namespace Microsoft.DirectX.Direct3D
{
    public class PresentParameters
    {
        public bool Windowed { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public DepthFormat AutoDepthStencilFormat { get; set; }
        public PresentInterval PresentationInterval { get; set; }
        public int BackBufferCount { get; set; }
        public int BackBufferHeight { get; set; }
        public int BackBufferWidth { get; set; }
    }
}
