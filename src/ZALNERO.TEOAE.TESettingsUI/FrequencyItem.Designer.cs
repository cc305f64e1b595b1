namespace ZALNERO.TEOAE.TESettingsUI
{
    partial class FrequencyItem
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBoxSelected = new ZenveNo.UI.CheckBox();
            this.labelBand = new ZenveNo.UI.Label();
            this.numericUpDownSNR = new System.Windows.Forms.NumericUpDown();
            this.checkBoxMandatory = new ZenveNo.UI.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSNR)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxSelected
            // 
            this.checkBoxSelected.Location = new System.Drawing.Point(3, 5);
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.Size = new System.Drawing.Size(18, 18);
            this.checkBoxSelected.TabIndex = 0;
            this.checkBoxSelected.UseVisualStyleBackColor = true;
            this.checkBoxSelected.CheckedChanged += new System.EventHandler(this.checkBoxSelected_CheckedChanged);
            // 
            // labelBand
            // 
            this.labelBand.Location = new System.Drawing.Point(24, 6);
            this.labelBand.Name = "labelBand";
            this.labelBand.Size = new System.Drawing.Size(190, 18);
            this.labelBand.TabIndex = 1;
            this.labelBand.Text = "-";
            // 
            // numericUpDownSNR
            // 
            this.numericUpDownSNR.Location = new System.Drawing.Point(220, 3);
            this.numericUpDownSNR.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.numericUpDownSNR.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownSNR.Name = "numericUpDownSNR";
            this.numericUpDownSNR.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownSNR.TabIndex = 2;
            this.numericUpDownSNR.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.numericUpDownSNR.ValueChanged += new System.EventHandler(this.numericUpDownSNR_ValueChanged);
            // 
            // checkBoxMandatory
            // 
            this.checkBoxMandatory.Location = new System.Drawing.Point(300, 5);
            this.checkBoxMandatory.Name = "checkBoxMandatory";
            this.checkBoxMandatory.Size = new System.Drawing.Size(18, 18);
            this.checkBoxMandatory.TabIndex = 3;
            this.checkBoxMandatory.UseVisualStyleBackColor = true;
            this.checkBoxMandatory.CheckedChanged += new System.EventHandler(this.checkBoxMandatory_CheckedChanged);
            // 
            // FrequencyItem
            // 
            this.Controls.Add(this.checkBoxSelected);
            this.Controls.Add(this.labelBand);
            this.Controls.Add(this.numericUpDownSNR);
            this.Controls.Add(this.checkBoxMandatory);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FrequencyItem";
            this.Size = new System.Drawing.Size(340, 28);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSNR)).EndInit();
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.CheckBox checkBoxSelected;
        private ZenveNo.UI.Label labelBand;
        private System.Windows.Forms.NumericUpDown numericUpDownSNR;
        private ZenveNo.UI.CheckBox checkBoxMandatory;
    }
}
