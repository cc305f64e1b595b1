/*
 * Draws a shallow curve near the panel's bottom edge as a shadow-toned gradient stroke, then fills
 * the area above it with a translucent white gradient. Resizing rebuilds the shared curve path,
 * and painting reads it. Until the first resize the path is empty, so both drawing steps return
 * early.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenveNo.UI;
using Panel = ZenveNo.UI.Panel;


namespace ZALNERO.ABRIS.TestUI
{
    public class ArcPanel : Panel
    {
        /// <summary>
        /// Rebuilt by CalcRectangles on each resize and read by PaintArc and PaintReflex.
        /// </summary>
        private GraphicsPath arcPath = new GraphicsPath();

        private const int arcOffsetHeight = 15;
        private const int arcHeight = 20;

        public ArcPanel()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArcPanel));
            this.SuspendLayout();
            this.BackColor = Color.Transparent;

            this.ResumeLayout(false);
        }

        protected override void OnResize(EventArgs e)
        {
            CalcRectangles();

            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is drawn here through the base class because this class's
            // OnPaintBackground override draws nothing.
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            PaintArc(e.Graphics);
            PaintReflex(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // No call to the base implementation. Otherwise the transparent background is destroyed.
        }

        private void PaintArc(Graphics g)
        {
            if (arcPath.PointCount == 0)
            {
                return;
            }

            using (PathGradientBrush pgb = new PathGradientBrush(arcPath))
            {
                ColorBlend cb = new ColorBlend(4);
                // Path gradient positions run from the path boundary (0) to its centre (1), so the
                // shadow colour peaks 5% inward and is fully transparent from 40% on.
                cb.Colors = new Color[] { Color.Transparent, Colors.Shadow, Color.Transparent, Color.Transparent };
                cb.Positions = new float[] { 0, 0.05F, 0.4F, 1 };

                pgb.InterpolationColors = cb;

                using (Pen p = new Pen(pgb, 8))
                {
                    g.DrawPath(p, arcPath);
                }
            }
        }

        private void PaintReflex(Graphics g)
        {
            GraphicsPath gp = new GraphicsPath();

            if (arcPath.PathData.Points.Length == 0)
            {
                return;
            }

            // Closes a region made of the curve, the right edge up to the top, the top edge, and
            // the left edge back down to the curve's start.
            gp.AddPath(arcPath, true);
            gp.AddLine(new Point(this.ClientRectangle.Right, this.ClientRectangle.Bottom - arcOffsetHeight), new Point(this.ClientRectangle.Right, this.ClientRectangle.Top));
            gp.AddLine(new Point(this.ClientRectangle.Left, this.ClientRectangle.Top), new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom - arcOffsetHeight));
            gp.CloseFigure();

            PathGradientBrush pgb = new PathGradientBrush(gp);
            ColorBlend cb = new ColorBlend(3);
            cb.Colors = new Color[] { Color.Transparent, Color.FromArgb(60, Color.White), Color.FromArgb(120, Color.White) };
            cb.Positions = new float[] { 0, 0.1F, 1 };
            pgb.InterpolationColors = cb;

            g.FillPath(pgb, gp);
            gp.Dispose();
        }

        private void CalcRectangles()
        {
            arcPath.Reset();
            // Example: a 200x100 client area gives points (0,85), (100,65) and (200,85), so the
            // curve rises 20 pixels at its middle.
            PointF[] arcPoints = new PointF[3] { new PointF(ClientRectangle.Left, ClientRectangle.Height - arcOffsetHeight),
                                                 new PointF(ClientRectangle.Left + ClientRectangle.Width / 2, ClientRectangle.Height - arcOffsetHeight - arcHeight),
                                                 new PointF(ClientRectangle.Right, ClientRectangle.Height - arcOffsetHeight)};

            // AddCurve draws a smooth cardinal spline through all three points.
            arcPath.AddCurve(arcPoints);
        }
    }
}
