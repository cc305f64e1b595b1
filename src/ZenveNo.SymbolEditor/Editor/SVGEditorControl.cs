/*
 * Provides a 600 by 600 editing surface for a symbol made of polygon, line and ellipse objects,
 * with pointer positions snapped to a 40-pixel grid. Objects live in ObjectList, which is sorted
 * by layer before drawing so higher layers paint on top, and each object's Redraw event is wired
 * to RedrawAll so changes to an object repaint the control. Mouse handlers snap the pointer to
 * grid cells and then select an object when not drawing, or forward clicks to CurrentObject and
 * drag its vertices, or resize an ellipse by its right or bottom handle. The picTarget cursor
 * image forwards its mouse events to the same handlers, and Notify reports selection and ellipse
 * size changes to a listener.
 */
using ZenveNo.SymbolEditor.Data;
using ZenveNo.SymbolEditor.SVGobjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.SymbolEditor.Properties;

namespace ZenveNo.SymbolEditor.Editor
{
    public partial class SVGEditorControl : UserControl
    {
        /// <summary>
        /// Backing field for IsDrawing; the mouse handlers read this field directly while OnPaint
        /// reads the property.
        /// </summary>
        private bool isDrawing = false;

        public bool IsDrawing
        {
            get { return isDrawing; }
            // Setting the mode also shows or hides the snapped cursor image, so picTarget's
            // visibility follows the drawing mode.
            set { isDrawing = value; picTarget.Visible = value; }
        }

        /// <summary>
        /// Cell-centre position of the vertex being dragged; it is updated after each replacement
        /// so ReplacePoint finds the vertex at its latest position.
        /// </summary>
        private Point MouseDownPoint;
        /// <summary>
        /// IsTracking is set on mouse down over a vertex of CurrentObject, and IsEditingX or
        /// IsEditingY when the press hits an ellipse's right or bottom handle; mouse up clears all
        /// three.
        /// </summary>
        private bool IsTracking = false;
        private bool IsEditingX = false;
        private bool IsEditingY = false;

        /// <summary>
        /// Ellipse resize state captured on mouse down: Value is the snapped handle coordinate,
        /// OverValue the gap from the true edge to that snapped coordinate, and XYValue the
        /// half-size minus that gap, so XYValue plus OverValue equals the half-size at the press.
        /// </summary>
        private int Value = 0;
        private int XYValue = 0;
        private int OverValue = 0;

        /// <summary>
        /// The object being drawn or edited; its points are drawn as handles after all objects, and
        /// it receives forwarded clicks while drawing.
        /// </summary>
        internal ISVGObject CurrentObject;

        /// <summary>
        /// Raised with the chosen object on mouse down outside drawing mode, with the current
        /// ellipse while it is resized, and with null after a list is loaded.
        /// </summary>
        internal delegate void LoadSVGObject(ISVGObject O);
        internal event LoadSVGObject Notify;

        public enum SVGType
        {
            Polygon = 0,
            Line = 1,
            Ellipse = 2
        }

        /// <summary>
        /// Raised at the end of every paint that has an object list, so listeners hear of each
        /// repaint, not only of edits.
        /// </summary>
        public delegate void SymbolHasChanged();
        public event SymbolHasChanged SymbolHasChangedEvent;
        /// <summary>
        /// When true, drawing mode paints every object other than CurrentObject in light gray.
        /// </summary>
        public bool GreyOut = true;
        
        // List of objects of Current Symbol Presentation...
        internal List<ISVGObject> ObjectList = new List<ISVGObject>();

        /// <summary>
        /// Replaces the list and repaints; unlike LoadObjectListe, this subscribes nothing to the
        /// objects' Redraw events.
        /// </summary>
        public List<ISVGObject> CurrentObjectList
        {
            get { return ObjectList; }
            set
            {
                ObjectList = value;
                this.Refresh();
            }
        }
        
        public SVGEditorControl()
        {
            // Double buffering ...
            this.SetStyle(
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.UserPaint |
            ControlStyles.OptimizedDoubleBuffer |
            ControlStyles.SupportsTransparentBackColor
            , true);

            // SetData runs after InitializeComponent because picTarget exists only once the
            // designer code has created it.
            InitializeComponent();
            SetData();
        }
        
        /// <summary>
        /// Write-only; shows the key in the label after a resource text.
        /// </summary>
        public string SetSymbolKey
        {
            set { label1.Text = Resources.TextSymbolKey + " " + value; }
        }

        private void SetData()
        {
            // Puts the cursor image in the top-left cell with the same 8-pixel offset that
            // CleanPoint applies.
            picTarget.Location = new Point(2 * 4, 2 * 4);
        }


        private void RedrawAll()
        {
            this.Refresh();
        }

        // Editor - Create new Objects
        internal void AddObjectsToListe(List<ISVGObject> objects)
        {
            // A null list is replaced so the copies can be appended.
            if (ObjectList == null)
            {
                ObjectList = new List<ISVGObject>();
            }
            {
                // Each source object is copied field by field with new Point and Color values, so
                // edits here leave the caller's objects untouched; the exact-type checks mean an
                // object of any other type is skipped.
                for (int i = 0; i < objects.Count; i++)
	            {
                    var item = objects[i];

                    if (item.GetType() == typeof(SVGEllipse))
                    {
                        var ellipse = (SVGEllipse)item;
                        var ellipseCopy = new SVGEllipse();
                        ellipseCopy.Border = System.Drawing.Color.FromArgb(ellipse.Border.ToArgb());
                        ellipseCopy.BorderWidth = ellipse.BorderWidth;
                        ellipseCopy.Fill = System.Drawing.Color.FromArgb(ellipse.Fill.ToArgb());
                        ellipseCopy.Height = ellipse.Height;
                        ellipseCopy.PointCenter = new System.Drawing.Point(ellipse.PointCenter.X, ellipse.PointCenter.Y);
                        ellipseCopy.Width = ellipse.Width;
                        ellipseCopy.ObjectLayer = ellipse.ObjectLayer;
                        ObjectList.Add(ellipseCopy);
                    }

                    if (item.GetType() == typeof(SVGLine))
                    {
                        var line = (SVGLine)item;
                        var lineCopy = new SVGLine();
                        lineCopy.Border = System.Drawing.Color.FromArgb(line.Border.ToArgb());
                        lineCopy.BorderWidth = line.BorderWidth;
                        lineCopy.ObjectLayer = line.ObjectLayer;

                        lineCopy.PointList = new List<System.Drawing.Point>();
                        foreach (System.Drawing.Point p in line.PointList)
                        {
                            lineCopy.PointList.Add(new System.Drawing.Point(p.X, p.Y));
                        }
                        ObjectList.Add(lineCopy);
                    }

                    if (item.GetType() == typeof(SVGPolygon))
                    {
                        var poly = (SVGPolygon)item;
                        var polygonCopy = new SVGPolygon();
                        polygonCopy.Border = System.Drawing.Color.FromArgb(poly.Border.ToArgb());
                        polygonCopy.BorderWidth = poly.BorderWidth;
                        polygonCopy.ObjectLayer = poly.ObjectLayer;
                        polygonCopy.Fill = System.Drawing.Color.FromArgb(poly.Fill.ToArgb());

                        polygonCopy.PointList = new List<System.Drawing.Point>();
                        foreach (System.Drawing.Point point in poly.PointList)
                        {
                            polygonCopy.PointList.Add(new System.Drawing.Point(point.X, point.Y));
                        }
                        ObjectList.Add(polygonCopy);
                    }
	            }
            }
            
            // Subscribes RedrawAll for every object in the list, including objects that were
            // present before this call.
            for (int i = 0; i < ObjectList.Count; i++)
            {
                ObjectList[i].Redraw += new IASymbol.SVGEvent(RedrawAll);
            }
            // Notify is invoked without a null check, so a handler must be attached before this
            // method runs.
            Notify(null);
        }

        /// <summary>
        /// Adopts the given list itself rather than a copy; a null argument becomes an empty list.
        /// </summary>
        internal void LoadObjectListe(List<ISVGObject> O)
        {
            if (O == null)
            {
                O = new List<ISVGObject>();
            }

            for (int i = 0; i < O.Count; i++)
            {
                O[i].Redraw += new IASymbol.SVGEvent(RedrawAll);
            }

            ObjectList = O;
            Notify(null);
        }

        internal ISVGObject AddNewObject(SVGType type)
        {
            ISVGObject isvg = null;
            // A new object goes one layer above the highest existing one so it paints on top;
            // layers 0 and 2 give 3, and an empty list gives 0.
            int showlayer = ObjectList.Count > 0 ? ObjectList.Max(q => q.Layer()) + 1 : 0;

            switch (type)
            {
                case SVGType.Polygon:
                    SVGPolygon polygon = new SVGPolygon(showlayer);
                    ObjectList.Add(polygon);
                    CurrentObject = polygon;
                    isvg = polygon;

                    polygon.Redraw += new IASymbol.SVGEvent(RedrawAll);
                    break;
                case SVGType.Line:
                    SVGLine line = new SVGLine(showlayer);
                    ObjectList.Add(line);
                    CurrentObject = line;
                    isvg = line;

                    line.Redraw += new IASymbol.SVGEvent(RedrawAll);
                    break;
                case SVGType.Ellipse:
                    SVGEllipse ellipse = new SVGEllipse(showlayer);
                    ObjectList.Add(ellipse);
                    CurrentObject = ellipse;
                    isvg = ellipse;

                    ellipse.Redraw += new IASymbol.SVGEvent(RedrawAll);
                    break;
                // An unknown type adds nothing and the method returns null.
                default:
                    break;
            }

            return isvg;
        }

        /// <summary>
        /// Paints all objects in layer order onto an outside Graphics, then the handles of
        /// CurrentObject; the sort reorders ObjectList in place.
        /// </summary>
        public void DrawObject(Graphics g, double Scale)
        {
            ObjectList.Sort((p1, p2) => p1.Layer().CompareTo(p2.Layer()));
            foreach (ISVGObject isvg in ObjectList)
            {
                isvg.DrawObject(g);
            }

            if (CurrentObject != null)
            {
                CurrentObject.DrawPoints(g);
            }
        }

        /// <summary>
        /// Like the first overload, but passes Override to each object's DrawObject, as OnPaint
        /// does for gray-out.
        /// </summary>
        public void DrawObject(Graphics g, double Scale, Color Override)
        {
            ObjectList.Sort((p1, p2) => p1.Layer().CompareTo(p2.Layer()));
            foreach (ISVGObject isvg in ObjectList)
            {
                isvg.DrawObject(g, Override);
            }

            if (CurrentObject != null)
            {
                CurrentObject.DrawPoints(g);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ObjectList != null)
            {
                // Sorting by layer first makes higher-layer objects paint over lower ones.
                ObjectList.Sort((p1, p2) => p1.Layer().CompareTo(p2.Layer()));

                Graphics g = e.Graphics;

                // Draws 14 light-gray lines each way at 40, 80 and so on up to 560 pixels,
                // matching the 40-pixel cells that CleanPoint and CleanPointReal snap to.
                for (int i = 1; i < 15; i += 1)
                {
                    using (Pen pn = new Pen(Color.LightGray, 1))
                    {
                        g.DrawLine(pn, new Point(0, i * 40), new Point(2 * 300, i * 40));
                        g.DrawLine(pn, new Point(i * 40, 0), new Point(i * 40, 2 * 300));
                    }
                }

                foreach (ISVGObject isvg in ObjectList)
                {
                    if (IsDrawing)
                    {
                        if (isvg == CurrentObject || GreyOut == false)
                        {
                            isvg.DrawObject(g);
                        }
                        else
                        {
                            isvg.DrawObject(g, Color.LightGray);
                        }
                    }
                    else
                    {
                        isvg.DrawObject(g);
                    }
                }

                // Handles are drawn last so they stay visible above every object.
                if (CurrentObject != null)
                {
                    CurrentObject.DrawPoints(g);
                }

                if (SymbolHasChangedEvent != null)
                {
                    SymbolHasChangedEvent();
                }
            }
        }

        private void SVGEditorControl_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is read from Control.MousePosition rather than e.Location, so events
            // forwarded from picTarget, whose coordinates are relative to the image, still give
            // control coordinates.
            Point P = this.PointToClient(Control.MousePosition);
            P = CleanPoint(P);
            // P is the cursor-image position in the cell (offset 8), PReal the cell centre (offset
            // 20) used for object points.
            Point PReal = CleanPointReal(P);
            if ((CurrentObject != null) && (CurrentObject.SVGType() == "Ellipse") && IsEditingX)
            {
                SVGEllipse ELL = (SVGEllipse)CurrentObject;
                double halfWidth = ELL.Width / 2.0;
                // Width becomes the half-size at the press, plus the pointer's travel from the
                // snapped handle, plus the current rounded half-width. Example: centre X 100 and
                // width 60 give edge 130, snapped handle 140, OverValue -10 and XYValue 40; moving
                // to cell centre 180 gives 40 + (180 + 30 - 140) - 10 = 100.
                ELL.Width = XYValue + (PReal.X + (int)Math.Round(halfWidth) - Value) + OverValue;
                Notify(CurrentObject);
            }
            if ((CurrentObject != null) && (CurrentObject.SVGType() == "Ellipse") && IsEditingY)
            {
                SVGEllipse ELL = (SVGEllipse)CurrentObject;
                double halfHeight = ELL.Height / 2.0;
                ELL.Height = XYValue + (PReal.Y + (int)Math.Round(halfHeight) - Value) + OverValue;
                Notify(CurrentObject);
            }
            // Dragging a vertex: the point at MouseDownPoint is replaced by the current cell
            // centre, and the tracked position follows it.
            if ((isDrawing) && (CurrentObject != null) && (IsTracking))
            {
                if (P != MouseDownPoint)
                {
                    CurrentObject.ReplacePoint(MouseDownPoint, PReal);
                    MouseDownPoint = PReal;
                    RedrawAll();
                }
            }

            if (IsDrawing)
            {
                // The cursor image sits 8 pixels into the cell; its Tag holds the point 12 pixels
                // further in, which is the cell centre.
                picTarget.Location = P;
                picTarget.Tag = new Point(picTarget.Location.X + 12, picTarget.Location.Y + 12);
                picTarget.Visible = true;
            }
            else
            {
                picTarget.Visible = false;
            }
        }

        /// <summary>
        /// Snaps to the 40-pixel cell holding P, offset by 8 pixels; X 95 falls in cell 2 and
        /// becomes 88. Since C# division truncates toward zero, coordinates from -39 to 39 all land
        /// in cell 0.
        /// </summary>
        private Point CleanPoint(Point P)
        {
            return new Point((P.X) / (2 * 20) * (2 * 20) + 2 * 4, (P.Y) / (2 * 20) * (2 * 20) + 2 * 4);
        }
        /// <summary>
        /// Same cell, but returns its centre, so X 95 becomes 100; object points and handle hits
        /// use this form.
        /// </summary>
        private Point CleanPointReal(Point P)
        {
            return new Point((P.X) / (2 * 20) * (2 * 20) + (2 * 10), (P.Y) / (2 * 20) * (2 * 20) + (2 * 10));
        }

        private void SVGEditorControl_MouseDown(object sender, MouseEventArgs e)
        {
            Point P = this.PointToClient(Control.MousePosition);
            // Snapped to the cell centre so it can be compared with object points and ellipse
            // handles.
            P = CleanPointReal(P);

            if ((CurrentObject != null) && (CurrentObject.SVGType() == "Ellipse"))
            {
                SVGEllipse ELL = (SVGEllipse)CurrentObject;
                // The handles are the right and bottom edge midpoints, snapped the same way, so a
                // press anywhere in a handle's cell starts resizing.
                Point PXY = new Point(ELL.PointCenter.X + (ELL.Width / 2), ELL.PointCenter.Y);
                Point PYX = new Point(ELL.PointCenter.X, ELL.PointCenter.Y + (ELL.Height / 2));
                PXY = CleanPointReal(PXY);
                PYX = CleanPointReal(PYX);

                if (PXY == P)
                {
                    IsEditingX = true;
                    Value = PXY.X;
                    OverValue = (ELL.PointCenter.X + (ELL.Width / 2)) - Value;
                    XYValue = (ELL.Width / 2) - OverValue;
                }
                if (PYX == P)
                {
                    IsEditingY = true;
                    Value = PYX.Y;
                    OverValue = (ELL.PointCenter.Y + (ELL.Height / 2)) - Value;
                    XYValue = (ELL.Height / 2) - OverValue;
                }
            }

            if (IsDrawing && CurrentObject != null)
            {
                // Forwarded before the vertex test below, so that test sees the point list as
                // Click leaves it.
                CurrentObject.Click(sender, e, P);
            }

            if ((isDrawing) && (CurrentObject != null))
            {
                // Pressing on an existing vertex of CurrentObject starts a drag that MouseMove
                // carries out.
                if (CurrentObject.GetPointList().Contains(P))
                {
                    MouseDownPoint = P;
                    IsTracking = true;
                }
            }
            
            if (!isDrawing)
            {
                // Object Selected ...
                try
                {
                    // The first object in list order, which is layer order after a paint, whose
                    // PointExist accepts the cell centre is chosen, or null if none; any exception
                    // here is swallowed.
                    ISVGObject CurrentObjectChosen = ObjectList.FirstOrDefault(q => q.PointExist(P));
                    if (Notify != null)
                    {
                        Notify(CurrentObjectChosen);
                    }
                }
                catch{                    
                }
            }
        }

        /// <summary>
        /// picTarget covers the cell under the pointer, so its events are passed on to the
        /// control's own handlers.
        /// </summary>
        private void picTarget_MouseDown(object sender, MouseEventArgs e)
        {
            // simulate overlay!
            SVGEditorControl_MouseDown(sender, e);
        }

        private void SVGEditorControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any vertex drag or ellipse resize.
            IsTracking = IsEditingX = IsEditingY = false;
        }
        private void picTarget_MouseUp(object sender, MouseEventArgs e)
        {
            SVGEditorControl_MouseUp(sender, e);
        }

        private void picTarget_MouseMove(object sender, MouseEventArgs e)
        {
            SVGEditorControl_MouseMove(sender, e);
        }
    }
}
