namespace ZenveNo.UI.CalibrationUi.Test
{
    partial class SingleInputTest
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
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new ZenveNo.UI.Panel();
            this.comboBoxInput = new ZenveNo.UI.ComboBox();
            this.checkBoxFft = new ZenveNo.UI.CheckBox();
            this.adjustControlLevel = new ZenveNo.UI.CalibrationUi.AdjustControl();
            this.meterControlVu = new ZenveNo.UI.CalibrationUi.MeterControl();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.adjustControlLevel);
            this.flowLayoutPanel1.Controls.Add(this.meterControlVu);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(456, 43);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.comboBoxInput);
            this.panel1.Controls.Add(this.checkBoxFft);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(131, 43);
            this.panel1.TabIndex = 4;
            // 
            // comboBoxInput
            // 
            this.comboBoxInput.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxInput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxInput.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBoxInput.FormattingEnabled = true;
            this.comboBoxInput.IntegralHeight = false;
            this.comboBoxInput.Location = new System.Drawing.Point(3, 0);
            this.comboBoxInput.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.comboBoxInput.Name = "comboBoxInput";
            this.comboBoxInput.Size = new System.Drawing.Size(125, 22);
            this.comboBoxInput.TabIndex = 0;
            this.comboBoxInput.SelectedIndexChanged += new System.EventHandler(this.comboBoxInput_SelectedIndexChanged);
            // 
            // checkBoxFft
            // 
            this.checkBoxFft.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxFft.AutoSize = true;
            this.checkBoxFft.ForeColor = System.Drawing.Color.White;
            this.checkBoxFft.Image = null;
            this.checkBoxFft.Location = new System.Drawing.Point(3, 23);
            this.checkBoxFft.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.checkBoxFft.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxFft.Name = "checkBoxFft";
            this.checkBoxFft.Size = new System.Drawing.Size(49, 20);
            this.checkBoxFft.TabIndex = 3;
            this.checkBoxFft.Text = "FFT";
            this.checkBoxFft.UseVisualStyleBackColor = true;
            this.checkBoxFft.CheckedChanged += new System.EventHandler(this.checkBoxFft_CheckedChanged);
            // 
            // adjustControlLevel
            // 
            this.adjustControlLevel.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlLevel.LargeStep = 1D;
            this.adjustControlLevel.Location = new System.Drawing.Point(131, 0);
            this.adjustControlLevel.Margin = new System.Windows.Forms.Padding(0);
            this.adjustControlLevel.Maximum = 0D;
            this.adjustControlLevel.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlLevel.Minimum = 130D;
            this.adjustControlLevel.MinimumSize = new System.Drawing.Size(0, 40);
            this.adjustControlLevel.Name = "adjustControlLevel";
            this.adjustControlLevel.Size = new System.Drawing.Size(187, 40);
            this.adjustControlLevel.StepSize = 0.1D;
            this.adjustControlLevel.TabIndex = 1;
            this.adjustControlLevel.Text = "Level: {0:0.0} dB";
            this.adjustControlLevel.Value = 0D;
            this.adjustControlLevel.ValueChanged += new System.EventHandler(this.adjustControlLevel_ValueChanged);
            // 
            // meterControlVu
            // 
            this.meterControlVu.BackColor = System.Drawing.Color.Transparent;
            this.meterControlVu.Location = new System.Drawing.Point(318, 0);
            this.meterControlVu.Margin = new System.Windows.Forms.Padding(0);
            this.meterControlVu.Maximum = 10D;
            this.meterControlVu.Minimum = -100D;
            this.meterControlVu.Name = "meterControlVu";
            this.meterControlVu.Padding = new System.Windows.Forms.Padding(3);
            this.meterControlVu.Resolution = 0.01D;
            this.meterControlVu.Size = new System.Drawing.Size(138, 40);
            this.meterControlVu.TabIndex = 2;
            this.meterControlVu.Text = "{0:0.00} dB VU";
            this.meterControlVu.Value = 0D;
            // 
            // SingleInputTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.flowLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "SingleInputTest";
            this.Size = new System.Drawing.Size(456, 43);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ZenveNo.UI.ComboBox comboBoxInput;
        private ZenveNo.UI.CalibrationUi.AdjustControl adjustControlLevel;
        private ZenveNo.UI.CalibrationUi.MeterControl meterControlVu;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.CheckBox checkBoxFft;

    }
}
