using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Device = Microsoft.DirectX.Direct3D.Device;

namespace ZenveNo.IaGraph {
	/// <summary>
	/// Vertexes for a bitmap.
	/// </summary>
	internal class BitmapVertexes : IDisposable {

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="device">The DirectX drawing device.</param>
		public BitmapVertexes(Device device) {
			this.device = device;
		}

		/// <summary>
		/// Used to determine if enough space has been allocated.  Always true.
		/// </summary>
		/// <returns>True.</returns>
		public bool IsAllocated() {
			return true;
		}

		/// <summary>
		/// Draws a Bitmap.
		/// </summary>
		/// <param name="x">The x position.</param>
		/// <param name="y">The y position.</param>
		public void Draw2DBitmap(float x, float y) {
			lock (this) {

				// Without a bitmap the position and texture are left unchanged.
				if (bitmap == null) { return; }

				position = new Vector3(x, y, 0);

				// Recreate the object if it is supposed to be created and has been deleted.
				if (bitmapChanged) {
					// Without a device the flag is still cleared, so the texture is not built
					// until the Bitmap is set again.
					if (device != null) {
						if (texture != null) {
							texture.Dispose();
						}
						// The managed pool lets Direct3D restore the texture after a device reset.
						texture = Texture.FromBitmap(device, bitmap, 0, Pool.Managed);
					}
					bitmapChanged = false;
				}
			}
		}

		/// <summary>
		/// Render the Bitmap using the IDrawingStartegy.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStartegy.</param>
        /// <param name="scale">The scale to use to adjust the image size.</param>
        public void Render(IDrawingStrategy drawingStrategy, double scale) {
			// Render reads the position set by the last Draw2DBitmap; center stays at the origin.
			lock (this) {

				// render the bitmap
				drawingStrategy.DrawBitmap(this, center, position, scale);
			}
		}

		/// <summary>
		/// The bitmap to be drawn.
		/// </summary>
		public Bitmap Bitmap {
			get { return bitmap; }
			set {
				// A clone is stored so later changes to the caller's bitmap do not reach the
				// texture.
				bitmap = value == null ? null : (Bitmap)value.Clone();
				bitmapChanged = true;
			}
		}

		/// <summary>
		/// The texture to be drawn.
		/// </summary>
		internal Texture Texture {
			get { return texture; }
		}

		/// <summary>
		/// Disposes of unmanaged resources.
		/// </summary>
		public void Dispose() {

			// Free loaded textures.
			if (texture != null) {
				texture.Dispose();
			}
			texture = null;
		}

		private void AllocVertexes(int Size) {}
		private void AutoAlloc() {}
		
		#region	Private Members
		private Device device;
		private Vector3 center = new Vector3(0,0,0);
		private Texture texture;
		private Bitmap bitmap;
		private bool bitmapChanged;
		private Vector3 position;
		#endregion
	}
}
