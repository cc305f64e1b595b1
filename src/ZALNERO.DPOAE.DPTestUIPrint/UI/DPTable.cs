/*
 * Builds a printable summary grid of DPOAE test points below a fixed header. Callers fill `Rows`
 * with seven-string arrays, set `TypeDPIO`, `EarSide` and the header values, then call
 * `UpdateLayout`. `UpdateLayout` clears any cells left from the last call and adds one grid row
 * per entry. The write-only properties set their labels right away, while the ear side and test
 * type only show after `UpdateLayout` runs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPTestUIPrint.Properties;
using ZenveNo.UI;
using Label = ZenveNo.UI.Label;

namespace ZALNERO.DPOAE.DPTestUIPrint.UI
{
    public partial class DPTable : UserControl
    {
        private bool typeDpio;

        public string F2 { get; set; }

        public string L1 { get; set; }

        public string Stability { get; set; }

        public string SN { get; set; }

        public string DPLevel { get; set; }

        public string Noise { get; set; }

        /// <summary>
        /// The private setter keeps the list instance fixed, so callers add to or clear this list
        /// rather than replace it.
        /// </summary>
        public List<string[]> Rows { get; private set; }

        public string TestName { get; set; }

        public string TotalTestTime
        {
            set { labelTestTime.Text = value; }
        }

        public string MEP
        {
            set { labelMEP.Text = value; }
        }

        public string Ratio
        {
            set { labelRatio.Text = value; }
        }

        public string Reliability
        {
            // The value is shown with a unit suffix, so "95" is displayed as "95 %".
            set { labelReliab.Text = value + " %"; }
        }

        public CalculatedData.PassRefer.PassReferType IsPassed { get; set; }

        /// <summary>
        /// Changing this does not relabel anything until the next `UpdateLayout` call.
        /// </summary>
        public bool TypeDPIO
        {
            get { return typeDpio; }
            set
            {
                if (value == typeDpio)
                    return;

                typeDpio = value;
            }
        }

        private EarSide earSide;

        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                if (value == earSide)
                    return;

                earSide = value;
            }
        }

        public DPTable()
        {
            typeDpio = false;
            earSide = default(EarSide);
            // `Rows` is created before `InitializeComponent`, so it is never null when
            // `UpdateLayout` runs.
            Rows = new List<string[]>();

            InitializeComponent();
        }

        public void UpdateLayout()
        {
            var i = 0;
            var specs = new List<Control>();
            // The designer puts eight controls into this grid: the header panel plus seven column
            // labels. Every control after those eight is a data cell from an earlier call.
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (i > 7)
                    specs.Add(c);
                i++;
            }

            // Removal happens in a second loop because removing controls while enumerating
            // `Controls` would change the collection being iterated. Each removed cell is disposed
            // so its handle is released.
            foreach (var spec in specs)
            {
                tableLayoutPanel1.Controls.Remove(spec);
                spec.Dispose();
            }

            if (TypeDPIO)
            {
                labelF2L1.Text = Resources.L1;
                labelTitle.Text = Resources.PointSummary + " " + (EarSide == EarSide.Left ? Resources.Left : Resources.Right);
            }
            else
            {
                labelF2L1.Text = Resources.F2;
                labelTitle.Text = Resources.PointSummary + " " + (EarSide == EarSide.Left ? Resources.Left : Resources.Right);
            }
            labelTitle.ForeColor = Color.Black;
            labelTitle.Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            int j;

            // Data starts at row 3 because the header panel spans rows 0–1 and the column labels
            // occupy row 2.
            var row = 3;
            foreach (var specs_points in Rows)
            {
                j = 0;
                // A row whose length is not 7 ends the method at once. Rows already added stay,
                // and the `ResumeLayout` and `Invalidate` calls at the end are skipped.
                if (specs_points.Length != 7)
                {
                    return;
                }
                foreach (var point in specs_points)
                {
                    var fc = Color.Black;
                    Control cell = new Label
                    {
                        PaintType = Label.PaintTypes.Colored,
                        AutoSize = true,
                        TextAlign = ContentAlignment.MiddleCenter,
                        BackColor = Color.White,
                        Dock = DockStyle.Fill,
                        ForeColor = fc,
                        Margin = new Padding(4),
                        Text = point
                    };

                    // The seventh column shows an image instead of text. "10" and "11" each pick
                    // their own check image, and "00" gives a blank label. Any other value uses
                    // `Check_White_10x10`.
                    if (j == 6)
                    {
                        var image = Resources.Check_White_10x10;
                        if (point == "10")
                            image = Resources.Check_p0_10x101;
                        if (point == "11")
                            image = Resources.Check_p_10x101;
                        if (point == "00")
                        {
                            cell = new Label()
                            {
                                PaintType = Label.PaintTypes.Colored,
                                BackColor = Color.White,
                                Dock = DockStyle.Fill,
                                Text = ""
                            };
                        }
                        else
                        {
                            cell = new PictureBox
                            {
                                Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                          | AnchorStyles.Left),
                                Image = image,
                                ImageLocation = "",
                                InitialImage = null,
                                Location = new Point(47, 10),
                                Margin = new Padding(4),
                                Name = "pictureBox1",
                                Size = new Size(10, 10),
                                TabIndex = 0,
                                TabStop = false,

                                AutoSize = true,
                                BackColor = Color.White,
                                Dock = DockStyle.Fill
                            };
                        }

                    }

                    // `j++` moves to the next column, so the seven values fill columns 0–6 of the
                    // current row.
                    tableLayoutPanel1.Controls.Add(cell, j++, row);
                }

                // Each data row gets an AutoSize style so its height fits its cells.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                row++;
            }

            tableLayoutPanel1.ResumeLayout(true);
            Invalidate();
        }
    }
}
