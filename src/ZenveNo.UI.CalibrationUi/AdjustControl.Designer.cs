namespace ZenveNo.UI.CalibrationUi
{
    partial class AdjustControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sliderAdjust = new ZenveNo.UI.Slider();
            this.vScrollBar = new VScrollBar();
            this.label = new Label();
            this.panel = new Panel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // sliderAdjust
            // 
            this.sliderAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sliderAdjust.BackColor = System.Drawing.Color.Transparent;
            this.sliderAdjust.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sliderAdjust.ForeColor = System.Drawing.Color.White;
            this.sliderAdjust.Location = new System.Drawing.Point(3, 16);
            this.sliderAdjust.Name = "sliderAdjust";
            this.sliderAdjust.Size = new System.Drawing.Size(224, 18);
            this.sliderAdjust.TabIndex = 10;
            this.sliderAdjust.TabStop = true;
            this.sliderAdjust.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sliderAdjust_Scroll);
            this.sliderAdjust.ValueChanged += new System.EventHandler(this.sliderAdjust_ValueChanged);
            this.sliderAdjust.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChildKeyDown);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.vScrollBar.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.vScrollBar.ForeColor = System.Drawing.Color.White;
            this.vScrollBar.Location = new System.Drawing.Point(233, 9);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(12, 24);
            this.vScrollBar.TabIndex = 9;
            this.vScrollBar.TabStop = true;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            this.vScrollBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChildKeyDown);
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(3, 3);
            this.label.Name = "label";
            this.label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label.Size = new System.Drawing.Size(64, 14);
            this.label.TabIndex = 5;
            this.label.Text = "Value = {0}";
            this.label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.label);
            this.panel.Controls.Add(this.vScrollBar);
            this.panel.Controls.Add(this.sliderAdjust);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.Name = "panel";
            this.panel.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomRight;
            this.panel.Size = new System.Drawing.Size(248, 38);
            this.panel.TabIndex = 11;
            this.panel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // AdjustControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.panel);
            this.MaximumSize = new System.Drawing.Size(50000, 38);
            this.MinimumSize = new System.Drawing.Size(0, 38);
            this.Name = "AdjustControl";
            this.Size = new System.Drawing.Size(248, 38);
            this.Load += new System.EventHandler(this.AdjustControl_Load);
            this.Enter += new System.EventHandler(this.AdjustControl_Enter);
            this.Leave += new System.EventHandler(this.AdjustControl_Leave);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Label label;
        private VScrollBar vScrollBar;
        private Slider sliderAdjust;
        private Panel panel;
    }
}
