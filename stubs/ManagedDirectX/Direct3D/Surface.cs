// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): a device surface.
namespace Microsoft.DirectX.Direct3D
{
    public class Surface : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}
