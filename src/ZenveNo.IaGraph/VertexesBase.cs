/*
 * Base for geometry held both in managed arrays and in Direct3D vertex and index buffers on one
 * device. Subclasses size the storage with AllocVertexes and AllocIndices, fill the arrays, then
 * call SetData to copy them into the buffers. The properties expose both arrays and buffers for
 * drawing. Locking the instance keeps reallocation and disposal from overlapping a copy.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
	abstract class VertexesBase : IDisposable
	{
		private readonly Device device;

		#region Lines
		protected PrimitiveType primitiveType;
		protected int numVertexes;
		protected CustomVertex.PositionColored[] vertexArray;
		protected VertexBuffer vertexBuffer;
		#endregion
		#region Shapes
		protected int numShapes;
		protected short[] indexArray;
		protected IndexBuffer indexBuffer;
		#endregion

		public VertexesBase(Device device)
		{
			this.device = device;
		}

		#region Lines
		internal PrimitiveType PrimitiveType { get { return primitiveType; } }
		internal int NumVertexes { get { return numVertexes; } }
		#endregion
		#region Shapes
		internal int NumShapes { get { return numShapes; } }
		#endregion
		#region Lines
		internal CustomVertex.PositionColored[] VertexArray { get { return vertexArray; } }
		internal VertexBuffer VertexBuffer { get { return vertexBuffer; } }
		#endregion
		#region Shapes
		internal short[] IndexArray { get { return indexArray; } }
		internal IndexBuffer IndexBuffer { get { return indexBuffer; } }
		#endregion


		/// <summary>
		/// The array is replaced, losing its contents, only when its length changes. The buffer is
		/// recreated when it is missing, belongs to another device, or the size changed. Calling
		/// with 4 after 4 keeps both, while 6 replaces both. A size of 0 or a null device leaves no
		/// buffer.
		/// </summary>
		protected void AllocVertexes(int size)
		{
			int oldSize;
			lock (this)
			{
				oldSize = (vertexArray == null) ? 0 : vertexArray.Length;
				if (oldSize != size)
					vertexArray = new CustomVertex.PositionColored[size];
			}

			#region If necessary, allocate the vertex buffer
			if (vertexBuffer == null || device != vertexBuffer.Device
				|| size != oldSize)
			{
				if (vertexBuffer != null)
				{
					// Locking this object keeps SetData callers from writing while the buffer is
					// being disposed.
					lock (this)
					{
						vertexBuffer.Dispose();
						vertexBuffer = null;
					}
				}
				if (size != 0 && device != null)
					vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored),
						size, device, DxSettings.Usage,
						CustomVertex.PositionColored.Format, DxSettings.Pool);
			}
			#endregion
		}

		/// <summary>
		/// Same rules as AllocVertexes, for 16-bit indices.
		/// </summary>
		protected void AllocIndices(int size)
		{
			int oldSize;
			lock (this)
			{
				oldSize = (indexArray == null) ? 0 : indexArray.Length;
				if (oldSize != size)
					indexArray = new short[size];
			}

			#region If necessary, allocate the index buffer
			if (indexBuffer == null || device != indexBuffer.Device
				|| size != oldSize)
			{
				if (indexBuffer != null)
				{
					lock (this)
					{
						indexBuffer.Dispose();
						indexBuffer = null;
					}
				}
				if (size != 0 && device != null)
					indexBuffer = new IndexBuffer(typeof(short), size, device,
						DxSettings.Usage, DxSettings.Pool);
			}
			#endregion
		}

		/// <summary>
		/// Copies each whole array from offset 0, skipping any buffer that is missing or disposed.
		/// </summary>
		protected void SetData()
		{
			lock (this)
			{
				if (vertexArray != null && vertexBuffer != null
					&& !vertexBuffer.Disposed)
					vertexBuffer.SetData(vertexArray, 0, DxSettings.LockFlags);
				if (indexArray != null && indexBuffer != null
					&& !indexBuffer.Disposed)
					indexBuffer.SetData(indexArray, 0, DxSettings.LockFlags);
			}
		}

		/// <summary>
		/// The arrays are dropped along with their buffers, so SetData copies nothing until storage
		/// is allocated again.
		/// </summary>
		public void Dispose()
		{
			if (indexBuffer != null)
			{
				lock (indexBuffer)
				{
					if (indexBuffer != null)
					{
						indexArray = null;
						indexBuffer.Dispose();
						indexBuffer = null;
					}
				}
			}

			if (vertexBuffer != null)
			{
				lock (vertexBuffer)
				{
					if (vertexBuffer != null)
					{
						vertexArray = null;
						vertexBuffer.Dispose();
						vertexBuffer = null;
					}
				}
			}
		}
	}
}
