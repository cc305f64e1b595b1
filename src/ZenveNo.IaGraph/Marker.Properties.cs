/*
 * Holds the marker constructor, the per-axis movement switches and the base render step. That step
 * runs the subclass's UpdateUi only after the position changed and then clears the flag, so
 * markers that have not moved are not laid out again.
 */
namespace ZenveNo.IaGraph
{
    public abstract partial class Marker
    {
        internal Marker(Chart parent,bool xPositionMoveable, bool yPositionMoveable):base(parent)
        {
            this.xPositionMoveable = xPositionMoveable;
            this.yPositionMoveable = yPositionMoveable;
        }
        public bool XPositionMoveable
        {
            get { return xPositionMoveable; }
            set { xPositionMoveable = value;}
        }
        public bool YPositionMoveable
        {
            get { return yPositionMoveable; }
            set { yPositionMoveable = value; }
        }
        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            if (positionChanged)
            {
                UpdateUi(drawingStrategy);
                positionChanged = false;
            }
        }
    }
}
