/*
 * Builds and moves a rounded-rectangle mesh. Vertex 0 is the centre; the other vertices are
 * unit-circle arc points kept in baseVertexArray and grouped by corner. MoveGroup places a whole
 * corner by scaling its base points by GroupSize and adding a position. FilledRoundedSquare builds
 * the index list as a triangle fan around the centre, and MoveSquareShape then pins the four
 * corners to a rectangle. UpdateOutline reads the same groups in order to produce a closed outline
 * for line drawing.
 */
using System;
using System.Drawing;
using Drawing = System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Represents the shape of a marker with many groups.
    /// </summary>
	internal class DynamicShape : VertexesBase
	{
		private Vector3[] baseVertexArray;
		/// <summary>
		/// For each corner, the indices of its arc vertices in vertexArray, in drawing order.
		/// </summary>
		private int[][] groups;
		private Color shapeColor = Color.Gray;
		/// <summary>
		/// Multiplier for the unit arc points, so it is the corner radius in the units of the
		/// positions passed to MoveGroup.
		/// </summary>
		private float groupSize;

		private DynamicShape(Device device, int vertexesSize, int indicesSize, int groupCount, int vertexesInGroup, PrimitiveType primitiveType)
			: base(device)
		{
			AllocIndices(indicesSize);
			AllocVertexes(vertexesSize);
			baseVertexArray = new Vector3[vertexesSize];

			groups = new int[groupCount][];
			for (int i = 0; i < groupCount; i++)
			{
				groups[i] = new int[vertexesInGroup];
			}

			groupSize = 1;
			this.primitiveType = primitiveType;
		}

		public Color Color
		{
			get
			{
				return shapeColor;
			}
			set
			{
				shapeColor = value;
			}
		}

		public float GroupSize
		{
			get
			{
				return groupSize;
			}
			set
			{
				groupSize = value;
			}
		}

		public Vector3 CenterPoint
		{
			get
			{
				return vertexArray[0].Position;
			}
			set
			{
				vertexArray[0].Position = value;
			}
		}

		public void Update()
		{
			for (int i = 0; i < vertexArray.Length; i++)
			{
				vertexArray[i].Color = shapeColor.ToArgb();
			}
		}

		public void UpdateOutline(ref Vector3[] linePoints)
		{
			if (linePoints.Length != vertexArray.Length)
			{
				linePoints = new Vector3[vertexArray.Length];
			}

			int arrayIndex = 0;
			for (int i = 0; i < groups.Length; i++)
			{
				foreach (var index in groups[i])
				{
					var vertex = vertexArray[index];
					linePoints[arrayIndex++] = new Vector3(vertex.X, vertex.Y, 0);
				}
			}
			// Closes the loop by repeating the first point: with 8 points per corner, indices 0 to
			// 31 come from the four arcs and index 32 repeats index 0.
			linePoints[arrayIndex] = linePoints[0];
		}

		public void MoveGroup(int groupIndex, Vector3 position)
		{
			foreach (int i in groups[groupIndex])
			{
				// Always starts from the untouched unit points, so repeated moves don't add up.
				vertexArray[i].Position = baseVertexArray[i] * groupSize + position;
			}
		}

		public void AutoUpdateCenterPoint()
		{
			Vector3 sum = new Vector3(0, 0, 0);
			for (int i = 1; i < vertexArray.Length; i++)
			{
				sum += vertexArray[i].Position;
			}
			// The centre is the average of all vertices except vertex 0.
			vertexArray[0].Position = sum * (1f / (vertexArray.Length - 1));
		}

		public void MoveSquareShape(Rectangle rect)
		{
			// Group 0 spans angles -π/2 to 0, which with y growing downward is the top-right
			// quadrant, so each arc bulges outward from its own corner. Groups 1 to 3 follow
			// clockwise.
			MoveGroup(0, new Vector3(rect.Right, rect.Top, 0));
			MoveGroup(1, new Vector3(rect.Right, rect.Bottom, 0));
			MoveGroup(2, new Vector3(rect.Left, rect.Bottom, 0));
			MoveGroup(3, new Vector3(rect.Left, rect.Top, 0));
			this.CenterPoint = new Vector3(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f, 0);
			Update();
		}

		public void DrawShadow(Vertexes vertexes, float shadowSize)
		{
			int indicesPerGroup = groups[1].Length;
			vertexes.DrawShadow(vertexArray, 1, indicesPerGroup * 3, shadowSize);
		}

		public void Render(IDrawingStrategy drawingStrategy)
		{
			lock (this)
			{
				if (indexArray != null && vertexArray != null)
				{
					SetData();
					numVertexes = vertexArray.Length;
					drawingStrategy.DrawVertexes(this);
				}
			}
		}

		public static DynamicShape FilledRoundedSquare(Device device, int cornerPoints)
		{
			// With n corner points there are 4n arc vertices plus the centre, and one three-index
			// triangle per arc vertex, so n = 8 gives 33 vertices and 96 indices.
			DynamicShape shape = new DynamicShape(device, 4 * cornerPoints + 1, 4 * cornerPoints * 3,
				4, cornerPoints, PrimitiveType.TriangleList);
			shape.DrawFilledRoundedSquare(cornerPoints);
			return shape;
		}

		private void DrawFilledRoundedSquare(int cornerPoints)
		{
			int vi = 0;
			int ii = 0;
			int groupIndex = 0;
			double start = -Math.PI / 2;
			double next = start + Math.PI / 2;
			vertexArray[vi++].Position = new Vector3(0, 0, 0);
			numShapes = 0;
			AddFilledCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);
			groupIndex++;
			start = next;
			next += Math.PI / 2;
			AddFilledCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);
			groupIndex++;
			start = next;
			next += Math.PI / 2;
			AddFilledCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);
			groupIndex++;
			start = next;
			next += Math.PI / 2;
			AddFilledCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);

			// The last triangle's third index points one past the final arc vertex; it is
			// rewritten to 1 so the fan closes on the first arc vertex.
			ii--;
			indexArray[ii] = 1;
		}


		private void AddFilledCorner(int cornerPoints, ref int vi, ref int ii, int groupIndex, double startAngle, double nextAngle)
		{
			int startArc = vi;
			AppendUnitArc(startAngle, nextAngle, cornerPoints, groupIndex, ref vi);
			int endArc = vi;
			int gi = 0;
			for (int i = startArc; i < endArc; i++)
			{
				groups[groupIndex][gi++] = i;
				indexArray[ii++] = (short)i;
				indexArray[ii++] = (short)0;
				// Each triangle joins an arc vertex, the centre and the following vertex. At a
				// corner's last vertex the following one starts the next corner, which fills the
				// straight edge between them.
				indexArray[ii++] = (short)(i + 1);
				numShapes++;
			}
		}

		private void DrawLineRoundedSquare(int cornerPoints)
		{
			int vi = 0;
			int ii = 0;
			int groupIndex = 0;
			double start = -Math.PI / 2;
			double next = start + Math.PI / 2;
			vertexArray[vi++].Position = new Vector3(0, 0, 0);
			numShapes = 0;
			AddLineCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);
			groupIndex++;
			start = next;
			next += Math.PI / 2;
			AddLineCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);
			groupIndex++;
			start = next;
			next += Math.PI / 2;
			AddLineCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);
			groupIndex++;
			start = next;
			next += Math.PI / 2;
			AddLineCorner(cornerPoints, ref vi, ref ii, groupIndex, start, next);

			indexArray[ii] = 1;
		}


		private void AddLineCorner(int cornerPoints, ref int vi, ref int ii, int groupIndex, double startAngle, double nextAngle)
		{
			int startArc = vi;
			AppendUnitArc(startAngle, nextAngle, cornerPoints, groupIndex, ref vi);
			int endArc = vi;
			int gi = 0;
			for (int i = startArc; i < endArc; i++)
			{
				groups[groupIndex][gi++] = i;
				indexArray[ii++] = (short)i;
				numShapes++;
			}
		}

		private void AppendUnitArc(double startAngle, double endAngle, int points, int groupIndex, ref int index)
		{
			double angle = startAngle;
			// Divides by points - 1 so both end angles are included: 8 points over a quarter turn
			// step by π/14.
			double angleStep = (endAngle - startAngle) / (points - 1);
			double x, y;
			for (int i = 0; i < points; i++)
			{
				x = Math.Cos(angle);
				y = Math.Sin(angle);
				baseVertexArray[index++] = new Vector3((float)x, (float)y, 0);
				angle += angleStep;
			}
		}
	}
}
