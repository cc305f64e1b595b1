using ZenveNo.UI;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    partial class ManualSweptProbeSettings
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.radioSweeped = new ZenveNo.UI.RadioButton();
            this.radioPreTymp = new ZenveNo.UI.RadioButton();
            this.radio50Hz = new ZenveNo.UI.RadioButton();
            this.radioOctave = new ZenveNo.UI.RadioButton();
            this.comboFrequency = new ZenveNo.UI.ComboBox();
            this.label1 = new ZenveNo.UI.Label();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.optionPanel = new ZenveNo.UI.Panel();
            this.radioPostTymp = new ZenveNo.UI.RadioButton();
            this.label2 = new ZenveNo.UI.Label();
            this.sweepPanel = new ZenveNo.UI.Panel();
            this.sweepedPanel = new ZenveNo.UI.Label();
            this.tympPanel = new ZenveNo.UI.Panel();
            this.label4 = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.optionPanel.SuspendLayout();
            this.sweepPanel.SuspendLayout();
            this.tympPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioSweeped
            // 
            this.radioSweeped.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioSweeped.AutoSize = true;
            this.radioSweeped.ForeColor = System.Drawing.Color.White;
            this.radioSweeped.Image = null;
            this.radioSweeped.Location = new System.Drawing.Point(5, 36);
            this.radioSweeped.Margin = new System.Windows.Forms.Padding(2);
            this.radioSweeped.Name = "radioSweeped";
            this.radioSweeped.Size = new System.Drawing.Size(116, 20);
            this.radioSweeped.TabIndex = 2;
            this.radioSweeped.Text = "Swept probe tone";
            this.radioSweeped.UseVisualStyleBackColor = false;
            this.radioSweeped.Click += new System.EventHandler(this.radioSweeped_Click);
            // 
            // radioPreTymp
            // 
            this.radioPreTymp.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioPreTymp.AutoSize = true;
            this.radioPreTymp.Checked = true;
            this.radioPreTymp.ForeColor = System.Drawing.Color.White;
            this.radioPreTymp.Image = null;
            this.radioPreTymp.Location = new System.Drawing.Point(5, 15);
            this.radioPreTymp.Margin = new System.Windows.Forms.Padding(2);
            this.radioPreTymp.Name = "radioPreTymp";
            this.radioPreTymp.Size = new System.Drawing.Size(72, 20);
            this.radioPreTymp.TabIndex = 1;
            this.radioPreTymp.TabStop = true;
            this.radioPreTymp.Text = "Pre tymp";
            this.radioPreTymp.UseVisualStyleBackColor = false;
            this.radioPreTymp.Click += new System.EventHandler(this.radioPreTymp_Click);
            // 
            // radio50Hz
            // 
            this.radio50Hz.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radio50Hz.AutoSize = true;
            this.radio50Hz.ForeColor = System.Drawing.Color.White;
            this.radio50Hz.Image = null;
            this.radio50Hz.Location = new System.Drawing.Point(5, 36);
            this.radio50Hz.Margin = new System.Windows.Forms.Padding(2);
            this.radio50Hz.Name = "radio50Hz";
            this.radio50Hz.Size = new System.Drawing.Size(56, 20);
            this.radio50Hz.TabIndex = 1;
            this.radio50Hz.Text = "50 Hz";
            this.radio50Hz.UseVisualStyleBackColor = true;
            this.radio50Hz.CheckedChanged += new System.EventHandler(this.radio50Hz_CheckedChanged);
            // 
            // radioOctave
            // 
            this.radioOctave.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioOctave.AutoSize = true;
            this.radioOctave.Checked = true;
            this.radioOctave.ForeColor = System.Drawing.Color.White;
            this.radioOctave.Image = null;
            this.radioOctave.Location = new System.Drawing.Point(5, 15);
            this.radioOctave.Margin = new System.Windows.Forms.Padding(2);
            this.radioOctave.Name = "radioOctave";
            this.radioOctave.Size = new System.Drawing.Size(82, 20);
            this.radioOctave.TabIndex = 0;
            this.radioOctave.TabStop = true;
            this.radioOctave.Text = "1/6 Octave";
            this.radioOctave.UseVisualStyleBackColor = true;
            this.radioOctave.CheckedChanged += new System.EventHandler(this.radioOctave_CheckedChanged);
            // 
            // comboFrequency
            // 
            this.comboFrequency.BackColor = System.Drawing.SystemColors.Control;
            this.comboFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboFrequency.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboFrequency.FormattingEnabled = true;
            this.comboFrequency.IntegralHeight = false;
            this.comboFrequency.Items.AddRange(new object[] {
            "226 Hz",
            "678 Hz",
            "800 Hz",
            "1000 Hz"});
            this.comboFrequency.Location = new System.Drawing.Point(5, 36);
            this.comboFrequency.Margin = new System.Windows.Forms.Padding(2);
            this.comboFrequency.Name = "comboFrequency";
            this.comboFrequency.Size = new System.Drawing.Size(121, 22);
            this.comboFrequency.TabIndex = 1;
            this.comboFrequency.SelectedIndexChanged += new System.EventHandler(this.comboFrequency_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Probe tone frequency";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.optionPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.sweepPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tympPanel, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 239);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // optionPanel
            // 
            this.optionPanel.Controls.Add(this.radioPostTymp);
            this.optionPanel.Controls.Add(this.label2);
            this.optionPanel.Controls.Add(this.radioPreTymp);
            this.optionPanel.Controls.Add(this.radioSweeped);
            this.optionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionPanel.Location = new System.Drawing.Point(0, 0);
            this.optionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.optionPanel.Name = "optionPanel";
            this.optionPanel.Size = new System.Drawing.Size(200, 84);
            this.optionPanel.TabIndex = 2;
            // 
            // radioPostTymp
            // 
            this.radioPostTymp.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioPostTymp.AutoSize = true;
            this.radioPostTymp.ForeColor = System.Drawing.Color.White;
            this.radioPostTymp.Image = null;
            this.radioPostTymp.Location = new System.Drawing.Point(5, 57);
            this.radioPostTymp.Margin = new System.Windows.Forms.Padding(2);
            this.radioPostTymp.Name = "radioPostTymp";
            this.radioPostTymp.Size = new System.Drawing.Size(77, 20);
            this.radioPostTymp.TabIndex = 5;
            this.radioPostTymp.Text = "Post tymp";
            this.radioPostTymp.UseVisualStyleBackColor = false;
            this.radioPostTymp.Click += new System.EventHandler(this.radioPostTymp_Click);
            // 
            // label2
            // 
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Size = new System.Drawing.Size(166, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Swept probe tone settings";
            // 
            // sweepPanel
            // 
            this.sweepPanel.Controls.Add(this.sweepedPanel);
            this.sweepPanel.Controls.Add(this.radioOctave);
            this.sweepPanel.Controls.Add(this.radio50Hz);
            this.sweepPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sweepPanel.Location = new System.Drawing.Point(0, 84);
            this.sweepPanel.Margin = new System.Windows.Forms.Padding(0);
            this.sweepPanel.Name = "sweepPanel";
            this.sweepPanel.Size = new System.Drawing.Size(200, 72);
            this.sweepPanel.TabIndex = 3;
            // 
            // sweepedPanel
            // 
            this.sweepedPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.sweepedPanel.BorderWidth = 1F;
            this.sweepedPanel.Location = new System.Drawing.Point(3, 0);
            this.sweepedPanel.Name = "sweepedPanel";
            this.sweepedPanel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.sweepedPanel.Size = new System.Drawing.Size(89, 16);
            this.sweepedPanel.TabIndex = 5;
            this.sweepedPanel.Text = "Stimulus step";
            // 
            // tympPanel
            // 
            this.tympPanel.Controls.Add(this.comboFrequency);
            this.tympPanel.Controls.Add(this.label1);
            this.tympPanel.Controls.Add(this.label4);
            this.tympPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tympPanel.Location = new System.Drawing.Point(0, 156);
            this.tympPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tympPanel.Name = "tympPanel";
            this.tympPanel.Size = new System.Drawing.Size(200, 83);
            this.tympPanel.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Size = new System.Drawing.Size(93, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "Tymp settings";
            // 
            // ManualSweptProbeSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ManualSweptProbeSettings";
            this.Size = new System.Drawing.Size(200, 239);
            this.Load += new System.EventHandler(this.ManualSweptProbeSettings_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.optionPanel.ResumeLayout(false);
            this.optionPanel.PerformLayout();
            this.sweepPanel.ResumeLayout(false);
            this.sweepPanel.PerformLayout();
            this.tympPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private RadioButton radioSweeped;
        private RadioButton radioPreTymp;
        private RadioButton radio50Hz;
        private RadioButton radioOctave;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private ComboBox comboFrequency;
        private Label label2;
        private Panel optionPanel;
        private Label sweepedPanel;
        private Label label4;
        private Panel sweepPanel;
        private Panel tympPanel;
        private RadioButton radioPostTymp;
    }
}
