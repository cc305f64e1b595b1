using System;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
	public enum Key
	{
		Up,

		Down,

		Left,

		Right
	}

	/// <summary>
	/// Specifies a style of curve in the plot.
	/// </summary>
	public enum CurveType
	{
		/// <summary>
		/// A line chart will be drawn.
		/// </summary>
		Line,

		/// <summary>
		/// A bar chart will be drawn.
		/// </summary>
		Bars,

		/// <summary>
		/// A filled chart will be drawn.
		/// </summary>
		Filled,

		/// <summary>
		/// A point chart will be drawn.
		/// </summary>
		Points,

		/// <summary>
		/// A filled extended chart will be drawn.
		/// </summary>
		FilledExtended,

		/// <summary>
		/// A box chart will be drawn.
		/// </summary>
		Boxes
	}

    /// <summary>
    /// Represents the outlook of a point or marker.
    /// </summary>
    public enum PointType
	{
		/// <summary>
		/// A filled circle outlook for XYMarkers and XYPoints.
		/// </summary>
		FilledCircle, 

		/// <summary>
		/// A filled square outlook for XYMarkers and XYPoints.
		/// </summary>
		FilledSquare, 

		/// <summary>
		/// A filled traingle with a vertex directed up as outlook for XYMarkers and XYPoints.
		/// </summary>
		FilledTriangleUp,

		/// <summary>
		/// A filled traingle with a vertex directed down as outlook for XYMarkers and XYPoints.
		/// </summary>
		FilledTriangleDown,

		/// <summary>
		/// A circle contour as outlook for XYMarkers and XYPoints.
		/// </summary>
		LineCircle, 

		/// <summary>
		/// A square contour as outlook for XYMarkers and XYPoints.
		/// </summary>
		LineSquare, 

		/// <summary>
		/// A traingle contour with a vertex directed up as outlook for XYMarkers and XYPoints.
		/// </summary>
		LineTriangleUp, 

		/// <summary>
		///  A traingle contour with a vertex directed down as outlook for XYMarkers and XYPoints.
		/// </summary>
		LineTriangleDown,
		
		/// <summary>
		/// A cross as outlook for XYMarkers and XYPoints.
		/// </summary>
		Cross
	}

	/// <summary>
	/// The explicit values start at 1, so a default ScaleType of 0 falls into the
	/// NotSupportedException branch in Scale.
	/// </summary>
	internal enum ScaleType
	{
		Normal = 1,
		Logaritmic = 2
	}
	
	#region Markers

	/// <summary>
	/// Represents a placement of a stickymarker in reference to the screen of the object containing it.
	/// </summary>
	public enum Placement
	{
		/// <summary>
		/// The signs pair opposite sides: Left and Right are -1 and 1, Top and Bottom are -2 and 2.
		/// Floating and WithAxis share 0, so they are indistinguishable at run time and ToString
		/// returns either name.
		/// </summary>
		Left = -1,
		Right = 1,
		Bottom = 2,
		Top = -2,
		Floating = 0,
		WithAxis = 0
	}

	/// <summary>
	/// Represents the style of a line.
	/// </summary>
	public enum LineStyle
	{
		/// <summary>
		/// Each non-continuous value is a 32-bit bit pattern rather than an ordinal, and Continuous
		/// is -1, meaning all bits are set. None is one more than DashDotDotDash, not a special bit
		/// value.
		/// </summary>
		Continuous = -1,
		Dashed = 0x0F0F0F0F,
		Dotted = 0x11111111,
		DashDotDotDash = 0x10FFFF01,
		None = 0x10FFFF02
	}
    /// <summary>
    /// Inidcates the marker type that used X axis for measurements, or Y axis
    /// </summary>
    public enum LineMarkerType
    {
        /// <summary>
        /// Represents the marker that moves in horizontal direction.
        /// </summary>
        MoveableX,

        /// <summary>
        /// Represents the marker that moves in vertical direction.
        /// </summary>
        MoveableY,
    }
	#endregion Markers

	#region TextBox

	/// <summary>
	/// Represents a corner of the UnitText element.
	/// </summary>
	public enum UnitTextCorner
	{
		/// <summary>
		/// Undef takes the value 0, so an uninitialised field of this type reads as Undef.
		/// </summary>
		Undef,
		/// <summary>
		/// A corner of UnitTextCorner element describing the 'start' point: top and left.
		/// </summary>
		TopLeft, 
		/// <summary>
		/// A corner of UnitTextCorner element describing the top and right.
		/// </summary>
		TopRight,
		/// <summary>
		/// A corner of UnitTextCorner element describing the bottom and left.
		/// </summary>
		BottomLeft, 
		/// <summary>
		/// A corner of UnitTextCorner element describing the 'end' point: bottom and right.
		/// </summary>
		BottomRight
	}

	/// <summary>
	/// Represents placing of a UnitText element.
	/// </summary>
	public enum UnitTextPlacement
	{
		/// <summary>
		/// UnitText is placed inside the coordinate rectangle.
		/// </summary>
		InsideCoordinate, 

		/// <summary>
		/// UnitText is placed outside the coordinate rectangle.
		/// </summary>
		OutsideCoordinate
	}

	/// <summary>
	/// Represents a style of a textbox.
	/// </summary>
	[Flags]
	public enum TextBoxStyle
	{
		/// <summary>
		/// The values are bit flags and can be combined, for example Frame | Fill | Shadow = 7.
		/// NoBox is the empty set.
		/// </summary>
		NoBox = 0,
		Frame = 1,
		Fill = 2,
		Shadow = 4
	}
	#endregion TextBox

	#region Delegates

	/// <summary>
	/// Represents a method that on handles the general event.
	/// </summary>
	/// <param name="e">Parameters describing the event.</param>
	public delegate void SimpleEventDelegate(System.EventArgs e);

	/// <summary>
	/// Represents a method that handles the mouse click event for markers.
	/// </summary>
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Parameters describing the mouse event.</param>
	public delegate void MarkerMouseClickedDelegate(object sender, MouseEventArgs e);
	
	/// <summary>
	/// Represents a method that handles the mouse click event for charts and chart containers.
	/// </summary>
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Parameters describing the mouse event.</param>
	public delegate void ChartMouseClickedDelegate(object sender, MouseEventArgs e);
	/// <summary>
	/// Representation of a method that handles additional idle processing.
	/// </summary>
	public delegate void GraphIdleDelegate();

	#endregion Delegates

	public enum CurveTextMarkerDrawStyle
	{
		Auto,
		Top,
		Bottom
	}

	public delegate void MarkerMovedDelegate(XYPoint position);

	public delegate void MarkerMouseUp(object sender, MouseEventArgs e);
	public delegate void MarkerMouseDown(object sender, MouseEventArgs e);
	public delegate void MarkerMouseEnter(object sender, EventArgs e);
	public delegate void MarkerMouseLeave(object sender, EventArgs e);
}
