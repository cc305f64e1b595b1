/*
 * Hosts a white, bordered panel on a tab page and keeps the DisplayWizardItem controls placed in
 * it inside its bounds. Callers pass a proposed rectangle to ConstrainMove, which shifts it back
 * inside the panel without changing its size, or to ConstrainResize, which clips its edges and
 * enforces a minimum size. Both can then round the result to a grid. Grid cell sizes depend on the
 * panel size and the GridSize value, and they are recomputed when either changes. When the panel
 * resizes, every item is scaled by the new-to-old size ratio and sent through ConstrainMove.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using TabPage = ZenveNo.UI.TabPage;
using DisplayWizard.Properties;
using DisplayWizard.Interfaces;

namespace DisplayWizard
{
    public class Canvas : TabPage
    {
        private IView view;
        /// <summary>
        /// Panel size at the previous resize; the resize handler divides by it to get the scale
        /// ratio and then overwrites it.
        /// </summary>
        private Size oldSize;
        private bool snapToGrid;
        /// <summary>
        /// Pixel size of one grid cell, equal to the panel dimension divided by (int)gridSize. It
        /// is set only in the resize handler and the GridSize setter.
        /// </summary>
        private double gridWidth;
        private double gridHeight;
        /// <summary>
        /// Its integer value is the number of cells across each panel dimension.
        /// </summary>
        private GridSize gridSize;
        /// <summary>
        /// Minimum item width and height in pixels, enforced only by ConstrainResize.
        /// </summary>
        private int minSizeX;
        private int minSizeY;     
        

        public Canvas(IView view)
        {
            this.view = view;
            this.Text = Resources.View;
           
            InitializeComponent();
            this.Controls.Add(panelContent);

            // Captured after InitializeComponent has applied resources, so the first resize scales
            // items relative to the designer size.
            oldSize = panelContent.Size;
            // Assigned to the field directly, bypassing the property, so the cell sizes are not
            // computed here.
            gridSize = GridSize.Small;
            minSizeX = 50;
            minSizeY = 50;
            snapToGrid = true;
        }

        /// <summary>
        /// Only sets the flag; items already placed are not re-snapped until they are next moved or
        /// resized.
        /// </summary>
        public void SnapToGrid(bool snapToGrid)
        {
            this.snapToGrid = snapToGrid;
        }

        public void SetGridSize(GridSize gridSize)
        {
            // Goes through the property so the cell sizes are recomputed for the current panel
            // size.
            this.GridSize = gridSize;
        }

        public void AddControl(Control control)
        {
            this.panelContent.Controls.Add(control);
        }

        public void RemoveItem(DisplayWizardItem item)
        {
            this.panelContent.Controls.Remove(item);
        }

        public Size GetSize()
        {
            return this.panelContent.Size;
        }

        public Control.ControlCollection GetControls()
        {
            return this.panelContent.Controls;
        }

        public void ConstrainMove(DisplayWizardItem item, Point leftTop, Point rightBottom)
        {
            // Out-of-range edges are fixed by shifting the whole rectangle, which keeps the size.
            // For example, left -10 and right 90 become 0 and 100, so the width stays 100.
            if (leftTop.X < 0)
            {
                rightBottom.X -= leftTop.X;
                leftTop.X = 0;
            }
            if (leftTop.Y < 0)
            {
                rightBottom.Y -= leftTop.Y;
                leftTop.Y = 0;
            }

            if (rightBottom.X > this.panelContent.Width)
            {
                leftTop.X -= rightBottom.X - this.panelContent.Width;
                rightBottom.X = this.panelContent.Width;
            }
            if (rightBottom.Y > this.panelContent.Height)
            {
                leftTop.Y -= rightBottom.Y - this.panelContent.Height;
                rightBottom.Y = this.panelContent.Height;
            }

            // Snap to grid
            if (snapToGrid)
            {
                // The right edge moves by the same amount the left edge snaps by, and then it
                // snaps on its own. Snapping rounds to the nearest cell index, divides by the cell
                // count and multiplies by the panel width. With width 400 and a count of 10 (cell
                // 40), left 57 gives 1.425, which rounds to 1, so left becomes 40. Right 157
                // shifts to 140, giving 3.5, which Math.Round takes to the even value 4, so right
                // becomes 160.
                rightBottom.X -= leftTop.X - ((int)(Math.Round(leftTop.X / gridWidth) / (int)gridSize * this.panelContent.Width));
                rightBottom.Y -= leftTop.Y - ((int)(Math.Round(leftTop.Y / gridHeight) / (int)gridSize * this.panelContent.Height));

                leftTop.X = (int)(Math.Round(leftTop.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                leftTop.Y = (int)(Math.Round(leftTop.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                rightBottom.X = (int)(Math.Round(rightBottom.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                rightBottom.Y = (int)(Math.Round(rightBottom.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
            }

            // The item's bounds come straight from the adjusted corners.
            item.Location = leftTop;
            item.Width = rightBottom.X - leftTop.X;
            item.Height = rightBottom.Y - leftTop.Y;
        }

        public void ConstrainResize(DisplayWizardItem item, Point leftTop, Point rightBottom, DisplayWizardItem.ResizePoint resizePoint)
        {
            // Unlike ConstrainMove, each edge is clipped on its own, so an item pushed past the
            // panel edge shrinks instead of shifting.
            if (leftTop.X < 0)
            {
                leftTop.X = 0;
            }
            if (leftTop.Y < 0)
            {
                leftTop.Y = 0;
            }

            if (rightBottom.X > this.panelContent.Width)
            {
                rightBottom.X = this.panelContent.Width;
            }
            if (rightBottom.Y > this.panelContent.Height)
            {
                rightBottom.Y = this.panelContent.Height;
            }

            // Each handle changes only the edges it drags. The minimum size is kept by pushing the
            // dragged edge away from the fixed one, and only the dragged edges are snapped, so the
            // opposite edges stay where they are.
            switch (resizePoint)
            {
                case DisplayWizardItem.ResizePoint.TopCenter:
                    // For example, bottom 200 with top dragged to 180 gives top = 200 - 50 = 150.
                    if (leftTop.Y > rightBottom.Y - minSizeY) leftTop.Y = rightBottom.Y - minSizeY;
                    if (snapToGrid) leftTop.Y = (int)(Math.Round(leftTop.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                    break;
                case DisplayWizardItem.ResizePoint.TopRight:
                    if (leftTop.Y > rightBottom.Y - minSizeY) leftTop.Y = rightBottom.Y - minSizeY;
                    if (rightBottom.X < leftTop.X + minSizeX) rightBottom.X = leftTop.X + minSizeX;
                    if (snapToGrid)
                    {
                        leftTop.Y = (int)(Math.Round(leftTop.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                        rightBottom.X = (int)(Math.Round(rightBottom.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                    }
                    break;
                case DisplayWizardItem.ResizePoint.MiddelRight:
                    if (rightBottom.X < leftTop.X + minSizeX) rightBottom.X = leftTop.X + minSizeX;
                    if (snapToGrid)
                    {
                        rightBottom.X = (int)(Math.Round(rightBottom.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                    }
                    break;
                case DisplayWizardItem.ResizePoint.BottomRight:
                    if (rightBottom.Y < leftTop.Y + minSizeY) rightBottom.Y = leftTop.Y + minSizeY;
                    if (rightBottom.X < leftTop.X + minSizeX) rightBottom.X = leftTop.X + minSizeX;
                    if (snapToGrid)
                    {
                        rightBottom.X = (int)(Math.Round(rightBottom.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                        rightBottom.Y = (int)(Math.Round(rightBottom.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                    }
                    break;
                case DisplayWizardItem.ResizePoint.BottomCenter:
                    if (rightBottom.Y < leftTop.Y + minSizeY) rightBottom.Y = leftTop.Y + minSizeY;
                    if (snapToGrid)
                    {
                        rightBottom.Y = (int)(Math.Round(rightBottom.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                    }
                    break;
                case DisplayWizardItem.ResizePoint.BottomLeft:
                    if (leftTop.X > rightBottom.X - minSizeX) leftTop.X = rightBottom.X - minSizeX;
                    if (rightBottom.Y < leftTop.Y + minSizeY) rightBottom.Y = leftTop.Y + minSizeY;
                    if (snapToGrid)
                    {
                        leftTop.X = (int)(Math.Round(leftTop.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                        rightBottom.Y = (int)(Math.Round(rightBottom.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                    }
                    break;
                case DisplayWizardItem.ResizePoint.MiddelLeft:
                    if (leftTop.X > rightBottom.X - minSizeX) leftTop.X = rightBottom.X - minSizeX;
                    if (snapToGrid) leftTop.X = (int)(Math.Round(leftTop.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                    break;
                case DisplayWizardItem.ResizePoint.TopLeft:
                    if (leftTop.X > rightBottom.X - minSizeX) leftTop.X = rightBottom.X - minSizeX;
                    if (leftTop.Y > rightBottom.Y - minSizeY) leftTop.Y = rightBottom.Y - minSizeY;
                    if (snapToGrid)
                    {
                        leftTop.X = (int)(Math.Round(leftTop.X / gridWidth) / (int)gridSize * this.panelContent.Width);
                        leftTop.Y = (int)(Math.Round(leftTop.Y / gridHeight) / (int)gridSize * this.panelContent.Height);
                    }
                    break;
            }

            // Location and size are set between SuspendLayout and ResumeLayout so they are applied
            // as one layout change.
            item.SuspendLayout();
            item.Location = leftTop;
            item.Width = rightBottom.X - leftTop.X;
            item.Height = rightBottom.Y - leftTop.Y;
            item.ResumeLayout();
        }

        private void panelContent_Resize(object sender, EventArgs e)
        {
            // Cell sizes are recomputed before the loop, so ConstrainMove snaps items against the
            // new grid.
            gridHeight = ((double)panelContent.Height / (int)gridSize);
            gridWidth = ((double)panelContent.Width / (int)gridSize);

            // For example, a width going from 400 to 600 gives a ratio of 1.5. An item at Left 40
            // with Width 80 is then proposed at 60 to 180 before clamping and snapping.
            double ratioWidth = (double)panelContent.Width / (double)oldSize.Width;
            double ratioHeight = (double)panelContent.Height / (double)oldSize.Height;
            // Every child of the panel is cast to DisplayWizardItem by this loop.
            foreach (DisplayWizardItem item in panelContent.Controls)
            {
                ConstrainMove(item, new Point((int)(item.Left * ratioWidth), (int)(item.Top * ratioHeight)), 
                    new Point((int)(item.Left * ratioWidth + item.Width * ratioWidth), (int)(item.Top * ratioHeight + item.Height * ratioHeight)));
            }

            // Stored after the loop so the next resize scales from this size.
            oldSize = panelContent.Size;
        }

        public IView View
        {
            get { return view; }
            set { view = value; }
        }

        public GridSize GridSize
        {
            get { return gridSize; }
            // Recomputes the cell sizes but does not reposition existing items.
            set { gridSize = value; gridHeight = ((double)panelContent.Height / (int)gridSize); gridWidth = ((double)panelContent.Width / (int)gridSize); }
        }

        #region Vormgever

        /// <summary>
        /// Designer dispose pattern: the component container is released only when disposing is
        /// true, and then the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the panel, applies its localized layout from the resource manager and hooks its
        /// Resize event to the handler that rescales items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Canvas));
            this.panelContent = new ZenveNo.UI.Panel();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.Color.White;
            this.panelContent.BorderStyle = ZenveNo.UI.Panel.Style.FixedSingle;
            resources.ApplyResources(this.panelContent, "panelContent");
            this.panelContent.Name = "panelContent";
            this.panelContent.Resize += new System.EventHandler(this.panelContent_Resize);
            // 
            // Canvas
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelContent);
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Every item lives in this panel, and its size defines the canvas bounds used by all
        /// constraint methods.
        /// </summary>
        private ZenveNo.UI.Panel panelContent;
        #endregion
    }
}
