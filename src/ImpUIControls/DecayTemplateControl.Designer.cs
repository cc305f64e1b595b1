using System;
using System.Windows.Forms;

namespace ImpUIControls
{
    public class DecayTemplateControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing && GRG != null)
            {
                GRG.Dispose();
                GRG = null;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecayTemplateControl));
            this.panel1 = new ZenveNo.UI.Panel();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.PressuteLabel2 = new ZenveNo.UI.Label();
            this.Decaylabel2 = new ZenveNo.UI.Label();
            this.StimulusLabelText2 = new ZenveNo.UI.Label();
            this.PressureLabelValue2 = new ZenveNo.UI.Label();
            this.DecayLabelValue2 = new ZenveNo.UI.Label();
            this.StimulusLabelValue2 = new ZenveNo.UI.Label();
            this.LevelLabelValue2 = new ZenveNo.UI.Label();
            this.labelLevelText1 = new ZenveNo.UI.Label();
            this.labelPressure2 = new ZenveNo.UI.Label();
            this.LatencyText1 = new ZenveNo.UI.Label();
            this.stimulusLabelText1 = new ZenveNo.UI.Label();
            this.LevelLabel2 = new ZenveNo.UI.Label();
            this.DecayValueLabel = new ZenveNo.UI.Label();
            this.DecayValueText = new ZenveNo.UI.Label();
            this.stimulusLabel = new ZenveNo.UI.Label();
            this.stimulusText = new ZenveNo.UI.Label();
            this.PressureLabel = new ZenveNo.UI.Label();
            this.PressureText = new ZenveNo.UI.Label();
            this.leveText = new ZenveNo.UI.Label();
            this.levelLabel = new ZenveNo.UI.Label();
            this.tableLayoutPanel3 = new ZenveNo.UI.TableLayoutPanel();
            this.PresurreLabel2 = new ZenveNo.UI.Label();
            this.LatencyLabel2 = new ZenveNo.UI.Label();
            this.toolTip1 = new ZenveNo.UI.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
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
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.DecayValueLabel, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.DecayValueText, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.stimulusLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.stimulusText, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PressureLabel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.PressureText, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.leveText, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.levelLabel, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 4);
            this.tableLayoutPanel2.Controls.Add(this.PressuteLabel2, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.Decaylabel2, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.StimulusLabelText2, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.PressureLabelValue2, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.DecayLabelValue2, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.StimulusLabelValue2, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.LevelLabelValue2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelLevelText1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure2, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.LatencyText1, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.stimulusLabelText1, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.LevelLabel2, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // PressuteLabel2
            // 
            resources.ApplyResources(this.PressuteLabel2, "PressuteLabel2");
            this.PressuteLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PressuteLabel2.ForeColor = System.Drawing.Color.Black;
            this.PressuteLabel2.Name = "PressuteLabel2";
            this.PressuteLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Filled;
            this.PressuteLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressuteLabel2.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // Decaylabel2
            // 
            resources.ApplyResources(this.Decaylabel2, "Decaylabel2");
            this.Decaylabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.Decaylabel2.ForeColor = System.Drawing.Color.Black;
            this.Decaylabel2.Name = "Decaylabel2";
            this.Decaylabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Filled;
            this.Decaylabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.Decaylabel2.RoundCorners = ZenveNo.UI.Corners.BottomRight;
            // 
            // StimulusLabelText2
            // 
            resources.ApplyResources(this.StimulusLabelText2, "StimulusLabelText2");
            this.StimulusLabelText2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.StimulusLabelText2.ForeColor = System.Drawing.Color.Black;
            this.StimulusLabelText2.Name = "StimulusLabelText2";
            this.StimulusLabelText2.PaintType = ZenveNo.UI.Label.PaintTypes.Filled;
            this.StimulusLabelText2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PressureLabelValue2
            // 
            resources.ApplyResources(this.PressureLabelValue2, "PressureLabelValue2");
            this.PressureLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PressureLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.PressureLabelValue2.Name = "PressureLabelValue2";
            this.PressureLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.PressureLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DecayLabelValue2
            // 
            resources.ApplyResources(this.DecayLabelValue2, "DecayLabelValue2");
            this.DecayLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.DecayLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.DecayLabelValue2.Name = "DecayLabelValue2";
            this.DecayLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.DecayLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StimulusLabelValue2
            // 
            resources.ApplyResources(this.StimulusLabelValue2, "StimulusLabelValue2");
            this.StimulusLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.StimulusLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.StimulusLabelValue2.Name = "StimulusLabelValue2";
            this.StimulusLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.StimulusLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LevelLabelValue2
            // 
            resources.ApplyResources(this.LevelLabelValue2, "LevelLabelValue2");
            this.LevelLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LevelLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.LevelLabelValue2.Name = "LevelLabelValue2";
            this.LevelLabelValue2.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.LevelLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLevelText1
            // 
            resources.ApplyResources(this.labelLevelText1, "labelLevelText1");
            this.labelLevelText1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelLevelText1.ForeColor = System.Drawing.Color.Black;
            this.labelLevelText1.Name = "labelLevelText1";
            this.labelLevelText1.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.labelLevelText1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLevelText1.RoundCorners = ZenveNo.UI.Corners.TopLeft;
            // 
            // labelPressure2
            // 
            resources.ApplyResources(this.labelPressure2, "labelPressure2");
            this.labelPressure2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressure2.ForeColor = System.Drawing.Color.Black;
            this.labelPressure2.Name = "labelPressure2";
            this.labelPressure2.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.labelPressure2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LatencyText1
            // 
            resources.ApplyResources(this.LatencyText1, "LatencyText1");
            this.LatencyText1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LatencyText1.ForeColor = System.Drawing.Color.Black;
            this.LatencyText1.Name = "LatencyText1";
            this.LatencyText1.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.LatencyText1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // stimulusLabelText1
            // 
            resources.ApplyResources(this.stimulusLabelText1, "stimulusLabelText1");
            this.stimulusLabelText1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.stimulusLabelText1.ForeColor = System.Drawing.Color.Black;
            this.stimulusLabelText1.Name = "stimulusLabelText1";
            this.stimulusLabelText1.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.stimulusLabelText1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLabelText1.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
            // 
            // LevelLabel2
            // 
            resources.ApplyResources(this.LevelLabel2, "LevelLabel2");
            this.LevelLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LevelLabel2.ForeColor = System.Drawing.Color.Black;
            this.LevelLabel2.Name = "LevelLabel2";
            this.LevelLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Filled;
            this.LevelLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DecayValueLabel
            // 
            this.DecayValueLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.DecayValueLabel, "DecayValueLabel");
            this.DecayValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.DecayValueLabel.Name = "DecayValueLabel";
            this.DecayValueLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.DecayValueLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.DecayValueLabel.RoundCorners = ZenveNo.UI.Corners.BottomRight;
            // 
            // DecayValueText
            // 
            this.DecayValueText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.DecayValueText, "DecayValueText");
            this.DecayValueText.ForeColor = System.Drawing.Color.Black;
            this.DecayValueText.Name = "DecayValueText";
            this.DecayValueText.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.DecayValueText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // stimulusLabel
            // 
            this.stimulusLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.stimulusLabel, "stimulusLabel");
            this.stimulusLabel.ForeColor = System.Drawing.Color.Blue;
            this.stimulusLabel.Name = "stimulusLabel";
            this.stimulusLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.stimulusLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // stimulusText
            // 
            this.stimulusText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.stimulusText, "stimulusText");
            this.stimulusText.ForeColor = System.Drawing.Color.Black;
            this.stimulusText.Name = "stimulusText";
            this.stimulusText.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.stimulusText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusText.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
            // 
            // PressureLabel
            // 
            this.PressureLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.PressureLabel, "PressureLabel");
            this.PressureLabel.ForeColor = System.Drawing.Color.Blue;
            this.PressureLabel.Name = "PressureLabel";
            this.PressureLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.PressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressureLabel.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // PressureText
            // 
            this.PressureText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.PressureText, "PressureText");
            this.PressureText.ForeColor = System.Drawing.Color.Black;
            this.PressureText.Name = "PressureText";
            this.PressureText.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.PressureText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // leveText
            // 
            this.leveText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.leveText, "leveText");
            this.leveText.ForeColor = System.Drawing.Color.Black;
            this.leveText.Name = "leveText";
            this.leveText.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.leveText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.leveText.RoundCorners = ZenveNo.UI.Corners.TopLeft;
            // 
            // levelLabel
            // 
            this.levelLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.ForeColor = System.Drawing.Color.Blue;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Empty;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.PresurreLabel2, 6, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // PresurreLabel2
            // 
            resources.ApplyResources(this.PresurreLabel2, "PresurreLabel2");
            this.PresurreLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PresurreLabel2.ForeColor = System.Drawing.Color.Black;
            this.PresurreLabel2.Name = "PresurreLabel2";
            this.PresurreLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Filled;
            this.PresurreLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PresurreLabel2.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // LatencyLabel2
            // 
            resources.ApplyResources(this.LatencyLabel2, "LatencyLabel2");
            this.LatencyLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LatencyLabel2.ForeColor = System.Drawing.Color.Black;
            this.LatencyLabel2.Name = "LatencyLabel2";
            this.LatencyLabel2.PaintType = ZenveNo.UI.Label.PaintTypes.Filled;
            this.LatencyLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyLabel2.RoundCorners = ZenveNo.UI.Corners.BottomRight;
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // DecayTemplateControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            resources.ApplyResources(this, "$this");
            this.Name = "DecayTemplateControl";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Drawing.Size minLarge;
        private System.Drawing.Size minMedium;
        private System.Drawing.Size minSmall;
        private string OutputSmallFormat;
        private bool showTitle;
        private GeneralReflexGraph GRG;

        public bool ShowTitle
        {
            get { return showTitle; }
            set { showTitle = value; }
        }
        public DecayTemplateControl()
        {
            if (GRG != null) GRG.Dispose();
            GRG = new GeneralReflexGraph();
            GRG.Dock = System.Windows.Forms.DockStyle.Fill;
            GRG.IsDecay = true;
            GRG.Margin = new System.Windows.Forms.Padding(0);
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            tableLayoutPanel1.Controls.Add(GRG, 0, 0);
            tableLayoutPanel1.SetColumnSpan(GRG, 4);

            minLarge.Width = 280;
            minLarge.Height = 400;
            minMedium.Width = 210;
            minMedium.Height = 240;
            minSmall.Width = 210;
            minSmall.Height = 240;

            Size = new System.Drawing.Size(155, 125);
        }

        #region region Public Methods
        private void DecayTemplateControl_Resize(object sender, EventArgs e)
        {
                }
        public void SetControlTitle(string name)
        {
        }
        public void InitGraphToolTip()
        {
            GRG.GraphToolTip = GetGraphTitle();
        }
        public void SetStimulusText(string text)
        {
            stimulusText.Text = ImpUIControls.Properties.Resources.Stimulus + " " + text;
            StimulusLabelText2.Text = text;
        }
        public void SetStimulusSmallFormat(string text)
        {
            OutputSmallFormat = text;
        }

        private delegate void SetStimulusValueDelegate(string text);
        private delegate void UpdateEditBox(string text);
        public void SetStimulusValue(string text)
        {
            if (InvokeRequired)
            {
                SetStimulusValueDelegate d = new SetStimulusValueDelegate(SetStimulusValue);
                BeginInvoke(d, new object[] { text });
                return;
            }

            stimulusLabel.Text = text + " ";
            StimulusLabelValue2.Text = text + " ";
        }


        public void SetDecayValue(string text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox d = new UpdateEditBox(SetDecayValue);
                BeginInvoke(d, new object[] { text });
                return;
            }
            if (text == "32700")
            {
                this.DecayValueLabel.Text = "";
                this.DecayLabelValue2.Text = "";
            }
            else
            {
                this.DecayValueLabel.Text = text + " ";
                this.DecayLabelValue2.Text = text + " ";

            }
            if (GetControlSize() == TitanControlSize.Small && showTitle == true)
                GRG.SetGraphTitle(GetGraphTitle());
            else
                GRG.SetGraphTitle("");
        }

        public void SetLevelValue(string text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox d = new UpdateEditBox(SetLevelValue);
                BeginInvoke(d, new object[] { text });
                return;
            }
            levelLabel.Text = text + " ";
            LevelLabelValue2.Text = text + " ";
            if (GetControlSize() == TitanControlSize.Small && showTitle == true)
                GRG.SetGraphTitle(GetGraphTitle());
            else
                GRG.SetGraphTitle("");
        }

        public void SetPressureValue(string text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox d = new UpdateEditBox(SetPressureValue);
                BeginInvoke(d, new object[] { text });
                return;
            }
            PressureLabel.Text = text + " ";
            PressureLabelValue2.Text = text + " ";
        }

        public void OnChangeSelectedEar(ZenveNo.GeneralSuiteAndModuleInterface.EarSide side)
        {
            ChangeLabelsColor(side);
            GRG.OnChangeSelectedEar(side);
        }
        public void OnSettingsChanged(int tD)
        {
            GRG.DecayTestDuration = tD;
            GRG.ChangeGraphDisplayMode();
            Refresh();
        }

        private void ChangeLabelsColor(ZenveNo.GeneralSuiteAndModuleInterface.EarSide side) {
            System.Drawing.Color col = System.Drawing.Color.Blue;
            if (side == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right) col = System.Drawing.Color.Red;
            else col = System.Drawing.Color.Blue;

            PressureLabel.ForeColor = col;
            levelLabel.ForeColor = col;
            DecayValueLabel.ForeColor = col;
            stimulusLabel.ForeColor = col;
            StimulusLabelValue2.ForeColor = col;
            PressureLabelValue2.ForeColor = col;
            LevelLabelValue2.ForeColor = col;
            DecayLabelValue2.ForeColor = col;	
        }

        public void SendMessageToControls(ZALNERO.Titan.Suite.Impedance.ImpTestLogic.ReflexTestDataInfo rtdi)
        {
            GRG.SendMessageToControls(rtdi);
        }
        public void UpdateCurves(System.Collections.Generic.List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> newReflexCurve, System.Collections.Generic.List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> newRStimulusCurve, ZenveNo.GeneralSuiteAndModuleInterface.EarSide side)
        {
            Clear();
            GRG.UpdateCurves(newReflexCurve, newRStimulusCurve, side);
        }

        public void Clear()
        {
            GRG.Clear();
        }

        public void UpdateUi()
        {
            GRG.UpdateUi();
        }

        public void SetDecayTestDuration(int testDuration)
        {
            GRG.DecayTestDuration = testDuration;
            GRG.InitGraph();
        }


        public void SetDisplayPositive(bool value)
        {
            GRG.DisplayPositive = value;
        }

        public void SetDisplayAs_0_15(bool value)
        {
            GRG.DisplayAs_0_15 = value;
        }
        #endregion

        #region Public Controls resize

        public void ResizeControl()
        {
            SuspendLayout();
            switch (GetControlSize())
            {
                case TitanControlSize.Large:
                    tableLayoutPanel1.RowStyles[1].Height = 28;
                    tableLayoutPanel1.RowStyles[2].Height = 28;
                    tableLayoutPanel1.RowStyles[3].Height = 0;
                    tableLayoutPanel2.Visible = false;
                    GRG.ShowLabels(true);
                    GRG.SetGraphTitle(" ");
                    break;
                case TitanControlSize.Medium:
                    tableLayoutPanel1.RowStyles[1].Height = 0;
                    tableLayoutPanel1.RowStyles[2].Height = 0;
                    tableLayoutPanel1.RowStyles[3].Height = 56;
                    tableLayoutPanel2.Visible = true;
                    GRG.ShowLabels(true);
                    GRG.SetGraphTitle(" ");

                    break;
                case TitanControlSize.Small:
                    tableLayoutPanel1.RowStyles[1].Height = 0;
                    tableLayoutPanel1.RowStyles[2].Height = 0;
                    tableLayoutPanel1.RowStyles[3].Height = 0;
                    tableLayoutPanel2.Visible = false;
                    if (DisplayRectangle.Size.Height < 150) GRG.ShowLabels(false); else GRG.ShowLabels(true);
                    GRG.SetGraphTitle(GetGraphTitle());

                    break;
            }
            ResumeLayout(false);
        }
        #endregion
        #region Public Helpers



        private delegate string GetGraphTitleDelegate();
        public string GetGraphTitle()
        {
            if (InvokeRequired)
            {
                GetGraphTitleDelegate d = new GetGraphTitleDelegate(GetGraphTitle);
                BeginInvoke(d);
            }
            else
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(StimulusLabelValue2.Text.ToLower());
                sb.Append(OutputSmallFormat);
                sb.Append(" ");
                sb.Append(LevelLabelValue2.Text);
                sb.Append(Properties.Resources.dB);
                sb.Append(" ");
                sb.Append(PressureLabelValue2.Text);
                sb.Append(Properties.Resources.StringDapa);
                sb.Append(" ");
                sb.Append(DecayLabelValue2.Text);
                sb.Append(Properties.Resources.stringPercent);
                return sb.ToString();
            }
            return "";
        }

        public TitanControlSize GetControlSize()
        {
            System.Drawing.Size CtrlSize;
            CtrlSize = DisplayRectangle.Size;

            if (CtrlSize.Height < minSmall.Height || CtrlSize.Width < minSmall.Width)
                return TitanControlSize.Small;

            if (CtrlSize.Height > minLarge.Height && CtrlSize.Width > minLarge.Width)
                return TitanControlSize.Large;

            return TitanControlSize.Medium;
        }

        public void InvalidateAll()
        {
            GRG.InvalidateAll();
        }

        #endregion
        #region Controls
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label DecayValueLabel;
        private ZenveNo.UI.Label DecayValueText;
        private ZenveNo.UI.Label stimulusLabel;
        private ZenveNo.UI.Label stimulusText;
        private ZenveNo.UI.Label PressureLabel;
        private ZenveNo.UI.Label PressureText;
        private ZenveNo.UI.Label leveText;
        private ZenveNo.UI.Label levelLabel;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label PressuteLabel2;
        private ZenveNo.UI.Label Decaylabel2;
        private ZenveNo.UI.Label StimulusLabelText2;
        private ZenveNo.UI.Label PressureLabelValue2;
        private ZenveNo.UI.Label DecayLabelValue2;
        private ZenveNo.UI.Label StimulusLabelValue2;
        private ZenveNo.UI.Label LevelLabelValue2;
        private ZenveNo.UI.Label labelLevelText1;
        private ZenveNo.UI.Label labelPressure2;
        private ZenveNo.UI.Label LatencyText1;
        private ZenveNo.UI.Label stimulusLabelText1;
        private ZenveNo.UI.Label LevelLabel2;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel3;
        private ZenveNo.UI.Label PresurreLabel2;
        private ZenveNo.UI.Label LatencyLabel2;
        private ZenveNo.UI.ToolTip toolTip1;
        #endregion
    }
}
