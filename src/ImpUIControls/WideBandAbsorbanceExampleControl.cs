/*
 * Shows one wide band absorbance example as a small chart, with the example's name and a clickable
 * "more info" label underneath. The Condition setter fetches a long and a short name, and the Data
 * setter puts clamped points into both the drawn curve and a list that is handed to event
 * subscribers. A click on the chart toggles a selected flag and raises ShowWbaExampleData;
 * ShowSelectedData later turns that flag and a pending-click flag into an orange or transparent
 * background. On resize the chart keeps a 1.34 width-to-height ratio and the name label falls back
 * to the short text, then UpdateGraphText picks one of three levels of axis detail by chart
 * height. InitGraph has to run before Color, Data or UpdateGraphText, because they use the chart
 * and curve it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZenveNo.IaGraph;
using ZenveNo.UI;

namespace ImpUIControls 
{
    /// <summary>
    /// This is the user control used on the wide band absorbance overlay results chart.
    /// </summary>
    public partial class WideBandAbsorbanceExampleControl : UserControl
    {
        /// <summary> Instance variables. </summary>
        private const double graphWidthPerHeight = 1.34;
        /// <summary>
        /// Created in InitGraph; the resize handler does nothing while this is still null.
        /// </summary>
        private Chart chart;
        /// <summary>
        /// Its coordinate system is shared with curveShading, so axis changes made through it
        /// affect both curves.
        /// </summary>
        private LineCurve absorbanceCurve;
        /// <summary>
        /// A tinted band behind the curve that spans the full axis ranges.
        /// </summary>
        private FilledCurve curveShading;
        /// <summary>
        /// Drives the names shown, the condition sent on a chart click and which PDF the more-info
        /// label opens.
        /// </summary>
        private WBAExampleCondition condition = WBAExampleCondition.MiddleEarEffusion;
        /// <summary>
        /// Flipped by each chart click while someone subscribes, and cleared by ShowSelectedData.
        /// </summary>
        private bool isSelected = false;
        /// <summary>
        /// Set by a chart click and consumed by the next ShowSelectedData(true).
        /// </summary>
        private bool isClicked = false;
        private Color color = Color.Black;
        /// <summary>
        /// Backing delegate for ShowWbaExampleData; chart clicks change no state while it is null.
        /// </summary>
        private ShowWbaExampleDataDelegate bd;
        /// <summary>
        /// Holds the clamped points; subscribers receive this same list instance, which the Data
        /// setter later clears and refills.
        /// </summary>
        private List<XYPoint> dataList = new List<XYPoint>();
        /// <summary>
        /// Chart height at the last UpdateGraphText call, used to tell whether the axis labels need
        /// rebuilding.
        /// </summary>
        private int previouslyHeight = -1;
        /// <summary>
        /// longText and shortText are filled by the Condition setter; the resize handler shows
        /// whichever one fits.
        /// </summary>
        private string longText = "";
        private string shortText = "";


        /// <summary> Events </summary>
        public event ShowWbaExampleDataDelegate ShowWbaExampleData
        {
            // Handlers are kept in bd so chart_MouseClick can check for subscribers and invoke
            // them directly.
            add { bd += value; }
            remove { bd -= value; }
        }


        /// <summary> Constructor </summary>
        public WideBandAbsorbanceExampleControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.labelPathologyName.ForeColor = Color.Black;
            this.labelMoreInfo.ForeColor = Color.Blue;
            this.labelMoreInfo.Text = Properties.Resources.stringMoreInfo;
            // Must come before UpdateGraphText, which uses the chart and the curve's coordinate
            // system.
            InitGraph();
            // Seeds the comparison with the control's height, so the first UpdateGraphText
            // measures the chart against it.
            previouslyHeight = this.Height;
            UpdateGraphText();
        }


        /// <summary>
        /// Initiallization of the graph.
        /// </summary>
        private void InitGraph()
        {
            this.chart = new Chart();
            this.chart.Dock = DockStyle.None;
            this.chart.TitleText = string.Empty;

            // The curve is created by the chart; its coordinate system is attached on the next
            // lines and then reused by the shading.
            this.absorbanceCurve = this.chart.NewCurve<LineCurve>();
            this.absorbanceCurve.Color = this.color;
            this.absorbanceCurve.LineWidth = 3;
            
            this.absorbanceCurve.CoordinateSystem = this.chart.NewCoordinateSystem();
            this.absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
            this.absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
            // must clear labels on y axis first because units will also try to set new labels
            this.absorbanceCurve.CoordinateSystem.YAxis.ClearGridLines();
            this.absorbanceCurve.CoordinateSystem.XAxis.ClearGridLines();

            // Absorbance runs 0 to 1 and is labelled as a percentage.
            this.absorbanceCurve.CoordinateSystem.YAxis.Min = 0;
            this.absorbanceCurve.CoordinateSystem.YAxis.Max = 1;
            this.absorbanceCurve.CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.0, "0%");
            this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
            this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1.0, "100%");
            this.absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(4, LineStyle.Dotted, 1);

            // Frequency axis from 226 to 8000 on a log scale; labels are in kHz, so 500 shows as
            // ".5".
            this.absorbanceCurve.CoordinateSystem.XAxis.Min = 226;
            this.absorbanceCurve.CoordinateSystem.XAxis.Max = 8000;
            this.absorbanceCurve.CoordinateSystem.XAxis.Logarithmic = true;
            this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
            this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
            this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
            this.absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Dotted, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });
            this.absorbanceCurve.CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;

            this.curveShading = this.chart.NewCurve<FilledCurve>();
            this.curveShading.CoordinateSystem = this.absorbanceCurve.CoordinateSystem;
            // DataList runs along the Y minimum and DataList2 along the Y maximum, each across the
            // whole X range, giving the shading the full plot area.
            this.curveShading.DataList.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Min, this.curveShading.CoordinateSystem.YAxis.Min));
            this.curveShading.DataList.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Max, this.curveShading.CoordinateSystem.YAxis.Min));
            this.curveShading.DataList2.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Min, this.curveShading.CoordinateSystem.YAxis.Max));
            this.curveShading.DataList2.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Max, this.curveShading.CoordinateSystem.YAxis.Max));
            // Black at alpha 30 for Color, with Color2 transparent.
            this.curveShading.Color = Color.FromArgb(30, Color.Black);
            this.curveShading.Color2 = Color.Transparent;

            // Clears the chart before the two curves are added with their explicit values.
            this.chart.ClearAll();
            this.chart.AddCurve(-3, this.absorbanceCurve);
            this.chart.AddCurve(-10, this.curveShading);
            this.Controls.Add(this.chart);
            // Clicks that land on the child chart come here, not to the control's own MouseClick
            // handler.
            this.chart.MouseClick += new MouseEventHandler(this.chart_MouseClick);
        }
        

        /// <summary>
        /// If the chart has been clicked this method gets called.
        /// </summary>
        private void chart_MouseClick(object sender, MouseEventArgs e)
        {
            // With no subscribers the click is ignored completely, and isClicked stays unchanged.
            if (this.bd != null)
            {
                this.isClicked = true;
                // Toggle: when already selected the event carries NormalMiddleEar and the flag is
                // cleared; otherwise it carries this control's condition and the flag is set. Both
                // sender and e go unused, which lets Select pass nulls.
                if(this.isSelected)
                {
                    this.bd(WBAExampleCondition.NormalMiddleEar, dataList, this.color);
                    isSelected = false;
                }
                else
                {
                    this.bd(this.condition, dataList, this.color);
                    this.isSelected = true;
                }
            }
        }


        #region Set One Curve

        /// <summary>
        /// Write-only; recolours only the curve, not the labels.
        /// </summary>
        public Color Color
        {
            set
            {
                this.color = value;
                this.absorbanceCurve.Color = this.color;
            }
        }


        /// <summary>
        /// The setter looks up both names but shows only the long one; a later resize may swap in
        /// the short name.
        /// </summary>
        public WBAExampleCondition Condition
        {
            get { return this.condition; }
            set
            {
                this.condition = value;
                this.longText = WBAExampleDataHolder.Instance().ExampleName(this.condition);
                this.shortText = WBAExampleDataHolder.Instance().ExampleNameShort(this.condition);
                this.labelPathologyName.Text = this.longText;
            }
        }

        private void panel1_Resize(object sender, EventArgs e) { }
        #endregion


        /// <summary>
        /// Sets the data to the example data.
        /// </summary>
        public List<XYPoint> Data
        {
            // Write-only and replaces all points; foreach over a null value throws. Y is clamped
            // to at least 0.01, so -0.2 becomes 0.01 and 0.35 stays 0.35, and each list gets its
            // own XYPoint.
            set
            {
                this.absorbanceCurve.DataList.Clear();
                dataList.Clear();
                foreach (XYPoint xyp in value)
                {
                    dataList.Add(new XYPoint(xyp.X, Math.Max(xyp.Y, 0.01)));
                    this.absorbanceCurve.DataList.Add(new XYPoint(xyp.X, Math.Max(xyp.Y, 0.01)));
                }
            }
        }


        /// <summary>
        /// Window has been resized.
        /// </summary>
        private void WideBandAbsorbanceExampleControl_Resize(object sender, EventArgs e)
        {
            int w = this.Width;
            int h = this.Height;
            // Keeps 40 pixels below the chart for the two labels.
            int LABELS_HIGHT = 40;
            
            // Make sure w and h are proper
            if(w < 8 || h < 8 || this.chart == null)
            {
                // Skips tiny sizes and any call made before InitGraph has created the chart.
                return;
            }

            // Make sure the graph fits ok
            if ((h - LABELS_HIGHT) * graphWidthPerHeight < w)
            {
                // The graph will have to fit left and right
                this.chart.Height = h - LABELS_HIGHT;
                this.chart.Width = (int)((h - LABELS_HIGHT) * graphWidthPerHeight);
                this.chart.Location = new Point((w - this.chart.Width) / 2, 4);
            }
            else
            {
                // The graph will have to fit top and bottom
                this.chart.Width = w - 8;
                this.chart.Height = (int)((w - 8) / graphWidthPerHeight);
                this.chart.Location = new Point(4, 4);
            }

            // Make sure the pathology name and more info label fit
            this.labelPathologyName.Text = this.longText;
            int size = this.labelPathologyName.Width;
            int point = (w - size) / 2;
            if(point < 1)
            {
                //  Doesn't fit, how about the small text?
                this.labelPathologyName.Text = this.shortText;
                size = this.labelPathologyName.Width;
                point = (w - size) / 2;
                if (point < 1)
                {
                    //  Doesn't fit, we are going to have to overlap the graph
                    this.labelPathologyName.Location = new Point(1, h - 33);
                }
                else
                {
                    // Short text fit
                    this.labelPathologyName.Location = new Point(point, h - 33);
                }
            }
            else
            {
                this.labelPathologyName.Location = new Point(point, h - 33);
            }
            int size2 = this.labelMoreInfo.Width;
            // Centred with no fallback; a label wider than the control gets a negative x.
            this.labelMoreInfo.Location = new Point((w - size2) / 2, h - 17);

            // Runs after the chart has its new size, because the label level depends on chart
            // height.
            UpdateGraphText();
        }


        /// <summary>
        /// Opens up the pdf file describing this example.
        /// </summary>
        private void labelMoreInfo_Click(object sender, EventArgs e)
        {
            string appPath = "";
            LogicManager.Instance();
            // Each named condition maps to a PDF in the doc folder under SuiteDataPath.
            switch (this.condition)
            {
                case WBAExampleCondition.MiddleEarEffusion:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - ME Effusion.pdf";
                    break;
                case WBAExampleCondition.NegativeMiddleEarPressure:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - Negative Pressure.pdf";
                    break;
                case WBAExampleCondition.OssicularDiscontinuity:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - Ossicular Discontinuity.pdf";
                    break;
                case WBAExampleCondition.Perforation:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - Perforation.pdf";
                    break;
                case WBAExampleCondition.Otosclerosis:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - Otosclerosis.pdf";
                    break;
                case WBAExampleCondition.LooseProbeFit:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - Loose Fit.pdf";
                    break;
                case WBAExampleCondition.BlockedCanalOrProbe:
                    appPath = ImpDefaultValues.SuiteDataPath + "doc\\WBA Example - Blocked.pdf";
                    break;
                default:
                    // Other conditions point at the data folder itself; File.Exists returns false
                    // for a directory, so they end in the "File does not exist" message.
                    appPath = ImpDefaultValues.SuiteDataPath ?? "";
                    break;
            }

            if(File.Exists(appPath))
            {
                try
                {
                    // Opens the PDF with whatever program the system links to that file type; a
                    // failure is shown as a message instead of being thrown.
                    System.Diagnostics.Process.Start(appPath);
                }
                catch(Exception exc)
                {
                    ZenveNo.UI.MessageBox.Show(exc.Message, "Resources.TitleToDialog");
                }
            }
            else
            {
                ZenveNo.UI.MessageBox.Show("File does not exist", "Resources.TitleToDialog");
            }
        }
        
        
        /// <summary>
        ///  Updates the coordinate lables to be sure graph is reable
        /// </summary>
        private void UpdateGraphText()
        {
            // Thresholds of 200 and 100 pixels split the three label levels.
            int switchPoint = 200;
            bool doUpDateLables = false;

            // The product is at most zero when the old and new heights lie on opposite sides of
            // the threshold or touch it; a change of more than 4 pixels also triggers. Example:
            // 210 to 190 gives 10*-10=-100, so update; 150 to 152 keeps both products positive
            // with a difference of 2, so no update.
            if( ((this.chart.Height - switchPoint) * (this.previouslyHeight - switchPoint)) <= 0 ||  
                Math.Abs(this.chart.Height - this.previouslyHeight) > 4 )
            {
                doUpDateLables = true;
            }

            // The same crossing test at the 100-pixel threshold.
            if ( ((this.chart.Height - (switchPoint/2)) * ((this.previouslyHeight - (switchPoint/2)))) <= 0 ||
                 Math.Abs(this.chart.Height - this.previouslyHeight) > 4)
            {
                doUpDateLables = true;
            }


            

            // Updated even when nothing is rebuilt, so a series of steps of 4 pixels or less that
            // never crosses a threshold never forces a rebuild.
            this.previouslyHeight = this.chart.Height;
            if (doUpDateLables)
            {
                // Existing labels and grid lines are removed, and exactly one of the three levels
                // below builds them again.
                this.absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
                this.absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
                // must clear labels on y axis first because units will also try to set new labels
                this.absorbanceCurve.CoordinateSystem.YAxis.ClearGridLines();
                this.absorbanceCurve.CoordinateSystem.XAxis.ClearGridLines();

                // Above 200 pixels: unit text, Y labels every 20% and X labels from 0.25 to 8 kHz.
                if (this.chart.Height > switchPoint)
                {
                    this.chart.ShowCoordinateSystems = true;

                    this.absorbanceCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringAbsorbance, 1);
                    this.absorbanceCurve.CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.0, "0%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "20%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "40%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.6, "60%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.8, "80%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1.0, "100%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(10, LineStyle.Dotted, 1);

                    this.absorbanceCurve.CoordinateSystem.XAxis.SetUnits("kHz", 1);
                    this.absorbanceCurve.CoordinateSystem.XAxis.Logarithmic = true;
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(250, ".25");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(1000, "1");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Dotted, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });
                    this.absorbanceCurve.CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
                }
                else if (this.chart.Height > (switchPoint/2))
                {
                    this.chart.ShowCoordinateSystems = true;
                    
                    this.absorbanceCurve.CoordinateSystem.YAxis.SetUnits("", 1);
                    this.absorbanceCurve.CoordinateSystem.XAxis.SetUnits("", 1);
                    
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.0, "0%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1.0, "100%");
                    this.absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(4, LineStyle.Dotted, 1);

                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Dotted, new double[] { 1, 500, 2000, 8000 });
                }
                else
                {
                    // 100 pixels or less: axes hidden and only grid lines drawn.
                    this.chart.ShowCoordinateSystems = false;
                    this.chart.ShowGridLines = true;
                    
                    this.absorbanceCurve.CoordinateSystem.YAxis.SetUnits("", 1);
                    this.absorbanceCurve.CoordinateSystem.XAxis.SetUnits("", 1);

                    this.absorbanceCurve.CoordinateSystem.YAxis.AddGridLines(LineStyle.Dotted, new double[] { 1, .015, .25, .5, .75, 1 });
                    this.absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Dotted, new double[] { 1, 226, 500, 2000, 7700 });
                }
                this.chart.Margin = new Padding(0);
                // Forces a redraw so the rebuilt labels show at once.
                this.chart.InvalidateAll();
            }
        }


        /// <summary>
        /// The main panel has been clicked.
        /// </summary>
        private void WideBandAbsorbanceExampleControl_MouseClick(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// The main panel has been clicked far away from the graph
        /// </summary>
        public void ShowSelectedData(bool selected)
        {
            // With selected true and a pending click, the click is consumed: if isSelected is set,
            // the background goes transparent and the flag is cleared; otherwise it turns orange.
            // With no pending click, any call clears both. Selected false with a pending click
            // changes nothing.
            if (selected && this.isClicked)
            {
                this.isClicked = false;
                if (this.isSelected)
                {
                    this.BackColor = Color.Transparent;
                    this.isSelected = false;
                }
                else
                {
                    this.BackColor = Color.Orange;
                }
            }
            else if(!this.isClicked)
            {
                this.BackColor = Color.Transparent;
                this.isSelected = false;
            }
        }


        /// <summary>
        /// This example is selected, activate it
        /// </summary>
        public new void Select()
        {
            // Does nothing if already selected; otherwise acts like a chart click, which raises
            // the event with this condition only when there are subscribers.
            if (this.isSelected == false)
            {
                this.chart_MouseClick(null, null);
            }
        }


    }
}
