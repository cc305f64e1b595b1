/*
 * A borderless splash form that shows a spinning progress indicator above a label, on a rounded
 * orange gradient panel with a soft shadow. The Active property starts or stops the indicator and
 * shows or hides the form in the same step. When painting, the form first copies the screen pixels
 * behind it, then draws the shadow and the panel over them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

using ZALNERO.Titan.Suite.Logic;

namespace ZALNERO.Titan.Suite.UI
{
    public class HardwareSplash : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.ProgressIndicator progressIndicator1;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;

        [Browsable(true),
        DefaultValue("false"),
        Category("Layout"),
        Description("Gets or sets a value indicating whether this is active")]
        public bool Active
        {
            get { return progressIndicator1.Active; }
            // The chained assignment gives Visible and the indicator the same value, while the
            // getter reads only the indicator.
            set { progressIndicator1.Active = Visible = value; }
        }

        public HardwareSplash()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            InitializeComponent();

            this.Opacity = 0.99;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            
            System.Drawing.Graphics graphics = e.Graphics;
            
            // Set anti-aliasing.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Copying the screen area under the form lets the semi-transparent shadow and panel
            // blend with whatever lies behind.
            graphics.CopyFromScreen(PointToScreen(new Point(0, 0)), new Point(0, 0), new Size(Width, Height));
            Rectangle r = ClientRectangle;
            r.Inflate(-5, -5);
            // For a 200x100 client area, the shadow becomes (8,8,190,90) and the panel below it
            // (5,5,190,90), so the shadow shows 3 pixels to the right and below.
            r.Offset(3, 3);
            Shapes.DrawRectangle(graphics, r, Corners.All, 10, Color.FromArgb(30, Color.Black));

            Rectangle newR = r;
            newR.Offset(-3, -3);
            Shapes.DrawGradientRectangle(graphics, newR, 10, Color.FromArgb(150, Color.Orange), Color.FromArgb(150, Color.DarkOrange), 90);
        }

        /// <summary>
        /// Left empty so nothing clears the screen copy drawn in OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareSplash));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.progressIndicator1 = new ZenveNo.UI.ProgressIndicator();
            this.label1 = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.progressIndicator1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // progressIndicator1
            // 
            this.progressIndicator1.Active = false;
            resources.ApplyResources(this.progressIndicator1, "progressIndicator1");
            this.progressIndicator1.ForeColor = System.Drawing.Color.White;
            this.progressIndicator1.InnerCircleRadius = 18;
            this.progressIndicator1.Name = "progressIndicator1";
            this.progressIndicator1.NumberSpoke = 15;
            this.progressIndicator1.OuterCircleRadius = 22;
            this.progressIndicator1.SpokeThickness = 5;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // HardwareSplash
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HardwareSplash";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
