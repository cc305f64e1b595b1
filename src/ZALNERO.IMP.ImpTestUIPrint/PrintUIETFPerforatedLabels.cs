/*
 * Builds and prints a table of tube open and close pressures for the ETF perforated report, one
 * row of three labels per reading. AddLabel appends a row at the current height and grows the
 * control by one label height. ClearLabels empties the table. centerLabels recentres all columns
 * on every resize, including the one AddLabel causes. DrawLabels paints every label's text onto a
 * print surface at its position within the control.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

using ZenveNo.UI;
using Label = ZenveNo.UI.Label;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    // Used as the header screen for the ETF perforated readings.
    public partial class PrintUIETFPerforatedLabels : UserControl
    {
        /// <summary>
        /// labelLeft is the first column's left edge and stays 0 until the first resize.
        /// </summary>
        int labelLeft;
        /// <summary>
        /// labelCount is the number shown in the next row, starting at 1.
        /// </summary>
        int labelCount;

        public PrintUIETFPerforatedLabels()
        {
            InitializeComponent();
            // Starts empty, so the first row is placed at Top 0.
            Height = 0;
            labelCount = 1;
            Resize += centerLabels;
        }

        /// <summary>
        /// adds the labels that the given open and close value of pressyre 
        /// </summary>
        public void AddLabel(double tubeOpenPressure, double tubeClosePressure)
        {
            // Each row adds three labels in the order number, open, close, at labelLeft, +40 and
            // +80; centerLabels depends on this triplet order in Controls.
            var numberLabel = new Label
                          {
                              PaintType = Label.PaintTypes.ForeColorAndFonts,
                              ForeColor = System.Drawing.Color.Black,
                              Text = "#"+labelCount.ToString("0"),
                              Top = Height,
                              Left = labelLeft
                          };
            Controls.Add(numberLabel);
            var openLabel = new Label
                          {
                              PaintType = Label.PaintTypes.ForeColorAndFonts,
                              ForeColor = System.Drawing.Color.Black, 
                              Text = double.IsNaN(tubeOpenPressure) ? "-" : tubeOpenPressure.ToString("0"),
                              Top = Height,
                              Left = labelLeft+40
                          };
            Controls.Add(openLabel);
            var closeLabel = new Label
                          {
                              PaintType = Label.PaintTypes.ForeColorAndFonts,
                              ForeColor = System.Drawing.Color.Black,
                              Text = double.IsNaN(tubeClosePressure) ? "-" : tubeClosePressure.ToString("0"),
                              Top = Height,
                              Left = labelLeft + 80
                          };
            Controls.Add(closeLabel);
            // Growing Height moves the next row down and raises Resize, so centerLabels recentres
            // every row, including this one.
            Height += closeLabel.Height;
            labelCount++;
        }

        /// <summary>
        /// Dumps all of the current labels.
        /// </summary>
        public void ClearLabels() 
        {
            // Resetting height and counter makes the next AddLabel start at the top with #1.
            Height = 0;
            labelCount = 1;
            Controls.Clear();
        }

        public void DrawLabels(Graphics content, Rectangle bounds)
        {
            foreach (Label l in Controls)
            {
                // Label positions are relative to this control, so its location and then the
                // bounds location are added to place the text on the page.
                Point labelUpperLeft = l.Location;
                labelUpperLeft.Offset(Location);
                labelUpperLeft.Offset(bounds.Location);

                Shapes.DrawText(content, 
                    new Rectangle(labelUpperLeft, l.Size),
                    l.Text,l.Font,l.TextAlign,l.ForeColor, HotkeyPrefix.Show, true);
            }
        }

        /// <summary>
        /// used for centering the labels
        /// </summary>
        private void centerLabels(Object sender, EventArgs e)
        {
            // Centres the 120-unit-wide block of three columns, so a 300-wide control puts the
            // columns at 90, 130 and 170; Controls is walked in steps of three to match the rows
            // AddLabel adds.
            labelLeft = (Width - 120) / 2;
            for (int index = 0; index < Controls.Count; index += 3)
            {
                Controls[index].Left = labelLeft;
                Controls[index + 1].Left = labelLeft + 40;
                Controls[index + 2].Left = labelLeft + 80;
            }
        }
    }
}
