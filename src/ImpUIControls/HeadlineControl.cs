/*
 * A WinForms user control that shows a heading label next to an ear icon, colouring and arranging
 * both by ear side. Setting EarSide picks the colour and icon, then reassigns Heading, so every
 * change of side or text lays the label and icon out again. EarIconAlwaysInRightSide is read only
 * during that layout, so it takes effect at the next EarSide or Heading assignment.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    public class HeadlineControl : IAUserControl
    {
        private EarSide earSide;
        private string heading;
        private Image leftEarImage;
        private Image rightEarImage;
        /// <summary>
        /// When true, layout pins the icon-and-label pair at x = 3 instead of centring it; the icon
        /// still sits on the side EarSide selects.
        /// </summary>
        private bool earIconAlwaysInRightSide;
        private System.ComponentModel.IContainer components;
        private PictureBox earSidePictureBox;
        private ZenveNo.UI.Label headingLabel;
        public HeadlineControl()
        {
            // Must run before the EarSide assignment below, because the EarSide setter writes to
            // headingLabel and earSidePictureBox.
            InitializeComponent();

            this.leftEarImage = ImpCommon.Resources.Ear_blue_24x24;
            this.rightEarImage = ImpCommon.Resources.Ear_red_24x24;
            this.heading = "Set this Headline";
            // Goes through the property so the initial colour, icon and layout are applied; the
            // flag set next is already false by default, so the order does not change this layout.
            this.EarSide = EarSide.Left;
            this.earIconAlwaysInRightSide = false;
        }

        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            // Undefined gives black text and no icon; any other enum value changes neither, but
            // layout still runs through Heading.
            set
            {
                this.earSide = value;

                switch (this.earSide)
                {
                    case EarSide.Left:
                        this.headingLabel.ForeColor = Colors.Blue;
                        this.earSidePictureBox.Image = leftEarImage;
                        break;
                    case EarSide.Right:
                        this.headingLabel.ForeColor = Colors.Red;
                        this.earSidePictureBox.Image = rightEarImage;
                        break;
                    case EarSide.Undefined:
                        this.headingLabel.ForeColor = Color.Black;
                        this.earSidePictureBox.Image = null;
                        break;
                    default:
                        break;
                }

                // Reassigning the same text re-runs the positioning in the Heading setter for the
                // new side.
                this.Heading = this.heading;
            }
        }

        public string Heading
        {
            get
            {
                return heading;
            }
            // The font is reset on every assignment before the text, so the label's current Width
            // reflects this font when the offset is computed.
            set
            {
                this.heading = value;
                this.headingLabel.Font = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Point, (((byte)(0))));
                this.headingLabel.Text = this.heading;
                // Centres the label-plus-icon pair; for example Width 300, label 150 and icon 24
                // give (300 - 174) / 2 = 63. Wider content gives a negative offset.
                int offset = (this.Width - (this.headingLabel.Width + this.earSidePictureBox.Width)) / 2;

                if (this.earIconAlwaysInRightSide)
                {
                    // Replaces the centred offset with a fixed left margin; with Right and a
                    // 150-wide label, the label goes to 3 and the icon to 153.
                    offset = 3;

                    switch (this.earSide)
                    {
                        case EarSide.Left:
                            this.earSidePictureBox.Left = offset;
                            this.headingLabel.Left = offset + this.earSidePictureBox.Width;
                            break;
                        case EarSide.Right:
                            this.earSidePictureBox.Left = offset + this.headingLabel.Width;
                            this.headingLabel.Left = offset;
                            break;
                        case EarSide.Undefined:
                            this.headingLabel.ForeColor = Color.Black;
                            this.earSidePictureBox.Image = null;
                            break;
                        default:
                            break;
                    }
                    return;
                }

                switch (this.earSide)
                {
                    case EarSide.Left:
                        this.earSidePictureBox.Left = offset;
                        this.headingLabel.Left = offset + this.earSidePictureBox.Width;
                        break;
                    case EarSide.Right:
                        // Right puts the label first and the icon after it; with the numbers
                        // above, label at 63 and icon at 213.
                        this.earSidePictureBox.Left = offset + this.headingLabel.Width;
                        this.headingLabel.Left = offset;
                        break;
                    // Undefined moves nothing and only clears the colour and icon.
                    case EarSide.Undefined:
                        this.headingLabel.ForeColor = Color.Black;
                        this.earSidePictureBox.Image = null;
                        break;
                    default:
                        break;
                }
            }
        }

        public bool EarIconAlwaysInRightSide
        {
            get
            {
                return this.earIconAlwaysInRightSide;
            }
            set
            {
                // Stores the flag only; nothing is relaid until EarSide or Heading is set again.
                this.earIconAlwaysInRightSide = value;
            }
        }

        #region Wizard Handling
        protected override void Dispose(bool disposing)
        {
            // Any exception from disposing the components or the base control is caught and
            // discarded.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
        /// <summary>
        /// Builds the two child controls and applies their size and position from the control's
        /// resources; layout is suspended until both are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeadlineControl));
            this.earSidePictureBox = new System.Windows.Forms.PictureBox();
            this.headingLabel = new ZenveNo.UI.Label();
            ((System.ComponentModel.ISupportInitialize)(this.earSidePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // earSidePictureBox
            // 
            resources.ApplyResources(this.earSidePictureBox, "earSidePictureBox");
            this.earSidePictureBox.Name = "earSidePictureBox";
            this.earSidePictureBox.TabStop = false;
            // 
            // headingLabel
            // 
            resources.ApplyResources(this.headingLabel, "headingLabel");
            this.headingLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.headingLabel.BorderWidth = 1F;
            this.headingLabel.ForeColor = System.Drawing.Color.Black;
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.headingLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // HeadlineControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.earSidePictureBox);
            this.Controls.Add(this.headingLabel);
            this.Name = "HeadlineControl";
            ((System.ComponentModel.ISupportInitialize)(this.earSidePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
