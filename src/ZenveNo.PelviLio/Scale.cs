using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Threading;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Helper class used to scale graphs in one direction. 
    /// In logaritmic graph the point (A, B) is drown to position (log10(A), log10(B)).
    /// In normal graph is the point (A, B) drown to position (A, B). 
    /// </summary>
    internal class Scale
    {
        /// <summary>
        /// Scalling multiplier
        /// </summary>
        private double scale;

        /// <summary>
        /// Offset - added to value before it's scalled
        /// </summary>
        private double offset;

        /// <summary>
        /// Scalling offset - added to value after it's scalled
        /// </summary>
        private double screenOffset;

        /// <summary>
        /// Type of graph 
        /// </summary>
        private ScaleType scaleType = ScaleType.Normal;

        #region Initialization
        public Scale()
        {
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Type of graph</param>
        /// <param name="scale">Scalling multiplier</param>
        /// <param name="offset">Offset - added to value before it's scalled</param>
        /// <param name="screenOffset">Scalling offset - added to value after it's scalled</param>
        public Scale(ScaleType type, double scale, double offset, int screenOffset)
        {
            this.scaleType = type;
            
            this.scale = scale;
            this.offset = offset;
            this.screenOffset = screenOffset;
        }

        /// <summary>
        /// Inits the scaling
        /// </summary>
        public void Init(double min, double max, double width, double screenOffset)
        {
            if (scaleType == ScaleType.Normal)
            {
                this.screenOffset = screenOffset;
                this.offset = -min;
                this.scale = width / (max - min);
            }
            else
            {
                this.screenOffset = screenOffset;

                double logmin = Math.Log10(min);
                double logmax = Math.Log10(max);

                this.offset = -logmin;
                this.scale = width / (logmax - logmin);
            }
        }
        #endregion Initialization

        #region Getters and setters
        /// <summary>
        /// Type of scalling
        /// </summary>
        public ScaleType ScaleType
        {
            get
            {
                return this.scaleType;
            }
            set
            {
                scaleType = value;
            }
        }
        #endregion Getters and setters

        #region Methods
        /// <summary>
        /// Transform value from real interval into screen interval based on type of scale
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public double ToScreen(double num)
        {
            switch (scaleType)
            {
                case ScaleType.Normal:
                    return ToScreenNormal(num);
                case ScaleType.Logaritmic:
                    return ToScreenLog(num);
                default:
                    throw new System.NotSupportedException("The value of enum scaleType is not supported.");
            }
        }

        /// <summary>
        /// Transform multiple input values from real interval into screen interval based on type of scale
        /// </summary>
        /// <param name="inputValues"></param>
        /// <returns></returns>
        public void ToScreen(IList<double> inputValues, List<double> outputValues)
        {
            // A null or empty input still clears outputValues, so callers never see stale results.
            // outputValues itself must not be null.
            if (inputValues == null || inputValues.Count == 0)
            {
                outputValues.Clear();
                return;
            }

            // Holds the input list's monitor while enumerating. Code that locks the same list
            // before changing it cannot modify it mid-loop, which would otherwise make foreach
            // throw.
            Monitor.Enter(inputValues);
            try
            {
                outputValues.Clear();
                switch (scaleType)
                {
                    case ScaleType.Normal:
                        foreach (double num in inputValues) outputValues.Add(ToScreenNormal(num));
                        break;
                    case ScaleType.Logaritmic:
                        foreach (double num in inputValues) outputValues.Add(ToScreenLog(num));
                        break;
                    default:
                        throw new System.NotSupportedException("The value of enum scaleType is not supported.");
                }
            }
            finally
            {
                Monitor.Exit(inputValues);
            }
        }

        /// <summary>
        /// Transform multiple input values from real interval into screen interval based on type of scale
        /// </summary>
        /// <param name="inputValues"></param>
        /// <returns></returns>
        public void ToScreen(double[] inputValues, ref double[] outputValues)
        {
            // On null or empty input, outputValues becomes a new zero-length array rather than
            // null.
            if (inputValues == null || inputValues.Length == 0)
            {
                outputValues = new double[0];
                return;
            }

            // The caller's array is reused when its length already matches, avoiding a new
            // allocation on each redraw. Otherwise it is replaced through the ref.
            if (outputValues == null || inputValues.Length != outputValues.Length)
            {
                outputValues = new double[inputValues.Length];
            }

            switch (scaleType)
            {
                case ScaleType.Normal:
                    for (int i = 0; i < inputValues.Length; i++)
                    {
                        outputValues[i] = ToScreenNormal(inputValues[i]);
                    }
                    break;
                case ScaleType.Logaritmic:
                    for (int i = 0; i < inputValues.Length; i++)
                    {
                        outputValues[i] = ToScreenLog(inputValues[i]);
                    }
                    break;
                default:
                    throw new System.NotSupportedException("The value of enum scaleType is not supported.");
            }
        }

        /// <summary>
        /// Transform value from screen into value in real interval
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public double FromScreen(double num)
        {
            // Inverse of ToScreen with the same parameters, so FromScreen(ToScreen(v)) returns v
            // within rounding.
            switch (scaleType)
            {
                case ScaleType.Normal:
                    return ((num - screenOffset) / scale - offset);
                case ScaleType.Logaritmic:
                    return Math.Pow(10, ((num - screenOffset) / scale - offset));
                default:
                    throw new System.NotSupportedException("The value of enum scaleType is not supported.");
            }
        }
                
        /// <summary>
        /// Normal scaling
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private double ToScreenNormal(double value)
        {
            return (value + offset) * scale + screenOffset;
        }

        /// <summary>
        /// Logaritmic scalling
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private double ToScreenLog(double value)
        {
            // Zero gives negative infinity and negative values give NaN, so log axes need strictly
            // positive data.
            return (Math.Log10(value) + offset) * scale + screenOffset;
        }
        #endregion

        internal void ToScreen(double[,] inputValues, ref double[,] outputValues, int xLength, int yLength)
        {
            // A null input counts as 0x0, so outputValues ends up as an empty 0x0 array.
            int l1 = inputValues == null ? 0 : inputValues.GetLength(0);
            int l2 = inputValues == null ? 0 : inputValues.GetLength(1);

            if (inputValues == null || l1 == 0 || l2 == 0)
            {
                outputValues = new double[l1, l2];
                return;
            }
            // The output grid is reused only when both dimensions match the input.
            if (outputValues == null || outputValues.GetLength(0) != l1 || outputValues.GetLength(1) != l2)
            {
                outputValues = new double[l1, l2];
            }
            switch (scaleType)
            {
                case ScaleType.Normal:
                    for (int i = 0; i < l1; i++)
                    {
                        for (int j = 0; j < l2; j++)
                        {
                            outputValues[i, j] = ToScreenNormal(inputValues[i, j]);
                        }
                    }
                    break;
                case ScaleType.Logaritmic:
                    for (int i = 0; i < l1; i++)
                    {
                        for (int j = 0; j < l2; j++)
                        {
                            outputValues[i, j] = ToScreenLog(inputValues[i, j]);
                        }
                    }
                    break;
                default:
                    throw new System.NotSupportedException("The value of enum scaleType is not supported.");
            }
        }

        #region Static functions
        /// <summary>
        /// Transforms point from real values to screen coordinates containing translations according to type of axes' scaling
        /// </summary>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="zScale"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        internal static Point3D ToScreen(Scale xScale, Scale yScale, Scale zScale, Point3D point)
        {
            return new Point3D(xScale.ToScreen(point.X), yScale.ToScreen(point.Y), zScale.ToScreen(point.Z));
        }

        /// <summary>
        /// Each vector component goes through the same offset and screenOffset as a point
        /// coordinate.
        /// </summary>
        internal static Vector3D ToScreen(Scale xScale, Scale yScale, Scale zScale, Vector3D vector)
        {
            return new Vector3D(xScale.ToScreen(vector.X), yScale.ToScreen(vector.Y), zScale.ToScreen(vector.Z));
        }

        /// <summary>
        /// Transforms multiple points from real values to screen coordinates containing translations according to type of axes' scaling
        /// </summary>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="zScale"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        internal static IEnumerable<Point3D> ToScreen(Scale xScale, Scale yScale, Scale zScale, IEnumerable<Point3D> points)
        {
            foreach (Point3D point in points)
                yield return new Point3D(xScale.ToScreen(point.X), yScale.ToScreen(point.Y), zScale.ToScreen(point.Z));
        }

        internal static IEnumerable<Vector3D> ToScreen(Scale xScale, Scale yScale, Scale zScale, IEnumerable<Vector3D> vectors)
        {
            foreach(Vector3D vector in vectors)
                yield return new Vector3D(xScale.ToScreen(vector.X), yScale.ToScreen(vector.Y), zScale.ToScreen(vector.Z));
        }
        #endregion
    }
}
