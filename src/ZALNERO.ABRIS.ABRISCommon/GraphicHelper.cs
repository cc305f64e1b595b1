/*
 * Paints the four electrode sites of a MainPictureData onto a Graphics surface. Each site is drawn
 * as an X mark in a 10-pixel box centred on its point. Any point with a negative coordinate is
 * skipped, and null data draws nothing.
 */
using System.Drawing;
using ZenveNo.UI;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class GraphicHelper
	{
		public static void PaintElectrodes( MainPictureData mpd, Graphics g )
		{
			if( mpd == null )
			{
				return;
			}
			int boxSize = 10;
			int off = boxSize/2;
			Point pnt;

			// Vertex
			Point mpp = mpd.VertexPos;
			pnt = new Point( mpp.X-off,mpd.VertexPos.Y-off );
			// Example: a vertex at (100, 40) gives the box at (95, 35) sized 10 by 10, while a
			// point like (-1, 0) is not drawn.
			if( mpp.X >= 0 && mpd.VertexPos.Y >= 0 )
			{
				Shapes.DrawX( g,new Rectangle( pnt, new Size(boxSize,boxSize) ), Colors.LightYellow );
			}
			Point mgp=mpd.GroundPos;
			Point lmp=mpd.LeftOrMastoidPos;

			// Ground
			Point groundBoxCorner = new Point( mgp.X-off, mpd.GroundPos.Y-off );
			if( mgp.X >= 0 && mpd.GroundPos.Y >= 0 )
			{
				Shapes.DrawX( g, new Rectangle( groundBoxCorner, new Size(boxSize,boxSize) ), Colors.LightYellow );
			}

			// Left
			Point leftBoxCorner = new Point( lmp.X-off, mpd.LeftOrMastoidPos.Y-off );
			if( lmp.X >= 0 && mpd.LeftOrMastoidPos.Y >= 0 )
			{
				Shapes.DrawX( g, new Rectangle( leftBoxCorner, new Size(boxSize,boxSize) ), Colors.LightYellow );
			}

			// Right
			Point rightBoxCorner = new Point( mpd.RightPos.X-off, mpd.RightPos.Y-off );
			if( mpd.RightPos.X >= 0 && mpd.RightPos.Y >= 0 )
			{
				Shapes.DrawX( g, new Rectangle( rightBoxCorner, new Size(boxSize,boxSize) ), Colors.LightYellow );
			}
		}

	}
}
