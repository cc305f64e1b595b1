/*
 * Describes one axis tick at a logical position. It formats its label from the axis's unit scale
 * and label format, and UpdateLineX or UpdateLineY turns the position into a screen vector on the
 * given axis line. CustomTic keeps the position but shows fixed text.
 */
using System.Drawing;
using Drawing = System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Drawing3D = Microsoft.DirectX.Direct3D;
namespace ZenveNo.IaGraph
{
	internal class Tic
	{
		private readonly Axis axis;
		private readonly double position;
		private Vector3 vectorPosition;

		public Vector3 VectorPosition
		{
			get
			{
				return vectorPosition;
			}
		}

		/// <summary>
		/// Returns the formatted tic label for an Axis.
		/// </summary>
		public virtual string Text
		{
			get
			{
				// For example, position 2.5 with UnitsScale 1000 and format "0" gives "2500".
				return (position * axis.UnitsScale).ToString(axis.LabelFormat);
			}
		}

		public Tic(Axis axis, double position)
		{
			this.axis = axis;
			this.position = position;
		}

		public Rectangle MeasureString
		{
			get
			{
				return axis.MeasureString(Text);
			}
		}

		public void UpdateLineX(int axisLocation)
		{
			// X comes from the axis scale; Y is the axis line's fixed screen coordinate.
			int screenPosition = axis.Scale.ToScreen(position);
			vectorPosition = new Vector3(screenPosition, axisLocation, 0);
		}

		public void UpdateLineY(int axisLocation)
		{
			int screenPosition = axis.Scale.ToScreen(position);
			vectorPosition = new Vector3(axisLocation, screenPosition, 0);
		}

		internal int GetXScreenPosition()
		{
			return (int)vectorPosition.X;
		}

		internal double GetPosition()
		{
			return position;
		}
	}

	internal class CustomTic : Tic
	{
		public override string Text
		{
			get
			{
				return text;
			}
		}

		private string text = "";

		public CustomTic(Axis axis, double position, string text) : base(axis, position)
		{
			this.text = text;
		}

	}
}
