/*
 * Builds unit-sized marker shapes in the XY plane, with coordinates within -1..1 and Z always 0,
 * for Direct3D drawing. Each static factory returns a vertex array, a short index array and the
 * primitive type those indices are meant for. Filled shapes are triangle lists and outline shapes
 * are line lists.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
	class UnitShape
	{
		PrimitiveType primitiveType = PrimitiveType.TriangleList;
		Vector3[] vertexArray;
		short[] indexArray;

		public PrimitiveType PrimitiveType
		{
			get { return primitiveType; }
		}

		public Vector3[] Vertexes
		{
			get { return vertexArray; }
		}

		public short[] Indices
		{
			get { return indexArray; }
		}

		/// <summary>
		/// Sizes both arrays up front; factories that use object initializers then replace them
		/// with literal arrays.
		/// </summary>
		private UnitShape(int vertexesSize, int indicesSize, PrimitiveType primitiveType)
		{
			indexArray = new short[indicesSize];
			vertexArray = new Vector3[vertexesSize];
			this.primitiveType = primitiveType;
		}


		/// <summary>
		/// Places edges points on the unit circle with the centre at index edges, and forms each
		/// triangle as (i, i+1, centre); the last triangle wraps back to vertex 0. Example with
		/// edges 4: points at 0, 90, 180 and 270 degrees, centre 4, indices 0,1,4, 1,2,4, 2,3,4,
		/// 3,0,4. edges must be at least 1, and the short indices limit it to 32767.
		/// </summary>
		public static UnitShape FilledCircle(int edges)
		{
			UnitShape result = new UnitShape(edges + 1, edges * 3, PrimitiveType.TriangleList);

			float angle = 0;
			float angleStep = (float)(2 * Math.PI / edges);
			Vector3 point = new Vector3(0, 0, 0);
			point.X = (float)Math.Cos(angle);
			point.Y = (float)Math.Sin(angle);
			int cnt = 0;
			int indexCnt = 0;
			// Each pass computes the next point at its end, so the final rim point is still
			// pending when the loop exits and is stored after it.
			for (; cnt < edges - 1; cnt++)
			{
				result.vertexArray[cnt] = point;
				result.indexArray[indexCnt++] = (short)cnt;
				result.indexArray[indexCnt++] = (short)(cnt + 1);
				result.indexArray[indexCnt++] = (short)(edges);
				angle += angleStep;
				point.X = (float)Math.Cos(angle);
				point.Y = (float)Math.Sin(angle);

			}
			result.indexArray[indexCnt++] = (short)cnt;
			result.indexArray[indexCnt++] = 0;
			result.indexArray[indexCnt++] = (short)(edges);
			result.vertexArray[cnt++] = point;
			result.vertexArray[cnt] = new Vector3(0, 0, 0);
			return result;
		}


		/// <summary>
		/// Vertices run top-left, top-right, bottom-left, bottom-right, and the triangles (0,1,3)
		/// and (0,3,2) together cover the square.
		/// </summary>
		public static UnitShape FilledSquare()
		{
			UnitShape result = new UnitShape(4, 6, PrimitiveType.TriangleList)
			{
				vertexArray = new Vector3[] { 
					new Vector3(-1, 1, 0), 
					new Vector3(1, 1, 0),
					new Vector3(-1, -1, 0),
					new Vector3(1, -1, 0) 
				},
				indexArray = new short[] { 0, 1, 3, 0, 3, 2 }
			};
			return result;
		}

		/// <summary>
		/// The base lies at y = 1 and the single vertex at y = -1; FilledTriangleDown mirrors this.
		/// </summary>
		public static UnitShape FilledTriangleUp()
		{
			UnitShape result = new UnitShape(3, 3, PrimitiveType.TriangleList);
			result.vertexArray = new Vector3[]
				{
					new Vector3(-1, 1, 0),
					new Vector3(1, 1, 0),
					new Vector3(0, -1, 0)
				};
			result.indexArray = new short[] { 0, 1, 2 };
			return result;
		}

		public static UnitShape FilledTriangleDown()
		{
			UnitShape result = new UnitShape(3, 3, PrimitiveType.TriangleList);
			result.vertexArray = new Vector3[] 
				{
					new Vector3(1, -1, 0),
					new Vector3(-1, -1, 0),
					new Vector3(0, 1, 0)
				};
			result.indexArray = new short[] { 0, 1, 2 };
			return result;
		}

		/// <summary>
		/// Uses the same rim points as FilledCircle but has no centre vertex. Each index pair is
		/// one segment, with a closing pair back to 0; edges 4 gives 0,1, 1,2, 2,3, 3,0.
		/// </summary>
		public static UnitShape LineCircle(int edges)
		{
			UnitShape result = new UnitShape(edges, edges * 2, PrimitiveType.LineList);

			int index = 0;
			float angle = 0;
			float angleStep = (float)(2 * Math.PI / edges);

			Vector3 point = new Vector3(0, 0, 0);
			point.X = (float)Math.Cos(angle);
			point.Y = (float)Math.Sin(angle);
			int cnt = 0;
			index = 0;
			for (; cnt < edges - 1; cnt++)
			{
				result.vertexArray[cnt] = point;
				result.indexArray[index++] = (short)cnt;
				result.indexArray[index++] = (short)(cnt + 1);
				angle += angleStep;
				point.X = (float)Math.Cos(angle);
				point.Y = (float)Math.Sin(angle);

			}
			result.vertexArray[cnt] = point;
			result.indexArray[index++] = (short)cnt;
			result.indexArray[index++] = 0;
			return result;
		}

		/// <summary>
		/// Vertices are listed in perimeter order here, unlike FilledSquare, so consecutive pairs
		/// plus the pair (3,0) trace the outline.
		/// </summary>
		public static UnitShape LineSquare()
		{
			UnitShape result = new UnitShape(4, 8, PrimitiveType.LineList)
			{
				vertexArray = new Vector3[] 
				{ new Vector3(-1, 1, 0), 
				 new Vector3(1, 1, 0),
				 new Vector3(1, -1, 0),
				 new Vector3(-1, -1, 0)
				},
				indexArray = new short[] { 0, 1, 1, 2, 2, 3, 3, 0 }
			};
			return result;
		}

		public static UnitShape LineTriangleUp()
		{
			UnitShape result = new UnitShape(3, 6, PrimitiveType.LineList)
			{
				vertexArray = new Vector3[] 
				{ new Vector3(-1, 1, 0), 
				 new Vector3(1, 1, 0), 
				 new Vector3(0, -1, 0)
				},
				indexArray = new short[] { 0, 1, 1, 2, 2, 0 }
			};
			return result;
		}

		public static UnitShape LineTriangleDown()
		{
			UnitShape result = new UnitShape(3, 6, PrimitiveType.LineList)
			{
				vertexArray = new Vector3[] 
				{ new Vector3(1, -1, 0), 
				 new Vector3(-1, -1, 0), 
				 new Vector3(0, 1, 0)
				},
				indexArray = new short[] { 0, 1, 1, 2, 2, 0 }
			};
			return result;
		}

		/// <summary>
		/// Two segments, (0,1) and (2,3), form the two diagonals. The literal four-entry index
		/// array replaces the six-entry array sized by the constructor.
		/// </summary>
		public static UnitShape Cross()
		{
			UnitShape result = new UnitShape(4, 6, PrimitiveType.LineList)
			{
				vertexArray = new Vector3[] { 
					new Vector3(1, 1, 0), 
					new Vector3(-1, -1, 0),
					new Vector3(-1, 1, 0),
					new Vector3(1, -1, 0) 
				},
				indexArray = new short[] { 0, 1, 2, 3 }
			};
			return result;
		}
	}
}
