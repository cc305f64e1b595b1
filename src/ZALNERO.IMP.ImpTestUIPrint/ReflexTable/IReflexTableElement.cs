/*
 * Contract for a positionable element that draws onto Graphics and measures its own height.
 */
using System.Drawing;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexTable
{
	public interface IReflexTableElement
	{
		Point Position { get; set; }
		Size Size { get; }
		void DrawElement(Graphics graphics);
		int MeasureElementHeight(Graphics graphics);
	}
}
