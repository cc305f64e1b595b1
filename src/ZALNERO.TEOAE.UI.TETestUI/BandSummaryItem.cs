/*
 * A row control that shows one frequency band's level, noise and their difference, with a check
 * image in the pass column. The mandatory flag given to the constructor decides how SetData and
 * ClearData treat the image: mandatory rows keep it visible and swap between two images, optional
 * rows show it only when passed. EarSide colours the four labels, IsLastEntry rounds the row's
 * outer bottom corners, and a resize handler keeps the image centred.
 */
using System.Drawing;
using System.Windows.Forms;
using Extensions;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>Defines a BandSummaryItem object.</summary> 
    public partial class BandSummaryItem : UserControl
    {
        /// <summary>
        /// Text colours for the two ears, assigned once in the constructor and read by the EarSide
        /// setter.
        /// </summary>
        Color blue;
        Color red;
        /// <summary>
        /// Mandatory flag from the constructor; SetData and ClearData branch on it.
        /// </summary>
        bool mand;

        #region Constructors
        public BandSummaryItem(string frq, bool mandatory)
        {
            mand = mandatory;
            InitializeComponent();
            labelFrequency.Text = frq;

            blue = Color.FromArgb(0x00, 0x59, 0x9D);
            red = Color.FromArgb(0xAE, 0x1B, 0x1B);
            if (mandatory)
            {
                pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_p0_10x10;
                pictureBox1.Visible = true;
            }
            else 
            {
                pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_White_10x10;
                pictureBox1.Visible = false;
            }
            // Runs after blue and red are assigned, so the labels start in the right-ear colour
            // rather than an unset default colour.
            this.EarSide = EarSide.Right;
        }

        #endregion

        public EarSide EarSide
        {
            set
            {
                // Any value other than Left or Right leaves the label colours unchanged.
                if (value == EarSide.Left)
                {
                    labelFrequency.ForeColor = blue;
                    labelLevel.ForeColor = blue;
                    labelNoise.ForeColor = blue;
                    labelSNR.ForeColor = blue;
                }
                if (value == EarSide.Right)
                {
                    labelFrequency.ForeColor = red;
                    labelLevel.ForeColor = red;
                    labelNoise.ForeColor = red;
                    labelSNR.ForeColor = red;
                }
            }
        }

        public bool IsLastEntry
        {
            set
            {
                // Only the first and last columns get rounded corners, so the bottom edge of the
                // last row is rounded at both ends.
                if (value)
                {
                    panelFrq.RoundCorners = Corners.BottomLeft;
                    panelPass.RoundCorners = Corners.BottomRight;
                }
                else
                {
                    panelFrq.RoundCorners = Corners.None;
                    panelPass.RoundCorners = Corners.None;
                }
                
            }
        }

        public void SetData(double level, double noise, bool pass)
        {
            double l = System.Math.Round(level, 1);
            double n = System.Math.Round(noise, 1);
            // The difference uses the already rounded values, so the shown SNR matches the shown
            // level minus noise: level 12.34 and noise 5.26 give 12.3 - 5.3, rounded to 7.0.
            double s = System.Math.Round(l - n, 1);

            if (double.IsNaN(l))
            {
                labelLevel.Text = "-";
            }
            else
            {
                labelLevel.Text = l.ToString(1);
            }

            if (double.IsNaN(n))
            {
                labelNoise.Text = "-";
            }
            else
            {
                labelNoise.Text = n.ToString(1);
            }

            // A NaN level or noise also makes s NaN, so SNR shows a dash whenever either input is
            // missing.
            if (double.IsNaN(s))
            {
                labelSNR.Text = "-";
            }
            else
            {
                labelSNR.Text = s.ToString(1);
            }


            // Optional rows only toggle visibility; their image stays as the constructor or
            // ClearData left it.
            if(!mand)
            {
                pictureBox1.Visible = pass;
                return;
            }

            if (pass)
            {
                pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_p_10x10;
            }
            else
            {
                pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_p0_10x10;
            }
        }

        /// <summary>
        /// Restores the same display the constructor sets up, but keeps the frequency text and ear
        /// colours.
        /// </summary>
        public void ClearData()
        {
            labelLevel.Text = "-";
            labelSNR.Text = "-";
            labelNoise.Text = "-";
            if (mand)
            {
                pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_p0_10x10;
                pictureBox1.Visible = true;
            }
            else 
            {
                pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_White_10x10;
                pictureBox1.Visible = false;
            }
            
        }
        private void tableLayoutPanel1_Resize(object sender, System.EventArgs e)
        {
            // Centres the image in panelPass; integer division can leave it one pixel off centre.
            pictureBox1.Location = new Point(panelPass.Width / 2 - pictureBox1.Width / 2, panelPass.Height / 2 - pictureBox1.Height / 2);
        }


    }
}
