// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device's transformation matrices.
namespace Microsoft.DirectX.Direct3D
{
    public class Transforms
    {
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
    }
}
