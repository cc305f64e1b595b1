/*
 * Maps data values to screen coordinates along one axis, and maps screen coordinates back to data
 * values, on either a linear or a log10 scale. Init turns a data range into an offset and a
 * pixels-per-unit factor. The instance methods then compute (value + offset) * scale +
 * screenOffset, and FromScreen reverses that formula. The static helpers take one Scale for X and
 * one for Y. They convert single points or whole point lists into Point, Vector2 or Vector3
 * arrays, and the caller can pass in an existing array for them to reuse. Integer results are
 * rounded; float results keep sub-pixel precision.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
	class Scale
	{
		/// <summary>
		/// Pixels per data unit, or per decade on a log scale; set by Init or the constructor.
		/// </summary>
		double scale;
		/// <summary>
		/// Negated range minimum (or negated log10 of it), so that the minimum maps to
		/// screenOffset.
		/// </summary>
		double offset;
		/// <summary>
		/// Screen position, in pixels, where the range minimum lands.
		/// </summary>
		float screenOffset;
		ScaleType scaleType;

		/// <summary>
		/// Leaves scaleType at 0, which matches no ScaleType member, so every conversion throws
		/// NotSupportedException until ScaleType is set.
		/// </summary>
		public Scale()
		{
		}

		public Scale(ScaleType type, double scale, double offset, int screenOffset)
		{
			scaleType = type;
			this.scale = scale;
			this.offset = offset;
			this.screenOffset = screenOffset;
		}

		/// <summary>
		/// Example: min 0, max 100, width 500, screenOffset 20 gives offset 0 and scale 5, so the
		/// value 50 maps to 50 * 5 + 20 = 270. Any type other than Normal takes the log branch: min
		/// 1, max 1000, width 300 gives offset 0 and scale 100. Equal min and max divide by zero,
		/// and on the log branch min and max must be positive.
		/// </summary>
		public void Init(double min, double max, float width, float screenOffset)
		{
			if (scaleType == ScaleType.Normal) 
			{
				this.screenOffset = screenOffset;
				offset = -min;
				scale = width / (max - min);
			}
			else
			{
				this.screenOffset = screenOffset;
				double min_log = Math.Log10(min);
				double max_log = Math.Log10(max);
				offset = -min_log;
				scale = width / (max_log - min_log);
			}
		}

		public ScaleType ScaleType
		{
			get
			{
				return scaleType;
			}
			set
			{
				scaleType = value;
			}
		}

		public int ToScreen(double num)
		{
			switch (scaleType)
			{
				case ScaleType.Normal:
					return ToScreenNormal(num);
				case ScaleType.Logaritmic:
					return ToScreenLog(num);
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
		}

		/// <summary>
		/// Clears and refills the caller's list, so its previous contents are lost. A null or empty
		/// input leaves the list empty. The lock is taken on the input list itself, so it only
		/// keeps out writers that lock that same list.
		/// </summary>
		public void ToScreen(IList<double> inputValues, List<int> outputValues)
		{
			if (inputValues == null || inputValues.Count == 0)
			{
				outputValues.Clear();
				return;
			}
			lock (inputValues)
			{
				outputValues.Clear();
				switch (scaleType)
				{
					case ScaleType.Normal:
						foreach (double item in inputValues)
						{
							outputValues.Add(ToScreenNormal(item));
						}
						break;
					case ScaleType.Logaritmic:
						foreach (double item in inputValues)
						{
							outputValues.Add(ToScreenLog(item));
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}
			}
		}

		/// <summary>
		/// The array is passed by ref so that a replacement can reach the caller. It is reused when
		/// the lengths match; otherwise a new array of the input length is allocated. A null or
		/// empty input yields a zero-length array.
		/// </summary>
		public void ToScreen(double[] inputValues, ref int[] outputValues)
		{
			if (inputValues == null || inputValues.Length == 0)
			{
				outputValues = new int[0];
				return;
			}
			if (inputValues.Length != outputValues.Length)
			{
				outputValues = new int[inputValues.Length];
			}
			switch (scaleType)
			{
				case ScaleType.Normal:
					for (int cnt = 0; cnt < inputValues.Length; cnt++)
					{
						outputValues[cnt] = ToScreenNormal(inputValues[cnt]);
					}
					break;
				case ScaleType.Logaritmic:
					for (int cnt = 0; cnt < inputValues.Length; cnt++)
					{
						outputValues[cnt] = ToScreenLog(inputValues[cnt]);
					}
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
		}

		/// <summary>
		/// Inverts the forward formula: with the Init example above, 270 gives (270 - 20) / 5 - 0 =
		/// 50. The half-pixel rounding of ToScreen is not undone, so a round trip can return a
		/// nearby value rather than the exact original.
		/// </summary>
		public double FromScreen(int num)
		{
			switch (scaleType)
			{
				case ScaleType.Normal:
					return (num - screenOffset) / scale - offset;
				case ScaleType.Logaritmic:
					return Math.Pow(10, (num - screenOffset) / scale - offset);
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
		}


		/// <summary>
		/// Each axis is dispatched on its own scale's type, so X may be logarithmic while Y is
		/// linear.
		/// </summary>
		internal static Point ToScreen(XYPoint inputValue, Scale xScale, Scale yScale)
		{
			Point result;
			result = new Point();
			switch (xScale.scaleType)
			{
				case ScaleType.Normal:
					result.X = xScale.ToScreenNormal(inputValue.X);
					break;
				case ScaleType.Logaritmic:
					result.X = xScale.ToScreenLog(inputValue.X);
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
			switch (yScale.scaleType)
			{
				case ScaleType.Normal:
					result.Y = yScale.ToScreenNormal(inputValue.Y);
					break;
				case ScaleType.Logaritmic:
					result.Y = yScale.ToScreenLog(inputValue.Y);
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
			return result;
		}

		/// <summary>
		/// Reads the other scales' private fields directly, applying the same inverse formula as
		/// the instance FromScreen to each axis.
		/// </summary>
		internal static XYPoint FromScreen(Point screenPoint, Scale xScale, Scale yScale)
		{
			XYPoint result;
			result = new XYPoint();
			switch (xScale.scaleType)
			{
				case ScaleType.Normal:
					result.X = (screenPoint.X - xScale.screenOffset) / xScale.scale - xScale.offset;
					break;
				case ScaleType.Logaritmic:
					result.X = Math.Pow(10, (screenPoint.X - xScale.screenOffset) / xScale.scale - xScale.offset);
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
			switch (yScale.scaleType)
			{
				case ScaleType.Normal:
					result.Y = (screenPoint.Y - yScale.screenOffset) / yScale.scale - yScale.offset;
					break;
				case ScaleType.Logaritmic:
					result.Y = Math.Pow(10, (screenPoint.Y - yScale.screenOffset) / yScale.scale - yScale.offset);
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
			return result;
		}

		/// <summary>
		/// Fills every X in one pass and then every Y in a second pass. The count reset between the
		/// passes is needed, or the Y pass would index past the array's end. A reused array still
		/// has every X and Y overwritten, because its length equals the input count.
		/// </summary>
		internal static void ToScreen(IList<XYPoint> inputValues, Scale xScale, Scale yScale, ref Point[] outputValues)
		{
			if (inputValues == null || inputValues.Count == 0)
			{
				outputValues = new Point[0];
				return;
			}
			lock (inputValues)
			{
				if (inputValues.Count != outputValues.Length)
				{
					outputValues = new Point[inputValues.Count];
				}
				int count = 0;
				switch (xScale.scaleType)
				{
					case ScaleType.Normal:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].X = xScale.ToScreenNormal(item.X);
						}
						break;
					case ScaleType.Logaritmic:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].X = xScale.ToScreenLog(item.X);
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}

				count = 0;
				switch (yScale.scaleType)
				{
					case ScaleType.Normal:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].Y = yScale.ToScreenNormal(item.Y);
						}
						break;
					case ScaleType.Logaritmic:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].Y = yScale.ToScreenLog(item.Y);
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}
			}
		}

		/// <summary>
		/// Produces unrounded floats, for callers that need sub-pixel positions rather than integer
		/// Points.
		/// </summary>
		internal static void ToScreen(IList<XYPoint> inputValues, Scale xScale, Scale yScale, ref Microsoft.DirectX.Vector2[] outputValues)
		{
			if (inputValues == null || inputValues.Count == 0)
			{
				outputValues = new Microsoft.DirectX.Vector2[0];
				return;
			}
			lock (inputValues)
			{
				if (inputValues.Count != outputValues.Length)
				{
					outputValues = new Microsoft.DirectX.Vector2[inputValues.Count];
				}
				int count = 0;
				switch (xScale.scaleType)
				{
					case ScaleType.Normal:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].X = xScale.ToScreenNormalFloat(item.X);
						}
						break;
					case ScaleType.Logaritmic:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].X = xScale.ToScreenLogFloat(item.X);
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}

				count = 0;
				switch (yScale.scaleType)
				{
					case ScaleType.Normal:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].Y = yScale.ToScreenNormalFloat(item.Y);
						}
						break;
					case ScaleType.Logaritmic:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].Y = yScale.ToScreenLogFloat(item.Y);
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}
			}
		}

		/// <summary>
		/// After the same X and Y passes, a third pass stamps the same zValue on every vertex, so
		/// all of the output lies on one depth plane.
		/// </summary>
		internal static void ToScreen(IList<XYPoint> inputValues, Scale xScale, Scale yScale, float zValue, ref Microsoft.DirectX.Vector3[] outputValues)
		{
			if (inputValues == null || inputValues.Count == 0)
			{
				outputValues = new Microsoft.DirectX.Vector3[0];
				return;
			}
			lock (inputValues)
			{
				if (inputValues.Count != outputValues.Length)
				{
					outputValues = new Microsoft.DirectX.Vector3[inputValues.Count];
				}
				int count = 0;
				switch (xScale.scaleType)
				{
					case ScaleType.Normal:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].X = xScale.ToScreenNormalFloat(item.X);
						}
						break;
					case ScaleType.Logaritmic:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].X = xScale.ToScreenLogFloat(item.X);
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}

				count = 0;
				switch (yScale.scaleType)
				{
					case ScaleType.Normal:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].Y = yScale.ToScreenNormalFloat(item.Y);
						}
						break;
					case ScaleType.Logaritmic:
						foreach (XYPoint item in inputValues)
						{
							outputValues[count++].Y = yScale.ToScreenLogFloat(item.Y);
						}
						break;
					default:
						throw new NotSupportedException("The value of enum scaleType is not supported.");
				}

				count = 0;
				foreach (XYPoint item in inputValues)
				{
					outputValues[count++].Z = zValue;
				}
			}
		}

		/// <summary>
		/// Single-point form of the Vector3 conversion: unrounded X and Y, with Z set to the given
		/// zValue.
		/// </summary>
		internal static Microsoft.DirectX.Vector3 ToScreen3D(XYPoint inputValue, Scale xScale, Scale yScale, float zValue)
		{
			Microsoft.DirectX.Vector3 result = new Microsoft.DirectX.Vector3();
			switch (xScale.scaleType)
			{
				case ScaleType.Normal:
					result.X = xScale.ToScreenNormalFloat(inputValue.X);
					break;
				case ScaleType.Logaritmic:
					result.X = xScale.ToScreenLogFloat(inputValue.X);
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
			switch (yScale.scaleType)
			{
				case ScaleType.Normal:
					result.Y = yScale.ToScreenNormalFloat(inputValue.Y);
					break;
				case ScaleType.Logaritmic:
					result.Y = yScale.ToScreenLogFloat(inputValue.Y);
					break;
				default:
					throw new NotSupportedException("The value of enum scaleType is not supported.");
			}
			result.Z = zValue;

			return result;
		}

		/// <summary>
		/// Adding 0.5 before the int cast rounds non-negative results to the nearest pixel (269.6
		/// becomes 270). For negative results the cast truncates toward zero, so -2.7 becomes -2.
		/// </summary>
		private int ToScreenNormal(double value)
		{
			return (int)((value + offset) * scale + screenOffset + 0.5);
		}

		/// <summary>
		/// The value must be positive for Log10 to give a finite result; zero gives negative
		/// infinity and negative values give NaN.
		/// </summary>
		private int ToScreenLog(double value)
		{
			return (int)((Math.Log10(value) + offset) * scale + screenOffset + 0.5);
		}

		private float ToScreenNormalFloat(double value)
		{
			return (float)((value + offset) * scale + screenOffset);
		}

		private float ToScreenLogFloat(double value)
		{
			return (float)((Math.Log10(value) + offset) * scale + screenOffset);
		}
	}
}
