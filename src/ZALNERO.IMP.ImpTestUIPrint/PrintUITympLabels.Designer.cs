#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable SA1600 // Elements should be documented
#pragma warning disable SA1602 // Enumeration items should be documented

namespace ZALNERO.IMP.ImpTestUIPrint
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using ZenveNo;
    using ZenveNo.UI;

    /// <summary>
    /// Description of labels.
    /// </summary>
    public class PrintUITympLabels : UserControl
    {
        private string volumeValue;
        private string volumeUnit;

        private string pressureValue;
        private string pressureUnit;

        private string complianceValue;
        private string complianceUnit;

        private string gradientValue;
        private string gradientUnit;

        private IContainer components;

        public PrintUITympLabels()
        {
            InitializeComponent();
            resizeFields(null, null);

            Resize += resizeFields;
        }

        /// <summary>
        /// Paints the UI components in the specified graphic.
        /// </summary>
        /// <param name="content">
        /// The graphic in which to paints the UI components.
        /// </param>
        /// <param name="bounds">
        /// The rectangle which is the bounds where the
        /// component should be painted.
        /// </param>
        public void DrawLabels(System.Drawing.Graphics content, System.Drawing.Rectangle bounds)
        {
            foreach (Control control in Controls)
            {
                ZenveNo.UI.Label label = (ZenveNo.UI.Label)control;
                Point p = label.Location;
                p.Offset(Location);
                p.Offset(bounds.Location);
                Shapes.DrawText(
                    content,
                    new Rectangle(p, label.Size),
                    label.Text,
                    label.Font,
                    label.TextAlign,
                    label.ForeColor,
                    HotkeyPrefix.Show,
                    true);
            }
        }

        private void resizeFields(object sender, EventArgs e)
        {
            //// Update the text of the label, if the space is too small
            if (this.Width < 250)
            {
                // Show the short text, if it's requested
                this.volumeLabel.Text = Properties.Resources.VolumeTextShort + ": " + this.VolumeValue + " " + this.VolumeUnit;
                this.pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + this.PressureValue + " " + this.PressureUnit;
                this.complianceLable.Text = Properties.Resources.ComplianceTextShort + ": " + this.complianceValue + " " + this.ComplianceUnit;
                this.gradientLabel.Text = Properties.Resources.GradientTextShort + ": " + this.gradientValue + " " + this.GradientUnit;
            }
            else
            {
                this.volumeLabel.Text = Properties.Resources.VolumeText + ": " + this.VolumeValue + " " + this.VolumeUnit;
                this.pressureLabel.Text = Properties.Resources.PressureText + ": " + this.PressureValue + " " + this.PressureUnit;
                this.complianceLable.Text = Properties.Resources.ComplianceText + ": " + this.complianceValue + " " + this.ComplianceUnit;
                this.gradientLabel.Text = Properties.Resources.GradientText + ": " + this.gradientValue + " " + this.GradientUnit;
            }

            int maxLeftWidth = Math.Max(this.volumeLabel.Width, this.complianceLable.Width) + 40;
            int maxWidth = maxLeftWidth + Math.Max(pressureLabel.Width, this.gradientLabel.Width);
            int left1 = (this.Width - maxWidth) / 2;
            int left2 = left1 + maxLeftWidth;

            Point p = this.volumeLabel.Location;
            p.X = left1;
            this.volumeLabel.Location = p;

            p = this.complianceLable.Location;
            p.X = left1;
            this.complianceLable.Location = p;

            p = this.pressureLabel.Location;
            p.X = left2;
            this.pressureLabel.Location = p;

            p = this.gradientLabel.Location;
            p.X = left2;
            this.gradientLabel.Location = p;
        }

        public string VolumeValue
        {
            get
            {
                return this.volumeValue;
            }

            set
            {
                this.volumeValue = value;
                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.volumeLabel.Text = Properties.Resources.VolumeTextShort + ": " + this.volumeValue + " " + this.VolumeUnit;
                }
                else
                {
                    this.volumeLabel.Text = Properties.Resources.VolumeText + ": " + this.VolumeValue + " " + this.VolumeUnit;
                }
            }
        }

        public string VolumeUnit
        {
            get
            {
                return this.volumeUnit;
            }

            set
            {
                this.volumeUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.volumeLabel.Text = Properties.Resources.VolumeTextShort + ": " + this.VolumeValue + " " + this.volumeUnit;
                }
                else
                {
                    this.volumeLabel.Text = Properties.Resources.VolumeText + ": " + this.VolumeValue + " " + this.VolumeUnit;
                }
            }
        }

        public string PressureValue
        {
            get
            {
                return this.pressureValue;
            }

            set
            {
                this.pressureValue = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + this.PressureValue + " " + this.PressureUnit;
                }
                else
                {
                    this.pressureLabel.Text = Properties.Resources.PressureText + ": " + this.PressureValue + " " + this.PressureUnit;
                }
            }
        }

        public string PressureUnit
        {
            get
            {
                return this.pressureUnit;
            }

            set
            {
                this.pressureUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + this.PressureValue + " " + this.pressureUnit;
                }
                else
                {
                    this.pressureLabel.Text = Properties.Resources.PressureText + ": " + this.PressureValue + " " + this.PressureUnit;
                }
            }
        }

        public string ComplianceValue
        {
            get
            {
                return this.complianceValue;
            }

            set
            {
                this.complianceValue = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.complianceLable.Text = Properties.Resources.ComplianceTextShort + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
                }
                else
                {
                    this.complianceLable.Text = Properties.Resources.ComplianceText + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
                }
            }
        }

        public string ComplianceUnit
        {
            get
            {
                return this.complianceUnit;
            }

            set
            {
                this.complianceUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.complianceLable.Text = Properties.Resources.ComplianceTextShort + ": " + this.ComplianceValue + " " + this.complianceUnit;
                }
                else
                {
                    this.complianceLable.Text = Properties.Resources.ComplianceText + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
                }
            }
        }

        public string GradientValue
        {
            get
            {
                return this.gradientValue;
            }

            set
            {
                this.gradientValue = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.gradientLabel.Text = Properties.Resources.GradientTextShort + ": " + this.GradientValue + " " + this.GradientUnit;
                }
                else
                {
                    this.gradientLabel.Text = Properties.Resources.GradientText + ": " + this.GradientValue + " " + this.GradientUnit;
                }
            }
        }

        public string GradientUnit
        {
            get
            {
                return this.gradientUnit;
            }

            set
            {
                this.gradientUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.gradientLabel.Text = Properties.Resources.GradientTextShort + ": " + this.GradientValue + " " + this.gradientUnit;
                }
                else
                {
                    this.gradientLabel.Text = Properties.Resources.GradientText + ": " + this.GradientValue + " " + this.GradientUnit;
                }
            }
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintUITympLabels));
            this.volumeLabel = new ZenveNo.UI.Label();
            this.pressureLabel = new ZenveNo.UI.Label();
            this.gradientLabel = new ZenveNo.UI.Label();
            this.complianceLable = new ZenveNo.UI.Label();
            this.SuspendLayout();
            //
            // volumeLabel
            //
            resources.ApplyResources(this.volumeLabel, "volumeLabel");
            this.volumeLabel.ForeColor = System.Drawing.Color.Black;
            this.volumeLabel.Name = "volumeLabel";
            this.volumeLabel.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.volumeLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // pressureLabel
            //
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.ForeColor = System.Drawing.Color.Black;
            this.pressureLabel.Name = "pressureLabel";
            this.pressureLabel.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // gradientLabel
            //
            resources.ApplyResources(this.gradientLabel, "gradientLabel");
            this.gradientLabel.ForeColor = System.Drawing.Color.Black;
            this.gradientLabel.Name = "gradientLabel";
            this.gradientLabel.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.gradientLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // complianceLable
            //
            resources.ApplyResources(this.complianceLable, "complianceLable");
            this.complianceLable.ForeColor = System.Drawing.Color.Black;
            this.complianceLable.Name = "complianceLable";
            this.complianceLable.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.complianceLable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PrintUITympLabels
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.complianceLable);
            this.Controls.Add(this.gradientLabel);
            this.Controls.Add(this.pressureLabel);
            this.Controls.Add(this.volumeLabel);
            this.Name = "PrintUITympLabels";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenveNo.UI.Label volumeLabel;
        private ZenveNo.UI.Label pressureLabel;
        private ZenveNo.UI.Label gradientLabel;
        private ZenveNo.UI.Label complianceLable;
    }
}
