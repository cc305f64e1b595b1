// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): the render states IaGraph sets on a device.
namespace Microsoft.DirectX.Direct3D
{
    public class RenderStateManager
    {
        public bool ZBufferEnable { get; set; }
        public float PointSize { get; set; }
        public FillMode FillMode { get; set; }
        public bool Lighting { get; set; }
        public Cull CullMode { get; set; }
        public bool AntiAliasedLineEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public bool ScissorTestEnable { get; set; }
    }
}
