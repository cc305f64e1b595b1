/*
 * Enumerations choosing reflex display kind, print layout, view angle and zoom; three of the four
 * use zero for Undefined.
 */
namespace ZALNERO.IMP.ImpTestUIPrint
{
	public enum ReflexType
	{
		Undefined = 0,
		Graph = 1,
		Numbers = 2,
	}
	public enum ReflexPrintType
	{
		/// <summary>
		/// Matrix is the zero value, so an unassigned ReflexPrintType defaults to it.
		/// </summary>
		Matrix = 0,
		Table = 1,
	}
	
	public enum ViewAngle
	{
		Undefined = 0,
		Isometric = 1,
		Screen = 2,
	}
	public enum ZoomFactor
	{
		Undefined = 0,
		None = 1,
		Auto = 2,
		Screen = 3,
		Fixed0_5 = 4,
		Fixed2 = 5,
		Fixed4 = 6,
	}
}
