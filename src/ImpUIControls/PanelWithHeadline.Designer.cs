using ZenveNo.GeneralSuiteAndModuleInterface;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;
namespace ImpUIControls
{
    public class PanelWithHeadline : ZALNERO.Titan.Suite.Impedance.Common_controls.IAUserControl
    {
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.Panel graphArea;
        private ZenveNo.UI.Label headingLabel;
        private System.Windows.Forms.PictureBox earSidePictureBox;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PanelWithHeadline()
        {
            this.InitializeComponent();

            this.leftEarImage = ImpCommon.Resources.Ear_blue_24x24;
            this.rightEarImage = ImpCommon.Resources.Ear_red_24x24;
            this.heading = "Set this Headline";
            this.EarSide = EarSide.Left;
        }

        private EarSide earSide;
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                this.earSide = value;

                switch (this.earSide)
                {
                    case EarSide.Left:
                        this.headingLabel.ForeColor = ZenveNo.UI.Colors.Blue;
                        this.earSidePictureBox.Image = this.leftEarImage;
                        break;
                    case EarSide.Right:
                        this.headingLabel.ForeColor = ZenveNo.UI.Colors.Red;
                        this.earSidePictureBox.Image = this.rightEarImage;
                        break;
                    case EarSide.Both:
                        this.headingLabel.ForeColor = System.Drawing.Color.Black;
                        this.earSidePictureBox.Image = null;
                        break;
                }

                this.Heading = this.heading;
            }
        }

        private string heading;
        public string Heading
        {
            get { return heading; }
            set
            {
                this.heading = value;

                this.SuspendLayout();

                this.headingLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.headingLabel.Text = heading;

                int margin = (this.Width - (this.headingLabel.Width + this.earSidePictureBox.Width)) / 2;

                switch (this.earSide)
                {
                    case EarSide.Left:
                        this.earSidePictureBox.Left = margin;
                        this.headingLabel.Left = margin + this.earSidePictureBox.Width;
                        break;
                    case EarSide.Right:
                        this.earSidePictureBox.Left = margin + this.headingLabel.Width;
                        this.headingLabel.Left = margin;
                        break;
                    case EarSide.Both:
                        this.headingLabel.Left = (this.Width - this.headingLabel.Width) / 2;
                        this.earSidePictureBox.Left = this.headingLabel.Left + this.headingLabel.Width;
                        break;
                }

                this.ResumeLayout();
            }
        }

        private System.Drawing.Image leftEarImage;
        private System.Drawing.Image rightEarImage;

        public ZenveNo.UI.Panel Content
        {
            get { return this.graphArea; }
        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelWithHeadline));
            this.panel1 = new ZenveNo.UI.Panel();
            this.earSidePictureBox = new System.Windows.Forms.PictureBox();
            this.graphArea = new ZenveNo.UI.Panel();
            this.headingLabel = new ZenveNo.UI.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.earSidePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.earSidePictureBox);
            this.panel1.Controls.Add(this.graphArea);
            this.panel1.Controls.Add(this.headingLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.DropShadow = true;
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // earSidePictureBox
            // 
            resources.ApplyResources(this.earSidePictureBox, "earSidePictureBox");
            this.earSidePictureBox.Name = "earSidePictureBox";
            this.earSidePictureBox.TabStop = false;
            // 
            // graphArea
            // 
            resources.ApplyResources(this.graphArea, "graphArea");
            this.graphArea.Name = "graphArea";
            // 
            // headingLabel
            // 
            resources.ApplyResources(this.headingLabel, "headingLabel");
            this.headingLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.headingLabel.BorderWidth = 1F;
            this.headingLabel.ForeColor = System.Drawing.Color.Black;
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.PaintType = ZenveNo.UI.Label.PaintTypes.EmbossedText;
            this.headingLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PanelWithHeadline
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "PanelWithHeadline";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.earSidePictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
