using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{

	/// <summary>
	/// class for determining coordinates distances between x and y
	/// </summary>
	public class CoordinateSystem
	{
		private readonly Chart parent;
		private Axis xAxis;
		private Axis yAxis;
		private Rectangle lastCoordRect;

		private double xAxisLength;
		private double yAxisLength;

		public Rectangle LastCoordRect
		{
			get
			{
				return lastCoordRect;
			}
		}

		/// <summary>
		/// chooses x axis
		/// </summary>
		public Axis XAxis
		{
			get
			{
				return xAxis;
			}
			set
			{
				xAxis = value;
				// The field is assigned before the check, so a rejected y-axis still stays set
				// when the exception is thrown.
				if (!xAxis.IsXAxis)
				{
					throw new ArgumentException("You cannot set an y-axis to a x-axis");
				}
				xAxis.UiChanged = true;
				parent.UiChanged = true;
			}
		}

		/// <summary>
		/// chooses y axis
		/// </summary>
		public Axis YAxis
		{
			get
			{
				return yAxis;
			}
			set
			{
				yAxis = value;
				if (yAxis.IsXAxis)
				{
					throw new ArgumentException("You cannot set an x-axis to a y-axis");
				}
				yAxis.UiChanged = true;
				parent.UiChanged = true;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the coordinate system is marked.
		/// </summary>
		/// <value>
		///   <c>true</c> if marked; otherwise, <c>false</c>.
		/// </value>
		public bool Marked
		{
			get
			{
				return xAxis.Marked && yAxis.Marked;
			}
			set
			{
				xAxis.Marked = value;
				yAxis.Marked = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether aspect ratio is locked.
		/// </summary>
		/// <value>
		///   <c>true</c> if aspect ratio is locked; otherwise, <c>false</c>.
		/// </value>
		public bool AspectRatioLocked
		{
			get
			{
				// A zero length on either axis means the aspect ratio is unlocked;
				// LockAxesAspectRatio stores both as zero in that case.
				if (xAxisLength == 0 || yAxisLength == 0)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// unlocks axes
		/// </summary>
		public void UnlockAxesAspectRatio()
		{
			xAxisLength = 0;
			yAxisLength = 0;
		}

		/// <summary>
		/// locks axes
		/// </summary>
		/// <param name="xAxisLength">length of x axis</param>
		/// <param name="yAxisLength">length of y axis</param>
		public void LockAxesAspectRatio(double xAxisLength, double yAxisLength)
		{
			// Locking with one length of zero unlocks both axes, so a half-locked state never
			// exists.
			if (xAxisLength == 0 || yAxisLength == 0)
			{
				this.xAxisLength = 0;
				this.yAxisLength = 0;
			}
			else
			{
				this.xAxisLength = xAxisLength;
				this.yAxisLength = yAxisLength;
			}
			parent.UiChanged = true;
			parent.Invalidate();
		}

		/// <summary>
		/// Converts the logical one XYPoint into a screen point.
		/// </summary>
		/// <param name="inputPoint"> logical points</param>
		/// <returns></returns>
		public Point ToScreen(XYPoint inputPoint)
		{
			// Scales are refreshed from the last coordinate rectangle before converting, so a
			// single point follows the current axis ranges; the list overloads and FromScreen do
			// not do this.
			CalculateAspectRatio(lastCoordRect);
			return Scale.ToScreen(inputPoint, xAxis.Scale, yAxis.Scale);
		}

		/// <summary>
		/// Converts a screen point to a logical value.
		/// </summary>
		/// <param name="screenPoint">
		/// screen coordinates
		/// </param>
		/// <returns>
		/// logical coordinates
		/// </returns>
		public XYPoint FromScreen(Point screenPoint)
		{
			return Scale.FromScreen(screenPoint, xAxis.Scale, yAxis.Scale);
		}

		internal CoordinateSystem(Chart parent)
		{
			this.parent = parent;
			xAxis = parent.NewAxis(true);
			yAxis = parent.NewAxis(false);
		}

		internal void RenderGrid(IDrawingStrategy drawingStrategy)
		{
			xAxis.RenderGrid(drawingStrategy);
			yAxis.RenderGrid(drawingStrategy);
		}

		internal void RenderAxes(IDrawingStrategy drawingStrategy)
		{
			xAxis.RenderAxis(drawingStrategy);
			yAxis.RenderAxis(drawingStrategy);
		}

		internal void OnUpdateUi(Rectangle coordRect)
		{
			// The placement of each axis depends on the other axis, so both are placed before
			// either axis updates its UI.
			xAxis.CalculateAxesPlacement(yAxis, coordRect.Top, coordRect.Bottom);
			yAxis.CalculateAxesPlacement(xAxis, coordRect.Left, coordRect.Right);
			xAxis.OnUpdateUi(coordRect);
			yAxis.OnUpdateUi(coordRect);
			lastCoordRect = coordRect;
		}

		internal void ToScreen(IList<XYPoint> inputPoints, ref Point[] outputValues)
		{
			Scale.ToScreen(inputPoints, xAxis.Scale, yAxis.Scale, ref outputValues);
		}

		internal void ToScreen(IList<XYPoint> inputPoints, ref Microsoft.DirectX.Vector2[] outputValues)
		{
			Scale.ToScreen(inputPoints, xAxis.Scale, yAxis.Scale, ref outputValues);
		}

		internal void ToScreen(IList<XYPoint> inputPoints, float zValue, ref Microsoft.DirectX.Vector3[] outputValues)
		{
			Scale.ToScreen(inputPoints, xAxis.Scale, yAxis.Scale, zValue, ref outputValues);
		}

		internal Microsoft.DirectX.Vector3 ToScreen3D(XYPoint inputPoint, float zValue)
		{
			return Scale.ToScreen3D(inputPoint, xAxis.Scale, yAxis.Scale, zValue);
		}

		#region CalculateAspectRatio

		/// <summary>
		/// Fits the coordinate rectangle so that the locked axis lengths take equal pixel lengths.
		/// The longer side is shrunk by the ratio and the rectangle is moved toward the centre of
		/// the free space, never above or left of the original.
		/// </summary>
		internal Rectangle CalculateAspectRatio(Rectangle initialRect)
		{
			xAxis.UpdateScale(initialRect);
			yAxis.UpdateScale(initialRect);

			if (xAxisLength == 0 || yAxisLength == 0)
			{
				return initialRect;
			}

			var coordRect = initialRect;
			var lx = CalcLength(xAxis.Scale, xAxisLength);
			var ly = CalcLength(yAxis.Scale, yAxisLength);
			if (lx < ly)
			{
				var aspect = (double)lx / ly;
				// Example: lx 200, ly 400, height 300 gives aspect 0.5 and a new height of 150.
				coordRect.Height = (int)(aspect * coordRect.Height + 0.5);
				// The free space is the plain height difference; the clamp below stops the
				// rectangle from moving past the original edge.
				var freeSpace = initialRect.Height - coordRect.Height;
				coordRect.Y += freeSpace / 2;
				if (coordRect.Y < initialRect.Y)
				{
					coordRect.Y = initialRect.Y;
				}
			}
			else if (lx > ly)
			{
				var aspect = (double)ly / lx;
				coordRect.Width = (int)(aspect * coordRect.Width + 0.5);
				var freeSpace = initialRect.Width - coordRect.Width;
				coordRect.X += freeSpace / 2;
				if (coordRect.X < initialRect.X)
				{
					coordRect.X = initialRect.X;
				}
			}

			return coordRect;
		}

		/// <summary>
		/// Returns the pixel length of a span of the given length, measured from value 1. On a
		/// logarithmic scale the length counts decades, so 2 covers 1 to 100.
		/// </summary>
		private int CalcLength(Scale scale, double length)
		{
			double end;
			if (scale.ScaleType == ScaleType.Logaritmic)
			{
				end = Math.Pow(10, length);
			}
			else
			{
				end = 1 + length;
			}

			return Math.Abs(scale.ToScreen(end) - scale.ToScreen(1));
		}

		#endregion

		public int GetXposOffFrequency(int Frequency)
		{
			return this.ToScreen(new XYPoint(Frequency, 0)).X;
		}

		public double AspectRatio
		{
			get
			{
				double x = xAxis.CalculateUnitLength(xAxisLength);
				double y = yAxis.CalculateUnitLength(yAxisLength);
				// With an unlocked axis the length is zero; what CalculateUnitLength returns for
				// zero decides this result.
				return y / x;
			}
		}
	}
}
