/*
 * Lays out and prints a one-line header of three pressure readings, one per curve, for the
 * non-perforated ETF report. The three labels come from the designer. The Curve*Value setters
 * store a reading and rewrite that label's text. resizeFields rebuilds all three texts and centres
 * them as a row whenever the control resizes. DrawLabels re-runs that layout, then paints each
 * label's text plus a sample line in the ear side's colour and the curve's dash style onto a print
 * surface.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using Label = ZenveNo.UI.Label;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    // class used for the header screen for selecting measurements under 
    // the ETF Nonperforated report.
    public partial class PrintUIETFNonPerforatedLabels : UserControl
    {
        /// <summary>
        /// Raw readings as given to the setters; a null reading shows as nothing in the label text,
        /// since string concatenation treats null as empty.
        /// </summary>
        private string curve1Value;
        private string curve2Value;
        private string curve3Value;
        public PrintUIETFNonPerforatedLabels()
        {
            InitializeComponent();
            // Runs once before any value is set, so the labels start with an empty reading; after
            // that the Resize subscription keeps text and positions in step with the width.
            resizeFields(null, null);
            Resize += resizeFields;
        }

        public void DrawLabels(Graphics content, Rectangle bounds, EarSide earSide)
        {
            // Layout is refreshed first so text and X positions match the current width, because
            // the setters change text but never move a label.
            resizeFields(null, null);
            Pen linePen;
            if (earSide == EarSide.Right)
            {
                // The right ear draws in red and any other ear side in blue.
                linePen = new Pen(Color.Red, 1);
            }
            else
            {
                linePen = new Pen(Color.Blue, 1);
            }

            // labelIndex is the label's index in Controls. The designer adds curve3, curve2 and curve1 in
            // that order, so curve 3 gets the dotted line, curve 2 the dashed line and curve 1 the
            // solid line.
            int labelIndex = 0;
            foreach (Label l in Controls)
            {
                switch (labelIndex)
                {
                    case 0:
                        linePen.DashStyle = DashStyle.Custom;
                        // Dash values are multiples of the pen width: {1, 4} gives 1-unit dashes
                        // with 4-unit gaps, a dotted look, while {4, 4} below gives equal dashes
                        // and gaps.
                        linePen.DashPattern = new float[] { 1, 4 };
                        break;

                    case 1:
                        linePen.DashStyle = DashStyle.Custom;
                        linePen.DashPattern = new float[] { 4, 4 };
                        break;

                    case 2:
                        linePen.DashStyle = DashStyle.Solid;
                        break;
                }

                // Label positions are relative to this control, so the control's own location and
                // then the print bounds are added; a label at (70, 5) in a control at (0, 20)
                // printed in bounds at (100, 300) lands at (170, 325).
                Point labelUpperLeft = l.Location;
                labelUpperLeft.Offset(Location);
                labelUpperLeft.Offset(bounds.Location);

                Shapes.DrawText(content,
                    new Rectangle(labelUpperLeft, l.Size),
                    l.Text, l.Font, l.TextAlign, l.ForeColor, HotkeyPrefix.Show, true);
                // The sample line sits 10 units below the label's bottom edge and is inset 10
                // units from each side, so a 100-wide label gets an 80-long line.
                content.DrawLine(linePen, labelUpperLeft.X + 10, labelUpperLeft.Y + l.Height + 10,
                    labelUpperLeft.X + l.Width - 10, labelUpperLeft.Y + l.Height + 10);

                labelIndex++;
            }
        }

        private void resizeFields(object sender, EventArgs e)
        {
            int pad;
            // Below 400 wide the short pressure text and a 10 gap are used, otherwise the long
            // text and a 30 gap; the setters test 300 instead, so at widths 300 to 399 a setter's
            // long text becomes short text at the next layout.
            if (Width < 400)
            {
                // sets the text to be of a shorter length and sets the pad to be between the 
                // curve readings. this text is shorter for the narrow box at the top.
                curve1Label.Text = Properties.Resources.PressureTextShort + " 1: " + Curve1Value + " " +
                                   Properties.Resources.DaPa;
                curve2Label.Text = Properties.Resources.PressureTextShort + " 2: " + Curve2Value + " " +
                                   Properties.Resources.DaPa;
                curve3Label.Text = Properties.Resources.PressureTextShort + " 3: " + Curve3Value + " " +
                                   Properties.Resources.DaPa;
                pad = 10;
            }
            else
            {
                curve1Label.Text = Properties.Resources.PressureText + " 1: " + Curve1Value + " " +
                                   Properties.Resources.DaPa;
                curve2Label.Text = Properties.Resources.PressureText + " 2: " + Curve2Value + " " +
                                   Properties.Resources.DaPa;
                curve3Label.Text = Properties.Resources.PressureText + " 3: " + Curve3Value + " " +
                                   Properties.Resources.DaPa;
                pad = 30;
            }

            // The row is centred: total width is the three label widths plus two gaps, and the
            // first label starts at half the leftover space; widths 100, 100, 100 with pad 30 in a
            // 500-wide control give total 360 and starts 70, 200 and 330, and a row wider than the
            // control starts at a negative X.
            var totalText = curve1Label.Width + curve2Label.Width + curve3Label.Width + pad * 2;
            var curve1Start = (Width - totalText) / 2;
            var curve2Start = curve1Start + curve1Label.Width + pad;
            var curve3Start = curve2Start + curve2Label.Width + pad;

            // Point is a value type, so each location is copied, given its new X and assigned
            // back; Y stays as the designer resources set it.
            var p = curve1Label.Location;
            p.X = curve1Start;
            curve1Label.Location = p;
            p = curve2Label.Location;
            p.X = curve2Start;
            curve2Label.Location = p;
            p = curve3Label.Location;
            p.X = curve3Start;
            curve3Label.Location = p;
        }

        public string Curve1Value
        {
            // Stores the reading and rebuilds only this label's text, using short text below 300
            // wide; the label is not moved until the next resize or DrawLabels call.
            set 
            { 
                this.curve1Value = value;
                if (Width < 300)
                {
                    curve1Label.Text = Properties.Resources.PressureTextShort + " 1: " + Curve1Value + " " +
                                       Properties.Resources.DaPa;
                } else {
                    curve1Label.Text = Properties.Resources.PressureText + " 1: " + Curve1Value + " " +
                                       Properties.Resources.DaPa;
                }
            }
            get { return curve1Value; }
        }

        public string Curve2Value
        {
            set
            {
                // Same as Curve1Value, for the second label.
                this.curve2Value = value;
                if (Width < 300)
                {
                    curve2Label.Text = Properties.Resources.PressureTextShort + " 2: " + Curve2Value + " " +
                                       Properties.Resources.DaPa;
                }
                else
                {
                    curve2Label.Text = Properties.Resources.PressureText + " 2: " + Curve2Value + " " +
                                       Properties.Resources.DaPa;
                }
            }
            get { return curve2Value; }
        }

        public string Curve3Value
        {
            set
            {
                // Same as Curve1Value, for the third label.
                this.curve3Value = value;
                if (Width < 300)
                {
                    curve3Label.Text = Properties.Resources.PressureTextShort + " 3: " + Curve3Value + " " +
                                       Properties.Resources.DaPa;
                }
                else
                {
                    curve3Label.Text = Properties.Resources.PressureText + " 3: " + Curve3Value + " " +
                                       Properties.Resources.DaPa;
                }
            }
            get { return curve3Value; }
        }
    }
}
