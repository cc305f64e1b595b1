/*
 * Provides a white user control that can outline its padded inner area with a dashed rectangle.
 * Setting ShowMargins always repaints, while MarginColor repaints only when the colour actually
 * changes. The outline is drawn in OnPaintBackground after the normal background, so foreground
 * painting and child controls land on top of it. ResizeRedraw makes every size change repaint the
 * whole outline.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ZenveNo.PrintWizard.UI
{
    [Serializable]
    public class Canvas : UserControl
    {
        private System.ComponentModel.IContainer components;

        #region properties
        private bool showMargins;
        public bool ShowMargins
        {
            get { return showMargins; }
            set 
            { 
                showMargins = value;
                this.Invalidate();
            }
        }


        private Color marginColor;
        public Color MarginColor
        {
            get
            {
                return marginColor;
            }
            set
            {
                if (marginColor != value) 
                {
                    marginColor = value;
                    this.Invalidate();
                }
            }
        } 
        #endregion

        #region constructors
        public Canvas()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.FixedHeight, true);
            this.SetStyle(ControlStyles.FixedWidth, true);

            InitializeComponent();

            // Set after InitializeComponent, so the outline starts dark gray while
            // InitializeComponent leaves showMargins false.
            marginColor = Color.DarkGray;
        } 
        #endregion


        #region protected method
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Canvas
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Name = "Canvas";
            this.ResumeLayout(false);
            showMargins = false;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (showMargins)
            {
                PaintMargins(e.Graphics);
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// 印刷可能な領域をボーダ表示する。
        /// </summary>
        /// <param name="g"></param>
        private void PaintMargins(Graphics g)
        {
            using (Pen pen = new Pen(marginColor))
            {
                pen.DashStyle = DashStyle.Dash;
                // Spans the client area minus Padding on each side. Example: Width 300 with Left
                // 20 and Right 30 gives x 20 and width 250.
                Rectangle margins = new Rectangle(this.Padding.Left, this.Padding.Top, this.Width - (this.Padding.Right + this.Padding.Left), this.Height - (this.Padding.Bottom + this.Padding.Top));
                // Offset followed by Inflate moves the rectangle one pixel up-left and then grows
                // it by one on every side. So x 20 and width 250 become x 18 and width 252,
                // starting two pixels before the padding edge.
                margins.Offset(-1, -1);
                margins.Inflate(1, 1);
                g.DrawRectangle(pen, margins);
            }
        } 
        #endregion
    }
}
