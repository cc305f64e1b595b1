// Stand-in for Managed DirectX (Microsoft.DirectX, not served by any registry): the 4x4 row-major matrix that IaGraph's device setup builds.
namespace Microsoft.DirectX
{
    /// <summary>
    /// This stub has only Identity, Scaling, Translation and Multiply; Managed DirectX's Matrix
    /// also offers operators and builders such as OrthoLH.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity
        {
            get { return Scaling(1, 1, 1); }
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            Matrix result = new Matrix();
            result.M11 = x;
            result.M22 = y;
            result.M33 = z;
            result.M44 = 1;
            return result;
        }

        public static Matrix Translation(float x, float y, float z)
        {
            Matrix result = Identity;
            result.M41 = x;
            result.M42 = y;
            result.M43 = z;
            return result;
        }

        public static Matrix Multiply(Matrix left, Matrix right)
        {
            float[,] a = left.ToArray();
            float[,] b = right.ToArray();
            float[,] c = new float[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        c[i, j] += a[i, k] * b[k, j];
            return FromArray(c);
        }

        private float[,] ToArray()
        {
            return new float[,]
            {
                { M11, M12, M13, M14 },
                { M21, M22, M23, M24 },
                { M31, M32, M33, M34 },
                { M41, M42, M43, M44 }
            };
        }

        private static Matrix FromArray(float[,] m)
        {
            Matrix result = new Matrix();
            result.M11 = m[0, 0]; result.M12 = m[0, 1]; result.M13 = m[0, 2]; result.M14 = m[0, 3];
            result.M21 = m[1, 0]; result.M22 = m[1, 1]; result.M23 = m[1, 2]; result.M24 = m[1, 3];
            result.M31 = m[2, 0]; result.M32 = m[2, 1]; result.M33 = m[2, 2]; result.M34 = m[2, 3];
            result.M41 = m[3, 0]; result.M42 = m[3, 1]; result.M43 = m[3, 2]; result.M44 = m[3, 3];
            return result;
        }
    }
}
