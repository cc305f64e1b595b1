using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph {
    /// <summary>
    /// A curve with one or two Y values at each X value indicating the curve occupied area.
    /// </summary>
    public class FilledCurve : Curve {

		#region External Methods
		/// <summary>
		/// The constructors of the curve. DON'T CALL DIRECTLY!, use Curve.NewCurve();
		/// </summary>
		internal FilledCurve(Chart parent) : base(parent, CurveType.Filled) {}
		#endregion
		
		#region	Properties
		/// <summary>
		/// Sets or gets the dataList2 list member variable.
		/// </summary>
        public IList<XYPoint> DataList2 {
			get {
				lock(this) {
                    // Reading DataList2 also marks the UI changed, since callers may edit the
                    // returned list.
                    if (dataList2 == null) dataList2 = new List<XYPoint>(256);
				}
				uiChanged = true;
				return dataList2;
			}
			set {
				lock(this) {
					dataList2 = value;
					uiChanged = true;
				}
			}
		}

		/// <summary>
		/// The Color of second.
		/// </summary>
		public Color Color2 {
			get { return color2; }
			set {
				color2 = value;
				uiChanged = true;
			}
		}

		/// <summary>
		/// Should we hide the line?
		/// </summary>
		public bool HideLine {
			get { return hideLine; }
			set { hideLine = value; }
		}

        #endregion

		#region Internal Draw Methods
		/// <summary>
		/// Converts points in the curve to a form which can be used for ploting using DirectX
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStrategy.</param>
		internal override void UpdateUi(IDrawingStrategy drawingStrategy) {
			if (vertexes == null) { return; }
			vertexes.shapeColor = color;

			float coordZ, Top;
			int index;

			lock (this) {
				coordinateSystem.ToScreen(dataList, 0f, ref points);
				if (dataList2 == null) {
					// Without a second list the area is filled from the curve down to the bottom
					// of the client area.
					Top = drawingStrategy.ClientRectangle.Height;
					// points2 is resized to match points so DrawSurface pairs every point.
					if (points2.Length != points.Length) {
						points2 = new Microsoft.DirectX.Vector3[points.Length];
					}
					index = 0;
					foreach (Microsoft.DirectX.Vector3 vector3 in points) {
						points2[index++] = new Microsoft.DirectX.Vector3(vector3.X, Top, 0f);
					}
				} else {
					coordinateSystem.ToScreen(dataList2, 0f, ref points2);
				}
			}
			// DrawSurface uses the shorter array, so with two lists of different length the extra
			// points are not filled.
			vertexes.DrawSurface(points, points2, color2);
		}

		/// <summary>
		/// Render the curve using the IDrawingStartegy.
		/// </summary>
		/// <param name="drawingStrategy">The DrawingStartegy.</param>
		internal override void Render(IDrawingStrategy drawingStrategy) {
			// HideLine skips the whole fill, not just an outline.
			if (hideLine) { return; }
			// render the points.
			vertexes.Render(drawingStrategy);
		}
		#endregion

		#region Overriden methods
		/// <summary>
		/// Updates the parent of the FilledCurve.
		/// </summary>
		/// <param name="parent">The new parent Chart.</param>
		internal override void UpdateParent(Chart parent) {
			DxDevice lDxDevice = parent.Device;
			base.UpdateParent(parent);
			// The device is read before base.UpdateParent, and the new Vertexes is built on that
			// device.
			this.CreateNewDisposable<Vertexes>(new Vertexes(lDxDevice.Device), ref vertexes);
		}

		/// <summary>
		/// Do actual destruction of disposible members.
		/// </summary>
		protected override void DoDispose() {
			base.DoDispose();
			points = null;
			points2 = null;
			vertexes.Dispose();
		}

		#endregion
		
		#region	Private Members

		private Vertexes vertexes;
		private Microsoft.DirectX.Vector3[] points = new Microsoft.DirectX.Vector3[0];
		private Microsoft.DirectX.Vector3[] points2 = new Microsoft.DirectX.Vector3[0];

		private IList<XYPoint> dataList2;
		private Color color2 = Color.Empty;
		private bool hideLine = false;
		#endregion
    }
}
