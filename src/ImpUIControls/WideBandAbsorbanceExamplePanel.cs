/*
 * Shows seven wideband absorbance example graphs side by side in a strip that scrolls
 * horizontally, one graph per example condition, each filled from the shared example data holder
 * with its data and color. On each resize the strip is laid out again: every graph gets a width of
 * 1.34 × (height − 28) and the full panel height, the scroll bar's maximum is recomputed, and the
 * thumb keeps its relative position. Clicking a graph clears every highlight, highlights that
 * graph and forwards its condition, data and color through ShowWbaExampleData. SetExample picks a
 * graph from outside. Dragging the divider image at the top asks the parent for a new height
 * through SetHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    public class WideBandAbsorbanceExamplePanel : UserControl
    {
        /// <summary>
        /// Raised while the divider is dragged, with the height the control should take; the
        /// subscriber is the one that applies it.
        /// </summary>
        public event SetHeightDelegate SetHeight;
        /// <summary>
        /// Re-raises a graph's selection, or NoExample with null data from SetExample, so one
        /// subscriber hears about every graph.
        /// </summary>
        public event ShowWbaExampleDataDelegate ShowWbaExampleData;
        /// <summary>
        /// The seven graphs in strip order, left to right. SetExample and the click handlers depend
        /// on this same order.
        /// </summary>
        private WideBandAbsorbanceExampleControl picture1;
        private WideBandAbsorbanceExampleControl picture2;
        private WideBandAbsorbanceExampleControl picture3;
        private WideBandAbsorbanceExampleControl picture4;
        private WideBandAbsorbanceExampleControl picture5;
        private WideBandAbsorbanceExampleControl picture6;
        private WideBandAbsorbanceExampleControl picture7;
        /// <summary>
        /// True between a mouse-down and a mouse-up on the divider image; only then does MouseMove
        /// request a height.
        /// </summary>
        private bool isMoving = false;
        /// <summary>
        /// Set while the Resize handler lays out the strip, so MouseMove does not request heights
        /// in the middle of a layout.
        /// </summary>
        private bool isResizing = false;
        /// <summary>
        /// Screen Y of the cursor at mouse-down. It is the reference point for the drag distance.
        /// </summary>
        private int yval = 0;
        /// <summary>
        /// Control height at mouse-down; each requested height is this plus the drag distance.
        /// </summary>
        private int preHeight;

        private IContainer components;
        private ZenveNo.UI.HScrollBar hScrollBar1;
        private ZenveNo.UI.Panel panelBackground;
        private ZenveNo.UI.Panel panelPictures;
        private PictureBox pictureBox1;

        // Controls number of graphs on the screen.
        double numberOfGraphs = 7;

        /// <summary>
        /// Creates the graphs only after InitializeComponent, so a Resize raised while resources
        /// are applied finds null graphs and returns early.
        /// </summary>
        public WideBandAbsorbanceExamplePanel()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.picture1 = new WideBandAbsorbanceExampleControl();            
            picture1.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.MiddleEarEffusion);
            picture1.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.MiddleEarEffusion;
            picture1.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.MiddleEarEffusion);

            this.picture2 = new WideBandAbsorbanceExampleControl();
            picture2.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.NegativeMiddleEarPressure);
            picture2.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.NegativeMiddleEarPressure;
            picture2.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.NegativeMiddleEarPressure);

            this.picture3 = new WideBandAbsorbanceExampleControl();
            picture3.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.OssicularDiscontinuity);
            picture3.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.OssicularDiscontinuity;
            picture3.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.OssicularDiscontinuity);

            this.picture4 = new WideBandAbsorbanceExampleControl();
            picture4.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Perforation);
            picture4.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Perforation;
            picture4.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Perforation);

            this.picture5 = new WideBandAbsorbanceExampleControl();
            picture5.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Otosclerosis);
            picture5.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Otosclerosis;
            picture5.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Otosclerosis);

            this.picture6 = new WideBandAbsorbanceExampleControl();
            picture6.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.LooseProbeFit);
            picture6.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.LooseProbeFit;
            picture6.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.LooseProbeFit);

            this.picture7 = new WideBandAbsorbanceExampleControl();
            picture7.Data = ImpCommon.WBAExampleDataHolder.Instance().GetExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.BlockedCanalOrProbe);
            picture7.Condition = ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.BlockedCanalOrProbe;
            picture7.Color = ImpCommon.WBAExampleDataHolder.Instance().ExampleColor(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.BlockedCanalOrProbe);

            // Adding in this order gives the panel's child collection the same order as the strip.
            this.panelPictures.Controls.Add(picture1);
            this.panelPictures.Controls.Add(picture2);
            this.panelPictures.Controls.Add(picture3);
            this.panelPictures.Controls.Add(picture4);
            this.panelPictures.Controls.Add(picture5);
            this.panelPictures.Controls.Add(picture6);
            this.panelPictures.Controls.Add(picture7);
            // Each graph gets its own handler so that the panel knows which graph to highlight.
            picture1.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture1_ShowWbaExampleData);
            picture2.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture2_ShowWbaExampleData);
            picture3.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture3_ShowWbaExampleData);
            picture4.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture4_ShowWbaExampleData);
            picture5.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture5_ShowWbaExampleData);
            picture6.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture6_ShowWbaExampleData);
            picture7.ShowWbaExampleData += new ShowWbaExampleDataDelegate(picture7_ShowWbaExampleData);
        }

        /// <summary>
        /// Adjusts scroll bar position to fit the screen.
        /// </summary>        
        private void WideBandAbsorbanceExamplePanel_Resize(object sender, EventArgs e)
        {
            // Captured once so that every layout value below comes from the same size.
            int w = this.Width;
            int h = this.Height;
            this.isResizing = true;
            // Guards against Resize during InitializeComponent, before the graphs exist, and after
            // DisposeAll has nulled fields.
            if (picture1 == null || picture2 == null || picture3 == null || picture4 == null || picture5 == null || picture6 == null || picture7 == null)
            {
                return;
            }

            // Centres the divider image horizontally, 8 px from the top.
            this.pictureBox1.Location = new Point((w - this.pictureBox1.Width) / 2, 8);
            panelPictures.Height = h - 36;
            panelPictures.Width = w - 8;

            try
            {
                double hscrollExampleVal = 0;
                // changes scrollbar properties based on window size
                if (hScrollBar1.Maximum != 0)
                {
                    // Relative thumb position, taken before Maximum changes so it can be restored
                    // on the new scale.
                    hscrollExampleVal = (double)hScrollBar1.Value / hScrollBar1.Maximum;
                }
                // Example: h=228, w=808 gives 9·7·1.34·200/800 ≈ 21.1, so Maximum becomes 21. A
                // wider window shortens the range, and a taller one lengthens it because each
                // graph gets wider.
                double max = 9 * numberOfGraphs * 1.34 * (h - 28) / (w - 8);
                // Clamps the range to at least 9 steps.
                if (max < 9)
                {
                    //gets rid of divide by zero( occurs when graph pannel is too small)
                    max = 9;
                }
                hScrollBar1.Maximum = (int)max;
                // Restores the old fraction on the new scale: a value of 9 of 18 (0.5) becomes 10
                // of 21, since 10.5 is truncated.
                hScrollBar1.Value = (int)(hscrollExampleVal * hScrollBar1.Maximum);
                if (hScrollBar1.Maximum != 0)
                {
                    hscrollExampleVal = (double)hScrollBar1.Value / hScrollBar1.Maximum;
                }
                else
                {
                    hscrollExampleVal = 0;
                }
                // Resets the picture panel position every pass so that the graph offsets below are
                // relative to a fixed origin.
                panelPictures.Location = new Point(4, 16);
                // positons scrollbar
                double ds = panelPictures.Width - (numberOfGraphs * 1.34 * (h - 28));
                // Each graph keeps a fixed aspect of 1.34 × (height − 28); for h=228 that is 268
                // px.
                int contWidth = (int)(1.34 * (h - 28));
                int stripLeft = 0;
                if (ds <= 0)
                {
                    // Scrolling shifts the strip left by the fraction of the overflow: 0.5 gives
                    // −538. At fraction 1 the last graph's right edge lands on the panel edge
                    // (−1076 + 1876 = 800).
                    stripLeft = (int)(hscrollExampleVal * ds);
                }
                else
                {
                    stripLeft = (int)(hscrollExampleVal * ds);
                }
                // Below 35 px there is no room for the 12 px bar under the graphs, so it is
                // hidden.
                if (h < 35)
                {
                    this.hScrollBar1.Hide();
                }
                else
                {
                    this.hScrollBar1.Show();
                    // Sits 16 px above the bottom edge, below the graphs, which end 36 px short of
                    // the control height.
                    hScrollBar1.Location = new Point(4, h - 16);
                }
                hScrollBar1.Size = new Size(w - 8, 12);
                this.picture1.Location = new Point(stripLeft, 0);
                // Samples sit edge to edge, with the i-th one at stripLeft + i*contWidth, so the
                // strip scrolls as one piece.
                this.picture2.Location = new Point(stripLeft + contWidth, 0);
                this.picture3.Location = new Point(stripLeft + 2 * contWidth, 0);
                this.picture4.Location = new Point(stripLeft + 3 * contWidth, 0);
                this.picture5.Location = new Point(stripLeft + 4 * contWidth, 0);
                this.picture6.Location = new Point(stripLeft + 5 * contWidth, 0);
                this.picture7.Location = new Point(stripLeft + 6 * contWidth, 0);
                // Every graph takes the full panel height, so its width-to-height ratio follows
                // the panel height.
                this.picture1.Size = new Size(contWidth, panelPictures.Height);
                this.picture2.Size = new Size(contWidth, panelPictures.Height);
                this.picture3.Size = new Size(contWidth, panelPictures.Height);
                this.picture4.Size = new Size(contWidth, panelPictures.Height);
                this.picture5.Size = new Size(contWidth, panelPictures.Height);
                this.picture6.Size = new Size(contWidth, panelPictures.Height);
                this.picture7.Size = new Size(contWidth, panelPictures.Height);
                this.isResizing = false;
            }
            catch
            {
            }
        }

        #region Event handlers
        private void picture1_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            // Clears all highlights first, so only one graph is ever shown as selected.
            DeSelectShowExample();
            picture1.ShowSelectedData(true);
            // Forwards the arguments the graph supplied, unchanged.
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }

        private void picture2_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            DeSelectShowExample();
            picture2.ShowSelectedData(true);
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }

        private void picture3_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            DeSelectShowExample();
            picture3.ShowSelectedData(true);
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }

        private void picture4_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            DeSelectShowExample();
            picture4.ShowSelectedData(true);
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }

        private void picture5_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            DeSelectShowExample();
            picture5.ShowSelectedData(true);
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }

        private void picture6_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            DeSelectShowExample();
            picture6.ShowSelectedData(true);
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }

        private void picture7_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            DeSelectShowExample();
            picture7.ShowSelectedData(true);
            if (this.ShowWbaExampleData != null) { this.ShowWbaExampleData(condition, data, color); }
        }
        #endregion

        /// <summary>
        /// Removes the highlight from all seven graphs; used both before a new selection and on its
        /// own through ClearSelection.
        /// </summary>
        private void DeSelectShowExample()
        {
            picture1.ShowSelectedData(false);
            picture2.ShowSelectedData(false);
            picture3.ShowSelectedData(false);
            picture4.ShowSelectedData(false);
            picture5.ShowSelectedData(false);
            picture6.ShowSelectedData(false);
            picture7.ShowSelectedData(false);
        }

        /// <summary>
        /// Moves the graphs for the new thumb position without resizing them, and uses the sizes
        /// the last Resize set.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            int h = this.Height;
            int w = this.Width;
            double hscrollExampleVal = hScrollBar1.Value / hScrollBar1.Maximum;
            // Fraction of the scroll range, 0 to 1, which gives the share of the overflow ds that
            // the strip is shifted by.
            hscrollExampleVal = (double)hScrollBar1.Value / (double)(hScrollBar1.Maximum);
            // Same width and offset formulas as in the Resize handler, so scrolling and resizing
            // place the graphs alike.
            double ds = panelPictures.Width - (numberOfGraphs * 1.34 * (h - 28));
            int contWidth = (int)(1.34 * (h - 28));
            int stripLeft = 0;
            if (ds <= 0)
            {
                stripLeft = (int)(hscrollExampleVal * ds);
            }
            else
            {
                stripLeft = (int)(hscrollExampleVal * ds);
            }
            // Math.Max keeps the bar at least 30 px from the top even when the control is very
            // short.
            this.hScrollBar1.Location = new Point(4, Math.Max(h - 16, 30));
            this.hScrollBar1.Size = new Size(w - 8, 12);
            this.picture1.Location = new Point(stripLeft, 0);
            this.picture2.Location = new Point(stripLeft + contWidth, 0);
            this.picture3.Location = new Point(stripLeft + 2 * contWidth, 0);
            this.picture4.Location = new Point(stripLeft + 3 * contWidth, 0);
            this.picture5.Location = new Point(stripLeft + 4 * contWidth, 0);
            this.picture6.Location = new Point(stripLeft + 5 * contWidth, 0);
            this.picture7.Location = new Point(stripLeft + 6 * contWidth, 0);
        }

        #region Mouse Events

        /// <summary>
        /// MousePosition is in screen coordinates, so the drag distance stays the same even when
        /// the control moves as its height changes.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.isMoving = true;
            this.yval = MousePosition.Y;
            this.preHeight = this.Height;
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMoving = false;
        }

        /// <summary>
        /// Example: a drag 20 px upward from a height of 300 asks for 300 + 20 = 320. Upward drags
        /// grow the control.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMoving && !this.isResizing && this.SetHeight != null)
            {
                this.SetHeight(this.yval - MousePosition.Y + this.preHeight);
            }
        }



        #endregion

        /// <summary>
        /// Public entry point for clearing the highlights. It does not raise ShowWbaExampleData.
        /// </summary>
        public void ClearSelection()
        {
            this.DeSelectShowExample();
        }

        /// <summary>
        /// Maps a condition to the graph created for it in the constructor (Otosclerosis is the
        /// fifth graph, Perforation the fourth, OssicularDiscontinuity the third) and calls Select
        /// on that graph.
        /// </summary>
        public void SetExample(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition)
        {
            switch (condition)
            {
                // NoExample clears every highlight and tells subscribers with null data and black,
                // so that they can clear what they show.
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.NoExample:
                    this.DeSelectShowExample();
                    if (this.ShowWbaExampleData != null)
                    {
                        this.ShowWbaExampleData(condition, null, Color.Black);
                    }
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.MiddleEarEffusion:
                    this.picture1.Select();
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.NegativeMiddleEarPressure:
                    this.picture2.Select();
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Otosclerosis:
                    this.picture5.Select();
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.Perforation:
                    this.picture4.Select();
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.OssicularDiscontinuity:
                    this.picture3.Select();
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.LooseProbeFit:
                    this.picture6.Select();
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition.BlockedCanalOrProbe:
                    this.picture7.Select();
                    break;
                // Any other value only clears the highlights and raises no event.
                default:
                    this.DeSelectShowExample();
                    break;
            }
        }


        /// <summary>
        /// Disposes the designer components first, then the base control, then the graph fields
        /// through DisposeAll.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
                DisposeAll();
        }                

        /// <summary>
        /// Disposes each graph field it checks and sets it to null, so that a later Resize stops at
        /// the null guard.
        /// </summary>
        private void DisposeAll()
        {
            if (this.picture1 != null)
            {
                this.picture1.Dispose();
                this.picture1 = null;
            }
            if (this.picture2 != null)
            {
                this.picture2.Dispose();
                this.picture2 = null;
            }
            if (this.picture3 != null)
            {
                this.picture3.Dispose();
                this.picture3 = null;
            }
            if (this.picture4 != null)
            {
                this.picture4.Dispose();
                this.picture4 = null;
            }
            if (this.picture5 != null)
            {
                this.picture5.Dispose();
                this.picture5 = null;
            }
        }

        /// <summary>
        /// Builds the background panel, the divider image, the picture panel and the scroll bar,
        /// applies their layout from resources and hooks the mouse, scroll and resize handlers. The
        /// scroll maximum of 18 is only a starting value that the first layout replaces.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WideBandAbsorbanceExamplePanel));
            this.panelBackground = new ZenveNo.UI.Panel();
            this.pictureBox1 = new PictureBox();
            this.panelPictures = new ZenveNo.UI.Panel();
            this.hScrollBar1 = new ZenveNo.UI.HScrollBar();
            this.panelBackground.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBackground
            // 
            this.panelBackground.BackColor = Color.FromArgb(217, 232, 233);
            this.panelBackground.Controls.Add(this.pictureBox1);
            this.panelBackground.Controls.Add(this.panelPictures);
            this.panelBackground.Controls.Add(this.hScrollBar1);
            resources.ApplyResources(this.panelBackground, "panelBackground");
            this.panelBackground.DropShadow = true;
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = Cursors.HSplit;
            this.pictureBox1.Image = ImpUIControls.Properties.Resources.Resize_divider_horisontal_24x4;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panelPictures
            // 
            resources.ApplyResources(this.panelPictures, "panelPictures");
            this.panelPictures.Name = "panelPictures";
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.BackColor = Color.Transparent;
            resources.ApplyResources(this.hScrollBar1, "hScrollBar1");
            this.hScrollBar1.ForeColor = Color.White;
            this.hScrollBar1.Maximum = 18;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.TabStop = true;
            this.hScrollBar1.Scroll += new ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // WideBandAbsorbanceExamplePanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelBackground);
            this.Name = "WideBandAbsorbanceExamplePanel";
            this.Resize += new EventHandler(this.WideBandAbsorbanceExamplePanel_Resize);
            this.panelBackground.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
