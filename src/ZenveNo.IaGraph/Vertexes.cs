using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Device = Microsoft.DirectX.Direct3D.Device;

namespace ZenveNo.IaGraph {

	/// <summary>
	/// Points in 3 space describing how to render the curve.
	/// </summary>
	internal class Vertexes : VertexesBase {

		/// <summary>
		/// Sets the color of the graph.
		/// </summary>
		public Color shapeColor = Color.Empty;

		/// <summary>
		/// The constructor. To actually start drawing anything you still need
		/// to alloc the vertex array and insert the coordinates.
		/// </summary>
		public Vertexes(Device dev) : base(dev) {
			// Line lists are the default; each Draw method below sets the primitive type it needs.
			primitiveType = PrimitiveType.LineList;
		}

		/// <summary>
		/// Used to determine if enough space has been allocated.
		/// </summary>
		/// <returns>Always true.</returns>
		public bool IsAllocated() {
			return true;
		}

		/// <summary>
		/// Draws a triangle.
		/// </summary>
		public void DrawTriangle(Vector3 point1, Vector3 point2, Vector3 point3) {
			primitiveType = PrimitiveType.TriangleList;
			lock (this) {
				// Three vertices and three indices make exactly one triangle.
				AllocVertexes(3);
				AllocIndices(3);
				numVertexes = 0;
				numShapes = 0;
				AddVertex(point1);
				AddVertex(point2);
				AddVertex(point3);
				AddTriangle(0, 1, 2);
			}
			SetData();
		}

		/// <summary>
		/// Draws a square.
		/// </summary>
        /// <param name="cornerPointTopLeft">The left corner point.</param>
        /// <param name="cornersPointBottomRight">The right corner point.</param>
        public void DrawSquare(Vector3 cornerPointTopLeft, Vector3 cornersPointBottomRight) {
            primitiveType = PrimitiveType.TriangleList;
            lock (this) {
                // A 2 by 2 grid gives 4 vertices and (1*1*3)*2 = 6 indices, enough for two
                // triangles.
                AutoAllocSurface(2, 2, true);
                numVertexes = 0;
                numShapes = 0;

                // The two missing corners take X from one given corner and Y and Z from the other.
                Vector3 cornerPointTopRight = cornerPointTopLeft;
                cornerPointTopRight.X = cornersPointBottomRight.X;
                Vector3 cornerPointBottomLeft = cornersPointBottomRight;
                cornerPointBottomLeft.X = cornerPointTopLeft.X;

                AddVertex(cornerPointTopLeft);
                AddVertex(cornerPointTopRight);
                AddVertex(cornerPointBottomLeft);
                AddVertex(cornersPointBottomRight);
                // Both triangles share the diagonal from top left to bottom right.
                AddTriangle(0, 1, 3);
                AddTriangle(0, 3, 2);
            }
            SetData();
        }

        /// <summary>
		/// Draws a several squares.
		/// </summary>
		public void DrawSquares(Vector3[] cornersPointTopLeft, Vector3[] cornersPointBottomRight) {
			if (cornersPointTopLeft.Length != cornersPointBottomRight.Length) {
				throw new ArgumentException("The two vector arrays must be the same length.");
			}
			primitiveType = PrimitiveType.TriangleList;
			lock (this) {
				int count = cornersPointTopLeft.Length;
				// Each square takes 4 vertices and 6 indices; 3 squares need 12 vertices and 18
				// indices.
				AutoAlloc(6 * count, 4 * count);
				
				for (int index = 0; index < count; index++) {

					Vector3 cornerPointTopRight = cornersPointTopLeft[index];
					cornerPointTopRight.X = cornersPointBottomRight[index].X;
					Vector3 cornerPointBottomLeft = cornersPointBottomRight[index];
					cornerPointBottomLeft.X = cornersPointTopLeft[index].X;

					AddVertex(cornersPointTopLeft[index]);
					AddVertex(cornerPointTopRight);
					AddVertex(cornerPointBottomLeft);
					AddVertex(cornersPointBottomRight[index]);
					
					// Square k's vertices start at 4k, so its triangles index only its own four
					// vertices.
					int i = index * 4;
					AddTriangle(i, i+1, i+3);
					AddTriangle(i, i+3, i+2);
				}
			}
			SetData();
		}
		
        /// <summary>
		/// Draws a strip of squares.
		/// </summary>
		/// <remarks>
		/// If the two Vector3[]'s are not the same length then it uses the smaller length one.
		/// </remarks>
		/// <param name="upperPoints">Upper points (high values).</param>
		/// <param name="lowerPoints">Lower points (low values)</param>
        /// <param name="lowerColor">Lower points color. Make empty for use own color</param>
		public void DrawSurface(Vector3[] upperPoints, Vector3[] lowerPoints, Color lowerColor) {
            // An empty lower color gives a single-colored band.
            if (lowerColor == Color.Empty) lowerColor = this.shapeColor;
			this.primitiveType = PrimitiveType.TriangleStrip;
			int count = Math.Min(upperPoints.Length, lowerPoints.Length);
			lock (this) {
				// Unindexed: vertices alternate upper and lower, so the strip forms a band between
				// the two curves.
				AutoAllocSurface(count,2,false);
				
				for (int index = 0; index < count; index++) {
					AddVertex(upperPoints[index]);
					AddVertex(lowerPoints[index], lowerColor);
				}

				// set the number of triangles as the number of vertices - 2
				if (numVertexes > 0) {
					// A strip of n vertices makes n - 2 triangles; 4 points per curve give 8
					// vertices and 6 triangles.
					this.numShapes = numVertexes-2;
				}
			}
			SetData();
		}

		/// <summary>
		/// Draws a surface from a two dimensional Vector3 array.
		/// </summary>
		public void DrawSurface(Vector3[,] Points) {
			this.primitiveType = PrimitiveType.TriangleList;
			this.numVertexes = 0;
			this.numShapes = 0;

            int countX = Points.GetLength(0);
            int countY = Points.GetLength(1);

			lock (this) {
				// A countX by countY grid needs countX*countY vertices and (countX-1)*(countY-1)*6
				// indices.
				AutoAllocSurface(countX, countY, true);

                for (int indexY = 0; indexY < countY; indexY++) {
                    // Vertices are stored row by row, so point (x, y) has index y*countX + x.
                    for (int indexX = 0; indexX < countX; indexX++) {
                        AddVertex(Points[indexX, indexY]);
                    }
                }
                for (int indexY = 0; indexY < countY - 1; indexY++) {
                    int row0 = indexY * countX;
                    int row1 = (indexY + 1) * countX;
                    for (int indexX = 0; indexX < countX - 1; indexX++) {
                        int index00 = row0 + indexX;
                        int index01 = index00 + 1;
                        int index10 = row1 + indexX;
                        int index11 = index10 + 1;
                        // Each grid cell is split along its diagonal into two triangles.
                        AddTriangle(index00, index01, index11);
                        AddTriangle(index00, index11, index10);
                    }
                }
			}
			SetData();
		}

        public void DrawShadow(CustomVertex.PositionColored[] vertexes, int startIndex, int vertexCount, float shadowSize) {
            // Each outline point gives one vertex nudged half a pixel and one pushed out by the
            // full shadow size.
            Vector3 shadowX = new Vector3(shadowSize, shadowSize, 0.0f);
            Vector3 shadowHalf = new Vector3(0.5f, 0.5f, 0.0f);

            this.primitiveType = PrimitiveType.TriangleStrip;
            lock (this) {
                AutoAllocSurface(vertexCount, 2, false);
                numVertexes = 0;
                numShapes = 0;

                if (vertexCount > 0) {
                    int index = startIndex;
                    // The loop stops one short and the last point is added after it, so
                    // vertexCount points give 2*vertexCount vertices.
                    for (int vertex = 0; vertex < vertexCount - 1; vertex++) {
                        vertexArray[numVertexes].Position = vertexes[index].Position + shadowHalf;
                        vertexArray[numVertexes].Color = shapeColor.ToArgb();
                        numVertexes++;
                        vertexArray[numVertexes].Position = vertexes[index].Position + shadowX;
                        // The outer edge has alpha 20, so the shadow fades outward from
                        // shapeColor.
                        vertexArray[numVertexes].Color = Color.FromArgb(20, shapeColor).ToArgb();
                        numVertexes++;
                        index++;
                    }
                    vertexArray[numVertexes].Position = vertexes[index].Position + shadowHalf;
                    vertexArray[numVertexes].Color = shapeColor.ToArgb();
                    numVertexes++;
                    vertexArray[numVertexes].Position = vertexes[index].Position + shadowX;
                    vertexArray[numVertexes].Color = Color.FromArgb(20, shapeColor).ToArgb();
                    numVertexes++;
                    // set the number of triangles as the number of vertices - 2
                    numShapes = numVertexes - 2;
                }
            }
            SetData();
        }

        /// <summary>
		/// Render the curve using the IDrawingStartegy.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStartegy.</param>
		public void Render(IDrawingStrategy drawingStrategy) {
			lock (this) {
				// render the points.
				drawingStrategy.DrawVertexes(this);
			}
		}

		private void AutoAllocSurface(int Size1, int Size2, bool indexed) {
			// notar que debo agregar el tama#o de los indices tambien
			int Size = (Size1 - 1) * (Size2 - 1) * 3;
			Size *= 2;

			if (indexed) {
				AllocIndices(Size);
			}
			numShapes = 0;
			
			Size = Size1 * Size2;
			AllocVertexes(Size);
			numVertexes = 0;
		}

		private void AutoAlloc(int indicesSize, int vertexesSize) {
			AllocIndices(indicesSize);
			numShapes = 0;
			AllocVertexes(vertexesSize);
			numVertexes = 0;
		}

		private void AddVertex(Vector3 vec) {
			vertexArray[numVertexes].Position = vec;
			vertexArray[numVertexes].Color = shapeColor.ToArgb();
			numVertexes++;
		}

		private void AddVertex(Vector3 vec, Color color) {
			vertexArray[numVertexes].Position = vec;
			vertexArray[numVertexes].Color = color.ToArgb();

			numVertexes++;
		}

		private void AddTriangle(int v1, int v2, int v3) {
			// Indices are stored as 16 bit values, so vertex numbers above 32767 do not fit.
			indexArray[numShapes*3] = (short)v1;
			indexArray[numShapes*3+1] = (short)v2;
			indexArray[numShapes*3+2] = (short)v3;
			this.numShapes++;
		}
	}
}
