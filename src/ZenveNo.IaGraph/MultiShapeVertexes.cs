using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Object used to simplify rendering of multiple instances of (different) shapes in one call to
    /// <b>render</b>. A common use of this object is to draw "data points" in a plot.
    /// </summary>
    internal class MultiShapeVertexes : VertexesBase
    {
        private int numIndices;

        /// <summary>
        /// Gets or sets the <see cref="Color">color</see> used to fill the shape.
        /// </summary>
        public Color ShapeColor
        {
            get { return shapeColor; }
            set { shapeColor = value; }
        }
        private Color shapeColor = Color.Empty;

        public MultiShapeVertexes(Device device) : base(device)
        {
            // LineList is only the starting value; DrawUnitShapes replaces it with the primitive
            // type of the shape it is given.
            primitiveType = Microsoft.DirectX.Direct3D.PrimitiveType.LineList;
        }

        /// <summary>
        /// Add several copies of the same unit shape with the same color at several different places.
        /// </summary>
        /// <param name="shape">Shape to be renderen several times.</param>
        /// <param name="size">The size (multiplier) of the shape.</param>
        /// <param name="points">The center positionas for the different instances.</param>
        /// <param name="offset">The offset to be used by all shapes.</param>
        public void DrawUnitShapes(UnitShape shape, float size, Vector3[] points, Vector3 offset)
        {
            lock (this)
            {
                primitiveType = shape.PrimitiveType;
                int numPoints = points.Length;

                Vector3[] shapeVertexes = shape.Vertexes;
                short[] shapeIndices = shape.Indices;

                // Prepare the vertex and indices arrays.
                AutoAlloc(numPoints * shapeIndices.Length, numPoints * shapeVertexes.Length);

                // Update all of the vertexes in the vertex array with the shape's points.
                int currOffset = 0;
                // The offset is scaled together with the shape, so an offset of (1, 0) at size 2.5
                // moves every copy 2.5 units.
                offset *= size;
                foreach (Vector3 vec in points)
                {
                    foreach (Vector3 vec2 in shape.Vertexes)
                    {
                        this.AddVertex(vec2 * size + vec + offset);
                    }

                    foreach (int ind in shape.Indices)
                    {
                        // Shape indices are shifted by the number of vertexes already written, so
                        // each copy points at its own vertexes. The second copy of a 4-vertex
                        // shape uses indices from 4 to 7.
                        indexArray[numIndices++] = (short)(currOffset + ind);
                    }
                    // Indices are stored as short, so the total vertex count must stay within the
                    // short range, or the indices wrap around.
                    currOffset += shapeVertexes.Length;
                }

                // The primitive count follows from the index count: one less than the index count
                // for LineStrip, one per pair for LineList, and one per triple for TriangleList.
                // Any other type throws.
                switch (primitiveType)
                {
                    case PrimitiveType.LineStrip:
                        numShapes = Math.Max(numIndices - 1, 0);
                        break;
                    case PrimitiveType.LineList:
                        numShapes = numIndices / 2;
                        break;
                    case PrimitiveType.TriangleList:
                        numShapes = numIndices / 3;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
            // SetData runs after the lock is released, so the counters and arrays must already be
            // complete when it is called.
            SetData();
        }

        /// <summary>
        /// Renders the object
        /// </summary>
        public void Render(IDrawingStrategy drawingStrategy)
        {
            lock (this)
            {
                drawingStrategy.DrawVertexes(this);
            }
        }

        /// <summary>
        /// Prepare storage (or reuse old) for indices and vertices.
        /// </summary>
        /// <param name="indicesSize">Number of indices to be used.</param>
        /// <param name="vertexesSize">Prepared storage for this many (separate) vertices.</param>
        private void AutoAlloc(int indicesSize, int vertexesSize)
        {
            // The index and vertex arrays are reallocated only on a size change, because
            // DrawUnitShapes fills them to exactly these lengths.
            if (indexArray == null || indexArray.Length != indicesSize)
            {
                AllocIndices(indicesSize);
            }
            numIndices = 0;

            if (vertexArray == null || vertexArray.Length != vertexesSize)
            {
                AllocVertexes(vertexesSize);
            }
            numVertexes = 0;
        }

        /// <summary>
        /// Automatically sets the <see cref="ShapeColor">color property</see> of the added
        /// vertex.
        /// </summary>
        /// <param name="vec">The position of the added vertex.</param>
        private void AddVertex(Vector3 vec)
        {
            vertexArray[numVertexes].Position = vec;
            // Every vertex gets the colour set at the time it is added, so ShapeColor must be set
            // before DrawUnitShapes for a colour change to take effect.
            vertexArray[numVertexes].Color = shapeColor.ToArgb();
            numVertexes++;
        }
    }
}
