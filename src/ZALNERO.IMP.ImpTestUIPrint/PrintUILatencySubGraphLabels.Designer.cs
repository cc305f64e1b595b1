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
    public class PrintUILatencySubGraphLabels : UserControl
    {
        private string levelValue;
        private string levelUnit;

        private string pressureValue;
        private string pressureUnit;

        private string stimulusValue;
        private string stimulusUnit;

        private string decayValue;
        private string decayUnit;

        private IContainer components;

        public PrintUILatencySubGraphLabels()
        {
            InitializeComponent();
            resizeFields(null, null);

            Resize += resizeFields;
        }

        /// <summary>
        /// Paints the UI components in the specified content.
        /// </summary>
        /// <param name="content">
        /// The graphics in which to paints the UI components.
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
            // Update the text of the label, if the space is too small
            if (this.Width < 200)
            {
                // Show the short text, if it's requested
                levelLabel.Text = Properties.Resources.LevelTextShort + ": " + this.levelValue + " " + this.levelUnit;
                this.pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + this.PressureValue + " " + this.PressureUnit;
                this.stimulusLable.Text = Properties.Resources.StimulusTextShort + ": " + this.stimulusValue + " " + this.stimulusUnit;
                this.decayLabel.Text = Properties.Resources.LatencyValueTestShort + ": " + this.decayValue + " " + this.decayUnit;
            }
            else
            {
                levelLabel.Text = Properties.Resources.LevelText + ": " + this.levelValue + " " + this.levelUnit;
                this.pressureLabel.Text = Properties.Resources.PressureText + ": " + this.PressureValue + " " + this.PressureUnit;
                this.stimulusLable.Text = Properties.Resources.StimulusText + ": " + this.stimulusValue + " " + this.stimulusUnit;
                this.decayLabel.Text = Properties.Resources.LatencyValueText + ": " + this.decayValue + " " + this.decayUnit;
            }

            int maxLeftWidth = Math.Max(this.levelLabel.Width, stimulusLable.Width) + 40;
            int maxWidth = maxLeftWidth + Math.Max(pressureLabel.Width, decayLabel.Width);
            int left1 = (this.Width - maxWidth) / 2;
            int left2 = left1 + maxLeftWidth;

            Point p = levelLabel.Location;
            p.X = left1;
            levelLabel.Location = p;

            p = stimulusLable.Location;
            p.X = left1;
            stimulusLable.Location = p;

            p = pressureLabel.Location;
            p.X = left2;
            pressureLabel.Location = p;

            p = decayLabel.Location;
            p.X = left2;
            decayLabel.Location = p;
        }

        public string LevelValue
        {
            get
            {
                return this.levelValue;
            }

            set
            {
                this.levelValue = value;
                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.levelLabel.Text = Properties.Resources.LevelTextShort + ": " + this.levelValue + " " + this.LevelUnit;
                }
                else
                {
                    this.levelLabel.Text = Properties.Resources.LevelText + ": " + this.LevelValue + " " + this.LevelUnit;
                }
            }
        }

        public string LevelUnit
        {
            get
            {
                return this.levelUnit;
            }

            set
            {
                this.levelUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.levelLabel.Text = Properties.Resources.LevelTextShort + ": " + this.LevelValue + " " + this.levelUnit;
                }
                else
                {
                    this.levelLabel.Text = Properties.Resources.LevelText + ": " + this.LevelValue + " " + this.LevelUnit;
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
                if (value == "32700")
                {
                    value = "-";
                }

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

        public string StimulusValue
        {
            get
            {
                return this.stimulusValue;
            }

            set
            {
                if (value == "32700")
                {
                    value = "-";
                }

                this.stimulusValue = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.stimulusLable.Text = Properties.Resources.StimulusTextShort + ": " + this.StimulusValue + " " + this.StimulusUnit;
                }
                else
                {
                    this.stimulusLable.Text = Properties.Resources.StimulusText + ": " + this.StimulusValue + " " + this.StimulusUnit;
                }
            }
        }

        public string StimulusUnit
        {
            get
            {
                return this.stimulusUnit;
            }

            set
            {
                this.stimulusUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.stimulusLable.Text = Properties.Resources.StimulusTextShort + ": " + this.StimulusValue + " " + this.stimulusUnit;
                }
                else
                {
                    this.stimulusLable.Text = Properties.Resources.StimulusText + ": " + this.StimulusValue + " " + this.StimulusUnit;
                }
            }
        }

        public string DecayValue
        {
            get
            {
                return this.decayValue;
            }

            set
            {
                // Check for special value indicating bad test
                if (value == "32700")
                {
                    value = "-";
                }

                if (value == "NaN")
                {
                    value = "-";
                }

                this.decayValue = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.decayLabel.Text = Properties.Resources.LatencyValueTestShort + ": " + this.DecayValue + " " + this.DecayUnit;
                }
                else
                {
                    this.decayLabel.Text = Properties.Resources.LatencyValueText + ": " + this.DecayValue + " " + this.DecayUnit;
                }
            }
        }

        public string DecayUnit
        {
            get
            {
                return this.decayUnit;
            }

            set
            {
                this.decayUnit = value;

                // Update the text of the label, if the space is too small
                if (this.Width < 200)
                {
                    // Show the short text, if it's requested
                    this.decayLabel.Text = Properties.Resources.LatencyValueTestShort + ": " + this.DecayValue + " " + this.decayUnit;
                }
                else
                {
                    this.decayLabel.Text = Properties.Resources.LatencyValueText + ": " + this.DecayValue + " " + this.DecayUnit;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintUILatencySubGraphLabels));
            this.levelLabel = new ZenveNo.UI.Label();
            this.pressureLabel = new ZenveNo.UI.Label();
            this.decayLabel = new ZenveNo.UI.Label();
            this.stimulusLable = new ZenveNo.UI.Label();
            this.SuspendLayout();
            //
            // LevelLabel
            //
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.ForeColor = System.Drawing.Color.Black;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PressureLabel
            //
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.ForeColor = System.Drawing.Color.Black;
            this.pressureLabel.Name = "pressureLabel";
            this.pressureLabel.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // decayLabel
            //
            resources.ApplyResources(this.decayLabel, "decayLabel");
            this.decayLabel.ForeColor = System.Drawing.Color.Black;
            this.decayLabel.Name = "decayLabel";
            this.decayLabel.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.decayLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // StimulusLabel
            //
            resources.ApplyResources(this.stimulusLable, "stimulusLable");
            this.stimulusLable.ForeColor = System.Drawing.Color.Black;
            this.stimulusLable.Name = "stimulusLable";
            this.stimulusLable.PaintType = ZenveNo.UI.Label.PaintTypes.NoGradient;
            this.stimulusLable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PrintUILatencySubGraphLabels
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.stimulusLable);
            this.Controls.Add(this.decayLabel);
            this.Controls.Add(this.pressureLabel);
            this.Controls.Add(this.levelLabel);
            this.Name = "PrintUILatencySubGraphLabels";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenveNo.UI.Label levelLabel;
        private ZenveNo.UI.Label pressureLabel;
        private ZenveNo.UI.Label decayLabel;
        private ZenveNo.UI.Label stimulusLable;
    }
}
