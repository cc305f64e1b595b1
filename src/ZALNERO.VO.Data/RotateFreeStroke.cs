/*
 * Rotates freehand strokes about the center of an image of a given size. NormalizeFreeStroke uses
 * this to turn a stroke drawn on a rotated image back to the image's unrotated orientation.
 */
using System.Drawing;
using ZALNERO.VO.SettingsData;

namespace ZALNERO.VO.Data
{
	/// <summary>
    /// Used to rotate a stroke to the neutral position.
	/// </summary>
	public class RotateFreeStroke
	{
        protected Size imageSize;
        protected Point center;

        public RotateFreeStroke( Size original ) {
            this.imageSize = original;
            // Integer division puts the center on the lower whole pixel; for example, a 641x480
            // image gives a center of (320,240).
            this.center = new Point(original.Width/2, original.Height/2);
        }

        public FreeStrokeData Rotate(FreeStrokeData freeStrokes, int angle)
        {
            // With no rotation, the same instance is returned rather than a copy. Otherwise a deep
            // clone is rotated, so the input is never changed.
            if (angle == 0 || angle == 360)
                return freeStrokes;
            FreeStrokeData rotatedStrokes = freeStrokes.Clone() as FreeStrokeData;
            foreach (FreeStroke stroke in rotatedStrokes)
            {
                stroke.Rotate(this.center,angle);
            }
            return rotatedStrokes;
        }

        public void Rotate(FreeStroke freeStroke, int neutralAngle) {
            freeStroke.Rotate(center, neutralAngle );
        }

        public void NormalizeFreeStroke(FreeStroke stroke, int imagerotationAngle)
        {
            int neutralAngle = 0;
            if( (neutralAngle = GetRotation(imagerotationAngle)) != 0)
                this.Rotate(stroke, neutralAngle);
        }

        private int GetRotation(int alpha) {
            switch (alpha) {

                // alfa equals 0 or 360
                case(0):
                case(360):
                    return 0;
            }
            // For example, an image rotated by 90 gives 270, which turns the stroke the rest of
            // the way around to its unrotated position.
            return 360 - alpha;
        }
	}
}
