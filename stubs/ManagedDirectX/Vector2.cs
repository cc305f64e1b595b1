// Stand-in for Managed DirectX (Microsoft.DirectX, not served by any registry): the 2D vector that IaGraph's scales fill.
namespace Microsoft.DirectX
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float valueX, float valueY)
        {
            X = valueX;
            Y = valueY;
        }
    }
}
