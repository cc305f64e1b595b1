/*
 * Prints a grid of acoustic reflex results, one cell per stimulus row and level column, by laying
 * out charts or labels and painting them straight onto a supplied Graphics rather than keeping
 * them as live child controls. Callers set the display flags and the level, output and stimulus
 * lists, then call InitMatrix. InitMatrix builds per-cell charts holding a reflex curve, a
 * stimulus curve, a dotted zero line and, optionally, a mean-value text curve, and records those
 * curves in matrices keyed by row and column. UpdateReflexCurves later takes the ear's matrix data
 * from a ReflexTestData, swaps in the curve point lists, rebuilds axes per probe tone and colours
 * cells where a reflex was detected. DrawMatrix sizes the cells from the control size and paints
 * the grid, row and column labels, gridlines and title.
 */
namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    #region USING

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    using ZALNERO.Titan;
    using ZALNERO.Titan.Suite.Impedance;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
    using ZALNERO.Titan.Suite.Impedance.ImpTestData;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    #endregion

    public class PrintReflexMatrixControl : ReflexTable.PrintReflexControl
    {
        /// <summary>
        /// Grid of charts, one per cell; its row and column counts drive every layout, init and
        /// drawing loop in this control.
        /// </summary>
        private GraphMatrix GraphMatrix;

        /// <summary>
        /// Background for cells whose reflex was detected; fixed to a light green in the
        /// constructor.
        /// </summary>
        private readonly System.Drawing.Color PassColor;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Bottom-left corner cell under the stimulus column, holding the DbHL resource text;
        /// restyled and drawn again on every DrawMatrix.
        /// </summary>
        private readonly ZenveNo.UI.Label lastCornerLabel = new ZenveNo.UI.Label();
        /// <summary>
        /// One label per entry of levelList, drawn along the bottom as column headings; DrawMatrix
        /// measures the first one, so this list needs at least one entry before drawing.
        /// </summary>
        private readonly List<ZenveNo.UI.Label> levelLabelList = new List<ZenveNo.UI.Label>();
        /// <summary>
        /// ReflexLabel per cell, drawn instead of the charts when drawAsGraph is false and updated
        /// with the reflex-detected state.
        /// </summary>
        private LabelMatrix labelMatrix;
        /// <summary>
        /// Background restored on cells without a detected reflex.
        /// </summary>
        private readonly Color GraphColor = Color.White;
        /// <summary>
        /// Selects the narrower Y scale in InitGraph and ChangeGraphDisplayMode, for example 0.15
        /// instead of 0.25 for the F226 probe tone.
        /// </summary>
        private bool displayAs_0_15;
        /// <summary>
        /// Read in InitMatrix: textCurveMatrix is created only when this is true, and without that
        /// matrix no mean text curves are added to the charts.
        /// </summary>
        private bool showMeanNumberOnGraph;
        /// <summary>
        /// When false the Y axis lies mostly below zero with sign-mirrored labels; when true it
        /// runs upward from -0.05.
        /// </summary>
        private bool displayPositive = true;

        /// <summary>
        /// Chooses, at draw time only, between rendering the charts and drawing the per-cell
        /// labels.
        /// </summary>
        private bool drawAsGraph = true;
        /// <summary>
        /// Level values used as column headings; SetLevelList replaces this reference with the
        /// caller's list.
        /// </summary>
        private List<int> levelList = new List<int>();

        /// <summary>
        /// Output per stimulus row, matched by index to stimulusEnumList; rows past its end get a
        /// label with no text.
        /// </summary>
        List<Titan.Suite.Impedance.Enums.Output> outputList;
        /// <summary>
        /// Parallel by index with the two format lists below and with stimulusEnumList; at draw
        /// time each label's text is replaced by one of the two formats.
        /// </summary>
        private readonly List<ZenveNo.UI.Label> StimulusLabelList = new List<ZenveNo.UI.Label>();
        private readonly List<string> StimulusLabelListNormalFormat = new List<string>();
        private readonly List<string> StimulusLabelListSmallFormat = new List<string>();


        /// <summary>
        /// Mean-value text curve per cell; stays null unless ShowMeanNumberOnGraph was true when
        /// InitMatrix ran.
        /// </summary>
        private TextCurveMatrix textCurveMatrix;
        /// <summary>
        /// Main reflex line curve per cell, whose DataList is replaced on each UpdateReflexCurves.
        /// </summary>
        private CurveMatrix reflexMatrix;
        /// <summary>
        /// Black stimulus curve per cell, sharing the reflex curve's axes.
        /// </summary>
        private CurveMatrix stimulusMatrix;
        /// <summary>
        /// Stimulus per row; InitStimulusLabelList walks it to build the row labels.
        /// </summary>
        List<Stimulus> stimulusEnumList = new List<Stimulus>();

        public PrintReflexMatrixControl()
        {
            InitializeComponent();
            // Double-buffered user painting with transparent background support, so printed output
            // is composed off screen without flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.PassColor = Color.FromArgb(192, 235, 192);
        }

        /// <summary>
        /// Read only inside DrawMatrix, so it can change between prints without rebuilding the
        /// matrix.
        /// </summary>
        public bool DrawAsGraph
        {
            get { return drawAsGraph; }
            set { drawAsGraph = value; }
        }

        /// <summary>
        /// Read when charts are built and whenever a cell's axes are rebuilt; a later change shows
        /// on the next InitMatrix or on cells whose axes UpdateReflexCurves rebuilds.
        /// </summary>
        public bool DisplayAs_0_15
        {
            get { return displayAs_0_15; }
            set { displayAs_0_15 = value; }
        }

        /// <summary>
        /// Must be set before InitMatrix, which decides from it whether to create textCurveMatrix;
        /// UpdateReflexCurves also checks it before writing mean values.
        /// </summary>
        public bool ShowMeanNumberOnGraph
        {
            get { return showMeanNumberOnGraph; }
            set { showMeanNumberOnGraph = value; }
        }


        /// <summary>
        /// Defaults to true; it follows the same timing as DisplayAs_0_15, since both are read in
        /// InitGraph and ChangeGraphDisplayMode.
        /// </summary>
        public bool DisplayPositive
        {
            get { return displayPositive; }
            set { displayPositive = value; }
        }

        /// <summary>
        /// Builds fresh cell matrices of the given size and configures every chart and label. Zero
        /// rows or columns are accepted and give empty matrices, which DrawMatrix then skips. A
        /// negative count leaves every existing matrix unchanged. The display flags, EarSide and
        /// the level labels are read now, so set them first.
        /// </summary>
        public void InitMatrix(int row, int column)
        {
            if ((0 <= row) && (0 <= column))
            {
                GraphMatrix = new GraphMatrix(row, column);
                this.labelMatrix = new LabelMatrix(row, column);

                this.reflexMatrix = new CurveMatrix(row, column);
                this.stimulusMatrix = new CurveMatrix(row, column);

                // This is the only place text curves are enabled, so toggling
                // ShowMeanNumberOnGraph later has no effect until InitMatrix runs again.
                if (this.showMeanNumberOnGraph)
                {
                    this.textCurveMatrix = new TextCurveMatrix(row, column);
                }

                // Charts first, then labels; both loops take their size from GraphMatrix, which
                // matches labelMatrix because both were just created with the same counts.
                InitGraphControl();
                InitNumberLabelControl();
            }
        }
        
        /// <summary>
        /// Calls InitGraph for each cell; GraphMatrix, reflexMatrix and stimulusMatrix must already
        /// exist, so this depends on InitMatrix having created them.
        /// </summary>
        public void InitGraphControl()
        {

            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    InitGraph(ro, co);
                }
            }
        }

        /// <summary>
        /// Each label takes its text from levelLabelList by column, so SetLevelList should run
        /// before this.
        /// </summary>
        public void InitNumberLabelControl()
        {
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    InitLabel(ro, co);
                }
            }
        }

        /// <summary>
        /// Lays out and paints the whole matrix into dc, offset by location and sized to rect.
        /// Child controls are cleared, and charts are positioned but never added, so all output
        /// goes through dc alone. Returns with nothing drawn when the control is disposed, when the
        /// matrix is missing or empty, or when cells would be under 5 pixels.
        /// </summary>
        public void DrawMatrix(Graphics dc, Rectangle rect, Point location)
        {
            if (IsDisposed)
            {
                return;
            }

            // totalHeight starts 18 pixels below location to leave a strip for the title, which is
            // drawn at location.Y + 2 with a height of 15.
            int totalWidh = location.X;
            int totalHeight = location.Y + 18;

            // Size must match rect before layout, because CalculateGraphWidhHeight reads Size and
            // ClientRectangle.
            Size = new Size(rect.Size.Width, rect.Height);
            Controls.Clear();

            // The title is built before the emptiness check; when no ear side is chosen, its
            // wording depends on the Size.Width set just above.
            string title = GetReflexControlTitle();
            if ((GraphMatrix == null) || (GraphMatrix.GetNumberOfColumns() <= 0) || (GraphMatrix.GetNumberOfRows() <= 0))
            {
                return;
            }

            // Level row height: 5 percent of the height if that exceeds the measured text height
            // plus 9, otherwise the text height plus 10. For example, height 400 gives 20; with
            // 13-pixel text, 20 is not over 22, so 23 is used. At height 600, 30 exceeds 22 and is
            // used.
            Size levelLabelSize = TextRenderer.MeasureText(this.levelLabelList[0].Text, this.levelLabelList[0].Font);
            int levelLabelDefaultHeight = (this.Size.Height * 5 / 100 > levelLabelSize.Height + 9) ? (this.Size.Height * 5 / 100) : (levelLabelSize.Height + 10);
            // The stimulus column is the level row height plus 20, with a floor of 50: a row
            // height of 23 gives 43, which is raised to 50.
            int stimulusLabelDefaultWidth = levelLabelDefaultHeight + 20;
            if (stimulusLabelDefaultWidth < 50)
                stimulusLabelDefaultWidth = 50;

            int graphWidh = 0;
            int graphHeight = 0;

            // The final 20 is the title strip kept free when fitting cells vertically.
            CalculateGraphWidhHeight(stimulusLabelDefaultWidth, levelLabelDefaultHeight, ref graphWidh, ref graphHeight, 20);
            if ((graphHeight < 5) || (graphWidh < 5))  // no internal curve space
            {
                return;
            }

            // Axes are shown only when a cell is taller than ten text lines; with 13-pixel text a
            // cell must exceed 130 pixels.
            bool showCoordinateSystems = false;
            if (levelLabelSize.Height * 10 < graphHeight)
            {
                showCoordinateSystems = true;
            }

            // Half of the leftover width, which centres the grid horizontally. For example, rect
            // width 700, a 50-pixel stimulus column and four 162-pixel cells give (700 - 698) / 2
            // = 1. A grid wider than rect gives a negative border.
            int border = (rect.Width - (stimulusLabelDefaultWidth + (graphWidh * GraphMatrix.GetNumberOfColumns()))) / 2;
            totalWidh += border;

            // The first cell starts right of the stimulus column and 2 pixels below the top. Each
            // cell is drawn 2 pixels smaller than its slot so the gridlines stay visible.
            Point curveCanvasLocationPoint = new Point(totalWidh + stimulusLabelDefaultWidth, totalHeight + 2);
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    GraphMatrix.GetGraphControl(ro, co).Location = curveCanvasLocationPoint;
                    GraphMatrix.GetGraphControl(ro, co).Size = new Size(graphWidh - 2, graphHeight - 2);
                    GraphMatrix.GetGraphControl(ro, co).ShowCoordinateSystems = showCoordinateSystems;

                    // Graph mode: each chart is refreshed, then rendered for print into its own
                    // rectangle on dc.
                    if (this.drawAsGraph)
                    {
                        ZenveNo.IaGraph.Chart chart = GraphMatrix.GetGraphControl(ro, co);
                        GraphMatrix.GetGraphControl(ro, co).Refresh();
                        chart.RenderForPrint(dc, new Rectangle(chart.Location.X, chart.Location.Y, chart.Size.Width, chart.Size.Height));
                    }
                    else
                    {
                        // Label mode: the label is drawn into an off-screen bitmap of the cell
                        // size, and that image is then drawn at the cell position.
                        ReflexLabel label = this.labelMatrix.GetLabelControl(ro, co);

                        label.Location = curveCanvasLocationPoint;
                        label.Size = new Size(graphWidh - 2, graphHeight - 2);

                        Bitmap labelBitmap = new Bitmap(graphWidh - 2, graphHeight - 2);
                        label.DrawToBitmap(labelBitmap, new Rectangle(0, 0, graphWidh - 2, graphHeight - 2));
                        dc.DrawImage(labelBitmap, new RectangleF(label.Location.X, label.Location.Y, label.Size.Width, label.Size.Height));
                    }

                    curveCanvasLocationPoint.X = curveCanvasLocationPoint.X + graphWidh;
                }

                // Horizontal line under each row, spanning the stimulus column and all cells.
                dc.DrawLine(Pens.LightGray, new Point(totalWidh, totalHeight + graphHeight + graphHeight * ro), 
                                                 new Point(totalWidh + (stimulusLabelDefaultWidth + (graphWidh * GraphMatrix.GetNumberOfColumns())), totalHeight + graphHeight + graphHeight * ro));

                // Back to the first cell column, one row down.
                curveCanvasLocationPoint.X = totalWidh + stimulusLabelDefaultWidth;
                curveCanvasLocationPoint.Y = curveCanvasLocationPoint.Y + graphHeight;
            }

            // Vertical line at the right edge of each cell column.
            for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
            {
                dc.DrawLine(Pens.LightGray, new Point(totalWidh + stimulusLabelDefaultWidth + graphWidh + (graphWidh * co), totalHeight),
                                                 new Point(totalWidh + stimulusLabelDefaultWidth + graphWidh + (graphWidh * co), totalHeight + graphHeight * GraphMatrix.GetNumberOfRows()));
            }

            // Left border, the divider right of the stimulus column, and the top line; together
            // with the row and column lines they close the grid.
            dc.DrawLine(Pens.LightGray, new Point(totalWidh - 1, totalHeight), new Point(totalWidh - 1 , totalHeight + graphHeight * GraphMatrix.GetNumberOfRows()));
            dc.DrawLine(Pens.LightGray, new Point(totalWidh + stimulusLabelDefaultWidth, totalHeight), new Point(totalWidh + stimulusLabelDefaultWidth, totalHeight + graphHeight * GraphMatrix.GetNumberOfRows()));
            dc.DrawLine(Pens.LightGray, new Point(totalWidh, totalHeight), new Point(totalWidh + stimulusLabelDefaultWidth +(graphWidh* GraphMatrix.GetNumberOfColumns()), totalHeight));

            // One stimulus label per row in the left column, each as tall as a cell row.
            for (int r = 0; r < StimulusLabelList.Count; r++)
            {
                int py = totalHeight + r * graphHeight;
                int px = totalWidh + 2;
 
                ZenveNo.UI.Label label = StimulusLabelList[r];
                label.Location = new Point(px, py + 2);
                label.Size = new Size(stimulusLabelDefaultWidth - 3, graphHeight - 3);
                // Cells under 400 pixels tall use the short form built with the small output text;
                // taller cells use the full form. Both are trimmed, which drops the leading space
                // of most short forms.
                if (graphHeight < 400)
                {
                    StimulusLabelList[r].Text = StimulusLabelListSmallFormat[r].Trim();
                }
                else
                {
                    label.Text = StimulusLabelListNormalFormat[r].Trim();
                }

                ZenveNo.UI.Shapes.DrawText(dc, new Rectangle(label.Location, label.Size),
                      label.Text, label.Font, ((System.Windows.Forms.Label)label).TextAlign, Color.Black, System.Drawing.Text.HotkeyPrefix.Show, true);
            }

            // Level labels run along the bottom, one per column slot starting after the stimulus
            // column; their count comes from levelList, not from the matrix column count.
            for (int r = 0; r < this.levelLabelList.Count; r++)
            {

                int py = totalHeight + this.GraphMatrix.GetNumberOfRows() * graphHeight;
                int px = totalWidh + stimulusLabelDefaultWidth + r * graphWidh;
                ZenveNo.UI.Label vcLabel = this.levelLabelList[r];
                vcLabel.Location = new Point(px, py + 2);
                vcLabel.Size = new Size(graphWidh - 3, levelLabelDefaultHeight - 3);
                vcLabel.TextAlign = ContentAlignment.MiddleCenter;
                ZenveNo.UI.Shapes.DrawText(dc, new Rectangle(vcLabel.Location, vcLabel.Size),
                      vcLabel.Text, vcLabel.Font, vcLabel.TextAlign, vcLabel.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
            }

            // Corner cell under the stimulus column, in the level label row; its background and
            // flat style are set, but only its text is drawn to dc.
            lastCornerLabel.Location = new Point(totalWidh + 3, totalHeight + (graphHeight * StimulusLabelList.Count + 2));
            lastCornerLabel.Size = new Size(stimulusLabelDefaultWidth - 3, levelLabelDefaultHeight - 3);
            lastCornerLabel.BackColor = ZenveNo.UI.Colors.GreenLight;
            lastCornerLabel.TabStop = false;
            lastCornerLabel.Font = ZenveNo.UI.Fonts.Normal;
            lastCornerLabel.Text = Properties.Resources.DbHL;
            lastCornerLabel.FlatStyle = FlatStyle.Flat;
            ZenveNo.UI.Shapes.DrawText(dc, new Rectangle(lastCornerLabel.Location, lastCornerLabel.Size),
                      lastCornerLabel.Text, lastCornerLabel.Font, lastCornerLabel.TextAlign, lastCornerLabel.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);


            // The title is centred over the grid width (stimulus column plus all cells), measured
            // in the Header5 font; the draw rectangle is as wide as the control and 15 pixels
            // high.
            Size titleSize = TextRenderer.MeasureText(title, ZenveNo.UI.Fonts.Header5);
            int titleX = (stimulusLabelDefaultWidth + (graphWidh * GraphMatrix.GetNumberOfColumns()) - titleSize.Width) / 2;

            // Both ear sides draw the title at the same position and in the same style.
            if (this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
            {
                ZenveNo.UI.Shapes.DrawText(dc, new Rectangle(totalWidh + 3 + titleX, location.Y + 2, this.Size.Width, 15), title, ZenveNo.UI.Fonts.Header5,
                    ContentAlignment.TopLeft, Color.Black, System.Drawing.Text.HotkeyPrefix.Show, true);
            }
            else
            {
                ZenveNo.UI.Shapes.DrawText(dc, new Rectangle(totalWidh + 3 + titleX, location.Y + 2, this.Size.Width, 15), title, ZenveNo.UI.Fonts.Header5,
                    ContentAlignment.TopLeft, Color.Black, System.Drawing.Text.HotkeyPrefix.Show, true);
            }
        }

        /// <summary>
        /// Sets cell width and height, aiming at a 2:1 width-to-height shape. With more rows than
        /// columns it first tries height-limited cells and switches to width-limited cells if the
        /// grid would be too wide. Otherwise it starts from the width per column and caps the
        /// height if the rows would not fit. Example: a 700x400 client area, 2 rows, 4 columns,
        /// stimulus width 50, level height 23 and title 20 give width (700-50)/4 = 162; 81 x 2 =
        /// 162 fits in 377, so cells are 162 by 81.
        /// </summary>
        private void CalculateGraphWidhHeight(int stimulusLabelWidth, int levelLabelHight, ref int graphWidh, ref int graphHeight, int graphTitleHeight)
        {
            if (GraphMatrix.GetNumberOfRows() > GraphMatrix.GetNumberOfColumns())
            {

                // Height left after the level row and title, shared among the rows; for example, 5
                // rows in 400 with 23 and 20 reserved gives 357 / 5 = 71.
                int curveFrameHeight = (Size.Height - levelLabelHight - graphTitleHeight) / GraphMatrix.GetNumberOfRows();
                // Twice that height per column, here 142 pixels, must fit beside the stimulus
                // column.
                if (((curveFrameHeight * 2) * GraphMatrix.GetNumberOfColumns()) <= ClientRectangle.Width - stimulusLabelWidth)
                {
                    graphWidh = (curveFrameHeight * 2);
                    // The same value as curveFrameHeight, so the cells keep the 2:1 shape.
                    graphHeight = (Size.Height - graphTitleHeight - levelLabelHight) / GraphMatrix.GetNumberOfRows();

                }
                else
                {
                    // Too wide: the width is split across the columns and the height halved, so
                    // the grid height shrinks instead.
                    graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                    graphHeight = graphWidh / 2;
                }
            }
            else
            {
                // Matrix Col > Matrix Row
                int stimulusWidh = (ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                // Rows at half the column width are checked against the height minus only the
                // level row; the fallback below also subtracts the title strip and can give up the
                // 2:1 shape.
                if (((stimulusWidh / 2) * GraphMatrix.GetNumberOfRows()) <= (Size.Height - levelLabelHight))
                {
                    graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                    graphHeight = graphWidh / 2;
                }
                else
                {
                    graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                    graphHeight = (Size.Height - levelLabelHight - graphTitleHeight) / GraphMatrix.GetNumberOfRows();
                }
            }
        }


        /// <summary>
        /// Rebuilds the level labels from levelList. Each label's Text is the level number and its
        /// Tag is the column index as a string; DrawMatrix later sets the real location and size.
        /// </summary>
        private void InitLevelLabelList()
        {
            this.levelLabelList.Clear();
            for (int ro = 0; ro < this.levelList.Count; ro++)
            {
                ZenveNo.UI.Label numberlabel = new ZenveNo.UI.Label();
                numberlabel.AutoSize = true;
                numberlabel.Location = new System.Drawing.Point(0, 0);
                numberlabel.Name = "Label";
                numberlabel.Size = new System.Drawing.Size(29, 13);
                numberlabel.Text = this.levelList[ro].ToString();
                numberlabel.TabStop = false;
                numberlabel.Tag = ro.ToString();
                this.levelLabelList.Add(numberlabel);
            }
        }

        /// <summary>
        /// Stores the caller's list itself and rebuilds the level labels at once; later edits to
        /// that list only show after this runs again. Call it before InitMatrix so the cell labels
        /// get level text.
        /// </summary>
        public void SetLevelList(List<int> list)
        {
            this.levelList = list;
            this.InitLevelLabelList();
        }

        /// <summary>
        /// Only stores the list; it must be set before SetStimulusEnumList, which reads its Count.
        /// </summary>
        public void SetOutputList(List<Titan.Suite.Impedance.Enums.Output> list)
        {
            this.outputList = list;
        }

      
        /// <summary>
        /// Stores the list and rebuilds the row labels at once, using the current outputList.
        /// </summary>
        public void SetStimulusEnumList(List<Stimulus> list)
        {
            this.stimulusEnumList = list;
            this.InitStimulusLabelList();
        }

        /// <summary>
        /// Builds one label per stimulus plus two text forms. The normal form is the stimulus text
        /// plus the Ipsi or Contra resource; the small form is the stimulus text plus the output's
        /// small-format text. Ipsi rows use the Ipsi texts, and every other output is labelled
        /// Contra. A row at or past outputList.Count still gets a label, but with no text and no
        /// format strings.
        /// </summary>
        private void InitStimulusLabelList()
        {
            StimulusLabelList.Clear();
            StimulusLabelListSmallFormat.Clear();
            StimulusLabelListNormalFormat.Clear();
            for (int ro = 0; ro < stimulusEnumList.Count; ro++)
            {
                ZenveNo.UI.Label numberlabel = new ZenveNo.UI.Label();
                numberlabel.AutoSize = false;
                numberlabel.Location = new System.Drawing.Point(0, 0);
                numberlabel.Name = "numberLabel1";
                numberlabel.Size = new System.Drawing.Size(29, 13);

                if (ro < outputList.Count)
                {
                    string l;
                    // Ipsi rows: the small form starts with a space, which DrawMatrix trims.
                    if (outputList[ro] == Titan.Suite.Impedance.Enums.Output.Ipsi)
                    {
                        l = " " + Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) +" " + Titan.Suite.Impedance.ImpSettingsData.OutputDictionary.GetOutputTextAsSmallFormat(Titan.Suite.Impedance.Enums.Output.Ipsi);
                        numberlabel.Text = Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " + Properties.Resources.Ipsi;
                        StimulusLabelListNormalFormat.Add(Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " + Properties.Resources.Ipsi);
                        StimulusLabelListSmallFormat.Add(l);
                    }
                    else if (stimulusEnumList[ro] == ZALNERO.Titan.Suite.Impedance.Enums.Stimulus.BroadBandNoise)
                    {
                        l = RemoveAllEmptySpace(" " + 
                                               Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro])) + 
                                               " " + Titan.Suite.Impedance.ImpSettingsData.OutputDictionary.GetOutputTextAsSmallFormat(Titan.Suite.Impedance.Enums.Output.Contra);
                        numberlabel.Text = Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " + Properties.Resources.Contra;
                        StimulusLabelListNormalFormat.Add(Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " + Properties.Resources.Contra);
                        StimulusLabelListSmallFormat.Add(l);
                    }
                    else
                    {
                        l = " " + Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " +
                                Titan.Suite.Impedance.ImpSettingsData.OutputDictionary.GetOutputTextAsSmallFormat(Titan.Suite.Impedance.Enums.Output.Contra);
                        numberlabel.Text = Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " + Properties.Resources.Contra;
                        StimulusLabelListNormalFormat.Add(Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[ro]) + " " + Properties.Resources.Contra);
                        StimulusLabelListSmallFormat.Add(l);
                    }
                  
                }
                // Tag holds the row index as text.
                numberlabel.Tag = ro.ToString();
                numberlabel.TextAlign = ContentAlignment.TopLeft;
                numberlabel.TabStop = false;
                StimulusLabelList.Add(numberlabel);
            }
        }

        /// <summary>
        /// Returns the string with every space character dropped; tabs and other whitespace stay.
        /// For example, ' A B ' becomes 'AB', and an empty string returns empty.
        /// </summary>
        private static string RemoveAllEmptySpace(string str)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != ' ')
                    sb.Append(str[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets up one cell's chart: a reflex line curve with its own coordinate system, an
        /// optional mean text curve, a black stimulus curve and a dotted zero line. The last three
        /// share the reflex curve's axes, so they scale together. The reflex, text and stimulus
        /// curves are registered in their matrices for later updates; the zero line is not, so it
        /// stays fixed. The Y range depends on displayPositive and displayAs_0_15 as they are at
        /// this moment.
        /// </summary>
        private void InitGraph(int ro, int co)
        {
            ZenveNo.IaGraph.Chart graph = this.GraphMatrix.GetGraphControl(ro, co);

            graph.BorderStyle = System.Windows.Forms.BorderStyle.None;
            graph.AutoSize = false;
            graph.BackColor = System.Drawing.Color.White;
            // Placeholder location and size; DrawMatrix sets the real ones on each print.
            graph.Location = new System.Drawing.Point(3, 0);
            graph.Name = "";
            graph.Size = new System.Drawing.Size(35, 13);
            graph.TabIndex = 0;

            // Tag is 'row,column'; for example, the cell at row 1, column 2 gets '1,2'.
            string tag = ro.ToString() + "," + co.ToString();
            graph.Tag = tag;
            graph.Margin = new System.Windows.Forms.Padding(0);

            graph.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            ZenveNo.IaGraph.LineCurve c = graph.NewCurve<ZenveNo.IaGraph.LineCurve>();
            graph.AddCurve(c);

            c.CoordinateSystem = graph.NewCoordinateSystem();
            c.CoordinateSystem.XAxis.ClearLabels();
            // X runs from 0 to 1500 and is labelled 0 to 1.5 with the Sec resource, so every 1000
            // units read as 1 on the label.
            c.CoordinateSystem.XAxis.Min = 0;
            c.CoordinateSystem.XAxis.Max = 1500;
            c.CoordinateSystem.XAxis.LabelFormat = "0.0";

            c.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            c.CoordinateSystem.XAxis.AddCustomLabel(750, "0.75");
            c.CoordinateSystem.XAxis.AddCustomLabel(1500, "1.5" + Properties.Resources.Sec);

            // Negative display: the range lies mostly below zero, with Max 0.05 and Min -0.15 or
            // -0.25. Positive display: Min -0.05 and Max 0.15 or 0.25, with the X axis floated at
            // -0.05.
            if (this.displayPositive == false)
            {
                if (this.displayAs_0_15)
                {
                    c.CoordinateSystem.YAxis.Min = -.15;
                    c.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    c.CoordinateSystem.YAxis.AddCustomLabel(-.15, "-0.15");
                }
                else
                {
                    c.CoordinateSystem.YAxis.Min = -0.25;
                    c.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    c.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "-0.25");
                }

                c.CoordinateSystem.YAxis.Max = 0.05;
            }
            else
            {
                c.CoordinateSystem.XAxis.FloatingAxisLocation = -.05;
                c.CoordinateSystem.YAxis.Min = -.05;
                if (this.displayAs_0_15)
                {
                    c.CoordinateSystem.YAxis.Max = .15;
                    c.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    c.CoordinateSystem.YAxis.AddCustomLabel(0.15, "0.15");
                }
                else
                {
                    c.CoordinateSystem.YAxis.Max = 0.25;
                    c.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    c.CoordinateSystem.YAxis.AddCustomLabel(0.25, "0.25");
                }
            }

            c.CoordinateSystem.YAxis.AxisPlacement = ZenveNo.IaGraph.Placement.Left;
            c.CoordinateSystem.YAxis.LabelFormat = "0.00";
            // Blue for the left ear and red for any other side, matching the colour
            // UpdateReflexCurves applies.
            c.Color = this.EarSide == EarSide.Left ? System.Drawing.Color.Blue : System.Drawing.Color.Red;

            reflexMatrix.AddCurve(c, ro, co);

            // Starts as an empty list; UpdateReflexCurves replaces it with the measured points.
            List<XYPoint> reflexPoints = new List<XYPoint>();
            c.DataList = reflexPoints;

            // Text curves need both the flag and the matrix that InitMatrix creates when the flag
            // was set.
            if (this.ShowMeanNumberOnGraph && this.textCurveMatrix != null)
            {
                ZenveNo.IaGraph.TextCurve textCurve = graph.NewCurve<ZenveNo.IaGraph.TextCurve>();
                // Placeholder text; UpdateReflexCurves overwrites entry 0 with the mean value.
                textCurve.TextLabels.Add(" ");
                textCurve.Font = ZenveNo.UI.Fonts.Normal;
                textCurve.CoordinateSystem = graph.NewCoordinateSystem();
                textCurve.CoordinateSystem.XAxis = c.CoordinateSystem.XAxis;
                textCurve.CoordinateSystem.YAxis = c.CoordinateSystem.YAxis;
                // The text sits at x 1150, inset from the top in positive mode or from the bottom
                // in negative mode: 0.04 on the 0.15 scale and 0.07 on the 0.25 scale. For
                // example, positive with Max 0.25 places it at 0.18; negative with Min -0.15
                // places it at -0.11.
                if (this.displayPositive == true)
                {
                    if (this.displayAs_0_15)
                    {
                        textCurve.DataList.Add(new XYPoint(1150, c.CoordinateSystem.YAxis.Max - 0.04));
                    }
                    else
                    {
                        textCurve.DataList.Add(new XYPoint(1150, c.CoordinateSystem.YAxis.Max - 0.07));
                    }

                }
                else
                {
                    if (this.displayAs_0_15)
                    {
                        textCurve.DataList.Add(new XYPoint(1150, c.CoordinateSystem.YAxis.Min + 0.04));
                    }
                    else
                    {
                        textCurve.DataList.Add(new XYPoint(1150, c.CoordinateSystem.YAxis.Min + 0.07));
                    }

                }

                textCurve.TextBoxStyle = ZenveNo.IaGraph.TextBoxStyle.Frame;

                this.textCurveMatrix.AddCurve(textCurve, ro, co);

                graph.AddCurve(textCurve);
            }

            // The stimulus curve shares the reflex axes; its points arrive through stimulusMatrix
            // in UpdateReflexCurves.
            ZenveNo.IaGraph.LineCurve stimulusCurve = graph.NewCurve<ZenveNo.IaGraph.LineCurve>();
            stimulusCurve.CoordinateSystem = graph.NewCoordinateSystem();
            stimulusCurve.CoordinateSystem.XAxis = c.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = c.CoordinateSystem.YAxis;
            stimulusCurve.Color = System.Drawing.Color.Black;
            stimulusCurve.LineWidth = 2f;
            this.stimulusMatrix.AddCurve(stimulusCurve, ro, co);
            graph.AddCurve(stimulusCurve);

            // Dotted gray line at y 0 across the full X range, serving as a fixed baseline.
            ZenveNo.IaGraph.LineCurve zeroLineCurve = graph.NewCurve<ZenveNo.IaGraph.LineCurve>();
            zeroLineCurve.CoordinateSystem = graph.NewCoordinateSystem();
            zeroLineCurve.CoordinateSystem.XAxis = c.CoordinateSystem.XAxis;
            zeroLineCurve.CoordinateSystem.YAxis = c.CoordinateSystem.YAxis;
            zeroLineCurve.Color = System.Drawing.Color.Gray;
            zeroLineCurve.LineStyle = ZenveNo.IaGraph.LineStyle.Dotted;
            zeroLineCurve.LineWidth = 1f;
            graph.AddCurve(zeroLineCurve);
            List<XYPoint> zeroLinePoints = new List<XYPoint>();
            zeroLinePoints.Add(new XYPoint(0, 0));
            zeroLinePoints.Add(new XYPoint(1500, 0));
            zeroLineCurve.DataList = zeroLinePoints;

            // Axes start hidden; DrawMatrix turns them on when cells are tall enough.
            graph.ShowCoordinateSystems = false;
            graph.TitleText = "";
            graph.TabIndex = ro * co + co;
        }
        /// <summary>
        /// Sets up the ReflexLabel for one cell, tagged 'row,column'. Its text is the level of its
        /// column when levelLabelList has that many entries; otherwise the text is left as it was.
        /// </summary>
        private void InitLabel(int ro, int co)
        {
            ZenveNo.UI.Label numberlabel = this.labelMatrix.GetLabelControl(ro, co);
            numberlabel.AutoSize = false;
            numberlabel.Location = new System.Drawing.Point(42, 95);
            numberlabel.Name = "rowLabel";
            numberlabel.Size = new System.Drawing.Size(34, 13);
            string tag = ro.ToString() + "," + co.ToString();
            numberlabel.Tag = tag;
            numberlabel.TabIndex = ro * co + co;
            numberlabel.TabStop = true;
            if ((0 <= co) && (co < this.levelLabelList.Count))
            {
                numberlabel.Text = this.levelLabelList[co].Text;
            }
            numberlabel.TextAlign = ContentAlignment.MiddleCenter;
            numberlabel.Enabled = true;
            numberlabel.Visible = true;
            numberlabel.BackColor = System.Drawing.Color.White;
            numberlabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        /// <summary>
        /// Pushes the current ear's results from testData into the cells: reflex and stimulus
        /// points, axis setup per probe tone, mean values and reflex-detected marks. If the data's
        /// row count or first-row column count differs from the matrices, the method returns at
        /// once; a mismatch in the curve part also skips the detected-mark part below. Before
        /// InitMatrix the curve and label parts are skipped.
        /// </summary>
        public void UpdateReflexCurves(ReflexTestData testData)
        {

            Color earColor;
            if (this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
            {
                earColor = Color.Blue;
            }
            else
            {
                earColor = Color.Red;
            }

            ReflexTestData rxData = testData;
            // Reflex point lists per row and column, already shaped for the chosen positive or
            // negative display.
            List<List<XYPointList>> reflexMatrixDataList = rxData.GetReflexMatrixData(this.EarSide).GetMatrixDataList(this.EarSide,
                                                                                               this.displayPositive);

            this.SetPressureLevel(rxData);
            List<List<XYPointList>> stimulusMatrixDataList = rxData.GetReflexMatrixData(this.EarSide).GetMatrixStimulusDataList(this.EarSide);

            List<List<ReflexLabalMode>> reflexDetectedMatrix = rxData.GetReflexMatrixData(this.EarSide).GetReflexDetectedMatrix(this.EarSide);
           
            if ((reflexMatrixDataList != null) && (reflexMatrix != null))
            {
                // Checks only the row count and the first row's column count; later rows are
                // indexed as if they were as wide.
                if (reflexMatrixDataList.Count != this.reflexMatrix.GetNumberOfRows())
                {
                    return;
                }

                if (reflexMatrixDataList[0].Count != this.reflexMatrix.GetNumberOfColumns())
                {
                    return;
                }

                for (int ro = 0; ro < reflexMatrixDataList.Count; ro++)
                {
                    for (int co = 0; co < reflexMatrixDataList[0].Count; co++)
                    {
                      

                        // Each cell's last data line sets ProbeToneFrequency before that cell's
                        // axes are rebuilt, so cells can be scaled for different probe tones;
                        // cells with no data line keep their previous axes.
                        ReflexTestDataLine lastDataLine = (ReflexTestDataLine)rxData.GetReflexMatrixData(EarSide).GetTestData(ro, co).GetLastDataLine();
                        if (lastDataLine != null)
                        {
                            this.ProbeToneFrequency = lastDataLine.ProbeToneFrequency;   // For Y Axis display Reflex Graph to Int (proper Y axis display)
                            ChangeGraphDisplayMode(this.GraphMatrix.GetGraphControl(ro, co), (ZenveNo.IaGraph.LineCurve)this.reflexMatrix.GetCurve(ro, co),
                                    (ZenveNo.IaGraph.LineCurve)this.stimulusMatrix.GetCurve(ro, co));
                        }

                        this.reflexMatrix.GetCurve(ro, co).Color = earColor;
                        // Replaces the list reference, so the chart draws the test data's own
                        // point list.
                        this.reflexMatrix.GetCurve(ro, co).DataList = reflexMatrixDataList[ro][co].PointList;
                   

                        // Stimulus points are applied only when the data provides them and the
                        // cell has a stimulus curve.
                        if (stimulusMatrixDataList != null)
                        {
                            if (this.stimulusMatrix.GetCurve(ro, co) != null)
                            {
                                this.stimulusMatrix.GetCurve(ro, co).DataList = stimulusMatrixDataList[ro][co].PointList;
                            }
                        }

                        if (this.ShowMeanNumberOnGraph == true && this.textCurveMatrix != null)
                        {
                            ZenveNo.IaGraph.TextCurve textCurve = this.textCurveMatrix.GetCurve(ro, co);
                            // A mean of -1 or NaN means no value, so the previous text stays.
                            // Otherwise the mean is formatted to two decimals in the thread
                            // culture; for example, 0.1234 gives 0.12, or 0,12 where a comma is
                            // the decimal separator.
                            if (textCurve != null &&
                                lastDataLine != null &&
                                lastDataLine.MeanOfArea != -1d &&
                                !double.IsNaN(lastDataLine.MeanOfArea))
                            {
                                IFormatProvider prov = Thread.CurrentThread.CurrentCulture;
                                string meanOfArea = String.Format(prov, @"{0:0.00}", lastDataLine.MeanOfArea);
                                if (0 < textCurve.TextLabels.Count)
                                {
                                    textCurve.TextLabels[0] = meanOfArea;
                                }
                            }
                        }
                    }
                }
            }

            // Detected states go into the labels used in label mode and into the chart backgrounds
            // used in graph mode; the size checks mirror the curve part, this time against
            // labelMatrix.
            if ((reflexDetectedMatrix != null) && (labelMatrix!=null))
            {
                if (reflexDetectedMatrix.Count != this.labelMatrix.GetNumberOfRows())
                {
                    return;
                }

                if (reflexDetectedMatrix[0].Count != this.labelMatrix.GetNumberOfColumns())
                {
                    return;
                }

                for (int ro = 0; ro < reflexDetectedMatrix.Count; ro++)
                {
                    for (int co = 0; co < reflexDetectedMatrix[0].Count; co++)
                    {
                        if(this.labelMatrix.GetLabelControl(ro, co)!=null)
                        {
                           
                            this.labelMatrix.GetLabelControl(ro, co).ReflexLabalMode = reflexDetectedMatrix[ro][co];
                            this.labelMatrix.GetLabelControl(ro, co).Refresh();
                        }
                        
                        // Cells with a detected reflex get the light green PassColor background;
                        // the others get the white GraphColor back.
                        if (reflexDetectedMatrix[ro][co] == Titan.Suite.Impedance.Enums.ReflexLabalMode.reflex)
                        {
                            if (this.GraphMatrix.GetGraphControl(ro,co)!=null)
                            {
                                this.GraphMatrix.GetGraphControl(ro, co).BackColor = PassColor;
                            }
                        }
                        else if (this.GraphMatrix.GetGraphControl(ro, co) != null)
                        {
                            this.GraphMatrix.GetGraphControl(ro, co).BackColor = GraphColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds 'Reflex' plus the ear side. When the side is neither left nor right it uses a
        /// select-ear prompt instead, in a short form when the control is under 150 pixels wide. It
        /// then appends the probe tone frequency and the pressure, each with its Hz or DaPa unit
        /// resource.
        /// </summary>
        protected override string GetReflexControlTitle()
        {
           
            string title;
            if (this.EarSide == EarSide.Left)
            {
                title = Properties.Resources.Reflex + " " + Properties.Resources.Left;
            }
            else if (this.EarSide == EarSide.Right)
            {
                title = Properties.Resources.Reflex + " " + Properties.Resources.Right;
            }
            else
            {
                if (this.Size.Width < 150)
                {
                    title = Properties.Resources.Reflex + " " + Properties.Resources.SelectEarSideSmall;
                }
                else
                {
                    title = Properties.Resources.Reflex + " " + Properties.Resources.SelectEar;
                }
            }

            title += "  " + Properties.Resources.StringProbeToneFreqSmall + ":" + GetFreqProbeToneFrequency() + " " + Properties.Resources.Hz
               + " " + Properties.Resources.PressureTextShort + ":" + GetPressureLevel() + " " + Properties.Resources.DaPa;
            return title;
        }

        /// <summary>
        /// Rebuilds one cell's axes for the current probe tone and display flags. Labels and
        /// gridlines on both axes are cleared before the ranges and labels are set again, so
        /// repeated calls do not stack labels. Does nothing if the chart or the reflex curve is
        /// null; otherwise stimulusCurve is re-bound to the reflex axes and restyled.
        /// </summary>
        private void ChangeGraphDisplayMode(ZenveNo.IaGraph.Chart c, ZenveNo.IaGraph.LineCurve reflexCurve, ZenveNo.IaGraph.LineCurve stimulusCurve)
        {

            if((c!=null) && reflexCurve!=null)
            {
                reflexCurve.CoordinateSystem.YAxis.ClearLabels();
                reflexCurve.CoordinateSystem.XAxis.ClearLabels();

                reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
                reflexCurve.CoordinateSystem.XAxis.ClearGridLines();

                ChangeGraphDisplayMode(reflexCurve);

                reflexCurve.CoordinateSystem.YAxis.AxisPlacement = ZenveNo.IaGraph.Placement.Left;
                reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";

                if (this.EarSide == EarSide.Left)
                {
                    reflexCurve.Color = System.Drawing.Color.Blue;
                }
                else
                {
                    reflexCurve.Color = System.Drawing.Color.Red;
                }

                // Re-linking keeps the stimulus curve on the same scale as the rebuilt reflex
                // axes.
                stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
                stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
                stimulusCurve.Color = System.Drawing.Color.Black;
                stimulusCurve.LineWidth = 2;
            }
        }

        /// <summary>
        /// Sets the reflex Y range, labels and units, plus the X labels and units. F226 uses the
        /// StringMl unit with the tighter range; any other probe tone uses StringMmho with a wider
        /// range. In negative mode the labels are mirrored: the point -0.10 is labelled 0.10 and
        /// 0.05 is labelled -0.05, so a downward deflection reads as a positive value.
        /// </summary>
        private void ChangeGraphDisplayMode(ZenveNo.IaGraph.LineCurve reflexCurve)
        {
            {
                if (this.displayPositive == false)
                {
                    if (this.displayAs_0_15)
                    {
                        // On the 0.15 scale, F226 spans -0.15 to 0.05 in 0.05 steps; other tones
                        // span -0.3 to 0.05 in 0.1 steps.
                        if (this.ProbeToneFrequency == Titan.Suite.Impedance.Enums.ProbeToneFrequency.F226)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;

                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");

                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                        }
                    }
                    else
                    {
                        // On the 0.25 scale, F226 spans -0.25 to 0.05 in 0.05 steps; other tones
                        // span -0.5 to 0.05 in 0.1 steps.
                        if (this.ProbeToneFrequency == Titan.Suite.Impedance.Enums.ProbeToneFrequency.F226)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -.25;
                            reflexCurve.CoordinateSystem.YAxis.Max = .05;
                            reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-.05, "0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = .05;
                            reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.4, "0.40");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.5, "0.50");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                        }

                    }

                    // Restates the 0.05 top that every negative case already set.
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                }
                else
                {
                    // Positive mode: every case starts at -0.05, with the X axis floated at -0.05.
                    reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = -.05;

                    reflexCurve.CoordinateSystem.YAxis.Min = -.05;
                    if (this.displayAs_0_15)
                    {

                        // F226 uses 4 automatic labels up to 0.15; other tones get custom labels
                        // up to 0.3.
                        if (this.ProbeToneFrequency == Titan.Suite.Impedance.Enums.ProbeToneFrequency.F226)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                        }
                    }
                    else
                    {
                        // F226 uses 6 automatic labels up to 0.25; other tones get custom labels
                        // up to 0.5.
                        if (this.ProbeToneFrequency == Titan.Suite.Impedance.Enums.ProbeToneFrequency.F226)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = .25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = .5;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "0.40");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "0.50");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                        }
                    }
                }
            }
            // X units scale by 0.001 with the seconds resource; the labels match InitGraph, so
            // 1500 reads as 1.5.
            reflexCurve.CoordinateSystem.XAxis.SetUnits(Properties.Resources.StringSecondShort, .001);
            reflexCurve.CoordinateSystem.XAxis.LabelFormat = "0.0";
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(750, "0.75");
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(1500, "1.5" + Properties.Resources.Sec);

        }

        /// <summary>
        /// Asks every chart to refresh its UI after data changes; does nothing before InitMatrix or
        /// after the elements are released.
        /// </summary>
        public void UpdateCurves()
        {
            if (this.GraphMatrix == null)
            {
                return;
            }

            for (int ro = 0; ro < this.GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
                {
                    this.GraphMatrix.GetGraphControl(ro, co).UpdateUi();
                }
            }
        }

        /// <summary>
        /// Releases the cell matrices in order: the label matrix is cleared, curve references are
        /// dropped from the three curve matrices, then the charts are disposed and cleared. Each
        /// field is nulled after its cleanup, so a second call has nothing to do, and later draws
        /// and updates return early or skip their matrix work.
        /// </summary>
        private void DisposeAllGUIElements()
        {
            if (this.labelMatrix != null)
            {
                this.labelMatrix.Clear();
                this.labelMatrix = null;
            }

            if (this.textCurveMatrix != null)
            {
                this.textCurveMatrix.DeleteAllCurveRef();
                this.textCurveMatrix = null;
            }

            if (this.reflexMatrix != null)
            {
                this.reflexMatrix.DeleteAllCurveRef();
                this.reflexMatrix = null;
            }

            if (this.stimulusMatrix != null)
            {
                this.stimulusMatrix.DeleteAllCurveRef();
                this.stimulusMatrix = null;
            }

            if (GraphMatrix != null)
            {
                GraphMatrix.DisposeAllMatrixGraphs();
                GraphMatrix.Clear();
                GraphMatrix = null;
            }
        }

        /// <summary>
        /// Designer components are disposed only when disposing is true; the cell elements are
        /// released on every call, whatever the flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DisposeAllGUIElements();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: applies the control's resources, font scaling, transparent background
        /// and name while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintReflexMatrixControl));
            this.SuspendLayout();
            // 
            // PrintReflexMatrixControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "PrintReflexMatrixControl";
            this.ResumeLayout(false);
        }

    }
}
