/*
 * A Windows Forms user control that shows a reflex graph together with the stimulus, level,
 * pressure and latency readings, each written to a full label and a compact label. Callers push
 * text through the Set methods. The latency setter also draws a line on the graph when the text
 * parses as a number. The latency and level setters rebuild the graph title from the compact
 * labels through GetGraphTitle. ResizeControl uses GetControlSize, which compares the client area
 * with the constructor's thresholds, to choose row heights and the graph title. The graph is
 * created in the constructor, placed after InitializeComponent, and disposed with the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.Titan;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ImpUIControls
{
    /// <summary>
    /// Panel that shows the reflex graph with stimulus, level, pressure and latency readings. It
    /// has a full label rows layout and a compact one (tableLayoutPanel3), chosen by ResizeControl
    /// from the control's current size.
    /// </summary>
    public class LatencyTemplateControl : UserControl
    {
        /// <summary>
        /// The latency, level and pressure setters use this delegate to queue themselves on the UI
        /// thread with BeginInvoke, passing the same text.
        /// </summary>
        private delegate void UpdateEditBox(String text);
        /// <summary>
        /// GetGraphTitle uses this delegate only to queue itself; nothing receives the result of
        /// that queued call.
        /// </summary>
        private delegate String GetGraphTitleDelegate();

        /// <summary>
        /// Latency text equal to this string, or to NaN, counts as no result: no line is drawn and
        /// both labels are blanked. The match is on the exact string, so any other spelling is
        /// parsed as a number.
        /// </summary>
        private const string Infinity = "32700";
        private const string NaN = "NaN";
        /// <summary>
        /// This is the most characters of latency text shown; START_0 is the substring start used
        /// with it.
        /// </summary>
        private const int MAXNUMERICSIZE = 6;
        private const int START_0 = 0;
        private const int GAP = 150;

        /// <summary>
        /// These thresholds are filled in the constructor and read by GetControlSize.
        /// </summary>
        private Size minLarge;
        private Size minMedium;
        private Size minSmall;

        /// <summary>
        /// This text is appended straight after the stimulus value in the graph title. It stays
        /// null until SetStimulusSmallFormat is called.
        /// </summary>
        private String OutputSmallFormat;

        /// <summary>
        /// The control owns the graph: it is created in the constructor, and Dispose disposes it
        /// and sets it to null. Every graph method here forwards to it, so none may be called after
        /// Dispose.
        /// </summary>
        private GeneralReflexGraph GRG;
        /// <summary>
        /// Only SetLatencyValue and SetLevelValue read this flag. Changing ShowTitle alone does not
        /// refresh the title; the next call to one of those setters does.
        /// </summary>
        private bool showTitle;
        private bool isDecay = true;

        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label LatencyValueLabel;
        private ZenveNo.UI.Label LatencyValueText;
        private ZenveNo.UI.Label stimulusLabel;
        private ZenveNo.UI.Label stimulusText;
        private ZenveNo.UI.Label PressureLabel;
        private ZenveNo.UI.Label PressureText;
        private ZenveNo.UI.Label leveText;
        private ZenveNo.UI.Label levelLabel;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel3;
        private ZenveNo.UI.Label PresurreLabel2;
        private ZenveNo.UI.Label LatencyLabel2;
        private ZenveNo.UI.Label StimulusLabelText2;
        private ZenveNo.UI.Label PressureLabelValue2;
        private ZenveNo.UI.Label LatencyLabelValue2;
        private ZenveNo.UI.Label StimulusLabelValue2;
        private ZenveNo.UI.Label LevelLabelValue2;
        private ZenveNo.UI.Label labelLevelTextt2;
        private ZenveNo.UI.Label labelPressureLeft2;
        private ZenveNo.UI.Label LatencyValueTextLShort;
        private ZenveNo.UI.Label stimulusTextShort;
        private ZenveNo.UI.Label LevelLabel2;
        
        public LatencyTemplateControl()
        {
            // Buffered user painting in one pass reduces flicker. SupportsTransparentBackColor has
            // to be on before InitializeComponent sets a Transparent BackColor, because WinForms
            // rejects transparent back colours on controls without this style.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor,true);
            if (GRG != null)
            {
                GRG.Dispose();
            }
            // The graph must exist before InitializeComponent so it can be added to
            // tableLayoutPanel1 straight afterwards.
            GRG = new GeneralReflexGraph();
            GRG.Dock = DockStyle.Fill;
            GRG.IsDecay = false;
            InitializeComponent();
            // This must come after InitializeComponent, which creates tableLayoutPanel1. The graph
            // takes row 0 across all four columns.
            tableLayoutPanel1.Controls.Add(GRG, 0, 0);
            tableLayoutPanel1.SetColumnSpan(GRG, 4);
            minLarge.Width = 280;
            minLarge.Height = 400;
            minMedium.Width = 210;
            minMedium.Height = 240;
            minSmall.Width = 210;
            minSmall.Height = 240;
            // The starting size is below minSmall, so the control starts in the Small layout until
            // it is resized.
            this.Size = new Size(155, 125);
        }
        public bool ShowTitle
        {
            get { return showTitle; }
            set { showTitle = value; }
        }

        public bool IsDecay
        {
            get { return isDecay; }
            set { isDecay = value; }
        }

        /// <summary>
        /// This method has no InvokeRequired check, so it must be called on the UI thread. It does
        /// not refresh the graph title.
        /// </summary>
        public void SetStimulusText(String text)
        {
            // The full label gets a localized prefix, while the compact label gets the bare text.
            stimulusText.Text = Properties.Resources.Stimulus + " " + text;
            StimulusLabelText2.Text = text;
        }

        /// <summary>
        /// The format is only stored here. It appears in the graph title the next time
        /// GetGraphTitle runs.
        /// </summary>
        public void SetStimulusSmallFormat(String text)
        {
            OutputSmallFormat = text;
        }

        /// <summary>
        /// This runs on the calling thread and does not refresh the title. The title picks up the
        /// new stimulus on the next latency or level update, or on ResizeControl.
        /// </summary>
        public void SetStimulusValue(String text)
        {
            stimulusLabel.Text = text;
            StimulusLabelValue2.Text = text;
        }

        /// <summary>
        /// Callable from any thread. Off the UI thread the call is queued with BeginInvoke and
        /// returns before the labels change.
        /// </summary>
        public void SetLatencyValue(string text)
        {
            if (InvokeRequired)
            {
                // The queued call runs on the UI thread, where InvokeRequired is false, so it
                // takes the else branch.
                UpdateEditBox updateEditBoxDelegate = SetLatencyValue;
                BeginInvoke(updateEditBoxDelegate, new Object[] { text });
            }
            else
            {
                // An empty string clears both labels without calling ShowLine, so the graph line
                // is left as it was.
                if(text=="")
                {
                    LatencyValueLabel.Text = "";
                    LatencyLabelValue2.Text = "";
                }
                else
                {
                    if (text != Infinity && text != NaN)
                    {
                        double dRefresh = Convert.ToDouble(text, System.Globalization.CultureInfo.InvariantCulture);
                        GRG.ShowLine(dRefresh);
                    }
                    // Those same two values leave both latency labels blank.
                    if (text == Infinity || text == NaN)
                    {
                        LatencyValueLabel.Text = "";
                        LatencyLabelValue2.Text = "";
                    }
                    else
                    {
                        String sRefresh;
                        // Long values are cut to MAXNUMERICSIZE characters, e.g. "12.34567" shows
                        // as "12.345". No rounding is done.
                        if (MAXNUMERICSIZE < text.Length)
                            sRefresh = text.Substring(START_0, MAXNUMERICSIZE);
                        else
                            sRefresh = text;
                        LatencyValueLabel.Text = sRefresh;
                        LatencyLabelValue2.Text = sRefresh;
                    }
                }
                // The graph title is only shown in the Small layout with ShowTitle set; otherwise
                // it is cleared. The title reads the compact labels, so it is built after they are
                // written.
                if (TitanControlSize.Small == GetControlSize() && showTitle)
                    GRG.SetGraphTitle(GetGraphTitle());
                else
                    GRG.SetGraphTitle("");

            }
        }

        /// <summary>
        /// This follows the same threading pattern as SetLatencyValue. It updates both level labels
        /// and the title but never touches the graph line.
        /// </summary>
        public void SetLevelValue(String text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox updateEditBoxDelegate = SetLevelValue;
                BeginInvoke(updateEditBoxDelegate, new Object[] { text });
            }
            else
            {
                levelLabel.Text = text;
                LevelLabelValue2.Text = text;

                if (TitanControlSize.Small == GetControlSize() && showTitle)
                    GRG.SetGraphTitle(GetGraphTitle());
                else
                    GRG.SetGraphTitle("");
            }
        }

        /// <summary>
        /// Unlike the latency and level setters, this does not rebuild the graph title. A new
        /// pressure shows in the title only after a later latency or level update, or after
        /// ResizeControl.
        /// </summary>
        public void SetPressureValue(String text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox updateEditBoxDelegate = SetPressureValue;
                BeginInvoke(updateEditBoxDelegate, new Object[] { text });
            }
            else
            {
                PressureLabel.Text = text;
                PressureLabelValue2.Text = text;
            }
        }

        /// <summary>
        /// This is not marshalled, so it must be called on the UI thread. The labels are recoloured
        /// first, then the graph is told of the new side.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            ChangeLabelsColor(side);
            GRG.OnChangeSelectedEar(side);
        }
        /// <summary>
        /// The left ear is red; every other side value is blue. Both label sets are coloured, so
        /// they match in every layout.
        /// </summary>
        private void ChangeLabelsColor(EarSide side)
        {
            Color color = Color.Blue;
            if (EarSide.Left == side)
                color = Color.Red;
            else
                color = Color.Blue;
            
            // Only the eight value labels change colour; the caption labels keep the black set in
            // InitializeComponent.
            PressureLabel.ForeColor = color;
            levelLabel.ForeColor = color;
            LatencyValueLabel.ForeColor = color;
            stimulusLabel.ForeColor = color;
            StimulusLabelValue2.ForeColor = color;
            PressureLabelValue2.ForeColor = color;
            LevelLabelValue2.ForeColor = color;
            LatencyLabelValue2.ForeColor = color;
        }

        /// <summary>
        /// The tooltip is taken from the compact labels as they are now. Called off the UI thread,
        /// it gets an empty string, because GetGraphTitle returns that there.
        /// </summary>
        public void InitGraphToolTip()
        {
            GRG.GraphToolTip = GetGraphTitle();
        }

        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
            GRG.SendMessageToLatencyControls(rtdi);
        }

        public void UpdateCurves(List<XYPoint> newReflexCurve, List<XYPoint> newRStimulusCurve, EarSide side)
        {
            // Old curves are cleared before the new ones are drawn, so nothing from earlier data
            // stays on the graph.
            Clear();
            GRG.UpdateCurves(newReflexCurve,newRStimulusCurve,side);
        }
        public void Clear()
        {
            GRG.Clear();
        }
        /// <summary>
        /// Unlike SetDisplayAs_0_15, this does not call InitGraph, so the graph applies the flag by
        /// its own means.
        /// </summary>
        public void SetDisplayPositive(Boolean value)
        {
            GRG.DisplayPositive = value;
        }
        public void SetDisplayAs_0_15(Boolean value)
        {
            GRG.DisplayAs_0_15 = value;
            // The graph is re-initialised so the new scale takes effect.
            GRG.InitGraph();
        }

        public void ShowLabel(Boolean enable)
        {

        }

        public void UpdateUi()
        {
            GRG.UpdateUi();
        }
        /// <summary>
        /// Nothing in this class calls this method, so the owner has to call it after a size
        /// change. It has no InvokeRequired check and must run on the UI thread.
        /// </summary>
        public void ResizeControl()
        {
            // Layout stays suspended across all row changes, so only one relayout happens when
            // ResumeLayout runs.
            SuspendLayout();
            switch(GetControlSize())
            {
                case TitanControlSize.Large:
                {
                    // Rows 1 and 2 hold the full labels and row 3 holds the compact table. Large
                    // shows rows 1 and 2, Medium shows only row 3, and Small shows only the graph
                    // in row 0.
                    tableLayoutPanel1.RowStyles[1].Height = 28;
                    tableLayoutPanel1.RowStyles[2].Height = 28;
                    tableLayoutPanel1.RowStyles[3].Height = 00;
                    tableLayoutPanel3.Visible = false;
                    GRG.SetGraphTitle(" " );
                    break;
                }
                case TitanControlSize.Medium:
                {
                    tableLayoutPanel1.RowStyles[1].Height = 00;
                    tableLayoutPanel1.RowStyles[2].Height = 00;
                    tableLayoutPanel1.RowStyles[3].Height = 56;
                    tableLayoutPanel3.Visible = true;
                    GRG.SetGraphTitle(" ");
                    break;
                }
                case TitanControlSize.Small:
                {
                    tableLayoutPanel1.RowStyles[1].Height = 00;
                    tableLayoutPanel1.RowStyles[2].Height = 00;
                    tableLayoutPanel1.RowStyles[3].Height = 00;
                    tableLayoutPanel3.Visible = false;
                    // Below GAP (150) pixels of height the graph hides its labels.
                    if (GAP > DisplayRectangle.Size.Height)
                        GRG.ShowLabels(false);
                    else
                        GRG.ShowLabels(true);
                    // The Small layout sets the title whatever ShowTitle holds. With ShowTitle
                    // false, the next latency or level update clears it again.
                    GRG.SetGraphTitle(GetGraphTitle());
                    break;
                }
            }
            // The graph refresh runs while layout is still suspended, so it sees the new row
            // heights before the single relayout.
            UpdateUi();
            // Passing false means no layout pass is forced on this control here.
            ResumeLayout(false);
        }

        public String GetGraphTitle()
        {
            // Off the UI thread this returns an empty string at once; the text is only built on
            // the UI thread.
            if (InvokeRequired)
            {
                GetGraphTitleDelegate getGraphTitleDelegate = GetGraphTitle;
                // The queued call's result is discarded, so an off-thread caller always receives
                // an empty string.
                BeginInvoke(getGraphTitleDelegate);
                return "";
            }
            
            // The title is read from the compact labels, so it follows the latest Set* calls.
            // Example: stimulus "1k", format "Hz", level "90", pressure "0", latency "12.3" gives
            // "1kHz 90dB 0daPa 12.3ms", with the units taken from resources. A null
            // OutputSmallFormat appends nothing.
            StringBuilder title = new StringBuilder();
            title.Append(StimulusLabelValue2.Text);
            title.Append(OutputSmallFormat);
            title.Append(" ");
            title.Append(LevelLabelValue2.Text);
            title.Append(Properties.Resources.dB);
            title.Append(" ");
            title.Append(PressureLabelValue2.Text);
            title.Append(Properties.Resources.StringDapa);
            title.Append(" ");
            title.Append(LatencyLabelValue2.Text);
            title.Append(Properties.Resources.MS);
            return title.ToString();
            
        }
        
        /// <summary>
        /// A size is Small if either side is below minSmall (210 wide, 240 high). It is Large only
        /// if both sides exceed minLarge (280 wide, 400 high); anything else is Medium. Examples:
        /// 300x500 is Large, 250x300 is Medium, 200x500 is Small.
        /// </summary>
        public TitanControlSize GetControlSize()
        {
            // DisplayRectangle is the client area, so the thresholds compare against the space
            // inside the border rather than the outer Size.
            Size currentSize = DisplayRectangle.Size;
            if (currentSize.Height < minSmall.Height || currentSize.Width < minSmall.Width)
                return TitanControlSize.Small;
            if (currentSize.Height > minLarge.Height && currentSize.Width > minLarge.Width)
                return TitanControlSize.Large;
            return TitanControlSize.Medium;
        }
        public void InvalidateAll()
        {
            GRG.InvalidateAll();
        }
        private void LatencyValueLabel_Click(object sender, EventArgs e)
        {
    
        }
        /// <summary>
        /// Components registered in the components container are disposed before the base Dispose
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
            // The graph is disposed after the base and then set to null, so a second Dispose call
            // skips it. A finalizer leaves the graph to its own.
            if (disposing && GRG != null)
            {
                GRG.Dispose();
                GRG = null;
            }
        }
        
        /// <summary>
        /// Text, fonts, sizes and docking come from the control's resource file through
        /// ApplyResources. Row styles are added in order, so index 0 is the 100% graph row, 1 and 2
        /// are the 28-pixel full label rows, and 3 is the compact row that starts at 0 pixels;
        /// ResizeControl relies on that order.
        /// </summary>
        private void InitializeComponent() 
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LatencyTemplateControl));
			this.panel1 = new ZenveNo.UI.Panel();
			this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
			this.tableLayoutPanel3 = new ZenveNo.UI.TableLayoutPanel();
			this.PresurreLabel2 = new ZenveNo.UI.Label();
			this.LatencyLabel2 = new ZenveNo.UI.Label();
			this.StimulusLabelText2 = new ZenveNo.UI.Label();
			this.PressureLabelValue2 = new ZenveNo.UI.Label();
			this.LatencyLabelValue2 = new ZenveNo.UI.Label();
			this.StimulusLabelValue2 = new ZenveNo.UI.Label();
			this.LevelLabelValue2 = new ZenveNo.UI.Label();
			this.labelLevelTextt2 = new ZenveNo.UI.Label();
			this.labelPressureLeft2 = new ZenveNo.UI.Label();
			this.LatencyValueTextLShort = new ZenveNo.UI.Label();
			this.stimulusTextShort = new ZenveNo.UI.Label();
			this.LevelLabel2 = new ZenveNo.UI.Label();
			this.LatencyValueLabel = new ZenveNo.UI.Label();
			this.LatencyValueText = new ZenveNo.UI.Label();
			this.stimulusLabel = new ZenveNo.UI.Label();
			this.stimulusText = new ZenveNo.UI.Label();
			this.PressureLabel = new ZenveNo.UI.Label();
			this.PressureText = new ZenveNo.UI.Label();
			this.leveText = new ZenveNo.UI.Label();
			this.levelLabel = new ZenveNo.UI.Label();
			this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
			this.label2 = new ZenveNo.UI.Label();
			this.label5 = new ZenveNo.UI.Label();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.CornerRadius = 1;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			// Row and column styles stand here: the code sizes them by index.
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.LatencyValueLabel, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.LatencyValueText, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.stimulusLabel, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.stimulusText, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.PressureLabel, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.PressureText, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.leveText, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.levelLabel, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 4);
			this.tableLayoutPanel3.Controls.Add(this.PresurreLabel2, 6, 0);
			this.tableLayoutPanel3.Controls.Add(this.LatencyLabel2, 6, 1);
			this.tableLayoutPanel3.Controls.Add(this.StimulusLabelText2, 3, 1);
			this.tableLayoutPanel3.Controls.Add(this.PressureLabelValue2, 5, 0);
			this.tableLayoutPanel3.Controls.Add(this.LatencyLabelValue2, 5, 1);
			this.tableLayoutPanel3.Controls.Add(this.StimulusLabelValue2, 2, 1);
			this.tableLayoutPanel3.Controls.Add(this.LevelLabelValue2, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.labelLevelTextt2, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.labelPressureLeft2, 4, 0);
			this.tableLayoutPanel3.Controls.Add(this.LatencyValueTextLShort, 4, 1);
			this.tableLayoutPanel3.Controls.Add(this.stimulusTextShort, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.LevelLabel2, 3, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// PresurreLabel2
			// 
			resources.ApplyResources(this.PresurreLabel2, "PresurreLabel2");
			this.PresurreLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.PresurreLabel2.ForeColor = System.Drawing.Color.Black;
			this.PresurreLabel2.Name = "PresurreLabel2";
			this.PresurreLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Background;
			this.PresurreLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.PresurreLabel2.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
			this.PresurreLabel2.Trim = false;
			// 
			// LatencyLabel2
			// 
			resources.ApplyResources(this.LatencyLabel2, "LatencyLabel2");
			this.LatencyLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.LatencyLabel2.ForeColor = System.Drawing.Color.Black;
			this.LatencyLabel2.Name = "LatencyLabel2";
			this.LatencyLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Background;
			this.LatencyLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LatencyLabel2.RoundCorners = ZenveNo.UI.Corners.BottomRight;
			this.LatencyLabel2.Trim = false;
			// 
			// StimulusLabelText2
			// 
			resources.ApplyResources(this.StimulusLabelText2, "StimulusLabelText2");
			this.StimulusLabelText2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.StimulusLabelText2.ForeColor = System.Drawing.Color.Black;
			this.StimulusLabelText2.Name = "StimulusLabelText2";
			this.StimulusLabelText2.PaintType = ZenveNo.UI.Label.PaintTypes.Background;
			this.StimulusLabelText2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.StimulusLabelText2.Trim = false;
			// 
			// PressureLabelValue2
			// 
			resources.ApplyResources(this.PressureLabelValue2, "PressureLabelValue2");
			this.PressureLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.PressureLabelValue2.ForeColor = System.Drawing.Color.Red;
			this.PressureLabelValue2.Name = "PressureLabelValue2";
			this.PressureLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.PressureLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.PressureLabelValue2.Trim = false;
			// 
			// LatencyLabelValue2
			// 
			resources.ApplyResources(this.LatencyLabelValue2, "LatencyLabelValue2");
			this.LatencyLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.LatencyLabelValue2.ForeColor = System.Drawing.Color.Red;
			this.LatencyLabelValue2.Name = "LatencyLabelValue2";
			this.LatencyLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.LatencyLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LatencyLabelValue2.Trim = false;
			// 
			// StimulusLabelValue2
			// 
			resources.ApplyResources(this.StimulusLabelValue2, "StimulusLabelValue2");
			this.StimulusLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.StimulusLabelValue2.ForeColor = System.Drawing.Color.Red;
			this.StimulusLabelValue2.Name = "StimulusLabelValue2";
			this.StimulusLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.StimulusLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.StimulusLabelValue2.Trim = false;
			// 
			// LevelLabelValue2
			// 
			resources.ApplyResources(this.LevelLabelValue2, "LevelLabelValue2");
			this.LevelLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.LevelLabelValue2.ForeColor = System.Drawing.Color.Red;
			this.LevelLabelValue2.Name = "LevelLabelValue2";
			this.LevelLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.LevelLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LevelLabelValue2.Trim = false;
			// 
			// labelLevelTextt2
			// 
			resources.ApplyResources(this.labelLevelTextt2, "labelLevelTextt2");
			this.labelLevelTextt2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.labelLevelTextt2.ForeColor = System.Drawing.Color.Black;
			this.labelLevelTextt2.Name = "labelLevelTextt2";
			this.labelLevelTextt2.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.labelLevelTextt2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelLevelTextt2.RoundCorners = ZenveNo.UI.Corners.TopLeft;
			this.labelLevelTextt2.Trim = false;
			// 
			// labelPressureLeft2
			// 
			resources.ApplyResources(this.labelPressureLeft2, "labelPressureLeft2");
			this.labelPressureLeft2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.labelPressureLeft2.ForeColor = System.Drawing.Color.Black;
			this.labelPressureLeft2.Name = "labelPressureLeft2";
			this.labelPressureLeft2.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.labelPressureLeft2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelPressureLeft2.Trim = false;
			// 
			// LatencyValueTextLShort
			// 
			resources.ApplyResources(this.LatencyValueTextLShort, "LatencyValueTextLShort");
			this.LatencyValueTextLShort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.LatencyValueTextLShort.ForeColor = System.Drawing.Color.Black;
			this.LatencyValueTextLShort.Name = "LatencyValueTextLShort";
			this.LatencyValueTextLShort.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.LatencyValueTextLShort.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LatencyValueTextLShort.Trim = false;
			// 
			// stimulusTextShort
			// 
			resources.ApplyResources(this.stimulusTextShort, "stimulusTextShort");
			this.stimulusTextShort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.stimulusTextShort.ForeColor = System.Drawing.Color.Black;
			this.stimulusTextShort.Name = "stimulusTextShort";
			this.stimulusTextShort.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.stimulusTextShort.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.stimulusTextShort.RoundCorners = ZenveNo.UI.Corners.Left;
			this.stimulusTextShort.Trim = false;
			// 
			// LevelLabel2
			// 
			resources.ApplyResources(this.LevelLabel2, "LevelLabel2");
			this.LevelLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.LevelLabel2.ForeColor = System.Drawing.Color.Black;
			this.LevelLabel2.Name = "LevelLabel2";
			this.LevelLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Background;
			this.LevelLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LevelLabel2.Trim = false;
			// 
			// LatencyValueLabel
			// 
			this.LatencyValueLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.LatencyValueLabel, "LatencyValueLabel");
			this.LatencyValueLabel.ForeColor = System.Drawing.Color.Blue;
			this.LatencyValueLabel.Name = "LatencyValueLabel";
			this.LatencyValueLabel.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.LatencyValueLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LatencyValueLabel.RoundCorners = ZenveNo.UI.Corners.BottomRight;
			this.LatencyValueLabel.Trim = false;
			this.LatencyValueLabel.Click += new System.EventHandler(this.LatencyValueLabel_Click);
			// 
			// LatencyValueText
			// 
			this.LatencyValueText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.LatencyValueText, "LatencyValueText");
			this.LatencyValueText.ForeColor = System.Drawing.Color.Black;
			this.LatencyValueText.Name = "LatencyValueText";
			this.LatencyValueText.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.LatencyValueText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.LatencyValueText.Trim = false;
			// 
			// stimulusLabel
			// 
			this.stimulusLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.stimulusLabel, "stimulusLabel");
			this.stimulusLabel.ForeColor = System.Drawing.Color.Blue;
			this.stimulusLabel.Name = "stimulusLabel";
			this.stimulusLabel.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.stimulusLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.stimulusLabel.Trim = false;
			// 
			// stimulusText
			// 
			this.stimulusText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.stimulusText, "stimulusText");
			this.stimulusText.ForeColor = System.Drawing.Color.Black;
			this.stimulusText.Name = "stimulusText";
			this.stimulusText.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.stimulusText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.stimulusText.RoundCorners = ZenveNo.UI.Corners.Left;
			this.stimulusText.Trim = false;
			// 
			// PressureLabel
			// 
			this.PressureLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.PressureLabel, "PressureLabel");
			this.PressureLabel.ForeColor = System.Drawing.Color.Blue;
			this.PressureLabel.Name = "PressureLabel";
			this.PressureLabel.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.PressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.PressureLabel.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
			this.PressureLabel.Trim = false;
			// 
			// PressureText
			// 
			this.PressureText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.PressureText, "PressureText");
			this.PressureText.ForeColor = System.Drawing.Color.Black;
			this.PressureText.Name = "PressureText";
			this.PressureText.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.PressureText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PressureText.Trim = false;
			// 
			// leveText
			// 
			this.leveText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.leveText, "leveText");
			this.leveText.ForeColor = System.Drawing.Color.Black;
			this.leveText.Name = "leveText";
			this.leveText.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.leveText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.leveText.RoundCorners = ZenveNo.UI.Corners.TopLeft;
			this.leveText.Trim = false;
			// 
			// levelLabel
			// 
			this.levelLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.levelLabel, "levelLabel");
			this.levelLabel.ForeColor = System.Drawing.Color.Blue;
			this.levelLabel.Name = "levelLabel";
			this.levelLabel.PaintType = ZenveNo.UI.Label.PaintTypes.ForegorundAndBackground;
			this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.levelLabel.Trim = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.label2, 6, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Name = "label2";
			this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Background;
			this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label2.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
			this.label2.Trim = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Name = "label5";
			this.label5.PaintType = ZenveNo.UI.Label.PaintTypes.Background;
			this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label5.RoundCorners = ZenveNo.UI.Corners.BottomRight;
			this.label5.Trim = false;
			// 
			// LatencyTemplateControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panel1);
			resources.ApplyResources(this, "$this");
			this.Name = "LatencyTemplateControl";
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);

		}
    }
}
