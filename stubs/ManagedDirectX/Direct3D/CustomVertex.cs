// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): the coloured vertex that IaGraph's GDI path reads.
namespace Microsoft.DirectX.Direct3D
{
    public class CustomVertex
    {
        public struct PositionColored
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;

            public float X;
            public float Y;
            public float Z;
            public int Color;

            public Vector3 Position
            {
                get { return new Vector3(X, Y, Z); }
                set
                {
                    X = value.X;
                    Y = value.Y;
                    Z = value.Z;
                }
            }
        }
    }
}
