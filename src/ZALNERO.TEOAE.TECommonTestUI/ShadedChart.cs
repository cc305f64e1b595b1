/*
 * Draws a chart whose plotting area is tinted by ear side, with optional gray curtains at the left
 * and right ends of the X range, a dotted vertical marker, a thick highlight segment along the
 * bottom of the X axis, and a status picture centered at the top. Setting EarSide runs
 * UpdateLayout, which picks the title colour and picture and then calls InitializeBackground to
 * redraw the tint, curtains and highlight unless RenderForPrint is set. The fill curves are
 * removed and rebuilt on each redraw, while the marker and highlight curves are made once and only
 * have their points replaced. Every overlay takes its corners from the axis ranges at draw time,
 * so ranges should be set before the background is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommonTestUI.Properties;

namespace ZALNERO.TEOAE.TECommonTestUI {
    public class ShadedChart : Chart {
        
        // /////////////////////////////////////////////////////////////////////////
        //
        // Class Members
        // /////////////////////////////////////////////////////////////////////////
        //

        private bool renderForPrint;
        private bool isSelectedEar;
        private FilledCurve curveShading;
        private CoordinateSystem coordinateSystem;
        private FilledCurve curveShadingLeft;
        private FilledCurve curveShadingRight;
        /// <summary>
        /// X value where the dotted marker is drawn; read by DrawVerticalLine only while
        /// ShowVertical is true.
        /// </summary>
        private double verticalLine;
        private bool grayLeft;
        private bool grayRight;
        private bool showVertical;
        /// <summary>
        /// Bounds of the bottom highlight segment; when both are 0, InitializeBackground skips the
        /// segment.
        /// </summary>
        private double xAxisHighlightMin;
        private double xAxisHighlightMax;
        private LineCurve xAxisLineCurve;
        private LineCurve verticalCurve;
        private PictureBox statusLabel;       
        /// <summary>
        /// X value where the left curtain ends; the curtain runs from the X axis minimum to here,
        /// so on an axis starting at 0 the default grays 0 to 3.
        /// </summary>
        private double leftGrayBorder = 3;
        /// <summary>
        /// X value where the right curtain starts; on an axis ending at 20 the default grays 18 to
        /// 20.
        /// </summary>
        private double rightGrayBorder = 18;

        //
        // /////////////////////////////////////////////////////////////////////////
        // Constructors and Init
        // /////////////////////////////////////////////////////////////////////////
        //

        public ShadedChart() {
            InitializeComponent();

            // Keeps the status picture centered whenever the control changes size.
            Resize += OnResize;
        }

        /// <summary>
        /// Centers the picture horizontally, one pixel above the top edge: with a client width of
        /// 400 and a 100 pixel image, X becomes 200 - 50 = 150. Nothing moves while no image is
        /// set.
        /// </summary>
        private void OnResize(Object sender, EventArgs eventArgs) {
            if (statusLabel.Image != null) {
                statusLabel.Location = new Point(ClientRectangle.Width/2 - statusLabel.Image.Width/2, -1);
            }
        }

        /// <summary>
        /// Created on first read and then kept, so the overlays built through this property share
        /// one coordinate system. DrawVerticalLine and DrawXAxisLineCurve read the field directly,
        /// so this getter or the setter must have run before them.
        /// </summary>
        public CoordinateSystem CoordinateSystem {
            get {
                if (coordinateSystem == null) {
                    coordinateSystem = NewCoordinateSystem();
                }
                return coordinateSystem;
            }
            set { coordinateSystem = value; }
        }

        public bool RenderForPrint {
            set { renderForPrint = value; }
            get { return renderForPrint; }
        }

        public bool IsSelectedEar {
            set { isSelectedEar = value; }
            get { return isSelectedEar; }
        }

        /// <summary>
        /// Hides the base member; each assignment re-runs UpdateLayout, which also redraws the
        /// background.
        /// </summary>
        public new EarSide EarSide {
            set {
                Earside = value;
                UpdateLayout();
            }
            get { return Earside; }
        }

        public bool ShowVertical {
            set { showVertical = value; }
            get { return showVertical; }
        }

        public bool GrayLeftSide {
            set { grayLeft = value; }
            get { return grayLeft; }
        }

        public bool GrayRightSide {
            set { grayRight = value; }
            get { return grayRight; }
        }

        public double VerticalLine {
            set { verticalLine = value; }
            get { return verticalLine; }
        }

        protected double LeftGrayBorder {
            set { leftGrayBorder = value; }
            get { return leftGrayBorder; }
        }

        protected double RightGrayBorder {
            set { rightGrayBorder = value; }
            get { return rightGrayBorder; }
        }

        public double XAxisHighlightMin {
            set { xAxisHighlightMin = value; }
            get { return xAxisHighlightMin; }
        }

        public double XAxisHighlightMax {
            set { xAxisHighlightMax = value; }
            get { return xAxisHighlightMax; }
        }

        /// <summary>
        /// Blue for left, red for right, dark green for both or any other value; the background
        /// tint uses it at alpha 30.
        /// </summary>
        private Color GetEarColor(EarSide side) {
            switch (side) {
                case EarSide.Left:
                    return Colors.Blue;
                case EarSide.Right:
                    return Colors.Red;
                default:
                    return Colors.GreenDark;
            }
        }

        public bool IsPrint { get; set; }
        public bool ShowTitlePicture { get; set; }

        // /////////////////////////////////////////////////////////////////////////
        // Class Methods
        // /////////////////////////////////////////////////////////////////////////

        public virtual void InitializeBackground() {
            if (RenderForPrint)
                return;

            CoordinateSystem.YAxis.AxisPlacement = Placement.WithAxis;

            DrawbackgroundShade();
            DrawLeftCurtin();
            DrawRightCurtin();
            if(xAxisHighlightMax != 0 || xAxisHighlightMin != 0) {
                DrawXAxisLineCurve();
            }
        }

        private void SelectedEarChanged() {
            DrawbackgroundShade();
            DrawLeftCurtin();
            DrawRightCurtin();
            UpdateLayout();
        }

        /// <summary>
        /// Removes and disposes the previous tint first, so repeated calls leave a single tint; in
        /// IsPrint mode the old tint is removed and none is added. The new fill spans the full axis
        /// ranges, upper edge at Y max and lower edge at Y min, with a transparent upper colour and
        /// the ear colour at alpha 30 as lower colour.
        /// </summary>
        public void DrawbackgroundShade(){
			if (curveShading != null){
			    RemoveCurve(curveShading);
			    curveShading.Dispose();
			    curveShading = null;
            }
			if(IsPrint)
			    return;
			curveShading = NewCurve<FilledCurve>();
			curveShading.CoordinateSystem = CoordinateSystem;

			double upperY = curveShading.CoordinateSystem.YAxis.Max;
			double lowerY = curveShading.CoordinateSystem.YAxis.Min;
			double upperX = curveShading.CoordinateSystem.XAxis.Max;
			double lowerX = curveShading.CoordinateSystem.XAxis.Min;
			
			var upperPoints = new[]{
                        new XYPoint(lowerX, upperY),
                        new XYPoint(upperX, upperY)
			        };

			var lowerPoints = new[]{
                        new XYPoint(lowerX, lowerY),
                        new XYPoint(upperX, lowerY)
			        };

		    // The keys -5, -6 and -7 give the tint and the two curtains distinct sorting keys in
		    // AddCurve.
		    SetFilledCurve(curveShading, upperPoints, lowerPoints, Color.Transparent, Color.FromArgb(30, GetEarColor(EarSide)), -5);
        }

        /// <summary>
        /// Acts only when GrayLeftSide is true; otherwise a curtain drawn earlier stays as it was.
        /// The fill covers X from the axis minimum to LeftGrayBorder over the full Y range, gray at
        /// alpha 80 for both colours.
        /// </summary>
        public void DrawLeftCurtin() {
            if (grayLeft) {

                if (curveShadingLeft != null) {
                    RemoveCurve(curveShadingLeft);
                    curveShadingLeft.Dispose();
                    curveShadingLeft = null;
                }
                curveShadingLeft = NewCurve<FilledCurve>();
                curveShadingLeft.CoordinateSystem = CoordinateSystem;

                double upperY = curveShadingLeft.CoordinateSystem.YAxis.Max;
                double lowerY = curveShadingLeft.CoordinateSystem.YAxis.Min;
                double upperX = LeftGrayBorder;
                double lowerX = curveShadingLeft.CoordinateSystem.XAxis.Min;

                var upperPoints = new[]{
                        new XYPoint(lowerX, upperY),
                        new XYPoint(upperX, upperY)
			        };

                var lowerPoints = new[]{
                        new XYPoint(lowerX, lowerY),
                        new XYPoint(upperX, lowerY)
			        };
                SetFilledCurve(curveShadingLeft, upperPoints, lowerPoints, Color.FromArgb(80, Color.Gray), Color.FromArgb(80, Color.Gray), -6);
            }
        }

        /// <summary>
        /// Mirror of DrawLeftCurtin: acts only when GrayRightSide is true and covers X from
        /// RightGrayBorder to the axis maximum over the full Y range.
        /// </summary>
        public void DrawRightCurtin() {
            if (grayRight) {
                if (curveShadingRight != null) {
                    RemoveCurve(curveShadingRight);
                    curveShadingRight.Dispose();
                    curveShadingRight = null;
                }
                curveShadingRight = NewCurve<FilledCurve>();
                curveShadingRight.CoordinateSystem = CoordinateSystem;

                double upperY = curveShadingRight.CoordinateSystem.YAxis.Max;
                double lowerY = curveShadingRight.CoordinateSystem.YAxis.Min;
                double upperX = curveShadingRight.CoordinateSystem.XAxis.Max;
                double lowerX = RightGrayBorder;

                var upperPoints = new[]{
                        new XYPoint(lowerX, upperY),
                        new XYPoint(upperX, upperY)
			        };

                var lowerPoints = new[]{
                        new XYPoint(lowerX, lowerY),
                        new XYPoint(upperX, lowerY)
			        };

                SetFilledCurve(curveShadingRight, upperPoints, lowerPoints, Color.FromArgb(80, Color.Gray), Color.FromArgb(80, Color.Gray), -7);
            }
        }

        /// <summary>
        /// The curve is made and added once, then only its two points change, giving a vertical
        /// segment at VerticalLine from Y min to Y max. When ShowVertical is false the points are
        /// cleared but the curve is kept for reuse; UpdateUi runs in both cases.
        /// </summary>
        public void DrawVerticalLine() {
            if (showVertical) {
                if (verticalCurve == null) {
                    verticalCurve = NewCurve<LineCurve>();
                    verticalCurve.CoordinateSystem = coordinateSystem;
                    verticalCurve.LineWidth = 1;
                    verticalCurve.LineStyle = LineStyle.Dotted;
                    verticalCurve.Color = Color.Black;
                    AddCurve(verticalCurve);
                }
                verticalCurve.DataList.Clear();
                verticalCurve.DataList.Add(new XYPoint(verticalLine, coordinateSystem.YAxis.Min));
                verticalCurve.DataList.Add(new XYPoint(verticalLine, coordinateSystem.YAxis.Max));
            } else {
                if(verticalCurve != null) {
                    verticalCurve.DataList.Clear();
                }
            }
            UpdateUi();
        }

        /// <summary>
        /// Upper points go to DataList2 with Color2 and lower points to DataList with Color; when
        /// the arrays differ in length the curve is neither filled nor added. Every caller here
        /// passes two points per edge.
        /// </summary>
        private void SetFilledCurve(FilledCurve curve, XYPoint[] upperPoints, XYPoint[] lowerPoints, Color upperColor, Color lowerColor, double sortingKey) {
            if (upperPoints.Length != lowerPoints.Length) {
                return;
            }
            curve.DataList2 = upperPoints;
            curve.DataList = lowerPoints;
            curve.Color2 = upperColor;
            curve.Color = lowerColor;
            AddCurve(sortingKey, curve);
            UpdateUi();
        }

        /// <summary>
        /// Sizes the picture box to the image and shows it, or hides it when given null; its
        /// position is set in OnResize, not here.
        /// </summary>
        public void SetStatusLabel(Image picture) {
            statusLabel.Image = picture;
            if (statusLabel.Image != null) {
                statusLabel.Visible = true;
                statusLabel.Size = picture.Size;
            } else {
                statusLabel.Visible = false;
            }
            statusLabel.Update();
        }

        /// <summary>
        /// Builds the highlight curve on first use, then replaces its points with a horizontal
        /// segment along Y min from XAxisHighlightMin to XAxisHighlightMax, 3 wide and solid black;
        /// AddCurve is called on every run.
        /// </summary>
        public void DrawXAxisLineCurve() {
            if(xAxisLineCurve == null) {
                xAxisLineCurve = NewCurve<LineCurve>();
                xAxisLineCurve.CoordinateSystem = coordinateSystem;
                xAxisLineCurve.LineWidth = 3;
                xAxisLineCurve.LineStyle = LineStyle.Continuous;
                xAxisLineCurve.Color = Color.Black;
            }
            xAxisLineCurve.DataList.Clear();
            xAxisLineCurve.DataList.Add(new XYPoint(xAxisHighlightMin, coordinateSystem.YAxis.Min));
            xAxisLineCurve.DataList.Add(new XYPoint(xAxisHighlightMax, coordinateSystem.YAxis.Min));
            AddCurve(xAxisLineCurve);
            UpdateUi();
        }

        /// <summary>
        /// Left uses blue title text and right uses red, each setting the ear picture only when
        /// ShowTitlePicture is true, so with it false an earlier picture stays; both sides and any
        /// other value clear the picture and use medium green. IsPrint then forces black text
        /// before the background is redrawn.
        /// </summary>
        public virtual void UpdateLayout() {
            switch (EarSide) {
                case EarSide.Left:
                    if (ShowTitlePicture) {
                        TitlePicture = Resources.Ear_blue_24x24;
                    }
                    TitleTextColor = ZenveNo.UI.Colors.Blue;
                    break;
                case EarSide.Right:
                    if (ShowTitlePicture) {
                        TitlePicture = Resources.Ear_red_24x24;
                    }
                    TitleTextColor = ZenveNo.UI.Colors.Red;
                    break;
                case EarSide.Both:
                    TitlePicture = null;
                    TitleTextColor = ZenveNo.UI.Colors.GreenMedium;
                    break;
                default:
                    TitlePicture = null;
                    TitleTextColor = ZenveNo.UI.Colors.GreenMedium;
                    break;
            }

            if (IsPrint) {
                TitleTextColor = Color.Black;
            }
            InitializeBackground();
        }

        /// <summary>
        /// Creates the status picture box, takes its size and placement from the resources, and
        /// with child index 0 puts it in front of the chart's other controls.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShadedChart));
            this.statusLabel = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.TabStop = false;
            // 
            // ShadedChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusLabel);
            this.Name = "ShadedChart";
            this.Controls.SetChildIndex(this.statusLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.statusLabel)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
